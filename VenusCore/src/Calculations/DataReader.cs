/*
 * Reads WAV data over a tick range and feeds each block to one calculator per parameter. Read
 * sizes the blocks, creates calculators through the abstract CreateCalculator, and processes
 * blocks in file order, with all calculators running in parallel on each block. It updates
 * Progress after each block and stops early once Cancel has been called. Finally it waits for
 * every calculator and disposes them. LinearDataReader supplies LinearCalculator instances.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.FileReader;
using System.Windows;
using VenusCore.Gears.Project;
using VenusCore.Gears.ContextMaker;

namespace VenusCore.Gears.Calculations
{
    /// <summary>
    /// wavファイル計算したデータを提供するクラス
    /// </summary>
    /// <typeparam name="T">計算した結果の型</typeparam>
    public abstract class DataReader<T> : IDisposable
    {
        #region メンバー
        /// <summary>
        /// パラメータクラス配列
        /// </summary>
        protected Parameter[] prms;
        /// <summary>
        /// ファイルリスト
        /// </summary>
        protected string[] files;
        /// <summary>
        /// 開始Ticks
        /// </summary>
        protected Int64 startTicks;
        /// <summary>
        /// 終了Ticks
        /// </summary>
        protected Int64 endTicks;

        /// <summary>
        /// This is set through the Progress setter, which caps it at 1.0.
        /// </summary>
        private double progress = 0.0;

        /// <summary>
        /// Cancel sets this flag, and Read checks it after each block has been handed to every
        /// calculator.
        /// </summary>
        private bool isCancel = false;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="startTicks">開始Ticks</param>
        /// <param name="endTicks">終了Ticks</param>
        /// <param name="prms">CalcParameterのリスト</param>
        public DataReader(Int64 startTicks, Int64 endTicks, Parameter[] prms)
        {
            // Every parameter is read from the file list of prms[0], and its SamplingRate, Bps,
            // ChNum and ReadMode also govern the whole read.
            this.files = prms[0].Files.Select(f => f.FileInfo.FullName).ToArray();
            this.prms = prms;
            this.startTicks = startTicks;
            this.endTicks = endTicks;
            
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 計算
        /// </summary>
        public void Read(Action<int, T> readedFirstDelegate, Action<int, T> readedSecondDelegate = null)
        {
            // This logs the file paths and every channel being read.
            Extensions.TraceLog(this, "read wav file start Path={0} Ch={1}", string.Join(",", prms[0].Files.Select(f => f.FileInfo.FullName)), string.Join(",", prms.Select(p => p.Ch)));
            //1回に読み込むブロックサイズ
            int readBuffSize = this.GetReadBufferSize(this.prms[0].SamplingRate, this.prms[0].Bps, this.prms[0].ChNum);
            //各チャンネル毎のパラメータに基づいた、計算クラスを提供
            var calcs = prms.Select(p => this.CreateCalculator(p, readBuffSize, readedFirstDelegate, readedSecondDelegate)).ToArray();
            //wavファイルの計算関数生成
            using (WavReadAction fRead = new WavReadAction(this.files, readBuffSize, this.startTicks, this.endTicks, prms[0].ReadMode))
            {
                foreach (var fd in fRead.GetData())
                {
                    var v = fd;
                    // Parallel.ForEach returns only after every calculator has been given this
                    // block, so blocks reach the calculators in order.
                    Parallel.ForEach(calcs, c => c.Calc(v));

                    // Progress comes from the reader after each block.
                    Progress = fRead.Progress;

                    // On cancel, the loop stops before the next block, but the calculators are
                    // still waited on and disposed below.
                    if (isCancel)
                        break;
                }

                // This waits until every calculator has finished before the reader is closed.
                Parallel.ForEach(calcs, c => c.Wait());
            }
            // Calculators are disposed after the reader's using block has ended.
            Array.ForEach(calcs, c =>
            {
                c.Dispose();
            });
        }

        public void Cancel()
        {
            isCancel = true;
        }
        /// <summary>
        /// １回に読み込むブロックサイズを取得
        /// </summary>
        /// <param name="samplingRate">サンプリングレート</param>
        /// <param name="bps">bps</param>
        /// <param name="chNum">Chの数</param>
        /// <returns>ワンブロックのサイズ</returns>
        protected virtual int GetReadBufferSize(int samplingRate, int bps, int chNum)
        {
            // size is 0.1 s of interleaved bytes. At 48000 Hz, 16 bit and stereo: 4800 * 4 = 19200
            // bytes.
            int size = samplingRate / 10 * (bps / 8 * chNum);
            // This rounds 2 MiB down to a whole number of those chunks: 2097152 / 19200 = 109, and
            // 109 * 19200 = 2092800 bytes.
            var perBlock = ((1024 * 1024) * 2) / size * size;
            // This converts bytes to samples per channel: 2092800 / 2 / 2 = 523200, which is 10.9
            // s at 48000 Hz.
            perBlock = (perBlock / (bps / 8)) / chNum;
            return perBlock;
        }
        /// <summary>
        /// 計算クラスの生成
        /// </summary>
        /// <param name="p">パラメータ</param>
        /// <param name="readBuffSize">計算ブロックサイズ</param>
        /// <returns>計算クラスインスタンス</returns>
        protected abstract Calculator<T> CreateCalculator(Parameter p, int readBuffSize, Action<int, T> readedFirstDelegate, Action<int, T> readedSecondDelegate = null);
        #endregion
        #region IDisposable メンバ
        /// <summary>
        /// 解放式
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
        #region プロパティ

        public double Progress
        {
            get
            {
                return this.progress;
            }
            set
            {
                // Values above 1.0 are capped. Lower values are stored as given.
                this.progress = value > 1.0 ? 1.0 : value;
            }
        }
        #endregion
    }

    /// <summary>
    /// LinearCalculatorで計算したデータを提供するクラス
    /// </summary>
    public class LinearDataReader : DataReader<double[]>
    {
        /// <summary>
        /// All the setup happens in the base constructor.
        /// </summary>
        public LinearDataReader(Int64 startTicks, Int64 endTicks, Parameter[] prms)
            : base(startTicks, endTicks, prms)
        {

        }

        /// <summary>
        /// LinearCalculatorを生成する
        /// </summary>
        protected override Calculator<double[]> CreateCalculator(Parameter p, int readBuffSize, Action<int, double[]> readedDelegate,
            Action<int, double[]> readedSecoundDelegate = null)
        {
               // Only the first delegate is passed on. The second-result delegate is not used by
               // this reader.
               return new LinearCalculator(p
                                    , readBuffSize
                                    , readedDelegate);
        }
    }
}
