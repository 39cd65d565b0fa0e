/*
 * Holds the language flag, the XML string reader and the localized label texts shared by the open
 * and save dialog classes derived from it, and offers helpers that read header values from a WAV
 * file reader. The constructor fills every label once, so the XML lookups are done before any
 * derived code runs. The header helpers read the format chunk of a reader and return zero when
 * that chunk is missing instead of throwing. GetInclusionTime turns the reader's total time in
 * seconds into a day and clock text.
 */
using VenusCore;
using VenusCore.FileReader;
using VenusCore.Gears;
using System;
using System.Windows.Forms;

namespace VenusDialogController
{
    /// <summary>
    /// ファイルダイアログ拡張機能(基底クラス)
    /// </summary>
    public partial class ExtendFileDialogBase : IDisposable
    {
        #region Constant
        /// <summary>サンプリング周波数のコントロール名</summary>
        protected readonly string CTL_NAME_LBL_SAMPLING = "LBL_SAMPLING";
        /// <summary>チャンネル数のコントロール名</summary>
        protected readonly string CTL_NAME_LBL_CHANNEL = "LBL_CHANNEL";
        /// <summary> 測定時間のコントロール名</summary>
        protected readonly string CTL_NAME_LBL_MEASURING = "LBL_MEASURING";
        /// <summary>収録日付時刻のコントロール名</summary>
        protected readonly string CTL_NAME_LBL_INCLUSIONDATETIME = "LBL_INCLUSIONDATETIME";
        /// <summary>収録時間のコントロール名</summary>
        protected readonly string CTL_NAME_LBL_INCLUSIONTIME = "LBL_INCLUSIONTIME";
        /// <summary>校正値のコントロール名</summary>
        protected readonly string CTL_NAME_LBL_CALIBRATE = "LBL_CALIBRATE";
        /// <summary>読込み方法のコンボボックスのコントロール名</summary>
        protected readonly string CTL_NAME_CMB_READMODE = "CMB_READMODE";
        #endregion Constant

        #region Member Field
        /// <summary>日本語モードならtrue、英語モードならfalse</summary>
        protected bool m_IsJapanese;

        /// <summary>xmlファイル操作ユーティリティ</summary>
        protected XMLFileRead m_Xml;

        /// <summary>サンプリング周波数のラベル文字列</summary>
        protected string m_LabelTextSampling = string.Empty;
        /// <summary>チャンネル数のラベル文字列</summary>
        protected string m_LabelTextChannel = string.Empty;
        /// <summary>測定時間のラベル文字列</summary>
        protected string m_LabelTextMeasuring = string.Empty;
        /// <summary>収録日付時刻のラベル文字列</summary>
        protected string m_LabelTextInclusionDateTime = string.Empty;
        /// <summary>収録時間のラベル文字列</summary>
        protected string m_LabelTextInclusionTime = string.Empty;
        /// <summary>校正値のラベル文字列</summary>
        protected string m_LabelTextCalibrate = string.Empty;
        /// <summary>校正あり</summary>
        protected string m_LabelTextCalibrateAri = string.Empty;
        /// <summary>校正なし</summary>
        protected string m_LabelTextCalibrateNashi = string.Empty;

        #endregion Member Field

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected ExtendFileDialogBase()
        {
            // Read once when the object is built; the labels below and the message lookups in the
            // derived classes all pass this flag to GetXMLString.
            m_IsJapanese = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            this.m_Xml = new XMLFileRead();
            // Each caption label gets a colon appended to the looked-up text, so a lookup result
            // "X" becomes "X:". m_LabelTextCalibrateAri and m_LabelTextCalibrateNashi below are
            // stored without one.
            this.m_LabelTextSampling = m_Xml.GetXMLString("clmSamplingFrequency", m_IsJapanese) + ":";
            this.m_LabelTextChannel = m_Xml.GetXMLString("clmChannel", m_IsJapanese) + ":";
            this.m_LabelTextMeasuring = m_Xml.GetXMLString("clmMeasuring", m_IsJapanese) + ":";
            this.m_LabelTextInclusionDateTime = m_Xml.GetXMLString("clmInclusionDateTime", m_IsJapanese) + ":";
            this.m_LabelTextInclusionTime = m_Xml.GetXMLString("clmInclusionTime", m_IsJapanese) + ":";
            this.m_LabelTextCalibrate = m_Xml.GetXMLString("clmCalibrate", m_IsJapanese) + ":";
            this.m_LabelTextCalibrateAri = m_Xml.GetXMLString("clmCalibrateAri", m_IsJapanese);
            this.m_LabelTextCalibrateNashi = m_Xml.GetXMLString("clmCalibrateNashi", m_IsJapanese);
        }

