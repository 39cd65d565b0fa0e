/*
 * Runs the time, cursor and calc data factories in that order on the same parameters and combines
 * their results into a DContext. Cancel sets a flag and passes the cancel to all three factories.
 * Make clears the flag first and checks it after each step, returning null once it is set.
 */
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.ContextMaker.Main.Interface;

namespace VenusCore.Gears.ContextMaker.Main
{
	public class ContextFactory<TTimeContext, TCursorContext, TCalcContext>
			: IContextFactory<TTimeContext, TCursorContext, TCalcContext>, IProgress
	{
		private DataFactory<TTimeContext> timeDataFactory;
		private DataFactory<TCursorContext> cursorDataFactory;
		private DataFactory<TCalcContext> calcDataFactory;
		private bool isCancel;

		public ContextFactory(DataFactory<TTimeContext> timeDataFactory,
				DataFactory<TCursorContext> cursorDataFactory, DataFactory<TCalcContext> calcDataFactory)
		{
			this.timeDataFactory = timeDataFactory;
			this.cursorDataFactory = cursorDataFactory;
			this.calcDataFactory = calcDataFactory;
		}


		public void Cancel()
		{
			isCancel = true;

			timeDataFactory.Cancel();
			cursorDataFactory.Cancel();
			calcDataFactory.Cancel();
		}


		public IContext<TTimeContext, TCursorContext, TCalcContext> Make(ICalcParameter prm)
		{
			// Because the flag is cleared here, a Cancel made before Make has no effect on it.
			isCancel = false;

			var t = timeDataFactory.Make(prm);
			if(isCancel) return null;

			var c = cursorDataFactory.Make(prm);
			if(isCancel) return null;

			var sc = calcDataFactory.Make(prm);
			if(isCancel) return null;

			return new DContext<TTimeContext, TCursorContext, TCalcContext>(t, c, sc);
		}


		/// <summary>
		/// Always reports 0.1, whatever the factories have done.
		/// </summary>
		public double Progress { get { return 0.1; } }
	}
}
