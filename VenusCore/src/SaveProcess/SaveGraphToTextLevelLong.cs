/*
 * Writes the Tlong level text export. The selected monitor range is cut into fixed steps of
 * SuccessivelyTime, and for each whole step Lp, Leq, LE, Lmax, Lmin and five Ln values are
 * calculated and written as one row. The row index is passed to the stream and file-name methods.
 * The setting block is built once per instance, and the calculated-data section is left empty.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Calc;


namespace VenusCore.Gears.SaveProcess
{
    class SaveGraphToTextLevelLong : SaveGraphToTextLevel
    {
        private StringBuilder settingText;

        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            base.WriteSetting(w, ctxt);
            // The Tlong time text is built on the first call only and reused for every later
            // channel.
            if (settingText == null)
            {
                this.settingText = new StringBuilder();
                Write(settingText, "Tlong Time", GetTlongTime(SuccessivelyTime));
            }
            w.Write(settingText.ToString());
        }

        protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
        {
        }

        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            WriteData(w, "[Tlong Data]");
            // The fifth Ln label uses one decimal place, so a rate of 95 gives L95.0 while the
            // other labels print as set.
            WriteData(w, "Time",
                "Lp", "Leq", "LE", "Lmax", "Lmin",
                string.Format("L{0}",app.DialogInfo.TimeRateN1), 
                string.Format("L{0}", app.DialogInfo.TimeRateN2), 
                string.Format("L{0}", app.DialogInfo.TimeRateN3),
                string.Format("L{0}", app.DialogInfo.TimeRateN4),
                string.Format("L{0:0.0}", app.DialogInfo.TimeRateN5));
        }

        protected override bool WriteData(ChannelContext ctxt)
        {
            string extension = this.GetExtension(); 

            long start = chcontext.Parameter.MonitorSelectRange.Start;
            long end = chcontext.Parameter.MonitorSelectRange.End;

            long duration = 0;
            // Sets the thread cultures so the values formatted below follow this.Culture.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = this.Culture;

            Calibrator.From from = Calibrator.From.Level;
            var isAxisTimeDB = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
            // Ln columns are filled only when SuccessivelyTime is at least 60000, and shorter
            // steps write ----- instead.
            var isWriteStrin = SuccessivelyTime >= 60000;
            // For example, a SuccessivelyTime of 1000 gives a step of 10,000,000 range units.
            var timestep = this.SuccessivelyTime * 10000L;

            int indexText = 0;
            for (duration = start; duration < end; duration+=timestep)
            {
                // Returns true when cancelled, and false after the last step.
                if (this.isCancel) return true;

                // Progress is measured against end alone, not against the distance from start.
                Progress = ((double)duration / (double)end);

                long next = duration + timestep;
                // A trailing partial step is dropped: with start 0, end 25 and step 10, rows are
                // written for 0–10 and 10–20, then 30 exceeds 25 and the loop stops.
                if (next > end) break;

                CalcLpLeqSingle lpleq = new CalcLpLeqSingle();
                lpleq.Calc(chcontext.Parameter.ToCalcParameter(chcontext.Project), duration, next);

                StreamWriter w = this.GetStream(ctxt, indexText, extension);
                WriteData(w, FromDateDetail(duration),
                    FromdBFreq(from, isAxisTimeDB ,lpleq.lpValues),
                    FromdBFreq(from, isAxisTimeDB, lpleq.leqValues),
                    FromdBFreq(from, isAxisTimeDB, lpleq.leValues),
                    FromdBFreq(from, isAxisTimeDB, lpleq.lmaxValues),
                    FromdBFreq(from, isAxisTimeDB, lpleq.lminValues),
                    isWriteStrin? FromdBFreq(from, isAxisTimeDB, lpleq.ln1Values):"-----",
                    isWriteStrin? FromdBFreq(from, isAxisTimeDB, lpleq.ln2Values):"-----",
                    isWriteStrin ? FromdBFreq(from, isAxisTimeDB, lpleq.ln3Values) : "-----",
                    isWriteStrin ? FromdBFreq(from, isAxisTimeDB, lpleq.ln4Values):"-----",
                    isWriteStrin ? FromdBFreq(from, isAxisTimeDB, lpleq.ln5Values) : "-----");
                indexText += 1;
            }

            return false;
        }        

        protected override void CancelFunc()
        {
        }

        protected override double GetRatio()
        {
            return RATIO_TEXT_LEVEL_LONG;
        }

        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // For example, graph Noise, index 3 and extension txt give Noise_Level_Tlong_0003.txt.
            return string.Format("{0}_Level_Tlong_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
        }
    }
}
