/*
 * Reads strings and icon or image file paths from XML documents held by the XMLManager singleton.
 * It turns the caller's key into an XPath expression, selects a node under the document element
 * and reads its value attribute. GetXMLString reads from XmlDoc and GetXMLIconFile reads from
 * XmlImg. The image getters load the resolved path either as an icon at a requested size (for .ico
 * files) or through Image.FromFile. Exceptions from lookups are logged through TraceLog and
 * returned as null or empty results instead of being rethrown.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Resources;

using VenusCore.Gears;

namespace VenusCore.FileReader
{
    /// <summary>
    /// XML形式のデータファイル読み込みクラス
    /// </summary>
    public class XMLFileRead
    {
        /// <summary>
        /// XMLから文字列を得る
        /// </summary>
        /// <param name="xmlkey">XMLキー情報</param>
        /// <returns>文字列が設定されていれば成功、空文字なら失敗</returns>
        public string GetXMLString(string xmlkey, bool IsJapanease = true)
        {
            try
            {
                // Keys that are not found come back as null from GetValueAttributesStr, so callers
                // can receive null. The empty string is returned only when fetching the document
                // itself throws.
                return GetValueAttributesStr(
                    XMLManager.
                    GetInstance()
                    .XmlDoc,
                    xmlkey,
                    "value");
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                return "";
            }
        }

        /// <summary>
        /// XmlKeyに対する属性値を文字列で取得
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <param name="xmlkey"></param>
        private string GetValueAttributesStr(XmlDocument xmldoc, string xmlkey, string attributekey)
        {
            try
            {
                // Strips <, >, double and single quotes, &, spaces and every character outside
                // U+0001 to U+007E before the key is used as an XPath expression. For example,
                // "Menu/File Open" becomes "Menu/FileOpen".
                string additionText = @"<|>|""|'|&| |[^\u0001-~]";

                string pretext = Regex.Replace(xmlkey, additionText, "");

                // Line-break characters fall inside the range the regex keeps, so the platform
                // newline sequence is removed separately here.
                pretext = pretext.Replace(Environment.NewLine, string.Empty);

                // The expression is evaluated relative to the document element. An empty key or no
                // matching node yields null, and an invalid expression throws into the catch,
                // which also gives null.
                if (pretext.Length < 1 || xmldoc.DocumentElement.SelectNodes(pretext).Count < 1)
                {
                    return null;
                }

                XmlNode nodeTemp = xmldoc.DocumentElement.SelectSingleNode(pretext);

                if (nodeTemp != null)
                    if (nodeTemp.Attributes != null)
                        if (nodeTemp.Attributes[attributekey].Value != null)
                        {
                            return nodeTemp.Attributes[attributekey].Value;
                        }
                return null;
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                return null;
            }
        }

        public const string DEBUG_UNIT_EXTENDS = "  ";

        /// <summary>
        /// XMLから画像を取得する
        /// </summary>
        /// <param name="xmlkey">指定するXMLのキー情報</param>
        /// <returns>画像</returns>
        public Bitmap GetIconImage(string xmlkey)
        {
            // Uses 16 as the icon size.
            return GetIconImageMain(xmlkey, 16);
        }

        /// <summary>
        /// XMLからサイズを指定して画像を得る
        /// </summary>
        /// <param name="xmlkey">指定するXMLのキー情報</param>
        /// <param name="size">アイコンサイズ</param>
        /// <returns>画像</returns>
        public Bitmap GetIconImage(string xmlkey, int size)
        {
            return GetIconImageMain(xmlkey, size);
        }

        /// <summary>
        /// XMLからサイズを指定して画像を得る
        /// </summary>
        /// <param name="xmlkey">指定するXMLのキー情報</param>
        /// <param name="size">アイコンサイズ</param>
        /// <returns>XMLから画像を取得する</returns>
        private Bitmap GetIconImageMain(string xmlkey, int size)
        {
            Bitmap ret = null;

            // GetXMLIconFile never returns null, so an empty path is the only not-found case.
            string s = GetXMLIconFile(xmlkey);

            if (s.Length > 0)
            {
                // The extension is taken from the last dot and compared case-sensitively, so
                // "x.ICO" goes through Image.FromFile. A path with no dot makes Remove throw
                // ArgumentOutOfRangeException, which is not caught here.
                int n = s.LastIndexOf(".");
                string sub = s.Remove(0, n);

                if (sub == ".ico")
                {
                    // Only .ico files use the requested size; the icon is disposed once ToBitmap
                    // has produced a separate bitmap.
                    Icon ico = new Icon(s, size, size);
                    ret = ico.ToBitmap();
                    ico.Dispose();
                }
                else
                    ret = (Bitmap)Image.FromFile(s);
            }
            return ret;
        }

        /// <summary>
        /// XMLから指定サイズのアイコンを取得する
        /// </summary>
        /// <param name="xmlkey">指定するXMLのキー情報</param>
        /// <param name="size">アイコンサイズ</param>
        /// <returns>アイコン</returns>
        public Icon GetIcon(string xmlkey, int size)
        {
            Icon ret = null;

            string s = GetXMLIconFile(xmlkey);

            if (s.Length > 0)
            {
                int n = s.LastIndexOf(".");
                string sub = s.Remove(0, n);

                if (sub == ".ico")
                {
                    // Paths that are not .ico leave ret null; the caller owns the returned icon
                    // and must dispose it.
                    ret = new Icon(s, size, size);
                }
            }
            return ret;
        }

        /// <summary>
        /// XMLから画像を取得する
        /// </summary>
        /// <param name="xmlkey">指定するXMLのキー情報</param>
        /// <returns>画像が取得できたら成功、失敗なら空文字</returns>
        public string GetXMLIconFile(string xmlkey)
        {
            string valueXmlImg = "";

            try
            {
                // Reads from the image document, XmlImg, rather than XmlDoc.
                valueXmlImg = GetValueAttributesStr(
                    XMLManager.GetInstance().XmlImg,
                    xmlkey,
                    "value");
                // Normalises a not-found result to an empty string so callers can test Length.
                if (valueXmlImg == null)
                    valueXmlImg = "";
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                valueXmlImg = "";
            }
            return valueXmlImg;
        }
    }
}
