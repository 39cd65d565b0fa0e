/*
 * A mode that maps 35 ms time weighting to F, enables analysis but not Gv analysis, and accepts
 * files only when at least one non-Gv file and no Gv files are present.
 */
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.ModeManager
{
	public class AS70Mode : AS70ModeBase
	{
		public AS70Mode()
		{
			FilterTimeWeightingMain =
				new System.Func<TimeWeighting, TimeWeighting>(FilterTimeWeightingMain_handle);
		}


		private TimeWeighting FilterTimeWeightingMain_handle(TimeWeighting arg)
		{
			if(arg == TimeWeighting.Ms35) arg = TimeWeighting.F;
			return arg;
		}


		public override bool EnableAnalysis
		{
			get { return true; }
		}

		public override bool EnableGvAnalysis
		{
			get { return false; }
		}


		public override bool AvailableWAVs(int notGvFileCount, int gvFileCount)
		{
			return notGvFileCount > 0 && gvFileCount == 0;
		}

		public override bool AvailableSettings(int notGvFileCount, int gvFileCount)
		{
			return notGvFileCount > 0 && gvFileCount == 0;
		}
	}
}
