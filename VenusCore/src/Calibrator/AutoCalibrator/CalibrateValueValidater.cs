/*
 * Checks text fields of calibration data and parses them into the ref argument, returning false
 * when the text is rejected. Numeric fields must match a mantissa, E and signed exponent pattern
 * before Extends.TryParseDouble parses them.
 */
using System.Text.RegularExpressions;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
	public class CalibrateValueValidater : ICalibrateValueValidater
	{
		private Regex regex;

		public CalibrateValueValidater()
		{
			// The pattern is not anchored, so IsMatch succeeds if the form appears anywhere in the
			// text; the exponent needs a sign, so "1.0E3" fails and "1.0E+03" matches.
			regex = new Regex(@"(?<mantissa>[+|-]?\d+.\d+)E(?<exponent>[+|-]\d+)");
		}

		public bool IsValidatedChannel(string text, ref int channel)
		{
			var isOk = int.TryParse(text, out channel);
			// TryParse sets channel to 0 when parsing fails, and channel 0 or any negative number
			// is rejected here as well.
			if (channel < 1) isOk = false;

			return isOk;
		}

		public bool IsValidatedEU(string text, ref string unit)
		{
			unit = string.Empty;
			var isOk = true;

			// Text of 9 or more characters is rejected and unit stays empty; text of up to 8
			// characters is accepted as it is.
			if (text.Length >= 9)
			{
				isOk = false;
			}
			else
			{
				unit = text;
			}

			return isOk;
		}

		public bool IsValidatedValuePerBit(string text, ref double valuePerBit)
		{
			return regex.IsMatch(text) && Extends.TryParseDouble(text, ref valuePerBit);
		}

		public bool IsValidatedValuePerVolt(string text, ref double valuePerVolt)
		{
			return regex.IsMatch(text) && Extends.TryParseDouble(text, ref valuePerVolt);
		}

		public bool IsValidatedOffset(string text, ref double offset)
		{
			var isOk = regex.IsMatch(text) && Extends.TryParseDouble(text, ref offset);
			if (isOk)
			{
				// The offset must lie within ±1.7e308 inclusive.
				if (!(-1.7e308 <= offset && offset <= 1.7e308)) isOk = false;
			}

			return isOk;
		}

		public bool IsValidatedDBReference(string text, ref double dBRefference)
		{
			var isOk = regex.IsMatch(text) && Extends.TryParseDouble(text, ref dBRefference);

			if (isOk)
			{
				// The dB reference must be strictly positive and below 1.7e308.
				if (!(0.0 < dBRefference && dBRefference < 1.7e308)) isOk = false;
			}

			return isOk;
		}
	}
}
