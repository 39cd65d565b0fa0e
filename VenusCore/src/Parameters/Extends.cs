/*
 * Provides display helpers for doubles in exponent notation and for dates chosen by a numeric
 * display setting. It also provides culture-tolerant parsing of doubles and longs. The throwing
 * parsers try French number formatting first and fall back to the culture from ApplicationConfig,
 * while the Try variants use the current culture.
 */
using System;
using System.Windows;
using VenusCore.Gears.FileReader;
using System.Runtime.Serialization.Formatters.Binary;
using MarkerDB;
using System.Globalization;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// データ表示画面を操作するための機能を提供する
    /// </summary>
    public static class Extends
    {

        /// <summary>
        /// Returns only the order of magnitude: log10 is rounded to one decimal, then printed with
        /// no decimals. For example, 2000 gives log10 3.301, then 3.3, then "10E+3"; 0.005 gives
        /// −2.301, then −2.3, then "10E-2".
        /// </summary>
        public static string ToExponent(this double v)
        {
            // Zero is returned as plain "0", since its logarithm is undefined.
            if (v == 0)
            {
                return v.ToString();
            }
            var x = Math.Log10(v);
            x = Math.Round(x,1,MidpointRounding.AwayFromZero);
            return string.Format("10E{0}", x.ToString("+0;-0;0"));

           
        }

        /// <summary>
        /// 数値を指数表記で返す
        /// </summary> 
        /// <param name="data">対象データ</param>
        /// <param name="type">データ指数表記切り替えタイプ</param>
        /// <returns>指数表記された数値</returns>
        public static string ConvertExponentialForm(this double data, CONVERT_TYPE type)
        {
            // Exponents are moved to multiples of step (3, or 1 for TYPE_SIMPLE2 as chosen by
            // GetStep), and the mantissa is scaled to compensate.
            int step = GetStep( type);
          
            var ret = "";

            // "E9" gives a normalized mantissa with nine decimals and at least a three-digit
            // signed exponent; for example, 12345 becomes "1.234500000E+004". Strings without an
            // 'E', such as NaN, are returned unchanged.
            var ds = data.ToString("E9");

            int index = ds.IndexOf('E');
            if (index < 0){
                ret = ds;
            }else{
              
                // The sign is taken separately and the exponent is parsed as a magnitude, so the
                // adjustment below handles positive and negative exponents differently.
                double mantissa = double.Parse(ds.Substring(0, index));
                string sign = ds.Substring(index + 1, 1);
                int exponent = int.Parse(ds.Substring(index + 2));

                int step2;
                // Positive example: 12345 has exponent 4, and 4 % 3 = 1, so the mantissa becomes
                // 1.2345 × 10 = 12.345 with exponent 3. Negative example: 0.000123 is 1.23E-004; 4
                // % 3 = 1, so the mantissa becomes 1.23 × 10^(3−1) = 123 and the exponent becomes
                // (4/3+1)×3 = 6, giving 123E-6.
                if (exponent % step != 0)
                {
                    step2 = exponent % step;
                    if (sign == "+")
                    {
                        mantissa *= Math.Pow(10, step2);
                        exponent -= step2;
                    }
                    else if (sign == "-")
                    {
                        mantissa *= Math.Pow(10, step -step2);
                        exponent= (exponent / step+1)*step;
                    }
                }
                // For 12345 the output is "12.3...E+3" for TYPE_SIMPLE, "12.345000E+3" for
                // TYPE_DETAIL and "1.2 * 10E+4" for TYPE_SIMPLE2 (step 1). Any other type returns
                // an empty string.
                switch (type)
                {
                    case CONVERT_TYPE.TYPE_SIMPLE:
                        ret = mantissa.ToString("0.0") + "...E" + sign + exponent.ToString("0");
                        break;

                    case CONVERT_TYPE.TYPE_DETAIL:
                        ret = mantissa.ToString("0.000000") + "E" + sign + exponent.ToString("0");
                        break;
                    case CONVERT_TYPE.TYPE_SIMPLE2:
                        ret = mantissa.ToString("0.0") + " * 10E" + sign + exponent.ToString("0");
                        break;
                }

            }


            return ret;
        }

        /// <summary>
        /// ステップ数を返す
        /// </summary>
        /// <param name="type">CONVERT_TYPE</param>
        /// <returns>ステップ数</returns>
        private static int GetStep(CONVERT_TYPE type)
        {
            // TYPE_SIMPLE2 maps to a step of 1; every other type falls through to 3.
            return type.ToGuards()
                .When(CONVERT_TYPE.TYPE_SIMPLE2,1)
                .Return(3);
        }

        /// <summary>
        /// 日付に対して日付表示形式（画面表示の右端情報）を変換して返す
        /// </summary> 
        /// <param name="date">日付データ</param>
        /// <param name="dispFormatDate">日付表示形式技術表記</param>
        /// <returns>表示日付フォーマット</returns>
        public static string ConvertDispFormatDate(this DateTime date, int dispFormatDate)
        {
            string formated = "";
            // A setting of 0 gives year/month/day, 1 gives day/month/year and 2 gives
            // month/day/year; any other value returns an empty string. The "/" in these patterns
            // is replaced by the current culture's date separator.
            switch (dispFormatDate)
            {
                //rionの日付表示形式技術表記の0 yyyy年MM月dd日 
                case 0:
                    formated = date.ToString("yyyy/MM/dd");
                    break;
                //rionの日付表示形式技術表記の1 dd/MM/yyyy
                case 1:
                    formated = date.ToString("dd/MM/yyyy");
                    break;
                  //rionの日付表示形式技術表記の2 MM/dd/yyyy
                case 2:
                    formated = date.ToString("MM/dd/yyyy");
                    break;
            }
            return formated;
        }



        public static double ParseDouble(this string target)
        {
            double data = 0;
            var french = new System.Globalization.CultureInfo("fr-FR");
          
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent;

            // French formatting is tried first, with the comma as the decimal separator. So "1,5"
            // gives 1.5, and "1,500" also gives 1.5 rather than 1500, whatever the application
            // culture.
            if (!double.TryParse(target, styles, french, out data))
            {
                // Only the exact text "NaN" maps to double.NaN. Anything else goes to double.Parse
                // with the configured culture, which throws when that parse also fails.
                if (target == "NaN")
                {
                    data = double.NaN;
                }
                else
                {
                    var cultureInfo = ApplicationConfig.Instance.CultureInfo;
                    data = double.Parse(target, cultureInfo);
                }
            }

            return data;
        }
        public static bool TryParseDouble(object target, ref double data)
        {
            // A boxed double is unboxed directly. Anything else is converted with ToString and
            // parsed as text, so a null target throws NullReferenceException.
            if (target is double)
            {
                data = (double)target;
                return true;
            }
            return TryParseDouble(target.ToString(), ref data);
        }
        public static bool TryParseDouble(string target, ref double data)
        {
            bool ret = false;

            var french = new System.Globalization.CultureInfo("fr-FR");

            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent;

            try
            {
                // The text is parsed with the thread's current culture and the styles above. On
                // failure TryParse sets data to 0, so the caller's previous value is overwritten
                // rather than kept.
                ret = double.TryParse(target, styles, CultureInfo.CurrentCulture, out data);
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);

                var cultureInfo = ApplicationConfig.Instance.CultureInfo;

                ret = double.TryParse(target, styles, CultureInfo.CurrentCulture, out data);
            }
            
            return ret;
        }



        public static long ParseLong(this string target)
        {
            long data = 0;
            var french = new System.Globalization.CultureInfo("fr-FR");
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent;

            // Follows the same French-first order as ParseDouble, without the NaN case. long.Parse
            // with the configured culture throws when the text is still not a valid long.
            if (!long.TryParse(target, styles, french, out data))
            {
                var cultureInfo = ApplicationConfig.Instance.CultureInfo;
                data = long.Parse(target, cultureInfo);
            }

            return data;
        }

        public static bool TryParseLong(string target, ref long data)
        {
            bool ret = false;
            var french = new System.Globalization.CultureInfo("fr-FR");
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent;



            try
            {
                // Uses the current culture, as TryParseDouble does; on failure data becomes 0.
                ret = long.TryParse(target, styles, CultureInfo.CurrentCulture, out data);
            }
            catch (Exception e)
            {
                Extensions.TraceLog(0, e);

                var cultureInfo = ApplicationConfig.Instance.CultureInfo;

                ret = long.TryParse(target, styles, CultureInfo.CurrentCulture, out data);
            }

           


            return ret;
        }


    }
}
