/*
 * Holds one graph series for the overwrite dialog: raw copies of the OA and frequency points,
 * display copies that are calibrated and, for FFT data shown on a log frequency axis, moved onto
 * log X positions. SetParam fills everything in order: frequency range and resolution first, then
 * the linear copies, then the converted display points, then a copy of the channel parameter with
 * a manual Y scale and the given FFT range. The log helpers and GetLineCount read the state that
 * SetParam stored. ClearParam empties the display data and marks the series unavailable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;

namespace Venus.Views
{
    public partial class OverwriteGraphDialog : Form
    {
        #region private クラス

        /// <summary>グラフ用情報クラス
        /// </summary>
        private class GraphInfo
        {
	        /// <summary>ハスカブル用パラメータ 
	        /// </summary>
            public Parameter ChParameter;

            /// <summary>グラフがDiffか
	        /// </summary>
            public bool IsDiff { get; private set; }

	        /// <summary>ログ周波数の 最小値。
	        /// </summary>
            private double toLogMinFreq;

	        /// <summary>ログ周波数の 最大値。
	        /// </summary>
            private double toLogMaxFreq;

            /// <summary>ログ周波数のライン数
        	/// </summary>
            private int toLogLineCount;

            /// <summary>現在の分解能
            /// </summary>
            private double toLogResolution;

	        /// <summary>線形周波数。
	        /// </summary>
            public FPoint[] LinearPointFreq { get; private set; }

	        /// <summary>線形周波数。
	        /// </summary>
            public FPoint[] LinearPointFreqReverse { get; private set; }
	
	        /// <summary>描画点。
        	/// </summary>
            public FPoint[] PointFreq { get; private set; }

	        /// <summary>線形周波数。
	        /// </summary>
            public FPoint[] LinearPointOA { get; private set; }

	        /// <summary>線形周波数。
	        /// </summary>
            public FPoint[] LinearPointOAReverse { get; private set; }
	
	        /// <summary>描画点。
        	/// </summary>
            public FPoint[] PointOA { get; private set; }

	        /// <summary>描画点。（逆順）
	        /// </summary>
            public FPoint[] PointFreqReverse { get; private set; }

	        /// <summary>描画点。（逆順）
	        /// </summary>
            public FPoint[] PointOAReverse { get; private set; }
	
	        /// <summary>分析特性。
	        /// </summary>
            public string AnalysisCharacteristic { get; private set; }

	        /// <summary>系列名称
	        /// </summary>
            public string GraphName { get; private set; }

	        /// <summary>Y軸の最大値
	        /// </summary>
            public double AxisYMaximum { get; set; }

	        /// <summary>Y軸の最小値
	        /// </summary>
            public double AxisYMinimum { get; set; }

	        /// <summary>Y軸の最大値の自動設定
	        /// </summary>
            public bool AxisYAutomaticMaximum { get; set; }

	        /// <summary>Y軸の最小値の自動設定
	        /// </summary>
            public bool AxisYAutomaticMinimum { get; set; }

	        /// <summary>Y軸の目盛り
	        /// </summary>
            public List<KeyValuePair<double, string>> AxisYLabels { get; set; }

	        /// <summary>Y軸のタイトル
	        /// </summary>
            public string AxisYTitle { get; set; }

	        /// <summary>グラフカーソルかどうか
	        /// </summary>
            public bool IsGraphCursor { get; private set; }

	        /// <summary>グラフ情報が空かどうか
	        /// </summary>
            public bool IsAvailable { get; private set; }

	        /// <summary>コンストラクタ。
	        /// </summary>
            public GraphInfo()
            {
                // The series stays unavailable, with its point arrays null, until SetParam runs.
                IsAvailable = false;
            }

            #region 対数変換処理

            /// <summary>
            /// 対数で変換する。
            /// </summary>
            public double ToLog(double v)
            {
                // Uses the frequency range, line count and resolution from the last SetParam;
                // before that call all four are zero.
                return LogConverter.ToLogHz(v, toLogMinFreq, toLogMaxFreq, toLogLineCount, toLogResolution);
            }

            /// <summary>
            /// 対数で変換する。（軸スケールでの変換用）
            /// </summary>
            public double ToLogAsAxisScale(double v, double min, double max, int lineCount)
            {
                // Takes the range and line count from the caller but keeps the resolution from
                // SetParam, so an axis can be converted with its own limits at this series'
                // resolution.
                return LogConverter.ToLogHz(v, min, max, lineCount, toLogResolution);
            }

            /// <summary>
            /// 対数の値を線形に戻す。
            /// </summary>
            public double ToLin(double v)
            {
                return LogConverter.ToLinHz(v, toLogMinFreq, toLogMaxFreq, toLogLineCount, toLogResolution);
            }

            /// <summary>
            /// 対数の値を線形に戻す。（軸スケールでの変換用）
            /// </summary>
            public double ToLinAsAxisScale(double v, double min, double max, int lineCount)
            {
                return LogConverter.ToLinHz(v, min, max, lineCount, toLogResolution);
            }

            /// <summary>
            /// グラフ用情報がlogスケール変換が必要なものかどうか
            /// </summary>
            public bool IsLog()
            {
                // Log conversion applies only when the analysis type is FFT and log frequency
                // display is on; it returns false before SetParam has run.
                return ChParameter != null &&
                    ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT &&
                    ChParameter.Axis.IsFreqAxisLogDisplay;
            }

            /// <summary>
            /// 周波数の最小、最大ラインから、表示するライン数を取得する。
            /// </summary>
            public int GetLineCount(double min, double max)
            {
                // LinearPointFreq is null until SetParam runs, so SetParam must be called first.
                // When the highest raw frequency is not the axis maximum, one extra line is
                // counted.
                bool isLastLine = LinearPointFreq.Max(x => x.X) == ChParameter.Axis.FreqAxisXMax;
                // Example: raw X values 0, 10, 20 and 30 with an axis maximum of 40 give
                // isLastLine false; for min 10 and max 30 that counts 3 points plus 1, so 4.
                int disLineCount = LinearPointFreq.Count(x => min <= x.X && x.X <= max) + (isLastLine ? 0 : 1);
                return disLineCount;
            }

            #endregion

            /// <summary>グラフ情報を設定する。
            /// </summary>
            /// <param name="strGraphName">系列名</param>
            /// <param name="PointOA">OA表示</param>
            /// <param name="PointFreq">FFT表示</param>
            /// <param name="PointOAReverse">OA表示[逆順]</param>
            /// <param name="PointFreqReverse">FFT表示[逆順]</param>
            /// <param name="strAnalysisCharacteristic">分析特性文字列</param>
            /// <param name="strAxisYTitle">Y軸タイトル</param>
            /// <param name="isGraphCursor">グラフカーソルかどうか</param>
            /// <param name="isDiff">Diffかどうか</param>
            /// <param name="parameter">パラメータ</param>
            /// <param name="fftRange">レンジ</param>
            /// <param name="PointFreqX">周波数のX値</param>
            public void SetParam(string strGraphName,
                FPoint[] PointOA, FPoint[] PointFreq, FPoint[] PointOAReverse, FPoint[] PointFreqReverse,
                string strAnalysisCharacteristic, string strAxisYTitle,
                bool isGraphCursor, bool isDiff,
                Parameter parameter, FreqFFTRange fftRange, double[] PointFreqX = null)
            {
                // 周波数の最小値、最大値を保持する。
                toLogMinFreq = PointFreqX == null ? PointFreq.Min(x => x.X) : PointFreqX.Min(x => x);
                // When PointFreqX is given, the range comes from it and not from the X values of
                // PointFreq. Min and Max throw on an empty sequence, so the source must not be
                // empty.
                toLogMaxFreq = PointFreqX == null ? PointFreq.Max(x => x.X) : PointFreqX.Max(x => x);
                // The line count is the number of frequency points, even when PointFreqX is
                // longer.
                toLogLineCount = PointFreq.Length;

                // Resolution is the sampling rate divided by the frame length, for example 48000 /
                // 1024 = 46.875.
                toLogResolution = (double)parameter.SamplingRate / (double)parameter.AnalysisOrGvAnalysis.FrameLength;

                // PointFreqX replaces each X by index, keeping Y, so it needs at least as many
                // entries as PointFreq and PointFreqReverse.
                LinearPointFreq = (PointFreqX == null ? PointFreq : PointFreq.Select((x, i) => new FPoint(PointFreqX[i], x.Y))).ToArray();
                LinearPointOA = PointOA.ToArray();

                LinearPointFreqReverse = (PointFreqX == null ? PointFreqReverse : PointFreqReverse.Select((x, i) => new FPoint(PointFreqX[i], x.Y))).ToArray();
                LinearPointOAReverse = PointOAReverse.ToArray();

                // Runs after the range fields are set, because ToLog inside it reads them.
                Func<FPoint[], FPoint[]> convertCalibraVal = points =>
                    {
                        // For a Diff graph the caller's arrays are stored as they are, with no
                        // calibration and no log X conversion.
                        return isDiff ? points : points.Select(p =>
                            {
                                // The same calibration applies to every point, whatever its array.
                                p.Y = GetCalibrationValue(parameter, p.Y);
                                // Checks the source parameter and not IsLog, because ChParameter
                                // is not assigned until after this conversion runs.
                                if (parameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT && parameter.Axis.IsFreqAxisLogDisplay)
                                {
                                    p.X = ToLog(p.X);
                                }
                                return p;
                            }).ToArray();
                    };

                // グラフ情報を保持する。
                GraphName = strGraphName;

                this.PointOA = convertCalibraVal(PointOA);
                this.PointFreq = convertCalibraVal(PointFreq);
                this.PointOAReverse = convertCalibraVal(PointOAReverse);
                this.PointFreqReverse = convertCalibraVal(PointFreqReverse);
                this.AnalysisCharacteristic = strAnalysisCharacteristic;
                this.AxisYTitle = strAxisYTitle;
                this.IsGraphCursor = isGraphCursor;
                this.IsDiff = isDiff;

                // The series keeps its own Parameter, built from the source number and loaded from
                // it; the settings below are made on this copy.
                ChParameter = new Parameter(parameter.No);
                ChParameter.Load(parameter);

                // When the source calibration is empty, the copy gets a value built from it by
                // Calibration.New.
                if (parameter.CalibrationValue.IsEmpty)
                {
                    ChParameter.CalibrationValue = Calibration.New(parameter.CalibrationValue);
                }

                // The stored copy always uses a manual Y scale and the FFT range passed in.
                ChParameter.Axis.FreqAxisYScale = AxisScale.Manual;
                ChParameter.Axis.FreqFFTRange = fftRange;

                // Every SetParam starts the Y labels as an empty list.
                AxisYLabels = new List<KeyValuePair<double, string>>();

                // Set last, after all the data above is in place.
                IsAvailable = true;
            }

            /// <summary>グラフの値をキャリブレーションする。
            /// </summary>
            public double GetCalibrationValue(Parameter prm, double v)
            {
                bool isDBDisplay = prm.Axis.IsFreqAxisDBDisplay;
                // FFT analysis is calibrated as From.FFT; every other analysis type is calibrated
                // as From.Level.
                From calibraType = (prm.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT) ?
                    From.FFT : From.Level;

                // The dB display flag of the parameter's axis also decides the calibrated result.
                return Calibrator.GetCalibrationValue(prm, calibraType, isDBDisplay, v);
            }

            /// <summary>グラフ情報をクリアする。
            /// </summary>
            public void ClearParam()
            {
                // Only the display data and flags are reset; the linear arrays, ChParameter and
                // the log range fields keep their values, so IsLog can still return true after
                // clearing.
                GraphName = string.Empty;
                PointOA = null;
                PointFreq = null;
                PointOAReverse = null;
                PointFreqReverse = null;
                AnalysisCharacteristic = string.Empty;
                AxisYTitle = string.Empty;
                IsGraphCursor = false;
                IsDiff = false;
                AxisYLabels = null;
                // IsAvailable goes back to false, as after the constructor.
                IsAvailable = false;
            }
        }

        #endregion

        /// <summary>
        /// NONE is the first member, so it is the default value of any field of this type.
        /// </summary>
        private enum ERROR_FREQUENCY_RANGE
        {
            NONE,
            NOT_NUMBER,
            REVERSE_UPPER_LOWER
        }
    }
}
