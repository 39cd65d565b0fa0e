/*
 * Converts between raw sample counts and displayed axis values for waveform, level and FFT data,
 * in linear or dB form. dBDataConvert first brings a stored value into the form GetVal expects.
 * GetVal then applies the channel's scale factor, offset and dB reference, and the
 * ReverseCalibrationValue methods undo that second step. Axis limits come from the full-scale
 * count -WaveMin, either pushed through the same conversion or left in counts for labels. The
 * target unit is read from the axis unit text: "WAVE" means raw counts, "V" means volts and
 * anything else means EU.
 */
using System;
using System.Linq;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calc.Interface;
using VenusCore.FileReader;

namespace VenusCore.Gears.Calibrator {
	public static class Calibrator {
		/// <summary>
		/// dB変換を行う
		/// </summary>
		/// <param name="isdB">
		/// Level ... dBでない場合は 10^(v/20) に戻す
		/// FFT   ... dBの場合は Power:10Log10 / それ以外:20Log10
		/// </param>
		public static double dBDataConvert(From from, bool isdB, bool isPower, double v) {
			// Example: Level data stored as 20 with isdB false becomes 10^(20/20) = 10, and FFT
			// power data of 100 with isdB true becomes 10·log10(100) = 20.
			switch (from) {
				case From.Wave:
					return v;
				case From.Level:
					return isdB ? v : UnLog(v);
				case From.FFT:
					return isdB ? Log(v, isPower ? 10 : 20) : v;
				default:
					throw new NotImplementedException();
			}
		}
		/// <summary>
		/// 目盛に合わせたデータセットを返す
		/// Y軸データのみ(XはHZとsec)
		/// </summary>
		public static double GetVal(From from, To to, bool isdB, double v, ICalibration cv, bool isPower = true) {

			if (!isdB)
				return GetValNotdB(from, to, v, cv, isPower);
			else
				return GetValdB(from, to, v, cv);
		}
		/// <summary>
		/// The factor is VoltPerBit for volts, 1 for raw counts and ValuePerBit for EU. FFT power
		/// values are squared amplitudes, so the factor is squared too.
		/// </summary>
		private static double GetValNotdB(From from, To to, double v, ICalibration cv, bool isPower) {
			var vpb = to == To.Volt ? cv.VoltPerBit : to == To.Wave ? 1 : cv.ValuePerBit;
			if (from == From.FFT) {
				if (isPower)
					vpb = Math.Pow(vpb, 2);
			}
			var val = v;
			// Only waveform samples shown in EU get the offset. Example: ValuePerBit 0.01,
			// OffsetValue 2 and v 100 give 0.01·100 + 2 = 3.
			var o = (from == From.Wave && to == To.EU ? cv.OffsetValue : 0);

			return (vpb * val + o);
		}
		private static double GetValdB(From from, To to, double v, ICalibration cv) {
			// A waveform value is a linear count, so GetValNotdB scales it in full and the dB is
			// then taken against the reference. Other sources already hold dB of counts, so the
			// scale factor is added as Log(vpb / dbRef).
			var val = from != From.Wave ? v : 0;
			var vpb = from != From.Wave ? (to == To.Volt ? cv.VoltPerBit : to == To.Wave ? 1 : cv.ValuePerBit) : GetValNotdB(from, to, v, cv,false);
			// The reference is 1 for volts, full scale (-WaveMin) for raw counts and DBRef for EU.
			// Example: at 16 bit with To.Wave, a waveform count of 32768 gives Log(32768 / 32768)
			// = 0 dB.
			var dbRef = to == To.Volt ? 1 : to == To.Wave ? -cv.WaveMin : cv.DBRef;

			return (val + Log(vpb / dbRef));
		}
		/// <summary>
		/// 上限値を取得する
		/// </summary>
		public static double GetUpper(From from, To to, bool isdB, ICalibration cv, bool isPower = false) {
			// wavMax is the full-scale count, 32768 for 16 bit. It is put into the form the data
			// has before conversion: squared for linear FFT power, or dB of counts for
			// non-waveform dB data.
			var wavMax = -cv.WaveMin;
			if (!isdB && from == From.FFT && isPower != false) {
				wavMax = Math.Pow(wavMax, 2);
			} else if (isdB && from != From.Wave) {
				wavMax = Log(wavMax);
			}
			// Example: a 16 bit FFT in dB to To.Wave gives Log(32768) + Log(1 / 32768) = 0, so the
			// dB axis tops out at 0.
			if (!isdB)
				return GetValNotdB(from, to, wavMax, cv, isPower);
			else
				return GetValdB(from, to, wavMax, cv);
		}
		/// <summary>
		/// 下限値を取得する
		/// </summary>
		public static double GetLower(From from, To to, bool isdB, ICalibration cv, bool isPower = true) {
			// For spectra and levels the lower limit sits DynamicRange below the upper one in dB and
			// is 0 in linear mode; a waveform's range is symmetric about zero, in dB too.
			if (from != From.Wave) {
				return isdB ? (GetUpper(from, to, isdB, cv, isPower) - cv.DynamicRange) : 0;
			} else {
				var v = GetUpper(from, to, isdB, cv, isPower);
				return -v;
			}
		}
		public static double Log(double v, double a = 20) {
			if (v == 0)
				v = double.Epsilon;
			var ret = a * Math.Log10(Math.Abs(v));
			return ret;
		}

