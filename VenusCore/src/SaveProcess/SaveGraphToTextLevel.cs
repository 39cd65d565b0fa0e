/*
 * Exports a level graph as text. WriteSetting reuses the wave export's setting block and then
 * appends the five time-rate settings. WriteCalcData replaces the wave statistics with Leq, LE,
 * Lmax, Lmin and five L columns named after those rates. WriteDataHeader and WriteData emit time
 * and level rows read through LevelData. The setting and calc text are built on the first call and
 * cached in instance fields, so every later call writes identical blocks. WriteData polls
 * cancellation once per row.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// LevelGraph 用 Text データ保存クラス.
    /// </summary>
    class SaveGraphToTextLevel : SaveGraphToTextWave
    {
        #region private StringBuilder settingText
        /// <summary>
        /// Setting 情報保存用のフィールド.
        /// </summary>
        StringBuilder settingText = null;
        #endregion

        #region private StringBuilder calcText
        /// <summary>
        /// Cached calc block. Like settingText, it is filled from the context of the first
        /// WriteCalcData call and written unchanged on later calls, whatever ctxt they pass.
        /// </summary>
        StringBuilder calcText = null;
        #endregion

        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            // The base writes its own cached [Setting] block first, so the N1 to N5 lines come
            // after the wave settings.
            base.WriteSetting(w, ctxt);

            #region Add Write Details.
            if (settingText == null)
            {
                settingText = new StringBuilder();

                Write(settingText, "N1", app.DialogInfo.TimeRateN1);
                Write(settingText, "N2", app.DialogInfo.TimeRateN2);
                Write(settingText, "N3", app.DialogInfo.TimeRateN3);
                Write(settingText, "N4", app.DialogInfo.TimeRateN4);
                // Only N5 goes through FromLevel before being written; N1 to N4 are written as
                // they are.
                Write(settingText, "N5", FromLevel(app.DialogInfo.TimeRateN5));
            }
            #endregion

            w.Write(settingText.ToString());
        }


        protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
        {
            if (calcText == null)
            {
                const Calibrator.From from = Calibrator.From.Level;
                bool isDb = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
                // The L-rate columns need a calc range of at least ten minutes in ticks
                // (TimeSpan.TicksPerMinute * 10 = 6,000,000,000); shorter ranges print dashes for
                // them.
                bool isEnoughTime = ctxt.Parameter.TimeGraphCalcRange.End - ctxt.Parameter.TimeGraphCalcRange.Start >= (long)TimeSpan.TicksPerMinute * 10;
                calcText = new StringBuilder();
                Write(calcText, "[Calc Data]");
                // N5 is formatted with one decimal place, so a rate of 5 becomes L5.0, while N1 to
                // N4 use default formatting, such as L10.
                Write(calcText, "Leq", "LE", "Lmax", "Lmin", string.Format("L{0}", app.DialogInfo.TimeRateN1),
                        string.Format("L{0}", app.DialogInfo.TimeRateN2), string.Format("L{0}", app.DialogInfo.TimeRateN3),
                        string.Format("L{0}", app.DialogInfo.TimeRateN4), string.Format("L{0:0.0}", app.DialogInfo.TimeRateN5));

                var calc = ctxt.LevelCalcContext;

                bool isCalc = false;
                // A calc range counts as set only when Start is zero or more and End is positive;
                // otherwise Leq, LE, Lmax and Lmin print as dashes. The L-rate columns ignore this
                // flag and depend only on isEnoughTime.
                if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0) isCalc = true;
                Write(calcText,
                    isCalc ? FromLevel(from, isDb, calc.leqValues) : "-----",
                    isCalc ? FromLevel(from, isDb, calc.leValues) : "-----",
                    isCalc ? FromLevel(from, isDb, calc.lmaxValues) : "-----",
                    isCalc ? FromLevel(from, isDb, calc.lminValues) : "-----",
                    isEnoughTime ? FromLevel(from, isDb, calc.ln1Values) : "-----",
                    isEnoughTime ? FromLevel(from, isDb, calc.ln2Values) : "-----",
                    isEnoughTime ? FromLevel(from, isDb, calc.ln3Values) : "-----",
                    isEnoughTime ? FromLevel(from, isDb, calc.ln4Values) : "-----",
                    isEnoughTime ? FromLevel(from, isDb, calc.ln5Values) : "-----"
                    );
            }

            w.Write(calcText.ToString());
        }


        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            WriteData(w, "[Tshort Data]");
            WriteData(w, "Time", "Level");
        }


        /// <summary>
        /// データ書き込みの主処理.
        /// </summary>
        protected override bool WriteData(ChannelContext ctxt)
        {
            string extension = GetExtension();

			const Calibrator.From from = Calibrator.From.Level;
			bool isDb = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;


			// From here on, any formatting that uses this thread's current culture, such as
			// decimal separators, follows this.Culture.
			System.Threading.Thread.CurrentThread.CurrentCulture =
				System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;

            var cpara = ctxt.Parameter.ToCalcParameter(ctxt.Project);
            var ld = new LevelData(cpara);

			// The exported rows cover the monitor selection, not the calc range used by the
			// statistics block.
			var range = new VenusCore.Gears.Calc.CalcOrder
			{
				Start = ctxt.Parameter.MonitorSelectRange.Start,
				End = ctxt.Parameter.MonitorSelectRange.End,
                Files = cpara.Files,
                ReadMode = cpara.ReadMode
			};

            // Each yielded pair holds a sample time X and its level Y. streamIndex counts rows and
            // is passed to GetStream, which supplies the writer for that row.
            var readOrders = ld.GetData(0, range, (x, y) => new { X = x, Y = y });
            var streamIndex = 0;
            foreach (var item in readOrders)
            {
                // Returning true tells the caller that the export stopped before reaching the end
                // of the data.
                if (isCancel) return true;

                Progress = ld.CalcProgressValue;

                var streamWriter = GetStream(ctxt, streamIndex, extension);
                WriteData(streamWriter, FromDateDetail(item.X), FromdBFreq(from, isDb, item.Y));
                ++streamIndex;
            }
            // false marks a run that went through every row.
            return false;
        }

        /// <summary>
        /// 作成を中断した時に実施する事項.
        /// この時点で作成されているファイルは破棄してしまうのでファイルを消去はしない(気を使っていない)
        /// </summary>
        protected override void CancelFunc()
        {
        }
        protected override double GetRatio()
        {
            return RATIO_TEXT_LEVEL;
        }

        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // For graph G1, index 3 and extension txt this gives G1_Level_Tshort_0003.txt. The d4
            // format pads to four digits but does not truncate larger indexes.
            return string.Format("{0}_Level_Tshort_{1:d4}.{2}",
                ctxt.Parameter.GraphName,
                index, extension);
        }
    }
}
