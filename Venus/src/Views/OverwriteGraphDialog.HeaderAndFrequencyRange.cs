/*
 * Fills the header labels of the overwrite dialog for graph slot A or B, sets up the frequency
 * range inputs to match octave or FFT analysis, and handles the lower and upper frequency text
 * boxes. Up and Down keys move a box through the graph's frequency points. Validating rejects text
 * that is not a number, or a lower bound that is not below the upper one, with a warning box.
 * Validated snaps the value to the nearest point and rebuilds the A, B and difference graphs. The
 * range logic reads its graph from GetAvailableGraphInfo and does nothing when that returns null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VenusCommon.Controllers;
using VenusCore.Gears.Parameters;
using static Drameza.CalculationModule.BandFilters;

namespace Venus.Views
{
	/// <summary>
	/// オーバーライト設定ダイアログ
	/// </summary>
	public partial class OverwriteGraphDialog : Form
	{
		#region ヒドゥンメソッド
		/// <summary>
		/// ヘッダー部の各種情報を取得し表示に用いる文字列を作る
		/// </summary>
		/// <param name="GraphType">グラフ種別</param>
		/// <param name="gInfo">グラフ情報</param>
		private void SetHeaderData ( int GraphType, GraphInfo gInfo ) {
			bool isJapanease = VenusSettingData.GetInstance ().IsJapanease;

			// GraphType 0 fills the A labels and 1 fills the B labels; any other value falls
			// through the switch and changes nothing.
			switch ( GraphType ) {
				case 0:
					// A		

					lblGraphNameA.Text = gInfo.GraphName;

                    lblLineA.Visible = true;                
					
                    lblCalcTypeA.Text = gInfo.AnalysisCharacteristic;
					// In cursor mode the frequency label shows the frequency weighting plus the
					// time weighting; otherwise it shows the statistics type of the analysis.
					if ( gInfo.IsGraphCursor ) {
						//Default表示では0dBになる
						if ( !gInfo.ChParameter.GvAnalysis.IsEnabled ) {
							// With GV analysis off, the Analysis frequency weighting is cast
							// straight to int and used as the resource index.
							lblFrequencyWA.Text = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0306.PARAMETER ), ( int )gInfo.ChParameter.Analysis.FreqFrequencyWeighting );
						} else {
							// When the weighting is Flat, index 256 is passed to the resource
							// lookup in place of the enum value, so the Flat entry of
							// RESOURCE_0306 must be stored under 256.
							int intDispFreq = gInfo.ChParameter.GvAnalysis.DispFreqFrequencyWeighting == DispFrequencyWeighting.Flat ? 256 : ( int )gInfo.ChParameter.GvAnalysis.DispFreqFrequencyWeighting;
							lblFrequencyWA.Text = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0306.PARAMETER ), intDispFreq );
						}

						// Builds the time-weighting text that is appended in parentheses after the
						// frequency weighting.
						string TimeFrequencyWeighting = string.Empty;
						switch ( gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType ) {
							case FreqAnalysisType.FFT: // FFT
								// FFT always shows the fixed text INST, whatever FreqTimeWeighting
								// holds.
								TimeFrequencyWeighting = "INST";
								break;
							case FreqAnalysisType.OCT:
								// The resource index is the position of FreqTimeWeighting in the
								// TimeWeighting value list, not its numeric value. For example, if
								// it is the third declared value, index 2 is passed to
								// RESOURCE_0307.
								Array _Array = System.Enum.GetValues ( typeof ( TimeWeighting ) );
								// If no value matches, the index stays 0 and the first
								// RESOURCE_0307 entry is shown.
								int timeFrequencyWeigthIndex = 0;
								for ( int i = 0; i < _Array.Length; i++ ) {
									if ( ( TimeWeighting )_Array.GetValue ( i ) == gInfo.ChParameter.AnalysisOrGvAnalysis.FreqTimeWeighting ) {
										timeFrequencyWeigthIndex = i;
										break;
									}
								}
								TimeFrequencyWeighting = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0307.PARAMETER ), timeFrequencyWeigthIndex );
								break;
							case FreqAnalysisType.None:
								break;
						}
						// The time weighting is always wrapped in parentheses, so for None the
						// label ends in "()" after the frequency weighting.
						lblFrequencyWA.Text = lblFrequencyWA.Text + "(" + TimeFrequencyWeighting + ")";
					} else {
						// The label is cleared first so that FreqAnalysisType.None leaves it empty
						// rather than showing stale text.
						lblFrequencyWA.Text = string.Empty;
						switch ( gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType ) {
							case FreqAnalysisType.FFT: // FFT
								// For FFT the label comes from RESOURCE_0613, indexed by
								// StatsTypeFft cast to int.
								lblFrequencyWA.Text = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0613.PARAMETER ), ( int )gInfo.ChParameter.StatsTypeFft );
								break;
							case FreqAnalysisType.OCT:
								// The octave statistics list depends on the dialog's current time
								// rate, so it is rebuilt on every call.
								var _0612Param = VenusCommon.Project.ResourceControl.RESOURCE_0612.GetValueList ( VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate () ).ToArray ();
								// StatsTypeOct cast to int is used as an array index, so it must
								// lie within the list built for that time rate.
								lblFrequencyWA.Text = _0612Param[ ( int )gInfo.ChParameter.StatsTypeOct].Value;
								break;
							case FreqAnalysisType.None:
								break;
						}
					}
					
					

					if ( gInfo.IsGraphCursor ) {
						// TimeGraphCursor.X is treated as a tick count, because the DateTime(long)
						// constructor takes ticks.
						lblCurrentXA.Text = m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCursor.X  ), false, false, true, false, false );
						// The tooltip formats the same time, differing from the label only in the
						// sixth flag passed to DatetimeToString.
						m_ToolTipCursorDateA.SetToolTip ( lblCurrentXA, m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCursor.X ), false, false, true, true, false ) );
						m_ToolTipCursorDateA.Active = true;
					} else {
						// Without a cursor there is no current time, so the label gets the
						// invalid-time text.
						lblCurrentXA.Text = GetInvalidTimeValue ();
					}

					// The start and end labels are the reverse of the cursor label: invalid text
					// in cursor mode, and the calculation range otherwise.
					if ( gInfo.IsGraphCursor ) {
						lblStartDateA.Text = GetInvalidTimeValue ();
						lblEndDateA.Text = GetInvalidTimeValue ();
					} else {
						// TimeGraphCalcRange.Start and End are tick counts, formatted relative to
						// BaseTime like the cursor time.
						lblStartDateA.Text = m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.Start ), false, false, true, false, false );
						lblEndDateA.Text = m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.End ), false, false, true, false, false );

						m_ToolTipCalcStartDateA.SetToolTip ( lblStartDateA, m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.Start ), false, false, true, true, false ) );
						m_ToolTipCalcEndDateA.SetToolTip ( lblEndDateA, m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.End ), false, false, true, true, false ) );
						m_ToolTipCalcStartDateA.Active = true;
						m_ToolTipCalcEndDateA.Active = true;
					}

					// The clear button is enabled only once this slot has been filled.
					btnClearA.Enabled = true;

					break;
				// Slot B repeats the slot A steps on the B controls, so a change to one branch
				// must be copied to the other.
				case 1:
					// B		

					lblGraphNameB.Text = gInfo.GraphName;

                    lblLineB.Visible = true;

					lblCalcTypeB.Text = gInfo.AnalysisCharacteristic;
					if ( gInfo.IsGraphCursor ) {
						//Default表示では0dBになる
						if ( !gInfo.ChParameter.GvAnalysis.IsEnabled ) {
							lblFrequencyWB.Text = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0306.PARAMETER ), ( int )gInfo.ChParameter.Analysis.FreqFrequencyWeighting );
						} else {
							int intDispFreq = gInfo.ChParameter.GvAnalysis.DispFreqFrequencyWeighting == DispFrequencyWeighting.Flat ? 256 : ( int )gInfo.ChParameter.GvAnalysis.DispFreqFrequencyWeighting;
							lblFrequencyWB.Text = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0306.PARAMETER ), intDispFreq );
						}

						string TimeFrequencyWeighting = string.Empty;
						switch ( gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType ) {
							case FreqAnalysisType.FFT: // FFT
								TimeFrequencyWeighting = "INST";
								break;
							case FreqAnalysisType.OCT:
								Array _Array = System.Enum.GetValues ( typeof ( TimeWeighting ) );
								int timeFrequencyWeigthIndex = 0;
								for ( int i = 0; i < _Array.Length; i++ ) {
									if ( ( TimeWeighting )_Array.GetValue ( i ) == gInfo.ChParameter.AnalysisOrGvAnalysis.FreqTimeWeighting ) {
										timeFrequencyWeigthIndex = i;
										break;
									}
								}
								TimeFrequencyWeighting = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0307.PARAMETER ), timeFrequencyWeigthIndex );
								break;
							case FreqAnalysisType.None:
								break;
						}
						// As in slot A, a None analysis type still appends empty parentheses.
						lblFrequencyWB.Text = lblFrequencyWB.Text + "(" + TimeFrequencyWeighting + ")";
					} else {
						lblFrequencyWB.Text = string.Empty;
						switch ( gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType ) {
							case FreqAnalysisType.FFT: // FFT
								lblFrequencyWB.Text = VenusCommon.Project.ResourceControl.Instance.GetValue ( typeof ( VenusCommon.Project.ResourceControl.RESOURCE_0613.PARAMETER ), ( int )gInfo.ChParameter.StatsTypeFft );
								break;
							case FreqAnalysisType.OCT:
								var _0612Param = VenusCommon.Project.ResourceControl.RESOURCE_0612.GetValueList ( VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate () ).ToArray ();
								lblFrequencyWB.Text = _0612Param[ ( int )gInfo.ChParameter.StatsTypeOct].Value;
								break;
							case FreqAnalysisType.None:
								break;
						}
					}

					if ( gInfo.IsGraphCursor ) {
						lblCurrentXB.Text = m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCursor.X ), false, false, true, false, false );
						m_ToolTipCursorDateB.SetToolTip ( lblCurrentXB, m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCursor.X ), false, false, true, true, false ) );
						m_ToolTipCursorDateB.Active = true;
					} else {
						// As in slot A, a missing cursor shows the invalid-time text.
						lblCurrentXB.Text = GetInvalidTimeValue ();
					}

					if ( gInfo.IsGraphCursor ) {
						lblStartDateB.Text = GetInvalidTimeValue ();
						lblEndDateB.Text = GetInvalidTimeValue ();
					} else {
						lblStartDateB.Text = m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.Start ), false, false, true, false, false );
						lblEndDateB.Text = m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.End ), false, false, true, false, false );

						m_ToolTipCalcStartDateB.SetToolTip ( lblStartDateB, m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.Start ), false, false, true, true, false ) );
						m_ToolTipCalcEndDateB.SetToolTip ( lblEndDateB, m_GraphBase.DatetimeToString ( gInfo.ChParameter.BaseTime, new DateTime ( gInfo.ChParameter.TimeGraphCalcRange.End ), false, false, true, true, false ) );
						m_ToolTipCalcStartDateB.Active = true;
						m_ToolTipCalcEndDateB.Active = true;
					}

					btnClearB.Enabled = true;

					break;
			}
		}

        /// <summary>
        /// ヘッダー部の条件を設定する
        /// </summary>
        private void SettingHeaderCondition () {

            // 使用可能なDialogData
            GraphInfo dialogInfo = GetAvailableGraphInfo ();
            // Without usable graph info the range controls are left exactly as they were.
            if ( dialogInfo == null ) {
                return;
            }

            // Octave analysis picks the range from the combo presets; FFT uses either the full
            // point range or manual entry.
            switch ( dialogInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType ) {
                case FreqAnalysisType.OCT:
                    cboFrequencyRange.Enabled = true;
                    // In octave mode the manual range boxes are hidden, yet their text is still
                    // filled in below.
                    lblFrequencyLower.Visible = false;
                    txtFrequencyLower.Visible = false;
                    lblFrequencyUpper.Visible = false;
                    txtFrequencyUpper.Visible = false;
                    lblLowerUnit.Visible = false;
                    lblUpperUnit.Visible = false;
                    chkLogDisp.Visible = false;
                    cmbABReverse.Visible = true;

                    double upperValue1 = 0;
                    double lowerValue1 = 0;

                    // The first and last entries of PointFreq are taken as the lowest and highest
                    // points, so PointFreq must be non-empty and in ascending order.
                    double[] pointFreq1 = ( from x in dialogInfo.PointFreq select x.X ).ToArray ();
                    double upperFreq1 = pointFreq1[pointFreq1.Length - 1];
                    double lowerFreq1 = pointFreq1[0];

                    // The combo's selected value is parsed as a RESOURCE_0704 name, so the combo
                    // must have a selection whose text names one of its members.
                    VenusCommon.Project.ResourceControl.RESOURCE_0704.PARAMETER frequencyRange1 = ParseExtends.EnumParse<VenusCommon.Project.ResourceControl.RESOURCE_0704.PARAMETER> ( cboFrequencyRange.SelectedValue.ToString () );

                    switch ( frequencyRange1 ) {
                        case VenusCommon.Project.ResourceControl.RESOURCE_0704.PARAMETER.ALL:
                            // ALL uses the full point range; for points from 0.5 to 16000, the
                            // boxes get 0.5 and 16000.
                            upperValue1 = upperFreq1;
                            lowerValue1 = lowerFreq1;
                            break;

                        case VenusCommon.Project.ResourceControl.RESOURCE_0704.PARAMETER.LOW:
                            // Only OCTAVE_BAND and ONE_THIRD have preset limits. Other bandwidths leave both
                            // values at 0, which the clamp below turns into the lowest point for
                            // the lower limit, while the upper limit stays at 0.
                            if ( dialogInfo.ChParameter.AnalysisOrGvAnalysis.BandWidth == BandWidth.OCTAVE_BAND ) {
                                // For example, OCTAVE_BAND LOW with points from 1 to 8000 gives an
                                // upper limit of 500, and the lower 0.5 is raised to 1 by the
                                // clamp.
                                upperValue1 = 500;
                                lowerValue1 = 0.5;
                            } else if ( dialogInfo.ChParameter.AnalysisOrGvAnalysis.BandWidth == BandWidth.ONE_THIRD ) {
                                upperValue1 = 630;
                                lowerValue1 = 0.4;
                            }
                            break;

                        case VenusCommon.Project.ResourceControl.RESOURCE_0704.PARAMETER.MIDDLE:
                            if ( dialogInfo.ChParameter.AnalysisOrGvAnalysis.BandWidth == BandWidth.OCTAVE_BAND ) {
                                // For example, ONE_THIRD MIDDLE with points up to 10000 would give
                                // 20000, which the clamp below lowers to 10000.
                                upperValue1 = 16000;
                                lowerValue1 = 16;
                            } else if ( dialogInfo.ChParameter.AnalysisOrGvAnalysis.BandWidth == BandWidth.ONE_THIRD ) {
                                upperValue1 = 20000;
                                lowerValue1 = 12.5;
                            }
                            break;
                    }


                    // 指定値がグラフ表示範囲より大きい、小さい場合は調整を入れる
                    if ( upperValue1 > upperFreq1 ) {
                        upperValue1 = upperFreq1;
                    }
                    if ( lowerValue1 < lowerFreq1 ) {
                        lowerValue1 = lowerFreq1;
                    }

                    // The numbers are written with the current culture's ToString format.
                    txtFrequencyLower.Text = lowerValue1.ToString ();
                    txtFrequencyUpper.Text = upperValue1.ToString ();
                    break;
                case FreqAnalysisType.FFT: // FFT

                    // The FFT preset list is RESOURCE_0705, separate from the octave list, and
                    // again needs a valid selection in the combo.
                    cboFrequencyRange.Enabled = true;
                    // FFTの場合は、タイプによるFreqを見る必要なし。
                    // Freqによる判定
                    bool isFFTShowItem = true;
                    VenusCommon.Project.ResourceControl.RESOURCE_0705.PARAMETER frequencyRange = ParseExtends.EnumParse<VenusCommon.Project.ResourceControl.RESOURCE_0705.PARAMETER> (cboFrequencyRange.SelectedValue.ToString());
                    // Only ALL turns off manual entry; every other preset allows the bounds to be
                    // typed.
                    if ( frequencyRange == VenusCommon.Project.ResourceControl.RESOURCE_0705.PARAMETER.ALL ) {
                        isFFTShowItem = false;
                    }

                    // With ALL, the boxes are overwritten with the full point range. Otherwise the
                    // user's typed bounds are kept.
                    if ( !isFFTShowItem ) {
                        double[] pointFreq = ( from x in dialogInfo.PointFreq select x.X ).ToArray ();
                        double upperFreq = pointFreq[pointFreq.Length - 1];
                        double lowerFreq = pointFreq[0];

                        // With a log frequency axis the PointFreq values are log values, so the
                        // ends are converted back to linear Hz before display.
                        if ( dialogInfo.ChParameter.Axis.IsFreqAxisLogDisplay ) {
                            double lower = dialogInfo.ChParameter.Axis.FreqAxisXMin.SafeNanValue ( 0 );
                            double upper = dialogInfo.ChParameter.Axis.FreqAxisXMax.SafeNanValue ( dialogInfo.ChParameter.SamplingRate / FrequencyRatio.GetRatio ( dialogInfo.ChParameter.SamplingRate ) );
                            double resolution = ( double )dialogInfo.ChParameter.SamplingRate / ( double )dialogInfo.ChParameter.AnalysisOrGvAnalysis.FrameLength;

                            var items = Enumerable.Range ( 0, ( int )( dialogInfo.ChParameter.SamplingRate / FrequencyRatio.GetRatio ( dialogInfo.ChParameter.SamplingRate ) / resolution ) ).Select ( i => new { ii = i, item = i * resolution } ).Where ( a => lower <= a.item && a.item <= upper ).Select ( a => a.item );
                            int count = items.Count ();
                            // LOG表示にしている場合は、値を線形のHzに変更する
                            lowerFreq = dialogInfo.ToLin ( lowerFreq );
                            upperFreq = dialogInfo.ToLin ( upperFreq );
                        }

                        txtFrequencyLower.Text = lowerFreq.ToString ();
                        txtFrequencyUpper.Text = upperFreq.ToString ();
                    }
                    // FFT always shows the range boxes, but they are enabled only when the preset
                    // is not ALL.
                    lblFrequencyUpper.Visible = true;
                    txtFrequencyLower.Visible = true;
                    lblFrequencyLower.Visible = true;
                    txtFrequencyUpper.Visible = true;
                    lblLowerUnit.Visible = true;
                    lblUpperUnit.Visible = true;
                    //全ての周波数のときは無効
                    lblFrequencyUpper.Enabled = isFFTShowItem;
                    txtFrequencyLower.Enabled = isFFTShowItem;
                    lblFrequencyLower.Enabled = isFFTShowItem;
                    txtFrequencyUpper.Enabled = isFFTShowItem;
                    lblLowerUnit.Enabled = isFFTShowItem;
                    lblUpperUnit.Enabled = isFFTShowItem;

                    chkLogDisp.Visible = false;
                    cmbABReverse.Visible = true;

                    // The chosen mode is written to the A, B and difference graph parameters,
                    // skipping any whose ChParameter is null.
                    if ( this.m_GInfoA.ChParameter != null ) {
                        this.m_GInfoA.ChParameter.Axis.FreqFFTRange = isFFTShowItem ? FreqFFTRange.Manual : FreqFFTRange.All;
                    }

                    if ( this.m_GInfoB.ChParameter != null ) {
                        this.m_GInfoB.ChParameter.Axis.FreqFFTRange = isFFTShowItem ? FreqFFTRange.Manual : FreqFFTRange.All;
                    }

                    if ( this.m_GInfoDiff.ChParameter != null ) {
                        this.m_GInfoDiff.ChParameter.Axis.FreqFFTRange = isFFTShowItem ? FreqFFTRange.Manual : FreqFFTRange.All;
                    }


                    break;
                case FreqAnalysisType.None:
                    break;
            }
        }

        /// <summary>
        /// 下周波数範囲のテキスト入力イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e"></param>
        private void txtFrequencyLower_KeyDown ( object sender, KeyEventArgs e ) {
            // Both key handlers share FrequencyRangeUpAndDown, which edits the box that raised the
            // event.
            TextBox txt = sender as TextBox;
            if ( txt == null ) {
                return;
            }

            this.FrequencyRangeUpAndDown ( txt, e );
        }

        /// <summary>
        /// 上周波数範囲のテキスト入力イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e"></param>
        private void txtFrequencyUpper_KeyDown ( object sender, KeyEventArgs e ) {
            TextBox txt = sender as TextBox;
            if ( txt == null ) {
                return;
            }

            this.FrequencyRangeUpAndDown ( txt, e );
        }

        /// <summary>
        /// 周波数範囲区分にてキーダウン（↑↓）イベント
        /// </summary>
        /// <param name="txt">変更対象のテキスト</param>
        /// <param name="e">イベント引数</param>
        private void FrequencyRangeUpAndDown ( TextBox txt, KeyEventArgs e ) {

            // Stepping needs the graph's frequency points, so without graph info the key is
            // ignored.
            GraphInfo gInfo = this.GetAvailableGraphInfo ();
            if ( gInfo == null ) {
                return;
            }

            // Only the Up and Down arrows step; all other keys pass through untouched.
            if ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ) {

                double targetDouble = 0;
                // If the current text does not parse, the box is left as it is.
                if ( !Extends.TryParseDouble ( txt.Text, ref targetDouble ) ) {
                    return;
                }

                double[] pointFreq = null;
                // On a log axis the points are converted to linear Hz, so the typed value is
                // compared in the same units it is shown in.
                if ( gInfo.IsLog () ) {
                    pointFreq = gInfo.PointFreq.Select ( x => gInfo.ToLin ( x.X ) ).ToArray ();
                } else {
                    pointFreq = gInfo.PointFreq.Select ( x => x.X ).ToArray ();
                }

                int approImumValue = 0;
                // The index filled in here is the starting point for the step; on failure the text
                // is left unchanged.
                if ( !Functions.SearchApproximateValue ( pointFreq, targetDouble, ref approImumValue ) ) {
                    return;
                }

                switch ( e.KeyCode ) {
                    case Keys.Up:
                        // Stepping stops at the ends: Up on the last point and Down on the first
                        // leave the index where it is.
                        if ( approImumValue < pointFreq.Length - 1 ) {
                            approImumValue++;
                        }
                        break;
                    case Keys.Down:
                        if ( approImumValue > 0 ) {
                            approImumValue--;
                        }
                        break;
                }

                // For example, with points 100, 200, 300 and a starting index of 1, Up writes 300
                // and Down writes 100.
                txt.Text = pointFreq[approImumValue].ToString ();
            }
        }

        /// <summary>
        /// フォーカスを失う時に入力値を近似の周波数に合わせる
        /// </summary>
        /// <param name="txt">対象テキスト</param>
        private void FrequencyRangeTextValidated ( TextBox txt ) {

            // Runs only after Validating has accepted the text, so the value is expected to parse.
            GraphInfo gInfo = this.GetAvailableGraphInfo ();
            if ( gInfo == null ) {
                return;
            }

            double targetDouble = 0;
            if ( !Extends.TryParseDouble ( txt.Text, ref targetDouble ) ) {
                return;
            }

            // LOG表示にしている場合は、値を対数周波数に変更する
            if ( gInfo.IsLog () ) {
                // On a log axis the typed Hz value is moved into log units to match the raw
                // PointFreq values searched below.
                targetDouble = gInfo.ToLog ( targetDouble );
            }
            double[] pointFreq = gInfo.PointFreq.Select ( x => x.X ).ToArray ();

            double approImumValue = 0;
            // This call fills in a frequency value rather than an index, and that value is written
            // back to the box.
            if ( !Functions.SearchApproximateValue ( pointFreq, targetDouble, ref approImumValue ) ) {
                return;
            }

            // LOG表示にしている場合は、値を線形のHzに変更する
            if ( gInfo.IsLog () ) {
                // The matched log value is turned back into linear Hz for display.
                approImumValue = gInfo.ToLin ( approImumValue );
            }

            txt.Text = approImumValue.ToString ();

            // After snapping, the graphs, the list range and the cursors are refreshed in that
            // order.
            this.FrequencyGraphUpdate ();
            this.ListChangeRange ();
            this.CursorChangesRelatedToFreqRange ();
        }


        /// <summary>
        /// グラフを更新
        /// </summary>
        private void FrequencyGraphUpdate () {

            // The A and B graphs are rebuilt before the difference graph.
            MakeAGraphData ();
            MakeBGraphData ();
            // The difference graph takes a flag that is true when the A/B order combo has index 1
            // selected.
            MakeDiffGraphData ( cmbABReverse.SelectedIndex == 1 );

            // The list selection handler runs last, after all three graphs have been rebuilt.
            ListSelectedIndexChanged ();
        }

        /// <summary>
        /// 下周波数範囲のテキストがフォーカスを失うとき
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e"></param>
        private void txtFrequencyLower_Validating ( object sender, System.ComponentModel.CancelEventArgs e ) {
            // Each Validating handler pairs its own text with the other box's current text, so
            // both bounds are checked together.
            TextBox txt = sender as TextBox;
            if ( txt == null ) {
                return;
            }

            ERROR_FREQUENCY_RANGE ret;
            ret = this.FrequencyValidating ( txt.Text, txtFrequencyUpper.Text );
            if ( ret != ERROR_FREQUENCY_RANGE.NONE ) {
                // Setting Cancel keeps focus in the box, and WinForms then skips the Validated
                // event, so no snapping or graph rebuild happens.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 上周波数範囲のテキストがフォーカスを失うとき
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e"></param>
        private void txtFrequencyUpper_Validating ( object sender, System.ComponentModel.CancelEventArgs e ) {
            TextBox txt = sender as TextBox;
            if ( txt == null ) {
                return;
            }

            ERROR_FREQUENCY_RANGE ret;
            // The upper box is checked against the current lower text, mirroring the lower
            // handler.
            ret = this.FrequencyValidating ( txtFrequencyLower.Text, txt.Text );
            if ( ret != ERROR_FREQUENCY_RANGE.NONE ) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 周波数範囲入力後のバリデーション
        /// </summary>
        /// <param name="strLower">下周波数範囲文字</param>
        /// <param name="strUpper">上周波数範囲文字</param>
        /// <returns>エラー種別</returns>
        private ERROR_FREQUENCY_RANGE FrequencyValidating ( string strLower, string strUpper ) {
            // Each check runs only while ret is still NONE, so the first failure is the one
            // reported.
            ERROR_FREQUENCY_RANGE ret = ERROR_FREQUENCY_RANGE.NONE;

            double lower = 0.0;
            double upper = 0.0;
            string errorText = string.Empty;

            if ( ret == ERROR_FREQUENCY_RANGE.NONE ) {
                // A lower bound that fails to parse is reported as NOT_NUMBER before the upper
                // bound is looked at.
                if ( !Extends.TryParseDouble ( strLower, ref lower ) ) {
                    ret = ERROR_FREQUENCY_RANGE.NOT_NUMBER;
                }
            }

            if ( ret == ERROR_FREQUENCY_RANGE.NONE ) {
                if ( !Extends.TryParseDouble ( strUpper, ref upper ) ) {
                    ret = ERROR_FREQUENCY_RANGE.NOT_NUMBER;
                }
            }

            if ( ret == ERROR_FREQUENCY_RANGE.NONE ) {
                // Lower above upper, such as 500 and 100, is reported as REVERSE_UPPER_LOWER.
                if ( lower > upper ) {
                    ret = ERROR_FREQUENCY_RANGE.REVERSE_UPPER_LOWER;
                }
            }

            if ( ret == ERROR_FREQUENCY_RANGE.NONE ) {
                // Equal bounds, such as 100 and 100, are also rejected with REVERSE_UPPER_LOWER,
                // so the range must have a nonzero width.
                if ( lower == upper ) {
                    ret = ERROR_FREQUENCY_RANGE.REVERSE_UPPER_LOWER;
                }
            }

            switch ( ret ) {
                case ERROR_FREQUENCY_RANGE.NOT_NUMBER:

                    // Message texts come from the XML resources in the language chosen by
                    // m_IsJapanese.
                    errorText = m_xml.GetXMLString ( "MESSAGE_TEXT_VALIDATE_FREQRANGE_NOT_NUMBER", m_IsJapanese );
                    break;

                case ERROR_FREQUENCY_RANGE.REVERSE_UPPER_LOWER:

                    errorText = m_xml.GetXMLString ( "MESSAGE_TEXT_VALIDATE_FREQRANGE_REVERSE_UPPER_LOWER", m_IsJapanese );
                    break;

                case ERROR_FREQUENCY_RANGE.NONE:

                    break;
            }

            if ( ret != ERROR_FREQUENCY_RANGE.NONE ) {
                // The warning is modal and owned by this dialog, and is shown once per failed
                // check.
                MessageBox.Show ( this, errorText, m_xml.GetXMLString ( "MESSAGE_TITLE_VALIDATE_FREQUENCY_RANGE", m_IsJapanese ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }

            return ret;
        }

        /// <summary>
        /// 下周波数範囲のフォーカスを失った時
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e"></param>
        private void txtFrequencyLower_Validated ( object sender, EventArgs e ) {
            // Lower and upper Validated both snap only the box that lost focus.
            TextBox txt = sender as TextBox;
            if ( txt == null ) {
                return;
            }

            this.FrequencyRangeTextValidated ( txt );
        }

        /// <summary>
        /// 上周波数範囲のフォーカスを失った時
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e"></param>
        private void txtFrequencyUpper_Validated ( object sender, EventArgs e ) {
            TextBox txt = sender as TextBox;
            if ( txt == null ) {
                return;
            }

            this.FrequencyRangeTextValidated ( txt );
        }
		#endregion

	}
}
