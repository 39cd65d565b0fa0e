/*
 * Checks WAV files chosen for opening and records which of them can be opened, together with the
 * chosen read mode. GetInstance picks a dialog subclass from the operating system version, and
 * ShowDialog without paths hands an empty array to the two-argument overload. FileOpenProc reads
 * each file's header through a WavFileReader and the base class helpers, and tags each file with
 * one FILE_OPEN_ERRORS value. It then publishes the accepted paths and names through
 * SelectedFilePath and SelectedFileName and builds one localized message for the rejected files.
 * Setting IsRePath skips all file checks.
 */
using VenusCore;
using VenusCore.Gears;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VenusDialogController
{
    /// <summary>
    /// ファイルオープンダイアログ拡張機能(基底クラス)
    /// </summary>
    /// <remarks></remarks>
    public partial class ExtendOpenFileDialogBase : ExtendFileDialogBase
    {
        #region Constant

        /// <summary>サポートされる全てのファイルの表示を行っているかどうかのフラグ（true:全て（既定値）、 false:サポートしているもの）</summary>
        protected readonly string M_FILETYPE_ALL = "OpenTypeAll";

        /// <summary>対象のファイルの表示を行っているかどうかのフラグ（文字列の先頭が 32 バイト進めた買い位置から 5 バイト目から）</summary>
        protected readonly string M_FILETYPE_HEAD5 = "OpenTypeHead5";

        /// <summary>対象のファイルの表示を行っているかどうかのフラグ（文字列の終端から 5 バイト）</summary>
        protected readonly string M_FILETYPE_END5 = "OpenTypeEnd5";

        #endregion Constant

        #region Memberd
        /// <summary>
        /// 対象ファイル名配列のプロパティ
        /// </summary>
        /// <value>対象ファイル名配列を指定します。</value>
        /// <returns>対象ファイル名配列</returns>
        /// <remarks></remarks>
        public string[] SelectedFileName { get; private set; }

        /// <summary>
        /// ファイルパス配列のプロパティ
        /// </summary>
        /// <value>ファイルパス配列を指定します。</value>
        /// <returns>ファイルパス配列</returns>
        /// <remarks></remarks>
        public string[] SelectedFilePath { get; private set; }

        /// <summary>
        /// ファイル読み込み方法のプロパティ
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public VenusCore.Gears.Project.ReadMode FileReadMode { get; private set; }

        /// <summary>
        /// 再Path化中であるかを保持するフラグのプロパティ
        /// </summary>
        /// <value>再Path化中ならTrueが入る。(既定値はfalseです。)</value>
        /// <returns>再Path化中であるかを保持するフラグ</returns>
        public bool IsRePath { get;  set; }

        /// <summary>
        /// 開いているファイルのパスの保持変数
        /// </summary>
        /// <remarks></remarks>
        protected List<FileInfo> OpenedFilePaths = new List<FileInfo>();

        /// <summary>
        /// エラー定数
        /// </summary>
        /// <remarks></remarks>
        protected enum FILE_OPEN_ERRORS
        {
            /// <summary>エラーなし</summary>
            NONE,

            /// <summary>ファイルを選択していない</summary>
            FILE_NOT_SELECTED,

            /// <summary>既に開いている</summary>
            FILE_ALLREADY_OPEN,

            /// <summary>未対応のサンプリング周波数</summary>
            FILE_NOT_SUPPORTED_SAMPLINGRATE,

            /// <summary>未対応のビット</summary>
            FILE_NOT_SUPPORTED_BITS,

            /// <summary>未対応のチャンネル数</summary>
            FILE_NOT_SUPPORTED_CHANNEL_COUNT,

            /// <summary>未対応のファイルサイズ</summary>
            FILE_NOT_SUPPORTED_FILE_SIZE,

            /// <summary>Wavフォーマットのファイルではない</summary>
            FILE_NOT_WAVEFORMAT,

            /// <summary>ファイルが存在しない</summary>
            FILE_NOT_FOUND,
        }

        #endregion

        #region Constructor

        /// <summary>
        /// プロパティを初期化します。
        /// </summary>
        protected ExtendOpenFileDialogBase()
        {
            // The defaults are ReadMode.All and empty, non-null name and path arrays, so anyone
            // reading the properties before FileOpenProc runs sees zero-length arrays rather than
            // null.
            this.FileReadMode = VenusCore.Gears.Project.ReadMode.All;

            this.SelectedFileName = new string[] { };
            this.SelectedFilePath = new string[] { };
            this.IsRePath = false;
        }

        #endregion Constructor

        #region Static Method

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        /// <param name="isExistsReadMode"></param>
        /// <param name="isMultiSelect"></param>
        /// <returns></returns>
        public static ExtendOpenFileDialogBase GetInstance(bool isExistsReadMode, bool isMultiSelect)
        {
            ExtendOpenFileDialogBase inst = null;
            Version ver = Environment.OSVersion.Version;
            // The && binds tighter than ||, so the test means major 6 with any minor, or a major
            // above 6, which is the same as major 6 or more. For example, 6.1 and 10.0 choose the
            // Win7 subclass and 5.1 chooses the XP subclass.
            if (ver.Major == 6 && ver.Minor >= 0 || ver.Major > 6)
            {
                inst = new ExtendOpenFileDialogForWin7(isExistsReadMode, isMultiSelect);
            }
            else
            {
                inst = new ExtendOpenFileDialogForWinXP(isExistsReadMode, isMultiSelect);
            }
            return inst;
        }

        #endregion Static Method

        #region Public Method

        #region Implemented Methods

        /// <summary>
        /// ダイアログを表示するメソッド
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public override DialogResult ShowDialog(IWin32Window window)
        {
            return this.ShowDialog(window, new string[] { });
        }


        #endregion

        #region Virtual Method

        /// <summary>
        /// 開いている対象ファイルのパスの設定を行います。
        /// </summary>
        /// <param name="openedFilePath"></param>
        /// <remarks></remarks>
        public void SetOpenedFilePaths(string[] openedFilePath)
        {
            // A null array is ignored. Each path becomes a new FileInfo, and this method only
            // appends to the list and never clears it.
            if (openedFilePath != null)
            {
                FileInfo info;
                foreach (string path in openedFilePath)
                {
                    info = new FileInfo(path);

                    if (!this.OpenedFilePaths.Contains(info))
                    {
                        this.OpenedFilePaths.Add(info);
                    }
                }
            }
        }

        #endregion Virtual Method

        /// <summary>
        /// ファイルを開く処理を行います。
        /// </summary>
        /// <param name="filePaths"></param>
        /// <param name="readMode"></param>
        /// <param name="strErrorMessage"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool FileOpenProc(string[] filePaths, VenusCore.Gears.Project.ReadMode readMode, ref string strErrorMessage)
        {
            bool ret = false;
            // Entries are keyed by each path exactly as passed. A path given twice makes
            // Dictionary.Add throw ArgumentException, and paths that differ only in case or form
            // are separate keys.
            Dictionary<string, FILE_INFO> selectedFilePath = new Dictionary<string, FILE_INFO>();
            FILE_INFO fileInfo;
            foreach (string path in filePaths)
            {
                // Each entry starts with Error NONE and FileName equal to the full path. FileName
                // is cut down to the bare name only when the checks below run, so with IsRePath
                // set the published names are full paths.
                fileInfo = new FILE_INFO();
                fileInfo.Error = FILE_OPEN_ERRORS.NONE;
                fileInfo.FilePath = path;
                fileInfo.FileName = path;
                selectedFilePath.Add(path, fileInfo);

                // When IsRePath is true, no existence or header check runs, so every path ends up
                // accepted with Error NONE.
                if (!this.IsRePath)
                {
                    // A missing file is marked FILE_NOT_FOUND and no reader is created for it.
                    if (!File.Exists(path))
                    {
                        FileInfo fileObj = new FileInfo(path);
                        selectedFilePath[path].FileName = fileObj.Name;
                        selectedFilePath[path].Error = FILE_OPEN_ERRORS.FILE_NOT_FOUND;
                        continue;
                    }

                    {
                        FileInfo fileObj = new FileInfo(path);
                        selectedFilePath[path].FileName = fileObj.Name;

                                //選択ファイル名の確定
                        VenusCore.Gears.FileReader.WavFileReader fileReader = null;

                        // Each continue inside this using block still disposes the reader before
                        // the loop moves on. The checks run in a fixed order and the first failure
                        // wins, so a file with both an unsupported rate and 8-bit samples reports
                        // only the rate error.
                        using (fileReader = new VenusCore.Gears.FileReader.WavFileReader(path))
                        {
                            try
                            {
                                fileReader.ReadHeader();

                                #region サポートしているサンプリングレートでない場合
                                // The SupportedRate enum values, cast to int, are the accepted
                                // rates. The file passes only if its rate equals one of them.
                                int[] supportedRates =
                                     (int[])(Enum.GetValues(typeof(VenusCore.Gears.Parameters.SupportedRate)));
                                var rates = supportedRates.Where(supportedRate => supportedRate == this.GetSamplingRate(fileReader));
                                // The Where query runs lazily, so Count() is what performs the
                                // comparison, calling GetSamplingRate once for each enum value.
                                if (rates == null || rates.Count() < 1)
                                {
                                    selectedFilePath[path].Error = FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_SAMPLINGRATE;
                                    continue;
                                }
                                #endregion

                                #region サンプリングレートが10のときは動ひずみか脈波(計呼出し)のファイルののみ対応している

                                // A rate of 10 must first pass the enum check above. Such a file
                                // must also satisfy IsTacho or IsLDC, and otherwise gets the same
                                // sampling-rate error.
                                if (10 == fileReader.FmtChunk.SamplingRate)
                                {
                                    if (!(VenusCore.Gears.FileReader.WavFileChunkPicker.IsTacho(fileReader) ||
                                         VenusCore.Gears.FileReader.WavFileChunkPicker.IsLDC(fileReader)
                                        ))
                                    {
                                        selectedFilePath[path].Error = FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_SAMPLINGRATE;
                                        continue;
                                    }
                                }
                                #endregion

                                #region サポートしているビットでない場合
                                int[] supportedBits =
                                     new int[] { 16, 24 };
                                // Only 16 and 24 bits per sample pass, so an 8-bit or 32-bit file
                                // is rejected with FILE_NOT_SUPPORTED_BITS.
                                if (!supportedBits.Contains(this.GetBitPerSample(fileReader)))
                                {
                                    selectedFilePath[path].Error = FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_BITS;
                                    continue;
                                }
                                #endregion

                                #region サポートしているチャンネル数でない場合
                                short channelCount = this.GetChannelCount(fileReader);

                                // Accepted channel counts are 1 through 16 inclusive. A count of
                                // 0, which GetChannelCount also returns when there is no format
                                // chunk, fails here.
                                if (channelCount > 16 || channelCount < 1)
                                {
                                    selectedFilePath[path].Error =
                                        FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_CHANNEL_COUNT;
                                    continue;
                                }
                                #endregion

                                #region サポートしていないサイズの場合
                                // 4294967295 is the largest unsigned 32-bit value, so a length of
                                // 4294967296 or more is rejected. What GetLength measures is
                                // defined by the reader.
                                if (fileReader.GetLength() > 4294967295L)
                                {
                                    selectedFilePath[path].Error =
                                        FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_FILE_SIZE;
                                    continue;
                                }
                                #endregion
                                
                            }
                            catch (Exception ex)
                            {
                                // Any exception thrown inside the try, whether from ReadHeader or
                                // a later check, is logged and recorded as FILE_NOT_WAVEFORMAT.
                                this.TraceLog(ex);
                                selectedFilePath[path].Error = FILE_OPEN_ERRORS.FILE_NOT_WAVEFORMAT;

                                continue;
                            }
                        }
                    }

                }
            }
            if (!ret)
            {
                // The entries are split by Error into accepted and rejected sets. ToArray fixes
                // each set once, so the later loops do not run the filter again.
                var openFilePath = selectedFilePath.Where(x => x.Value.Error == FILE_OPEN_ERRORS.NONE).ToArray();

                var errorFilePath = selectedFilePath.Where(x => x.Value.Error != FILE_OPEN_ERRORS.NONE).ToArray();

                // Each time this block runs it overwrites the read mode, paths and names, with
                // empty arrays when nothing is accepted, so results from an earlier call do not
                // carry over.
                this.FileReadMode = readMode;

                this.SelectedFilePath = openFilePath.Select(x => x.Value.FilePath).ToArray();
                this.SelectedFileName = openFilePath.Select(x => x.Value.FileName).ToArray();
                // Only the directory of the first accepted path is saved as the folder to resume
                // from. When no file is accepted, the stored folder is left as it was.
                if( this.SelectedFilePath.Length > 0 )
                    VenusCommon.Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath = Path.GetDirectoryName(this.SelectedFilePath[0]);

                // strErrorMessage is written only when at least one file was rejected; otherwise
                // the caller's string is left untouched. The message holds the general error text,
                // then an extra line when some files were still accepted, then a blank line, then
                // one "name : reason" line per rejected file.
                if (errorFilePath.Length > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.AppendLine(m_Xml.GetXMLString("MESSAGE_TEXT_OPEN_ERROR", m_IsJapanese));
                    if(openFilePath.Length > 0)
                        builder.AppendLine(m_Xml.GetXMLString("MESSAGE_TEXT_OPEN_ERROR_IS_CORRECT_FILE", m_IsJapanese));
                    builder.AppendLine("");

                    foreach (KeyValuePair<string, FILE_INFO> errorFile in errorFilePath)
                    {
                        switch (errorFile.Value.Error)
                        {
                            // NONE never occurs among the rejected entries, and FILE_NOT_SELECTED
                            // adds no line, so entries with either value leave the message
                            // unchanged.
                            case FILE_OPEN_ERRORS.NONE:
                            case FILE_OPEN_ERRORS.FILE_NOT_SELECTED:
                                break;
                            case FILE_OPEN_ERRORS.FILE_ALLREADY_OPEN:
                                // FileName is the bare name for every file that reached the
                                // checks. For example, a path ending in \a.wav that is rejected
                                // for its bit depth appears as "a.wav : " followed by the bits
                                // message.
                                builder.AppendLine(errorFile.Value.FileName + " : " +
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_ALLREADY_OPEN", m_IsJapanese));
                                break;
                            case FILE_OPEN_ERRORS.FILE_NOT_FOUND:
                                builder.AppendLine(errorFile.Value.FileName + " : " +
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_NOT_FOUND", m_IsJapanese));
                                break;
                            case FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_SAMPLINGRATE:
                                builder.AppendLine(errorFile.Value.FileName + " : " +
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_NOT_SUPPORTED_SAMPLINGRATE", m_IsJapanese));
                                break;
                            case FILE_OPEN_ERRORS.FILE_NOT_WAVEFORMAT:
                                builder.AppendLine(errorFile.Value.FileName + " : " + 
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_NOT_WAVEFORMAT", m_IsJapanese));
                                break;
                            case FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_BITS:
                                builder.AppendLine(errorFile.Value.FileName + " : " + 
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_NOT_SUPPORTED_BITS", m_IsJapanese));
                                break;
                            case FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_CHANNEL_COUNT:
                                builder.AppendLine(errorFile.Value.FileName + " : " + 
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_NOT_SUPPORTED_CHANNEL_COUNT", m_IsJapanese));
                                break;
                            case FILE_OPEN_ERRORS.FILE_NOT_SUPPORTED_FILE_SIZE:
                                builder.AppendLine(errorFile.Value.FileName + " : " + 
                                    m_Xml.GetXMLString("MESSAGE_TEXT_FILE_NOT_SUPPORTED_FILE_SIZE", m_IsJapanese));
                                break;
                            default:
                                break;
                        }
                    }

                    strErrorMessage = builder.ToString();
                }
            }
            
            return ret;
        }

        /// <summary>
        /// エラーファイル定義ファイルパスの定義
        /// </summary>
        /// <remarks></remarks>
        protected class FILE_INFO
        {
            /// <summary>ファイル名</summary>
            public string FileName;

            /// <summary>ファイルパス</summary>
            public string FilePath;

            /// <summary>エラー定数</summary>
            public FILE_OPEN_ERRORS Error;
        }

        #endregion Public Method
    }
}
