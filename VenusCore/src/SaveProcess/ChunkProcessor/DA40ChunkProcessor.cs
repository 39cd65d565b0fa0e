/*
 * Rebuilds a cloned DA40 chunk's 16-entry channel-info table. The first entries follow the order
 * of the given channels, and the remaining slots are filled from the default DA40 chunk.
 */
using System.Linq;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.SaveProcess.DefaultChunkParameter;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
	public class DA40ChunkProcessor : IChunkProcessor
	{
		public bool IsCanProcess(Chunk chunk)
		{
			return chunk is DA40Chunk;
		}
		
		public Chunk Processing(Chunk chunk, ChannelContext[] channels)
		{
			var newChunk = chunk.Clone() as DA40Chunk;
			newChunk.EditFlag = 70;
			// Maps each channel index whose InputType is non-zero to its rank among those enabled
			// channels. For example, InputTypes [1,0,1] give {0:0, 2:1}.
			var inputList = (from x in newChunk.ChInfo
			                 select new { x.InputType }
			                 ).Select((x, index) => new { index, isEnable = x.InputType != 0 })
				.Where(x => x.isEnable)
				.Select((x, index) => new { x.index, i = index })
				.ToDictionary(x => x.index, y => y.i);
			var newChInfo = new DA40Chunk.T_R_CH_INFO[16];
			for (var i = 0; i < channels.Length; i++) {
				// A channel whose Ch is not an enabled input is not in inputList, so the
				// dictionary indexer throws KeyNotFoundException.
				var wCh = inputList[channels[i].Parameter.Ch];
				newChInfo[i] = newChunk.ChInfo[wCh];
			}
			// Assumes at most 16 channels; more would overrun newChInfo.
			for (var i = channels.Length; i < 16; i++) {
				newChInfo[i] = DA40DefaultChunks.DA40Chunk.ChInfo[i];
			}
			newChunk.ChInfo = newChInfo;
			return newChunk;
		}

	}
}
