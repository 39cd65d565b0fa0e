/*
 * Handles the chart events of the tile's time-axis line/bar graph and keeps ChContext.Parameter,
 * the list control (listCtrl) and other synchronized graphs in step with them. Comment ranges
 * added or removed on tChart1 go into the parameter marker list and the marker grid. Selection
 * drags become either a user-marker resize or a new time selection. Cursor moves store a
 * time/frequency point, converting log-axis FFT positions to linear Hz. Throughout, GvAnalysis
 * settings replace Analysis settings whenever GvAnalysis.IsEnabled is true, while axis limits
 * always come from Parameter.Axis.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinGrid;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

// Namespace Declaration.
namespace VenusGraphController.UserControllers
{
	public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl
	{
		//#####################	LineBarGraph.cs ####################################################
		private void tChart1_AddCommentRange(object sender, RangeChangeEventArgs<SelectRange> e)
		{
            // The marker is stored in the parameters first, then given a grid row, and the marker
            // tab is brought forward so the new entry is visible.
            ChContext.Parameter.Markers.Add(e.Marker);
			listCtrl.AddMarkerGridData(e.Marker);
			listCtrl.BringToFrontTab(TABKEY.MARKER);
		}

		/// <summary>
		/// コメント削除モードでクリックされたら呼び出される
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tChart1_RemoveCommentRange(object sender, RangeChangeEventArgs<SelectRange> e)
		{
            // Removal mirrors the add handler, so the parameter list and the grid keep the same
            // markers.
            ChContext.Parameter.Markers.Remove(e.Marker);
			listCtrl.DelMarkerGridData(e.Marker);
			listCtrl.BringToFrontTab(TABKEY.MARKER);
		}
		/// <summary>
		/// 選択解除されたら呼び出される
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tChart1_ChangeSelectingRange(object sender, RangeChangeEventArgs<SelectRange> e)
		{
			//コメントのサイズ変更モード
			if (tChart1.IsCommentMode && e.Marker != null)
			{
				// In comment mode with a marker attached, the drag resizes a user marker. Only the
				// synchronization call is made, with IsLeftSide telling which edge moved. The
				// selection range and the calculation state stay untouched.
				VenusSynchro.Instance.SyncUserMarker(this, e.Marker, e.IsLeftSide);
			}
			else
			{
				// Otherwise the range is a time selection: it is shown, stored in the parameters,
				// sent to the synchronized graphs, and then the calculation controls are
				// re-evaluated in that order.
				SetRangeTime(e.Range.Start, e.Range.End);

                ChContext.Parameter.TimeGraphSelectRange = e.Range;

                VenusSynchro.Instance.SyncSelectionRange(this, e.Range.Start, e.Range.End);
				SetEnableCalc();
			}
		}
		/// <summary>
		///選択幅テキストボックスの更新
		/// </summary>
		/// <param name="s">選択幅開始時間</param>
		/// <param name="e">選択幅終了時間</param>
		private void TextUpdateRange(long s, long e)
		{
			tChart1.SetSelectiongRange(new SelectRange(s, e));
		}
		/// <summary>
		/// カーソルの値を変更した時のキーボードイベントの処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lblCurrentY_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Up and Down step the value; every other key returns at once.
			if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
				return;

			double target = 0.0;
			// values stays a single 0.0 when the analysis type is neither FFT nor OCT, so stepping
			// then compares against that one value.
			double[] values = new double[1];
			if (!ChContext.Parameter.GvAnalysis.IsEnabled)
			{
				if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
				{
					// For FFT the step values come from sampling rate, frame length, window and
					// overlap, shown with 3 decimals unfocused and 6 when focused; octave values
					// use 0 decimals.
					values = Functions.GetPoaRateFFT(ChContext.Parameter.SamplingRate, ChContext.Parameter.Analysis.FrameLength, ChContext.Parameter.Analysis.WindowType, ChContext.Parameter.Analysis.OverlapLength);
					lblCurrentY.NumberOfAfterDigitsWhenLostFocus = 3;
					lblCurrentY.NumberOfAfterDigitsWhenGotFocus = 6;
				}
				else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
				{
					values = Functions.GetPoaRateOct(ChContext.Parameter.SamplingRate);
					lblCurrentY.NumberOfAfterDigitsWhenLostFocus = 0;
					lblCurrentY.NumberOfAfterDigitsWhenGotFocus = 0;
				}
				// Up picks the next value above the current one from values, Down the next one
				// below.
				if (e.KeyCode == Keys.Up)
				{
					target = CommonFunction.GetInstance().GetNextUpperVal(lblCurrentY.Value, values);
				}
				else
				{
					target = CommonFunction.GetInstance().GetNextLowerVal(lblCurrentY.Value, values);
				}
				// Validate receives the octave flag, the POA flag, the frequency axis limits and
				// the stepped target.
				lblCurrentY.Validate((ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT),
									 ChContext.Parameter.Analysis.IsPOA,
									 ChContext.Parameter.Axis.FreqAxisXMin,
									 ChContext.Parameter.Axis.FreqAxisXMax,
									 target);
			}
			else
			{
				if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
				{
					values = Functions.GetPoaRateFFT(ChContext.Parameter.SamplingRate, ChContext.Parameter.GvAnalysis.FrameLength, ChContext.Parameter.GvAnalysis.WindowType, ChContext.Parameter.GvAnalysis.OverlapLength);
					lblCurrentY.NumberOfAfterDigitsWhenLostFocus = 3;
					lblCurrentY.NumberOfAfterDigitsWhenGotFocus = 6;
				}
				else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
				{
					values = Functions.GetPoaRateOct(ChContext.Parameter.SamplingRate);
					lblCurrentY.NumberOfAfterDigitsWhenLostFocus = 0;
					lblCurrentY.NumberOfAfterDigitsWhenGotFocus = 0;
				}
				if (e.KeyCode == Keys.Up)
				{
					target = CommonFunction.GetInstance().GetNextUpperVal(lblCurrentY.Value, values);
				}
				else
				{
					target = CommonFunction.GetInstance().GetNextLowerVal(lblCurrentY.Value, values);
				}
				lblCurrentY.Validate((ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT),
									 ChContext.Parameter.GvAnalysis.IsPOA,
									 ChContext.Parameter.Axis.FreqAxisXMin,
									 ChContext.Parameter.Axis.FreqAxisXMax,
									 target);
			}
		}
		/// <summary>
		/// カーソルの値を変化を解除時に周波数グラフのカーソルを移動する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lblCurrentY_Leave(object sender, EventArgs e)
		{
			// Leaving the field commits the typed or stepped value to the frequency graph cursor.
			UpdateFreqGraphCursor();
		}
		/// <summary>
		/// カーソルの値(時間軸のカーソル)が変化を解除時に周波数グラフのカーソルを移動する。
		/// </summary>
		private void UpdateFreqGraphCursor()
		{
			// If the analysis type is neither FFT nor OCT, target stays 0.0 and that is what
			// SetLabelY receives.
			double target = 0.0;
			if (!ChContext.Parameter.GvAnalysis.IsEnabled)
			{
				// X軸のチェック
				if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
				{
					// NaN is passed instead of a stepped target, and the value the field holds
					// after validation is read back.
					lblCurrentY.Validate(false,
									ChContext.Parameter.Analysis.IsPOA,
									ChContext.Parameter.Axis.FreqAxisXMin,
									ChContext.Parameter.Axis.FreqAxisXMax,
									Double.NaN);
					target = lblCurrentY.Value;

					// The values -2.5 and -1.0 are stored unchanged. Any other value is replaced
					// through the ref argument by the approximate match in the spectrogram
					// frequency list.
					if (target != -2.5 && target != -1.0)
					{
						Functions.SearchApproximateValue(ChContext.SpectrogramContext.Freq, target, ref target);
					}
                    // FFT results go to FreqGraphCursorFft and octave results to
                    // FreqGraphCursorOct, so the cursor of the other analysis type keeps its
                    // value.
                    ChContext.Parameter.FreqGraphCursorFft = target;
				}
				else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
				{
					lblCurrentY.Validate(true,
										ChContext.Parameter.Analysis.IsPOA,
										ChContext.Parameter.Axis.FreqAxisXMin,
										ChContext.Parameter.Axis.FreqAxisXMax,
										Double.NaN);
					target = lblCurrentY.Value;

					if (target != -2.5 && target != -1.0)
					{
						// Octave cursors are snapped against the octave context's frequency list
						// instead of the spectrogram's.
						Functions.SearchApproximateValue(ChContext.OctContext.Freq, target, ref target);
					}
                    ChContext.Parameter.FreqGraphCursorOct = target;
				}
			}
			else
			{
				if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
				{
					lblCurrentY.Validate(false,
									ChContext.Parameter.GvAnalysis.IsPOA,
									ChContext.Parameter.Axis.FreqAxisXMin,
									ChContext.Parameter.Axis.FreqAxisXMax,
									Double.NaN);
					target = lblCurrentY.Value;

					if (target != -2.5 && target != -1.0)
					{
						Functions.SearchApproximateValue(ChContext.SpectrogramContext.Freq, target, ref target);
					}
                    ChContext.Parameter.FreqGraphCursorFft = target;
				}
				else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
				{
					lblCurrentY.Validate(true,
										ChContext.Parameter.GvAnalysis.IsPOA,
										ChContext.Parameter.Axis.FreqAxisXMin,
										ChContext.Parameter.Axis.FreqAxisXMax,
										Double.NaN);
					target = lblCurrentY.Value;

					if (target != -2.5 && target != -1.0)
					{
						Functions.SearchApproximateValue(ChContext.OctContext.Freq, target, ref target);
					}
                    ChContext.Parameter.FreqGraphCursorOct = target;
				}
			}
			// The label is refreshed with whichever target the branches produced.
			SetLabelY(target);
		}
		/// <summary>
		/// カーソルが移動された時呼び出されるイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tChart1_ChangeCursor(object sender, RangeChangeEventArgs<TPoint> e)
        {
			// The comparison must run before TimeGraphCursor is overwritten below; the cursor tab
			// is only brought forward when the time position changes, not on a purely vertical
			// move.
			if (ChContext.Parameter.TimeGraphCursor.X != e.Range.X)
			{
				listCtrl.BringToFrontTab(TABKEY.CURSOR);
			}
			if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                // For band-level time analysis the Y value from the chart is replaced by the list
                // control's active octave frequency.
                if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                {
                    ChContext.Parameter.TimeGraphCursor = new TPoint(e.Range.X, listCtrl.activeOctaveHz);
                }
                else
                {
                    TPoint tp = e.Range;
                    bool isLog = ChContext.Parameter.Axis.IsFreqAxisLogDisplay;
                    bool isFFT = ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT;
                    // Only a log-displayed FFT axis needs converting to linear Hz; octave data or
                    // a linear axis keeps the chart's Y as is.
                    if (isLog)
                    {
                        if (isFFT)
                        {
                            tp = new TPoint(tp.X, ToLinHz(tp.Y));
                        }
                    }

                    ChContext.Parameter.TimeGraphCursor = tp;
                }
			}
			else
			{
                if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                {
                    ChContext.Parameter.TimeGraphCursor = new TPoint(e.Range.X, listCtrl.activeOctaveHz);
                }
                else
                {
                    TPoint tp = e.Range;
                    bool isLog = ChContext.Parameter.Axis.IsFreqAxisLogDisplay;
                    bool isFFT = ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT;
                    if (isLog)
                    {
                        if (isFFT)
                        {
                            tp = new TPoint(tp.X, ToLinHz(tp.Y));
                        }
                    }

                    ChContext.Parameter.TimeGraphCursor = tp;
                }
			}
            // Listeners are told the new X together with m_GraphX_Max after the parameters already
            // hold the new cursor.
            OnChangeCursorPosition(e.Range.X, m_GraphX_Max);
		}
		private double ToLinHz(double y)
		{
			var ax = tChart1.Chart.Axes.Left;
			// A lower limit of 0 and an upper limit of SamplingRate divided by the frequency ratio
			// are the fallbacks given to SafeNanValue.
			double lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
			double upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
			// The bin width is SamplingRate / FrameLength, e.g. 48000 / 1024 = 46.875 Hz; the
			// double cast avoids integer division.
			double resolution = ((double)ChContext.Parameter.SamplingRate / (ChContext.Parameter.GvAnalysis.IsEnabled ?
										ChContext.Parameter.GvAnalysis.FrameLength :
										ChContext.Parameter.Analysis.FrameLength));
			// Bin frequencies i × resolution are generated up to the truncated count (SamplingRate
			// / ratio) / resolution and filtered to [lower, upper]. For example, if that quotient
			// is 20000 / 46.875, there are 426 bins from 0 to 19921.875 Hz.
			var values =
				from i in Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
				select new { h = i * resolution }
				into a
				where lower <= a.h && a.h <= upper
				select a.h;

			// The in-range bin count plus one is passed, with the bounds and bin width, to the
			// log-to-linear conversion.
			int number = values.Count() + 1;
			var value = LogConverter.ToLinHz(y, lower, upper, number, resolution);
			return value;
		}

		/// <summary>
		/// マーカー情報の収集
		/// ChContext.Parameter、ChContext.OctContext、ChContext.SpectrogramContext、tChart1、listCtrlの値を設定します。
		/// </summary>

		private void ReadMarkerData()
		{
			// Color bars are cleared before the markers are walked again, so a reload does not
			// stack duplicate bars.
			tChart1.ClearMarkerColorBar();
            foreach (var n in ChContext.Parameter.Markers)
            {
                var range1 = n.SelectRange;
                // Markers whose start and end are both 0 are skipped.
                if (range1.Start == 0 && n.SelectRange.End == 0)
                {
                    continue;
                }
                else
                {
                    switch (n.Type)
                    {
                        // The ten user markers become chart comments and marker grid rows.
                        case MarkerType.UserMarker01:
                        case MarkerType.UserMarker02:
                        case MarkerType.UserMarker03:
                        case MarkerType.UserMarker04:
                        case MarkerType.UserMarker05:
                        case MarkerType.UserMarker06:
                        case MarkerType.UserMarker07:
                        case MarkerType.UserMarker08:
                        case MarkerType.UserMarker09:
                        case MarkerType.UserMarker10:
                            tChart1.AddComment(n, true);//コメントの追加
                            listCtrl.AddMarkerGridData(n);
                            break;

                        // Store-data, under, over and voice-memo markers only get a color bar on
                        // the chart; any other marker type is ignored.
                        case MarkerType.StoreDataMarker1:
                        case MarkerType.StoreDataMarker2:
                        case MarkerType.StoreDataMarker3:
                        case MarkerType.UnderMarker:
                        case MarkerType.OverMarker:
                        case MarkerType.StoreDataMarker4:
                        case MarkerType.VoiceMemo:
                            tChart1.AddMarkerColorBar(n);
                            break;
                    }
                }
            }
		}

		// Line Bar Graphの生成を、Clear Zoomとともに行う
		public void MakeLineWithClearZoom()
		{
			// The line is built first and then the zoom is cleared.
			MakeLine();
			ClearZoom();
		}
	}
}
