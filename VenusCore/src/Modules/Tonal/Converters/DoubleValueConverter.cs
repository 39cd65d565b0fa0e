/*
 * Parses a string into a double using the given format provider. It returns NaN when parsing
 * throws, and also when the value's integer part is one of the ignore values.
 */
using System;
using System.Linq;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    /// <summary>
    /// string→doubleの変換器
    /// </summary>
    public class doubleValueConverter : IIgnoreValueConverter<string, double>
    {
        // 無視する値
        int[] ignoreValues;
        // 数値への変換に使用する IFormatProvider 実装
        IFormatProvider formatProvider;

        /// <summary>
        /// new
        /// </summary>
        /// <param name="formatProvider"></param>
        /// <param name="ignoreValues"></param>
        public doubleValueConverter(IFormatProvider formatProvider, params int[] ignoreValues)
        {
            this.formatProvider = formatProvider;
            this.ignoreValues = ignoreValues;
        }

        /// <summary>
        /// 指定した文字列をDouble値に変換します
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public double Convert(string input)
        {
            double value = double.NaN;

            try
            {
                // Any exception here, such as a null or badly formatted string, is swallowed and
                // leaves value as NaN.
                value = double.Parse(input, formatProvider);
            }
            catch (Exception)
            {
            }
            // The cast truncates toward zero, so with 3 ignored both 3.0 and 3.9 return NaN, and
            // with 0 ignored -0.5 does too.
            if (ignoreValues.Contains((int)value)) return double.NaN;
            else return value;
        }
    }
}
