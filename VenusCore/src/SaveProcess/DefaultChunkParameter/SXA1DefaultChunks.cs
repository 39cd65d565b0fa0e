/*
 * Builds three default header chunks once in static field initializers: a type chunk, a
 * channel-settings chunk and a wave-settings chunk. Each is made with a four-character tag and a
 * declared size, then filled through an object initializer. Each is exposed through a get-only
 * static property. The class has no methods and needs no call order, since the runtime runs the
 * static initializers before the first property is read. Text fields are space-padded to fixed
 * widths, and reserved areas are zero-filled byte arrays of fixed length.
 */
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.DefaultChunkParameter
{
    /// <summary>
    /// Default header chunks used when writing files in this format. The instances are static and
    /// shared, so changing one alters the defaults for every later save.
    /// </summary>
    public class SXA1DefaultChunks
    {
        #region TypeChunk
        /// <summary>
        /// The declared chunk size of 16 and the fixed-width padded strings must keep their
        /// lengths, because fields are stored at fixed widths.
        /// </summary>
        static TypeChunk typeChunk = new TypeChunk("TYPE", 16)
        {
            ProductType = "WR      ",
        };
        /// <summary>
        /// The getter hands back the field itself, not a copy, and there is no setter, so callers
        /// cannot swap in another instance but can still change its fields. ProductType is eight
        /// characters, two letters followed by six spaces, and any replacement value should keep
        /// that width.
        /// </summary>
        public static TypeChunk TypeChunk { get { return typeChunk; } }
        #endregion

        #region CSETChunk
        /// <summary>
        /// Four channel entries match UnitEquippedChannels = 4. Only channel 1 is enabled and
        /// measured, which agrees with TotalEnabledChannels = 1.
        /// </summary>
        static CSETChunk csetChunk = new CSETChunk("CSET", 644)
        {
            ChData = new CSETData[]{
                new CSETData()
                {
                    // Within each channel, value per bit and value per volt are paired calibration
                    // values. Channel 1 uses its own pair, while channels 2 to 4 share a different
                    // pair.
                    ChxCCLD = 1,
                    ChxCoupling = 0,
                    ChxDiscontinuous = 65535,
                    ChxEnabled = 1,
                    ChxHPFCutoffFrequency = 12,
                    ChxInputRange = 8,
                    ChxInversion = 0,
                    ChxLPFCutoffFrequency = 0,
                    ChxMeasureEnabled = 1,
                    ChxMeasurementUnit = "Pa      ",
                    ChxName = "                                        ",
                    ChxNumber = 1,
                    ChxOverload = 0,
                    ChxSensorType = 2,
                    ChxValueperBit = 0.00000776407737902749,
                    ChxValuePerBitOffset = 0.0,
                    ChxValuePerVolt = 3.162277660168379,
                    ChxZerodBReference = 0.00002,
                    Reserved = new byte[10],
                },
                new CSETData()
                {
                    ChxCCLD = 1,
                    ChxCoupling = 0,
                    ChxDiscontinuous = 65535,
                    ChxEnabled = 0,
                    ChxHPFCutoffFrequency = 12,
                    ChxInputRange = 8,
                    ChxInversion = 0,
                    ChxLPFCutoffFrequency = 0,
                    ChxMeasureEnabled = 0,
                    ChxMeasurementUnit = "Pa      ",
                    ChxName = "                                        ",
                    ChxNumber = 2,
                    ChxOverload = 0,
                    ChxSensorType = 2,
                    ChxValueperBit = 0.0000024552168447517302,
                    ChxValuePerBitOffset = 0.0,
                    ChxValuePerVolt = 1.0000000000000002,
                    ChxZerodBReference = 0.00002,
                    Reserved = new byte[10],
                },
                new CSETData()
                {
                    ChxCCLD = 1,
                    ChxCoupling = 0,
                    ChxDiscontinuous = 65535,
                    ChxEnabled = 0,
                    ChxHPFCutoffFrequency = 12,
                    ChxInputRange = 8,
                    ChxInversion = 0,
                    ChxLPFCutoffFrequency = 0,
                    ChxMeasureEnabled = 0,
                    ChxMeasurementUnit = "Pa      ",
                    ChxName = "                                        ",
                    ChxNumber = 3,
                    ChxOverload = 0,
                    ChxSensorType = 2,
                    ChxValueperBit = 0.0000024552168447517302,
                    ChxValuePerBitOffset = 0.0,
                    ChxValuePerVolt = 1.0000000000000002,
                    ChxZerodBReference = 0.00002,
                    Reserved = new byte[10],
                },
                new CSETData()
                {
                    ChxCCLD = 1,
                    ChxCoupling = 0,
                    ChxDiscontinuous = 65535,
                    ChxEnabled = 0,
                    ChxHPFCutoffFrequency = 12,
                    ChxInputRange = 8,
                    ChxInversion = 0,
                    ChxLPFCutoffFrequency = 0,
                    ChxMeasureEnabled = 0,
                    ChxMeasurementUnit = "Pa      ",
                    ChxName = "                                        ",
                    ChxNumber = 4,
                    ChxOverload = 0,
                    ChxSensorType = 2,
                    ChxValueperBit = 0.0000024552168447517302,
                    ChxValuePerBitOffset = 0.0,
                    ChxValuePerVolt = 1.0000000000000002,
                    ChxZerodBReference = 0.00002,
                    Reserved = new byte[10],
                }
            },
            EditFlag = 0,
            FileSerialNumber = 1,
            FileVersion = 65535,
            MeasureFrequencyBand = 10,
            MeasureFrequencyRatio = 1,
            ProductType = "SX-A1WR     ",
            RepeatSerialNumber = 65535,
            Reserved = new byte[22],
            StartTime = 1433882805713L,
            SynchronousMode = -32768,
            TachoCodecMode = 0,
            TotalEnabledChannels = 1,
            TotalRecordTime = 21000,
            TriggerChannel = -32768,
            TriggerInterval = -2147483648,
            TriggerLevelLp = -32768,
            TriggerLevelTacho = -2147483648,
            TriggerLevelwave = -2147483648,
            TriggerLinkMode = -32768,
            TriggerMode = 0,
            TriggerRepeatCount = 65535,
            TriggerSlope = -32768,
            TriggerSource = -32768,
            TriggerStartDateTime = -9223372036854775808L,
            TriggerStopDateTime = -9223372036854775808L,
            UnitCPLDVersion = 16777216,
            UnitCPUVersion = 33554456,
            UnitDSPVersion = 16777240,
            UnitEquippedChannels = 4,
            UnitID = 2,
            UnitName = "                                        ",
            UnitSerialNumber = "00000003        ",
            UnitSubMiconVersion = 33554432,
            UnitType = "B4      ",
        };
        /// <summary>
        /// Both the ChData array and its four CSETData entries are created once inside this
        /// initializer, so every read of this property reaches the same array and entries. Several
        /// trigger and sync fields hold the minimum value of their signed integer width: -32768 for
        /// 16-bit, -2147483648 for 32-bit and long.MinValue for the two date-time fields. Others
        /// hold 65535. These are kept as given rather than computed. Text fields such as
        /// ProductType, UnitType and UnitSerialNumber are padded with trailing spaces to fixed
        /// widths, and Reserved is 22 zero bytes.
        /// </summary>
        public static CSETChunk CSETChunk { get { return csetChunk; } }
        #endregion

        #region WSETChunk
        /// <summary>
        /// Declared size 28 and a 24-byte reserved area; the remaining fields must fit the stated
        /// size.
        /// </summary>
        static WSETChunk wsetChunk = new WSETChunk("WSET", 28) 
        {
            FrequencyWeight = 2,
            LimitCount = 0,
            LimitTime = 0,
            Reserved = new byte[24],
            SamplingFrequency = 0,
            TriggerPreTime = 0,
        };
        /// <summary>
        /// Each read returns this same object, and there is no setter. FrequencyWeight is the only
        /// nonzero value. SamplingFrequency, TriggerPreTime, LimitCount and LimitTime all start at
        /// zero. A caller that needs real values must set them on this shared instance. Reserved is
        /// a fresh zero-filled array of 24 bytes, created once here.
        /// </summary>
        public static WSETChunk WSETChunk { get { return wsetChunk; } }
        #endregion
    }
}