		public static double UnLog(double v, double a = 20) {
			var r = Math.Pow(10, v / a);
			return r;
		}

		/// <summary>
		/// GV解析が有効な場合、次元に応じた単位に変換する
		/// </summary>
		public static string GetConvertedUnitForGv(this Parameter p, string unit) {
			// Only displacement and velocity replace the unit, with resource strings read by key.
			// Acceleration, any other dimension and a disabled GV analysis all keep the unit
			// passed in.
			if (p.GvAnalysis.IsEnabled) {
				XMLFileRead xml = new XMLFileRead();
				switch (p.GvAnalysis.Dimensional) {
					case VenusCore.Gears.Parameters.Dimmention.Disp:
						unit = xml.GetXMLString("RESOURCE_BASIC_MM", false);
						break;
					case VenusCore.Gears.Parameters.Dimmention.Vel:
						unit = xml.GetXMLString("RESOURCE_BASIC_MMS", false);
						break;
					case VenusCore.Gears.Parameters.Dimmention.Acc:
						break;
					default:
						break;
				}
			}
			return unit;
		}

		/// <summary>
		/// 表示単位を取得
		/// </summary>
		public static string GetYUnit(this Parameter p, bool isdB, bool isTime) {
			if (p.AnalysisOrGvAnalysis == null)
				p.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(p);
			// Linear values get an empty unit when the matching time or frequency unit is hidden,
			// while dB values always get a unit text.
			if (isTime && !isdB && !p.TimeUnitVisible() || !isTime && !isdB && !p.FreqUnitVisible()) {
				return "";
			} else if (!isdB && p.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT && p.AnalysisOrGvAnalysis.MagType == MagType.Power) {
				// Linear FFT power is in squared units, so the trimmed unit is wrapped as
				// (unit)^2.
				return "("+p.GetConvertedUnitForGv(p.Axis.TimeAxisYUnit.Trim())+")^2";
			} else {
				return p.GetConvertedUnitForGv(p.Axis.TimeAxisYUnit);
			}
		}
		/// <summary>
		/// Twaveと同様の表示値を返す
		/// </summary>
		public static double GetCalibrationValue(this Parameter p, From f, bool isdB, double v) {
			// The magnitude type comes from GV analysis when that is enabled, otherwise from the
			// plain analysis.
			var to = p.Axis.TimeAxisYUnit == "WAVE" ? To.Wave : p.Axis.TimeAxisYUnit == "V" ? To.Volt : To.EU;

			var val = GetVal(from: f, to: to,
					isdB: isdB, v: v, cv: p.CalibrationValue,
					isPower: (p.GvAnalysis.IsEnabled ? p.GvAnalysis.MagType : p.Analysis.MagType) == MagType.Power);
			return val;
		}
		/// <summary>
		///  Twaveと同様の表示値を返す
		/// </summary>
		public static double ConvertdB(this MagType magType, From f, bool isdB, double v) {
			v = Calibrator.dBDataConvert(from: f, isdB: isdB,
						   isPower: magType == MagType.Power, v: v);
			return v;
		}

