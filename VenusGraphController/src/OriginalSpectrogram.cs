/*
 * Shape series whose image and level range come from the channel's spectrogram context;
 * MakeSpectrogram takes them over and refreshes the series so the chart redraws with the new image
 * and colour-bar range.
 */
using System.Drawing;
using Steema.TeeChart.Styles;
using VenusCore.Gears.Contexts;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// スペクトログラムの系列。X0-X1 / Y0-Y1 の矩形にチャンネルのスペクトログラム画像を表示し、
    /// カラーバー用にレベルの範囲(ZMinimum～ZMaximum)を持つ。
    /// </summary>
    public class OriginalSpectrogram : Shape
    {
        public Image Image { get; private set; }
        public double ZMinimum { get; private set; }
        public double ZMaximum { get; private set; }

        /// <summary>
        /// 演算済みのスペクトログラム(画像は周波数軸の対数表示の設定に合わせて作られている)を取り込む
        /// </summary>
        public void MakeSpectrogram(bool isLog, ChannelContext context)
        {
            var spectrogram = context.SpectrogramContext;
            Image = spectrogram.Image;
            ZMinimum = spectrogram.ZMin;
            ZMaximum = spectrogram.ZMax;
            RefreshSeries();
        }
    }
}
