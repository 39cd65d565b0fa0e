using System;
using System.Linq;
using System.ComponentModel;

using VenusCommon;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// Keeps Org, the real settings, apart from View, a working copy the screens edit; each Save
    /// copies one part from View into Org and each Load resets that part of View from Org.
    /// </summary>
    public class SettingManager
    {
        /// <summary>
        /// Set while Load copies Org into View, so the bulk copy does not surface as user edits
        /// through the public events.
        /// </summary>
        bool isDisablePropertyChanged = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="p">設定データ</param>
        public SettingManager(Parameter p)
        {
            this.Org = p;
            // View is a separate Parameter filled from p, so edits on screen do not touch Org
            // until a Save method runs.
            this.View = new Parameter(p.Template.No);
            this.View.Load(p);

            this.View.PropertyChanged += new PropertyChangedEventHandler(View_PropertyChanged);   //イベント変更

            // 以下、New時点では無処理。設定時にMain側でLoadイベント発生させている

            this.View.Template.Calibration.PropertyChanged += new PropertyChangedEventHandler(Calibration_PropertyChanged);       //校正情報イベント
            this.View.Template.Analysis.PropertyChanged += new PropertyChangedEventHandler(Analysis_PropertyChanged);				//アナライザイベント
            this.View.Template.GvAnalysis.PropertyChanged += new PropertyChangedEventHandler(GvAnalysis_PropertyChanged);			//GVアナライザイベント
            this.View.Template.Axis.PropertyChanged += new PropertyChangedEventHandler(Axis_PropertyChanged);						//表示イベント
        }

        
        /// <summary>
        /// 表示系プロパティの変更イベント
        /// </summary>
        public event PropertyChangedEventHandler AllViewPropertyChanged;               //Parameterでのイベント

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
                // The finally resets the flag even if Load throws; otherwise every later change
                // event would stay muted.
                this.isDisablePropertyChanged = true;
                View.Template.Analysis.Load(Org.Template.Analysis);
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
                View.Template.GvAnalysis.Load(Org.Template.GvAnalysis);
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
            double[] poaRate = Functions.GetPoaRateFFT(View.Template.SamplingRate, View.Template.Analysis.FrameLength,
                                                       View.Template.Analysis.WindowType, View.Template.Analysis.OverlapLength);
            int poaIndex;
            // NaN means the limit is unset and is left as is; otherwise it is snapped to the
            // nearest FFT bin frequency in poaRate.
            if (!Double.IsNaN(View.Template.Axis.FreqAxisXMax))
            {
                poaIndex = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, View.Template.Axis.FreqAxisXMax.ToString());
                View.Template.Axis.FreqAxisXMax = poaRate[poaIndex];
                // Axis limits go to Org at once, unlike SaveAxis, because the snapped values
                // belong to the analysis that produced these bins.
                Org.Template.Axis.FreqAxisXMax = View.Template.Axis.FreqAxisXMax;
            }

            if (!Double.IsNaN(View.Template.Axis.FreqAxisXMin))
            {
                poaIndex = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, View.Template.Axis.FreqAxisXMin.ToString());
                View.Template.Axis.FreqAxisXMin = poaRate[poaIndex];
                Org.Template.Axis.FreqAxisXMin = View.Template.Axis.FreqAxisXMin;
            }

                // Two limits snapped to the same bin would give a zero-width axis, so the range
                // falls back to the full span of poaRate.
                if (View.Template.Axis.FreqAxisXMin == View.Template.Axis.FreqAxisXMax)
                {
                    View.Template.Axis.FreqAxisXMin = poaRate.Min();
                    Org.Template.Axis.FreqAxisXMin = poaRate.Min();

                    View.Template.Axis.FreqAxisXMax = poaRate.Max();
                    Org.Template.Axis.FreqAxisXMax = poaRate.Max();
                }

            // The previous analysis type is recorded before SilentLoad overwrites it, so later
            // code can compare old and new.
            Org.Template.Analysis.FreqAnalysisTypeOld = Org.Template.Analysis.FreqAnalysisType;
            Org.Template.Analysis.SilentLoad(View.Template.Analysis);  //アナライザー解析値
            // Rebuilt after the copy so the time and frequency analysis types on the axis follow
            // the saved analysis.
            Org.Template.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(Org);
            Org.Template.Axis.TimeAnalysisType = Org.Template.AnalysisOrGvAnalysis.TimeAnalysisType;
            Org.Template.Axis.FreqAnalysisType = Org.Template.AnalysisOrGvAnalysis.FreqAnalysisType;
        }

        /// <summary>
        /// GVアナライザー保存処理
        /// </summary>
        public void SaveGvAnalysis()
        {
            double[] poaRate = Functions.GetPoaRateFFT(View.Template.SamplingRate, View.Template.GvAnalysis.FrameLength,
                                                       View.Template.GvAnalysis.WindowType, View.Template.GvAnalysis.OverlapLength);
            int poaIndex;
            if (!Double.IsNaN(View.Template.Axis.FreqAxisXMin))
            {
                poaIndex = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, View.Template.Axis.FreqAxisXMin.ToString());
                View.Template.Axis.FreqAxisXMin = poaRate[poaIndex];
                Org.Template.Axis.FreqAxisXMin = View.Template.Axis.FreqAxisXMin;
            }
            else
            {
                // Unlike SaveAnalysis, an unset minimum is forced to 0 here, so the CPP branch
                // below always compares against a number.
                Org.Template.Axis.FreqAxisXMin=View.Template.Axis.FreqAxisXMin=0;
            }

            //LPF使用時、CPPのときの値
            if (View.Template.GvAnalysis.FreqAnalysisType == FreqAnalysisType.CPP)
            {
                // CPP always uses the half range, whatever the user picked.
                View.Template.Axis.FreqFFTRange = FreqFFTRange.HALF_RANGE;
                Org.Template.Axis.FreqFFTRange = View.Template.Axis.FreqFFTRange;

                double frequency = View.Template.GvAnalysis.LPF;
                if (View.Template.GvAnalysis.LPFAttenuation != Attenuation.None)
                {
                    int index = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, frequency.ToString());
                    // The upper limit is the bin nearest the LPF cut-off when that is above the
                    // minimum; otherwise it is the bin right after the minimum.
                    if (View.Template.Axis.FreqAxisXMin < poaRate[index])
                    {
                        View.Template.Axis.FreqAxisXMax = poaRate[index];
                    }
                    else
                    {
                        int min = CommonFunction.GetInstance().GetFftPoaIndex(poaRate, View.Template.Axis.FreqAxisXMin.ToString());
                        // Clamped to the last bin; for example with 512 bins and the minimum at
                        // index 511, the maximum stays at 511.
                        int max = (min + 1 >= poaRate.Count()) ? poaRate.Count() - 1 : min + 1;
                        View.Template.Axis.FreqAxisXMax = poaRate[max];
                    }
                }
                else
                {
                    // Without LPF attenuation the upper limit is the highest bin.
                    View.Template.Axis.FreqAxisXMax = poaRate[poaRate.Length - 1];
                }

                Org.Template.Axis.FreqAxisXMax = View.Template.Axis.FreqAxisXMax;
            }

                // This applies to every frequency analysis type, not only CPP, because the minimum
                // was snapped above.
                if (View.Template.Axis.FreqAxisXMin == View.Template.Axis.FreqAxisXMax)
                {
                    View.Template.Axis.FreqAxisXMin = poaRate.Min();
                    Org.Template.Axis.FreqAxisXMin = poaRate.Min();

                    View.Template.Axis.FreqAxisXMax = poaRate.Max();
                    Org.Template.Axis.FreqAxisXMax = poaRate.Max();
                }


            Org.Template.GvAnalysis.FreqAnalysisTypeOld = Org.Template.GvAnalysis.FreqAnalysisType;
            Org.Template.GvAnalysis.SilentLoad(View.Template.GvAnalysis);  //GVアナライザー解析値
            Org.Template.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(Org);
            Org.Template.Axis.TimeAnalysisType = Org.Template.AnalysisOrGvAnalysis.TimeAnalysisType;
            Org.Template.Axis.FreqAnalysisType = Org.Template.AnalysisOrGvAnalysis.FreqAnalysisType;

        }

        #endregion

        #region 表示方法

        /// <summary>
        /// 表示方法表示値展開
        /// </summary>
        public void LoadAxis()
        {
            try
            {
                this.isDisablePropertyChanged = true;
                View.Template.Axis.Load(Org.Template.Axis);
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
            // Axis save copies the whole working copy and does no bin snapping; snapping happens
            // only in the analysis saves.
            Org.Template.Axis.Load(View.Template.Axis);
        }

        #endregion

        #region 校正情報

        /// <summary>
        /// 校正情報表示値展開
        /// </summary>
        public void LoadCalibration()
        {
            // Same muting as the other Load methods; View's calibration is reset to the stored
            // values without raising CalibrationViewPropertyChanged.
            try
            {
                this.isDisablePropertyChanged = true;
                View.Template.Calibration.Load(Org.Template.Calibration);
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
            Org.Template.Calibration.Load(View.Template.Calibration);
        }

        #endregion

    }
}
