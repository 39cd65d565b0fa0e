/*
 * Writes a channel's filtered graph data as text files under a folder named after the graph, with
 * a "Time Graph" subfolder and, when frequency analysis is on, a "Frequency Graph" subfolder. Save
 * sends work to the time and frequency savers, and each one picks a writer object by analysis
 * type, using the GV analysis settings whenever GV is enabled and the normal analysis settings
 * otherwise. Each writer gets the current thread's culture, the encoding, the text type, the
 * successive time and the project's XML string source before its own Save is called. For
 * successive saves of long-term types, a separate long writer runs after the short one or in its
 * place. Where several writers run, the earlier ones get a no-op callback so the caller's callback
 * goes to the last one.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using VenusCore.Gears;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
	/// <summary>
	/// フィルタ適用後の被演算データを、テキストに保存する
	/// </summary>
	public class SaveGraphToText
	{
		public void Save(string path, ChannelContext ctxt, ApplicationSetting appSetting, bool isSuccessively, long successivelyTime, Encoding charcode, char texttype, string calibrateTxt, Action<bool> NotifyCompleteSave)
		{
			// The graph name becomes a subfolder of path, so each graph writes into its own
			// folder.
			var graphPath = Path.Combine(path, ctxt.Parameter.GraphName);
			// Directory.CreateDirectory does nothing when the folder already exists, so repeated
			// saves reuse it.
			Directory.CreateDirectory(graphPath);
			// With no frequency analysis only the time graph is saved, and it receives the
			// completion callback.
			if (ctxt.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.None) {

				SaveTextTimeGraph(graphPath, ctxt, appSetting, isSuccessively, successivelyTime, charcode, texttype, calibrateTxt, NotifyCompleteSave);

			} else {

				// Here the time save gets a no-op callback, so the caller is notified once, only
				// when the frequency save completes.
				SaveTextTimeGraph(graphPath, ctxt, appSetting, isSuccessively, successivelyTime, charcode, texttype, calibrateTxt, new Action<bool>(c => { })); // 時間グラフは高速保存しない
				// Called after the time save, in the same graph folder, with the caller's
				// callback.
				SaveTextFreqGraph(graphPath, ctxt, appSetting, isSuccessively, successivelyTime, charcode, texttype, calibrateTxt, NotifyCompleteSave);

			}
		}

		private void SaveTextTimeGraph(string graphPath, ChannelContext ctxt, ApplicationSetting appSetting, bool isSuccessively, long successivelyTime, Encoding charcode, char texttype, string calibrateTxt, Action<bool> NotifyCompleteSave)
		{
			// The folder name is fixed, and the folder is created before any writer is built so
			// that the writers can write into it.
			var timeFolder = Path.Combine(graphPath, "Time Graph");
			Directory.CreateDirectory(timeFolder);
            // Long output is made only for successive saves of Level or BandLevel; when GV is
            // enabled, its own setting replaces this and Wave counts too.
            bool isLongFolderExist = isSuccessively && (ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level || ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel);
            if (ctxt.Parameter.GvAnalysis.IsEnabled)
            {
                // This overwrites the non-GV result instead of combining with it; for example, GV
                // enabled with Wave in a successive save gives true even when the normal analysis
                // type is Spectrogram.
                isLongFolderExist = isSuccessively && (ctxt.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave || ctxt.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level || ctxt.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel);
            }
			// The short-term file is skipped only for a successive save of long-term data, unless
			// the option asks for both.
			if (appSetting.OptionParameter.IsOutputTshortWhenTlong || !isSuccessively || !IsTlongData(ctxt.Parameter))
			{
				// Throws for a type outside the four handled ones before any file is written,
				// though timeFolder already exists by then.
				var save = GetSaveTextTimeObject(ctxt);
				save.Culture = Thread.CurrentThread.CurrentCulture;
				save.CharCode = charcode;
				save.TextType = texttype;
				// Non-successive saves pass 0 here; successive saves pass the caller's value
				// unchanged.
				save.SuccessivelyTime = isSuccessively ? successivelyTime : 0;
				// The method itself is handed over as a delegate, so the writer calls it when it
				// needs the XML text.
				save.GetXMLString = ctxt.Project.GetXMLString;
				// When a long save follows, it owns the completion callback and the short save
				// gets a no-op.
				save.Save(timeFolder, ctxt, appSetting, calibrateTxt, isLongFolderExist ? new Action<bool>(c => { }) : NotifyCompleteSave);
			}
			if (isLongFolderExist)
			{
				// Runs after the short-term save, so when both are made they share timeFolder.
				GetSaveTextTimeObjectLong(ctxt, timeFolder, appSetting, successivelyTime, charcode, texttype, calibrateTxt, NotifyCompleteSave);
			}
		}

		/// <summary>
		/// True for the types that have long-term output; OCT frequency analysis also counts. The
		/// GV settings decide this when GV is enabled.
		/// </summary>
		private bool IsTlongData(Parameter p)
		{
            if (!p.GvAnalysis.IsEnabled)
            {
                // Example: Wave time analysis with FFT frequency analysis gives false, so a
                // successive save still writes the short-term file.
                return p.Analysis.TimeAnalysisType == TimeAnalysisType.Level || p.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel || p.Analysis.FreqAnalysisType == FreqAnalysisType.OCT;
            }
            // Unlike the non-GV case, Wave counts as long-term here.
            return p.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave || p.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level || p.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel || p.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT;
        }

		/// <summary>
		/// GV settings take over from the normal analysis whenever GV is enabled. Any type outside
		/// the four listed throws.
		/// </summary>
		private SaveGraphToTextBase GetSaveTextTimeObject(ChannelContext ctxt)
        {
            // GV is checked first, so the normal Analysis settings are ignored whenever GV is
            // enabled.
            if (ctxt.Parameter.GvAnalysis.IsEnabled)
            {
                var timeAnalysisType = ctxt.Parameter.GvAnalysis.TimeAnalysisType;
                switch (timeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        return new SaveGvGraphToTextWave();
                    case TimeAnalysisType.Level:
                        return new SaveGvGraphToTextLevel();
                    case TimeAnalysisType.BandLevel:
                        return new SaveGvGraphToTextBandLevel();
                    case TimeAnalysisType.Spectrogram:
                        return new SaveGvGraphToTextSpectrogram();
                    default:
                        // Spectrogram has a short-term writer in both branches but no long-term
                        // writer in GetSaveTextTimeObjectLong.
                        throw new ArgumentOutOfRangeException("TimeAnalysisType is unknown");
                }
            }
            switch (ctxt.Parameter.Analysis.TimeAnalysisType)
			{
				case TimeAnalysisType.Wave:
					return new SaveGraphToTextWave();
				case TimeAnalysisType.Level:
					return new SaveGraphToTextLevel();
				case TimeAnalysisType.BandLevel:
					return new SaveGraphToTextBandLevel();
				case TimeAnalysisType.Spectrogram:
					return new SaveGraphToTextSpectrogram();
				default:
					throw new ArgumentOutOfRangeException("TimeAnalysisType is unknown");
			}
		}

		/// <summary>
		/// Only the GV path handles Wave; without GV only Level and BandLevel are valid, and
		/// anything else throws.
		/// </summary>
		private void GetSaveTextTimeObjectLong(ChannelContext ctxt, string timeFolder, ApplicationSetting appSetting, long successivelyTime, Encoding charcode, char texttype, string calibrateTxt, Action<bool> NotifyCompleteSave)
        {
            if (ctxt.Parameter.GvAnalysis.IsEnabled)
            {
                var timeAnalysisType = ctxt.Parameter.GvAnalysis.TimeAnalysisType;
                switch (timeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        // SuccessivelyTime is passed as given rather than zeroed, since this path
                        // runs only for successive saves; every long writer also gets true as the
                        // last Save argument.
                        new SaveGraphToTextLinearLong { Culture = Thread.CurrentThread.CurrentCulture, CharCode = charcode, TextType = texttype, SuccessivelyTime = successivelyTime, GetXMLString = ctxt.Project.GetXMLString }.Save(timeFolder, ctxt, appSetting, calibrateTxt, NotifyCompleteSave, true);
                        return;
                    case TimeAnalysisType.Level:
                        new SaveGraphToTextLevelLong { Culture = Thread.CurrentThread.CurrentCulture, CharCode = charcode, TextType = texttype, SuccessivelyTime = successivelyTime, GetXMLString = ctxt.Project.GetXMLString }.Save(timeFolder, ctxt, appSetting, calibrateTxt, NotifyCompleteSave, true);
                        return;
                    case TimeAnalysisType.BandLevel:
                        new SaveGraphToTextBandLevelLongLP { Culture = Thread.CurrentThread.CurrentCulture, CharCode = charcode, TextType = texttype, SuccessivelyTime = successivelyTime, GetXMLString = ctxt.Project.GetXMLString }.Save(timeFolder, ctxt, appSetting, calibrateTxt, NotifyCompleteSave, true);
                        return;
                    default:
                        // Not reached from SaveTextTimeGraph, because isLongFolderExist is true
                        // only for Wave, Level and BandLevel when GV is enabled.
                        throw new ArgumentOutOfRangeException("TimeAnalysisType is unknown");
                }
            }
            switch (ctxt.Parameter.Analysis.TimeAnalysisType)
			{
				// Level uses the same long writer type in both branches; only BandLevel uses the
				// LP variant.
				case TimeAnalysisType.Level:
					new SaveGraphToTextLevelLong { Culture = Thread.CurrentThread.CurrentCulture, CharCode = charcode, TextType = texttype, SuccessivelyTime = successivelyTime, GetXMLString = ctxt.Project.GetXMLString }.Save(timeFolder, ctxt, appSetting, calibrateTxt, NotifyCompleteSave, true);
					return;
				case TimeAnalysisType.BandLevel:
					new SaveGraphToTextBandLevelLongLP { Culture = Thread.CurrentThread.CurrentCulture, CharCode = charcode, TextType = texttype, SuccessivelyTime = successivelyTime, GetXMLString = ctxt.Project.GetXMLString }.Save(timeFolder, ctxt, appSetting, calibrateTxt, NotifyCompleteSave, true);
					return;
				default:
					// Without GV, isLongFolderExist allows only Level and BandLevel, so
					// SaveTextTimeGraph never sends Wave or Spectrogram here.
					throw new ArgumentOutOfRangeException("TimeAnalysisType is unknown");
			}
		}

		private void SaveTextFreqGraph(string graphPath, ChannelContext ctxt, ApplicationSetting appSetting, bool isSuccessively, long successivelyTime, Encoding charcode, char texttype, string calibrateTxt, Action<bool> NotifyCompleteSave)
		{
			var freqFolder = Path.Combine(graphPath, "Frequency Graph");
			Directory.CreateDirectory(freqFolder);
			// A frequency type other than OCT or FFT throws here, after freqFolder has already
			// been created.
			var save = GetSaveTextFreqObject(ctxt);
			save.Culture = Thread.CurrentThread.CurrentCulture;
			save.CharCode = charcode;
			save.TextType = texttype;
			save.SuccessivelyTime = isSuccessively ? successivelyTime : 0;
			save.GetXMLString = ctxt.Project.GetXMLString;
			// The frequency save always gets the callback that Save was given, so in a combined
			// save it is the one that reports completion.
			save.Save(freqFolder, ctxt, appSetting, calibrateTxt, NotifyCompleteSave);
		}

		/// <summary>
		/// The thrown message names TimeAnalysisType although the switch is on FreqAnalysisType.
		/// </summary>
		private SaveGraphToTextBase GetSaveTextFreqObject(ChannelContext ctxt)
        {
            // The GV-disabled case is tested first here, the reverse of the time lookups, but the
            // choice is the same: GV settings apply only when GV is enabled.
            if (!ctxt.Parameter.GvAnalysis.IsEnabled)
            {
                switch (ctxt.Parameter.Analysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.OCT:
                        return new SaveGraphToTextFreqOct();
                    case FreqAnalysisType.FFT:
                        return new SaveGraphToTextFreqFft();
                    default:
                        throw new ArgumentOutOfRangeException("TimeAnalysisType is unknown");
                }
            }
            switch (ctxt.Parameter.GvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.OCT:
                    return new SaveGvGraphToTextFreqOct();
                case FreqAnalysisType.FFT:
                    return new SaveGvGraphToTextFreqFft();
                default:
                    throw new ArgumentOutOfRangeException("TimeAnalysisType is unknown");
            }
        }
	}
}
