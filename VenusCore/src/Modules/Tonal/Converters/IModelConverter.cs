/*
 * Combines two inputs into one TOUT result.
 */
using System;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    public interface IModelConverter<TIN1,TIN2,TOUT>
    {
        TOUT Convert(TIN1 arg1, TIN2 arg2);
    }
}