        #endregion Constructor

        /// <summary>
        /// wavファイルリーダーインスタンスの作成を行います。
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileReader"></param>
        /// <returns></returns>
        protected bool ReadWavFileReader(string filePath, ref VenusCore.Gears.FileReader.WavFileReader fileReader)
        {
            // Returns true only when ReadHeader completes without an exception. Any exception is
            // passed to TraceLog and reported as false instead of reaching the caller.
            bool ret = false;
            // The new reader is written to the caller's ref variable before the header is read, so
            // the caller receives this instance even when the method returns false.
            fileReader = new VenusCore.Gears.FileReader.WavFileReader(filePath);

            // The using block disposes the reader when it ends, on both the success path and the
            // failure path.
            using (fileReader)
            {
                try
                {
                    fileReader.ReadHeader();
                    ret = true;
                }
                catch (Exception ex)
                {
                    this.TraceLog(ex);
                }
            }

            return ret;
        }

        /// <summary>
        /// WAVEフォーマットからサンプリング周波数を取得します。
        /// </summary>
        /// <param name="fileReader"></param>
        /// <returns></returns>
        protected int GetSamplingRate(VenusCore.Gears.FileReader.WavFileReader fileReader)
        {
            // Zero stands for a missing format chunk. FileOpenProc compares this result with the
            // SupportedRate values, so a missing chunk there gives a rate error unless zero is one
            // of those values.
            int retValue = 0;

            if (fileReader.FmtChunk != null)
            {
                retValue = fileReader.FmtChunk.SamplingRate;
            }
            return retValue;
        }

        /// <summary>
        /// WAVEフォーマットからチャンネル数を取得します。
        /// </summary>
        /// <param name="fileReader"></param>
        /// <returns></returns>
        protected short GetChannelCount(VenusCore.Gears.FileReader.WavFileReader fileReader)
        {
            // Same zero fallback as GetSamplingRate. FileOpenProc treats a count of zero as
            // outside its 1 to 16 range.
            short retValue = 0;

            if (fileReader.FmtChunk != null)
            {
                retValue = fileReader.FmtChunk.ChannelCount;
            }
            return retValue;
        }

        /// <summary>
        /// WAVEフォーマットからビットを取得します。
        /// </summary>
        /// <param name="fileReader"></param>
        /// <returns></returns>
        protected short GetBitPerSample(VenusCore.Gears.FileReader.WavFileReader fileReader)
        {
            // Zero fallback again. FileOpenProc accepts only 16 or 24, so a missing format chunk
            // ends as a bit-depth error there.
            short retValue = 0;

            if (fileReader.FmtChunk != null)
            {
                retValue = fileReader.FmtChunk.BitPerSample;
            }
            return retValue;
        }

        /// <summary>
        /// WAVEフォーマットから収録時間を取得します。
        /// </summary>
        /// <param name="fileReader"></param>
        /// <returns></returns>
        protected string GetInclusionTime(VenusCore.Gears.FileReader.WavFileReader fileReader)
        {
            string retValue = string.Empty;
            // The default DateTime sits at tick zero, so after the seconds are added its Ticks
            // equal the duration itself. Example: a TotalTime of 90061 seconds is 1 day, 1 hour, 1
            // minute and 1 second, formatted as "01d 01:01:01".
            DateTime defDate = new DateTime();
            DateTime dt = defDate.AddSeconds(fileReader.TotalTime);
            retValue = new TimeSpan(dt.Ticks).ToString(@"dd\d\ hh\:mm\:ss");

            return retValue;
        }

    }
}
