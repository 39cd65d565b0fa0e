/*
 * Wraps one job as three caller-supplied delegates. Method runs the work, GetProgress reads the
 * caller's progress fraction and Cancel forwards to the caller's cancel action.
 */
using System;

namespace Venus.Views
{
    /// <summary>
    /// ProgressFrm で実行する処理一件(処理本体・進捗率・キャンセル)
    /// </summary>
    public class Progress
    {
        private readonly Action method;
        private readonly Func<double> getProgress;
        private readonly Action cancel;
        /// <summary>
        /// Set at construction too, so GetTimeLeft has a start even before Method runs; Method
        /// resets it.
        /// </summary>
        private DateTime startTime = DateTime.Now;

        public Progress(string label, Action method, Func<double> getProgress, Action cancel)
        {
            this.Label = label;
            this.method = method;
            this.getProgress = getProgress;
            this.cancel = cancel;
        }

        public string Label { get; private set; }

        public void Method()
        {
            this.startTime = DateTime.Now;
            this.method();
        }

        public double GetProgress()
        {
            return this.getProgress();
        }

        /// <summary>経過時間と進捗率から残り時間を見積もる</summary>
        public TimeSpan GetTimeLeft()
        {
            double rate = this.GetProgress();
            // A rate of zero or less would divide by zero or give a negative estimate, so zero is
            // returned.
            if (rate <= 0)
            {
                return TimeSpan.Zero;
            }
            long elapsed = (DateTime.Now - this.startTime).Ticks;
            // The total is elapsed divided by the fraction done: 30 s elapsed at 0.25 gives 120 s
            // in total, so 90 s remain.
            return new TimeSpan((long)(elapsed / rate) - elapsed);
        }

        public void Cancel()
        {
            this.cancel();
        }
    }
}
