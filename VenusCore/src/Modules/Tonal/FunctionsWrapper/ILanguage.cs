/*
 * Holds localized strings for the tonal view: titles, axis titles, menu items and an error
 * message. It also returns the data-list labels and the header texts.
 */
using System;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.FunctionsWrapper
{
    /// <summary>
    /// Export: tonal.xx.txt
    /// </summary>
    public interface ILanguage
    {
        string Title { get; }
        string GraphTitle { get; }
        string AxisXTitle { get; }
        string AxisYTitle { get; }
        string MenuItemCopyGraph { get; }
        string MenuItemCopyList { get; }
        string ErrorMessage { get; }

        IDataList<String> GetDataListLabels();
        String[] GetDataListHeaderText();
    }
}
