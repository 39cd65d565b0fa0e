/*
 * Writes a GV waveform graph as a text file in three stages: a cached settings block, a cached
 * calculation block and the sample data. WriteSetting must run before WriteCalcData, because it
 * fills ppv and WriteCalcKind from the GV parameters. SetCalcHeaderString then reads both to build
 * a header row whose columns match the value row. WriteData reads waveform points over the monitor
 * selection range, scales integrated data by 1000 and writes one Time/Wave line per point until it
 * finishes or is cancelled. Nested helpers substitute "-----" when the calc range is unset and
 * name the calculation kinds shared with the level writer.
 */
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using System;
using System.IO;
using System.Text;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
	/// <summary>
	/// GV波形作図結果のテキストファイルを出力する。
	/// </summary>
	public class SaveGvGraphToTextWave : SaveGraphToTextBase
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
		/// PPVヘッダ
		/// </summary>
		[NonSerialized]
		string ppv;

		/// <summary>
		/// 演算の種類
		/// </summary>
		private CalcKind writeCalcKind = CalcKind.Non;

		/// <summary>
		/// 演算の種類
		/// </summary>
		protected CalcKind WriteCalcKind
		{
			get
			{
				return this.writeCalcKind;
			}
			set
			{
				this.writeCalcKind = value;
			}
		}

		/// <summary>
		/// 情報を出力する。
		/// </summary>
		/// <param name="w">出力するストリーム。</param>
		/// <param name="ctxt">チャンネルコンテキスト。</param>
		protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
		{
			// The settings text, ppv and WriteCalcKind are computed only on the first call; later
			// calls reuse the cached text and kind, even when given a different context.
			if (settingText == null)
			{

				VenusCore.Gears.Calibrator.CalibrationValuesCalculator cvCalculator = new VenusCore.Gears.Calibrator.CalibrationValuesCalculator();

				settingText = new StringBuilder();
				Write(settingText, "[Settings (GV)]");
				Write(settingText, "Graph", ctxt.Parameter.GraphName);
				// The file array is passed as object[] so that each file name is written as its
				// own value.
				Write(settingText, "File Name", (object[])ctxt.Parameter.Files);
				Write(settingText, "Channel", GetChannelName(ctxt.Parameter));
				Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
				Write(settingText, "Calibration", FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
				// The Y label is "dB" in dB display; otherwise it is the axis unit, or an empty
				// string when TimeUnitVisible is false.
				Write(settingText, "Y Label", ctxt.Parameter.Axis.IsTimeAxisDBDisplay == true ? "dB" : GetTimeAxisYUnit(ctxt.Parameter));
				Write(settingText, "dB Reference Value", cvCalculator.GetReferenceValue(ctxt.Parameter.CalibrationValue) + " " + GetdBReferenceValueUnit(cvCalculator, ctxt.Parameter));
				// Data time is the elapsed span from Start to End of the monitor selection.
				Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
				Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start, null));
				Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End, null));
				Write(settingText, "HPF Frequency", ToHPFString(ctxt.Parameter.GvAnalysis.HPF, ctxt.Parameter.GvAnalysis.HPFAttenuation, ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown));
				Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.GvAnalysis.HPFAttenuation));
				Write(settingText, "LPF Frequency", ToLPFString(ctxt.Parameter.GvAnalysis.LPF, ctxt.Parameter.GvAnalysis.LPFAttenuation, ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown));
				Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.GvAnalysis.LPFAttenuation));
				Write(settingText, "Standards", FromStandard(ctxt.Parameter.GvAnalysis.Iso_Din));
				Write(settingText, "Measurement", FromMeasurement(ctxt.Parameter.GvAnalysis.Dimensional));
				Write(settingText, "Analysis", ctxt.Parameter.GvAnalysis.TimeAnalysisType);
				Write(settingText, "Frequency Weighting", FromDispFrequencyWeighting(ctxt.Parameter.GvAnalysis.DispTimeFrequencyWeighting));
				// The Time Weighting row appears only for Level analysis, so the settings block is
				// one row shorter for the other analysis types.
				if (ctxt.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
				{
					Write(settingText, "Time Weighting", FromTimeWeighting(ctxt.Parameter.GvAnalysis.TimeWeighting));
				}
				Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start, null));
				Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End, null));

				// ppv must be set here, before WriteCalcData builds its header row, because
				// SetCalcHeaderString reads it for WaveVel.
				ppv = GetPpvHeaderValue(ctxt.Parameter.GvAnalysis);

				// パラメータセットから、演算の種類＆値の種類を切り替える
				IGvAnalysisParameter pGv = chcontext.Parameter.GvAnalysis;

				// Wave
				if (pGv.IsEnabled && pGv.Dimensional == Dimmention.Acc)
				{
					// Enabled acceleration selects the crest factor, MTVV and VDV columns;
					// velocity selects the PPV column and displacement selects zero-peak and
					// peak-peak. Disabled analysis leaves Non, which adds no extra columns.
					this.WriteCalcKind = CalcKind.WaveAcc;
				}
				else if (pGv.IsEnabled && pGv.Dimensional == Dimmention.Vel)
				{
					this.WriteCalcKind = CalcKind.WaveVel;
				}
				else if (pGv.IsEnabled && pGv.Dimensional == Dimmention.Disp)
				{
					this.WriteCalcKind = CalcKind.WaveDisp;
				}
				else
				{
					this.WriteCalcKind = CalcKind.Non;
				}
			}
			w.Write(settingText.ToString());
		}

		protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
		{
			// Built once and cached like the settings text. The value row must follow the header
			// order: effective value, the kind-specific columns, max, max time, min, min time,
			// average and variance.
			if (this.calcText == null)
			{
				VenusCore.Gears.Calibrator.From from = VenusCore.Gears.Calibrator.From.Wave;    // 強制的に波形を対象とする
				bool isdB = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;

				// 演算結果文字列のインスタンスを生成する。
				this.calcText = new StringBuilder();
				// 演算結果
				Write(this.calcText, "[Calc Data (GV)]");
				SetCalcHeaderString(this.calcText, this.WriteCalcKind);

				// キャッシュから演算データを取り出す
				ILinearCalcContext ilcc = ctxt.LinearCalcContext;

                // 有効値のルートをとっておく
                double d = Math.Sqrt(ilcc.Variance);
                // ルートをとっておいた値の変換
                d = GetCalibrationValue(from, isdB, d, null);

                // 有効値は、波形の場合分散をとる
                if (!isdB)
                {
                    // The square root of the variance is converted and then squared back in linear
                    // display, so the variance column is in converted units: a variance of 4 gives
                    // 2, that 2 is converted, and the result is squared. In dB display the
                    // converted root is written as it is.
                    d = Math.Pow(d, 2);
                }

                bool hasValue = false;
                // A calc range that starts at 0 or later and ends after 0 marks the values as
                // present; otherwise every value in this block prints as "-----".
                if ((ctxt.Parameter.TimeGraphCalcRange.Start >= 0L) && (ctxt.Parameter.TimeGraphCalcRange.End > 0L))
                {
                    hasValue = true;
                }

                ValueChangeHelpClass vchc = new ValueChangeHelpClass(hasValue, "-----");

				// 有効値
                WriteWithoutNewLine(this.calcText, vchc.GetValue(FromdBFreq(from, isdB, ilcc.Rms, null)));
				WriteDelimiter(this.calcText);

				// データの種類によって、表示の値を変化させる
				switch (WriteCalcKind)
				{
					case CalcKind.WaveAcc:
                        // The crest factor is formatted directly rather than through FromdBFreq:
                        // in the detailed exponential form in linear display, and with two
                        // decimals in dB.
                        this.WriteWithoutNewLine(this.calcText,
                                   vchc.GetValue(isdB == false ? ilcc.CrestFactor.ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL) : ilcc.CrestFactor.ToString("0.00")),
                                   vchc.GetValue(FromdBFreq(from, isdB, ilcc.Mtvv, null)),
								   vchc.GetValue(FromdBFreq(from, isdB, ilcc.Vdv, null))
							);
						WriteDelimiter(this.calcText);
						break;
					case CalcKind.WaveVel:
						// Only the PPV value is written here, under the ppv header chosen from the
						// frequency weighting.
						WriteWithoutNewLine(this.calcText, vchc.GetValue(FromdBFreq(from, isdB, ilcc.Ppv, null)));
						WriteDelimiter(this.calcText);
						break;
					case CalcKind.WaveDisp:
						WriteWithoutNewLine(this.calcText, vchc.GetValue(FromdBFreq(from, isdB, ilcc.ZeroToPeak, null)), vchc.GetValue(FromdBFreq(from, isdB, ilcc.PeakToPeak, null)));
						WriteDelimiter(this.calcText);
						break;
					// Non adds no column and no delimiter, matching the header row, which also
					// skips both.
					default:
						break;
				}

                // 共通情報
                Write(this.calcText,
                    vchc.GetValue(FromdBFreq(from, isdB, ilcc.Max, null)),
                    vchc.GetValue(FromDateDetail(ilcc.TimeOfMax.Ticks, null)),
                    vchc.GetValue(FromdBFreq(from, isdB, ilcc.Min, null)),
                    vchc.GetValue(FromDateDetail(ilcc.TimeOfMin.Ticks, null)),
                    vchc.GetValue(FromdBFreq(from, isdB, ilcc.Ave, null)),
                    vchc.GetValue(GetStringValue(isdB, d))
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
			WriteData(w, "Time", "Wave");
		}

		/// <summary>
		/// データ情報を出力する。
		/// </summary>
		/// <param name="ctxt">チャンネルコンテキスト。</param>
		protected override bool WriteData(ChannelContext ctxt)
		{
			string extention = GetExtension();
			VenusCore.Gears.Calibrator.From from = VenusCore.Gears.Calibrator.From.Wave;    // 強制的に波形を対象とする
			bool isdB = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;

			// 指数表記の.を.ではなく、JAVAの仕様に合わせる
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;

			// データ取得用パラメータ
			VenusCore.Gears.Calc.Interface.ICalcParameter param = ctxt.Parameter.ToCalcParameter(ctxt.Project);
			// データ取得
			LinearData rfd = new LinearData(param);
            // The points span the monitor selection range, while the calc block describes the calc
            // range.
            CalcOrder data = new CalcOrder()
            {
                Start = ctxt.Parameter.MonitorSelectRange.Start,
                End = ctxt.Parameter.MonitorSelectRange.End,
                ReadMode = param.ReadMode,
                Files = param.Files
            };

            // データを１個ずつ取得する
            var v = rfd.GetData<VenusCore.Gears.DataPoint<long, double>>(0, data, (l, d) => { return new VenusCore.Gears.DataPoint<long, double>(l, d); });

			// データを書き出す
			int count = 0;
			// Cancellation is checked before each point and makes the method return true; writing
			// all the points returns false.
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
					// Integrated data (Integral1 or Integral2) is multiplied by 1000, so 0.002
					// becomes 2; the level writer adds the matching 60 dB instead.
					_y *= 1000;
				}

				// 書き込むストリームを取得
				StreamWriter ws = GetStream(ctxt, count, extention);

				// データを洗濯して書き込む
				WriteData(ws, FromDateDetail(x.X, null), FromdBFreq(from, isdB, _y, null));               // データ(GV）
				// count is the number of points written so far and is passed to GetStream to pick
				// the stream for the next point.
				count++;
			}
			return false;
		}

		/// <summary>
		/// 外部キャンセル時の処理を行う。
		/// </summary>
		protected override void CancelFunc()
		{
		}

		/// <summary>
		/// 作図結果全体に対する変換プロセスの割合を取得する。
		/// </summary>
		protected override double GetRatio()
		{
			// The share of the whole graph-saving progress that this conversion accounts for.
			return SaveGraphToTextBase.RATIO_TEXT_TEXT_WAVE;
		}

		/// <summary>
		/// ファイルのパスを取得する。
		/// </summary>
		/// <param name="index">ファイル番号。</param>
		/// <param name="ctxt">チャンネルコンテキスト。</param>
		/// <param name="extension">拡張子。</param>
		protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
		{
            // The index is zero-padded to four digits, so graph "G1", index 0 and extension "txt"
            // give "G1_GV_Wave_Tshort_0000.txt".
            return string.Format("{0}_GV_Wave_Tshort_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
		}



		/// <summary>
		/// PPV、PIとトランスバーサルPPVの変わるやつに対処する
		/// </summary>
		/// <returns></returns>
		protected virtual string GetPpvHeaderValue(IGvAnalysisParameter p)
		{
			// Enable check
			if (p.IsEnabled)
			{
				// Acc or Disp -> none
				if (p.Dimensional == Dimmention.Acc || p.Dimensional == Dimmention.Disp)
				{
					return string.Empty;
				}
			}

			// Next citeria
			if (p.IsEnabled && p.Dimensional == Dimmention.Vel)
			{
				// For velocity, Z and Flat share the plain PPV label, and KB, Hv, Wb, Wd and Wm
				// each get their own. Any other weighting, disabled analysis, or acceleration or
				// displacement returns an empty string.
				switch (p.DispTimeFrequencyWeighting)
				{
					case DispFrequencyWeighting.Z:
					case DispFrequencyWeighting.Flat:
						return this.m_xml.GetXMLString("CalcgridItem_Ppv", this.isJapanease);
					case DispFrequencyWeighting.KB:
						return this.m_xml.GetXMLString("CalcgridItem_PpvKB", this.isJapanease);
					case DispFrequencyWeighting.Hv:
						return this.m_xml.GetXMLString("CalcgridItem_PpvHv", this.isJapanease);
					case DispFrequencyWeighting.Wb:
						return this.m_xml.GetXMLString("CalcgridItem_PpvWb", this.isJapanease);
					case DispFrequencyWeighting.Wd:
						return this.m_xml.GetXMLString("CalcgridItem_PpvWd", this.isJapanease);
					case DispFrequencyWeighting.Wm:
						return this.m_xml.GetXMLString("CalcgridItem_PpvWm", this.isJapanease);
				}
			}

			return string.Empty;
		}

		protected virtual string GetTimeAxisYUnit(Parameter parameter)
		{
			if (parameter.TimeUnitVisible())
			{
				// With TimeUnitVisible false the Y label is left empty rather than showing the
				// axis unit.
				return parameter.Axis.TimeAxisYUnit;
			}
			else
			{
				return string.Empty;
			}
		}

		protected virtual string GetdBReferenceValueUnit(CalibrationValuesCalculator calibrationcal, Parameter parameter)
		{
			if (parameter.TimeUnitVisible())
			{
				// Supplies the unit after the value in the "dB Reference Value" row. When
				// TimeUnitVisible is false it returns an empty string, leaving only the value and
				// a trailing space.
				return calibrationcal.GetReferenceUnit(parameter.CalibrationValue);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds the header row from m_xml strings, passing isJapanease with each key. The level
		/// writer overrides this with its own three-column set.
		/// </summary>
		protected virtual void SetCalcHeaderString(StringBuilder sb, CalcKind ck)
		{
			this.WriteWithoutNewLine(sb, this.m_xml.GetXMLString("CalcgridItem_Effective", this.isJapanease));
			WriteDelimiter(sb);
			switch (ck)
			{
				case CalcKind.WaveAcc:
					WriteWithoutNewLine(sb, this.m_xml.GetXMLString("CalcgridItem_CF", this.isJapanease),
											this.m_xml.GetXMLString("CalcgridItem_MTVV", this.isJapanease),
											this.m_xml.GetXMLString("CalcgridItem_VDV", this.isJapanease)
					);
					WriteDelimiter(sb);
					break;
				case CalcKind.WaveVel:
					WriteWithoutNewLine(sb, ppv);
					WriteDelimiter(sb);
					break;
				case CalcKind.WaveDisp:
					WriteWithoutNewLine(sb, this.m_xml.GetXMLString("CalcgridItem_ZeroPeak", this.isJapanease),
											this.m_xml.GetXMLString("CalcgridItem_PeakPeak", this.isJapanease)
					);
					WriteDelimiter(sb);
					break;
				default:
					break;
			}
			Write(sb, this.m_xml.GetXMLString("CalcgridItem_MaxValue", this.isJapanease),
									this.m_xml.GetXMLString("CalcgridItem_MaxTime", this.isJapanease),
									this.m_xml.GetXMLString("CalcgridItem_MinValue", this.isJapanease),
									this.m_xml.GetXMLString("CalcgridItem_MinTime", this.isJapanease),
									this.m_xml.GetXMLString("CalcgridItem_Average", this.isJapanease),
									this.m_xml.GetXMLString("CalcgridItem_Variance", this.isJapanease)
			);
		}

        protected string GetStringValue(bool isdB, double d)
        {
            if (isdB)
            {
                // dB values use two decimals, so 3.14159 becomes "3.14"; linear values use the
                // detailed exponential form.
                return d.ToString("0.00");
            }
            else
            {
                return d.ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL);
            }
        }

		/// <summary>
		/// 演算ヘッダ向けのクラス
		/// </summary>
		protected class ValueChangeHelpClass
		{
			/// <summary>
			/// 値を作成する関数
			/// </summary>
			/// <param name="value"></param>
			/// <returns></returns>
            public string GetValue(string value, bool b, string st)
			{
				// This overload uses the flag and placeholder passed in, not the ones stored at
				// construction.
				if (!b)
				{
					return st;
				}
				return value;
			}

            public string GetValue(string value)
            {
                // Returns noValueString, which both writers set to "-----", when the instance was
                // created without a value.
                if (!this.hasValue)
                {
                    return this.noValueString;
                }
                return value;
            }

            bool hasValue = true;
            string noValueString = string.Empty;

            public ValueChangeHelpClass(bool b, string st)
            {
                this.hasValue = b;
                this.noValueString = st;
            }
		}

		/// <summary>
		/// 演算の種類
		/// </summary>
		protected enum CalcKind
		{
			/// <summary>
			/// 値なし
			/// </summary>
			Non = 0,
			/// <summary>
			/// Values 1 to 3 are chosen by this class's WriteSetting and 4 to 6 by the level
			/// writer. Each selects a different set of header labels in SetCalcHeaderString.
			/// </summary>
			WaveAcc = 1,
			WaveVel = 2,
			WaveDisp = 3,
			LevelKB = 4,
			LevelVeff = 5,
			LevelOthers = 6
		}
	}
}
