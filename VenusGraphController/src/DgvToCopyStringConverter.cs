/*
 * Builds tab-separated clipboard text from a DataGridView that has setting, value and unit columns
 * at positions 1, 3 and 5. It writes a header line, then one line per row built from cell
 * tooltips, with each field in double quotes and each line ending in CRLF. It returns null when
 * the grid has no rows.
 */
using System.Text;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public class DgvToCopyStringConverter : IDgvToCopyStringConverter
    {
        public StringBuilder Convert(DataGridView dgv)
        {
            const int columnSettingValue = 1;
            const int columnValue = 3;
            const int columnUnit = 5;
            StringBuilder copyBuf = null;

            if (dgv.Rows.Count > 0)
            {
                copyBuf = new StringBuilder();
                // TrimEnd takes a set of characters, not a suffix: a value header "Level dB" with
                // unit tooltip "dB" becomes "Level " because trailing 'd' and 'B' characters are
                // removed.
                copyBuf.Append(string.Format(@"""{0}""" + "\t" + @"""{1}""" + "\r\n",
                    dgv.Columns[columnSettingValue].HeaderText,
                    dgv.Columns[columnValue].HeaderText.TrimEnd(dgv.Columns[columnUnit].ToolTipText.ToCharArray())
                    , dgv.Columns[columnUnit].HeaderText
                    ));

                // Cell tooltips are used rather than displayed values; "Hz" is stripped from the
                // setting text and unit characters from the end of the value text.
                for (int i = 0; i < dgv.Rows.Count; i++)
                    copyBuf.Append(string.Format(@"""{0}""" + "\t" + @"""{1}""" + "\r\n",
                        dgv[columnSettingValue, i].ToolTipText.Replace("Hz", string.Empty),
                        dgv[columnValue, i].ToolTipText.TrimEnd(dgv[columnUnit, i].ToolTipText.ToCharArray())
                        , dgv[columnUnit, i].ToolTipText
                        ));
            }

            return copyBuf;
        }
    }
}
