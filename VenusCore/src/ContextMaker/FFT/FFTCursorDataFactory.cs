/*
 * Builds the spectrum shown at the time-graph cursor from cached FFT data only, returning null
 * when the cursor's data is not cached or no points come back. It picks a data level with
 * MbkFilter.GetMbkNo, turns the cursor point into a range at that level, reads points up to
 * Functions.GetMaxLine lines, and uses Functions.GetPoa for two overall values: across all kept
 * lines and across the POA band. The returned context carries the scaled linear values, the
 * dB-converted lines and the two dB bar values.
 */
using System;
using System.Linq;
using VenusCore.Gears.ContextMaker.FFT.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Parameters;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calculations;

namespace VenusCore.Gears.ContextMaker.FFT
{
    public class FFTCursorDataFactory : DataFactory<IFFTCursorContext>
    {
        public override IFFTCursorContext Make(Calc.Interface.ICalcParameter prm)
        {

            this.isCancel = false;
            // A new FFTData is built on each call, and its progress is forwarded to this factory.
            cacheData = new FFTData(prm);

            cacheData.CalcProgress += (s, e) =>
            {
                this.SetCalcProgress(e.Progress);
            };

            var index = 0;
            var baseSampling = prm.SamplingRate;
            // index selects the data level used below by PointToRange and GetData.
            MbkFilter.GetMbkNo(
                        baseSampling,
                        prm.MonitorSelectRange.Start,
                        prm.MonitorSelectRange.End,
                        cacheData.GetRatio(),
                        out index);

            //読み込めるキャッシュは、フルデータ。
            var csrRange = ((FFTData)cacheData).PointToRange(prm.TimeGraphCursor.X, 1, index);
            // Returns null when the cache lacks the cursor range's start.
            if (!cacheData.ExistsCache(csrRange.Start, csrRange.Start)) return null;//キャッシュデータになければ、再計算、


            var order = new CalcOrder { Start = csrRange.Start, End = csrRange.End, Files = prm.Files, ReadMode = prm.ReadMode };

            // The first value given to the lambda is unused; the second becomes X and the third Y.
            var fftData = ((FFTData)cacheData).GetData(index, order, (x,y,z) => { return new FPoint() { X = y, Y = z }; });
            var MaxLine = Functions.GetMaxLine(prm.SamplingRate, prm.FrameLength, prm.WindowType, prm.OverlapLength);
            // Keeps at most MaxLine points, fewer if the cache holds fewer.
            var wavedata = fftData.Take(MaxLine).ToArray();
                        //ここから、テキストデータとしてのデータを作成
                        //FFT算出関連のパラメータを加味して、Max_Lineの示す部分までを一度に抽出する

            if (wavedata.Length == 0) return null;

                        //補正周波数範囲下限値～上限値の間で、振幅スペクトルの最大値、最小値を求める
            var fftDataArray = wavedata.Select((FPoint x) => { return x.Y; }).ToArray();

            Func<int, int, double> fpoa = (lower, upper) =>
            {
                return Functions.GetPoa(
                                   fftDataArray,
                                   lower,
                                   upper,
                                   prm.FFTLower,
                                   prm.FFTUpper,
                                   prm.SpectrumType,
                                   prm.AmplitudeType,
                                   prm.WindowType,
                                   prm.AverageCount,
                                   prm.MaxTypeFft,
                                   prm.SamplingRate,
                                   prm.FrameLength,
                                   prm.OverlapLength);
            };

            var Lin_result = fpoa(0, MaxLine - 1);
            var Lp_result = fpoa(prm.PoaLowerFFT, prm.PoaUpperFFT);

            // Layout: [0] overall value, [1] POA-band value, then one entry per line, all before
            // dB conversion.
            double[] Graph_raw_data = new double[wavedata.Length+2];

            // For a first or second integral, values are scaled by 1000 (60 dB), the same offset
            // the octave view adds in dB.
            if(prm.IntegralDifferential == IntegralDifferential.Integral1 || prm.IntegralDifferential == IntegralDifferential.Integral2){
                Lin_result *= 1000;
                Lp_result *= 1000;
            }
            Graph_raw_data[0] = Lin_result;
            Graph_raw_data[1] = Lp_result;


            for (var j = 0; j < wavedata.Length; j++)
            {

                if (prm.IntegralDifferential == IntegralDifferential.Integral1 || prm.IntegralDifferential == IntegralDifferential.Integral2)
                {
                    wavedata[j].Y = wavedata[j].Y * 1000;
                }
                Graph_raw_data[j + 2] = wavedata[j].Y;
                // Line ends up holding dB-converted values, while RawData keeps the scaled linear
                // ones.
                wavedata[j].Y = Calibrator.Calibrator.ConvertdB(prm.MagType, From.FFT, prm.IsdBToFreq, wavedata[j].Y);
            }

            var fftCursorLines = wavedata;
            var bar = new FPoint[2]{
                new FPoint(){ Y = Calibrator.Calibrator.ConvertdB(prm.MagType, From.FFT, prm.IsdBToFreq, Lin_result) }, //Lin_Result
                new FPoint(){ Y = Calibrator.Calibrator.ConvertdB(prm.MagType, From.FFT, prm.IsdBToFreq, Lp_result) }, //LP_Result
            };

            return new FreqFFTCursorContext()
            {
                RawData = Graph_raw_data,
                Bar = bar,
                Line = fftCursorLines,
                Freq = ((FFTData)cacheData).Freq
            };

        }

        protected override void SetProgressRatio()
        {
            // Only the calculation stage gets a non-zero ratio.
            this.analyzeProgressRatio = 0.000;
            this.calcProgressRatio = 36.186;
            this.makeImageProgressRatio = 0.000;
        }

    }
}