		/// <summary>
		/// Twaveと同様の表示値を返す
		/// </summary>
		public static double GetCalibrationValueWidhConvertdB(this Parameter p, From f, bool isdB, double v) {
			// The order matters: the stored value is first put into the form GetVal expects
			// (linear level, dB of FFT counts) and only then scaled into display units.
			v = ConvertdB(p.GvAnalysis.IsEnabled ? p.GvAnalysis.MagType : p.Analysis.MagType, f, isdB, v);
			return GetCalibrationValue(p, f, isdB, v);
		}
		/// <summary>
		/// Twaveと同様のdB変換を行う
		/// </summary>
		public static double ReverseCalibrationValue(this Parameter p, From f, bool isdB, double v) {
			var to = p.Axis.TimeAxisYUnit == "WAVE" ? To.Wave : p.Axis.TimeAxisYUnit == "V" ? To.Volt : To.EU;
			var WaveMin = p.CalibrationValue.WaveMin;
			if (!isdB) {
				return ReverseUndBValue(p, f, isdB, to, v);
			} else {
				if (f == From.Wave) {
					double dbRef = (to == To.Volt ? 1 : to == To.Wave ? -WaveMin : p.CalibrationValue.DBRef);
					// A waveform in dB is first turned back into a linear value in the target
					// unit, and then scale and offset are undone.
					double v2 = Calibrator.UnLog(v) * dbRef;
					return ReverseUndBValue(p, f, isdB, to, v2);
				} else {
					var vpb = (to == To.Volt ? p.CalibrationValue.VoltPerBit : to == To.Wave ? 1 : p.CalibrationValue.ValuePerBit);
					var dbRef = (to == To.Volt ? 1 : to == To.Wave ? -WaveMin : p.CalibrationValue.DBRef);

					// Other sources stay in dB, so the term GetValdB added is subtracted. Example:
					// To.Volt with VoltPerBit 0.001 gives Log(0.001) = -60, so -40 dB becomes 20.
					double v2 = v - Log(vpb / dbRef);
					return v2;
				}
			}
		}
		/// <summary>
		/// TwaveのdB変換を再現する
		/// </summary>
		public static double ReverseCalibrationValue(this ICalcParameter p, From f, bool isdB, double v) {
			var to = p.TimeAxisYUnit == "WAVE" ? To.Wave : p.TimeAxisYUnit == "V" ? To.Volt : To.EU;
			var WaveMin = p.WaveMin;
			if (!isdB) {
				return ReverseUndBValue(p, f, isdB, to, v);
			} else {
				if (f == From.Wave) {
					var dbRef = (to == To.Volt ? 1 : to == To.Wave ? -WaveMin : p.DBRef);
					var v2 = Calibrator.UnLog(v) * dbRef;
					return ReverseUndBValue(p, f, isdB, to, v2);
				} else {
					var vpb = (to == To.Volt ? p.VoltPerBit : to == To.Wave ? 1 : p.ValuePerBit);
					var dbRef = (to == To.Volt ? 1 : to == To.Wave ? -WaveMin : p.DBRef);

					var v2 = v - Log(vpb / dbRef);
					return v2;
				}
			}
		}

		/// <summary>
		/// These two overloads only gather scale, offset and magnitude type from their holder for
		/// the shared inverse below.
		/// </summary>
		private static double ReverseUndBValue(this Parameter p, From f, bool isdB, To to, double v) {
			return ReverseUndBValue(f, isdB, to, v
				, p.CalibrationValue.ValuePerBit, p.CalibrationValue.VoltPerBit,p.CalibrationValue.OffsetValue
				, p.GvAnalysis.IsEnabled ? p.GvAnalysis.MagType : p.Analysis.MagType);
		}
		private static double ReverseUndBValue(this ICalcParameter p, From f, bool isdB, To to, double v) {
			return ReverseUndBValue(f, isdB, to, v
				, p.ValuePerBit, p.VoltPerBit,p.OffsetValue
				, p.MagType);
		}
		private static double ReverseUndBValue(From f,bool isdB,To to,double v,double valuePerBit,double voltPerBit,double offsetValue, MagType magType) {
			var vpb = (to == To.Volt ? voltPerBit : to == To.Wave ? 1 : valuePerBit);
			// Offset and power mirror GetValNotdB: the offset applies only from waveform to EU,
			// and the factor is squared only for FFT power. Example: EU with ValuePerBit 0.01,
			// OffsetValue 2 and v 3 gives (3 - 2) / 0.01 = 100.
			var o = (f != From.Wave ? 0 : to == To.EU ? offsetValue : 0);
			var pow = (f == From.FFT && magType == MagType.Power ? 2 : 1);
			double v2 = (v - o) / Math.Pow(vpb, pow);
			// An infinite result, such as one from a zero scale factor, is clamped to the int
			// range.
			if (double.IsNegativeInfinity(v2))
				v2 = int.MinValue;
			else if (double.IsPositiveInfinity(v2))
				v2 = int.MaxValue;
			return v2;
		}

