/*
 * Runs queued progress work on one background loop and reports the combined progress, label,
 * cancel visibility and remaining time for it. Callers queue ProgressNodeCollection entries
 * through StartAdd. The loop started by the constructor takes them in order, runs each collection
 * synchronously, calls that entry's callback and marks it Done. A batch lasts from an add made
 * while nothing is waiting until no entry is left in Wait state; the loop then clears the list and
 * raises the end notifications. The list object also serves as the lock for the list, the current
 * entry and the batch start.
 */
namespace VenusCore.Gears.Contexts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class ProgressCluster : IDisposable
    {
        /// <summary>
        /// Tick count when the current batch began, set by StartAdd and read by GetRemainTime;
        /// MinValue while idle.
        /// </summary>
        private long startTicks = long.MinValue;

        private List<QueueObject> list;

        /// <summary>
        /// Position of the next entry the loop will take; reset to zero whenever a batch is
        /// cleared.
        /// </summary>
        private int listIndex;

        private bool isDispose;

        private QueueObject currentQueue;

        private bool isCancel;

        /// <summary>
        /// ThreadExceptionEventHandler
        /// </summary>
        private ThreadExceptionEventHandler error;

        /// <summary>
        /// StartAdd signals it and the loop resets it when a batch ends; the loop waits on it for
        /// at most 1 ms per pass either way, so it only shortens the idle wait.
        /// </summary>
        private EventWaitHandle waitEvent;

        /// <summary>
        /// Thread that created the cluster; its culture is copied onto the worker on every pass.
        /// </summary>
        private Thread parentThread;

        /// <summary>
        /// 処理が終了したかを取得・設定します
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                return this.isCancel;
            }

            set
            {
                this.isCancel = value;
            }
        }

        public ProgressCluster()
        {
            // 親スレッドを退避します
            this.list = new List<QueueObject>();

            this.waitEvent = new ManualResetEvent(false);
            this.parentThread = System.Threading.Thread.CurrentThread;

            // The loop runs on a pool task for the lifetime of the instance and ends only after
            // Dispose.
            System.Threading.Tasks.Task.Factory.StartNew(MainLoop);
        }

        /// <summary>進捗が開始されます</summary>
        public event EventHandler StartProgress;

        /// <summary>
        /// すべての処理が終了したときに発生します。
        /// </summary>
        public event EventHandler EndProgress;

        /// <summary>
        /// メインのスレッドのループです
        /// </summary>
        private void MainLoop()
        {
            while (!isDispose)
            {
                waitEvent.WaitOne(1);

                // The worker's culture is set to the creator's on every pass, so queued methods
                // format and parse with it.
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentCulture = parentThread.CurrentCulture;

                lock (list)
                {
                    // Once nothing is in Wait state the finished batch is cleared and EndProgress
                    // is raised once; with the event reset the loop then checks every 1 ms while idle.
                    if (!IsRunning())
                    {
                        bool hadBatch = list.Count != 0;
                        list.Clear();
                        listIndex = 0;
                        startTicks = long.MinValue;
                        waitEvent.Reset();
                        
                        if (hadBatch && this.EndProgress != null)
                        {
                            // Raised on the worker thread while the list lock is held.
                            EndProgress(this, EventArgs.Empty);
                        }

                        // リスト完了時のコールバックは一度だけ、ループの外で呼ぶ（UI スレッドを待ってもよいように）
                        var notify = NotifyComplete;
                        // Taking the callback and clearing the field under the lock means a
                        // callback set by a later StartAdd belongs to the next batch.
                        NotifyComplete = null;
                        if (notify != null)
                        {
                            // The cancel flag is captured before the task starts, so a new batch
                            // that resets it cannot change what this callback receives.
                            var canceled = isCancel;
                            Task.Factory.StartNew(() => notify(canceled));
                        }

                        continue;
                    }

                    // Entries stay in the list after they run; the index, not removal, moves the
                    // loop forward.
                    this.currentQueue = list[listIndex++];
                }

                // After Cancel, each remaining entry is skipped and its callback gets true without
                // its collection running; with three entries and Cancel during the second, the
                // third's callback receives true at once.
                bool isSucess = isCancel;

                if (!isSucess)
                {
                    isSucess = this.Start(currentQueue.Collection);
                }

                // The value passed is the collection's result, which is true when it stopped
                // early, was canceled or threw.
                currentQueue.Callback(isSucess);
                // Marking Done only after the callback keeps IsRunning true while the callback
                // runs.
                currentQueue.State = QueueObjectState.Done;

                lock (list)
                {
                    // Cleared under the lock so Cancel sees either the running entry or none.
                    currentQueue = null;
                }
            }
        }

        /// <summary>
        /// 進捗の追加を行います
        /// </summary>
        /// <param name="collection">ProgressNodesCollection</param>
        /// <param name="callback">ProgressNodesCollection完了時点イベント</param>
        /// <param name="AllCompleteCallback">ProgressNodesCollectionのリストが完了時点イベント</param>
        public void StartAdd(ProgressNodeCollection collection, Action<bool> callback, Action<bool> AllCompleteCallback = null)
        {
            int count;

            lock (list)
            {
                // A non-zero count means a batch is still in progress; zero means this add starts
                // a new batch, even if finished entries still sit in the list.
                count = list.Any(x => x.State == QueueObjectState.Wait) ? list.Count : 0;
                list.Add(new QueueObject { Collection = collection, Callback = callback });
                waitEvent.Set();

                // Each add replaces the completion callback, so only the one given with the last
                // add of a batch, possibly null, runs when the batch ends.
                NotifyComplete = AllCompleteCallback;
                if (count == 0)
                {
                    // A new batch resets the start time and the cancel flag, then raises
                    // StartProgress on the caller's thread under the lock.
                    this.startTicks = DateTime.Now.Ticks;
                    this.isCancel = false;
                    if (this.StartProgress != null)
                    {
                        this.StartProgress(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 進捗の追加を行います
        /// </summary>
        /// <param name="method">実行メソッド</param>
        /// <param name="getProg">プログレスの割合を取得するメソッド</param>
        /// <param name="cancel">キャンセルメソッド</param>
        /// <param name="rate">このプログレスの全体的な割合</param>
        /// <param name="label">ラベル表示</param>
        /// <param name="callback">完了時の動作</param>
        /// <param name="isVisibleCancel">キャンセル ボタンを表示 or 非表示</param>
        public void StartAdd(Func<bool> method, Func<double> getProg, Action cancel, double rate, string label, Action<bool> callback, Action<bool> AllCompleteCallback = null, bool isVisibleCancel = true)
        {
            // Wraps the single method in a one-node collection and queues it like any other.
            ProgressNodeCollection progressCollection = new ProgressNodeCollection();
            progressCollection.Add(method, getProg, cancel, rate, label, isVisibleCancel);

            this.StartAdd(progressCollection, callback, AllCompleteCallback);
        }

        /// <summary>
        /// Completion callback for the whole batch; the loop takes and clears it when the batch
        /// ends and runs it on its own task with the batch's cancel flag.
        /// </summary>
        public Action<bool> NotifyComplete;

        /// <summary>
        /// 待ち行列を実行します
        /// </summary>
        /// <param name="collection">実行するオブジェクト</param>
        /// <returns>bool</returns>
        private bool Start(ProgressNodeCollection collection)
        {
            // The collection keeps a caught exception instead of throwing it, so it is forwarded
            // to Error here on the worker thread.
            bool isSucess = collection.Start();

            if (collection.Exception != null)
            {
                // 処理中に行われたのを呼ぶ
                OnError(collection.Exception);
            }

            return isSucess;
        }

        private void OnError(Exception ex)
        {
            if (error != null)
            {
                error(this, new ThreadExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// Subscribers are kept in a private delegate that OnError invokes.
        /// </summary>
        public event ThreadExceptionEventHandler Error
        {
            add { error += value; }
            remove { error -= value; }
        }

        public bool IsRunning()
        {
            bool isRunning = false;
            lock (list)
            {
                // An entry being run still counts, because it stays in Wait until its callback
                // returns.
                isRunning = list.Count != 0 && list.Any(x => x.State == QueueObjectState.Wait);
            }
            return isRunning;
        }

        public void Cancel()
        {
            // The lock keeps the current entry from being cleared between the null check and the
            // call.
            lock (list)
            {
                // Set before the current collection is canceled so that entries still queued are
                // skipped by the loop.
                this.isCancel = true;

                if (currentQueue != null)
                {
                    currentQueue.Collection.Cancel();
                }
            }
        }

        public string GetLabel()
        {
            string label = "";
            // Read once into a local because the worker may null the field at any time; an idle
            // cluster yields an empty label.
            QueueObject current = this.currentQueue;

            if (current != null)
            {
                label = current.Collection.GetLabel();
            }

            return label;
        }

        public bool GetCancelVisible()
        {
            bool isVisible = false;
            // Same single read as GetLabel; false while idle.
            QueueObject current = this.currentQueue;

            if (current != null)
            {
                isVisible = current.Collection.GetCancelVisible();
            }

            return isVisible;
        }

        public double GetProgress()
        {
            if (!IsRunning())
            {
                // 実行していない場合0
                return 0;
            }

            double passed, total, result;

            lock (list)
            {
                // Finished entries stay in the list and count fully in both sums; a done
                // collection of rate 1 and a running one of rate 3 at half progress give (1 + 1.5)
                // / 4 = 0.625.
                passed = list.Sum(c => c.Collection.GetPassedRate());
                total = list.Sum(c => c.Collection.GetTotalRate());

                result = passed / total;
            }

            return result;
        }

        public TimeSpan GetRemainTime()
        {
            if (!IsRunning())
            {
                return TimeSpan.Zero;
            }

            long now_ticks = DateTime.Now.Ticks;
            // Elapsed time covers the whole batch, measured from the add that started it.
            long elapsed_time = now_ticks - startTicks;

            double value = GetProgress();
            if (value == 0)
            {
                return TimeSpan.Zero;
            }

            // Projects the total time from the fraction done and subtracts what has passed: 30 s
            // elapsed at 0.25 progress gives 120 s minus 30 s, so 90 s remain.
            long result_ticks = (long)(elapsed_time * (1 / value)) - elapsed_time;

            return new TimeSpan(result_ticks);
        }

        public void Dispose()
        {
            // The loop stops at its next check, after finishing any entry it is running.
            this.isDispose = true;
        }

        private enum QueueObjectState
        {
            /// <summary>
            /// New entries get this value by default, since it is the enum's zero and StartAdd
            /// never sets State.
            /// </summary>
            Wait = 0,
            Done = 2
        }

        private class QueueObject
        {
            public ProgressNodeCollection Collection;
            public Action<bool> Callback;
            public QueueObjectState State;
        }
    }
}
