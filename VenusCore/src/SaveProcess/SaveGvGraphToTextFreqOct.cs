/*
 * Specializes the GV band-level writer for the frequency octave view. The constructor sets
 * OutputKind to Feq, so the inherited settings block records the frequency analysis type and the
 * cursor time. Its summary table adds an instantaneous column, read from the cursor bars and
 * lines, ahead of the average, maximum and minimum columns. The time-step rows and their header
 * are written only when the application option to output them with frequency graphs is on. The
 * rows themselves come unchanged from the base class, under a different file name.
 */
using System;
using System.Text;
using System.Linq;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using System.IO;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.ContextMaker.Oct.Interface;

namespace VenusCore.Gears.SaveProcess
{
	internal class SaveGvGraphToTextFreqOct : SaveGvGraphToTextBandLevel
	{

		public SaveGvGraphToTextFreqOct()
		{
			this.OutputKind = TimeFreqKind.Feq;
		}

		#region	初期化
		protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
		{

			base.WriteSetting(w, ctxt);
		}
		#endregion

		protected override void WriteCalcData( StreamWriter w, ChannelContext ctxt)
		{
			// This is cached in this class's own calcText field, which is separate from the
			// private one in the base class, and is built only once.
			if(calcText == null){
				var cali = From.Level;
				bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
				this.calcText = new StringBuilder();

				Write(this.calcText, "[Calc Data (GV)]");
				Write(this.calcText, "BandData", this.m_xml.GetXMLString("RESOURCE_BASIC_GVINST", this.isJapanease), this.m_xml.GetXMLString("RESOURCE_BASIC_GVAVE", this.isJapanease), this.m_xml.GetXMLString("RESOURCE_BASIC_GVMAX", this.isJapanease), this.m_xml.GetXMLString("RESOURCE_BASIC_GVMIN", this.isJapanease));
				var freq = ctxt.FreqOctCalcContext.Freq ?? new VenusCore.Gears.Data.OctaveData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
				IOctCalcContext octCalcContext = ctxt.FreqOctCalcContext;
				// Bar and line cursor points are joined into one array indexed like the level
				// arrays: 0 for AP, 1 for POA and i + 2 for band i.
				FPoint[] cursorData = ctxt.FreqOctCursorContext.Bar.Concat(ctxt.FreqOctCursorContext.Line).ToArray();
				var maxType = ctxt.Parameter.AnalysisOrGvAnalysis.MaxTypeOct;

                bool calcFlag = false;
                if (0 <= ctxt.Parameter.TimeGraphCalcRange.Start && 0 < ctxt.Parameter.TimeGraphCalcRange.End)
                {
                    calcFlag = true;
                }

				// The instantaneous cursor value is calibrated and formatted without checking
				// calcFlag, so it appears even when the level cells show "-----".
				Write(this.calcText, "AP", Functions.GetFormattedValue(Calibrator.Calibrator.GetCalibrationValue(ctxt.Parameter, cali, isdB, cursorData[0].Y), isdB), 
												calcFlag ? FromLevel(cali, isdB, octCalcContext.leqValues[0]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lmaxValues[0]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lminValues[0]) : "-----"
											);
				Write(this.calcText, "POA", ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? Functions.GetFormattedValue(Calibrator.Calibrator.GetCalibrationValue(ctxt.Parameter, cali, isdB, cursorData[1].Y), isdB) 
												: "----",
												ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? calcFlag ? FromLevel(cali, isdB, octCalcContext.leqValues[1]) : "-----" 
												: "----",
												ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? calcFlag ? FromLevel(cali, isdB, octCalcContext.lmaxValues[1]) : "-----"
											: "----",
												ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA
												? calcFlag ? FromLevel(cali, isdB, octCalcContext.lminValues[1]) : "-----"
												: "----"
										);

				for (int i = 0; i < freq.Length; i++) {
					var s = string.Format("{0}", freq[i]);
					Write(this.calcText, s, Functions.GetFormattedValue(Calibrator.Calibrator.GetCalibrationValue(ctxt.Parameter, cali, isdB, cursorData[i + 2].Y), isdB), 
												calcFlag ? FromLevel(cali, isdB, octCalcContext.leqValues[i + 2]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lmaxValues[i + 2]) : "-----",
												calcFlag ? FromLevel(cali, isdB, octCalcContext.lminValues[i + 2]) : "-----"
				            );
				}
			}
			w.Write(this.calcText.ToString());
		}

		#region	データ
		protected override void WriteDataHeader( StreamWriter w, ChannelContext ctxt )
		{
			// When the option is off, no data header is written.
			if (!ctxt.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq) {
				return;
			}

			base.WriteDataHeader(w, ctxt);
		}

		protected override bool WriteData( ChannelContext ctxt)
		{
			// When the option is off, no rows are written. Progress is set to 100 and false is
			// returned, so the skip is not reported as a cancel.
			if (!ctxt.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq) {
				Progress = 100.0;
				return false;
			}

			return base.WriteData(ctxt);
		}
		#endregion

		#region　ファイル作成処理
		protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
		{
			// Uses the same zero-padded pattern as the base class, so index 12 gives
			// GraphName_GV_OCT_0012 plus the extension.
			return string.Format( "{0}_GV_OCT_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
		}
		#endregion

		StringBuilder calcText;
	}
}
