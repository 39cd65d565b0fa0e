using System.Linq;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.DefaultChunkParameter
{
    /// <summary>
    /// DA40ファイルのデフォルトチャンクパラメータ
    /// </summary>
    public class DA40DefaultChunks
    {
        /// <summary>
        /// Channel slots that are not exported: input off, unit scale 1.
        /// </summary>
        private static DA40Chunk da40Chunk = new DA40Chunk(DA40Chunk.CID, 0)
        {
            ChInfo = Enumerable.Range(0, DA40Chunk.DATA_COUNT)
                .Select(_ => new DA40Chunk.T_R_CH_INFO { ValuePerBit = 1, ValuePerVolt = 1, DBReference = 1 })
                .ToArray(),
        };

        public static DA40Chunk DA40Chunk { get { return da40Chunk; } }
    }
}
