/*
 * Builds the header for the saved channels in two passes over a clone. First, each of the four
 * channel slots is filled with its own default value. Then each saved channel's values are copied
 * from a source index into the slot matching its position in the channels array. Per-channel
 * fields are gathered into indexed arrays so that any source index can be written to any slot, and
 * the input coupling word is split into four 4-bit fields, one per slot. The order is fixed:
 * defaults first, then the coupling word is cleared, then the saved channels are written.
 */
using System;
using System.Linq;

using VenusCore.Gears.FileReader;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.SaveProcess.DefaultChunkParameter;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    /// <summary>
    /// Rewrites the per-channel header fields of a DramezaChunk so they line up with the channels
    /// being saved, starting from a clone so the input chunk is left untouched.
    /// </summary>
    public class DramezaChunkProcessor : IChunkProcessor
    {
        /// <summary>
        /// Per-channel values in arrays indexed 0 to 3, one entry per header slot; wInputCoupling
        /// holds each slot's 4-bit coupling field.
        /// </summary>
        class UpdateParam
        {
            public double[] ValuePerBit;
            public double[] ValuePerVolt;
            public string[] Unit;
            public string[] InputRange;
            public uint[] LowPassFilter;
            public uint[] HighPassFilter;
            public ushort[] OverloadInfo;
            public string[] Memo;
            public ushort[] CCLD;
            public double[] dBReference;
            public uint[] wInputCoupling;
        }

        /// <summary>
        /// True for any DramezaChunk, including derived types.
        /// </summary>
        public bool IsCanProcess(FileReader.Chunk chunk)
        {
            return
               (chunk is DramezaChunk)
               ;
        }

        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            // Works on a clone, so the caller's chunk is not written here; the cast throws if the
            // clone is not a DramezaChunk.
            var src = (DramezaChunk)chunk.Clone();
            // Default values come from DA20DefaultChunks.DramezaChunk and fill every slot before
            // the saved channels overwrite their own slots.
            var def = DA20DefaultChunks.DramezaChunk;

            var defaultParam = new UpdateParam
            {
                ValuePerBit = new[]
                {
                    def.Ch1ValuePerBit,
                    def.Ch2ValuePerBit,
                    def.Ch3ValuePerBit,
                    def.Ch4ValuePerBit,
                },
                ValuePerVolt = new[]
                {
                    def.Ch1ValuePerVolt,
                    def.Ch2ValuePerVolt,
                    def.Ch3ValuePerVolt,
                    def.Ch4ValuePerVolt
                },
                Unit = new[]
                {
                    def.Ch1Unit,
                    def.Ch2Unit,
                    def.Ch3Unit,
                    def.Ch4Unit,
               },
                InputRange = new[]
                {
                    def.Ch1InputRange,
                    def.Ch2InputRange,
                    def.Ch3InputRange,
                    def.Ch4InputRange,
                },
                LowPassFilter = new[]
                {
                    def.Ch1LowPassFilter,
                    def.Ch2LowPassFilter,
                    def.Ch3LowPassFilter,
                    def.Ch4LowPassFilter,
                },
                HighPassFilter = new[]
                {
                    def.Ch1HighPassFilter,
                    def.Ch2HighPassFilter,
                    def.Ch3HighPassFilter,
                    def.Ch4HighPassFilter,
                },
                OverloadInfo = new[]
                {
                    def.Ch1OverloadInfo,
                    def.Ch2OverloadInfo,
                    def.Ch3OverloadInfo,
                    def.Ch4OverloadInfo,
                },
                Memo = new[]
                {
                    def.Ch1Memo,
                    def.Ch2Memo,
                    def.Ch3Memo,
                    def.Ch4Memo,
                },
                CCLD = new[]
                {
                    def.Ch1CCLD,
                    def.Ch2CCLD,
                    def.Ch3CCLD,
                    def.Ch4CCLD,
                },
                dBReference = new[]
                {
                    def.Ch1dBReference,
                    def.Ch2dBReference,
                    def.Ch3dBReference,
                    def.Ch4dBReference,
                },
                wInputCoupling = new[]
                {
                    (def.InputCoupling >> 0) & 0xf,
                    (def.InputCoupling >> 4) & 0xf,
                    (def.InputCoupling >> 8) & 0xf,
                    (def.InputCoupling >> 12) & 0xf,
                },
            };

            // Gathers the same fields from the cloned source. The coupling word splits into
            // nibbles, so 0x0201 gives [1, 0, 2, 0].
            var param = new UpdateParam
            {
                ValuePerBit = new[]
                {
                    src.Ch1ValuePerBit,
                    src.Ch2ValuePerBit,
                    src.Ch3ValuePerBit,
                    src.Ch4ValuePerBit,
                },
                ValuePerVolt = new[]
                {
                    src.Ch1ValuePerVolt,
                    src.Ch2ValuePerVolt,
                    src.Ch3ValuePerVolt,
                    src.Ch4ValuePerVolt
                },
                Unit = new[]
                {
                    src.Ch1Unit,
                    src.Ch2Unit,
                    src.Ch3Unit,
                    src.Ch4Unit,
               },
                InputRange = new[]
                {
                    src.Ch1InputRange,
                    src.Ch2InputRange,
                    src.Ch3InputRange,
                    src.Ch4InputRange,
                },
                LowPassFilter = new[]
                {
                    src.Ch1LowPassFilter,
                    src.Ch2LowPassFilter,
                    src.Ch3LowPassFilter,
                    src.Ch4LowPassFilter,
                },
                HighPassFilter = new[]
                {
                    src.Ch1HighPassFilter,
                    src.Ch2HighPassFilter,
                    src.Ch3HighPassFilter,
                    src.Ch4HighPassFilter,
                },
                OverloadInfo = new[]
                {
                    src.Ch1OverloadInfo,
                    src.Ch2OverloadInfo,
                    src.Ch3OverloadInfo,
                    src.Ch4OverloadInfo,
                },
                Memo = new[]
                {
                    src.Ch1Memo,
                    src.Ch2Memo,
                    src.Ch3Memo,
                    src.Ch4Memo,
                },
                CCLD = new[]
                {
                    src.Ch1CCLD,
                    src.Ch2CCLD,
                    src.Ch3CCLD,
                    src.Ch4CCLD,
                },
                dBReference = new[]
                {
                    src.Ch1dBReference,
                    src.Ch2dBReference,
                    src.Ch3dBReference,
                    src.Ch4dBReference,
                },
                wInputCoupling = new[]
                {
                    (src.InputCoupling >> 0) & 0xf,
                    (src.InputCoupling >> 4) & 0xf,
                    (src.InputCoupling >> 8) & 0xf,
                    (src.InputCoupling >> 12) & 0xf,
                },
            };

            // The index into this array is the destination slot: entry 0 writes the Ch1 fields and
            // entry 3 writes the Ch4 fields.
            Action<DramezaChunk, UpdateParam, int>[] updateFuncs =
            {
                UpdateChannel1,
                UpdateChannel2,
                UpdateChannel3,
                UpdateChannel4,
            };

            // Takes the GvAnalysis setting from the first channel only; an empty channels array
            // makes First throw InvalidOperationException.
            var analysis = channels.First().Parameter.GvAnalysis;
            if(analysis.IsEnabled)
            {
                // When GvAnalysis is enabled, source memos 0 to 2 become X, Y and Z, each padded
                // with spaces to 32 characters, while memo 3 keeps its source text. Only the
                // source values change; the defaults do not.
                param.Memo[0] = "X" + new string(' ', 31);
                param.Memo[1] = "Y" + new string(' ', 31);
                param.Memo[2] = "Z" + new string(' ', 31);
            }

            for (int ch = 0; ch < updateFuncs.Length; ch++)
            {
                // Default pass: slot ch receives default index ch, so slots not covered by
                // channels keep their defaults.
                updateFuncs[ch](src, defaultParam, ch);
            }

            // Clears the coupling bits OR'd in by the default pass. As a result, only the saved
            // channels' nibbles end up set, and uncovered slots read 0.
            src.InputCoupling = 0;

            // When any source slot has a coupling nibble, saved channels read their values by
            // their rank among the coupled slots rather than by Ch.
            if (param.wInputCoupling.Any(x => x != 0))
            {
                // Maps each source slot with a nonzero nibble to its rank among such slots. For
                // example, nibbles [1, 0, 2, 0] give {0→0, 2→1}, so a saved channel with Ch 2 at
                // position 0 fills slot 1 from index 1 of param.
                var ContainsOfChMap =
                (
                    param.wInputCoupling
                        .Select((x, index) => new { index, isEnable = (x != 0) })
                        .Where(x => x.isEnable)
                        .Select((x, i) => new { wCh = x.index, cCh = i })
                        .ToDictionary(d => d.wCh, d => d.cCh)
                );

                // channels may hold at most four entries, and every Parameter.Ch must be a coupled
                // slot; otherwise the array index or the dictionary lookup throws.
                for (int ch = 0; ch < channels.Length; ch++)
                {
                    int wCh = ContainsOfChMap[channels[ch].Parameter.Ch];
                    updateFuncs[ch](src, param, wCh);
                }
            }
            else
            {
                // When no channel carries a coupling nibble, saved channel ch goes to header slot
                // ch+1 and reads its values from its own source index.
                for (int ch = 0; ch < channels.Length; ch++)
                {
                    updateFuncs[ch](src, param, channels[ch].Parameter.Ch);
                }
            }

            // The returned copy always carries FileVersion 0x46, whatever the input carried.
            src.FileVersion = 0x46;

            return src;
        }

        /// <summary>
        /// Copies entry Ch of every array into slot 1 and ORs its coupling nibble into bits 0 to 3.
        /// Bits already set stay set, so InputCoupling must be cleared before the final pass.
        /// </summary>
        void UpdateChannel1(DramezaChunk chunk, UpdateParam param, int Ch)
        {
            chunk.Ch1ValuePerBit = param.ValuePerBit[Ch];
            chunk.Ch1ValuePerVolt = param.ValuePerVolt[Ch];
            chunk.Ch1Unit = param.Unit[Ch];
            chunk.Ch1InputRange = param.InputRange[Ch];
            chunk.Ch1LowPassFilter = param.LowPassFilter[Ch];
            chunk.Ch1HighPassFilter = param.HighPassFilter[Ch];
            chunk.Ch1OverloadInfo = param.OverloadInfo[Ch];
            chunk.Ch1Memo = param.Memo[Ch];
            chunk.Ch1CCLD = param.CCLD[Ch];
            chunk.Ch1dBReference = param.dBReference[Ch];
            chunk.InputCoupling |= param.wInputCoupling[Ch];
        }

        /// <summary>
        /// Slot 2 counterpart; its coupling nibble lands in bits 4 to 7.
        /// </summary>
        void UpdateChannel2(DramezaChunk chunk, UpdateParam param, int Ch)
        {
            chunk.Ch2ValuePerBit = param.ValuePerBit[Ch];
            chunk.Ch2ValuePerVolt = param.ValuePerVolt[Ch];
            chunk.Ch2Unit = param.Unit[Ch];
            chunk.Ch2InputRange = param.InputRange[Ch];
            chunk.Ch2LowPassFilter = param.LowPassFilter[Ch];
            chunk.Ch2HighPassFilter = param.HighPassFilter[Ch];
            chunk.Ch2OverloadInfo = param.OverloadInfo[Ch];
            chunk.Ch2Memo = param.Memo[Ch];
            chunk.Ch2CCLD = param.CCLD[Ch];
            chunk.Ch2dBReference = param.dBReference[Ch];
            chunk.InputCoupling |= (param.wInputCoupling[Ch] << 4);
        }

        /// <summary>
        /// Slot 3 counterpart; its coupling nibble lands in bits 8 to 11.
        /// </summary>
        void UpdateChannel3(DramezaChunk chunk, UpdateParam param, int Ch)
        {
            chunk.Ch3ValuePerBit = param.ValuePerBit[Ch];
            chunk.Ch3ValuePerVolt = param.ValuePerVolt[Ch];
            chunk.Ch3Unit = param.Unit[Ch];
            chunk.Ch3InputRange = param.InputRange[Ch];
            chunk.Ch3LowPassFilter = param.LowPassFilter[Ch];
            chunk.Ch3HighPassFilter = param.HighPassFilter[Ch];
            chunk.Ch3OverloadInfo = param.OverloadInfo[Ch];
            chunk.Ch3Memo = param.Memo[Ch];
            chunk.Ch3CCLD = param.CCLD[Ch];
            chunk.Ch3dBReference = param.dBReference[Ch];
            chunk.InputCoupling |= (param.wInputCoupling[Ch] << 8);
        }

        /// <summary>
        /// Slot 4 counterpart; its coupling nibble lands in bits 12 to 15.
        /// </summary>
        void UpdateChannel4(DramezaChunk chunk, UpdateParam param, int Ch)
        {
            chunk.Ch4ValuePerBit = param.ValuePerBit[Ch];
            chunk.Ch4ValuePerVolt = param.ValuePerVolt[Ch];
            chunk.Ch4Unit = param.Unit[Ch];
            chunk.Ch4InputRange = param.InputRange[Ch];
            chunk.Ch4LowPassFilter = param.LowPassFilter[Ch];
            chunk.Ch4HighPassFilter = param.HighPassFilter[Ch];
            chunk.Ch4OverloadInfo = param.OverloadInfo[Ch];
            chunk.Ch4Memo = param.Memo[Ch];
            chunk.Ch4CCLD = param.CCLD[Ch];
            chunk.Ch4dBReference = param.dBReference[Ch];
            chunk.InputCoupling |= (param.wInputCoupling[Ch] << 12);
        }
    }
}
