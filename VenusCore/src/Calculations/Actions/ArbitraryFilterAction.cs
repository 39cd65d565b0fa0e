/*
 * Runs an optional high-pass filter and an optional low-pass filter over each block of samples, as
 * one link in a chained action pipeline. The constructor builds each filter only when its
 * attenuation is above zero, and Enable reports whether either one exists. InitBuff must run
 * before Func. Func writes each block into one of two alternating buffers, so the block returned
 * by one call is not overwritten by the next. A persistence flag is passed to the filters; it is
 * off for the first block after construction or reset and on afterwards.
 */
using System;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using Drameza.CalculationModule;

namespace VenusCore.Gears.Calculations.Actions
{
    public class ArbitraryFilterAction : CalcAction
    {
        private ArbitraryFilter hpfFilter;
        private ArbitraryFilter lpfFilter;
        /// <summary>
        /// Off until the first Func call and again after ResetFunc, then on; the same value goes to
        /// both filters on every call.
        /// </summary>
        private FlgPersistent flgPersistent;
        private double[] buff01;
        private double[] buff02;
        private bool buffSwitch;
        /// <summary>
        /// Receives the high-pass output when both filters run, and the low-pass filter then reads
        /// from it.
        /// </summary>
        private double[] localbuff;
        /// <summary>
        /// Length of every buffer, so input.size must not exceed it.
        /// </summary>
        private int oneBlockSize;

        public ArbitraryFilterAction(int rate, int size, double hpfCuttOff, Attenuation hpfAttenuation, double lpfCuttOff, Attenuation lpfAttenuation, params RollAction[] next)
            : base(next)
        {
            this.oneBlockSize = size;

            {
                int hpfAtt = (int)hpfAttenuation;
                if (hpfAtt > 0)
                {
                    this.hpfFilter = new ArbitraryFilter();

                    // Order is the attenuation divided by 6 using integer division, and the
                    // coefficient array gets 6 slots per pair of orders, with odd orders rounded
                    // up: 24 gives order 4 and 12 slots, and 18 gives order 3 and also 12 slots.
                    int order = hpfAtt / 6;
                    int even = (order % 2 == 0) ? order / 2 : (order + 1) / 2;
                    int coeffSize = even * 6;

                    double[] coe = new double[coeffSize];
                    // Normalises the cutoff to half the rate, where rate / 2 is integer division:
                    // a rate of 48000 gives 24000, so a 1000 cutoff becomes about 0.0417.
                    double fn = hpfCuttOff / (rate / 2);

                    this.hpfFilter.GetCoefficients(fn, order, ArbitraryFilter.FilterType.HPF, coe);
                    this.hpfFilter.SetParam(rate, coe);
                }
            }

            {
                int lpfAtt = (int)lpfAttenuation;
                if (lpfAtt > 0)
                {
                    this.lpfFilter = new ArbitraryFilter();

                    int order = lpfAtt / 6;
                    int even = (order % 2 == 0) ? order / 2 : (order + 1) / 2;
                    int coeffSize = even * 6;

                    double[] coe = new double[coeffSize];
                    double fn = lpfCuttOff / (rate / 2);

                    this.lpfFilter.GetCoefficients(fn, order, ArbitraryFilter.FilterType.LPF, coe);
                    this.lpfFilter.SetParam(rate, coe);
                }
            }
            this.Enable = ((hpfFilter != null) || (lpfFilter != null));

            this.flgPersistent = 0;
        }

        public override void InitBuff()
        {
            this.localbuff = new double[oneBlockSize];
            this.buff01 = new double[oneBlockSize];
            this.buff02 = new double[oneBlockSize];
        }

        public override void DeleteBuff()
        {
            this.localbuff = null;
            this.buff01 = null;
            this.buff02 = null;
        }

        public override object Func(object arg)
        {
            var input = (Output<double[]>)arg;
            
            var buff = this.GetBuff();

            if ((hpfFilter != null) && (lpfFilter != null))
            {
                hpfFilter.Exec(input.data, input.size, this.flgPersistent, this.localbuff);
                lpfFilter.Exec(this.localbuff, input.size, this.flgPersistent, buff);
            }
            else if (hpfFilter != null)
            {
                hpfFilter.Exec(input.data, input.size, this.flgPersistent, buff);
            }
            else if (lpfFilter != null)
            {
                lpfFilter.Exec(input.data, input.size, this.flgPersistent, buff);
            }
            else
            {
                // With no filter, copies input.size doubles unchanged; BlockCopy counts bytes,
                // which is why the size is multiplied by sizeof(double).
                Buffer.BlockCopy(input.data, 0, buff, 0, input.size * sizeof(double));
            }
            
            this.flgPersistent = FlgPersistent.PERSISTENT_ON;

            return new Output<double[]>() { data = buff, size = input.size };
        }

        private double[] GetBuff()
        {
            // Flips on every call, so successive calls return buff01, buff02, buff01 and so on.
            buffSwitch = !buffSwitch;
            return (this.buffSwitch) ? this.buff01 : this.buff02;
        }

        public bool Enable
        {
            get;
            set;
        }

        protected override void ResetFunc()
        {
            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        public override void Dispose()
        {
            buff01 = buff02 = null;
            this.Reset();

            if (hpfFilter != null) hpfFilter.Dispose();
            if (lpfFilter != null) lpfFilter.Dispose();
        }
    }
}
