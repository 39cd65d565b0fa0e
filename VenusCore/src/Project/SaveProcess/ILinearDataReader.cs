namespace VenusCore.Gears.Project.SaveProcess
{
    /// <summary>
    /// Reads raw linear data for saving and reports how far the read has progressed.
    /// </summary>
    interface ILinearDataReader
    {
        /// <summary>
        /// Read linear data
        /// </summary>
        /// <returns>linear data</returns>
        byte[] Read();
        /// <summary>
        /// The spelling of the name must stay as it is, because implementers have to match it.
        /// </summary>
        double GetProggress();
    }
}
