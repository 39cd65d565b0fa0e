/*
 * Shows header details for the first file of the active channel panel in read-only boxes. The
 * constructor drops the trigger tab and hides the filter fields, and Load copies the owner's icon,
 * localizes every caption through XML lookups, then fills the boxes from a WavFileReader opened on
 * the panel's first file. The pause count is summed over all of the panel's files, and the
 * overload flag can also draw on the files after the first, each opened with its own reader. An
 * error during Load is logged and printed, so the dialog still opens with only the fields filled
 * before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Contexts;
using VenusCommon;
using VenusCommon.Controllers;

namespace Venus.Views
{
    /// <summary>
    /// Venusのファイル情報ダイアログです。
    /// </summary>
    public partial class FileInfoDialog : Form
    {
        #region private fields

        /// <summary>
        /// Shared by SettingLangage and SettingInitializeInfo; keys are either a control's Name or
        /// fixed keys such as "VALUE_EXIST".
        /// </summary>
        private XMLFileRead m_xml = new XMLFileRead();

        #endregion
        #region public constructor

        public FileInfoDialog()
        {
            InitializeComponent();

            // The trigger page and its controls still exist and get captions in SettingLangage,
            // but with the page removed they are not displayed.
            tabFileinfo.TabPages.Remove(tabTrigger);

            // In the designer layout txtValuePerVolt sits at the same spot as txtHPF (494,69) and
            // txtValuePerBitOffset at the spot of txtLPF (494,94), so the filter pairs are hidden
            // to keep them from overlapping.
            lblHPF_FID.Visible = false;
            txtHPF.Visible = false;
            lblLPF_FID.Visible = false;
            txtLPF.Visible = false;

        }

        #endregion
        #region private methods

        /// <summary>
        /// Form Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileInfoDialog_Load(object sender, EventArgs e)
        {
            // Catches failures from both steps below, including the header read that
            // SettingInitializeInfo rethrows; fields not yet filled stay blank.
            try
            {
                if (this.Owner != null)
                {
                    this.Icon = this.Owner.Icon;
                }

                // Captions come before values; the value step reuses m_xml for its exist/not-exist
                // texts.
                SettingLangage();

                SettingInitializeInfo();
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                System.Console.WriteLine(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                System.Console.WriteLine(ex.Message);
            }
        }

        private void SettingLangage()
        {
            bool isJP = VenusSettingData.GetInstance().IsJapanease;

            // Each caption's lookup key is the control's own Name, so renaming a control in the
            // designer changes the key it looks up.
            lblFileNameFID.Text = m_xml.GetXMLString(lblFileNameFID.Name, isJP);
            lblChannelNoFID.Text = m_xml.GetXMLString(lblChannelNoFID.Name, isJP);
            lblSavePathFID.Text = m_xml.GetXMLString(lblSavePathFID.Name, isJP);

            lblProductNameFID.Text = m_xml.GetXMLString(lblProductNameFID.Name, isJP);
            lblSerialNoFID.Text = m_xml.GetXMLString(lblSerialNoFID.Name, isJP);
            lblDeviceIndexFID.Text = m_xml.GetXMLString(lblDeviceIndexFID.Name, isJP);

            //Fmt Chunk Infomation
            lblBitLengthFID.Text = m_xml.GetXMLString(lblBitLengthFID.Name, isJP);
            lblSamplingFrequencyFID.Text = m_xml.GetXMLString(lblSamplingFrequencyFID.Name, isJP);
            lblFrequencyRangeFID.Text = m_xml.GetXMLString(lblFrequencyRangeFID.Name, isJP);
            lblFrequencyRatioFID.Text = m_xml.GetXMLString(lblFrequencyRatioFID.Name, isJP);

            //Info chunk Infomation
            lblInclusionDateTimeFID.Text = m_xml.GetXMLString(lblInclusionDateTimeFID.Name, isJP);
            lblInclusionTimeFID.Text = m_xml.GetXMLString(lblInclusionTimeFID.Name, isJP);

            //Edit Info Chunk Infomation
            lblCalibrationInfoFID.Text = m_xml.GetXMLString(lblCalibrationInfoFID.Name, isJP);
            lblInclusionModeFID.Text = m_xml.GetXMLString(lblInclusionModeFID.Name, isJP);
            lblPreTimeFID.Text = m_xml.GetXMLString(lblPreTimeFID.Name, isJP);
            lblInputTypeFID.Text = m_xml.GetXMLString(lblInputTypeFID.Name, isJP);
            lblInputRangeFID.Text = m_xml.GetXMLString(lblInputRangeFID.Name, isJP);
            lblHPF_FID.Text = m_xml.GetXMLString(lblHPF_FID.Name, isJP);
            lblLPF_FID.Text = m_xml.GetXMLString(lblLPF_FID.Name, isJP);
            lblOverLoadFID.Text = m_xml.GetXMLString(lblOverLoadFID.Name, isJP);
            btnOK_FID.Text = m_xml.GetXMLString(btnOK_FID.Name, isJP);

            string fileInfoWindowStr = m_xml.GetXMLString("WindowTitleFileInfo", isJP);
            ChannelContext activepanel = VenusSettingData.GetInstance().activePanel;
            // The title string acts as a format whose placeholder receives the active panel's
            // graph name.
            this.Text = string.Format(m_xml.GetXMLString("WindowTitleFileInfo", true), activepanel.Parameter.GraphName);
            //CHANNEL INFORMATION
            tabBasic.Text = m_xml.GetXMLString(tabBasic.Name, isJP);
            tabTrigger.Text = m_xml.GetXMLString(tabTrigger.Name, isJP);
            lblDeviceChannel.Text = m_xml.GetXMLString(lblDeviceChannel.Name, isJP);
            lblPausetimes.Text = m_xml.GetXMLString(lblPausetimes.Name, isJP);
            lblTriggerMode.Text = m_xml.GetXMLString(lblTriggerMode.Name, isJP);
            lblTriggerTimes.Text = m_xml.GetXMLString(lblTriggerTimes.Name, isJP);
            lblTriggerChannel.Text = m_xml.GetXMLString(lblTriggerChannel.Name, isJP);
            lblTriggerLevel.Text = m_xml.GetXMLString(lblTriggerLevel.Name, isJP);

            lblValuePerBit.Text = m_xml.GetXMLString(lblValuePerBit.Name, isJP);
            lblValuePerVolt.Text = m_xml.GetXMLString(lblValuePerVolt.Name, isJP);
            lbldBReference.Text = m_xml.GetXMLString(lbldBReference.Name, isJP);
            lblValuePerBitOffset.Text = m_xml.GetXMLString(lblValuePerBitOffset.Name, isJP);

            lblEditFlg.Text = m_xml.GetXMLString(lblEditFlg.Name, isJP);
        }

        private void SettingInitializeInfo()
        {
            CommonFunction.GetInstance();
            // Date format used below for the inclusion date.
            var dateFormat = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate;

            bool isJP = VenusSettingData.GetInstance().IsJapanease;

            var curContext = VenusSettingData.GetInstance().activePanel;
            // Only the first file's header feeds most fields; an empty Files list throws here and
            // ends up in Load's handler.
            WavFileReader fileReader = new WavFileReader(curContext.Parameter.Files[0].FileInfo.FullName);
            try
            {
                fileReader.ReadHeader();
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                // After logging, the exception is rethrown so nothing below runs, and Load logs it
                // again.
                throw;
            }

            ToolTip TT = new ToolTip();
            string fileName = curContext.Parameter.Files[0].FileInfo.Name;
            // Names over 100 characters are cut: a 130-character name shows its first 100
            // characters plus "...", while the tooltip keeps the full name.
            this.txtFileName.Text = fileName.Length > 100 ? fileName.Substring(0, 100) + "..." : fileName;
            TT.SetToolTip(this.txtFileName, fileName);

            // Ch is zero-based and shown one-based: Ch 0 displays "1".
            this.txtChannelNo.Text = (curContext.Parameter.Ch + 1).ToString();
            ToolTip TT2 = new ToolTip();
            string directoryName = System.IO.Path.GetDirectoryName(curContext.Parameter.Files[0].FileInfo.FullName);
            this.txtSavePath.Text = directoryName.Length > 100 ? directoryName.Substring(0, 100) + "..." : directoryName;
            TT2.SetToolTip(this.txtSavePath, directoryName);

            //Product
            this.txtProductName.Text = fileReader.GetProductType() ?? "----";
            this.txtSerialNo.Text = fileReader.GetSerialNr().MatchOld(no => string.Format("{0}", no), "----");
            this.txtDeviceIndex.Text = fileReader.GetID() ?? "----";

            // Tacho is tested before L_DC, so only files matching neither show a per-channel chunk
            // number.
            if (fileReader.IsTacho())
            {
                this.txtDeviceChannel.Text = "Tacho";
            }
            else if(fileReader.IsLDC())
            {
                this.txtDeviceChannel.Text = "L_DC";
            }
            else
            {
                var chno = fileReader.GetChunkChNo(curContext.Parameter.Ch);
                // A non-negative chunk channel is shown one-based (2 becomes "3"), a negative one
                // as "OFF", and "---" is passed as the fallback text.
                this.txtDeviceChannel.Text = chno.MatchWithNullable(c =>
                {
                    if (c >= 0)
                    {
                        return (c + 1).ToString();
                    }
                    return "OFF";
                }, "---");
            }
            var time = fileReader.GetStartTime();
            // A default DateTime counts as no start time; otherwise the date is formatted with
            // dateFormat and followed by " HH:mm:ss".
            this.txtInclusionDateTime.Text = time == default(DateTime) ? "----" : time.ConvertDispFormatDate(dateFormat) + time.ToString(" HH:mm:ss");

            // A missing calibration is flagged in red bold; a present one shows in black regular
            // text.
            if (!fileReader.GetCalibrationInfoExist(curContext.Parameter.Ch))
            {
                txtCalibrationInfo.Text = m_xml.GetXMLString("VALUE_NOT_EXIST", isJP);
                txtCalibrationInfo.ForeColor = Color.Red;
                txtCalibrationInfo.Font = new Font("MS UI Gothic", 9, FontStyle.Bold);
            }
            else
            {
                txtCalibrationInfo.Text = m_xml.GetXMLString("VALUE_EXIST", isJP);
                txtCalibrationInfo.ForeColor = Color.Black;
                txtCalibrationInfo.Font = new Font("MS UI Gothic", 9, FontStyle.Regular);
            }

            this.txtInputType.Text = fileReader.GetInputType(curContext.Parameter.Ch) ?? "----";
            this.txtInputRange.Text = fileReader.GetInputRange(curContext.Parameter.Ch) ?? "----";

            // Every file of the panel, the first included, is reopened through ToRead and its
            // pause count added, so a failed read of any file aborts the rest of this method. With
            // counts 2 and 0 the total 2 shows in red bold, 0 in black, and a negative total as
            // "----".
            var pausetimes = curContext.Parameter.Files.Select(fi => ToRead(fi, GetPauseCount)).Sum();
            if (pausetimes > 0)
            {
                this.txtPausetimes.Text = pausetimes.ToString();
                this.txtPausetimes.ForeColor = Color.Red;
                this.txtPausetimes.Font = new Font("MS UI Gothic", 9, FontStyle.Bold);

            }
            else if (pausetimes == 0)
            {
                this.txtPausetimes.Text = pausetimes.ToString();
                this.txtPausetimes.ForeColor = Color.Black;
                this.txtPausetimes.Font = new Font("MS UI Gothic", 9, FontStyle.Regular);
            }
            else
            {
                this.txtPausetimes.Text ="----";
            }
            // Overload errors are swallowed here and show "----", so the remaining fields are
            // still filled.
            try
            {
                Func<WavFileReader, int> getOverLoad = fr => fr.GetOverLoad(curContext.Parameter.Ch,curContext.Parameter);
                var over = getOverLoad(fileReader);
                var restFIs = curContext.Parameter.Files.Skip(1);
                // Other files are consulted only if the first file does not report 1. Select is
                // lazy and Any stops at the first 1, so with values 0, 1, 0 the third file is
                // never opened.
                if(over != 1 && restFIs.Count() > 0)
                {
                    Func<VenusCore.Gears.Parameters.WavFileInfo, Func<WavFileReader, int>, int> toReaderWith =
                        (fi, get) =>
                        {
                            using (var rw = new WavFileReader(fi.FileInfo.FullName))
                            {
                                rw.ReadHeader();
                                return get(rw);
                            }
                        };
                    var restOvers = restFIs.Select(fi => toReaderWith(fi, getOverLoad));
                    if(restOvers.Any(x => x == 1))
                    {
                        over = 1;
                    }
                }
                // 0 shows the not-exist text in black, 1 the exist text in red bold, and any other
                // value "----".
                switch (over)
                {
                    case 0:
                        this.txtOverLoad.Text = m_xml.GetXMLString("VALUE_NOT_EXIST", isJP);
                        this.txtOverLoad.ForeColor = Color.Black;
                        this.txtOverLoad.Font = new Font("MS UI Gothic", 9, FontStyle.Regular);
                        break;
                    case 1:
                        this.txtOverLoad.Text = m_xml.GetXMLString("VALUE_EXIST", isJP);
                        this.txtOverLoad.ForeColor = Color.Red;
                        this.txtOverLoad.Font = new Font("MS UI Gothic", 9, FontStyle.Bold);
                        break;
                    default:
                        this.txtOverLoad.Text = "----";
                        break;
                }
            }
            catch
            {
                 this.txtOverLoad.Text = "----";
            }

            // Without a fmt chunk, bit length, sampling rate, ratio, range and inclusion time keep
            // the designer's empty text.
            if (fileReader.FmtChunk != null)
            {
                this.txtBitLength.Text = fileReader.FmtChunk.BitPerSample.ToString();
                this.txtSamplingFrequency.Text = fileReader.FmtChunk.SamplingRate.ToString();
                // Restricted files show "----" for both ratio and range.
                if(fileReader.IsRestrictCtrlChunk())
                {
                    this.txtFrequencyRatio.Text = "----";
                }
                else
                {
                    var ratio = FrequencyRatio.GetRatio(fileReader.FmtChunk.SamplingRate);
                    this.txtFrequencyRatio.Text = Core.Instance.Project.AppSetting.DialogInfo.ToFormat(ratio);
                }
                if(fileReader.IsRestrictCtrlChunk())
                {
                    this.txtFrequencyRange.Text = "----";
                }
                else
                {
                    // Rates above 51200 give a fixed range of 20000. Otherwise the rate is divided
                    // by the ratio text parsed back from txtFrequencyRatio, so the ratio must be
                    // set first and its formatted text must parse: rate 51200 with ratio text
                    // "2.56" gives 20000.
                    if(fileReader.FmtChunk.SamplingRate>51200)
                    {
                        this.txtFrequencyRange.Text = "20000";
                    }
                    else
                    {
                        this.txtFrequencyRange.Text = (fileReader.FmtChunk.SamplingRate.ToString().ParseDouble() / this.txtFrequencyRatio.Text.ParseDouble()).ToString();
                    }
                }
                // TotalTicks added to the zero DateTime yields the same tick count, shown as days
                // then clock time: 90 minutes gives "00d 01:30:00".
                this.txtInclusionTime.Text = new TimeSpan(default(DateTime).AddTicks(curContext.Parameter.TotalTicks).Ticks).ToString(@"dd\d\ hh\:mm\:ss");
            }
            // Scaling values use scientific notation with six decimals, e.g. 0.0001234 shows as
            // "1.234000E-4".
            this.txtValuePerBit.Text = fileReader.GetValuePerBit(curContext.Parameter.Ch).ToString("0.000000E+0");
            this.txtValuePerVolt.Text = fileReader.GetValuePerVolt(curContext.Parameter.Ch).ToString("0.000000E+0");
            this.txtdBReference.Text = fileReader.GetdBRef(curContext.Parameter.Ch).ToString("0.000000E+0");
            this.txtValuePerBitOffset.Text = fileReader.GetValuePerBitOffset(curContext.Parameter.Ch).ToString("0.000000E+0");

            // Bold or regular is derived from the box's current font, so its face and size are
            // kept, unlike the fixed 9-point font used for the other flags.
            if (fileReader.IsEdited())
            {
                txtEditFlg.Text = m_xml.GetXMLString("VALUE_Edited", isJP);
                txtEditFlg.ForeColor = Color.Red;
                txtEditFlg.Font = new Font(txtEditFlg.Font, FontStyle.Bold);
            }
            else
            {
                txtEditFlg.Text = m_xml.GetXMLString("VALUE_NotEdited", isJP);
                txtEditFlg.ForeColor = Color.Black;
                txtEditFlg.Font = new Font(txtEditFlg.Font, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Adapter that lets the pause count be passed to ToRead as a selector.
        /// </summary>
        private int GetPauseCount(WavFileReader r)
        {
            return r.GetPause();
        }

        /// <summary>
        /// Opens a fresh reader on one file, reads its header, applies the selector and disposes
        /// the reader before returning, so the selector must not hand back anything that keeps
        /// using the reader.
        /// </summary>
        private T ToRead<T>(VenusCore.Gears.Parameters.WavFileInfo fileInfo, Func<WavFileReader, T> selector)
        {
            using (WavFileReader reader = new WavFileReader(fileInfo.FileInfo.FullName))
            {
                reader.ReadHeader();
                return selector(reader);
            }
        }
        #endregion
    }
}
