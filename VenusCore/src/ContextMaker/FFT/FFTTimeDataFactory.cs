/*
 * Builds a spectrogram image and context from FFT results over the selected monitor time range.
 * Make runs FFTData over a CalcOrder. It then streams calibrated points from GetData into
 * FftTimeData, which keeps them in memory or spills them to a temp file, and into FFtDateList,
 * which collects distinct dates and X/Z extremes. Next it picks a colour range, turns each point
 * into a colour and fills FFTSpectrogramImage column by column before scaling it, with an optional
 * log frequency axis, into a Bitmap. MakeDataOnly skips reading and recolours an existing context.
 * The static BmpColorBarPattern, set through ColorBarPattern, supplies the palette for every
 * colour lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;
using System.Windows.Media.Imaging;
using VenusCore.Gears.Parameters;
using System.IO;
using System.Drawing;
using System.Windows.Media;
using System.Windows;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.ContextMaker.FFT.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Calc;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;

namespace VenusCore.Gears.ContextMaker.FFT
{
    /// <summary>
    /// 時間変動分析処理クラス
    /// </summary>
    public class FFTTimeDataFactory : DataFactory<IFFTTimeContext>
    {
        static int colorBarPattern;

        /// <summary>カラーバー</summary>
        static Bitmap BmpColorBarPattern;

        /// <summary>カラーバー</summary>
        public static int ColorBarPattern
        {
            get { return colorBarPattern; }
            set
            {
                colorBarPattern = value;
                // The palette bitmap is rebuilt only here, so it stays at its default until
                // ColorBarPattern is assigned. It is static, so every factory instance shares it.
                BmpColorBarPattern = Parameters.Functions.GetColorBarPatternBmp(value);

            }
        }

        public static System.Drawing.Size SpecImageSize
        {
            get
            {
                const double RatioToScreen = 0.25;
                // A quarter of the primary screen; for example, a 1920x1080 screen gives 480x270.
                return new System.Drawing.Size((int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width * RatioToScreen),
                                         (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * RatioToScreen));
            }
        }

        /// <summary>
        /// 取得・計算・データ作成 までの処理
        /// 外部コードから使われる可能性があるのでインスタンスメソッドなので
        /// Template Methodは使えない。実装は、似せている。
        /// </summary>
        /// <param name="prm"></param>
        /// <returns></returns>
        public override IFFTTimeContext Make(ICalcParameter prm)
        {
            // Clears any earlier cancellation so that GetData's loop, which checks isCancel on
            // each point, runs for this call.
            isCancel = false;

            //データが無い場合は何もしない.
            var timeRange = prm.MonitorSelectRange;
            if (timeRange.IsZero) return null;

            // A fresh FFTData replaces cacheData on every call. MakeData and GetData cast it back
            // to FFTData, so it must stay that type.
            this.cacheData = new FFTData(prm);

            cacheData.AnalyzeProgress += (s, e) => SetAnalyzeProgress(e.Progress);
            cacheData.CalcProgress += (s, e) => SetCalcProgress(e.Progress);

            var order = new CalcOrder()
            {
                Start = prm.MonitorSelectRange.Start,
                End = prm.MonitorSelectRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode
            };

            // If FFTData cannot produce data for the order, no context is built and null is
            // returned.
            if (!cacheData.MakeData(order)) return null;

            IFFTTimeContext context = null;
            // Only the Spectrogram analysis type builds a context; any other type returns null
            // after the data has been computed.
            if (prm.TimeAnalyzeType == TimeAnalysisType.Spectrogram)
                context = MakeData(prm);

            cacheData.AnalyzeProgress -= (s, e) => SetAnalyzeProgress(e.Progress);
            cacheData.CalcProgress -= (s, e) => SetCalcProgress(e.Progress);
            cacheData.CalcProgress -= (s, e) => SetAnalyzeProgress(e.Progress);
            return context;
        }

        IFFTTimeContext MakeData(ICalcParameter prm)
        {
            // GetData is lazy, so this loop drives the reading, calibration and cancellation. Each
            // point is stored and measured in one pass.
            var tuples = GetData(prm, (FFTData)cacheData);
            var datum = new FftTimeData();
            var dates = new FFtDateList(prm);
            foreach (var v in tuples)
            {
                datum.Add(v);
                dates.Add(v);
            }

            // The number of distinct dates sets the column count and the frequency window sets the
            // row count, so the image needs the date list to be complete first.
            var resultImage = new FFTSpectrogramImage(prm, ((FFTData)cacheData).Freq, dates.GetResult().Dates.ToArray());
            // The colour limits depend on the observed Z extremes only in Auto mode, or when Full
            // or Manual yield NaN.
            var cl = GetColorsLimitRange(prm, dates.GetResult().zMin, dates.GetResult().zMax);
            var bufImage = MakeImage(prm, cl.Item1, cl.Item2, resultImage.Width, resultImage.Height, datum);

            // Progress is the share of pixels written; for example, a 600x200 image reports 0.5
            // after 60000 colours.
            int iter = 0;
            int maxIter = resultImage.Width * resultImage.Height;
            foreach (var c in bufImage)
            {
                resultImage.Add(c);
                iter++;
                SetMakeImageProgress(iter / (double)maxIter);
            }

            // GetResult returns the same result object each time, so the repeated calls read one
            // set of values.
            return new SpectrogramContext()
            {
                XMin = dates.GetResult().xMin,
                XMax = dates.GetResult().xMax,
                ZMin = dates.GetResult().zMin,
                ZMax = dates.GetResult().zMax,
                ZLimitRangeMin = cl.Item1,
                ZLimitRangeMax = cl.Item2,
                Dates = dates.GetResult().Dates.ToArray(),
                Data = datum,
                Freq = ((FFTData)cacheData).Freq,
                Image = resultImage.GetResult()
            };
        }

        /// <summary>
        /// Returns (bottom, top) for the colour scale. If FreqAxisYScale matches none of the three
        /// cases, both values stay 0.
        /// </summary>
        Tuple<double,double> GetColorsLimitRange(ICalcParameter prm, double zMin, double zMax)
        {
            double outMin = 0, outMax = 0;
            switch (prm.FreqAxisYScale)
            {
                case AxisScale.Full:
                    // Full takes the calibrator's fixed lower and upper axis values for FFT
                    // output.
                    outMin = Calibrator.Calibrator.GetLowerAxisValue(prm, From.FFT, prm.IsdBToFreq);
                    outMax = Calibrator.Calibrator.GetUpperAxisValue(prm, From.FFT, prm.IsdBToFreq);
                    break;
                case AxisScale.Auto:
                    var max = zMax;
                    var min = zMin;
                    // In dB, Auto keeps at most DynamicRange below the peak; for example, zMax
                    // -10, zMin -150 and DynamicRange 100 give a bottom of -110.
                    if (prm.IsdBToFreq && max - min > prm.DynamicRange)
                        min = max - prm.DynamicRange;
                    outMax = max;
                    outMin = min;
                    break;
                case AxisScale.Manual:
                    // Manual converts the user's axis limits back into the scale of the Z values
                    // through ReverseCalibrationValue.
                    outMin = Calibrator.Calibrator.ReverseCalibrationValue(prm, From.FFT, prm.IsdBToFreq, prm.FreqAxisYMin);
                    outMax = Calibrator.Calibrator.ReverseCalibrationValue(prm, From.FFT, prm.IsdBToFreq, prm.FreqAxisYMax);
                    break;
            }

            // A NaN from any branch falls back to the data's own extreme, so the colour mapping
            // always gets a number.
            var top = double.IsNaN(outMax) ? zMax : outMax;
            var bottom = double.IsNaN(outMin) ? zMin : outMin;
            return Tuple.Create<double, double>(bottom, top);

        }

        /// <summary>
        /// Redraws the image of an earlier context with the current colour and frequency settings
        /// without reading files or rerunning the FFT. It writes ZLimitRange and Image into the
        /// passed context and returns that same object.
        /// </summary>
        public override IFFTTimeContext MakeDataOnly(ICalcParameter prm, IFFTTimeContext context)
        {
            isCancel = false;
            //データが無い場合は何もしない.
            var timeRange = prm.MonitorSelectRange;
            if (timeRange.IsZero) return null;
            // Only a spectrogram context carries the Freq, Dates and Data this redraw needs.
            if (prm.TimeAnalyzeType != TimeAnalysisType.Spectrogram) return null;

            var resultImage = new FFTSpectrogramImage(prm, context.Freq, context.Dates);
            var cl = GetColorsLimitRange(prm, context.ZMin, context.ZMax);
            var bufImage = MakeImage(prm, cl.Item1, cl.Item2, resultImage.Width, resultImage.Height, context.Data);

            int iter = 0;
            double progress = 0;
            int maxIter = resultImage.Width * resultImage.Height;
            foreach (var c in bufImage)
            {
                resultImage.Add(c);
                iter++;
                progress = iter / (double)maxIter;
                // No analysis or calculation runs here, so all three progress stages advance
                // together on the pixel count.
                SetAnalyzeProgress(progress); SetCalcProgress(progress); SetMakeImageProgress(progress);
            }

            context.ZLimitRangeMin = cl.Item1;
            context.ZLimitRangeMax = cl.Item2;
            context.Image = resultImage.GetResult();
            return context;
        }

        /// <summary>
        /// Keeps only points inside the frequency window and colours them. The remaining points
        /// must arrive column by column, with Height values per column, because
        /// FFTSpectrogramImage.Add places them in that order.
        /// </summary>
        IEnumerable<System.Drawing.Color> MakeImage(ICalcParameter prm, double zMinimum, double zMaximum, int width, int height, IEnumerable<TPoint3D> data)
        {
            var wData = data.Where(x => WhereFreqAxisY(x, prm));

            return CreateImageHighSpeed(prm, wData, width, height, zMinimum, zMaximum);
        }

        /// <summary>
        /// Yields exactly w*h colours, however many points arrive. Pixels beyond the end of the
        /// data, such as the extra WidthPeriod columns FFTSpectrogramImage adds, repeat the last
        /// full column row by row.
        /// </summary>
        IEnumerable<Color> CreateImageHighSpeed(ICalcParameter prm, IEnumerable<TPoint3D> data, int w, int h, double ZMinimum, double ZMaximum)
        {
            // Holds the most recent value of each row, indexed by row, so that a missing value can
            // be copied from the previous column.
            double[] lastFrameBuff = new double[h];
            var e = data.GetEnumerator();
            // The first point is read ahead; each pass colours the buffered value and then fetches
            // the next one.
            e.MoveNext();
            var first = e.Current;
            var bufZ = first.Z;
            int gall = w * h;

            for (int giter = 0; giter < gall; ++giter)
            {
                // 列を移動中の処理.
                var counter = (giter % h) + 1;
                // The row's value is stored before the next read so that padding can reuse it.
                lastFrameBuff[counter - 1] = bufZ;
                var z = GetSpectrogramDepthColor(bufZ, ZMinimum, ZMaximum);

                // 次の値を読む. とっくに終わってるときは、最後のバッファ値を使う.
                if (e.MoveNext())
                    bufZ = e.Current.Z;
                else
                    bufZ = lastFrameBuff[counter % h];

                yield return z;
            }
        }

        /// <summary>Ｚ軸の値から、対応して色作成</summary> 
        private Color GetSpectrogramDepthColor(double z, double zMinimum, double zMaximum)
        {
            //値の正規化. ZMinimumから、ZMaximumの間で正規化.
            z = Math.Min(Math.Max(z, zMinimum), zMaximum);

            //描画用データ
            Dictionary<int, Color> value = null;
            // Fills value with the palette taken from the colour bar bitmap. The lookups below
            // index it by 0 to Count-1.
            Functions.GetSpectrogramColor(BmpColorBarPattern, 5, ref value);
            double LL = zMaximum - zMinimum; //レベル差
            double L = z - zMinimum; //対象レベルまでの差
            // x is the Z width of one palette step. For example, range -110..-10 (LL=100) with 11
            // colours gives x=10, and z=-47 gives L=63 and steps=6.3, so the colour blends entries
            // 6 and 7 at 0.3.
            double x = LL / (double)(value.Count - 1); //レベル差をLevelCut数で分割
            double steps = L / x; //対象レベルまで何個分になるか

            // colorIndex(整数, double)
            var colorIndex = (int)Math.Floor(steps);
            // An index outside the palette falls back to the middle entry, for example index 5 of
            // 11 colours.
            colorIndex = colorIndex >= 0 && colorIndex < value.Count ? colorIndex : (value.Count - 1) / 2;
            var colorIndexM = (int)Math.Ceiling(steps);
            colorIndexM = colorIndexM >= 0 && colorIndexM < value.Count ? colorIndexM : (value.Count - 1) / 2;
            var doubleColorIndex = steps % 1;
            // A zero Z range makes steps NaN; the fraction then becomes 0, so the lower colour is
            // used unblended.
            doubleColorIndex = !double.IsNaN(doubleColorIndex) ? doubleColorIndex : 0;// ゼロ割対策.

            Color clr = value[colorIndex]; //color(整数に対応する色)
            Color clrM = value[colorIndexM]; //color-1(整数-1に対応する色)

            // Each channel is interpolated linearly and rounded half away from zero; for example,
            // R 100 to 200 at 0.3 gives 130.
            var cR = (int)Math.Round(Between(clr.R, clrM.R, doubleColorIndex),0,MidpointRounding.AwayFromZero);
            var cG = (int)Math.Round(Between(clr.G, clrM.G, doubleColorIndex), 0, MidpointRounding.AwayFromZero);
            var cB = (int)Math.Round(Between(clr.B, clrM.B, doubleColorIndex), 0, MidpointRounding.AwayFromZero);

            return Color.FromArgb(cR, cG, cB);
        }

        /// <summary>
        /// diff can be negative, so the blend works whether upper is above or below lower.
        /// </summary>
        private double Between(byte lower, byte upper, double r)
        {
            int diff = upper - lower;
            return lower + diff * r;
        }

        /// <summary>
        /// Renders through a DrawingVisual whose scaling mode sets how DrawImage interpolates, into
        /// a RenderTargetBitmap of the given pixel size and DPI. ToResize calls this.
        /// </summary>
        public static BitmapSource CreateBitmap(int width, int height, double dpix, double dpiy, System.Windows.Media.BitmapScalingMode mode, Action<DrawingContext> render)
        {
            var dv = new MyDrawingVisual(mode);
            // The DrawingContext must be closed before Render, because WPF commits the drawn
            // content only when the context is closed.
            using (var dc = dv.RenderOpen())
                render(dc);

            var rtb = new RenderTargetBitmap(width, height, dpix, dpiy, PixelFormats.Default);
            rtb.Render(dv);

            return rtb;
        }

        /// <summary>データ (<see cref="TPoint3D"/>) を取得</summary>
        public IEnumerable<TPoint3D> GetData(ICalcParameter prm, FFTData cacheData)
        {
            // gAll, filled by MbkFilter.GetMbkNo from the sampling rate, time range and FFTData
            // ratio, is handed to GetData as its count argument.
            int gAll = 0;
            var order = new CalcOrder()
            {
                Start = prm.MonitorSelectRange.Start,
                End = prm.MonitorSelectRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode
            };
            Calculations.MbkFilter.GetMbkNo(prm.SamplingRate, order.Start, order.End,
                cacheData.GetRatio(), out gAll);
            var datas = cacheData.GetData<TPoint3D>(gAll, order, (x, y, z) => new TPoint3D() { X = x, Y = y, Z = z });

            foreach (var v in datas)
            {
                // Cancelling ends the enumeration early, and MakeData then builds the image from
                // the points read so far.
                if (isCancel) break;
                var Item = v;

                // For single or double integration, Z is scaled by 1000 before ConvertdB. The
                // scaling must come first because the conversion works on the scaled value.
                if (prm.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1 ||
                    prm.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2)
                    Item.Z = Item.Z * 1000;

                Item.Z = Calibrator.Calibrator.ConvertdB(prm.MagType, From.FFT, prm.IsdBToFreq, Item.Z);

                yield return Item;
            }
        }

        //周波数範囲内のデータか判定.
        private bool WhereFreqAxisY(TPoint3D d, ICalcParameter prm)
        {
            // The whole spectrum is kept when the range is All or when either bound is NaN.
            // Otherwise the test is inclusive, so with Min 100 and Max 500 both 100 Hz and 500 Hz
            // pass.
            if (prm.FreqFFTRange == FreqFFTRange.All) return true;
            if (double.IsNaN(prm.FreqAxisXMin)) return true;
            if (double.IsNaN(prm.FreqAxisXMax)) return true;

            var o = prm.FreqAxisXMin <= d.Y && d.Y <= prm.FreqAxisXMax;

            return o;
        }

        /// <summary>
        /// Moves End to the ticks of the sample index just after the one End maps to, and copies
        /// Start, Files and ReadMode unchanged.
        /// </summary>
        CalcOrder Reorder(CalcOrder order, double r, long relativeTicks)
        {
            var endIndex = TicksConverter.TicksToIndex(order.End, r, false, relativeTicks);
            var end = TicksConverter.IndexToTicks(endIndex + 1, r, false, relativeTicks);

            return new CalcOrder()
            {
                Start = order.Start,
                Files = order.Files,
                ReadMode = order.ReadMode,
                End = end
            };
        }


        /// <summary>TPointをメモリに追加していき、メモリ不足時はファイルに退避する.</summary>
        class FftTimeData : IDataToAny<TPoint3D>
        {
            /// <summary>
            /// Starts as an in-memory store and is replaced by a file-backed store after the first
            /// OutOfMemoryException. All later adds and reads go to whichever store is current.
            /// </summary>
            IDataToAny<TPoint3D> state;
            public FftTimeData()
            {
                state = new FftTimeDataOnMemory();
            }

            public void Add(TPoint3D v)
            {
                try
                {
                    state.Add(v);
                }
                catch (OutOfMemoryException)
                {
                    // Everything already collected is copied to the temp file, then the failed
                    // point is added, so no point is lost in the switch.
                    var newState = new FftTimeDataOnStream();

                    foreach (var o in state)
                    {
                        newState.Add(o);
                    }
                    newState.Add(v);
                    // The memory store is disposed only after its contents have been copied.
                    state.Dispose();
                    state = null;
                    state = newState;
                }
            }

            public void Dispose()
            {
                // Disposing the file store also deletes its temp file.
                state.Dispose();
            }

            public IEnumerator<TPoint3D> GetEnumerator()
            {
                return state.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.state.GetEnumerator();
            }
        }

        class FftTimeDataOnMemory : IDataToAny<TPoint3D>
        {
            List<TPoint3D> cache;

            public FftTimeDataOnMemory()
            {
                cache = new List<TPoint3D>();
            }

            public void Add(TPoint3D v)
            {
                cache.Add(v);
            }

            IEnumerable<TPoint3D> GetResult()
            {
                return cache;
            }

            public void Dispose()
            {
                // After Dispose the list is gone, so this store cannot be enumerated again.
                this.cache = null;
            }

            public IEnumerator<TPoint3D> GetEnumerator()
            {
                return GetResult().GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        class FftTimeDataOnStream : IDataToAny<TPoint3D>
        {
            /// <summary>
            /// The writer and reader share this one stream and its position. Adds and enumerations
            /// must not interleave, because GetResult seeks to the start.
            /// </summary>
            FileStream stream;
            BinaryReader reader;
            BinaryWriter writer;

            public FftTimeDataOnStream()
            {
                // GetTempFileName creates an empty file, so FileMode.Open succeeds. The file is
                // deleted in Dispose.
                stream = new FileStream(Path.GetTempFileName(), FileMode.Open);
                writer = new BinaryWriter(stream);
                reader = new BinaryReader(stream);
            }

            public void Add(TPoint3D v)
            {
                ToBin(v, writer);
            }

            /// <summary>
            /// Each record is three 8-byte fields, X, Y and Z, which gives the 24-byte stride
            /// GetResult expects.
            /// </summary>
            void ToBin(TPoint3D v, BinaryWriter writer)
            {
                writer.Write(v.X);
                writer.Write(v.Y);
                writer.Write(v.Z);
            }

            IEnumerable<TPoint3D> GetResult()
            {
                stream.Seek(0, SeekOrigin.Begin);
                // The record count is derived from the file length; for example, 24000 bytes give
                // 1000 points.
                var maxCount = stream.Length / 24;

                for (int i = 0; i < maxCount; i++)
                {
                    // X is read back as Int64, matching the long X values that FFtDateList
                    // compares against long bounds.
                    var x = reader.ReadInt64();
                    var y = reader.ReadDouble();
                    var z = reader.ReadDouble();
                    yield return new TPoint3D(x, y, z);
                }
            }

            public void Dispose()
            {
                // The name is captured first because the stream must be closed before the file can
                // be deleted.
                var temp = stream.Name;
                stream.Dispose();
                File.Delete(temp);
            }

            public IEnumerator<TPoint3D> GetEnumerator()
            {
                return GetResult().GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }

        class FftDateListResult
        {
            public IEnumerable<DateTime> Dates { get; set; }
            public long xMin { get; set; }
            public long xMax { get; set; }
            public double zMin { get; set; }
            public double zMax { get; set; }
        }

        class FFtDateList : IDataToAny<TPoint3D, FftDateListResult>
        {
            ICalcParameter prm;
            /// <summary>
            /// The HashSet keeps each Date once, so its count equals the number of spectrum
            /// columns.
            /// </summary>
            HashSet<DateTime> list;
            FftDateListResult set;

            public FFtDateList(ICalcParameter prm)
            {
                this.set = new FftDateListResult();
                this.list = new HashSet<DateTime>();
                this.prm = prm;
                // Sentinels let the first Add set every bound. If no point is added, the result
                // keeps these extreme values.
                set.xMin = long.MaxValue;
                set.xMax = long.MinValue;
                set.zMin = double.MaxValue;
                set.zMax = double.MinValue;
            }

            public void Add(TPoint3D v)
            {
                list.Add(v.Date);
                set.xMin = set.xMin > v.X ? v.X : set.xMin;
                set.xMax = set.xMax < v.X ? v.X : set.xMax;
                set.zMin = set.zMin > v.Z ? v.Z : set.zMin;
                set.zMax = set.zMax < v.Z ? v.Z : set.zMax;
            }

            public FftDateListResult GetResult()
            {
                // Dates is the live set, and the same result object is returned on every call.
                set.Dates = this.list;

                return set;
            }
        }

        /// <summary>コンストラクタでnew <see cref="byte"/>[<see cref="Width"/>*<see cref="Height"/>*4]で配列確保。新Color追加はみ出したらExceptionを吐かせます。</summary>
        class FFTSpectrogramImage : IDataToAny<Color, Image>
        {
            readonly Byte[] resultbuf;
            ICalcParameter prm;
            int iterator;

            public int Width { get; private set; }
            public int Height { get; private set; }

            public FFTSpectrogramImage(ICalcParameter prm, double[] freq, DateTime[] dates)
            {
                var f = freq;
                // In Manual mode the window comes from the axis settings; otherwise it spans every
                // frequency in freq.
                var minHz = prm.FreqFFTRange == FreqFFTRange.Manual ? prm.FreqAxisXMin : f.Min();
                var maxHz = prm.FreqFFTRange == FreqFFTRange.Manual ? prm.FreqAxisXMax : f.Max();
                int minHzIndex = 0, maxHzIndex = 0;
                Functions.SearchApproximateValue(f, minHz, ref minHzIndex);
                Functions.SearchApproximateValue(f, maxHz, ref maxHzIndex);

                int HeightCount = dates.Length;
                int Samples = HeightCount;

                // Rows are the frequency bins between the two indices found by
                // SearchApproximateValue, both included.
                int HeightPeriod = maxHzIndex - minHzIndex + 1;
                int WidthPeriod = 0;
                int HeadSamples = Functions.GetHeadSamples(prm.FrameLength, prm.OverlapLength);
                // Extra columns follow from frame and hop length; for example, FrameLength 1024
                // with HeadSamples 256 gives 1024/256-1 = 3 columns beyond the date count.
                WidthPeriod = ((int)prm.FrameLength / HeadSamples) - 1;

                this.Width = Samples + WidthPeriod;
                this.Height = HeightPeriod;

                this.iterator = 0;
                // Four bytes per pixel with no row padding, which matches the stride of a 32bpp
                // bitmap, so GetResult can copy the buffer in one block.
                this.resultbuf = new Byte[Width * Height * 4];
                this.prm = prm;
            }

            public void Add(Color c)
            {
                // Fills columns from the bottom row up. With Height 200, iterator 0 lands at x=0
                // and y=199, and iterator 201 lands at x=1 and y=198.
                var fy = (iterator % Height) + 1;
                var y = Height - fy;
                var x = iterator / Height;

                var index = (y * Width + x) * 4;

                // Bytes go in B, G, R, A order, the in-memory layout of 32bpp pixels on
                // little-endian machines. Alpha is set opaque.
                resultbuf[index + 3] = 255;
                resultbuf[index + 2] = c.R;
                resultbuf[index + 1] = c.G;
                resultbuf[index] = c.B;

                iterator++;
            }

            public Image GetResult()
            {
                var bitmap = new System.Drawing.Bitmap(Width, Height);
                var bit = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                Marshal.Copy(resultbuf, 0, bit.Scan0, resultbuf.Length);
                bitmap.UnlockBits(bit);
                var imageSize = SpecImageSize;
                var width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                var oriHeight = 1000d;
                Bitmap dest;
                // Images under 1000 rows are doubled in height with nearest-neighbour scaling,
                // then their top and bottom rows are trimmed; for example, 200 rows become 400 and
                // then 398.
                if (bitmap.Height < oriHeight)
                {
                    var tall = ToResize(bitmap, bitmap.Height * 2, bitmap.Width, System.Windows.Media.BitmapScalingMode.NearestNeighbor);
                    dest = new Bitmap(tall);
                    tall.Dispose();
                    bitmap.Dispose();
                    bitmap = dest.Clone(new Rectangle(0, 1, dest.Width, dest.Height - 2), dest.PixelFormat);
                    dest.Dispose();
                }
                // ratio is at least 1, so inversedRateio shrinks only images taller than 1000
                // rows; for example, 2500 rows give a factor of 0.4.
                var r = (double)bitmap.Height / (double)oriHeight;
                var ratio = Math.Max(1, r);
                var inversedRateio = 1 / ratio;
                int firstIndex = 1;
                if (prm.IsLogToFreq)
                {
                    // wratio is the number of output rows per frequency bin. Short images are
                    // first stretched to exactly 1000 rows, so wratio becomes 1000/Height; for
                    // example, Height 200 gives 5.
                    var wratio = (double)bitmap.Height / Height;

                    if (bitmap.Height < oriHeight)
                    {
                        wratio = oriHeight / Height;
                        var shortBitmap = bitmap;
                        bitmap = ToResize(shortBitmap, (int)oriHeight, shortBitmap.Width, System.Windows.Media.BitmapScalingMode.HighQuality);
                        shortBitmap.Dispose();
                    }

                    // Hz per bin is SamplingRate/FrameLength; for example, 48000/1024 = 46.875.
                    // With minHz 500 and wratio 5, boots is round(500/46.875*5) = 53 rows.
                    var pixelbyHz = (double)prm.SamplingRate / (double)prm.FrameLength;
                    var minHz = prm.FreqFFTRange == FreqFFTRange.Manual ? LogConverter.SafeNanValue(prm.FreqAxisXMin, 0) : 0;
                    var boots = (int)Math.Round(minHz / pixelbyHz * wratio);
                    //log化
                    using (var logged = ToFixedLogImage(bitmap, bitmap, bitmap.Height, firstIndex, boots, wratio))
                    {
                        //遅でリサイズ
                        var h = (int)(logged.Height * inversedRateio);
                        // The log-mapped image is scaled to the primary screen's width and to a
                        // height reduced by inversedRateio.
                        var resized = ToResize(logged, h, width, System.Windows.Media.BitmapScalingMode.HighQuality);
                        bitmap.Dispose();
                        return resized;
                    }
                }
                else
                {
                    // The linear axis always ends 1000 rows tall and as wide as the primary
                    // screen. The copy is returned because the using block disposes resized.
                    using (var resized = ToResize(bitmap, (int)oriHeight, width, System.Windows.Media.BitmapScalingMode.HighQuality))
                    {
                        bitmap.Dispose();
                        return new Bitmap(resized);
                    }
                }

            }
    
            /// <summary>
            /// Row Index of src, counted from the bottom, is painted over output rows from the
            /// previous ToPx up to this ToPx. Rows above the last ToPx keep the copied original
            /// pixels.
            /// </summary>
            Bitmap ToFixedLogImage(Bitmap src, Bitmap logged, int orginalHeight, int firstIndex, int bootsIndex, double r)
            {
                var pixelDeltas = MakeFixedLines(logged.Height, firstIndex, bootsIndex, r).ToArray();

                var result = new Bitmap(logged);
                int logFrom = 0;
                foreach (var c in pixelDeltas)
                {
                    // ToPx never decreases because the log curve rises. A repeated ToPx gives a
                    // zero delta, so that source row is skipped.
                    var deltaMax = c.ToPx - logFrom;
                    var logAt = logFrom;
                    logFrom += deltaMax;

                    for (int l = 0; l < logged.Width; l++)
                    {
                        var color = src.GetPixel(l, src.Height - c.Index - 1);
                        for (int i = logAt; i < logFrom; i++)
                            result.SetPixel(l, result.Height - i - 1, color);
                    }
                }

                return result;
            }

            IEnumerable<DeltaPx> MakeFixedLines(int toHeight, int firstIndex, int bootsIndex, double r)
            {
                // The log curve is normalised so that value boots maps to 0 and toHeight+boots
                // maps to toHeight. With boots=0, r=1 and toHeight 1000, row 0 ends at about 100
                // px and row 9 at about 347 px, which stretches low bins.
                var maxHeight = toHeight + bootsIndex;
                
                var rLogN2 = Math.Log10(maxHeight / r + 1);
                var fixedFirstIndex = firstIndex + bootsIndex;
                var diffNorm = Math.Log10(bootsIndex / r + 1) / rLogN2;

                {
                    // Do not touch
                    var pixelDeltas = Enumerable.Range(fixedFirstIndex, toHeight + 1).
                        Select(nr => new { nr, rLog = Math.Log10((nr - 1) / r + 1), }).
                        Select(a => new { a, rNorm = (a.rLog / rLogN2 - diffNorm) / (1 - diffNorm) }).
                        Select(a => new { a, targetPx = a.rNorm * toHeight }).
                        Select(a => new { a, srcIndex = a.a.a.nr - fixedFirstIndex - 1 }).
                        Where(a => a.srcIndex >= 0).
                        Select(a => Tuple.Create(a.srcIndex, a.a.targetPx));

                    // Do not touch
                    return ToDoubleToInteger(pixelDeltas).ToArray();
                }
            }

            /// <summary>
            /// Logカーブの目標位置を整数pxに変換し、1px未満のものは除いて返す。
            /// </summary>
            IEnumerable<DeltaPx> ToDoubleToInteger(IEnumerable<Tuple<int, double>> toLogValues)
            {
                foreach (var c in toLogValues)
                {
                    // Truncates toward zero, since dividing by 1.0 changes nothing. Rows whose
                    // upper edge falls below 1 px are dropped.
                    var r = (int)(c.Item2 / 1.0);
                    if (r < 1)
                        continue;

                    yield return DeltaPx.N(c.Item1, r);
                }
            }

            class DeltaPx
            {
                /// <summary>
                /// Index is the source row counted from the bottom; ToPx is the exclusive upper
                /// output row, also counted from the bottom.
                /// </summary>
                public int Index { get; set; }
                public int ToPx { get; set; }

                public static DeltaPx N(int index, int to)
                {
                    return new DeltaPx() { Index = index, ToPx = to };
                }
            }

            /// <summary>
            /// The height argument comes before the width. The result is rendered through WPF at
            /// the source DPI, encoded as BMP in memory and reloaded as a GDI+ Bitmap.
            /// </summary>
            System.Drawing.Bitmap ToResize(System.Drawing.Bitmap img, int screenHeight, int screenWidth, System.Windows.Media.BitmapScalingMode mode)
            {
                BitmapSource bs = GetBitmapSource(img);
                BitmapSource renderBs = CreateBitmap(screenWidth, screenHeight, bs.DpiX, bs.DpiY, mode, dc =>
                {
                    dc.DrawImage(bs, new Rect(0, 0, screenWidth, screenHeight));
                });
                var encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(renderBs));

                using (var stream = new MemoryStream())
                {
                    encoder.Save(stream);
                    return new Bitmap(stream);
                }
            }

            BitmapSource GetBitmapSource(System.Drawing.Bitmap bmp)
            {
                var dpiX = (int)bmp.HorizontalResolution;
                var dpiY = (int)bmp.VerticalResolution;
                // The bitmap is locked as 32bppArgb so its bytes match the Bgra32 layout given to
                // BitmapSource.Create. For 32bpp, width*height*4 equals stride*height.
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                IntPtr ptr = bmpData.Scan0;
                int stride = bmpData.Stride;
                BitmapSource bmpSource = BitmapSource.Create(bmp.Width, bmp.Height, dpiX, dpiY,
                                            PixelFormats.Bgra32, BitmapPalettes.BlackAndWhite, ptr, bmp.Width * bmp.Height * 4, stride);
                bmp.UnlockBits(bmpData);
                return bmpSource;
            }
        }

        public class MyDrawingVisual : DrawingVisual
        {
            public MyDrawingVisual(BitmapScalingMode mode)
            {
                // VisualBitmapScalingMode is protected on Visual, so this subclass sets it through
                // its constructor.
                this.VisualBitmapScalingMode = mode;
            }
        }
       
        public class LogImage
        {
            /// <summary>
            /// Draws src as the bitmap of a TeeChart ColorGrid against a base-10 logarithmic left
            /// axis with every decoration hidden. It exports the chart to a temp file, crops off
            /// the left and top edges and scales the result back to src's size.
            /// </summary>
            public System.Drawing.Bitmap ToLog(Bitmap src, double r, int firstIndex)
            {
                using (var m = new Form())
                using (var tChart = new Steema.TeeChart.TChart())
                using (var templ = Insert1px(src, firstIndex))
                {
                    tChart.Aspect.View3D = false;
                    tChart.Aspect.SmoothingMode = SmoothingMode.HighSpeed;
                    var grid = (Steema.TeeChart.Styles.ColorGrid)tChart.Series.Add(new Steema.TeeChart.Styles.ColorGrid());
                    grid.Title = "title";
                    ((Steema.TeeChart.Styles.Custom3DPalette)grid).Pen.Visible = false;
                    tChart.Axes.Bottom.Visible = false;
                    tChart.Axes.Right.Visible = false;
                    tChart.Axes.Top.Visible = false;
                    tChart.Axes.Left.AxisPen.Visible = false;
                    tChart.Axes.Left.Grid.Visible = false;
                    tChart.Axes.Left.Labels.Visible = false;
                    tChart.Margin = System.Windows.Forms.Padding.Empty;
                    tChart.Padding = System.Windows.Forms.Padding.Empty;
                    tChart.Panel.MarginTop = 0;
                    tChart.Panel.MarginRight = 0;
                    tChart.Panel.MarginBottom = 0;
                    tChart.Panel.MarginLeft = 0;
                    tChart.Panel.Pen.Visible = false;
                    tChart.Legend.Visible = false;
                    tChart.Header.Visible = false;
                    tChart.Footer.Visible = false;
                    tChart.Walls.Visible = false;
                    var leftAxis = tChart.Axes.Left;
                    leftAxis.Logarithmic = true;
                    leftAxis.LogarithmicBase = 10;
                    leftAxis.Automatic = true;
                    leftAxis.AutomaticMinimum = false;
                    // The axis minimum is firstIndex plus log10(r); for example, r=2 and
                    // firstIndex 1 give about 1.301.
                    leftAxis.Minimum = firstIndex - Math.Log10(1.0 / r);
                    grid.IrregularGrid = true;
                    grid.Bitmap = templ;
                    m.Controls.Add(tChart);


                    // 8pxを1でカットしてagentのはみ出しを回避.
                    var xCutPx = 8;
                    var yCutPx = 1;

                    m.Width = templ.Width;
                    m.Height = templ.Height;
                    tChart.Width = templ.Width;
                    tChart.Height = templ.Height;

                    string filePath = Path.GetTempFileName();
                    tChart.Chart.Export.Image.Bitmap.Save(filePath);

                    // おまじないコード.
                    Bitmap env = null;
                    // Image.FromFile keeps the file open until the bitmap is disposed, so the temp
                    // file is deleted only after this block releases it.
                    using (Bitmap bufferEnv = (Bitmap)System.Drawing.Image.FromFile(filePath))
                    using (var croppted = Crop(bufferEnv, new Rectangle(xCutPx, yCutPx, bufferEnv.Width - xCutPx, bufferEnv.Height - yCutPx)))
                    {
                        env = new Bitmap(croppted, new Size(src.Width, src.Height));
                    }


                    Fn.New(() => { File.Delete(filePath); return 0; }).ToExceptional();

                    return env;
                }
            }

            Bitmap Insert1px(Bitmap src, int firstIndex)
            {
                // Adds firstIndex rows under the image. The loop draws from the last source row
                // downward into each added row.
                var result = new Bitmap(src.Width, src.Height + firstIndex);
                using (var g = Graphics.FromImage(result))
                {
                    g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height),
                                          new Rectangle(0, 0, src.Width, src.Height),
                                          GraphicsUnit.Pixel);
                    for (int i = 1; i <= firstIndex; i++)
                    {
                        g.DrawImage(result, new Rectangle(0, result.Height - i, result.Width, result.Height),
                                            new Rectangle(0, result.Height - firstIndex - 1, result.Width, result.Height - firstIndex),
                                            GraphicsUnit.Pixel);
                    }
                }
                return result;
            }

            Bitmap Crop(Bitmap src, Rectangle rect)
            {
                var result = new Bitmap(rect.Width, rect.Height);
                using (var g = Graphics.FromImage(result))
                {
                    g.DrawImage(src, new Rectangle(0, 0, result.Width, result.Height), rect, GraphicsUnit.Pixel);
                }
                return result;
            }
        }

        #region タプルインターフェース

        interface IDataToAny<T> : IEnumerable<TPoint3D>,IDisposable
        {
            /// <summary>
            /// The enumerable side always yields TPoint3D, whatever T is.
            /// </summary>
            void Add(T v);
        }

        interface IDataToAny<T, TResult>
        {
            void Add(T v);
            /// <summary>
            /// Accumulators that only collect values expose the outcome through GetResult instead
            /// of enumeration.
            /// </summary>
            TResult GetResult();
        }

        /// <summary>計算GUIとスペクトルGUIの予測進捗状況</summary>
        protected override void SetProgressRatio()
        {
            // Fixed weights for the analysis, calculation and image-making progress stages;
            // analysis carries the largest weight and calculation the smallest.
            this.analyzeProgressRatio = 21.1976d;
            this.calcProgressRatio = 1.483832d;
            this.makeImageProgressRatio = 3.815568d;
        }
        #endregion
    }
}
