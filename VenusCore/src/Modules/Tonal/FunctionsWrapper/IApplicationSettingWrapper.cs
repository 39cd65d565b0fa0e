/*
 * Exposes a date formatter, a dot flag, and the regression range and tone seek criterion as
 * doubles.
 */
using System;

namespace VenusCore.Gears.Modules.Tonal.FunctionsWrapper
{
    /// <summary>
    /// 必要な機能のみExport
    /// </summary>
    public interface IApplicationSettingWrapper
    {
        string DateTimeFormat(DateTime dateTime);

        Boolean IsDot { get; }
        Double RegressionRange { get; }
        Double ToneSeekCriterion { get; }
    }
}
