/*
 * Holds the settings of one channel as stored in a CSET chunk record: name, number, on/off flags,
 * sensor and filter settings, unit text, four scaling doubles and status flags. CSETChunk creates
 * one per equipped channel and fills its properties in file order when reading. It writes them
 * back in the same order, and its copy constructor copies each property one by one.
 */
using System.Text;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// No checks are made on set, so any value assigned is passed unchanged to the writer in
    /// CSETChunk.
    /// </summary>
    public class CSETData
    {
        /// <summary>
        ///  チャンネル名称
        /// </summary>
        public string ChxName { get; set; }
        /// <summary>
        /// チャンネル番号
        /// </summary>
        public short ChxNumber { get; set; }
        /// <summary>
        /// 記録有効/無効
        /// </summary>
        public short ChxEnabled { get; set; }
        /// <summary>
        /// 測定有効/無効
        /// </summary>
        public short ChxMeasureEnabled { get; set; }
        /// <summary>
        /// センサ回路種類
        /// </summary>
        public short ChxSensorType { get; set; }
        /// <summary>
        /// 入力レンジ
        /// </summary>
        public short ChxInputRange { get; set; }
        /// <summary>
        /// カップリングモード
        /// </summary>
        public short ChxCoupling { get; set; }
        /// <summary>
        /// 定電流モード
        /// </summary>
        public short ChxCCLD { get; set; }
        /// <summary>
        /// 入力反転制御
        /// </summary>
        public short ChxInversion { get; set; }
        /// <summary>
        /// ハイパスﾌｨﾙﾀ遮断周波数
        /// </summary>
        public short ChxHPFCutoffFrequency { get; set; }
        /// <summary>
        /// ローパスﾌｨﾙﾀ遮断周波数
        /// </summary>
        public short ChxLPFCutoffFrequency { get; set; }
        /// <summary>
        /// 測定単位
        /// </summary>
        public string ChxMeasurementUnit { get; set; }
        /// <summary>
        /// 1ビットあたりの電圧値(基本形)
        /// </summary>
        public double ChxValueperBit { get; set; }
        /// <summary>
        /// 1V辺りの物理量
        /// </summary>
        public double ChxValuePerVolt { get; set; }
        /// <summary>
        /// オフセット値
        /// </summary>
        public double ChxValuePerBitOffset { get; set; }
        /// <summary>
        /// 0dB基準値
        /// </summary>
        public double ChxZerodBReference { get; set; }
        /// <summary>
        /// オーバーロード情報
        /// </summary>
        public ushort ChxOverload { get; set; }
        /// <summary>
        /// 不連続区間記録フラグ
        /// </summary>
        public ushort ChxDiscontinuous { get; set; }

        /// <summary>
        /// 予備
        /// </summary>
        public byte[] Reserved { get; set; }

        /// <summary> CSETData クラスの新しいインスタンスを初期化します。</summary>
        public CSETData()
        {
            // Every numeric property starts at an extreme of its type (short.MinValue,
            // double.MinValue or ushort.MaxValue). ChxName, ChxMeasurementUnit and Reserved stay
            // null until CSETChunk or a caller fills them.
            ChxNumber = -32768;
            ChxEnabled = -32768;
            ChxMeasureEnabled = -32768;
            ChxSensorType = -32768;
            ChxInputRange = -32768;
            ChxCoupling = -32768;
            ChxCCLD = -32768;
            ChxInversion = -32768;
            ChxHPFCutoffFrequency = -32768;
            ChxLPFCutoffFrequency = -32768;
            ChxValueperBit = double.MinValue;
            ChxValuePerVolt = double.MinValue;
            ChxValuePerBitOffset = double.MinValue;
            ChxZerodBReference = double.MinValue;
            ChxOverload = 0xFFFF;
            ChxDiscontinuous = 0xFFFF;
        }      

        /// <summary>
        /// Lists only the four scaling doubles, each on its own line. The last is labelled
        /// ChxDBReference rather than by its property name. Values use the current culture, so a
        /// fresh instance shows double.MinValue for each.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ChxValuePerBit={0}", this.ChxValueperBit);
            sb.AppendLine();
            sb.AppendFormat("ChxValuePerVolt={0}", this.ChxValuePerVolt);
            sb.AppendLine();
            sb.AppendFormat("ChxValuePerBitOffset={0}", this.ChxValuePerBitOffset);
            sb.AppendLine();
            sb.AppendFormat("ChxDBReference={0}", this.ChxZerodBReference);
            sb.AppendLine();
            return sb.ToString();
        }
    }
}
