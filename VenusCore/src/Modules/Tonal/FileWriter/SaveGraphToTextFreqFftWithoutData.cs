/*
 * Writes FFT frequency graph output as text through the writer of its base class. Save resets the
 * cancel flag, progress and output state, builds quoted cell formats from the separator character,
 * and creates an empty .tmp file beside the output folder. It then opens the stream for index 0,
 * finishes through AfterFunc and reports false to the callback. The overrides set the number
 * formats: dB to two decimals, linear values in exponential form, and levels and cut-offs to six
 * decimals.
 */
using System.IO;
using VenusCore.Gears.SaveProcess;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.Tonal.FileWriter {
	public class SaveGraphToTextFreqFftWithoutData : SaveGraphToTextFreqFft, ISaveGraphToText {
		private System.IFormatProvider formatProvider;
		public SaveGraphToTextFreqFftWithoutData(char textType, System.IFormatProvider formatProvider) {
			this.formatProvider = formatProvider;
			this.TextType = textType;
			this.CharCode = System.Text.Encoding.UTF8;
		}
		public override void Save(string folder, Contexts.ChannelContext ctxt, Parameters.ApplicationSetting appSetting, string calibrateTxt, System.Action<bool> NotifyCompleteSave, bool isTLong = false) {
			this.chcontext = ctxt;
			this.app = appSetting;
			this.folder = folder;
			this.isCancel = false;
			this.Progress = 0;
			this.formatNotSeparate = "\"{0}\"";
			// Each cell is quoted, so with TextType ',' the separated form is ,"{0}".
			this.formatWithSeparate = $"{TextType}{formatNotSeparate}";
			var extension = GetExtension();

			// The builder starts with room for 2,097,152 characters.
			this.writeBuilder = new System.Text.StringBuilder(2 * 1048576);
			CalibrateTxt = calibrateTxt;

			this.GetXMLString = ctxt.Project.GetXMLString;

			var p = new DirectoryInfo(folder).Parent;
			// The file takes its name from the output folder's parent, so a folder under run gives
			// run.tmp. File.Create empties any existing file, and Close releases the handle at
			// once.
			string temPath = p.FullName + ".tmp";
			File.Create(temPath).Close();

			GetStream(ctxt, 0, extension, isTLong);

			Extensions.TraceLog(this, "start Write DataBlock");
			AfterFunc(usedCancel: false);

			settingText = null;
			calcText = null;
			NotifyCompleteSave?.Invoke(false);
		}
		/// <summary>
		/// チャンネル+波形番号付き
		/// </summary>
		public string GetWriteFilePathWrapper(int index, Contexts.ChannelContext ctxt, string extension) {
			var filePath = GetWriteFilePath(index, ctxt, extension);
			// 保存時に付与した末尾5文字を取り除く。
			var fName = Path.GetFileNameWithoutExtension(filePath);
			// The name must have at least five characters, or Remove throws
			// ArgumentOutOfRangeException. The extension is rejoined after a dot.
			fName = fName.Remove(fName.Length -5 );
			filePath = Path.Combine(Path.GetDirectoryName(filePath), $"{fName}.{extension}");
			return filePath;
		}

		protected override string FromdBFreq(Calibrator.From from, bool isdB, double v, Parameter p = null) {
			if (isdB) {
				// 小数点第2位
				return GetCalibrationValue(from, isdB, v,p).ToString("0.00",formatProvider);
			} else {
				// 小数点以下の有効数字2桁
				return Extends.ConvertExponentialForm(GetCalibrationValue(from, isdB, v,p), CONVERT_TYPE.TYPE_DETAIL);
			}
		}
		protected override string FromLevelFFT(double v) {
			// 小数点第6位
			return v.ToString("f6",formatProvider);
		}
		protected override string FromCutOff(Calibrator.From from, bool isdB, double v, Parameters.Attenuation attenuation) {
			if (attenuation != Attenuation.None)
				// 小数点第6位
				return v.ToString("0.000000",formatProvider);
			else
				return "----";
		}
		protected override void WriteDataHeader(StreamWriter w, Contexts.ChannelContext ctxt) {
			WriteData(w, "[Tshort Data]");
		}
	}
}
