/*
 * Plays a computed mono waveform through DirectSound. SetParameter stores the ICalcParameter,
 * orders the cursor and the selection end into a time range, and opens the device with a PCM
 * format built from the sampling rate and bit depth. PlayStart starts Write on a task; Write pulls
 * samples from LinearCalc, scales them by GetVolume, clamps them, converts them to bytes and
 * writes them in 1/16-second chunks, pacing itself on the device's playEvent notifications. State
 * moves among None, Play and Pause under syncLock, and DisposeSound ends the task by clearing
 * isLoop and signaling both wait handles. Position is reported through SeekValueChanged on pool
 * tasks, and natural completion runs Complete on the Form's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;

using Drameza.CalculationModule;
using Microsoft.DirectX.DirectSound;
using System.Windows.Forms;
using VenusCore.Gears.Modules.EventAggregator;
using System.Collections;

namespace Venus.Controllers
{
    /// <summary>
    /// 再生コントローラ
    /// </summary>
    public class VenusPlayControl : IDisposable
    {
        #region field
        /// <summary>
        /// Created once by SetParameter and kept across stops. PlayStart requires it to exist and
        /// to be open.
        /// </summary>
        private DirectXSoundObject directSound;
        /// <summary>
        /// Handed to the device in SetDevice as its notification handle. Write waits on it once for
        /// each chunk written after the first.
        /// </summary>
        private AutoResetEvent playEvent = new AutoResetEvent(false);
        /// <summary>
        /// A manual-reset event, so once DisposeSound sets it, every wait in Write returns at once
        /// until PlayStart resets it.
        /// </summary>
        private ManualResetEvent stopEvent = new ManualResetEvent(false);
        /// <summary>
        /// Lets PlayStart block until the Write task has actually started.
        /// </summary>
        private AutoResetEvent startEvent = new AutoResetEvent(false);
        private Task playTask;
        private WaitHandle[] waits;
        private bool isFirstReset = true;
        /// <summary>
        /// The tick at which Write starts reading. It is divided by TimeSpan.TicksPerSecond to get
        /// the reported position.
        /// </summary>
        private long firstSec;
        private long? startSec;
        private long? endSec;
        /// <summary>
        /// Chunks per second: after the first full second, each write holds SamplingRate / 16
        /// samples.
        /// </summary>
        private readonly int FPS = 16;
        private object syncLock = new object();
        #endregion

        #region .ctor
        /// <summary>
        /// constructor
        /// </summary>
        public VenusPlayControl()
        {
            // WaitAny in Write returns on either a device notification or a stop.
            this.waits = new WaitHandle[] { this.playEvent, this.stopEvent };
        }
        #endregion

        #region event
        /// <summary>
        /// 表示位置が変更した時に発生するイベント
        /// </summary>
        public event EventHandler<SeekValueChangedEventArgs> SeekValueChanged;
        /// <summary>
        /// One instance is reused for every SeekValueChanged raise, and its Percent is overwritten
        /// before each one.
        /// </summary>
        SeekValueChangedEventArgs seekArgs = new SeekValueChangedEventArgs();
        /// <summary>
        /// 再生が完了した時に発生するイベント
        /// </summary>
        public event EventHandler PlayComplete;
        #endregion

        #region property
        /// <summary>
        /// 再生状態
        /// </summary>
        public PlayState State { get; private set; }
        /// <summary>
        /// サウンド出力先フォーム
        /// </summary>
        public Form Form { get; set; }
        /// <summary>
        /// ch
        /// </summary>
        public uint CurrentChannel { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// 再生を開始する
        /// </summary>
        public void PlayStart()
        {
            if (this.directSound == null || this.directSound.IsOpen == false)
            {
                throw new Exception("device not opened");
            }
            lock (this.syncLock)
            {
                this.TraceLog("PlayStart");
                if (this.State == PlayState.Play)
                {
                    return;
                }
                // Clears a stop signaled earlier; otherwise every wait in the new or resumed Write
                // would return at once.
                this.stopEvent.Reset();
                if (this.State == PlayState.None)
                {
                    this.isFirstReset = true;
                    this.isLoop = true;
                    this.playEvent.Reset();
                    // Each start from None gets a fresh task, and the parameter given to
                    // SetParameter travels to it as its argument.
                    this.playTask = Task.Factory.StartNew(Write, this.prameter);
                    this.startEvent.WaitOne();
                }
                else if (this.State == PlayState.Pause)
                {
                    // From Pause the existing Write task is reused, so only the device buffer is
                    // restarted.
                    this.directSound.Play();
                }

                this.State = PlayState.Play;
            }
        }

        /// <summary>
        /// 再生を一時停止する
        /// </summary>
        public void PlayPause()
        {
            this.TraceLog("PlayPause");
            lock (this.syncLock)
            {
                // Pausing only stops device output and leaves the Write task running.
                if (this.State != PlayState.Play) return;
                this.State = PlayState.Pause;
                this.directSound.Stop();
            }
        }

        /// <summary>
        /// 再生を停止する
        /// </summary>
        public void PlayStop()
        {
            this.TraceLog("PlayStop");
            lock (this.syncLock)
            {
                if (this.State == PlayState.None) return;
                this.State = PlayState.None;
                // Ends the Write task but keeps the device object, so a later PlayStart from None
                // can reuse it.
                this.DisposeSound();
                GC.Collect();
            }
        }

        /// <summary>
        /// 再生範囲を設定する
        /// </summary>
        public void SetParameter(ICalcParameter prm, int volume)
        {
            try
            {
                // Rates below 240 Hz are logged and ignored, which leaves the previous parameter
                // and device untouched.
                if (prm.SamplingRate < 240)
                {
                    this.TraceLog("not support SamplingRate {0}Hz", prm.SamplingRate);
                    return;
                }
                lock (this.syncLock)
                {
                    // While paused the call does nothing, so the paused range and device stay as
                    // they are.
                    if (this.State != PlayState.Pause)
                    {
                        this.TraceLog("SetParameter");
                        this.DisposeSound();
                        this.State = PlayState.None;
                        // The smaller of the cursor and the selection end becomes the start, so
                        // the range is valid in either direction.
                        this.SetRange(prm.TimeGraphCursor.X, prm.MonitorSelectRange.End);
                        this.firstSec = this.startSec.Value;

                        this.prameter = prm;

                        if (this.directSound == null)
                        {
                            this.directSound = new DirectXSoundObject(this.Form);
                        }

                        // Mono PCM: at 48000 Hz and 16 bits, a frame is 2 bytes and the rate is
                        // 96000 bytes per second.
                        int bytes = prm.SamplingRate * (prm.Bps / 8);
                        WaveFormat wf = new WaveFormat();
                        wf.AverageBytesPerSecond = bytes;
                        wf.BitsPerSample = (short)prm.Bps;
                        wf.BlockAlign = (short)(prm.Bps / 8);
                        wf.Channels = (short)1;
                        wf.SamplesPerSecond = prm.SamplingRate;
                        wf.FormatTag = WaveFormatTag.Pcm;

                        this.playEvent.Reset();
                        this.isLoop = true;
                        this.directSound.SetDevice(DSoundHelper.DefaultPlaybackDevice, wf, this.playEvent.SafeWaitHandle, this.FPS);
                    }
                }
            }
            catch (Exception exp)
            {
                this.TraceLog(exp);
            }
            finally
            {
                // A device that failed to open is dropped, so PlayStart throws "device not opened"
                // instead of using it.
                if (this.directSound == null || this.directSound.IsOpen == false)
                {
                    this.directSound = null;
                }
            }
        }

        /// <summary>
        /// 再生音量を取得する
        /// </summary>
        public Func<double> GetVolume;

        /// <summary>
        /// データ書き込み
        /// </summary>
        /// <param name="prm">波形データ</param>
        private void Write(object prm)
        {
            // Signaled first so that PlayStart, which waits on startEvent while holding syncLock,
            // is released before any data is computed.
            this.startEvent.Set();

            var t_prm = (ICalcParameter)prm;
            using (var converter = new InverseTypeConvertProcess())
            {
                using (var calc = new VenusCore.Gears.Calc.LinearCalc())
                {
                    converter.SetParam(t_prm.Bps, 1.0, 1.0);
                    calc.SetParam(t_prm);

                    var order = new CalcOrder() { Start = this.firstSec, End = this.endSec.Value, Files = t_prm.Files, ReadMode=t_prm.ReadMode };
                    var data = calc.GetData(order).GetEnumerator();

                    int unitBit = t_prm.Bps / 8;
                    int fsize = t_prm.SamplingRate;
                    // At 48000 Hz the first write is a whole second of 48000 samples, and each
                    // later write is 3000 samples.
                    int ssize = fsize / this.FPS;
                    double[] srcbuff = new double[fsize];

                    bool isFirst = true;
                    long ptrPerSecond = 0;
                    int waitCount = 0;
                    // Bps - 1 binds before the shift, so 16 bits give (1 << 15) - 1 = 32767, which
                    // is the clamp GetData uses.
                    int maxValue = (1 << t_prm.Bps - 1) - 1;
                    double nowPos = (double)this.firstSec / TimeSpan.TicksPerSecond;

                    while (this.isLoop)
                    {
                        // Every 16th pass, the first included, reports firstSec in seconds plus
                        // passes / 16. Starting at 5 s, pass 32 reports 7.0, and a negative result
                        // is reported as 0.
                        if (ptrPerSecond % this.FPS == 0)
                        {
                            double percent = (double)ptrPerSecond / this.FPS;
                            percent += nowPos;
                            this.OnSeekValueChanged(percent < 0 ? 0 : percent);
                        }
                        ptrPerSecond++;

                        // GetVolume must be assigned before playback. It is read on every pass, so
                        // a volume change applies to the next chunk.
                        double volume = this.GetVolume.Invoke();

                        int dsize = isFirst ? fsize : ssize;
                        int arraySize = this.GetData(data, srcbuff, dsize, volume, maxValue);
                        // Once the data runs out, each pass waits for one notification until
                        // waitCount reaches 0. This lets the audio already written finish before
                        // the loop ends.
                        if (arraySize == 0)
                        {
                            if (waitCount <= 0 || !this.isLoop) break;
                            WaitHandle.WaitAny(this.waits);
                            waitCount--;
                        }
                        else
                        {
                            byte[] dstbuff = new byte[arraySize * unitBit];
                            double dummy = 0;
                            converter.Exec(srcbuff, arraySize, dstbuff, ref dummy);
                            // Each later chunk waits for one device notification before it is
                            // written, which keeps writing in step with playback.
                            if (!isFirst)
                            {
                                WaitHandle.WaitAny(this.waits);
                                waitCount--;
                            }

                            if (this.isLoop)
                            {
                                this.directSound.Write(dstbuff, dstbuff.Length);

                                // waitCount counts the notifications still owed for written data.
                                // The first write counts as arraySize / dsize × 16 chunks: a full
                                // second gives 16, and a 12000-sample first read at 48000 Hz gives
                                // 4.
                                waitCount += isFirst
                                    ? (int)Math.Ceiling((double)arraySize / dsize / (1.0 / this.FPS))
                                    : 1;
                            }
                            if (isFirst)
                            {
                                // Playback starts only after the first second is buffered.
                                this.directSound.ResetPosition();
                                this.directSound.Play();
                            }
                            isFirst = false;
                        }
                    }
                    // 残りをはき出す
                    byte[] zero = new byte[fsize * unitBit];
                    // A second of silence follows the last data so that the data is pushed out of
                    // the buffer.
                    this.directSound.Write(zero, zero.Length);

                    // isLoop still being set means the data ran out rather than being stopped.
                    // Complete calls PlayStop, which waits for this task, so Complete is queued to
                    // the Form's thread instead of running here.
                    if (this.isLoop)
                    {
                        this.Form.BeginInvoke(new Action(this.Complete));
                    }
                }
            }
        }

        /// <summary>
        /// Fills buff with up to size samples, each scaled by volume and clamped to ±maxValue, and
        /// returns how many it got; fewer than size means the enumerator ended. With a maxValue of
        /// 32767, a value of 40000 becomes 32767.
        /// </summary>
        private int GetData(IEnumerator<double> data, double[] buff, int size, double volume, double maxValue)
        {
            int count = 0;
            for (; count < size; count++)
            {
                var isRead = data.MoveNext();
                if (!isRead)
                {
                    break;
                }
                var value = data.Current * volume;
                if (maxValue < value)
                {
                    value = maxValue;
                }
                else if (-maxValue > value)
                {
                    value = -maxValue;
                }
                buff[count] = value;
            }

            return count;
        }

        private void DisposeSound()
        {

            this.TraceLog("DisposeSound");
            // Cleared before the events are set so that Write, once woken, leaves its loop instead
            // of writing again.
            this.isLoop = false;
            if (this.directSound != null) this.directSound.Stop();
            // Wakes any wait in Write so that the Wait below can return.
            if (this.playEvent != null) this.playEvent.Set();
            this.stopEvent.Set();
            if (this.playTask != null && this.playTask.Status == TaskStatus.Running)
                this.playTask.Wait();

            if (this.playTask != null && this.playTask.Status == TaskStatus.Running)
                this.playTask.Dispose();
            this.playTask = null;
        }

        /// <summary>
        /// Runs after Write finishes on its own: it stops playback and then raises PlayComplete.
        /// </summary>
        private void Complete()
        {
            PlayStop();
            this.OnPlayComplete();
        }
        #endregion

        #region private method s
        /// <summary>
        /// 再生範囲を設定する
        /// </summary>
        /// <param name="start">カーソル位置</param>
        /// <param name="end">再生</param>
        public void SetRange(long start, long end)
        {
            this.TraceLog("SetRange");
            // Orders the two values: (9, 3) gives a start of 3 and an end of 9.
            var range = new long[] { start, end };
            this.startSec = range.Min();
            this.endSec = range.Max();
        }

        /// <summary>
        /// デバイスが有効か調べる
        /// </summary>
        public bool IsEnableDevice()
        {
            var result = true;
            var collection = new DevicesCollection();
            // A DevicesCollection with one entry or none counts as having no usable device.
            if (collection.Count <= 1)
            {
                result = false;
            }
            return result;
        }

        private void OnSeekValueChanged(double per)
        {
            this.seekArgs.Percent = per;
            if (this.SeekValueChanged != null)
            {
                // A raise is skipped while the previous handler task is still running, so slow
                // handlers drop updates instead of queuing them. Handlers run on pool threads.
                if (this.seekTask == null
                    || this.seekTask.Status == TaskStatus.RanToCompletion
                    || this.seekTask.Status == TaskStatus.Faulted
                    || this.seekTask.Status == TaskStatus.Canceled)
                {
                    this.seekTask = Task.Factory.StartNew(() =>
                    {
                        this.TraceLog("OnSeekValueChanged {0}", per);
                        this.SeekValueChanged(this, this.seekArgs);
                    });
                }
            }
        }

        private void OnPlayComplete()
        {
            if (this.PlayComplete != null)
            {
                this.PlayComplete(this, EventArgs.Empty);
            }
        }
        #endregion

        #region IDisposable メンバー

        private bool isLoop;
        private Task seekTask;
        private ICalcParameter prameter;
        private IEventAggregator eventAggregator;

        public void Dispose()
        {
            // A controller that is playing or paused is stopped and raises PlayComplete; in None
            // nothing happens.
            if (this.State != PlayState.None)
            {
                this.Complete();
            }
        }

        #endregion
    }
    /// <summary>
    /// 表示位置の変更通知イベント引数
    /// </summary>
    public class SeekValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 再生割合
        /// </summary>
        public double Percent { get; set; }
    }
}
