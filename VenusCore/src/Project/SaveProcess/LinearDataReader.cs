/*
 * Streams interleaved PCM frames for saving by pulling one calculated sample per channel at a time
 * from lazy per-channel enumerators. The constructor builds a LinearData calculation for each
 * channel over the first channel's selected range. It then captures closures for advancing,
 * reading and progress. Read advances all channels together, scales by volume and converts the
 * frame into a reused byte buffer. IsCancel is forwarded to every calculation, and Dispose cancels
 * and then drains the enumerators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Calc;
using Drameza.CalculationModule;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Project.SaveProcess
{
    /// <summary>
    /// リニアPCMデータを取得するクラス
    /// </summary>
    internal class LinearDataReader : ILinearDataReader
    {
        private Func<bool> next;
        private Func<double[]> read;
        private Func<double> progress;

        private IEnumerator<double>[] data;
        private InverseTypeConvertProcess process;
        private byte[] output;
        public double Normalize;

        public void Dispose()
        {
            IsCancel = true;
            // Loops until no enumerator advances; because Any stops at the first channel that did
            // advance, each pass only moves channels up to that one.
            while (data.Any(x => x.MoveNext())) { }
        }

        protected List<CalcData> calcDataList;
        protected bool isCancel;
        public bool IsCancel
        {
            get
            {
                return isCancel;
            }
            set
            {
                isCancel = value;
                foreach (var item in calcDataList)
                {
                    item.IsCancel = value;
                }
            }
        }

        private double volume = 1;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="channels">Channelコンテキスト</param>
        public LinearDataReader(ChannelContext[] channels, double max, double volume, bool isDoNormalization)
        {
            // Must be created before IsCancel is set below, because the setter walks this list.
            calcDataList = new List<CalcData>();
            this.IsCancel = false;
            var range = channels[0].Parameter.MonitorSelectRange;


            /* リニアPCMの計算、キャッシュ用のZIPを一つの配列にして、
             * キャッシュの受け渡しを楽にする */ 
            var cacheDatas = channels.Select(ctxt =>
             {
                 var param = ctxt.Parameter.ToCalcParameter(ctxt.Project);
                 var linear = new LinearData(param);
                 calcDataList.Add(linear);
                 return Tuple.Create(param, linear);
             }).ToArray();

            /*
             * データリーダは保存する範囲までしか読まない
             */
            this.data = cacheDatas.Select(zip =>
            {
                var order = new CalcOrder()
                {
                    Start = range.Start,
                    End = range.End,
                    Files = zip.Item1.Files,
                    ReadMode = zip.Item1.ReadMode
                };

                return zip.Item2.GetData(0, order, (x, y) => y).GetEnumerator();
            }).ToArray();

            // All stops at the first channel that runs out, so one exhausted channel ends the
            // stream for every channel.
            this.next = () => data.All(x => x.MoveNext());

            /* 返すのは加工前の値にする */
            this.read = () => data.Select(x => x.Current * this.volume).ToArray();

            // Reports the slowest channel, so progress values of 0.8 and 0.5 give 0.5.
            this.progress = () => cacheDatas.Select(x => x.Item2.CalcProgressValue).Min();
            
            /* コンバータのセッティングの初期値を入れる */
            this.process = new InverseTypeConvertProcess();
            // The bit count is taken from the first channel only; every channel is written with
            // that sample size. Samples are written as read; normalising puts the peak max (in
            // sample units) at full scale.
            this.process.SetParam(
                        (int)channels[0].Parameter.Bps, /* フォーマットのビット数 */
                        1.0, /* 単位 */
                        isDoNormalization ? max / ((1L << ((int)channels[0].Parameter.Bps - 1)) - 1) : max); /* 最大値 */

            /* バイナリ配列のサイズは、ch数⋅サンプルバイト数 */
            this.output = new byte[channels.Length * (channels[0].Parameter.Bps / 8)];

            // Assigned last, but read looks up this.volume when it is called, so every frame uses
            // this value.
            this.volume = volume;
        }

        /// <summary>
        /// ６４ビット浮動小数点数から変換して返す
        /// </summary>
        /// <returns></returns>
        public byte[] Read()
        {
            /* データが読めなかったら空の配列を返す */
            if (!next()) return new byte[] { };


            var buffer = read();

            // Normalize is passed by reference, so Exec may update this public field on each
            // frame.
            process.Exec(buffer, buffer.Length, output, ref Normalize);
            
            // The same array is returned on every call, so a caller must copy it before the next
            // Read overwrites it; with 2 channels at 16 bits it holds 2 × (16 / 8) = 4 bytes.
            return output;
        }

        /// <summary>
        /// リニアPCMの計算の進捗を返す
        /// </summary>
        /// <returns></returns>
        public double GetProggress()
        {
            return progress();
        }
    }
}
