/*
 * Abstract base for chunked calculations over WAV files that yield results of type T. SetParam
 * must run first: it stores the parameters, derives the byte read size and samples per chunk,
 * clears handlers and lets the subclass build its actions and buffers. Read then resets cancel and
 * progress, rewrites the order through CalcApproachZone and passes it to the subclass's Calc.
 * Subclasses push data through RollAction chains using PreRunning, Drive and PrevDrive, and
 * publish results through ReadedData and ReadedSecondData. Cancel only sets a flag that the read
 * loops check between chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Calc
{
    public abstract class Calculation<T> : IDisposable
    {
        /// <summary>
        /// SetParam sets both events to null, so handlers must be attached after SetParam and
        /// before Read.
        /// </summary>
        public event EventHandler<ReadedDataEventArgs<T>> ReadedData;
        public event EventHandler<ReadedDataEventArgs<T>> ReadedSecondData;

        public int OneReadLength { get; set; }

        /// <summary>
        /// SetParam divides the sampling rate by this value, so one read unit is a tenth of a
        /// second of every channel.
        /// </summary>
        public const int WAV_READ_BUFF_SIZE = 10;
        /// <summary>
        /// Upper bound in bytes for one read. SetParam rounds it down to a whole number of read
        /// units.
        /// </summary>
        private const int READ_SIZE = 2 * 1024 * 1024;
        protected ICalcParameter parameter;

        protected int wavReadSize;
        /// <summary>
        /// Set by Cancel, cleared at the start of Read, and checked before each chunk in Drive,
        /// PrevDrive and GetReversWaveData.
        /// </summary>
        protected bool isCancel;

        private double progress;
        public double Progress
        {
            get
            {
                return this.progress;
            }
            set
            {
                // Values above 1.0 are stored as 1.0, so Read's final assignment of 100 leaves
                // Progress at 1.0. Values below zero are kept unchanged.
                this.progress = value > 1.0 ? 1.0 : value;
            }
        }

        protected abstract void InitData();
        protected abstract void CreateBuff();
        protected abstract void Calc(IApproachZoneCalcOrder order);
        protected abstract void DeleteBuff();
        protected abstract object RaiseReadedData(object arg);

        /// <summary>
        /// Second計算終了後に呼ばれる。Second の段を持つ演算はオーバーライドして出力を T に直す。
        /// </summary>
        protected virtual object RaiseReadedSecondData(object arg)
        {
            // The default raises ReadedSecondData only when the argument is already a T. Anything
            // else is dropped, and null is returned either way.
            if (arg is T) OnReadedSecondData((T)arg);
            return null;
        }

        public abstract void Dispose();


        /// <summary>
        /// 進入区間設定情報
        /// </summary>
        public ICalcApproachZone CalcApproachZone
        {
            get; set;
        }


        public Calculation(ICalcApproachZone calcZone)
        {
            this.CalcApproachZone = calcZone;
        }

        /// <summary>
        /// Runs synchronously. Calc does not return until every chunk has been processed or
        /// cancellation stops the loops.
        /// </summary>
        public void Read(ICalcOrder order)
        {
            this.isCancel = false;
            this.Progress = 0;

            // Reorder uses the stored parameter, so SetParam must have been called first.
            var od = Reorder(order);

            Calc(od);

            this.Progress = 100;

        }

        /// <summary>
        /// 進入区間を実施する
        /// </summary>
        /// <param name="withoutTypeConvertProcessAction">型変換しないアクション</param>
        /// <param name="withTypeConvertProcessAction">型変換するアクション</param>
        /// <param name="approachStart">処理がおかしいので 生データの始点-進入区間</param>
        /// <param name="approachEnd">生データの始点</param>
        /// <param name="files">読み込むファイル</param>
        /// <param name="mode">段階的に読み込むモード</param>
        protected void PreRunning(RollAction withoutTypeConvertProcessAction, RollAction withTypeConvertProcessAction, long approachStart, long approachEnd, IEnumerable<string> files, ReadMode mode)
        {
            // Example: approachStart -480 and approachEnd 960 takes the middle branch. Samples 0
            // to 480 are read reversed through the non-converting chain, then 0 to 960 is read
            // forward through the converting chain.
            if (approachStart < 0 && approachEnd == 0)
            {
                // 全て負値
                PrevDrive(withoutTypeConvertProcessAction, approachStart, approachEnd, files, mode);
            }
            else if (approachStart < 0 && approachEnd > 0)
            {
                // 両方
                PrevDrive(withoutTypeConvertProcessAction, approachStart, 0, files, mode);
                // Setup is called on the chain used for the reversed pass once that pass finishes,
                // before the forward pass begins.
                withoutTypeConvertProcessAction.Setup();
                Drive(withTypeConvertProcessAction, 0, approachEnd, files, mode);
            }
            else
            {
                // 全て正値
                Drive(withTypeConvertProcessAction, approachStart, approachEnd, files, mode);
            }
            // Setup runs on the converting chain after every branch, so it is ready for the
            // subclass's main Drive.
            withTypeConvertProcessAction.Setup();
        }


        protected void Drive(RollAction action, long start, long end, IEnumerable<string> files, ReadMode mode)
        {
            using (var reader = new WavReadAction(files, wavReadSize, start, end, mode))
            {
                // Starts with an empty task so the first Wait inside the loop returns at once.
                Task ioTask = Task.Factory.StartNew(() => { });

                foreach(var buff in reader.GetData())
                {
                    if (isCancel)
                    {
                        break;
                    }

                    this.Progress = reader.Progress;
                    // Waiting for the previous chunk first means only one Run is in flight and
                    // chunks reach the action in order. The reader still fetches the next chunk
                    // while the current one is processed.
                    ioTask.Wait();
                    ioTask = Task.Factory.StartNew(action.Run, buff);
                }

                // Waits for the last chunk even after a cancel, then calls EndWait on the action.
                ioTask.Wait();
                action.EndWait();
            }
        }

        protected void PrevDrive(RollAction action, long start, long end, IEnumerable<string> files, ReadMode mode)
        {
            // The negative range is mirrored into a positive one: start -480 and end 0 become 0 to
            // 480 from the file start. The data comes back already converted to doubles and
            // reversed.
            var data = GetReversWaveData(-end, -start, files);

            for(int i = 0; i < data.size; i += this.OneReadLength)
            {
                // Setup is called before each chunk and EndWait after each Run, so every chunk is
                // processed synchronously in its own cycle.
                action.Setup();
                if (isCancel)
                {
                    return;
                }

                Output<double[]> calcdata = new Output<double[]>();
                calcdata.data = data.data.Skip(i).Take(this.OneReadLength).ToArray();
                // Example: size 1000 and OneReadLength 400 give chunks of 400, 400 and 200
                // samples.
                if (data.size < i + this.OneReadLength)
                {
                    calcdata.size = data.size - i;
                }
                else
                {
                    calcdata.size = this.OneReadLength;
                }
                action.Run(calcdata);
                action.EndWait();
            }
        }

        /// <summary>
        /// 開始時間がマイナスの値のときがファイル開始タイミングと進入区間がマイナスになるため
        /// 自分で拾ってきて逆データにする必要がある
        /// 必ずMasterタスクからコールすること
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        protected Output<double[]> GetReversWaveData(long start, long end, IEnumerable<string> files)
        {
            byte[] buff = new byte[] { };
            long readAllSize = 0;

            // The buffer holds 30 seconds of all channels. At 48000 Hz, 2 channels and 16 bits
            // that is 48000 * 30 * 2 * 2 = 5,760,000 bytes.
            var bufSize = parameter.SamplingRate * 30 * parameter.ChNum * (parameter.Bps / 8);
            using (var reader = new WavReadAction(files, bufSize, start, end, ReadMode.All))
            {
                foreach (var tmpbuff in reader.GetData())
                {
                    if (isCancel)
                    {
                        break;
                    }

                    this.Progress = reader.Progress;

                    readAllSize += tmpbuff.size;

                    // The whole range is kept in one byte array indexed by int, so a total above
                    // int.MaxValue throws instead of being read.
                    if (readAllSize > int.MaxValue)
                    {
                        throw new Exception("GetReversWaveData Overflow Error");
                    }

                    // Take trims the combined array to the running total, dropping any unused tail
                    // of the reader's buffer.
                    buff = buff.Concat(tmpbuff.data).Take((int)readAllSize).ToArray();
                }
            }

            Output<byte[]> waveData = new Output<byte[]>();
            waveData.data = buff;
            waveData.size = (int)readAllSize;

            // 時間軸の長さを求める
            // sizeをバイト数から、サンプル長に変換する。1サンプルBpsビットだから、8で割ってバイト数にして、chnum分を割る
            var length = waveData.size / (parameter.Bps / 8) / parameter.ChNum;

            var typeConvert = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, length);
            var invert = new InvertProcessAction(length);
            typeConvert.InitBuff();
            invert.InitBuff();

            Output<double[]> resultData = new Output<double[]>();

            // The chain converts bytes to one channel's doubles, inverts them, then copies the
            // result into resultData through the delegate.
            var calc = typeConvert.Join(invert.Join(
                    new DelegateRollAction((arg) =>
                    {
                        var b = (Output<double[]>)arg;
                        resultData.data = b.data;
                        resultData.size = b.size;
                        return resultData;
                    }
                )));

            calc.Run(waveData);
            // EndWait is called before returning, so resultData has been filled by the delegate
            // stage.
            calc.EndWait();

            return resultData;
        }

        protected IApproachZoneCalcOrder Reorder(ICalcOrder order)
        {
            return this.CalcApproachZone.Apply(parameter, order);
        }

        /// <summary>
        /// 演算後に呼ばれる。アプリ側では、ReadedDataにハンドラを登録してデータを取得する
        /// </summary>
        /// <param name="data">計算後のリアルタイムデータ</param>
        protected void OnReadedData(T data)
        {
            if (this.ReadedData != null)
            {
                this.ReadedData(this, new ReadedDataEventArgs<T>(data));
            }
        }

        /// <summary>
        /// 演算後に呼ばれる。アプリ側では、ReadedSecondDataにハンドラを登録してデータを取得する
        /// </summary>
        /// <param name="data">計算後のリアルタイムデータ</param>
        protected void OnReadedSecondData(T data)
        {
            if (this.ReadedSecondData != null)
            {
                this.ReadedSecondData(this, new ReadedDataEventArgs<T>(data));
            }
        }

        public void Cancel()
        {
            // Loops stop at the next chunk boundary. Read still sets Progress afterwards.
            this.isCancel = true;
        }

        /// <summary>
        /// 演算の前に必ずコールする
        /// </summary>
        /// <param name="prm">演算バッファ等に必要な情報</param>
        public void SetParam(ICalcParameter prm)
        {
            this.parameter = prm;

            // 読み込みサイズ
            int oneSec = parameter.SamplingRate / WAV_READ_BUFF_SIZE * (parameter.Bps / 8 * parameter.ChNum);
            // Example: 48000 Hz, 16 bits, 2 channels gives oneSec = 4800 * 4 = 19,200 bytes.
            // 2,097,152 / 19,200 = 109, so wavReadSize is 2,092,800 and OneReadLength is 2,092,800
            // / 2 / 2 = 523,200 samples.
            wavReadSize = READ_SIZE / oneSec * oneSec;

            // 演算の１回あたりの点数
            OneReadLength = wavReadSize / (parameter.Bps / 8) / parameter.ChNum;

            // Clearing the events keeps handlers from an earlier setup from receiving data from
            // this run.
            this.ReadedData = null;
            this.ReadedSecondData = null;

            // InitData comes first because subclasses create their actions there, and CreateBuff
            // then allocates those actions' buffers.
            InitData();
            CreateBuff();
        }
    }
}
