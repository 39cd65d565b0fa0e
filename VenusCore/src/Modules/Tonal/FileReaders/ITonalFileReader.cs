namespace VenusCore.Gears.Modules.Tonal.FileReaders
{
    /// <summary>
    /// 読み込み専用　と書かれていてあるファイルを読み込み、
    /// 適切な形に整え、返却する。
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    public interface ITonalFileReader<TModel>
    {
        /// <summary>
        /// Reads from a directory, not from a single file.
        /// </summary>
        TModel Read(string directory);
    }
}
