/*
 * Builds clipboard text from a two-column marker grid. It writes a quoted, tab-separated header
 * line from the header texts of columns 0 and 1. It then writes one line per row from the cells'
 * tooltip texts, each line ending in CRLF. It returns null when the grid has no rows.
 */
using System.Text;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public class MarkerGridToCopyStringConverter : IDgvToCopyStringConverter
    {
        private const int col1 = 0;
        private const int col2 = 1;

        public StringBuilder Convert(DataGridView dgv)
        {
            if (dgv.Rows.Count > 0)
            {
                StringBuilder copyBuf = new StringBuilder();
                copyBuf.Append(string.Format(@"""{0}""" + "\t" + @"""{1}""" + "\r\n",
                    dgv.Columns[col1].HeaderText,
                    dgv.Columns[col2].HeaderText));

                for (int i = 0; i < dgv.Rows.Count; i++)
                    copyBuf.Append(string.Format(@"""{0}""" + "\t" + @"""{1}""" + "\r\n",
                        dgv[col1, i].ToolTipText,
                        dgv[col2, i].ToolTipText
                        ));
                return copyBuf;
            }

            // An empty grid gives null rather than an empty builder, so callers must check.
            return null;
        }
    }
}