		public static double GetUpperAxisLavel(this Parameter p, From from, bool isdB) {
			var toValue = p.Axis.TimeAxisYUnit == "WAVE" ? To.Wave : p.Axis.TimeAxisYUnit == "V" ? To.Volt : To.EU;
			return GetUpper(from, toValue, isdB, p.CalibrationValue, (p.GvAnalysis.IsEnabled ? p.GvAnalysis.MagType : p.Analysis.MagType) == MagType.Power);
		}
		public static double GetLowerAxisLavel(this Parameter p, From from, bool isdB) {
			var toValue = p.Axis.TimeAxisYUnit == "WAVE" ? To.Wave : p.Axis.TimeAxisYUnit == "V" ? To.Volt : To.EU;
			return GetLower(from, toValue, isdB, p.CalibrationValue, (p.GvAnalysis.IsEnabled ? p.GvAnalysis.MagType : p.Analysis.MagType) == MagType.Power);
		}

		/// <summary>
		/// 目盛ラベルに記載する数値を取得する
		/// </summary>
		public static double GetUpperAxisValue(this Parameter p, From from, bool isdB) {
			int d = (from == From.FFT && (p.GvAnalysis.IsEnabled ? p.GvAnalysis.MagType : p.Analysis.MagType) == MagType.Power) ? 2 : 1;
			double waveMin = p.CalibrationValue.WaveMin;
			return GetUpperAxisValue(from, isdB, waveMin, d);
		}
		/// <summary>
		/// 目盛ラベルに記載する数値を取得する
		/// </summary>
		public static double GetUpperAxisValue(this ICalcParameter p, From from, bool isdB) {
			var d = (from == From.FFT && p.MagType == MagType.Power) ? 2 : 1;
			var WaveMin = p.WaveMin;
			return GetUpperAxisValue(from, isdB, WaveMin, d);
		}

		private static double GetUpperAxisValue(From from, bool isdB, double WaveMin, int d) {
			// These are uncalibrated label limits in counts. Example for 16 bit: waveform 32768,
			// linear FFT power 32768^2 ≈ 1.07e9, and dB 20·log10(32768) ≈ 90.31.
			return from == From.Wave ? -WaveMin : (!isdB ? Math.Pow(-WaveMin, d) : Log(-WaveMin));
		}

		/// <summary>
		/// 目盛ラベルに記載する数値を取得する
		/// </summary>
		public static double GetLowerAxisValue(this Parameter p, From from, bool isdB) {
			var WaveMin = p.CalibrationValue.WaveMin;
			double dynamicRange = p.CalibrationValue.DynamicRange;
			// The delegate defers the upper value, so it is computed only when the dB branch needs
			// it.
			return GetLowerAxisValue(from, isdB, WaveMin, () =>
							 GetUpperAxisValue(p, from, isdB) - dynamicRange);
		}
		/// <summary>
		///  目盛ラベルに記載する数値を取得する
		/// </summary>
		public static double GetLowerAxisValue(this ICalcParameter p, From from, bool isdB) {
			var WaveMin = p.WaveMin;
			double dynamicRange = p.DynamicRange;
			return GetLowerAxisValue(from, isdB, WaveMin, () =>
							GetUpperAxisValue(p, from, isdB) - dynamicRange);
		}

		private static double GetLowerAxisValue(From from, bool isdB, double WaveMin, System.Func<double> getUpperAxisValue) {
			// Waveform labels run down to WaveMin (-32768 for 16 bit) and linear spectra and
			// levels down to 0. dB data runs down to upper minus DynamicRange, for example 90.31 -
			// 100 = -9.69 for 16 bit.
			return from == From.Wave ? WaveMin : (!isdB ? 0 : getUpperAxisValue());
		}
	}
}
