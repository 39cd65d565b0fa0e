/*
 * Builds a project header from a file path: the injected factory makes a reader for that path, its
 * "Product Type" value becomes ProductType of a new ProjectHeader, and a plain ProjectHeader is
 * returned when the Maybe chain yields nothing.
 */
using System;
using System.Linq;
using Haskellable.Code;
using Haskellable.Code.Monads.Maybe;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class MakeSXA1WRProjectHeader : IMakeProjectHeader<string>
    {
        /// <summary>
        /// Set once in the constructor; Make uses it to open a reader for every target it is given.
        /// </summary>
        private IIniReaderFactory factory;
        public MakeSXA1WRProjectHeader(IIniReaderFactory factory)
        {
            this.factory = factory;
        }

        public IProjectHeader Make(string target)
        {
            var result = 
                 target.ToMaybe()
                     .Select(
                         filePath => 
                         new
                         {
                             name = filePath,
                             reader = factory.Make(filePath),
                         }
                     )
                     .Select(
                         a => 
                         new 
                         {
                             data = a,
                             productType = a.reader.GetValue("Product Type")
                         }
                     )
                     .Select(
                         a => 
                         new ProjectHeader()
                         {
                             ProductType = a.productType,
                         } as IProjectHeader
                     );
            // The fallback is a new ProjectHeader with no properties assigned here.
            return result.Return(
                () => new ProjectHeader()
                );
        }
    }
}
