/*
 * One unit of queued work with its own progress reporter, cancel action, weight and label. Start
 * runs the method on the calling thread and moves a private state from 0 (not started) through 1
 * (running) to 2 (done). GetProgress and GetRemainTime read that state to decide whether to ask
 * the reporter at all.
 */
namespace VenusCore.Gears.Contexts
{
    using System;

    /// <summary>
    /// 進捗状況のクラス
    /// </summary>
    public class ProgressNode
    {
        /// <summary>このオブジェクトの状態</summary>
        private int state;

        /// <summary>
        /// ProgressNodeを初期化します。
        /// </summary>
        /// <param name="method">実行メソッド</param>
        /// <param name="getProgress">プログレスの割合を取得するメソッド</param>
        /// <param name="cancelFunc">キャンセルメソッド</param>
        /// <param name="rate">プログレスの全体的な割合</param>
        /// <param name="label">ラベル表示</param>
        /// <param name="cancelVisible">キャンセルボタンを表示するかどうか</param>
        public ProgressNode(Func<bool> method, Func<double> getProgress, Action cancelFunc, double rate, String label, bool cancelVisible)
        {
            Method = method;
            GetProgressFunc = getProgress;
            CancelFunc = cancelFunc;
            Rate = rate;
            Label = label;
            CancelVisible = cancelVisible;
        }

        /// <summary>
        /// 現在の進行状況を返します
        /// </summary>
        /// <returns>0 から 1 の値を返します</returns>
        public double GetProgress()
        {
            // 処理が終了していたら1を返す
            if (this.state == 2)
            {
                return 1;
            }

            // 処理がはじまっていなかったら0を返す
            if (this.state == 0)
            {
                return 0;
            }

            //  途中である場合、処理をする
            return GetProgressFunc();
        }

        /// <summary>
        /// ProgressNodeの割合を取得するメソッドを取得、設定します
        /// </summary>
        public Func<double> GetProgressFunc { get; private set; }

        /// <summary>
        /// ProgressNodeの割合を取得、設定します
        /// </summary>
        public Double Rate { get; private set; }

        /// <summary>
        /// ProgressNodeのラベルを取得、設定します
        /// </summary>
        public String Label { get; private set; }

        /// <summary>
        /// 終了ボタンを表示するかどうかを取得、設定します
        /// </summary>
        public bool CancelVisible { get; private set; }

        /// <summary>
        /// キャンセルメソッドを取得、設定します
        /// </summary>
        private Action CancelFunc { get; set; }

        /// <summary>
        /// 実行メソッドを取得、設定します
        /// </summary>
        private Func<bool> Method { get; set; }

        /// <summary>
        /// ProgressNodeが動作しているかを取得、設定します
        /// </summary>
        public bool IsRunnning { get; set; }

        /// <summary>
        /// メソッドを開始します
        /// </summary>
        /// <returns>処理が終了したかどうかを返します</returns>
        public bool Start()
        {
            // State and start time are set before the method runs, so progress queries from other
            // threads see the node as running.
            this.state = 1;
            this.IsRunnning = true;

            this.StartTimeTicks = DateTime.Now.Ticks;

            // Runs synchronously; any exception propagates to the caller before the state reaches
            // 2.
            bool result = Method();

            this.IsRunnning = false;

            // Once done, GetProgress returns 1 whatever the reporter would say.
            this.state = 2;
            // The method's own result is returned; the collection treats true as a reason not to
            // start later nodes.
            return result;
        }

        /// <summary>
        /// ProgressNodeの中断を試みます
        /// </summary>
        public void Cancel()
        {
            // Only clears the running flag and calls the cancel action; state and start time are
            // left unchanged.
            this.IsRunnning = false;
            CancelFunc();
        }

        public long GetRemainTime()
        {
            // Zero means the node has never started.
            if (this.StartTimeTicks == 0)
            {
                return 0;
            }

            long now = DateTime.Now.Ticks;

            long time = now - this.StartTimeTicks;

            double cur = this.GetProgress();
            if (cur == 0)
            {
                // MinValue marks that no estimate is possible yet; the collection passes it
                // through unchanged.
                return long.MinValue;
            }


            // Ticks left by extrapolation: 10 s elapsed at 0.4 progress gives 25 s minus 10 s, so
            // 15 s; a finished node yields 0.
            return (long)(time * (1 / cur)) - time;

        }

        public long StartTimeTicks
        {
            get; set;
        }
    }
}
