/*
 * Writes a GV level graph as a text file, reusing the wave writer's settings block and replacing
 * its calculation and data sections with level-based ones. WriteSetting runs the base output first
 * and then picks a level CalcKind. WriteCalcData passes that kind to SetCalcHeaderString so the
 * header labels line up with the Leq, Lmax and Lmin values written under them. WriteData streams
 * level points into numbered files, shifting integrated data by 60 dB.
 */
using System;
using System.IO;
using System.Text;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
	/// <summary>
	/// GVレベル図結果のテキストファイルを出力する。
	/// </summary>
	public class SaveGvGraphToTextLevel : SaveGvGraphToTextWave
	{
		/// <summary>
		/// 出力時の団旗情報出力キー
		/// </summary>
		[NonSerialized]
		StringBuilder settingText;

		/// <summary>
		/// 出力時の演算出力キー
		/// </summary>
		[NonSerialized]
		StringBuilder calcText;

		/// <summary>
		/// 時間重み付け
		/// </summary>
		[NonSerialized]
		string timeweighting;

		/// <summary>
		/// 情報を出力する。
		/// </summary>
		/// <param name="w">出力するストリーム。</param>
		/// <param name="ctxt">チャンネルコンテキスト。</param>
		protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
		{
			// The base call writes the "[Settings (GV)]" block and fills the PPV header text. On
			// its first run it also sets a wave CalcKind, which the checks below overwrite, so
			// they must come after this call.
			base.WriteSetting(w, ctxt);

			// 計算はWave同様GvAnalysis情報を利用する
			if (this.settingText == null)
			{
				// 出力情報文字列生成
				this.settingText = new StringBuilder();
			}

			// The builder is created empty here, so this write adds no text to the stream.
			w.Write(this.settingText.ToString());

			// パラメータセットから、演算の種類＆値の種類を切り替える
			IGvAnalysisParameter pGv = chcontext.Parameter.GvAnalysis;

			// Level
			// KB-FastMax
			if (pGv.IsEnabled && pGv.Iso_Din == Standard.DIN && pGv.Dimensional == Dimmention.Vel && pGv.DispTimeFrequencyWeighting == DispFrequencyWeighting.KB)
			{
				this.WriteCalcKind = CalcKind.LevelKB;
			}
			// Veff-FastMax
			else if (pGv.IsEnabled && pGv.Iso_Din == Standard.SBR && pGv.Dimensional == Dimmention.Vel && pGv.DispTimeFrequencyWeighting == DispFrequencyWeighting.Hv)
			{
				this.WriteCalcKind = CalcKind.LevelVeff;
			}
			else
			{
				this.WriteCalcKind = CalcKind.LevelOthers;
			}

			// 時間重み付けを取得し、"ふぁすとLevel"などの表記のゆれをなくして値を保存しておく
            timeweighting = pGv.GetTimeWeightStr(pGv.TimeWeighting).Replace(" ", "");
		}

		/// <summary>
		/// Builds the calculation block on the first call and caches it in calcText, so later calls
		/// write the same text. The values are always converted as levels.
		/// </summary>
		protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
		{
			if (this.calcText == null)
			{
				VenusCore.Gears.Calibrator.From from = VenusCore.Gears.Calibrator.From.Level;    // 強制的にレベルを対象とする
				bool isdB = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;

				// 演算結果文字列のインスタンスを生成する。
				this.calcText = new StringBuilder();
				// 演算結果
				Write(this.calcText, "[Calc Data (GV)]");
				SetCalcHeaderString(this.calcText, this.WriteCalcKind);

				bool hasValue = false;
				// Values count as present only when the calc range starts at 0 or later and ends
				// after 0; a Start of -1 or an End of 0 makes all three values print as "-----".
				if ((ctxt.Parameter.TimeGraphCalcRange.Start >= 0L) && (ctxt.Parameter.TimeGraphCalcRange.End > 0L))
				{
					hasValue = true;
				}

				ValueChangeHelpClass vchc = new ValueChangeHelpClass(hasValue, "-----");
				
				// 演算結果、共通で必要その1
				Write(this.calcText, vchc.GetValue(FromLevel(from, isdB, ctxt.LevelCalcContext.leqValues, (Parameter)null)),
									vchc.GetValue(FromLevel(from, isdB, ctxt.LevelCalcContext.lmaxValues, (Parameter)null)),
									vchc.GetValue(FromLevel(from, isdB, ctxt.LevelCalcContext.lminValues, (Parameter)null))
				);
			}
			w.Write(this.calcText.ToString());
		}

		/// <summary>
		/// データのヘッダ情報を出力する
		/// </summary>
		protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
		{
			WriteData(w, "[Tshort Data (GV)]");
			WriteData(w, "Time", "Level");
		}

		/// <summary>
		/// データ情報を出力する。
		/// </summary>
		/// <param name="ctxt">チャンネルコンテキスト。</param>
		protected override bool WriteData(ChannelContext ctxt)
		{
			string extention = GetExtension();
			VenusCore.Gears.Calibrator.From from = VenusCore.Gears.Calibrator.From.Level;    // 強制的にレベルを対象とする
			bool isdB = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;

			// 指数表記の.を.ではなく、JAVAの仕様に合わせる
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;

			// データ取得用パラメータ
			VenusCore.Gears.Calc.Interface.ICalcParameter param = ctxt.Parameter.ToCalcParameter(ctxt.Project);
			// データ取得
			LevelData rfd = new LevelData(param);

            // The points span the monitor selection range, not the calc range behind the
            // statistics, so the data section can cover more time than the calc values.
            CalcOrder data = new CalcOrder()
            {
                Start = ctxt.Parameter.MonitorSelectRange.Start,
                End = ctxt.Parameter.MonitorSelectRange.End,
                Files = param.Files,
                ReadMode = param.ReadMode
            };
			// データを１個ずつ取得する
			var v = rfd.GetData<VenusCore.Gears.DataPoint<long, double>>(0, data, (l, d) => { return new VenusCore.Gears.DataPoint<long, double>(l, d); });

			// データを書き出す
			int count = 0;
			// Each point becomes one Time/Level line. Cancellation is checked before each point
			// and makes the method return true; a full run returns false.
			foreach (var x in v)
			{
				// キャンセルされていたら終了
				if (isCancel)
				{
					return true;
				}

				// 進捗更新
				Progress = rfd.CalcProgressValue;

				// データ取得
				double _y = x.Y;
				if ((param.IntegralDifferential == IntegralDifferential.Integral1) || (param.IntegralDifferential == IntegralDifferential.Integral2))
				{
					// 20 * log10(1000) is 60 dB, the level equivalent of the factor 1000 that the
					// wave writer applies to integrated data, so 40 dB is written as 100 dB.
					_y += 20 * Math.Log10(1000);
				}

				// 書き込むストリームを取得
				StreamWriter ws = GetStream(ctxt, count, extention);

				// データを洗濯して書き込む
				WriteData(ws, FromDateDetail(x.X, null), FromdBFreq(from, isdB, _y, null));             // データ(GV)
				count++;
			}
			return false;
		}

		/// <summary>
		/// 演算結果文字列設定メソッド
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="ck"></param>
		protected override void SetCalcHeaderString(StringBuilder sb, CalcKind ck)
		{
			WriteWithoutNewLine(sb, this.m_xml.GetXMLString("CalcgridItem_Effective", this.isJapanease));
			WriteDelimiter(sb);

			// ここで変わってくる
			switch (ck)
			{
				case CalcKind.LevelKB:
					string s = string.Empty;
					// timeweighting holds the time weighting text with spaces removed. "F" gets a
					// fixed label; any other value is passed as the argument of the label's format
					// string.
					if (timeweighting == "F")
					{
						s = this.m_xml.GetXMLString("CalcgridItem_KBFMax", this.isJapanease);
					}
					else
					{
						s = string.Format(this.m_xml.GetXMLString("CalcgridItem_KBXMax", this.isJapanease), timeweighting);
					}
					WriteWithoutNewLine(sb, s);
					break;
				case CalcKind.LevelVeff:
					string ss = string.Empty;
					if (timeweighting == "F")
					{
						ss = this.m_xml.GetXMLString("CalcgridItem_VeffMax", this.isJapanease);
					}
					else
					{
						ss = string.Format(this.m_xml.GetXMLString("CalcgridItem_VeffMaxX", this.isJapanease), timeweighting);
					}
					WriteWithoutNewLine(sb, ss);
					break;
				case CalcKind.LevelOthers:
					WriteWithoutNewLine(sb, this.m_xml.GetXMLString("CalcgridItem_MaxValue", this.isJapanease));
					break;
				// Non and the wave kinds add no label, but the delimiter below still follows,
				// leaving that column empty.
				default:
					break;
			}

			WriteDelimiter(sb);

			Write(sb, this.m_xml.GetXMLString("CalcgridItem_MinValue", this.isJapanease));
		}

		protected override double GetRatio()
		{
			return SaveGraphToTextBase.RATIO_TEXT_LEVEL;
		}

		/// <summary>
		/// 外部キャンセル時の処理を行う。
		/// </summary>
		protected override void CancelFunc()
		{
		}

		/// <summary>
		/// ファイルのパスを取得する。
		/// </summary>
		/// <param name="index">ファイル番号。</param>
		/// <param name="ctxt">チャンネルコンテキスト。</param>
		/// <param name="extension">拡張子。</param>
		protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
		{
            // The index is zero-padded to four digits: graph "G1", index 3 and extension "txt"
            // give "G1_GV_Level_Tshort_0003.txt".
            return string.Format("{0}_GV_Level_Tshort_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
		}
	}
}
