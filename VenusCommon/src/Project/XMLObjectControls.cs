/*
 * Builds an XML document rooted at a venus element from a text file of key=path pairs and keeps a
 * table from each key to its XPath. Callers use that table to turn level codes into paths, then
 * read, write, copy and save nodes. The template in m_Doc is static and replaced by every new
 * instance. m_WriteDoc, the working document used by the overloads without a document argument,
 * starts as the same object and becomes a separate deep copy only after ReMakeTargetStruct. Writes
 * go through UpdateKeyValue, which creates missing elements through AppendKeyValue; write errors
 * are logged and swallowed, while lookups return null, empty text or an empty list when nothing
 * matches.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using VenusCore.Gears;

namespace VenusCommon.Project
{
	/// <summary>
	/// Class Name : XMLObjectControls.
	/// </summary>
	public class XMLObjectControls
	{
		#region === フィールド ===
		/// <summary>
		/// Xmlオブジェクト
		/// </summary>
		static XmlDocument m_Doc;

		/// <summary>
		/// Xmlオブジェクト
		/// </summary>
		XmlDocument m_WriteDoc;
		/// <summary>
		/// サーチライン
		/// </summary>
		Dictionary<string, string> m_SearchList;
		#endregion

		#region === コンストラクタ ===
		public XMLObjectControls() {
			m_Doc = new XmlDocument();
			// Yields the element name venus, which AppendKeyValue expects at the top of every
			// path.
			XmlElement root = m_Doc.CreateElement("//venus".Replace("/", string.Empty));
			m_Doc.AppendChild(root);
			m_SearchList = new Dictionary<string, string>();

			// The file path is relative, so it resolves against the process's current directory.
			CreateBasicStruct(m_Doc, "Project/NodeListSystem.txt");
			// Same object, not a copy: edits through m_WriteDoc change the template until
			// ReMakeTargetStruct is called.
			m_WriteDoc = m_Doc;
		}

		/// <summary>
		/// xmlデータベースの作成します
		/// </summary>
		private void CreateBasicStruct(XmlDocument doc, string target) {
			// Lines are joined with commas and split again, so one line may hold several
			// comma-separated entries, and a comma inside an entry splits it in two.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(); 
			using(StreamReader sr = new StreamReader(target)) {
				string sline = string.Empty;
				while((sline = sr.ReadLine()) != null) {
					if(sb.Length != 0) { sb.Append(","); }
					sb.Append(sline);
				}
			}
			string[] str = sb.ToString().Split(new char[] { ',' });
			// The loop stops one short, so the final entry is not loaded: lines a=x and b=y join
			// to a=x,b=y, and only a=x is added.
			for(int i = 0; i < str.Length - 1; i++) {
				string[] tempstr = str[i].Split(new char[] { '=' });
				// Text before the first '=' is the key and text after it the path, with anything
				// after a second '=' dropped. A duplicate key makes Add throw, and an entry
				// without '=' fails on tempstr[1]; either one aborts the constructor.
				m_SearchList.Add(tempstr[0], tempstr[1]);
				// Creates each listed path with an empty Value attribute, so every known key has a
				// node before anything is read.
				UpdateKeyValue(doc, tempstr[1], "Value", string.Empty);
			}
		}
		#endregion

		#region === メソッド ===
		/// <summary>
		/// xmlデータベースの再取得します
		/// </summary>
		public void ReMakeTargetStruct() {
			// Restarts the working document as a deep copy of the template, so later writes leave
			// m_Doc untouched and changes held only in a previous separate copy are discarded.
			m_WriteDoc = (XmlDocument)m_Doc.CloneNode(true);
		}

		/// <summary>
		/// xpathを取得します
		/// </summary>
		public string getXPathWithKey(string Level1) {
			// Unused levels are padded with zeros of growing width, three for level 2 up to seven
			// for level 6, and the lookup key is "1" followed by all six parts.
			return getXPathWithKey(Level1, "000", "0000", "00000", "000000", "0000000");
		}

		public string getXPathWithKey(string Level1, string Level2) {
			return getXPathWithKey(Level1, Level2, "0000", "00000", "000000", "0000000");
		}

		public string getXPathWithKey(string Level1, string Level2, string Level3) {
			return getXPathWithKey(Level1, Level2, Level3, "00000", "000000", "0000000");
		}

		public string getXPathWithKey(string Level1, string Level2, string Level3, string Level4) {
			return getXPathWithKey(Level1, Level2, Level3, Level4, "000000", "0000000");
		}

		public string getXPathWithKey(string Level1, string Level2, string Level3, string Level4, string Level5) {
			return getXPathWithKey(Level1, Level2, Level3, Level4, Level5, "0000000");
		}

		public string getXPathWithKey(string Level1, string Level2, string Level3, string Level4, string Level5, string Level6) {
			string result = string.Empty;
			StringBuilder sb = new StringBuilder();
			sb.Append("1");
			sb.Append(Level1);
			sb.Append(Level2);
			sb.Append(Level3);
			sb.Append(Level4);
			sb.Append(Level5);
			sb.Append(Level6);
			// An unknown combination yields an empty string rather than an exception.
			if(m_SearchList.ContainsKey(sb.ToString())) {
				result = m_SearchList[sb.ToString()];
			}
			return result;
		}

		/// <summary>
		/// XML保存
		/// </summary>
		/// <param name="FilePath"></param>
		public void WriteXmlWithDocument(string FilePath) {
			WriteXmlWithDocument(m_WriteDoc, FilePath);
		}

		public void WriteXmlWithDocument(XmlDocument xmldoc, string FilePath) {
			// A null document writes nothing; Save overwrites an existing file at the path.
			if(xmldoc == null) { return; }
			xmldoc.Save(FilePath);
		}

		/// <summary>
		/// 指定したキーから値を更新します
		/// 指定したキーがなければ新規作成します
		/// </summary>
		/// <param name="xmldoc"></param>
		/// <param name="xmlkey"></param>
		/// <param name="attributekey"></param>
		/// <param name="value"></param>
		public void UpdateKeyValue(
			XmlDocument xmldoc, string xmlkey, string attributekey, string value) {
			try {
				// The path is evaluated from the root element, and only the first match is
				// updated.
				XmlNode Node = xmldoc.DocumentElement.SelectSingleNode(xmlkey);
				if(Node != null) {
					if(Node.Attributes.GetNamedItem(attributekey) != null) {
						Node.Attributes.GetNamedItem(attributekey).Value = value;
					} else {
						XmlAttribute attr = xmldoc.CreateAttribute(attributekey);
						attr.Value = value;
						Node.Attributes.Append(attr);
					}
				} else {
					// A missing node is created together with the attribute through
					// AppendKeyValue.
					AppendKeyValue(xmldoc, xmlkey, attributekey, value);
				}
			} catch(Exception err) {
                // Failures are logged and swallowed, so callers get no sign that the write did not
                // happen.
                Extensions.TraceLog(this, err);
				System.Console.WriteLine(err.Message);
			}
		}

		/// <summary>
		/// 指定したキー値をを追加します
		/// 指定したキーがなければ新規作成します
		/// </summary>
		/// <param name="xmldoc"></param>
		/// <param name="xmlkey"></param>
		/// <param name="attributekey"></param>
		/// <param name="value"></param>
		public void AppendKeyValue(
			XmlDocument xmldoc, string xmlkey, string attributekey, string value) {
			try {
				// Searches only the first seven characters, so the root prefix is added unless the
				// key starts with it. A key shorter than seven characters makes IndexOf throw, and
				// the catch below logs that and adds nothing.
				if(xmlkey.IndexOf("//venus", 0, "//venus".Length) < 0) {
					xmlkey = "//venus" + xmlkey; // KeyXML-RootElement=venus
				}
				// Walks the path one segment at a time. pathKey starts at the document node, whose
				// venus child always matches, then grows to //venus/A and //venus/A/B, so for /A/B
				// any missing A and B are created under the first venus element.
				string pathKey = "/";
				bool bFlag = false;
				string[] pathItems = xmlkey.Split(new char[] { '/' });
				for(int i = 0; i < pathItems.Length; i++) {
					if(pathItems[i].ToString() != "") {
						XmlNode selectNode = xmldoc.DocumentElement.SelectSingleNode(pathKey);
						XmlNodeList nodeList = selectNode.ChildNodes;
						for(int j = 0; j < selectNode.ChildNodes.Count; j++) {
							if(nodeList[j].LocalName == pathItems[i].ToString()) {
								bFlag = true;
								break;
							}
						}
						if(!bFlag) {
							XmlNode appendNode = xmldoc.DocumentElement.SelectSingleNode(pathKey);
							XmlElement newElement = xmldoc.CreateElement(pathItems[i].ToString());
							appendNode.AppendChild(newElement);
							// The attribute is set only on a newly created last segment; if that
							// element already exists, nothing is set.
							if(i == (pathItems.Length - 1) && attributekey.Length > 0) {
								newElement.SetAttribute(attributekey, value);
							}
						}
						pathKey = pathKey + "/" + pathItems[i].ToString();
						bFlag = false;
					}
				}
			} catch(Exception err) {
                Extensions.TraceLog(this, err);
				System.Console.WriteLine(err.Message);
			}
		}

		/// <summary>
		/// 指定したキーがあるかチェック
		/// </summary>
		/// <param name="XPath"></param>
		/// <returns></returns>
		public bool CheckExistsNodeByKey(string XPath) {
			return CheckExistsNodeByKey(m_WriteDoc, XPath);
		}

		/// <summary>
		/// True when the XPath, evaluated from the root element, matches at least one node.
		/// </summary>
		public bool CheckExistsNodeByKey(XmlDocument doc, string XPath) {
			bool bret = false;
			XmlNodeList nodeList = null;
			nodeList = doc.DocumentElement.SelectNodes(XPath);
			if(nodeList.Count > 0) {
				bret = true;
			}
			return bret;
		}
		/// <summary>
		/// 指定したキーから値取得
		/// </summary>
		/// <param name="XPath"></param>
		/// <returns></returns>
		public XmlNode GetNodeInfoByKey(string XPath) {
			XmlNode node = null;
			XmlNodeList nodeList = null;
			if(CheckExistsNodeByKey(m_WriteDoc, XPath) == false) {
				return node;
			}
			nodeList = m_WriteDoc.DocumentElement.SelectNodes(XPath);
			// Only a single match counts, and several matches also give null. The result is the
			// matched node's first child, which is itself null when the node has no children.
			if(nodeList.Count == 1) {
				node = nodeList[0].FirstChild;
			}
			return node;
		}
		/// <summary>
		/// 指定したキーから値取得
		/// </summary>
		/// <param name="XPath"></param>
		/// <returns></returns>
		public string GetNodeValueByKey(string XPath) {
			return GetNodeValueByKey(m_WriteDoc, XPath);
		}
		public string GetNodeValueByKey(XmlDocument doc, string XPath) {
			string ret = string.Empty;
			XmlNodeList nodeList = null;
			if(CheckExistsNodeByKey(doc, XPath) == false) {
				return string.Empty;
			}
			nodeList = doc.DocumentElement.SelectNodes(XPath);
			if(nodeList.Count == 1) {
				// One match returns its Value attribute and several matches return empty text; a
				// single match without that attribute throws NullReferenceException.
				ret = nodeList[0].Attributes["Value"].Value;
			}
			return ret;
		}

		/// <summary>
		/// 子供要素を含んだ子供要素部分取得
		/// </summary>
		/// <param name="XPath"></param>
		/// <returns></returns>
		public ArrayList GetNodesValueListByKey(string XPath) {
			return GetNodesValueListByKey(m_WriteDoc, XPath);
		}

		public ArrayList GetNodesValueListByKey(XmlDocument doc, string XPath) {
			CommonConst.NodeItemList srcNodeItem;
			ArrayList dtList = new ArrayList();
			if(CheckExistsNodeByKey(doc, XPath) == false) {
				return dtList;
			}
			XmlNodeList nodeList = doc.DocumentElement.SelectNodes(XPath);
			// Every matched node contributes one entry per child, in document order, including
			// text and comment children.
			foreach(XmlNode dNode in nodeList) {
				for(int num = 0; num < dNode.ChildNodes.Count; num++) {
					srcNodeItem = new CommonConst.NodeItemList();
					srcNodeItem.ColumnusTitle = dNode.ChildNodes[num].LocalName;
					// Element children yield their "Value" attribute; other nodes yield their node
					// value.
					XmlNode child = dNode.ChildNodes[num];
					srcNodeItem.ColumnusValue = (child.Attributes != null && child.Attributes["Value"] != null) ? child.Attributes["Value"].Value : child.Value;
					dtList.Add(srcNodeItem);
				}
			}
			return dtList;
		}

		/// <summary>
		/// XmlNodeをコピーする
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="XPathOriginal"></param>
		public void CopyNode(XmlNode Parent, string XPathOriginal) {
			//メモリ上生成時に渡されるので本当はXPathParentを使用すべきであるが
			//生成時のタイミングの関係で親を直接参照する
			XmlNode originalnode = Parent.OwnerDocument.DocumentElement.SelectSingleNode(XPathOriginal);
			CopyNode(Parent, originalnode);
		}

		/// <summary>
		/// Both paths are looked up in the working document.
		/// </summary>
		public void CopyNode(string XPathParent, string XPathOriginal) {
			XmlNode parent = m_WriteDoc.DocumentElement.SelectSingleNode(XPathParent);
			XmlNode original = m_WriteDoc.DocumentElement.SelectSingleNode(XPathOriginal);
			CopyNode(parent, original);
		}

		public void CopyNode(XmlDocument doc, string XPathParent, string XPathOriginal) {
			XmlNode parent = doc.DocumentElement.SelectSingleNode(XPathParent);
			XmlNode original = doc.DocumentElement.SelectSingleNode(XPathOriginal);
			CopyNode(parent, original);
		}

		/// <summary>
		/// Appends a deep copy as the parent's last child and leaves the original where it is. A
		/// null parent or original, as from an XPath that matches nothing, throws
		/// NullReferenceException.
		/// </summary>
		public void CopyNode(XmlNode Parent, XmlNode Original) {
			Parent.AppendChild(Original.Clone());
		}

		/// <summary>
		/// Xmlドキュメントに値を反映する
		/// </summary>
		/// <param name="XPath"></param>
		/// <param name="value"></param>
		public void ValueReflectionToXmlDocument(string XPath, string value) {
			ValueReflectionToXmlDocument(m_WriteDoc, XPath, value);
		}

		public void ValueReflectionToXmlDocument(XmlDocument doc, string XPath, string value) {
			// Sets the Value attribute, creating the element path first when it is missing.
			UpdateKeyValue(doc, XPath, "Value", value);
		}
		#endregion
	}
}
