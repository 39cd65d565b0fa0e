/*
 * Base for save dialogs. GetInstance chooses a Win7 or XP subclass from the operating system
 * version and passes the isWave flag through. FileSaveProc checks the length of a chosen path and
 * then either builds a localized error message or stores the path in SelectedFilePath and
 * remembers its folder. Option is a public dictionary for option values, with KEY_ENCODE and
 * KEY_SEPARETE defined as key constants.
 */
using VenusCore.Gears;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace VenusDialogController
{
    /// <summary>
    /// ファイル保存ダイアログ拡張機能
    /// </summary>
    /// <remarks></remarks>
    public abstract class ExtendSaveFileDialogBase : ExtendFileDialogBase
    {
        #region Constant

        /// <summary>文字コード情報のキー</summary>
        public const string KEY_ENCODE = "ENCODE";

        /// <summary>データ項目の区切り文字コード情報のキー</summary>
        public const string KEY_SEPARETE = "SEPARETE";

        #endregion Constant

        #region Member

        /// <summary>
        /// 保存先を示す文字列
        /// </summary>
        /// <value>保存先を示す文字列</value>
        /// <returns>保存先を示す文字列</returns>
        /// <remarks></remarks>
        public string SelectedFilePath { get; private set; }

        /// <summary>
        /// 既定のファイル名
        /// </summary>
        /// <value>既定のファイル名</value>
        /// <returns>既定のファイル名</returns>
        /// <remarks></remarks>
        public virtual string DefaultFileName { get; set; }

        /// <summary>
        /// オプションダイアログのオプション値を保持する変数のインスタンス変数
        /// </summary>
        /// <remarks></remarks>
        public IDictionary<string, object> Option = new Dictionary<string, object>();

        #endregion Member

        #region Constructor

        protected ExtendSaveFileDialogBase()
        {
            // SelectedFilePath starts empty rather than null and stays empty until FileSaveProc
            // accepts a path.
            this.SelectedFilePath = String.Empty;
        }

        #endregion Constructor

        #region Static Method

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        /// <param name="isWave"></param>
        /// <returns></returns>
        public static ExtendSaveFileDialogBase GetInstance(bool isWave = true)
        {
            ExtendSaveFileDialogBase inst = null;
            Version ver = Environment.OSVersion.Version;
            // Same rule as the open dialog: a major version of 6 or more, for example 6.1, picks
            // the Win7 class, and 5.1 picks the XP class.
            if (ver.Major == 6 && ver.Minor >= 0 || ver.Major > 6)
            {
                inst = new ExtendSaveFileDialogForWin7(isWave);
            }
            else
            {
                inst = new ExtendSaveFileDialogForWinXP(isWave);
            }
            return inst;
        }

        #endregion StaticMethod

        #region Virtual Methods

        /// <summary>
        /// ファイルの保存処理を行います。
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="strErrorMessage"></param>
        /// <returns></returns>
        protected bool FileSaveProc(string filePath, ref string strErrorMessage)
        {
            // The result is true when the path is rejected and false when it is accepted, so
            // callers read it as an error flag.
            bool ret = false;

            string fileName = Path.GetFileName(filePath);
            // A path is rejected when the file name's length minus four exceeds 50, or when the
            // path plus the five characters of "_0000" exceeds 255. For example, a 55-character
            // name fails and a 54-character name passes. A 251-character path fails because 251 +
            // 5 = 256.
            if (fileName.Length - 4 > 50 || filePath.Length + "_0000".Length>255){
                if (fileName.Length > 50)
                {
                    // Only the message text is shortened. A name over 50 characters shows as its
                    // first 50 characters plus "...", even when only the path rule failed.
                    fileName = fileName.Substring(0, 50) + "...";
                }
                strErrorMessage = fileName + Environment.NewLine + m_Xml.GetXMLString("MESSAGE_TEXT_PATH_TOO_LONG_ERROR", m_IsJapanese);

                ret = true;
            }
            else
            {
                // The path is stored and its folder saved as the resume folder only on success. A
                // rejected call leaves both unchanged.
                this.SelectedFilePath = filePath;

                VenusCommon.Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath = Path.GetDirectoryName(filePath);
            }

            return ret;
        }

        #endregion Virtual Methods
        
    }
}
