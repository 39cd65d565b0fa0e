/*
 * Holds an ordered list of ProgressNode entries that Start runs one after another on the calling
 * thread. The index field tracks the node being run, and the label, cancel visibility, passed rate
 * and remaining time are all read from that node. Each node's Rate is its weight in the total.
 * Cancel sets a flag that Start checks before each node and also forwards the cancel to every
 * node.
 */
namespace VenusCore.Gears.Contexts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// ProgressNodeのリストクラス
    /// </summary>
    public class ProgressNodeCollection
    {
        /// <summary>ProgressNodeのリスト</summary>
        private List<ProgressNode> list;

        /// <summary>現在のProgressNodeの位置</summary>
        private int index;

        /// <summary>処理が終了したかを保持します</summary>
        private bool isCancel;

        public event EventHandler Completed;

        /// <summary>
        /// ProgressNodesCollectionのインスタンスを初期化します
        /// </summary>
        public ProgressNodeCollection()
        {
            this.list = new List<ProgressNode>();
            this.index = 0;
        }

        /// <summary>
        /// 例外
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// ProgressNodeの追加を行います
        /// </summary>
        /// <param name="node">追加する node</param>
        public void Add(ProgressNode node)
        {
            this.list.Add(node);
        }

        /// <summary>
        /// ProgressNodeの追加を行います
        /// </summary>
        /// <param name="method">実行メソッド</param>
        /// <param name="getProgress">プログレスの割合を取得するメソッド</param>
        /// <param name="cancelFunc">キャンセルメソッド</param>
        /// <param name="rate">プログレスの全体的な割合</param>
        /// <param name="label">ラベル表示</param>
        /// <param name="isVisibleCancel">キャンセル ボタンを表示 or 非表示</param>
        public void Add(Func<bool> method, Func<double> getProgress, Action cancelFunc, double rate, String label, bool isVisibleCancel)
        {
            this.list.Add(new ProgressNode(method, getProgress, cancelFunc, rate, label, isVisibleCancel));
        }

        /// <summary>
        /// 待ち行列を実行します
        /// </summary>
        /// <returns>取り消し</returns>
        public bool Start()
        {
            // Start returns false only when every node ran and returned false; an empty list also
            // yields false.
            bool isSucess = false;
            try
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (this.isCancel)
                    {
                        // A cancel seen before the next node counts as an early stop and returns
                        // true.
                        isSucess = true;
                        break;
                    }

                    this.index = i;
                    if (this.list[this.index].Start())
                    {
                        // A node returning true ends the run, and later nodes are not started.
                        isSucess = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is kept for the caller instead of being rethrown, and the run
                // reports true.
                this.Exception = ex;
                isSucess = true;
            }
            finally
            {
                if (Completed != null)
                {
                    // Raised after every run, whether it finished, stopped early or threw.
                    Completed(this, EventArgs.Empty);
                }
            }

            return isSucess;
        }

        /// <summary>
        /// 進捗中止処理を行います
        /// </summary>
        public void Cancel()
        {
            this.isCancel = true;
            // Every node receives the cancel, including ones already finished or not yet started.
            this.list.ForEach((n => { n.Cancel(); }));
        }

        public string GetLabel()
        {
            ProgressNode node = list[this.index];
            return node.Label;
        }

        public bool GetCancelVisible()
        {
            ProgressNode node = list[this.index];
            return node.CancelVisible;
        }

        public double GetPassedRate()
        {
            // Nodes before the current one count in full and the current one by its fraction
            // capped at 1; with rates 1, 2 and 1, index 1 and progress 0.5, the result is 1 + 1 =
            // 2 out of a total of 4.
            double result = list.Take(index).Sum(c => c.Rate);
            ProgressNode current = list[index];
            double passed = current.GetProgress();
            if (passed > 1)
            {
                passed = 1;
            }

            result += current.Rate * passed;

            return result;
        }

        public double GetTotalRate()
        {
            return list.Sum(c => c.Rate);
        }

        public long GetRemainTime()
        {
            ProgressNode current = list[this.index];
            long result = current.GetRemainTime();

            if (result == long.MinValue)
            {
                return result;
            }

            // Later nodes report no progress of their own, so their time is estimated from how
            // fast the collection as a whole has moved.
            ProgressNode[] remains = list.Skip(this.index + 1).ToArray();

            if (remains.Length > 0)
            {
                double total = list.Sum(c => c.Rate);
                double passed_ratio = list.Take(this.index).Sum(c => c.Rate);

                double cur = current.GetProgress();
                passed_ratio += current.Rate * cur;

                // Elapsed time is measured from the first node's start, so it covers all nodes run
                // so far.
                long time = DateTime.Now.Ticks - this.list[0].StartTimeTicks;

                // Projected total run time: a passed fraction of 0.125 after 10 s gives 80 s, and
                // each remaining node adds its share by rate, so rates 1 and 2 out of a total of 4
                // add 20 s and 40 s.
                double per_sec = time * (1 / (passed_ratio / total));

                foreach (var item in remains)
                {
                    result += (long)((item.Rate / total) * per_sec);
                }
            }

            return result;
        }

        public bool IsContainsRunning()
        {
            return this.list.Any(x => x.IsRunnning);
        }

        public bool Any()
        {
            return this.list.Any();
        }
    }
}
