/*
 * Looks up every screen text for the tonal audibility view in the language XML, with the language
 * fixed when the object is built. List labels are filled by reflection: every string property of
 * IDataList<string> reads the key "TONAL_LIST_" plus the property name. The tone entry is an array
 * and is filled separately.
 */
using System;
using System.Linq;
using VenusCore.FileReader;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.FunctionsWrapper
{
    /// <summary>
    /// 純音可聴度画面の文言を言語ファイルから取得する。
    /// 一覧の項目名は "TONAL_LIST_" + 項目名のキー（純音は "{0}" に番号が入る書式）。
    /// </summary>
    public class Language : ILanguage
    {
        private XMLFileRead xml;
        private bool isJapanese;

        public Language(XMLFileRead xml, bool isJapanese)
        {
            this.xml = xml;
            this.isJapanese = isJapanese;
        }

        /// <summary>
        /// Every lookup uses the one language flag given to the constructor.
        /// </summary>
        private string Get(string key)
        {
            return xml.GetXMLString(key, isJapanese);
        }

        public string Title { get { return Get("tsmiTonalAudibilityCalculation"); } }
        public string GraphTitle { get { return Get("TONAL_GRAPH_TITLE"); } }
        public string AxisXTitle { get { return Get("TONAL_AXIS_X_TITLE"); } }
        public string AxisYTitle { get { return Get("TONAL_AXIS_Y_TITLE"); } }
        public string MenuItemCopyGraph { get { return Get("MESSAGE_TEXT_COPY_GRAPH"); } }
        public string MenuItemCopyList { get { return Get("tsmiCopyList"); } }
        public string ErrorMessage { get { return Get("MESSAGE_TEXT_ABORT_TONAL_AUDIBILITY_CALCULATION"); } }

        public IDataList<string> GetDataListLabels()
        {
            var labels = new DataList<string>();
            // Adding a string property to IDataList<string> needs a matching "TONAL_LIST_" key in
            // the language file.
            foreach (var p in typeof(IDataList<string>).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                p.SetValue(labels, Get("TONAL_LIST_" + p.Name));
            }
            // This property is an array, not a string, so the filter above skips it; it gets a
            // single label here.
            labels.TonesInTheCriticalBand = new[] { Get("TONAL_LIST_Tone") };
            return labels;
        }

        public String[] GetDataListHeaderText()
        {
            // Two column headers, in order: item and value.
            return new[] { Get("TONAL_LIST_HEADER_ITEM"), Get("TONAL_LIST_HEADER_VALUE") };
        }
    }
}
