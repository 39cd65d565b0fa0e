/*
 * Hands out a new LightIniReader for the given INI path on every call.
 */
namespace VenusCore.Gears.FileReader
{
    public class IniReaderFactory
        : IIniReaderFactory
    {
        public IIniReader Make(string iniFilePath)
        {
            return new LightIniReader(iniFilePath);
        }
    }
}
