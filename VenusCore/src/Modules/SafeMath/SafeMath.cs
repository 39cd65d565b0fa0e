/*
 * Adds, subtracts and multiplies doubles through decimal text and BigInteger, so the digits each
 * operand prints are combined exactly. Each operand becomes an integer plus a count of fractional
 * digits, and both are raised to the larger count. The integer operation then runs, and the
 * decimal separator is put back into the result text before it is parsed to double. Infinite
 * operands skip all of this, and only the sign of the result is worked out.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Threading;

namespace VenusCore.Gears.Modules.SafeMath
{
    public static class SafeMath
    {
        public static double SafeMultiply(double x, double y)
        {
            // Both scaled operands carry scale fractional digits, so the product carries twice as
            // many. For example, 1.5 × 0.25 becomes 150 × 25 = 3750 with 4 digits restored, which
            // parses as 0.375.
            return SafeMathMethod(x, y, (a, b) => a * b, scale => scale * 2);
        }
        
        public static double SafeAdd(double x, double y)
        {
            return SafeMathMethod(x, y, (a, b) => a + b, scale => scale);
        }

        public static double SafeMinus(this double x, double y)
        {
            return SafeMathMethod(x, y, (a, b) => a - b, scale => scale);
        }

        public static double SafeMathMethod(double x, double y, Func<BigInteger, BigInteger, BigInteger> math, Func<int, int> getRestoreScale)
        {
            // If the operation leaves no sign, for example when two infinities cancel out, the
            // result is positive infinity.
            if (double.IsInfinity(x) || double.IsInfinity(y))
                return math(InfinitySign(x), InfinitySign(y)).Sign < 0 ? double.NegativeInfinity : double.PositiveInfinity;
            
            var z = ToBigIntWithScale(x);
            var w = ToBigIntWithScale(y);

            // For SafeAdd(1.25, 0.5) the operands are (125, 2) and (5, 1), so scale is 2. The 5 is
            // upscaled to 50, the sum is 175, and inserting the separator two digits from the end
            // gives 1.75.
            int scale = z.Item2 > w.Item2 ? z.Item2 : w.Item2;

            var zT = UpScale(z, scale);
            var wT = UpScale(w, scale);

            var result = math(zT.Item1, wT.Item1);
            
            var trunc = getRestoreScale(scale);

            var resultStr = ToZeroString(result, trunc);

            var i = Thread.CurrentThread.CurrentCulture.NumberFormat;
            resultStr = resultStr.Insert(resultStr.Length - trunc, i.NumberDecimalSeparator);

            return Double.Parse(resultStr);
        }

        private static BigInteger InfinitySign(double v)
        {
            var sign = v > 0 ? 1 : v < 0 ? -1 : 0;
            // Finite values count as -1, 0 or 1 and infinities count as ±2, so an infinity
            // outweighs a finite operand: +∞ plus -3 gives 2 - 1 = 1, a positive result.
            return double.IsInfinity(v) ? sign * 2 : sign;
        }

        private static string ToZeroString(BigInteger result, int scale)
        {
            var ni = Thread.CurrentThread.CurrentCulture.NumberFormat;
            var sign = result < BigInteger.Zero ? ni.NegativeSign : ni.PositiveSign;

            // The sign is stripped so that zero padding goes between the sign and the digits: -5
            // with scale 2 gives -05, and later -.05.
            var resultStr = result.ToString().Replace(ni.NegativeSign, "").Replace(ni.PositiveSign, "");

            if (resultStr.Length < scale)
            {
                return sign + new string(Enumerable.Repeat('0', scale - resultStr.Length).ToArray()) + resultStr;
            }
            else
            {
                return sign + resultStr;
            }
        }

        /// <summary>
        /// アップスケールを行います。ダウンスケールには適応できません。
        /// </summary>
        public static Tuple<BigInteger, int> UpScale(Tuple<BigInteger, int> v, int scale)
        {
            // アップスケールを行わない場合には返却
            if (v.Item2 >= scale)
                return v;

            var increase = scale - v.Item2;
            var resultStr = v.Item1.ToString("R") + new string(Enumerable.Repeat('0', increase).ToArray());
            var result = BigInteger.Parse(resultStr);

            return Tuple.Create(result, scale);
        }
        
        public static Tuple<BigInteger, int> ToBigIntWithScale(double v)
        {
            var digit = 1024;
            var shapeStirng = String.Format("0.{0}", new string(Enumerable.Repeat('#', digit).ToArray())); 
            // The pattern keeps one integer digit and drops trailing fractional zeros, so -1.50
            // prints as -1.5. Splitting on the separator then counts 1 fractional digit, and
            // removing the separator yields the integer -15.
            var result = v.ToString(shapeStirng);

            var numberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            var resultArray = result.Split(new string[] { numberDecimalSeparator }, StringSplitOptions.RemoveEmptyEntries);
            
            var removedStr = result.Replace(numberDecimalSeparator, string.Empty);
            
            var scale = resultArray.Length > 1 ? resultArray[1].Length : 0;
            
            var resultBigInt = BigInteger.Parse(removedStr);

            return Tuple.Create(resultBigInt, scale);
        }
    }
}
