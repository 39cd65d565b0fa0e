/*
 * Event data carrying a single progress value, fixed at construction because the setter is
 * private.
 */
using System;

namespace VenusCore.Gears.Data
{
	public class ProgressEventArgs : EventArgs
	{
        public ProgressEventArgs(double progress)
        {
            this.Progress = progress;
        }

        /// <summary>
        /// 処理度合
        /// </summary>
        public double Progress { get; private set; }
	}
}
