/*
 * Holds the analysis and output options that ApplicationSetting stores in the OptionParameter
 * element of its XML file. The constructor sets defaults, and Load replaces each one only when the
 * file supplies it. Its properties are plain auto-properties with no change notification.
 */
namespace VenusCore.Gears.Parameters {
    /// <summary>
    /// オプションのパラメータを定義します
    /// </summary>
    public class OptionParameter {
        /// <summary>
        /// initialize instance
        /// </summary>
        public OptionParameter() {
            // The boolean defaults and the 60000 row limit match the fallbacks
            // ApplicationSetting.Load uses when the matching element is absent, so a missing
            // option keeps the value a new instance would have.
            this.AnalysisDistance = AnalysisDistance.Auto;
            this.IsOutputTshortWhenTlong = true;
            this.IsOutputTshortWhenFreq = true;
            this.IsDoNormalization = false;
            this.OutputDivRowNum = 60000;
            this.RegressionRange = RegressionRange.RegressionRange1;
            this.ToneSeekCriterion = ToneSeekCriterion.ToneSeekCriterion1;
        }

        /// <summary>
        /// 抽出距離
        /// </summary>
        public AnalysisDistance AnalysisDistance { get; set; }

        /// <summary>
        /// TlongからTshortを出力するかどうか
        /// </summary>
        public bool IsOutputTshortWhenTlong { get; set; }

        /// <summary>
        /// fFrequencyからTshortを出力するかどうか
        /// </summary>
        public bool IsOutputTshortWhenFreq { get; set; }

        /// <summary>
        /// 正規化するかどうか
        /// </summary>
        public bool IsDoNormalization { get; set; }

        /// <summary>
        /// CSV出力で行数制限をするが有効かどうかの値
        /// </summary>
        public int OutputDivRowNum { get; set; }

        /// <summary>
        /// 補完領域
        /// </summary>
        public RegressionRange RegressionRange { get; set; }

        /// <summary>
        /// トーン単位
        /// </summary>
        public ToneSeekCriterion ToneSeekCriterion { get; set; }
    }
}
