/*
 * Chooses axis tick values for a range. It takes the power of ten of the range width as a scale
 * and tries each candidate step times that scale. For each step it lists the multiples that lie in
 * [min, max], keeps the lists with between 1 and maxLineCount values, and returns the longest
 * list. Infinite or NaN bounds, or no list that fits, give an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VenusCore.Gears.Modules.SafeMath;

namespace VenusCore.Gears.Modules.AxisValues
{
    public class GetNumbersInFluentFeeling : IGetNumbers
    {
        public IEnumerable<double> GetNumbers(double min, double max, int maxLineCount)
        {
			if(double.IsInfinity(min) || double.IsInfinity(max) || double.IsNaN(min) || double.IsNaN(max)) {
				return Enumerable.Empty<double>();
			}

            // GetValues yields nothing when min > max, so swapped bounds end with an empty result
            // even though diff is positive.
            double diff = Math.Abs(max - min);
            
            // For example, diff 37 recurses to 3.7 with count 1, giving scale 10, and diff 0.042
            // recurses twice downward, giving scale 0.01.
            double scale = GetScale(diff,0);
            double[] candidateList = { 0.1, 0.2, 0.25, 0.5, 1, 2, 2.5, 5 };
 
            // With min 0, max 37, scale 10 and maxLineCount 10, step 2 gives 19 values and step
            // 2.5 gives 15, so both are dropped; step 5 gives 8 values and wins. OrderByDescending
            // is stable, so on a tie the smaller step listed first is kept.
            return (from min_max_div in (from t in candidateList
                                        select new { t, div = SafeMath.SafeMath.SafeMultiply(t, scale) })
                                         select new { min_max_div,
                                                      values = GetValues(max,min, min_max_div.div)
                                         } into min_max_div_val
                                         select new {
                                             min_max_div_val,
                                             lineCount = min_max_div_val.values.Count()
                                         } into lineInfo
                                         where 0 < lineInfo.lineCount
                                         where lineInfo.lineCount <= maxLineCount
                                         select new
                                         { 
                                             lineCount = lineInfo.lineCount,
                                             values = lineInfo.min_max_div_val.values
                                         })
                                         .OrderByDescending(x => (x.lineCount))
                                         .Select(x => x.values)
                                         .FirstOrNothing()
                                         .Return(() => Enumerable.Empty<double>())
                                         ;
        }

        public IEnumerable<double> GetValues(double max, double min, double div)
        {
                // Starts from the largest multiple of div not above min, so every tick is a
                // multiple of div; for example, min 3 with div 5 starts at 0 and first yields 5.
                double lower = SafeMath.SafeMath.SafeMultiply(Math.Floor(min / div), div);

                double ret = lower;
                double before_val = double.NaN;
                // The second test stops the loop once adding div no longer changes ret; before_val
                // starts as NaN so the first comparison always passes.
                while (ret <= max && ret != before_val)
                {
                    if (min <= ret) yield return ret;

                    before_val = ret;
                    ret = SafeMath.SafeMath.SafeAdd(ret , div);
                }
        }

        public double GetScale(double diff,int count) {

            // Zero is caught first because it never reaches [1, 10) and would recurse endlessly.
            if (diff == 0.0)
            {
                return 1;
            }
            else if (diff >= 10)
            {
                return GetScale(diff / 10.0, count+1);
            }
            else if (diff < 1)
            {
                return GetScale(diff * 10.0, count-1);
            }
            else
            {
                // count is the number of tenfold steps taken, so the result is the power of ten of
                // diff's leading digit.
                return Math.Pow(10, count);
            }
        }
    }

}
