/*
 * Writes a channel's graph data as text into a folder and reports completion through a bool
 * callback; isTLong defaults to false. A separate method builds a file path from an index and an
 * extension.
 */
using System;
using System.Windows.Forms;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.Tonal.FileWriter
{
    public interface ISaveGraphToText
    {
        string GetWriteFilePathWrapper(int index,ChannelContext ctxt, string extension);
        void Save(string folder, ChannelContext ctxt, ApplicationSetting appSetting, string calibrateTxt, Action<bool> NotifyCompleteSave, bool isTLong=false);
    }
}
