/*
 * Writes one channel's octave-band frequency analysis as text: a [Setting] block, a [Calc Data]
 * table and, when the Tshort option is on, a [Tshort Data] time series. The setting and calc
 * blocks are built once into StringBuilders and replayed on later calls. Calc rows run AP, POA,
 * then one row per frequency band, read from cursor and calc arrays at offsets 0, 1 and i+2. The
 * Tshort series regroups a flat value stream into records of one leading value plus one value per
 * band.
 */
using System;
using System.Linq;
using VenusCore.Gears.Data;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calc;

namespace VenusCore.Gears.SaveProcess
{
	class SaveGraphToTextFreqOct : SaveGraphToTextBase
	{
		/// <summary>
		/// Cached [Setting] text, filled on the first WriteSetting call and reused afterwards.
		/// </summary>
		private System.Text.StringBuilder settingText;
		/// <summary>
		/// Cached [Calc Data] text, filled on the first WriteCalcData call and reused afterwards.
		/// </summary>
		private System.Text.StringBuilder calcText;

		/// <summary>
		/// Settingを書き込む
		/// </summary>
		/// <param name="w"></param>
		/// <param name="ctxt"></param>
		protected override void WriteSetting(System.IO.StreamWriter w, ChannelContext ctxt)
		{
			// Built only once; later calls write the cached text whatever ctxt they are given.
			if (settingText == null) {
				var from = From.Level;
				var isLeqValue = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
				settingText = new System.Text.StringBuilder();
				Write(settingText, "[Setting]");
				Write(settingText, "Graph", ctxt.Parameter.GraphName);
				Write(settingText, "File Name", ctxt.Parameter.Files);
				// Ch is written plus one, so channel 0 appears as 1.
				Write(settingText, "Channel", ctxt.Parameter.Ch + 1);
				Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
				Write(settingText, "Calibration", FromBoolCalibration((!ctxt.Parameter.CalibrationValue.IsEmpty)));
				Write(settingText, "Y Label", (ctxt.Parameter.Axis.IsFreqAxisDBDisplay ? "dB" : ctxt.Parameter.Axis.TimeAxisYUnit));
				Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
				Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));
				Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));
				Write(settingText, "HPF Cutoff Frequency", FromCutOff(from, isLeqValue, ctxt.Parameter.Analysis.HPFCutOff, ctxt.Parameter.Analysis.HPFAttenuation));
				Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.Analysis.HPFAttenuation));
				Write(settingText, "LPF Cutoff Frequency", FromCutOff(from, isLeqValue, ctxt.Parameter.Analysis.LPFCutOff, ctxt.Parameter.Analysis.LPFAttenuation));
				Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.Analysis.LPFAttenuation));
				Write(settingText, "Dif-Int Filter", FromIntegralDifferential(ctxt.Parameter.Analysis.IntegralDifferential));
				Write(settingText, "Analysis", ctxt.Parameter.Analysis.FreqAnalysisType);
				Write(settingText, "Frequency Weighting", FromFrequencyWeighting(ctxt.Parameter.Analysis.FreqFrequencyWeighting));
				Write(settingText, "Time Weighting", FromTimeWeighting(ctxt.Parameter.Analysis.FreqTimeWeighting));
				Write(settingText, "Band Width", FromBandWidth(ctxt.Parameter.Analysis.BandWidth));
				Write(settingText, "Max Type", FromMaxType(ctxt.Parameter.Analysis.MaxTypeOct));
				Write(settingText, "Calc POA", FromBoolOnOff(ctxt.Parameter.Analysis.IsPOA));
				// The octave band width uses PoaRangeOct; every other band width uses the
				// third-octave range.
				var selectedPoa = ctxt.Parameter.Analysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND
				                  	? ctxt.Parameter.Analysis.PoaRangeOct
				                  	: ctxt.Parameter.Analysis.PoaRangeOct3rd;
				Write(settingText, "POA Upper Frequency", selectedPoa.Max);
				Write(settingText, "POA Lower Frequency", selectedPoa.Min);
				Write(settingText, "Frequency Weighting Calc", FromCalcFrequencyWeighting(ctxt.Parameter.StatsFrequencyWeighting));
				Write(settingText, "Dif-Int Calc", FromIntegralDifferential(ctxt.Parameter.StatsIntegralDifferential));
				Write(settingText, "Cursor Time", FromDateDetail(ctxt.Parameter.TimeGraphCursor.X));
				Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));
				Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
				// N1 to N5 come from the shared dialog info, not from the channel; only N5 goes
				// through FromLevel.
				Write(settingText, "N1", app.DialogInfo.TimeRateN1);
				Write(settingText, "N2", app.DialogInfo.TimeRateN2);
				Write(settingText, "N3", app.DialogInfo.TimeRateN3);
				Write(settingText, "N4", app.DialogInfo.TimeRateN4);
				Write(settingText, "N5", FromLevel(app.DialogInfo.TimeRateN5));
			}
			w.Write(settingText.ToString());
		}
		
		/// <summary>
		/// 計算結果を書き込む
		/// </summary>
		/// <param name="w"></param>
		/// <param name="ctxt"></param>
		protected override void WriteCalcData(System.IO.StreamWriter w, ChannelContext ctxt)
		{
			// Built only once; later calls replay the cached text.
			if (calcText == null) {
				var from = From.Level;
				var isLeqValue = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
				
				// The L-N statistics are printed only when the calc range spans at least 600000000
				// in the range's own units; otherwise their cells read "-----".
				var isNotDisableLN5 = ctxt.Parameter.TimeGraphCalcRange.End - ctxt.Parameter.TimeGraphCalcRange.Start >= 600000000L;
				calcText = new System.Text.StringBuilder();
				Write(calcText, "[Calc Data]");
				// The L-N headers use the dialog rates, so N1 = 10 gives "L10", while N5 uses one
				// decimal, so 5 gives "L5.0".
				Write(calcText, "BandData", "LP", "Leq", "LE", "Lmax", "Lmin", string.Format("L{0}", app.DialogInfo.TimeRateN1), string.Format("L{0}", app.DialogInfo.TimeRateN2), string.Format("L{0}", app.DialogInfo.TimeRateN3), string.Format("L{0}", app.DialogInfo.TimeRateN4), string.Format("L{0:0.0}", app.DialogInfo.TimeRateN5));

				// Falls back to recomputing the band frequencies from the channel parameters when
				// the calc context has none.
				var _frequencies = ctxt.FreqOctCalcContext.Freq ??
					new OctaveData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
				var calc = ctxt.FreqOctCalcContext;
				var maxType = ctxt.Parameter.Analysis.MaxTypeOct;
				// Bar entries followed by Line entries. The code reads datum[0] for AP, datum[1]
				// for POA and datum[i+2] for band i, so it needs at least two more entries than
				// there are bands.
				var datum = 
					ctxt.FreqOctCursorContext.Bar
					.Concat(ctxt.FreqOctCursorContext.Line)
					.ToArray();
				
				var isNotDisable = false;
				// Leq, LE, Lmax and Lmin are shown only when the calc range starts at or after 0
				// and ends after 0. The cursor level in the LP column is written either way, and
				// when IsPOA is off every POA cell is "----".
				if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0) {
					isNotDisable = true;
				}
				
				// AP
				Write(calcText, "AP",
                                FromLevel(from, isLeqValue, datum[0].Y),
                                isNotDisable ? FromLevel(from, isLeqValue, calc.leqValues[0]) : "-----",
                                isNotDisable ? FromLevel(from, isLeqValue, calc.leValues[0]) : "-----",
				                isNotDisable ? FromLevel(from, isLeqValue, calc.lmaxValues[0]) : "-----",
								isNotDisable ? FromLevel(from, isLeqValue, calc.lminValues[0]) : "-----",
                                isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln1Values[0]) : "-----",
								isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln2Values[0]) : "-----",
								isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln3Values[0]) : "-----",
								isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln4Values[0]) : "-----",
								isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln5Values[0]) : "-----"
				);

				// POA
				Write(calcText, "POA",
                                (!ctxt.Parameter.Analysis.IsPOA) ? "----" : FromLevel(from, isLeqValue, datum[1].Y),
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisable ? FromLevel(from, isLeqValue, calc.leqValues[1]) : "----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisable ? FromLevel(from, isLeqValue, calc.leValues[1]) : "----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisable ? FromLevel(from, isLeqValue, calc.lmaxValues[1]) : "----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisable ? FromLevel(from, isLeqValue, calc.lminValues[1]) : "----",
                                (!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln1Values[1]) : "-----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln2Values[1]) : "-----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln3Values[1]) : "-----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln4Values[1]) : "-----",
								(!ctxt.Parameter.Analysis.IsPOA) ? "----" : isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln5Values[1]) : "-----"
				);

				// One row per band, labelled with the frequency in the current culture; its values
				// sit two places after AP and POA in each array.
				for (var i = 0; i < _frequencies.Length; i++) {
					var text = string.Format("{0}", _frequencies[i]);
                    Write(calcText, text,
                                    FromLevel(from, isLeqValue, datum[i + 2].Y),
                                    isNotDisable ? FromLevel(from, isLeqValue, calc.leqValues[i + 2]) : "-----",
                                    isNotDisable ? FromLevel(from, isLeqValue, calc.leValues[i + 2]) : "-----",
                                    isNotDisable ? FromLevel(from, isLeqValue, calc.lmaxValues[i + 2]) : "-----",
                                    isNotDisable ? FromLevel(from, isLeqValue, calc.lminValues[i + 2]) : "-----",
                                    isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln1Values[i + 2]) : "-----",
								    isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln2Values[i + 2]) : "-----",
								    isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln3Values[i + 2]) : "-----",
								    isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln4Values[i + 2]) : "-----",
								    isNotDisableLN5 ? FromLevel(from, isLeqValue, calc.ln5Values[i + 2]) : "-----"
                    );
				}
			}
			// Replays the cached table, so later calls write the first context's results.
			w.Write(calcText.ToString());
		}

		/// <summary>
		/// Dataヘッダ部分を作成
		/// </summary>
		/// <param name="w"></param>
		/// <param name="ctxt"></param>
		protected override void WriteDataHeader(System.IO.StreamWriter w, ChannelContext ctxt)
		{
			// With the Tshort option off no header is written, matching WriteData, which then
			// writes no rows.
			if (!ctxt.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq) {
				return;
			}
			var frequencies = 
				ctxt.FreqOctCalcContext.Freq ??
					new OctaveData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
			WriteData(w, "[Tshort Data]");
			// The header has the columns Time, AP, POA, then one per frequency; three bands give
			// six columns.
			WriteData(w, "Time", new[] { "AP", "POA" }
				.Concat(frequencies.Select(x => string.Format("{0}", x))).ToArray());
		}

		/// <summary>
		/// Dataを保存
		/// </summary>
		/// <param name="ctxt"></param>
		protected override bool WriteData(ChannelContext ctxt)
		{
			// Returns false with progress at 100 and nothing written. The method returns true only
			// when cancelled mid-loop.
			if (!ctxt.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq) {
				Progress = 100;
				return false;
			}
			var extension = GetExtension();
			// Sets both thread cultures so dates and numbers are formatted with Culture; this
			// change stays on the thread after the method returns.
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
			var from = From.Level;
			var isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
			var index = 0;
			// Opens the stream for index 0 before the loop; each completed record fetches it again
			// with the current index.
			var w = GetStream(ctxt, index, extension);
			var parameter = ctxt.Parameter.ToCalcParameter(ctxt.Project);
			var data = new OctaveData(parameter);
			var order = new VenusCore.Gears.Calc.CalcOrder() {
				Start = parameter.TimeGraphCalcRange.Start,
				End = parameter.TimeGraphCalcRange.End,
				Files = parameter.Files,
				ReadMode = parameter.ReadMode
			};
			// Each point carries a time in X and a level in Z; Y is not used below.
			var valueSource = data.GetData(0, order, (x, y, z) => new Calculations.Actions.TPoint3D() { X = x, Y = y, Z = z });

			var frequencies = data.Freq;
			var values = new double[frequencies.Length];
			long counter = 0;
			double poa = 0;
			foreach (var item in valueSource) {
				if (isCancel) return true;
				Progress = data.CalcProgressValue;
				// Position within a record of bands+1 values. With 3 bands, counters 0,4,8… hold
				// the leading value and 1–3 fill values[0..2].
				var i = counter % (frequencies.Length + 1);
				if (i == 0) {
					poa = item.Z;
				} else {
					values[i - 1] = item.Z;
				}
				counter++;
				// A record is complete when counter reaches a multiple of bands+1; a trailing
				// partial record is never written.
				if ((counter % (frequencies.Length + 1)) == 0) {
					// POA is computed from this record's band values using the lower and upper POA
					// bounds taken from the channel parameters.
					var poaValueByDecibel =
						Parameters.Functions.GetPoa(values,
						                            Parameters.Functions.GetPoaLower(ctxt.Parameter),
						                            Parameters.Functions.GetPoaUpper(ctxt.Parameter)
						                           );
					w = GetStream(ctxt, index, extension);
					// The row time is the X of the record's last point. The record's leading value
					// goes in the AP column, followed by the computed POA, or "----" when IsPOA is
					// off, and the band values.
					WriteData(w, FromDateDetail(item.X), new[] {
					          	            	FromdBFreq(from, isdB, poa),
					          	            	ctxt.Parameter.Analysis.IsPOA ? FromdBFreq(from, isdB, poaValueByDecibel) : "----"
					          	            }.Concat(values.Select(_ => FromdBFreq(from, isdB, _))).ToArray());	
					// Counts written rows; each new row passes the updated index to GetStream.
					index++;
				}
			}
			return false;
		}

		/// <summary>
		/// Nothing extra is needed on cancel, because the WriteData loop checks isCancel itself.
		/// </summary>
		protected override void CancelFunc()
		{
		}

		protected override double GetRatio()
		{
			return RATIO_TEXT_FREQ_OCT;
		}

		/// <summary>
		/// The index is zero-padded to four digits, so graph "G1", index 3 and extension "txt" give
		/// "G1_OCT_0003.txt"; indexes above 9999 just print wider.
		/// </summary>
		protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
		{
			// ファイル名は graphname_OCT_index.extension
			return string.Format("{0}_OCT_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
		}
	}
}
