/*
 * Validates text fields one at a time. Each method returns a bool and receives its typed target by
 * ref, so it can write the parsed value straight into the caller's variable.
 */
namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    public interface ICalibrateValueValidater
    {
        bool IsValidatedChannel(string text, ref int channel);
        bool IsValidatedEU(string text, ref string unit);
        bool IsValidatedValuePerBit(string text, ref double valuePerBit);
        bool IsValidatedValuePerVolt(string text, ref double valuePerVolt);
        bool IsValidatedOffset(string text, ref double offset);
        bool IsValidatedDBReference(string text, ref double dBRefference);
    }
}
