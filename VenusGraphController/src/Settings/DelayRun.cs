/*
 * Runs only the last of a quick run of actions. Each SetAction replaces the pending action and
 * restarts a 50 ms WinForms timer, so the action runs once on the UI thread after 50 ms pass with
 * no new call.
 */
using System;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// ボタン押下処理の遅延実行。クリック処理が終わってから最後に渡された処理を一度だけ実行する。
    /// </summary>
    public class DelayRun
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private Action action;

        public DelayRun()
        {
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // The pending action is cleared before it runs, so an action that calls SetAction
                // schedules a new run and is not wiped out.
                var run = action;
                action = null;
                if (run != null) run();
            };
        }

        public void SetAction(Action action)
        {
            this.action = action;
            timer.Stop();
            timer.Start();
        }
    }
}
