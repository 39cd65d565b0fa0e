/*
 * Base class for factories that build a TData result from calculation parameters while tracking
 * cancellation and a combined progress value. Subclasses override Make and MakeDataOnly, which
 * return the default value here. They also override SetProgressRatio, which the constructor calls
 * to weight three phases: analysis, calculation and image making. Progress for each phase is
 * pushed in through the three setters and read back through Progress as a weighted sum. Cancel
 * sets a flag and forwards to any cached data objects that exist.
 */
using System;
using VenusCore.Gears.ContextMaker.Main.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.ContextMaker.Main
{
	public class DataFactory<TData> : IProgress {
		protected CalcData cacheData;
		protected CalcData cacheSubData;
		protected bool isCancel;

		protected double analyzeProgress = 0;
		protected double calcProgress = 0;
		protected double makeImageProgress = 0;

		public double analyzeProgressRatio = 0;
		public double calcProgressRatio = 0;
		public double makeImageProgressRatio = 0;

		private ICalcParameter CalcParameterBackup;

		public DataFactory() {
			SetProgressRatio();
		}

		protected void BackupCalcParameter(ICalcParameter prm) {
			CalcParameterBackup = prm;
		}

		/// <summary>
		/// The flag is for subclasses to check in their loops; cached data objects created so far
		/// are told to cancel as well.
		/// </summary>
		public void Cancel() {
			isCancel = true;
			if ( cacheData != null ) {
				cacheData.Cancel();
			}
			if ( cacheSubData != null ) {
				cacheSubData.Cancel();
			}
		}

		public virtual TData Make(ICalcParameter prm) {
			return default(TData);
		}
		public virtual TData MakeDataOnly(ICalcParameter prm, TData context) {
			return default(TData);
		}
        public double Progress
        {
            get
            {
				// Each phase's weight is its ratio divided by the sum of the ratios. For example,
				// ratios 2, 1 and 1 with progress 0.5, 1 and 0 give 0.25 + 0.25 + 0 = 0.5. If all
				// three ratios are zero, the divisions produce NaN.
				double total = analyzeProgressRatio + calcProgressRatio + makeImageProgressRatio;
				double analyzeRatio = analyzeProgressRatio / total;
				double calcRatio = calcProgressRatio / total;
				double imageRatio = makeImageProgressRatio / total;

				double analyzeProgress = this.analyzeProgress * analyzeRatio;
				double calcProgress = this.calcProgress * calcRatio;
				double makeImageProgress = this.makeImageProgress * imageRatio;
				double progress = analyzeProgress + calcProgress + makeImageProgress;
                return progress;
            }
        }

        /// <summary>
        /// The default leaves every ratio at zero, so subclasses must set at least one. It runs
        /// from the base constructor.
        /// </summary>
        protected virtual void SetProgressRatio() { 
			
		}

        /// <summary>
		/// 計算プログレスをセットする
		/// </summary>
        /// <param name="p">計算の進捗</param>

        public void SetCalcProgress(double p)
        {
            // The value is stored as given, with no clamping or range check.
            this.calcProgress = p;
        }
        /// <summary>
        /// 解析プログレスをセットする
        /// </summary>
        public void SetAnalyzeProgress(double p)
        {
            this.analyzeProgress = p;
        }

        /// <summary>
        /// グラフ作成プログレスをセットする
        /// </summary>
        public void SetMakeImageProgress(double p)
        {
            this.makeImageProgress = p;
        }
	}
}
