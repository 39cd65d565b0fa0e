/*
 * Builds a model from text read through a StreamReader.
 */
using System;
using System.IO;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    public interface ITextConverter<TModel>
    {
        TModel Convert(StreamReader reader);
    }
}
