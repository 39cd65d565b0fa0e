/*
 * Holds one shared, preconfigured instance each of the drameza, memo and pause chunks, built by
 * static initializers and handed out through read-only properties. The memo and pause chunks are
 * filled with repeated zeroed record templates, and the drameza chunk carries fixed per-channel
 * and device header values.
 */
using System;
using System.Linq;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.DefaultChunkParameter
{
    /// <summary>
    /// DA20ファイルのデフォルトチャンクパラメータ
    /// </summary>
    public class DA20DefaultChunks
    {
        /// <summary>
        /// Each access returns the same instance, so a change made through one caller is seen by
        /// every later caller.
        /// </summary>
        public static DramezaChunk DramezaChunk { get { return dramezaChunk; } }
        public static MemoChunk MemoChunk { get { return memoChunk; } }
        public static PauseChunk PauseChunk { get { return pauseChunk; } }

        /// <summary>
        /// Must stay above memoChunk: static field initializers run in textual order, so moving it
        /// below would make Enumerable.Repeat use an unset value.
        /// </summary>
        private static MemoChunk.MemoRecTimeFormat memoRecTimeFormat = new MemoChunk.MemoRecTimeFormat()
        {
            DateTimeM = 0,
            Head = 0,
            Size = 0
        };

        /// <summary>
        /// Likewise must stay above pauseChunk, whose initializer repeats it.
        /// </summary>
        private static PauseChunk.PauseTimeFormat pauseTimeFormat = new PauseChunk.PauseTimeFormat() { DateTimeM = 0, Head = 0 };
        
        /// <summary>
        /// StartTime is DateTime.Now evaluated once, when the type is first initialized, not on
        /// each access; channel 1 has a range, unit and scale set, while channels 2 to 4 are blank
        /// or zero.
        /// </summary>
        private static DramezaChunk dramezaChunk = new DramezaChunk("drameza", (uint)460)
        {
            BaseFreq = 0,
            Ch1CCLD = 0,
            Ch1dBReference = 0,
            Ch1HighPassFilter = 0,
            Ch1InputRange = "1V      ",
            Ch1LowPassFilter = 0,
            Ch1Memo = "                                ",
            Ch1OverloadInfo = 0,
            Ch1Unit = "EU      ",
            Ch1ValuePerBit = 3.937007874015748e-06,
            Ch1ValuePerVolt = 0.1,
            Ch2CCLD = 0,
            Ch2dBReference = 0.0,
            Ch2HighPassFilter = 0,
            Ch2InputRange = "        ",
            Ch2LowPassFilter = 0,
            Ch2Memo = "                                ",
            Ch2OverloadInfo = 0,
            Ch2Unit = "        ",
            Ch2ValuePerBit = 0,
            Ch2ValuePerVolt = 0,
            Ch3CCLD = 0,
            Ch3dBReference = 0,
            Ch3HighPassFilter = 0,
            Ch3InputRange = "        ",
            Ch3LowPassFilter = 0,
            Ch3Memo = "                                ",
            Ch3OverloadInfo = 0,
            Ch3Unit = "        ",
            Ch3ValuePerBit = 0,
            Ch3ValuePerVolt = 0,
            Ch4CCLD = 0,
            Ch4dBReference = 0,
            Ch4HighPassFilter = 0,
            Ch4InputRange = "        ",
            Ch4LowPassFilter = 0,
            Ch4Memo = "                                ",
            Ch4OverloadInfo = 0,
            Ch4Unit = "        ",
            Ch4ValuePerBit = 0,
            Ch4ValuePerVolt = 0,
            CpuVersion = "0.1.37  ",
            DspVersion = "0.2.57  ",
            Dummy = new byte[12],
            Duration = 0,
            FileVersion = 0,
            ID = 1,
            InputCoupling = 1,
            Maker = "DRAMEZA",
            Pause = 0,
            PreTrigger = 0,
            ProductType = "DA-20   ",
            RepeatTriggerNum = 0,
            SerialNr = 99990003,
            StartTime = DateTime.Now,
            TriggerChannel = 1,
            TriggerLevel = 30,
            TriggerMode = 10,
            TriggerSlope = 0,
            TriggerTime = 0,
            TriggerType = 10,
            Underflow = 0,
            Voice = 0,
            VoiceMemo = 0
        };

        /// <summary>
        /// Each of the 3412 slots holds memoRecTimeFormat, whose three fields are zero.
        /// </summary>
        private static MemoChunk memoChunk = new MemoChunk("memo", (uint)40952)
        {
            Data = Enumerable.Repeat(memoRecTimeFormat, 3412).ToArray()
        };

        /// <summary>
        /// Each of the 5119 slots holds pauseTimeFormat, with both fields zero.
        /// </summary>
        private static PauseChunk pauseChunk = new PauseChunk("paus", (uint)40952)
        {
            Data = Enumerable.Repeat(pauseTimeFormat, 5119).ToArray()
        };

    }
}
