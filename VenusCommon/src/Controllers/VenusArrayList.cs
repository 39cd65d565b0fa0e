/*
 * An ArrayList whose Contains looks for the argument among the Key values of the stored graphData
 * elements, not among the elements themselves.
 */
using System;


namespace VenusCommon.Controllers
{
    /// <summary>
    /// VenusArrayListクラスは<br/>
    /// ArrayListを拡張したコレクションです
    /// </summary>
    public class VenusArrayList : System.Collections.ArrayList
    {
        /// <summary>
        /// Stringの内容での存在チェック
        /// </summary>
        /// <param name="item">検索する要素。arrayList.Contains(Object)</param>
        /// <returns>検索されて存在すればtrue、存在しなければfalseを返す</returns>
        public override bool Contains(System.Object item)
        {
            bool isContains = false;

            // A null item returns false before the list is scanned.
            if (item == null)
            {
                return isContains;
            }

            for (int count = 0; count < this.Count; count++)
            {
                VenusSettingData.graphData graphData = new VenusSettingData.graphData();

                // Every element must be a VenusSettingData.graphData, because the cast throws
                // InvalidCastException for any other type.
                graphData = (VenusSettingData.graphData)this[count];

                // Elements with an empty key are skipped, so searching for string.Empty never
                // matches.
                if (graphData.Key == string.Empty)
                {
                    continue;
                }

                // The item's own Equals decides the match, so a string item must equal a key
                // exactly, case-sensitively.
                if (item.Equals(graphData.Key))
                {
                    isContains = true;
                    break;
                }
            }

            return isContains;
        }
    }
}
