/*
 * Builds the chunk list to save from the first channel's original file chunks. Each chunk goes to
 * the first processor that accepts it, and chunks that no processor accepts are kept unchanged, in
 * their original order.
 */
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Contexts;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
	public class ProcessedChunkFactory : IProcessedChunkFactory
	{
		IEnumerable<IChunkProcessor> processors;
		public ProcessedChunkFactory(IEnumerable<IChunkProcessor> processors)
		{
			this.processors = processors;
		}
		
		public IList<Chunk> Make(ChannelContext[] channels)
		{
			// channels must be non-empty; only channels[0] supplies the chunk list, while every
			// processor receives all channels.
			var chunks = channels[0].Parameter.OrgFileChunks;
			var processeds =
				chunks.Select(c => {
					var ret = c;
					var processor = (from p in processors
					                 where p.IsCanProcess(c)
					                 select p).FirstOrNothing();
					MaybeApplicative.On(processor, p => { ret = p.Processing(c, channels); });
					return ret;
				});
			return processeds.ToList();
		}
	}
}
