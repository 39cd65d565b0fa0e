/*
 * Writes GV band-level results for one channel as text in three parts: a settings block, a
 * calculation summary table, and per-time rows of band levels. The settings and summary blocks are
 * each built once into a StringBuilder on first use, and that cached text is written on every
 * later call. The data rows come from streaming octave data, where each time step arrives as one
 * overall value followed by one value per band. A row is written only after a full group has been
 * collected. OutputKind decides which analysis type is recorded in the settings and whether the
 * cursor time is included.
 */
using System;
using System.Text;
using System.Linq;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using System.IO;
using System.Threading;

using VenusCore.Gears.ContextMaker.Oct.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calibrator;

namespace VenusCore.Gears.SaveProcess
{
	internal class SaveGvGraphToTextBandLevel : SaveGraphToTextBandLevel
	{

		#region	初期化
		protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
		{

			// The block is built only on the first call; later calls reuse the cached text, even
			// when given a different context.
			if(settingText == null){
				bool isDb = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;

				this.settingText = new StringBuilder();

				Write(settingText, "[Settings (GV)]");
				Write(settingText, "Graph", ctxt.Parameter.GraphName);
				Write(settingText, "File Name", ctxt.Parameter.Files);
				Write(settingText, "Channel", GetChannelName(ctxt.Parameter));
				Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
				Write(settingText, "Calibration", FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
                // The label is "dB" whenever the frequency axis shows dB; otherwise GetAxisYUnit
                // may return an empty string.
                Write(settingText, "Y Label", ctxt.Parameter.Axis.IsFreqAxisDBDisplay ? "dB" : GetAxisYUnit(ctxt.Parameter));
				var calibrationcal = new CalibrationValuesCalculator();
				// The unit part can be empty, which leaves a trailing space after the reference
				// value.
				Write(settingText, "dB Reference Value", calibrationcal.GetReferenceValue(ctxt.Parameter.CalibrationValue) + " " + GetdBReferenceValueUnit(calibrationcal, ctxt.Parameter));
                Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
				Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));
				Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));
				Write(settingText, "HPF Frequency", ToHPFString(ctxt.Parameter.GvAnalysis.HPF, ctxt.Parameter.GvAnalysis.HPFAttenuation, ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown));
				Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.GvAnalysis.HPFAttenuation));
				Write(settingText, "LPF Frequency", ToLPFString(ctxt.Parameter.GvAnalysis.LPF, ctxt.Parameter.GvAnalysis.LPFAttenuation, ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown));
				Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.GvAnalysis.LPFAttenuation));
				Write(settingText, "Standards", FromStandard(ctxt.Parameter.GvAnalysis.Iso_Din));
				Write(settingText, "Measurement", FromMeasurement(ctxt.Parameter.GvAnalysis.Dimensional));

				// Time output records the time-domain analysis type, and any other kind records
				// the frequency one.
				if (this.OutputKind == TimeFreqKind.Time) {
					Write(settingText, "Analysis", ctxt.Parameter.GvAnalysis.TimeAnalysisType);
				} else {
					Write(settingText, "Analysis", ctxt.Parameter.GvAnalysis.FreqAnalysisType);
				}
				Write(settingText, "Frequency Weighting", FromDispFrequencyWeighting(ctxt.Parameter.GvAnalysis.DispFreqFrequencyWeighting));
				Write(settingText, "Time Weighting", FromTimeWeighting(ctxt.Parameter.GvAnalysis.FreqTimeWeighting));
				Write(settingText, "Band Width", FromBandWidth(ctxt.Parameter.GvAnalysis.BandWidth));
				Write(settingText, "Max Type", FromMaxTypeOct(ctxt.Parameter.GvAnalysis.MaxTypeOct));
				Write(settingText, "Calc POA", FromBoolOnOff(ctxt.Parameter.GvAnalysis.IsPOA));

				// Octave bandwidth uses the octave POA range, and every other bandwidth uses the
				// third-octave range.
				var poa = ctxt.Parameter.GvAnalysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND
					? ctxt.Parameter.GvAnalysis.PoaRangeOct
					: ctxt.Parameter.GvAnalysis.PoaRangeOct3rd;

				Write(settingText, "POA Upper Frequency", poa.Max);
				Write(settingText, "POA Lower Frequency", poa.Min);
				if (OutputKind == TimeFreqKind.Feq) {
					Write(settingText, "Cursor Time", FromDateDetail(ctxt.Parameter.TimeGraphCursor.X));
				}

				Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));
				Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
 

			}

			w.Write(this.settingText.ToString());
		}
		#endregion

		/// <summary>
		/// Builds a table once, with average, maximum and minimum columns filled from the leq, lmax
		/// and lmin arrays of the frequency octave context. In those arrays index 0 is the AP row,
		/// index 1 is the POA row, and bands start at index 2.
		/// </summary>
		protected override void WriteCalcData( StreamWriter w, ChannelContext ctxt)
		{
			if(calcText == null){
				var cali = From.Level;
				bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
				this.calcText = new StringBuilder();

				Write(this.calcText, "[Calc Data (GV)]");
				Write(this.calcText, "BandData", this.m_xml.GetXMLString("RESOURCE_BASIC_GVAVE", this.isJapanease), this.m_xml.GetXMLString("RESOURCE_BASIC_GVMAX", this.isJapanease), this.m_xml.GetXMLString("RESOURCE_BASIC_GVMIN", this.isJapanease));
				// Band frequencies come from the context when it has them; otherwise a new
				// OctaveData computes them from the current parameters.
				var freq = ctxt.FreqOctCalcContext.Freq ?? new OctaveData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
				IOctCalcContext octCalcContext = ctxt.FreqOctCalcContext;
				var maxType = ctxt.Parameter.AnalysisOrGvAnalysis.MaxTypeOct;
				bool calcFlag = false;
				// Levels are shown only when the calc range has a non-negative start and a
				// positive end. For example, Start 0 and End 0 puts "-----" in every level cell.
				if (0 <= ctxt.Parameter.TimeGraphCalcRange.Start && 0 < ctxt.Parameter.TimeGraphCalcRange.End) {
					calcFlag = true;
				}

				Write(this.calcText, "AP",	calcFlag ? FromLevel(cali, isdB, octCalcContext.leqValues[0]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lmaxValues[0]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lminValues[0]) : "-----"
											);
				// When POA is off, every POA cell is "----" (four dashes) whatever calcFlag is;
				// when POA is on, calcFlag chooses between the level and "-----".
				Write(this.calcText, "POA", ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? calcFlag ? FromLevel(cali, isdB, octCalcContext.leqValues[1]) : "-----" 
												: "----",
												ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? calcFlag ? FromLevel(cali, isdB, octCalcContext.lmaxValues[1]) : "-----"
											: "----",
												ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? calcFlag ? FromLevel(cali, isdB, octCalcContext.lminValues[1]) : "-----"
												: "----"
										);

				// Band i reads element i + 2 of each array, so with 3 bands each array needs at
				// least 5 entries.
				for (int i = 0; i < freq.Length; i++) {
					var s = string.Format("{0}", freq[i]);
					Write(this.calcText, s, calcFlag ? FromLevel(cali, isdB, octCalcContext.leqValues[i + 2]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lmaxValues[i + 2]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lminValues[i + 2]) : "-----"
				            );
				}
			}
			w.Write(this.calcText.ToString());
		}
		#region	データ

		/// <summary>
		/// Streams the octave calculation and writes one row per time step: the time, the overall
		/// level, the POA (or "----"), then each band. Returns true when cancelled during the
		/// stream and false when the stream ends.
		/// </summary>
		protected override bool WriteData( ChannelContext ctxt)
		{

            string _extension = GetExtension();
			From cali = From.Level;
			bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
			var linenum = 0;
			var stream = GetStream(ctxt, linenum, _extension);
			// Both culture and UI culture of the current thread are set to this.Culture, so the
			// numbers and times formatted below follow it. The change stays on the thread
			// afterwards.
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;

			var cp = ctxt.Parameter.ToCalcParameter(ctxt.Project);
			var od = new OctaveData(cp);
			CalcOrder co = new CalcOrder() { Start = cp.MonitorSelectRange.Start, End = cp.MonitorSelectRange.End, Files = cp.Files,
				ReadMode = cp.ReadMode };
			var data = od.GetData(0, co, (x, y, z) => new TPoint3D(){ X = x, Y = y, Z = z });
			var freq = od.Freq;
			var calcData = new double[freq.Length];
			long count = 0;
			double aveData = 0;
			foreach (var item in data) {
				//停止チェック
				if (this.isCancel) {
					return true;
				}

				Progress = od.CalcProgressValue;

				var cData = item.Z;
				// Single or double integration adds 20·log10(1000) = 60 dB to every value before
				// it is stored.
				if (cp.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1 || 
					    cp.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2)	{
					cData += 20 * Math.Log10(1000.0);
				}
				// Items arrive in groups of freq.Length + 1. Position 0 holds the overall value,
				// and positions 1..n go to calcData[pos - 1]. With 3 bands, counts 0 to 3 form one
				// group, and the row is written once count reaches 4.
				var pos = count % (freq.Length + 1);
				if (pos == 0) {
					aveData = cData;
				} else {
					calcData[pos - 1] = cData;
				}
				count++;
				if (count % (freq.Length + 1) == 0) {
					// calcData is reused for every group, so POA is computed only after all of its
					// band slots have been overwritten for this step.
					var poa = Functions.GetPoa(calcData, Functions.GetPoaLower(ctxt.Parameter), Functions.GetPoaUpper(ctxt.Parameter));

					// The stream is fetched again with the current row count before each row is
					// written.
					stream = GetStream(ctxt, linenum, _extension);
					WriteData(stream, FromDateDetail(item.X), (new [] { FromdBFreq(cali, isdB, aveData), ctxt.Parameter.GvAnalysis.IsPOA ? FromdBFreq(cali, isdB, poa) : "----" } 
				        .Concat(calcData.Select(x => FromdBFreq(cali, isdB, x))))
						.ToArray());
					linenum++;
				}
			}
			return false;
		}
		#endregion

		#region　ファイル作成処理
		/// <summary>
		/// The index is zero-padded to four digits, so index 7 with extension "txt" gives
		/// GraphName_GV_BandLevel_Tshort_0007.txt.
		/// </summary>
		protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
		{
			return string.Format( "{0}_GV_BandLevel_Tshort_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
		}
		#endregion

		/// <summary>
		/// Returns the time axis Y unit only when the parameter reports a visible frequency unit;
		/// otherwise it returns an empty string.
		/// </summary>
		protected virtual string GetAxisYUnit(Parameter parameter)
		{
			if (!parameter.FreqUnitVisible()) {
				return string.Empty;
			}

			return parameter.Axis.TimeAxisYUnit;
		}

		/// <summary>
		/// Uses the same visibility rule as GetAxisYUnit, but takes the unit from the calibration
		/// value.
		/// </summary>
		protected virtual string GetdBReferenceValueUnit(CalibrationValuesCalculator calibrationcal, Parameter parameter)
		{
			if (parameter.FreqUnitVisible()) {
				return calibrationcal.GetReferenceUnit(parameter.CalibrationValue);
			}
			return string.Empty;
		}

		protected TimeFreqKind OutputKind {
			get { return this.outputKind; }
			set { this.outputKind = value; }
		}

		private TimeFreqKind outputKind;
		/// <summary>
		/// Cached text blocks, built on the first write and never reset in this class.
		/// </summary>
		StringBuilder calcText;
		StringBuilder settingText;
	}
}
