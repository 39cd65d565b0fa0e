/*
 * Keeps the files whose product type, read from each WAV file's header, starts with the prefix
 * passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    public class ProductTypeJoinRule : ICategorizeWeekRule<string>
    {
        private string productType;


        public ProductTypeJoinRule(string productType)
        {
            this.productType = productType;
        }

        public IEnumerable<string> Get(IEnumerable<string> files)
        {
            var result =
                from file in files
                let isDa21 = from productType in GetProductType(file).ToMaybe()
                             where productType.StartsWith(this.productType)
                             select true
                where isDa21.Return(false)
                select file;

            // ToArray reads every header once, now, instead of on each enumeration.
            return result.ToArray();
        }

        private string GetProductType(string file)
        {
            // Disposing the reader right after the header is read means no file stays open.
            using (var reader = new WavFileReader(file))
            {
                reader.ReadHeader();
                return WavFileChunkPicker.GetProductType(reader);
            }
        }
    }
}
