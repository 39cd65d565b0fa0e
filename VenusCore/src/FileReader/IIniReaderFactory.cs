/*
 * Creates an IIniReader for the ini file at the given path.
 */
namespace VenusCore.Gears.FileReader
{
    public interface IIniReaderFactory
    {
        IIniReader Make(string iniFilePath);
    }
}
