/*
 * Rewrites a clone of a CSET chunk for a save that keeps chosen channels. It sets the edit flag
 * and the enabled-channel count, puts the i-th requested channel's source data in slot i, and
 * fills the remaining slots from default chunk data chosen by product type.
 */
namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
	using System;
	using System.Linq;
	using VenusCore.Gears.Contexts;
	using VenusCore.Gears.FileReader;
	using VenusCore.Gears.SaveProcess.DefaultChunkParameter;

	/// <summary>
	/// CSETチャンクに対しての処理を記述します
	/// </summary>
	public class CSETChunkProcessor : IChunkProcessor
	{
		public bool IsCanProcess(Chunk chunk)
		{
			return chunk is CSETChunk;
		}

		public Chunk Processing(Chunk chunk, ChannelContext[] channels)
		{
			var c = (CSETChunk)chunk.Clone();
			{
				c.EditFlag = 0x46;

				c.TotalEnabledChannels = (short)channels.Length;

				// 一つのファイルに含まれるch と 書き出したい種類のchに対してどのチャンネル目のチャンネルに当たるか
				var ciToCh = c.ChData
					.Select((x,index) => new { isEnable = x.ChxEnabled > 0, index })
					.Where(x => x.isEnable)
					.Select((x, i) => new { wCh = x.index, cCh = i })
					.ToDictionary(x => x.wCh, x => x.cCh);
					
				var chDatas = new CSETData[c.ChData.Length];
				for (int i = 0; i < channels.Length; i++)
				{
					// Ch is mapped to its position among enabled slots; with slots 0, 2 and 5
					// enabled, Ch 5 maps to 2 and reads ChData[2]. A Ch that is not enabled throws
					// KeyNotFoundException.
					var sourceIndex = ciToCh[channels[i].Parameter.Ch];

					chDatas[i] = c.ChData[sourceIndex];
				}

				for (int i = channels.Length; i < c.ChData.Length; i++ )
				{
					// Slots after the requested channels take SXA1 defaults when ProductType
					// matches SXA1's ignoring surrounding whitespace, and DA21 defaults otherwise.
					chDatas[i] = string.Compare(c.ProductType.Trim(), SXA1DefaultChunks.CSETChunk.ProductType.Trim()) == 0 ? SXA1DefaultChunks.CSETChunk.ChData[i] : DA21DefaultChunks.CSETChunk.ChData[i];
				}

				c.ChData = chDatas;
			}

			return c;
		}
	}
}
