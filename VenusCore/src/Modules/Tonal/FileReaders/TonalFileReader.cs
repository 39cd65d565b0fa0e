/*
 * Reads one model from a named file in a given directory. The file is opened, decoded as Shift_JIS
 * and handed to the converter.
 */
using System.IO;
using System.Text;
using VenusCore.Gears.Modules.Tonal.Converters;

namespace VenusCore.Gears.Modules.Tonal.FileReaders
{
    public class TonalFileReader<TModel> : ITonalFileReader<TModel>
    {
        private ITextConverter<TModel> converter;

        private string fileName;

        public TonalFileReader(string fileName,ITextConverter<TModel> converter)
        {
            this.fileName = fileName;
            this.converter = converter;
        }

        public TModel Read(string directory)
        {
            // FileMode.Open requires the file to exist. The reader is closed as soon as Convert
            // returns, so the converter must finish all reading inside Convert.
            using (var reader = new StreamReader(File.Open(Path.Combine(directory, fileName), FileMode.Open), Encoding.GetEncoding("shift_jis")))
            {
                return converter.Convert(reader);
            }
        }
    }


}
