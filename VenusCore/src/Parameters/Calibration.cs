/*
 * Holds one channel's scaling: value and volt factors per count, offsets, unit, dB reference and
 * bit depth. WaveMin and DynamicRange are derived from Bit on first read and cached, with NaN
 * marking a stale cache, and setting Bit clears both. New copies every settable value from any
 * ICalibration. IsEmpty tells whether scale and offset are still at their defaults without the
 * not-empty flag.
 */
using System;
using System.Xml.Serialization;

namespace VenusCore.Gears.Parameters {
	/// <summary>
	/// EU変換のためのパラメータ。
	/// チャンネルごとに作られる。単位ごとに行う。
	/// </summary>
	public class Calibration : ICalibration {
		public const double DEF_VALUE_PER_BIT = 1;
		public const double DEF_VALUE_PER_VOLT = 1;
		public const double DEF_VALUE_PER_OFFSET = 0;
		public const double DEF_DBREF = 1;
		public const string DEF_UNIT = "EU";

		public double valuePerBit = DEF_VALUE_PER_BIT;
		public double valuePerVolt = DEF_VALUE_PER_VOLT;
		
		public double offsetVolt = DEF_VALUE_PER_OFFSET;
		public double offsetValue = DEF_VALUE_PER_OFFSET;
		
		public string unit = DEF_UNIT;
		public double dBRef = DEF_DBREF;
		
		int bit;
		
		public double ValuePerBit {
			get { return valuePerBit; }
			set {
				if (valuePerBit != value)
						valuePerBit = value;
			}
		}
		public double ValuePerVolt {
			get { return valuePerVolt; }
			set {
				if (valuePerVolt != value)
						valuePerVolt = value;
			}
		}
		public double VoltPerBit {
			get {
				// Example: ValuePerBit 0.01 and ValuePerVolt 10 give 0.001 volts per count.
				return ValuePerBit / ValuePerVolt;
			}
		}
		public double OffsetVolt {
			get { return offsetVolt; }
			set { if (offsetVolt != value)
						offsetVolt = value; }
		}
		public double OffsetValue {
			get { return offsetValue; }
			set { if (offsetValue != value)
						offsetValue = value; }
		}
		public string Unit {
			get { return unit; }
			set { if (unit != value) unit = value; }
		}
		public double DBRef {
			get { return dBRef; }
			set {
				if (dBRef != value)
						dBRef = value;
			}
		}

		public int Bit {
			get { return bit; }
			set {
				bit = value;
				wavemin = double.NaN;
				dynamicRange = double.NaN;
			}
		}
		double wavemin = double.NaN;
		public double WaveMin {
			get {
				if (double.IsNaN(wavemin)){
					// -(2^(Bit-1)) is the most negative sample. For 16 bit it is -32768. Bit 0
					// gives -0.5.
					wavemin = -Math.Pow(2, Bit - 1);
				}
				return wavemin;
			}
		}
		public bool isNotEmpty {get;set;}
		double dynamicRange = double.NaN;
		public double DynamicRange {
			get {
				if (double.IsNaN(dynamicRange)) {
					// This is the full-scale dB of a signed count, rounded up to a multiple of 10.
					// At 16 bit, 20·log10(32768) ≈ 90.31 gives 100; at 24 bit, ≈ 138.47 gives 140.
					dynamicRange = Math.Ceiling(20.0 * Math.Log10(Math.Pow(2, Bit - 1)) / 10.0) * 10.0;
				}
				return dynamicRange;
			}
		}
		public bool IsEmpty {
			get {
				// Only ValuePerBit, OffsetValue and the flag decide this; the unit, dB reference
				// and volt factor are ignored.
				return ValuePerBit == DEF_VALUE_PER_BIT &&
						OffsetValue == DEF_VALUE_PER_OFFSET && !isNotEmpty;
			}
		}

		public Calibration(bool isNotEmpty) {
			this.isNotEmpty = isNotEmpty;
		}
		
		public static Calibration NewNotEmpty(ICalibration source) {
			// The flag is set on the source as well as on the copy.
			source.isNotEmpty = true;
			return New(source);
		}
		public static Calibration New(ICalibration source) {
			return new Calibration(source.isNotEmpty) {
				Bit = source.Bit,
				DBRef = source.DBRef,
				Unit = source.Unit,
				ValuePerBit = source.ValuePerBit,
				ValuePerVolt = source.ValuePerVolt,
				OffsetVolt = source.OffsetVolt,
				OffsetValue = source.OffsetValue
			};
		}

		/// <summary>
		/// 0や非数ではないか？
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static bool IsEnableValues(ICalibration source) {
			// Both factors must be finite and nonzero, since VoltPerBit divides by ValuePerVolt.
			return !double.IsNaN(source.ValuePerBit) && 
						!double.IsInfinity(source.ValuePerBit) && 
						0 != source.ValuePerBit &&
						!double.IsNaN(source.ValuePerVolt) &&
						!double.IsInfinity(source.ValuePerVolt) && 
						0!=source.ValuePerVolt;
		}
	}
}
