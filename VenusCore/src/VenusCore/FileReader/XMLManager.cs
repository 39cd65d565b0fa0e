/*
 * Loads the language XML chosen by the configured language and the image configuration XML, both
 * from ConfigFiles relative to the current directory. GetInstance creates one shared instance on
 * first use. Each document field is null when its file is missing or fails to load.
 */
using System;
using System.IO;
using System.Xml;
using VenusCore.Gears;

namespace VenusCore.FileReader
{
    /// <summary>
    /// XMLファイルの情報を取得するクラスです
    /// </summary>
    public class XMLManager
    {
        //XMLマネージャクラスのインスタンス
        private static XMLManager m_instance;

        /// <summary>
        /// 言語設定XMLドキュメント
        /// </summary>
        public XmlDocument XmlDoc = new XmlDocument();
        /// <summary>
        /// 画像設定XMLドキュメント
        /// </summary>
        public XmlDocument XmlImg = new XmlDocument();

        /// <summary>
        /// XMLマネージャクラスのコンストラクタ
        /// </summary>
        public XMLManager()
        {
            //言語設定に合わせてXMLファイルを変更
            var lang = string.Format(".\\ConfigFiles\\lang-{0}.xml", Gears.Parameters.ApplicationConfig.Instance.Language);
            // A Language value X gives .\ConfigFiles\lang-X.xml, and the result replaces the
            // field's initial empty document, even when that result is null.
            XmlDoc = this.LoadXmlDocument(lang);

            //Imageファイルで使用するパスの取得
            string img = @".\ConfigFiles\imageConfig.xml";
            XmlImg = this.LoadXmlDocument(img);
        }

        /// <summary>
        /// 引数のXMLファイルを読み込む
        /// </summary>
        /// <param name="filename">XMLファイルパス</param>
        /// <returns>XMLドキュメント</returns>
        public XmlDocument LoadXmlDocument(string filename)
        {
            XmlDocument xd = null;
            try
            {
                xd = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xd.XmlResolver = null;

                if (System.IO.File.Exists(filename))
                {
                    //Xmlの読み込み
                    xd.Load(filename);
                }
                else
                {
                    // A missing file gives null rather than an empty document, so callers must
                    // check before reading nodes.
                    xd = null;
                }

                return xd;
            }
            catch (Exception ex)
            {
                // Parse or read errors are logged and also turned into null.
                this.TraceLog(ex);
                return null;
            }
        }

        /// <summary>
        /// インスタンスを生成して返します
        /// </summary>
        /// <returns></returns>
        public static XMLManager GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            if (m_instance == null)
            {
                m_instance = new XMLManager();
            }
            return m_instance;
        }
    }

}
