/*
 * Gives the program one shared ProjectControl, created on the first GetInstance call. Its private
 * constructor also creates the XMLObjectControls object kept in a static field, which the
 * XML-reading methods use. GetVolumeNum and GetCalibrateInfo read project settings through that
 * object and turn the text into numbers, booleans or strings, with fixed fallback values for empty
 * text. test copies nodes within the document and writes it to a time-stamped file.
 */
using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using VenusCommon;
using VenusCore.Gears.Parameters;

namespace VenusCommon.Project
{
    public class ProjectControl
    {
        #region Instance

        /// <summary>
        /// 共有インスタンス
        /// </summary>
        private static ProjectControl m_instance;

        /// <summary>
        /// プロジェクトxml操作クラス
        /// </summary>
        private static XMLObjectControls m_xmlCtl;

        /// <summary>
        /// 共有インスタンス取得
        /// </summary>
        /// <returns>共有インスタンス</returns>
        public static ProjectControl GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new ProjectControl();
            }
            return m_instance;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ProjectControl()
        {
            // The XML helper is created together with the single instance, so the instance methods
            // all work against the same helper object.
            m_xmlCtl = new XMLObjectControls();
        }

        /// <summary>
        /// プロジェクト情報の読込
        /// </summary>
        /// <param name="FilePath">読込ファイルパス</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public bool ReadProjectInfo(string FilePath)
        {
            bool ret = true;
            return ret;
        }

        /// <summary>
        /// プロジェクト情報の保存
        /// </summary>
        /// <param name="FilePath">保存ファイルパス</param>
        /// <returns>true: 成功, false: 失敗</returns>
        public bool SaveProjectInfo(string FilePath)
        {
            bool ret = true;
            return ret;
        }

        /// <summary>
        /// プロジェクトの容量(MBytes)を取得
        /// </summary>
        /// <returns>プロジェクトの容量(MBytes)</returns>
        public int GetVolumeNum()
        {
            string strValue = string.Empty;
            strValue = m_xmlCtl.GetNodeValueByKey(m_xmlCtl.getXPathWithKey("01", "006"));
            // Only empty text gives -1, and other text goes to Convert.ToInt32. For example, "120"
            // returns 120, non-numeric text throws FormatException, and a null value returns 0
            // because Convert.ToInt32 maps null to 0.
            if (strValue != string.Empty)
            {
                return Convert.ToInt32(strValue);
            }
            return -1;
        }

        /// <summary>
        /// グラフキャリブレーション情報を取得
        /// </summary>
        /// <returns>グラフキャリブレーション情報</returns>
        public CommonConst.CalibrateInfo GetCalibrateInfo()
        {
            CommonConst.CalibrateInfo calibrateInfo = new CommonConst.CalibrateInfo();
            string title = string.Empty;

            // Each element is cast below to CommonConst.NodeItemList, pairing a child element's
            // name in ColumnusTitle with its text in ColumnusValue. An element of any other type
            // makes those casts throw.
            ArrayList nodeList = m_xmlCtl.GetNodesValueListByKey("//venus//graphinfo//panelcalibrate//inputsensitivity");

            for (int i = 0; i < nodeList.Count; i++)
            {
                title = ((CommonConst.NodeItemList)nodeList[i]).ColumnusValue;

                // Titles are compared case-sensitively, so "istypeac" and "NumSelect" must match
                // exactly, and unknown titles are ignored. If a title repeats, the later node
                // overwrites the earlier value. Empty text gives false for the flags, -1 for the
                // integer fields and double.MinValue for NumRmsOrAve, while the string fields keep
                // the empty text.
                switch (((CommonConst.NodeItemList)nodeList[i]).ColumnusTitle)
                {
                    case "istypeac":
                        // Convert.ToBoolean accepts "true" or "false" in any letter case and
                        // throws FormatException for anything else, such as "1".
                        calibrateInfo.IsTypeAC = (title != string.Empty) ? Convert.ToBoolean(title) : false;
                        break;
                    case "istypedc":
                        calibrateInfo.IsTypeDC = (title != string.Empty) ? Convert.ToBoolean(title) : false;
                        break;
                    case "num":
                        calibrateInfo.Num = title;
                        break;
                    case "unit":
                        calibrateInfo.Unit = title;
                        break;
                    case "dbbasicnum":
                        calibrateInfo.dBBasicNum = title;
                        break;
                    case "dbbasicunit":
                        calibrateInfo.dBBasicUnit = title;
                        break;
                    case "NumSelect":
                        calibrateInfo.NumSelect = (title != string.Empty) ? Convert.ToInt32(title) : -1;
                        break;
                    case "SelectedGraph":
                        calibrateInfo.SelectedGraph = (title != string.Empty) ? Convert.ToInt32(title) : -1;
                        break;
                    case "NumRmsOrAve":
                        calibrateInfo.NumRmsOrAve = (title != string.Empty) ? title.ParseDouble() : double.MinValue;
                        break;
                    case "ExecedNumInputType":
                        calibrateInfo.ExecedNumInputType = (title != string.Empty) ? Convert.ToInt32(title) : -1;
                        break;
                    case "ExecedUnitSelect":
                        calibrateInfo.ExecedUnitSelect = (title != string.Empty) ? Convert.ToInt32(title) : -1;
                        break;
                    case "ExecedUnit":
                        calibrateInfo.ExecedUnit = title;
                        break;
                    case "dBBasicNumSelect":
                        calibrateInfo.dBBasicNumSelect = (title != string.Empty) ? Convert.ToInt32(title) : -1;
                        break;
                }
            }

            return calibrateInfo;
        }

        /// <summary>
        /// テスト用
        /// </summary>
        public void test()
        {
            // Nodes are copied within the loaded document, once by XPath and once from the parent
            // of the venus node. The whole document is then written to a new file named from the
            // current time with colons and slashes removed, so calls in different seconds produce
            // separate files.
            m_xmlCtl.CopyNode("//venus", "//graphinfo");
            XmlNode node = m_xmlCtl.GetNodeInfoByKey("//venus").ParentNode;
            m_xmlCtl.CopyNode(node, "//graphinfo");
            m_xmlCtl.WriteXmlWithDocument(@"C:\WORK_USER\TEST_FOLDER\OUTPUT" + Convert.ToString(DateTime.Now).Replace(":", "").Replace("/", "") + ".xml");
        }
        #endregion
    }
}
