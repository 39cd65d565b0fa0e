namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// offA[hψΜ|p«fϋ[^
    /// </summary>
    public class FixChunk
    {
        /// <summary>
        /// μiΌ
        /// </summary>
        public string ProductType { get; set; }
    }
}
