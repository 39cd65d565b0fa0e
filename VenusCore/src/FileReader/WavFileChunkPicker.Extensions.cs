/*
 * Reads recorder metadata for a WavFileReader, such as scaling factors, units, input settings,
 * filters, trigger details, start time and identity fields. Each getter checks which recorder
 * chunk is present (DSET, CSet, Drameza, DA40 or Fix) in a fixed priority and reads from the first
 * one found. Methods that take a channel first pass the logical channel through GetChunkCh to get
 * the index in that chunk's own channel array. The static tables turn stored numeric codes into
 * display text, and the trigger getters build on GetTriggerMode and GetTriggerType. Tacho and LDC
 * detection switches off several CSet fields, and helpers pack and unpack a bit-field timestamp
 * and write strings into fixed-size byte buffers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Haskellable.Code.Monads.Maybe;
using Haskellable.Code;
using Haskellable.Code.Guards;
using VenusCore.Gears.Parameters;

using Extensions = VenusCore.Gears.Extensions;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// WavFileReaderに保存されているチャンクの値を探すためのextension群
    /// </summary>
    public static class WavFileChunkPicker
    {
        /// <summary>
        /// Compared with exact Equals against the Drameza ProductType, so the trailing spaces are
        /// part of the match. GetSerialNr, GetID and GetInputType return null for these products.
        /// </summary>
        private const string PRODUCT_TYPE_VA12 = "VA-12   ";
        private const string PRODUCT_TYPE_SA78WR = "SA-78WR ";

        /// <summary>
        /// Keyed by the digits GetInputRange keeps after dropping the first two characters of the
        /// stored value's decimal text. Each entry is volts, then dB. For example, key 6 formats as
        /// "1 V (0 dB)". A key that is not listed makes GetInputRange return "----".
        /// </summary>
        public static Dictionary<int, double[]> FOURQT_INPUTRANGE = new Dictionary<int, double[]>
            {
                { 2, new double[] {0.01    , -40} },
                { 3, new double[] {0.031623, -30} },
                { 4, new double[] {0.1     , -20} },
                { 5, new double[] {0.316228, -10} },
                { 6, new double[] {1       , 0}   },
                { 7, new double[] {3.162278, 10}  },
                { 8, new double[] {10      , 20}  },
            };

        /// <summary>
        /// Drameza filter codes used by GetHPF and GetLPF. A code that is not listed throws
        /// KeyNotFoundException, which those methods catch, log and turn into null. Code 0 maps to
        /// the empty label.
        /// </summary>
        public static Dictionary<int, string> DA20_LPF = new Dictionary<int, string>
            {
                { 0, "" },
                { 5, "50 Hz" },
                { 6, "100 Hz" },
                { 7, "500 Hz" },
                { 10, "1 kHz" },
                { 12, "5 kHz" },
                { 20, "20 kHz" },
            };

        public static Dictionary<int, string> DA20_HPF = new Dictionary<int, string>
            {
                { 0, "" },
                { 10, "0.3 Hz" },
                { 11, "1 Hz" },
                { 12, "3 Hz" },
                { 15, "10 Hz" },
                { 20, "20 Hz" },
                { 30, "100 Hz" },
                { 50, "1 kHz" },
            };

        /// <summary>
        /// Used for DA40Chunk.ChInfo Lpf and Hpf codes. They share the Drameza key style, but the
        /// same key can mean a different cutoff. For example, 5 here is "100 Hz", while in DA20_LPF
        /// it is "50 Hz".
        /// </summary>
        public static Dictionary<int, string> DA40_LPF = new Dictionary<int, string>
            {
                { 0, "" },
                { 5, "100 Hz" },
                { 6, "200 Hz" },
                { 7, "1 kHz" },
                { 10, "2 kHz" },
                { 12, "5 kHz" },
                { 20, "20 kHz" },
            };

        public static Dictionary<int, string> DA40_HPF = new Dictionary<int, string>
            {
                { 0, "" },
                { 10, "0.3 Hz" },
                { 15, "5 Hz" },
                { 20, "20 Hz" },
                { 30, "100 Hz" },
            };

        /// <summary>
        /// Used for CSet channel cutoff codes. Here 0 reads "OFF" rather than empty, and 100 marks
        /// a user-defined filter.
        /// </summary>
        public static Dictionary<int, string> FOURQT_LPF = new Dictionary<int, string>
            {
                { 0, "OFF" },
                { 4, "200 Hz" },
                { 8, "1 kHz" },
                { 12, "2 kHz" },
                { 100, "User Filter" },
            };

        public static Dictionary<int, string> FOURQT_HPF = new Dictionary<int, string>
            {
                { 0, "OFF" },
                { 1, "0.02 Hz" },
                { 4, "1 Hz" },
                { 8, "5 Hz" },
                { 12, "10 Hz" },
                { 16, "50 Hz" },
                { 100, "User Filter" },
            };

        /// <summary>
        /// Shared by Drameza and DA40 trigger types. GetTriggerChannel only gives a channel for
        /// keys 10 and 60, and GetTriggerLevel only formats a level for those keys. Keys 30 and 40
        /// both read "External".
        /// </summary>
        public static Dictionary<int, string> DA20_DA40_TRIGGER_TYPE = new Dictionary<int, string>
            {
                { 0, "Free" },
                { 10, "Wave Level" },
                { 20, "Time" },
                { 30, "External" },
                { 40, "External" },
                { 50, "External Gate" },
                { 60, "Level" },
                { 61, "Interval" },
                { 62, "Manual" },
                { 70, "Total" },
            };

        /// <summary>
        /// CSet TriggerSource codes, which are 0 or single bits. GetTriggerChannel reacts to 1, 2
        /// and 16. GetTriggerLevel also handles 64, appending " rpm".
        /// </summary>
        public static Dictionary<int, string> FOURQT_TRIGGER_TYPE = new Dictionary<int, string>
            {
                { 0, "Free" },
                { 1, "Level" },
                { 2, "(Reserved)Level Gate" },
                { 4, "External" },
                { 8, "External Gate" },
                { 16, "Wave Level" },
                { 64, "Tacho" },
                { 512, "Time" },
            };

        /// <summary>
        /// Shared mode labels. CSet modes are converted with mode*10+10 before lookup, while
        /// Drameza and DA40 store the key directly. Key 10 (Free) suppresses trigger type, channel
        /// and level. Key 30 (Repeat) is the only mode in which GetTriggerCount returns a value.
        /// </summary>
        public static Dictionary<int, string> TRIGGER_MODE = new Dictionary<int, string>
            {
                { 0, "Unused(Reserve)" },
                { 10, "Free" },
                { 20, "Single" },
                { 30, "Repeat" },
            };

        /// <summary>
        /// Enum.GetName turns the stored coupling number into a member name by position, so the
        /// order of members is the stored encoding: 0 gives AC and 1 gives DC. A value with no
        /// member gives null.
        /// </summary>
        public enum InputType4QT
        {
            AC,
            DC
        }

        /// <summary>
        /// Indexed by the value in DramezaChunk.InputType[ch]. For example, 3 gives "CCLD" and 0
        /// gives "OFF". Reordering members changes what existing files report.
        /// </summary>
        public enum InputTypeDA20
        {
            OFF,
            AC,
            DC,
            CCLD,
            CCLD_HIDDEN,
            CHARGE
        }

        /// <summary>
        /// Position matches the stored DA40 InputType. Value 0 (OFF) is also what GetChunkCh treats
        /// as a disabled DA40 channel.
        /// </summary>
        public enum InputTypeDA40
        {
            OFF,
            CCLD,
            AC,
            DC
        }

        /// <summary>
        /// Returns null unless a CSet, Drameza or DA40 chunk is present. A file with only DSET or
        /// Fix chunks therefore gets null here, even though GetChunkCh would return the number
        /// unchanged.
        /// </summary>
        public static int? GetChunkChNo(this WavFileReader r, int orgCh)
        {
            // The mapping is computed first, and Where then empties the Maybe when no
            // channel-bearing chunk exists. Return((int?)null) supplies the result for that empty
            // case.
            var ch = r.GetChunkCh(orgCh)
                .ToMaybe()
                .Where<int>(c => r.CSetChunk != null || r.DramezaChunk != null || r.DA40Chunk != null)
                .Select<int, int?>(c => c);

            return ch.Return((int?)null);
        }

        /// <summary>
        /// Maps a logical channel number to its index in the chunk's channel array. Chunks are
        /// tried in a fixed order, CSet, then Drameza, then DA40. With none of them, the number is
        /// returned as is.
        /// </summary>
        public static int GetChunkCh(this WavFileReader r, int ch)
        {
            if (r.CSetChunk != null)
            {
                // Pairs each entry with its position and keeps the enabled ones (ChxEnabled > 0),
                // then takes the ch-th kept entry. Example: flags [0, 1, 1] map ch 0 to index 1
                // and ch 1 to index 2.
                var dataWithIndex = r.CSetChunk.ChData.Select((t, i) => new { t, index = i })
                                                      .Where(a => a.t.ChxEnabled > 0)
                                                      .ToArray();
                // When ch is at or past the count of enabled entries, it is returned unchanged.
                // Example: with flags [0, 1, 1], ch 2 returns 2. Callers then index the chunk's
                // arrays with that raw number.
                if (dataWithIndex.Length > ch)
                {
                    return dataWithIndex[ch].index;
                }
                else
                {
                    return ch;
                }
            }
            else if (r.DramezaChunk != null)
            {
                // Drameza enable flags are booleans, so each true entry counts as one enabled
                // channel.
                var dataWithIndex = r.DramezaChunk.EnableChannel.Select((t, i) => new { t, index = i })
                                                         .Where(a => a.t)
                                                         .ToArray();
                if (dataWithIndex.Length > ch)
                {
                    return dataWithIndex[ch].index;
                }
                else
                {
                    return ch;
                }
            }
            else if (r.DA40Chunk != null)
            {
                // A DA40 channel counts as enabled when its InputType is nonzero.
                var dataWithIndex = r.DA40Chunk.ChInfo.Select((t, i) => new { t, index = i })
                                                      .Where(a => a.t.InputType != 0)
                                                      .ToArray();
                if (dataWithIndex.Length > ch)
                {
                    return dataWithIndex[ch].index;
                }
                else
                {
                    return ch;
                }
            }
            return ch;
        }

        /// <summary>
        /// Returns the factor that scales a raw sample value. DSET wins over every other chunk and
        /// applies to all channels alike. A tacho CSet file gives 1.0 so raw values pass through,
        /// and a file with none of these chunks also gives 1.0.
        /// </summary>
        public static double GetValuePerBit(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);

            if (r.DSET != null)
            {
                return r.DSET.ValuePerBit;
            }
            else if (r.CSetChunk != null)
            {
                // IsTacho needs CSet to be present, so this is the only branch where the check can
                // be true.
                if (r.IsTacho())
                {
                    return 1.0;
                }
                return r.CSetChunk.ChData[ch].ChxValueperBit;
            }
            else if (r.DramezaChunk != null)
            {
                // The Drameza chunk holds at most four channels as separate fields. Any other mapped
                // index throws.
                switch (ch)
                {
                    case 0:
                        return r.DramezaChunk.Ch1ValuePerBit;
                    case 1:
                        return r.DramezaChunk.Ch2ValuePerBit;
                    case 2:
                        return r.DramezaChunk.Ch3ValuePerBit;
                    case 3:
                        return r.DramezaChunk.Ch4ValuePerBit;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (r.DA40Chunk != null)
            {
                // No guard here: a mapped index past ChInfo throws, and the exception reaches the
                // caller.
                return r.DA40Chunk.ChInfo[ch].ValuePerBit;
            }
            return 1.0;
        }

        /// <summary>
        /// Only DSET and CSet carry an offset, so Drameza, DA40 and chunk-less files give 0.0.
        /// Tacho CSet files give 0.0 to match the 1.0 factor from GetValuePerBit.
        /// </summary>
        public static double GetValuePerBitOffset(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);

            if (r.DSET != null)
            {
                return r.DSET.OffsetValue;
            }
            else if (r.CSetChunk != null)
            {
                if (r.IsTacho())
                {
                    return 0.0;
                }
                return r.CSetChunk.ChData[ch].ChxValuePerBitOffset;
            }
            return 0.0;
        }

        /// <summary>
        /// Follows the same chunk priority and tacho rule as GetValuePerBit, including the
        /// four-field Drameza switch that throws for indexes above 3.
        /// </summary>
        public static double GetValuePerVolt(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);

            if (r.DSET != null)
            {
                return r.DSET.ValuePerVolt;
            }
            else if (r.CSetChunk != null)
            {
                if (r.IsTacho())
                {
                    return 1.0;
                }
                return r.CSetChunk.ChData[ch].ChxValuePerVolt;
            }
            else if (r.DramezaChunk != null)
            {
                switch (ch)
                {
                    case 0:
                        return r.DramezaChunk.Ch1ValuePerVolt;
                    case 1:
                        return r.DramezaChunk.Ch2ValuePerVolt;
                    case 2:
                        return r.DramezaChunk.Ch3ValuePerVolt;
                    case 3:
                        return r.DramezaChunk.Ch4ValuePerVolt;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.ChInfo[ch].ValuePerVolt;
            }
            return 1.0;
        }

        /// <summary>
        /// The result is never 0. Any source that yields 0.0 is raised to 1.0 at the end, and DSET
        /// and tacho files always give 1.0.
        /// </summary>
        public static double GetdBRef(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);

            double ret = 0.0;

            if (r.DSET != null)
            {
                ret = 1.0;
            }
            else if (r.CSetChunk != null)
            {
                if (r.IsTacho())
                {
                    return 1.0;
                }
                ret = r.CSetChunk.ChData[ch].ChxZerodBReference;
            }
            else if (r.DramezaChunk != null)
            {
                switch (ch)
                {
                    case 0:
                        ret = r.DramezaChunk.Ch1dBReference;
                        break;
                    case 1:
                        ret = r.DramezaChunk.Ch2dBReference;
                        break;
                    case 2:
                        ret = r.DramezaChunk.Ch3dBReference;
                        break;
                    case 3:
                        ret = r.DramezaChunk.Ch4dBReference;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (r.DA40Chunk != null)
            {
                ret = r.DA40Chunk.ChInfo[ch].DBReference;
            }
            else
            {
                ret = 0.0;
            }

            // Example: a DA40 channel with DBReference 0 returns 1.0, while a stored 2e-5 is
            // returned as is.
            if (ret == 0.0)
            {
                ret = 1.0;
            }

            return ret;
        }
        
        /// <summary>
        /// Blank or null unit text becomes "EU". A unit that reads "dB", ignoring case and
        /// surrounding spaces, is replaced by a physical unit when the dB reference matches a known
        /// value. The unit is read even for tacho CSet files, unlike the scaling getters.
        /// </summary>
        public static string GetUnit(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);

            var ret = "";
            if (r.DSET != null)
            {
                ret = r.DSET.MeasurementUnit;
            }
            else if (r.CSetChunk != null)
            {
                ret = r.CSetChunk.ChData[ch].ChxMeasurementUnit;
            }
            else if (r.DramezaChunk != null)
            {
                switch (ch)
                {
                    case 0:
                        ret = r.DramezaChunk.Ch1Unit;
                        break;
                    case 1:
                        ret = r.DramezaChunk.Ch2Unit;
                        break;
                    case 2:
                        ret = r.DramezaChunk.Ch3Unit;
                        break;
                    case 3:
                        ret = r.DramezaChunk.Ch4Unit;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (r.DA40Chunk != null)
            {
                ret = r.DA40Chunk.ChInfo[ch].Unit;
            }

            if (string.IsNullOrWhiteSpace(ret))
            {
                ret = "EU";
            }
            else if (ret.Trim().Equals("dB", StringComparison.OrdinalIgnoreCase))
            {
                // GetdBRef receives the original channel because it does its own mapping. The
                // comparisons are exact: 2e-5 becomes "Pa" and 1e-5 becomes "m/s^2". Pa is tried
                // first, then meter, and any other reference keeps the original, untrimmed text.
                var d = r.GetdBRef(orgCh);
                var pa = d.ToMaybe().Where(m => m == 2e-5).Select(m => "Pa");
                var meter = d.ToMaybe().Where(m => m == 1e-5).Select(m => "m/s^2");

                ret = pa.Return(meter.Return(ret));
            }
            return ret;
        }

        /// <summary>
        /// GetStartTime returns default(DateTime) when no chunk supplies a time, and that value
        /// counts as absent here. The fallback subtracts TotalTime seconds from the file's last
        /// write time. Example: a last write at 12:00:30 with TotalTime 30 gives 12:00:00.
        /// </summary>
        public static DateTime GetCreateDate(this WavFileReader r)
        {
            var ret = r.GetStartTime().ToMaybe().Where(date => date != new DateTime());
            return ret.Return(r.File.LastWriteTime.AddSeconds(-r.TotalTime));
        }

        /// <summary>
        /// Each getter maps the channel on its own, so the same orgCh is passed to all of them.
        /// OffsetVolt and OffsetValue both come from GetValuePerBitOffset. FmtChunk must be
        /// non-null for the Bit field.
        /// </summary>
        public static Calibration GetCalibration(this WavFileReader r, int ch)
        {
            var tacho = r.IsTacho();
            return new Calibration(tacho){
                ValuePerBit = r.GetValuePerBit(ch),
                ValuePerVolt = r.GetValuePerVolt(ch),
                OffsetVolt = r.GetValuePerBitOffset(ch),
                Unit = r.GetUnit(ch),
                DBRef = r.GetdBRef(ch),
                Bit = r.FmtChunk.BitPerSample,
                OffsetValue = r.GetValuePerBitOffset(ch),

            };
        }

        /// <summary>
        /// Unpacks a 32-bit field layout: bits 0-5 second, 6-11 minute, 12-16 hour, 17-21 day,
        /// 22-25 month, 26-31 years after 2000. That covers years 2000 to 2063. Example: a value
        /// with only 1280 set decodes to minute 20 but month 0 and day 0, so parsing fails and def
        /// is returned.
        /// </summary>
        public static DateTime ToTIMESTAMP(this long v, DateTime def)
        {
            var sec = ((long)v & 0x0000003f);
            var min = ((long)v & 0x000fc0) >> 6;
            var hour = ((long)v & 0x01f000) >> 12;
            var day = ((long)v & 0x3E0000) >> 17;
            var month = ((long)v & 0x3c00000) >> 22;
            var year = ((long)v & 0xfc000000) >> 26;
            year += 2000;

            var sstr = string.Format("{0:d4}/{1:d2}/{2:d2} {3:d2}:{4:d2}:{5:d2}",
                    year, month, day, hour, min, sec);

            DateTime date = def;
            // The fields are rebuilt as text and parsed strictly, so impossible values return def
            // instead of throwing. Examples are month 0 or above 12, hour above 23, minute or
            // second above 59, or a day past the month's end.
            if (!DateTime.TryParseExact(sstr, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out date))
            {
                return def;
            }
            return date;
        }

        /// <summary>
        /// Packs with the same bit positions that ToTIMESTAMP reads, so a value from here decodes
        /// back to the same second. Milliseconds and DateTimeKind are dropped.
        /// </summary>
        public static long TIMESTAMPToLong(this DateTime start)
        {
            long v = 0;
            var year = start.Year - 2000;
            var month = start.Month;
            var day = start.Day;
            var hour = start.Hour;
            var min = start.Minute;
            var sec = start.Second;
            v += year << 26;
            v += month << 22;
            v += day << 17;
            v += hour << 12;
            v += min << 6;
            v += sec;
            return v;
        }

        /// <summary>
        /// Returns exactly buffSize bytes, with zero bytes after the text. Encoding.ASCII replaces
        /// non-ASCII characters with '?', and GetBytes throws ArgumentException when the text needs
        /// more bytes than buffSize.
        /// </summary>
        public static byte[] ToASCIIBytes(this string s, int buffSize)
        {
            var buff = new byte[buffSize];
            System.Text.Encoding.ASCII.GetBytes(s, 0, s.Length, buff, 0);
            return buff;
        }

        /// <summary>
        /// The limit applies to encoded bytes, not characters. A character outside ASCII takes two
        /// to four bytes, so a string shorter than buffSize can still overflow the buffer and
        /// throw.
        /// </summary>
        public static byte[] ToUTF8Bytes(this string s, int buffSize)
        {
            var buff = new byte[buffSize];
            System.Text.Encoding.UTF8.GetBytes(s, 0, s.Length, buff, 0);
            return buff;
        }

        /// <summary>
        /// Priority is CSet, Drameza, DA40, then Fix. DSET is not consulted, so a DSET-only file
        /// gives null.
        /// </summary>
        public static string GetProductType(this WavFileReader r)
        {
            if (r.CSetChunk != null)
            {
                return r.CSetChunk.ProductType;
            }
            if (r.DramezaChunk != null)
            {
                return r.DramezaChunk.ProductType;
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.ProductType;
            }
            if (r.FixChunk != null)
            {
                return r.FixChunk.ProductType;
            }
            return null;
        }

        /// <summary>
        /// Only CSet stores the serial as text. Drameza and DA40 numbers are converted with
        /// ToString, and an SA-78WR Drameza file reports no serial.
        /// </summary>
        public static string GetSerialNr(this WavFileReader r)
        {
            if (r.CSetChunk != null)
            {
                return r.CSetChunk.UnitSerialNumber;
            }
            if (r.DramezaChunk != null)
            {
                if (r.DramezaChunk.ProductType.Equals(PRODUCT_TYPE_SA78WR))
                {
                    return null;
                }
                return r.DramezaChunk.SerialNr.ToString();
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.SerialNr.ToString();
            }
            return null;
        }

        /// <summary>
        /// DA40 reports its Index field as the ID. Drameza files from SA-78WR or VA-12 products
        /// report none.
        /// </summary>
        public static string GetID(this WavFileReader r)
        {
            if (r.CSetChunk != null)
            {
                return r.CSetChunk.UnitID.ToString();
            }
            if (r.DramezaChunk != null)
            {
                if (r.DramezaChunk.ProductType.Equals(PRODUCT_TYPE_SA78WR) || r.DramezaChunk.ProductType.Equals(PRODUCT_TYPE_VA12))
                {
                    return null;
                }
                return r.DramezaChunk.ID.ToString();
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.Index.ToString();
            }
            return null;
        }

        /// <summary>
        /// Each chunk answers from a different field. CSet gives the ChxEnabled value as text, and
        /// DA40 gives the numeric InputType as text.
        /// </summary>
        public static string GetInputCoupling(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);
            if (r.CSetChunk != null)
            {
                return r.CSetChunk.ChData[ch].ChxEnabled.ToString();
            }
            if (r.DramezaChunk != null)
            {
                // The whole coupling word is formatted as eight uppercase hex digits and compared
                // with a fixed marker. When it matches, the Drameza branch returns null.
                var input = r.DramezaChunk.InputCoupling.ToString("X8");
                if (input == "20202020")
                {
                    return null;
                }
                // For Drameza this returns the one-based mapped channel number, not a coupling value.
                if (ch >= 0)
                {
                    return (ch + 1).ToString();
                }
                return "OFF";
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.ChInfo[ch].InputType.ToString();
            }
            return null;
        }

        /// <summary>
        /// CSet StartTime is read as milliseconds after the Unix epoch. Drameza subtracts its
        /// pre-trigger seconds only when the product type starts with "DA-20", and subtracts 0
        /// otherwise. DA40 decodes its packed timestamp and falls back to the file's creation time
        /// when that fails. With no chunk, default(DateTime) is returned.
        /// </summary>
        public static DateTime GetStartTime(this WavFileReader r)
        {
            if (r.CSetChunk != null)
            {
                var d = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                return d.AddMilliseconds(r.CSetChunk.StartTime);
            }
            if (r.DramezaChunk != null)
            {
                var pretime = r.DramezaChunk.PreTrigger.ToMaybe().Where(time => r.DramezaChunk.ProductType.StartsWith("DA-20"));
                var pre = pretime.Return(0u);
                return r.DramezaChunk.StartTime.AddSeconds(-pre);
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.RecStartTime.ToTIMESTAMP(r.File.CreationTime);
            }
            return new DateTime();
        }

        /// <summary>
        /// Builds the full Calibration, so any exception from its getters, such as a Drameza index
        /// above 3, reaches this caller.
        /// </summary>
        public static bool GetCalibrationInfoExist(this WavFileReader r, int ch)
        {
            var cal = r.GetCalibration(ch);
            return !cal.IsEmpty;
        }

        /// <summary>
        /// Any exception is logged and turned into null, including a missing chunk channel or a
        /// product type shorter than five characters. Tacho and LDC CSet files give null. A
        /// positive CCLD flag wins over the coupling value, and a DA-21 with inversion 1 reports
        /// "VP4x" instead of "CCLD".
        /// </summary>
        public static string GetInputType(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);
            try
            {
                if (r.CSetChunk != null)
                {
                    if (r.IsRestrictCtrlChunk())
                    {
                        return null;
                    }
                    if (0 < r.CSetChunk.ChData[ch].ChxCCLD)
                    {
                        if (r.GetProductType().Substring(0, 5).Equals("DA-21") && r.CSetChunk.ChData[ch].ChxInversion == 1)
                        {
                            return "VP4x";
                        }
                        return "CCLD";
                    }
                    return Enum.GetName(typeof(InputType4QT), r.CSetChunk.ChData[ch].ChxCoupling);
                }
                if (r.DramezaChunk != null)
                {
                    // Products with these exact padded type strings carry no input type.
                    if (r.DramezaChunk.ProductType.Equals(PRODUCT_TYPE_VA12) || r.DramezaChunk.ProductType.Equals(PRODUCT_TYPE_SA78WR))
                    {
                        return null;
                    }
                    return Enum.GetName(typeof(InputTypeDA20), r.DramezaChunk.InputType[ch]);
                }
                if (r.DA40Chunk != null)
                {
                    return Enum.GetName(typeof(InputTypeDA40), r.DA40Chunk.ChInfo[ch].InputType);
                }
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);
            }
            return null;
        }

        /// <summary>
        /// For CSet, the stored range's decimal text loses its first two characters when longer
        /// than two, and the rest is the table key. Example: 106 becomes "106", then "6", then "1 V
        /// (0 dB)". A plain 2 gives "0.01 V (-40 dB)". Tacho and LDC files give "----". Drameza
        /// returns its stored text unchanged, and DA40 returns its Range string. Nothing here
        /// catches exceptions.
        /// </summary>
        public static string GetInputRange(this WavFileReader r, int orgCh)
        {
            var ch = GetChunkCh(r, orgCh);
            if (r.CSetChunk != null)
            {
                if (r.IsRestrictCtrlChunk())
                {
                    return "----";
                }
                var resOrg = r.CSetChunk.ChData[ch].ChxInputRange;
                var ret = Convert.ToString(resOrg);

                if (ret.Length > 2)
                {
                    ret = ret.Substring(2);
                }
                var vv = new double[2];
                if (FOURQT_INPUTRANGE.ContainsKey(int.Parse(ret)))
                {
                    vv = FOURQT_INPUTRANGE[int.Parse(ret)];
                }
                else
                {
                    return "----";
                }
                return string.Format("{0} V ({1} dB)", vv[0], vv[1]);
            }
            if (r.DramezaChunk != null)
            {
                var ret = "";
                switch (ch)
                {
                    case 0:
                        ret = r.DramezaChunk.Ch1InputRange;
                        break;
                    case 1:
                        ret = r.DramezaChunk.Ch2InputRange;
                        break;
                    case 2:
                        ret = r.DramezaChunk.Ch3InputRange;
                        break;
                    case 3:
                        ret = r.DramezaChunk.Ch4InputRange;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                return ret;
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.ChInfo[ch].Range;
            }
            return null;
        }

        /// <summary>
        /// Stored cutoff codes become labels through the tables. An unlisted code or an index past
        /// the chunk's arrays is caught, logged and returned as null. Tacho and LDC CSet files also
        /// give null.
        /// </summary>
        public static string GetHPF(this WavFileReader r, int orgCh)
        {
            try
            {
                var ch = GetChunkCh(r, orgCh);
                if (r.CSetChunk != null)
                {
                    if (r.IsRestrictCtrlChunk())
                    {
                        return null;
                    }
                    // The cutoff is cast to int before lookup, so it must equal one of the
                    // FOURQT_HPF keys.
                    return FOURQT_HPF[(int)r.CSetChunk.ChData[ch].ChxHPFCutoffFrequency];
                }
                if (r.DramezaChunk != null)
                {
                    // An index beyond the four Drameza channels leaves 0, which maps to the empty
                    // filter label.
                    var ret = 0u;
                    switch (ch)
                    {
                        case 0:
                            ret = r.DramezaChunk.Ch1HighPassFilter;
                            break;
                        case 1:
                            ret = r.DramezaChunk.Ch2HighPassFilter;
                            break;
                        case 2:
                            ret = r.DramezaChunk.Ch3HighPassFilter;
                            break;
                        case 3:
                            ret = r.DramezaChunk.Ch4HighPassFilter;
                            break;
                    }
                    return DA20_HPF[(int)ret];
                }
                if (r.DA40Chunk != null)
                {
                    return DA40_HPF[(int)r.DA40Chunk.ChInfo[ch].Hpf];
                }
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetHPF with the low-pass tables. A Drameza index above 3 leaves 0, which gives
        /// the empty label.
        /// </summary>
        public static string GetLPF(this WavFileReader r, int orgCh)
        {
            try
            {
                var ch = GetChunkCh(r, orgCh);
                if (r.CSetChunk != null)
                {
                    if (r.IsRestrictCtrlChunk())
                    {
                        return null;
                    }
                    return FOURQT_LPF[(int)r.CSetChunk.ChData[ch].ChxLPFCutoffFrequency];
                }
                if (r.DramezaChunk != null)
                {
                    var ret = 0u;
                    switch (ch)
                    {
                        case 0:
                            ret = r.DramezaChunk.Ch1LowPassFilter;
                            break;
                        case 1:
                            ret = r.DramezaChunk.Ch2LowPassFilter;
                            break;
                        case 2:
                            ret = r.DramezaChunk.Ch3LowPassFilter;
                            break;
                        case 3:
                            ret = r.DramezaChunk.Ch4LowPassFilter;
                            break;
                    }
                    return DA20_LPF[(int)ret];
                }
                if (r.DA40Chunk != null)
                {
                    return DA40_LPF[(int)r.DA40Chunk.ChInfo[ch].Lpf];
                }
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);
            }
            return null;
        }

        /// <summary>
        /// CSet files and files with no recorder chunk give -1. Drameza Pause and DA40 CntPause are
        /// cast to int.
        /// </summary>
        public static int GetPause(this WavFileReader r)
        {
            if (r.CSetChunk != null)
            {
                return -1;
            }
            if (r.DramezaChunk != null)
            {
                return (int)r.DramezaChunk.Pause;
            }
            if (r.DA40Chunk != null)
            {
                return (int)r.DA40Chunk.CntPause;
            }
            return -1;
        }

        /// <summary>
        /// OverRangeCheckerProxy is built with the mapped channel, while GetOverRange still
        /// receives the original orgCh.
        /// </summary>
        public static int GetOverLoad(this WavFileReader r, int orgCh, Parameter p)
        {
            var ch = r.GetChunkCh(orgCh);
            var overRange = new OverRangeCheckerProxy(ch);
            return overRange.GetOverRange(r, orgCh, p);
        }

        /// <summary>
        /// In Free mode the type is shown as "----" whatever is stored. An unlisted code throws
        /// KeyNotFoundException, which is logged and returned as null, and an empty table label
        /// would also come back as null.
        /// </summary>
        public static string GetTriggerType(this WavFileReader r)
        {
            try
            {
                if (r.GetTriggerMode() != null && r.GetTriggerMode().Equals(TRIGGER_MODE[10]))
                {
                    return "----";
                }
                if (r.CSetChunk != null)
                {
                    return string.IsNullOrEmpty(FOURQT_TRIGGER_TYPE[(int)r.CSetChunk.TriggerSource])
                                ? null : FOURQT_TRIGGER_TYPE[(int)r.CSetChunk.TriggerSource];
                }
                if (r.DramezaChunk != null)
                {
                    return string.IsNullOrEmpty(DA20_DA40_TRIGGER_TYPE[(int)r.DramezaChunk.TriggerType])
                                ? null : DA20_DA40_TRIGGER_TYPE[(int)r.DramezaChunk.TriggerType];
                }
                if (r.DA40Chunk != null)
                {
                    return string.IsNullOrEmpty(DA20_DA40_TRIGGER_TYPE[(int)r.DA40Chunk.TrigType])
                                ? null : DA20_DA40_TRIGGER_TYPE[(int)r.DA40Chunk.TrigType];
                }
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);
            }
            return null;
        }

        /// <summary>
        /// CSet stores the mode as 0, 1 or 2, and mode*10+10 turns these into keys 10, 20 and 30
        /// (Free, Single, Repeat). Drameza and DA40 already store keys 0, 10, 20 or 30. Any other
        /// value is logged and gives null.
        /// </summary>
        public static string GetTriggerMode(this WavFileReader r)
        {
            try
            {
                if (r.CSetChunk != null)
                {
                    int key = (int)(r.CSetChunk.TriggerMode * 10 + 10);
                    return string.IsNullOrEmpty(TRIGGER_MODE[key])
                                ? null : TRIGGER_MODE[key];

                }
                if (r.DramezaChunk != null)
                {
                    return string.IsNullOrEmpty(TRIGGER_MODE[(int)r.DramezaChunk.TriggerMode])
                                ? null : TRIGGER_MODE[(int)r.DramezaChunk.TriggerMode];
                }
                if (r.DA40Chunk != null)
                {
                    return string.IsNullOrEmpty(TRIGGER_MODE[(int)r.DA40Chunk.TrigMode])
                                ? null : TRIGGER_MODE[(int)r.DA40Chunk.TrigMode];
                }
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);
            }
            return null;
        }

        /// <summary>
        /// A count is only reported in Repeat mode. CSet gives RepeatSerialNumber as stored, while
        /// DA40 adds one to CntTrig. For example, CntTrig 0 gives "1". Drameza files never report a
        /// count.
        /// </summary>
        public static string GetTriggerCount(this WavFileReader r)
        {
            if (r.CSetChunk != null)
            {
                if (TRIGGER_MODE[30].Equals(r.GetTriggerMode()))
                {
                    return r.CSetChunk.RepeatSerialNumber.ToString();
                }
                return null;
            }
            if (r.DramezaChunk != null)
            {
                return null;
            }
            if (r.DA40Chunk != null)
            {
                if (TRIGGER_MODE[30].Equals(r.GetTriggerMode()))
                {
                    return (r.DA40Chunk.CntTrig + 1).ToString();
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Returns null for Free or unreadable modes. Otherwise a channel is given only for
        /// level-style triggers: Level, Level Gate or Wave Level on CSet, and Wave Level or Level
        /// on Drameza and DA40. Each GetTriggerType call reads the mode again.
        /// </summary>
        public static string GetTriggerChannel(this WavFileReader r)
        {
            if (r.GetTriggerMode() == null || r.GetTriggerMode().Equals(TRIGGER_MODE[10]))
            {
                return null;
            }
            if (r.CSetChunk != null)
            {
                if (FOURQT_TRIGGER_TYPE[1].Equals(r.GetTriggerType())
                    || FOURQT_TRIGGER_TYPE[2].Equals(r.GetTriggerType())
                    || FOURQT_TRIGGER_TYPE[16].Equals(r.GetTriggerType()))
                {
                    return r.CSetChunk.TriggerChannel.ToString();
                }
                return null;
            }
            if (r.DramezaChunk != null)
            {
                if (DA20_DA40_TRIGGER_TYPE[10].Equals(r.GetTriggerType())
                    || DA20_DA40_TRIGGER_TYPE[60].Equals(r.GetTriggerType()))
                {
                    return r.DramezaChunk.TriggerChannel.ToString();
                }
                return null;
            }
            if (r.DA40Chunk != null)
            {
                if (DA20_DA40_TRIGGER_TYPE[10].Equals(r.GetTriggerType())
                    || DA20_DA40_TRIGGER_TYPE[60].Equals(r.GetTriggerType()))
                {
                    return r.DA40Chunk.TrigCh.ToString();
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// The formatting depends on the trigger type. CSet Level gives dB, Wave Level gives a
        /// percent, and Tacho gives rpm. Drameza gives dB or a percent. DA40 only formats Wave
        /// Level, and any other type gives null.
        /// </summary>
        public static string GetTriggerLevel(this WavFileReader r, int orgCh)
        {
            if (r.GetTriggerMode() == null || r.GetTriggerMode().Equals(TRIGGER_MODE[10]))
            {
                return null;
            }
            GetChunkCh(r, orgCh);
            if (r.CSetChunk != null)
            {
                var ret = "";
                var trigType = r.GetTriggerType();
                if (trigType == FOURQT_TRIGGER_TYPE[1] || trigType == FOURQT_TRIGGER_TYPE[2])
                {
                    ret = r.CSetChunk.TriggerLevelLp + " dB";
                }
                else if (trigType == FOURQT_TRIGGER_TYPE[16])
                {
                    var triggerLevel = r.CSetChunk.TriggerLevelwave;
                    var bit = r.FmtChunk.BitPerSample;
                    // The stored level is shifted down by 32 minus the bit depth, divided by a
                    // fixed divisor for 16 or 24-bit data (1 for other depths), and turned into a
                    // percent. Example at 16 bits: 166461440 * 2^-16 = 2540, and 2540 / 25400 *
                    // 100 = 10, which gives "10.0 %".
                    var triggerLevelRate = triggerLevel * Math.Pow(2, -(32 - bit));
                    var hiwa = 1;
                    if (bit == 16) { hiwa = 25400; }
                    else if (bit == 24) { hiwa = 6504000; }
                    var ratio = (triggerLevelRate / hiwa * 100);
                    // Floor keeps one decimal without rounding up. For example, 12.37 shows as
                    // "12.3 %".
                    var rat = (Math.Floor(ratio * 10) / 10);
                    ret = string.Format("{0:F1} %", rat);
                }
                else if (trigType == FOURQT_TRIGGER_TYPE[64])
                {
                    ret = r.CSetChunk.TriggerLevelTacho + " rpm";
                }
                else
                {
                    return null;
                }
                return ret;
            }
            if (r.DramezaChunk != null)
            {
                var ret = r.DramezaChunk.TriggerLevel.ToString();
                if (r.GetTriggerType() == DA20_DA40_TRIGGER_TYPE[60])
                {
                    ret = ret + " dB";
                }
                else if (r.GetTriggerType() == DA20_DA40_TRIGGER_TYPE[10])
                {
                    // Unlike CSet, the stored Drameza value is already a percent and is only
                    // formatted to one decimal.
                    ret = string.Format("{0:F1} %", r.DramezaChunk.TriggerLevel);
                }
                else
                {
                    ret = null;
                }
                return ret;
            }
            if (r.DA40Chunk != null)
            {
                if (r.GetTriggerType() == DA20_DA40_TRIGGER_TYPE[10])
                {
                    // DA40 stores tenths of a percent. For example, 125 gives "12.5 %".
                    return string.Format("{0:F1} %", r.DA40Chunk.TrigLevel / 10.0);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// The CSet branch needs a WSet chunk too. Without one, the Drameza and DA40 checks follow
        /// and then null. The CSet pre-time is negated, so a stored -0.5 gives "0.5 s".
        /// </summary>
        public static string GetPriTime(this WavFileReader r)
        {
            if (r.CSetChunk != null && r.WSetChunk != null)
            {
                if (r.IsRestrictCtrlChunk())
                {
                    return null;
                }
                return -r.WSetChunk.TriggerPreTime + " s";
            }
            if (r.DramezaChunk != null)
            {
                var pretime = r.DramezaChunk.PreTrigger.ToMaybe().Where(time => r.DramezaChunk.ProductType.StartsWith("DA-20"));
                var prestr = pretime.Select(time => string.Format("{0} s", time));
                // A pre-trigger of 0 gives "OFF". A nonzero value gives "<n> s" on DA-20 products
                // and plain "ON" on other products.
                return prestr.ToGuards()
                        .When(_ => r.DramezaChunk.PreTrigger == 0, _ => "OFF")
                        .Return(m => m.Return("ON"));
            }
            if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.PreTime + " s";
            }
            return null;
        }

        /// <summary>
        /// True for tacho or LDC files. CSet-based getters then return null or "----" instead of
        /// reading channel control settings. A null reader gives false.
        /// </summary>
        public static bool IsRestrictCtrlChunk(this WavFileReader r)
        {
            var ret = r.ToMaybe().Where(mr => mr.IsTacho() || mr.IsLDC()).Select(mr => true);
            return ret.IsSomething;
        }

        /// <summary>
        /// All of these must hold: a sampling rate of exactly 10, TSet and CSet chunks present, and
        /// a product type starting with "DA-21" or "SX-A1WR". The product type needs at least five
        /// characters, or seven when it does not start with "DA-21", or Substring throws, and
        /// nothing here catches that.
        /// </summary>
        public static bool IsTacho(this WavFileReader r)
        {
            var ret = false;
            if (r.FmtChunk != null && r.FmtChunk.SamplingRate == 10 && r.TSetChunk != null && r.CSetChunk != null)
            {
                if (r.CSetChunk.ProductType.Substring(0, 5).Equals("DA-21") || r.CSetChunk.ProductType.Substring(0, 7).Equals("SX-A1WR"))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// True only when FmtChunk exists with a sampling rate of 10 and a DSET chunk is present. A
        /// null reader, FmtChunk or DSET gives false instead of throwing.
        /// </summary>
        public static bool IsLDC(this WavFileReader r)
        {
            var ret = r.ToMaybe().SelectMany(mr => mr.FmtChunk.ToMaybe(), (mr, fmt) => new { mr = mr, fmt = fmt })
                                 .Where(a => a.fmt.SamplingRate == 10)
                                 .SelectMany(a => a.mr.DSET.ToMaybe(), (a, dset) => true);
            return ret.IsSomething;
        }

        /// <summary>
        /// A null reader counts as not edited. The flags from the chunks present are combined with
        /// OR, so one marked chunk is enough.
        /// </summary>
        public static bool IsEdited(this WavFileReader r)
        {
            var ret = false;
            if (r == null) { return false; }

            // Each chunk that is present can set the flag. For Drameza files, edited files are marked
            // by file version 70.
            r.DramezaChunk.ToMaybe().On(x => ret |= (x.FileVersion == 70));
            r.CSetChunk.ToMaybe().On(x => ret |= (x.EditFlag != 0));
            r.DA40Chunk.ToMaybe().On(x => ret |= (x.EditFlag != 0));

            return ret;
        }
    }

}
