/*
 * Generic one-way conversion from TIN to TOUT.
 */
using System;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    public interface IIgnoreValueConverter<TIN,TOUT>
    {
        TOUT Convert(TIN input);
    }
}
