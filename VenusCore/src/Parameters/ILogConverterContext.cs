/*
 * Declares conversion of values between log scale and linear Hz.
 */
namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// log/Hzの処理系インターフェース
    /// </summary>
    public interface ILogConverterContext
    {
        double ToLinHz(double logValue);
        double ToLogHz(double linValue);
    }
}
