/*
 * Computes octave-band statistics over the time-graph calculation range and packages them for
 * display. Make rebuilds OctaveData and OctaveLeqData for the whole range and lets CalcLpLeq fill
 * per-band level arrays; CalcOctave then turns the selected statistic into one dB point per band
 * frequency, and CalcPoa turns it into two bar values. For a first or second integral, a 60 dB
 * offset is added to the points, the bars and the first five level arrays. UpdatePoa reruns the
 * same calculation to refresh an existing context in place.
 */
using System;
using System.Linq;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Oct.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.ContextMaker.Oct
{
    public class OctCalcDataFactory : DataFactory<IOctCalcContext>
    {

        public override IOctCalcContext Make(ICalcParameter prm)
        {
            isCancel = false;
            var calc = new CalcLpLeq();
            var timeGraphCalcRange = prm.TimeGraphCalcRange;
            // An empty calculation range returns null before any cache is built.
            if (timeGraphCalcRange.IsZero)
            {
                return null;
            }

            //現在のパラメータを使用して、キャッシュデータを計算
            cacheData = new OctaveData(prm); //全データレンジを渡すので、一回に全部計算する。
            // Both caches are rebuilt on every call and report progress through the same handler.
            cacheSubData = new OctaveLeqData(prm);//全データレンジを渡すので、一回に全部計算する。

            cacheData.CalcProgress += (s, e) =>
            {
                this.SetCalcProgress(e.Progress);
            };
            cacheSubData.CalcProgress += (s, e) =>
            {
                this.SetCalcProgress(e.Progress);
            };
            var freqLines = this.CalcOctave(calc, prm, (OctaveData)cacheData, (OctaveLeqData)cacheSubData);
            // Cancellation or a missing statistic ends here, before the POA bar values are
            // computed.
            if (this.isCancel || freqLines == null) return null;
            var barvalues = this.CalcPoa(calc, prm);

            if (prm.IntegralDifferential == IntegralDifferential.Integral1 ||
                prm.IntegralDifferential == IntegralDifferential.Integral2)
            {

                // Adds 20·log10(1000) = 60 dB to the Leq, Le, Lp, Lmax and Lmin arrays; the Ln1 to
                // Ln5 arrays pass through unchanged.
                var ret = new double[calc.leqValues.Length];
                for (int i = 0; i < calc.leqValues.Length; i++)
                {
                    ret[i] = calc.leqValues[i] + 20 * Math.Log10(1000);
                }
                calc.leqValues = ret;
                ret = new double[calc.leqValues.Length];
                for (int i = 0; i < calc.leValues.Length; i++)
                {
                    ret[i] = calc.leValues[i] + 20 * Math.Log10(1000);
                }
                calc.leValues = ret;
                ret = new double[calc.leqValues.Length];
                for (int i = 0; i < calc.lpValues.Length; i++)
                {
                    ret[i] = calc.lpValues[i] + 20 * Math.Log10(1000);
                }
                calc.lpValues = ret;
                ret = new double[calc.leqValues.Length];
                for (int i = 0; i < calc.lmaxValues.Length; i++)
                {
                    ret[i] = calc.lmaxValues[i] + 20 * Math.Log10(1000);
                }
                calc.lmaxValues = ret;
                ret = new double[calc.leqValues.Length];
                for (int i = 0; i < calc.lminValues.Length; i++)
                {
                    ret[i] = calc.lminValues[i] + 20 * Math.Log10(1000);
                }
                calc.lminValues = ret;

            }

            return new FreqOctCalcContext()
            {
                Line = freqLines,
                Bar = barvalues,
                leqValues = calc.leqValues,
                leValues = calc.leValues,
                lpValues = calc.lpValues,
                lmaxValues = calc.lmaxValues,
                lminValues = calc.lminValues,
                ln1Values = calc.ln1Values,
                ln2Values = calc.ln2Values,
                ln3Values = calc.ln3Values,
                ln4Values = calc.ln4Values,
                ln5Values = calc.ln5Values,
                Freq = ((OctaveData)cacheData).Freq,
            };
        }

        /// <summary>
        /// Runs the full-range calculation, then maps each band frequency to the chosen statistic
        /// in dB. Band i reads values[i + 2], because the first two entries hold the overall values
        /// that CalcPoa reads; e.g. the first band takes values[2].
        /// </summary>
        private FPoint[] CalcOctave(CalcLpLeq calc, ICalcParameter prm, OctaveData cacheData, OctaveLeqData cacheDataLeq)
        {
            //全データで計算し、画像表示用のデータを生成

                calc.Calc(prm, prm.TimeGraphCalcRange.Start,prm.TimeGraphCalcRange.End, cacheData, cacheDataLeq);

            // Returns null if cancelled during calc.Calc, and both callers then stop.
            if (this.isCancel) return null;

            var values = calc.GetValue(prm.StatsTypeOct);
            if (values == null) return null;
            // The integral offset is added here to the raw statistic before dB conversion,
            // separately from the array adjustments in Make.
            return cacheData.Freq.Select((double f, int i) => new FPoint()
            {
                X = f,
                Y = Calibrator.Calibrator.ConvertdB(
                    prm.MagType,
                    From.Level,
                    prm.IsdBToFreq,
                    values[i + 2]+((prm.IntegralDifferential == IntegralDifferential.Integral1 || prm.IntegralDifferential == IntegralDifferential.Integral2) ?Math.Log10(1000) * 20 : 0)
                    )

            }).ToArray();

        }


        /// <summary>
        /// Both callers run this after CalcOctave on the same calc; it takes the first two
        /// statistic entries as the overall and POA-band values and returns two bar points with
        /// only Y set.
        /// </summary>
        private FPoint[] CalcPoa(CalcLpLeq calc, ICalcParameter prm)
        {
            calc.CalcPoa(prm);


            var values = calc.GetValue(prm.StatsTypeOct);
            double[] value = new double[2];
            // Same 60 dB integral offset as the band points.
            if (prm.IntegralDifferential == IntegralDifferential.Integral1 || prm.IntegralDifferential == IntegralDifferential.Integral2)
            {
                value[0] = values[0] + (20 * Math.Log10(1000));
                value[1] = values[1] + (20 * Math.Log10(1000));
            }
                else
            {
                value[0] = values[0];
                value[1] = values[1];

            }


            return new FPoint[2]{
                new FPoint(){ 
                    Y =  Calibrator.Calibrator.ConvertdB(
                    prm.MagType,
                    From.Level,
                    prm.IsdBToFreq,
                    value[0])
                },
                new FPoint(){ 
                    Y =  Calibrator.Calibrator.ConvertdB(
                    prm.MagType,
                    From.Level,
                    prm.IsdBToFreq,
                    value[1])
                    },
            };

        }


        /// <summary>
        /// Recomputes an existing context in place; nothing happens when the context or its bars
        /// are null, or when CalcOctave returns null. cacheData is replaced, while the Leq cache
        /// stays local.
        /// </summary>
        public void UpdatePoa(ICalcParameter prm, IOctCalcContext context)
        {
            if (context == null || context.Bar == null) return;

            var calc = new CalcLpLeq();

            cacheData = new OctaveData(prm); //全データレンジを渡すので、一回に全部計算する。
            var cacheDataLeq = new OctaveLeqData(prm);//全データレンジを渡すので、一回に全部計算する。

            var freqLines = this.CalcOctave(calc, prm, (OctaveData)cacheData, cacheDataLeq);

            if (freqLines == null) return;
            var barvalues = CalcPoa(calc, prm);

            // Bar Y values are copied into the existing points, so holders of the bar array see
            // the new values.
            for (int i = 0; i < context.Bar.Length; i++)
            {
                context.Bar[i].Y = barvalues[i].Y;
                }
            // As in Make, a first or second integral adds 60 dB to the first five arrays.
            var offset = (prm.IntegralDifferential == IntegralDifferential.Integral1 ||
                prm.IntegralDifferential == IntegralDifferential.Integral2) ? 20 * Math.Log10(1000) : 0;
            context.leqValues = calc.leqValues.Select(v => v + offset).ToArray();
            context.leValues = calc.leValues.Select(v => v + offset).ToArray();
            context.lpValues = calc.lpValues.Select(v => v + offset).ToArray();
            context.lmaxValues = calc.lmaxValues.Select(v => v + offset).ToArray();
            context.lminValues = calc.lminValues.Select(v => v + offset).ToArray();
            // The Ln arrays are assigned without the offset, matching Make.
            context.ln1Values = calc.ln1Values;
            context.ln2Values = calc.ln2Values;
            context.ln3Values = calc.ln3Values;
            context.ln4Values = calc.ln4Values;
            context.ln5Values = calc.ln5Values;

        }

        protected override void SetProgressRatio()
        {
            // Only the calculation stage gets a non-zero ratio.
            this.analyzeProgressRatio = 0.000;
            this.calcProgressRatio = 21.751;
            this.makeImageProgressRatio = 0.000;
        }
    }
}
