using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.FFT.Interface;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// FFT計算結果リスト
    /// </summary>
    public class FreqFFTCalcContext : IFFTCalcContext
    {
        /// <summary>
        /// 瞬時値
        /// </summary>
        public double[] Inst { get; set; }

        /// <summary>
        /// 最大値
        /// </summary>
        public double[] Max { get; set; }

        /// <summary>
        /// 平均値
        /// </summary>
        public double[] Ave { get; set; }

        /// <summary>
        /// 瞬時値棒グラフ
        /// </summary>
        public FPoint[] Bar { get; set; }

        /// <summary>
        /// 線グラフ
        /// </summary>
        public FPoint[] Line { get; set; }

        /// <summary>
        /// 周波数
        /// </summary>
        public double[] Freq { get; set; }

        /// <summary>
        /// dispose.
        /// </summary>
        public void Dispose() 
        {
            // Only the point arrays are released; the numeric arrays stay referenced.
            Bar = null;
            Line = null;
        }
    }
}
