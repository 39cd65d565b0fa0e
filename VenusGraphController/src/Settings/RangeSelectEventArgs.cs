/*
 * Carries a callback from a calibration panel to whatever shows the range selection. The handler
 * sends the chosen files, channel, start and end back through it, in the same shape as
 * CalibrationRangeObject's Path, Ch, Start and End.
 */
using System;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// キャリブレーション範囲選択要求。選択画面は選んだファイル、チャンネル、範囲を Callback に返す。
    /// </summary>
    public class RangeSelectEventArgs : EventArgs
    {
        public Action<string[], int, long, long> Callback { get; private set; }

        public RangeSelectEventArgs(Action<string[], int, long, long> callback)
        {
            Callback = callback;
        }
    }
}
