/*
 * Maps an integer sampling rate to a frequency ratio, defaulting to 2.56.
 */
using System.Linq;

namespace VenusCore.Gears.Parameters
{
    public static class FrequencyRatio
    {
        /// <param name="samplingrate">nn.nn形式でサンプリング周波数を入力（単位：Hz）</param>
        /// <returns>周波数比nn.nn形式で出力</returns>
		public static double GetRatio(this int samplingrate)
		{
			// Candidates are tried in order, and the first one where rate×100 divides evenly by
			// ratio×100 wins: 48000 and 76800 both give 2.40.
			double ratio = new[] { 2.40, 2.56, 2.50 }
				.Select(r => new {
                    r, 
                    std = (samplingrate * 100) % (r * 100)})
				.Where(a => a.std == 0.0)
				.Select(a => a.r)
				.FirstOrNothing()
				.Return(2.56);

			return ratio;
		}
    }
}
