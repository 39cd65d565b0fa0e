using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    /// <summary>トーン抽出のモデルの実装クラスを定義します。</summary>
    public class TonalAudibilityTonesModel : ITonalAudibilityTonesModel
    {
        /// <summary>トーン抽出リストを取得または設定します。</summary>
        public IEnumerable<ITonalAudibilityTonesModelRecord> Records { get; set; }
    }
}
