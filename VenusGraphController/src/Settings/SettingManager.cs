/*
 * Keeps two copies of one parameter set: Org, the live settings, and View, a working copy built
 * from Org that the setting screens edit. Each Load method copies one section (analysis, GV
 * analysis, axis or calibration) from Org into View with change notifications muted, and each Save
 * method copies that section back from View into Org. While not muted, property changes on View
 * and its four sections are passed on through matching public events. The two analysis Save
 * methods also move the frequency axis limits in both copies onto FFT bins computed from View's
 * settings, record Org's previous frequency analysis type, copy the section, and only then rebuild
 * Org's combined analysis parameter and axis analysis types from the updated Org.
 */
using System;
using System.Linq;
using System.ComponentModel;

using VenusCommon;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers.Settings
{
    public class SettingManager
    {
        /// <summary>
        /// When true, the five handlers below drop View change notifications instead of forwarding
        /// them; each Load method sets it only while its copy runs and clears it in finally, so an
        /// exception during a copy cannot leave forwarding switched off.
        /// </summary>
        bool isDisablePropertyChanged = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="p">設定データ</param>
        public SettingManager(Parameter p)
        {
            this.Org = p;
            // View is a separate Parameter created from Org's number and then filled from Org, so
            // edits made through View stay out of Org until a Save method copies them back.
            this.View = new Parameter(((Template)p).No);
            this.View.Load(p);

            // The handlers are attached after the Load above, so filling View at construction
            // raises none of this class's events.
            this.View.PropertyChanged += new PropertyChangedEventHandler(View_PropertyChanged);   //イベント変更

            // 以下、New時点では無処理。設定時にMain側でLoadイベント発生させている

            ((Template)this.View).Calibration.PropertyChanged += new PropertyChangedEventHandler(Calibration_PropertyChanged);       //校正情報イベント
            ((Template)this.View).Analysis.PropertyChanged += new PropertyChangedEventHandler(Analysis_PropertyChanged);				//アナライザイベント
            ((Template)this.View).GvAnalysis.PropertyChanged += new PropertyChangedEventHandler(GvAnalysis_PropertyChanged);			//GVアナライザイベント
            ((Template)this.View).Axis.PropertyChanged += new PropertyChangedEventHandler(Axis_PropertyChanged);						//表示イベント
        }

        
        /// <summary>
        /// 表示系プロパティの変更イベント
        /// </summary>
        public event PropertyChangedEventHandler AllViewPropertyChanged;               //Parameterでのイベント

        /// <summary>
        /// Each forwarder passes the original sender and event args through unchanged, so
        /// subscribers can see which section object and property changed; with no subscriber the
        /// change is simply dropped.
        /// </summary>
        private void Axis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if( isDisablePropertyChanged) return;
            if (AxisViewPropertyChanged != null) AxisViewPropertyChanged(sender, e);
        }

        private void Analysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isDisablePropertyChanged) return;
            if (AnalysisViewPropertyChanged != null) AnalysisViewPropertyChanged(sender, e);
        }

        private void GvAnalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isDisablePropertyChanged) return;
            if (GvAnalysisViewPropertyChanged != null) GvAnalysisViewPropertyChanged(sender, e);
        }

        private void Calibration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isDisablePropertyChanged) return;
            if (CalibrationViewPropertyChanged != null) CalibrationViewPropertyChanged(sender, e);
        }

        private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isDisablePropertyChanged) return;
            if (AllViewPropertyChanged != null) AllViewPropertyChanged(sender, e);
        }


        /// <summary>
        /// 校正情報プロパティ変更イベント
        /// </summary>
        public event PropertyChangedEventHandler CalibrationViewPropertyChanged;

        /// <summary>
        /// アナライザイベント
        /// </summary>
        public event PropertyChangedEventHandler AnalysisViewPropertyChanged;

        /// <summary>
        /// GVアナライザイベント
        /// </summary>
        public event PropertyChangedEventHandler GvAnalysisViewPropertyChanged;

        /// <summary>
        /// 表示情報プロパティ変更イベント
        /// </summary>
        public event PropertyChangedEventHandler AxisViewPropertyChanged;


        #region フィールド

        /// <summary>
        /// 設定データ（実際のExperimentNoの元データ）
        /// </summary>
        public Parameter Org { get; private set; }
        /// <summary>
        /// 設定データ表示表（作業用です）
        /// </summary>
        public Parameter View { get; private set; }

        #endregion

        #region アナライザー

        /// <summary>
        /// アナライザー表示値展開
        /// </summary>
        public void LoadAnalysis()
        {
            try
            {
                this.isDisablePropertyChanged = true;
                ((Template)View).Analysis.Load(((Template)Org).Analysis);
            }
            finally
            {
                this.isDisablePropertyChanged = false;
            }
        }

        /// <summary>
        /// GVアナライザー表示値展開
        /// </summary>
        public void LoadGvAnalysis()
        {
            try
            {
                this.isDisablePropertyChanged = true;
                ((Template)View).GvAnalysis.Load(((Template)Org).GvAnalysis);
            }
            finally
            {
                this.isDisablePropertyChanged = false;
            }
        }

        /// <summary>
        /// アナライザー保存処理
        /// </summary>
        public void SaveAnalysis()
        {
            //計算したPOA値を使用して周波数軸の最大・最小を設定
            double[] poaRate = Functions.GetPoaRateFFT(((Template)View).SamplingRate, ((Template)View).Analysis.FrameLength,
                                                       ((Template)View).Analysis.WindowType, ((Template)View).Analysis.OverlapLength);
            // poaRate holds the FFT bin frequencies for View's current analysis settings; each
            // limit that is not NaN is replaced by the entry GetFftPoaIndex picks for it and
            // written to both View and Org, while a NaN limit is left as it is in both.
            int poaIndex;
            if (!Double.IsNaN(((Template)View).Axis.FreqAxisXMax))
            {
                poaIndex = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, ((Template)View).Axis.FreqAxisXMax.ToString());
                ((Template)View).Axis.FreqAxisXMax = poaRate[poaIndex];
                ((Template)Org).Axis.FreqAxisXMax = ((Template)View).Axis.FreqAxisXMax;
            }

            if (!Double.IsNaN(((Template)View).Axis.FreqAxisXMin))
            {
                poaIndex = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, ((Template)View).Axis.FreqAxisXMin.ToString());
                ((Template)View).Axis.FreqAxisXMin = poaRate[poaIndex];
                ((Template)Org).Axis.FreqAxisXMin = ((Template)View).Axis.FreqAxisXMin;
            }

                // If both limits landed on the same bin the range would be empty, so both are
                // widened to the smallest and largest bin in both copies; since NaN never equals
                // NaN, two NaN limits do not take this path.
                if (((Template)View).Axis.FreqAxisXMin == ((Template)View).Axis.FreqAxisXMax)
                {
                    ((Template)View).Axis.FreqAxisXMin = poaRate.Min();
                    ((Template)Org).Axis.FreqAxisXMin = poaRate.Min();

                    ((Template)View).Axis.FreqAxisXMax = poaRate.Max();
                    ((Template)Org).Axis.FreqAxisXMax = poaRate.Max();
                }

            ((Template)Org).Analysis.FreqAnalysisTypeOld = ((Template)Org).Analysis.FreqAnalysisType;
            ((Template)Org).Analysis.SilentLoad(((Template)View).Analysis);  //アナライザー解析値
            ((Template)Org).AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(Org);
            ((Template)Org).Axis.TimeAnalysisType = ((Template)Org).AnalysisOrGvAnalysis.TimeAnalysisType;
            ((Template)Org).Axis.FreqAnalysisType = ((Template)Org).AnalysisOrGvAnalysis.FreqAnalysisType;
        }

        /// <summary>
        /// GVアナライザー保存処理
        /// </summary>
        public void SaveGvAnalysis()
        {
            // Same binning as SaveAnalysis but from the GV analysis frame settings; here a NaN
            // minimum is set to 0 in both copies instead of being left alone, and the maximum is
            // only recomputed when the GV frequency analysis type is FFT.
            double[] poaRate = Functions.GetPoaRateFFT(((Template)View).SamplingRate, ((Template)View).GvAnalysis.FrameLength,
                                                       ((Template)View).GvAnalysis.WindowType, ((Template)View).GvAnalysis.OverlapLength);
            int poaIndex;
            if (!Double.IsNaN(((Template)View).Axis.FreqAxisXMin))
            {
                poaIndex = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, ((Template)View).Axis.FreqAxisXMin.ToString());
                ((Template)View).Axis.FreqAxisXMin = poaRate[poaIndex];
                ((Template)Org).Axis.FreqAxisXMin = ((Template)View).Axis.FreqAxisXMin;
            }
            else
            {
                ((Template)Org).Axis.FreqAxisXMin=((Template)View).Axis.FreqAxisXMin=0;
            }

            //LPF使用時、CPPのときの値
            if (((Template)View).GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                ((Template)View).Axis.FreqFFTRange = FreqFFTRange.All;
                ((Template)Org).Axis.FreqFFTRange = ((Template)View).Axis.FreqFFTRange;

                // With an LPF attenuation set, the maximum becomes the bin chosen for the LPF
                // frequency, unless that bin does not lie above the minimum; with no attenuation
                // it is the last entry of poaRate.
                double frequency = ((Template)View).GvAnalysis.LPF;
                if (((Template)View).GvAnalysis.LPFAttenuation != Attenuation.None)
                {
                    int index = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, frequency.ToString());
                    if (((Template)View).Axis.FreqAxisXMin < poaRate[index])
                    {
                        ((Template)View).Axis.FreqAxisXMax = poaRate[index];
                    }
                    else
                    {
                        // The fallback puts the maximum one bin past the minimum's bin, clamped to
                        // the last index; for example with 5 bins and the minimum at index 4, min
                        // + 1 = 5 is out of range so max = 4, the limits become equal and the
                        // check below widens them to the full bin range.
                        int min = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, ((Template)View).Axis.FreqAxisXMin.ToString());
                        int max = (min + 1 >= poaRate.Count()) ? poaRate.Count() - 1 : min + 1;
                        ((Template)View).Axis.FreqAxisXMax = poaRate[max];
                    }
                }
                else
                {
                    ((Template)View).Axis.FreqAxisXMax = poaRate[poaRate.Length - 1];
                }

                ((Template)Org).Axis.FreqAxisXMax = ((Template)View).Axis.FreqAxisXMax;
            }

                // Same empty-range widening as in SaveAnalysis; it also catches the clamped case
                // above.
                if (((Template)View).Axis.FreqAxisXMin == ((Template)View).Axis.FreqAxisXMax)
                {
                    ((Template)View).Axis.FreqAxisXMin = poaRate.Min();
                    ((Template)Org).Axis.FreqAxisXMin = poaRate.Min();

                    ((Template)View).Axis.FreqAxisXMax = poaRate.Max();
                    ((Template)Org).Axis.FreqAxisXMax = poaRate.Max();
                }


            ((Template)Org).GvAnalysis.FreqAnalysisTypeOld = ((Template)Org).GvAnalysis.FreqAnalysisType;
            ((Template)Org).GvAnalysis.SilentLoad(((Template)View).GvAnalysis);  //GVアナライザー解析値
            ((Template)Org).AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(Org);
            ((Template)Org).Axis.TimeAnalysisType = ((Template)Org).AnalysisOrGvAnalysis.TimeAnalysisType;
            ((Template)Org).Axis.FreqAnalysisType = ((Template)Org).AnalysisOrGvAnalysis.FreqAnalysisType;

        }

        #endregion

        #region 表示方法

        /// <summary>
        /// 表示方法表示値展開
        /// </summary>
        public void LoadAxis()
        {
            // Muting keeps this copy from Org from reaching AxisViewPropertyChanged subscribers as
            // if the axis had been edited on screen.
            try
            {
                this.isDisablePropertyChanged = true;
                ((Template)View).Axis.Load(((Template)Org).Axis);
            }
            finally
            {
                this.isDisablePropertyChanged = false;
            }
            
        }

        /// <summary>
        /// 表示方法保存処理
        /// </summary>
        public void SaveAxis()
        {
            ((Template)Org).Axis.Load(((Template)View).Axis);
        }

        #endregion

        #region 校正情報

        /// <summary>
        /// 校正情報表示値展開
        /// </summary>
        public void LoadCalibration()
        {
            try
            {
                this.isDisablePropertyChanged = true;
                ((Template)View).Calibration.Load(((Template)Org).Calibration);
            }
            finally
            {
                this.isDisablePropertyChanged = false;
            }
            
        }

        /// <summary>
        /// 校正情報保存処理
        /// </summary>
        public void SaveCalibration()
        {
            ((Template)Org).Calibration.Load(((Template)View).Calibration);
        }

        #endregion

    }
}
