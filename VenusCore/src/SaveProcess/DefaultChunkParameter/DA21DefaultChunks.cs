/*
 * Provides one default instance of each of five chunks for DA-21: TYPE, memo, pause, CSET and
 * WSET. Each is built once by a static field initializer from fixed constants and exposed through
 * a read-only static property. Nothing in the class takes input or changes a chunk after
 * initialization. The text values are given at fixed lengths padded with trailing spaces, such as
 * "WR" followed by six spaces.
 */
using System.Linq;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.DefaultChunkParameter
{
    public class DA21DefaultChunks
    {
        #region Chunkを作るに当たって必要な構造体の初期化

        /// <summary>
        /// Static field initializers run in textual order, so these records must be declared above
        /// memoChunk and pauseChunk. If they were moved below, Enumerable.Repeat would read the
        /// fields' default values instead.
        /// </summary>
        private static readonly MemoChunk.MemoRecTimeFormat memoRecTimeFormat = new MemoChunk.MemoRecTimeFormat
        {
            DateTimeM = System.UInt32.MinValue,
            Head = System.UInt32.MinValue,
            Size = System.UInt32.MinValue
        };

        private static readonly PauseChunk.PauseTimeFormat pauseTimeFormat = new PauseChunk.PauseTimeFormat
        {
            DateTimeM = System.UInt32.MinValue,
            Head = System.UInt32.MinValue,
        };

        #endregion //Chunkを作るに当たって必要な構造体の初期化

        #region Chunk

        private static TypeChunk typeChunk = new TypeChunk(@"TYPE", 16)
        {
            ProductType = @"WR      "
        };

        private static MemoChunk memoChunk = new MemoChunk(@"memo", 40952)
        {
            Data = Enumerable.Repeat(memoRecTimeFormat, 3412).ToArray(),
        };

        private static PauseChunk pauseChunk = new PauseChunk(@"paus", 40952)
        {
            Data = Enumerable.Repeat(pauseTimeFormat, 5119).ToArray(),
        };

        /// <summary>
        /// The trigger fields hold each type's minimum value. unchecked is needed because 0x8000,
        /// 0x80000000 and 0x8000000000000000 are too large for short, int and long, so the casts
        /// wrap to -32768, -2147483648 and long.MinValue. The 0xffff fields need no cast, so their
        /// types can hold 65535. The Reserved arrays are new and zero-filled.
        /// </summary>
        private static CSETChunk csetChunk = new CSETChunk(@"CSET", 644)
        {
            ChData = new[]
                {
                    new CSETData
                    {
                        // Four channel entries follow, numbered 1 to 4. Only channel 1 is enabled
                        // and measured, which agrees with TotalEnabledChannels = 1 and
                        // UnitEquippedChannels = 4 below. Channel 1 also has twice the value per
                        // bit and twice the value per volt of the others. So ValueperBit divided
                        // by ValuePerVolt is 3.937007874015748e-05 for all four, and edits to one
                        // should keep that relation.
                        ChxCCLD = 0,
                        ChxCoupling = 0,
                        ChxDiscontinuous = 0xffff,
                        ChxEnabled = 1,
                        ChxHPFCutoffFrequency = 1,
                        ChxInputRange = 106,
                        ChxInversion = 0,
                        ChxLPFCutoffFrequency = 0,
                        ChxMeasureEnabled = 1,
                        ChxMeasurementUnit = "EU      ",
                        ChxName = "                                        ",
                        ChxNumber = 1,
                        ChxOverload = 0,
                        ChxSensorType = 1,
                        ChxValueperBit = 7.874015748031496e-05,
                        ChxValuePerBitOffset = 0.0,
                        ChxValuePerVolt = 2.0,
                        ChxZerodBReference = 0,
                        Reserved = new byte[10],
                    },

                    new CSETData
                    {
                        ChxCCLD = 0,
                        ChxCoupling = 0,
                        ChxDiscontinuous = 0xffff,
                        ChxEnabled = 0,
                        ChxHPFCutoffFrequency = 1,
                        ChxInputRange = 106,
                        ChxInversion = 0,
                        ChxLPFCutoffFrequency = 0,
                        ChxMeasureEnabled = 0,
                        ChxMeasurementUnit = "V       ",
                        ChxName = "                                        ",
                        ChxNumber = 2,
                        ChxOverload = 0,
                        ChxSensorType = 0,
                        ChxValueperBit = 3.937007874015748e-05,
                        ChxValuePerBitOffset = 0.0,
                        ChxValuePerVolt = 1.0,
                        ChxZerodBReference = 0,
                        Reserved = new byte[10],
                    },

                    new CSETData
                    {
                        ChxCCLD = 0,
                        ChxCoupling = 0,
                        ChxDiscontinuous = 0xffff,
                        ChxEnabled = 0,
                        ChxHPFCutoffFrequency = 1,
                        ChxInputRange = 106,
                        ChxInversion = 0,
                        ChxLPFCutoffFrequency = 0,
                        ChxMeasureEnabled = 0,
                        ChxMeasurementUnit = "V       ",
                        ChxName = "                                        ",
                        ChxNumber = 3,
                        ChxOverload = 0,
                        ChxSensorType = 0,
                        ChxValueperBit = 3.937007874015748e-05,
                        ChxValuePerBitOffset = 0.0,
                        ChxValuePerVolt = 1.0,
                        ChxZerodBReference = 0,
                        Reserved = new byte[10],
                    },

                    new CSETData
                    {
                        ChxCCLD = 0,
                        ChxCoupling = 0,
                        ChxDiscontinuous = 0xffff,
                        ChxEnabled = 0,
                        ChxHPFCutoffFrequency = 1,
                        ChxInputRange = 106,
                        ChxInversion = 0,
                        ChxLPFCutoffFrequency = 0,
                        ChxMeasureEnabled = 0,
                        ChxMeasurementUnit = "V       ",
                        ChxName = "                                        ",
                        ChxNumber = 4,
                        ChxOverload = 0,
                        ChxSensorType = 0,
                        ChxValueperBit = 3.937007874015748e-05,
                        ChxValuePerBitOffset = 0.0,
                        ChxValuePerVolt = 1.0,
                        ChxZerodBReference = 0,
                        Reserved = new byte[10],
                    },
                },
            EditFlag = 0,
            FileSerialNumber = 1,
            FileVersion = 0xffff,
            MeasureFrequencyBand = 10,
            MeasureFrequencyRatio = 1,
            ProductType = @"DA-21       ",
            RepeatSerialNumber = 1,
            Reserved = new byte[22],
            StartTime = 0,
            SynchronousMode = 0,
            TachoCodecMode = 0,
            TotalEnabledChannels = 1,
            TotalRecordTime = 0x1323,
            TriggerChannel = unchecked((short)0x8000),
            TriggerInterval = unchecked((int)0x80000000),
            TriggerLevelLp = unchecked((short)0x8000),
            TriggerLevelTacho = unchecked((int)0x80000000),
            TriggerLevelwave = unchecked((int)0x80000000),
            TriggerLinkMode = unchecked((short)0x8000),
            TriggerMode = 0,
            TriggerRepeatCount = 0xffff,
            TriggerSlope = unchecked((short)0x8000),
            TriggerSource = unchecked((short)0x8000),
            TriggerStartDateTime = unchecked((long)0x8000000000000000),
            TriggerStopDateTime = unchecked((long)0x8000000000000000),
            UnitCPLDVersion = 83952641,
            UnitCPUVersion = 16777235,
            UnitDSPVersion = 16777218,
            UnitEquippedChannels = 4,
            UnitID = 1,
            UnitName = "                                        ",
            UnitSerialNumber = "8\0              ",
            UnitSubMiconVersion = 16777216,
            UnitType = "DA      ",
        };

        /// <summary>
        /// WSET defaults are all zero except FrequencyWeight, which is 2, and Reserved is 24 zero
        /// bytes.
        /// </summary>
        private static WSETChunk wsetChunk = new WSETChunk(@"WSET", 28)
        {
            FrequencyWeight = 2,
            LimitCount = 0,
            LimitTime = 0,
            Reserved = new byte[24],
            SamplingFrequency = 0,
            TriggerPreTime = 0,
        };

        #endregion //Chunk

        /// <summary>
        /// Each property has only a getter and returns the field set by its initializer on every
        /// call.
        /// </summary>
        public static TypeChunk TypeChunk { get { return typeChunk; } }

        public static MemoChunk MemoChunk { get { return memoChunk; } }

        public static PauseChunk PauseChunk { get { return pauseChunk; } }

        public static CSETChunk CSETChunk { get { return csetChunk; } }

        public static WSETChunk WSETChunk { get { return wsetChunk; } }
    }
}
