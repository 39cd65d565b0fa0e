/*
 * Defines the numeric codes used for product models, batch modes, trigger settings, filters, memo
 * recording, input types, save intervals, sensors, weightings, thinning and axes. The trigger and
 * filter types come in pairs: a uint type and a ushort type with the suffix 16 that carry
 * identical names and values and must be changed together. In the types that end with a Length
 * member, Length equals the count of the entries before it, so new entries belong in front of it.
 */
using System;

namespace VenusCommon.Enum {
	#region === ProductTypes ===
	/// <summary>
	/// プロダクツタイプ
	/// </summary>
	public enum ProductTypes {
		/// <summary>
		/// Each label is padded with trailing spaces to exactly eight characters.
		/// </summary>
		[LabeledEnum("SA-78WR ")]
		SA78WR,
		[LabeledEnum("DA-40   ")]
		DA40,
		[LabeledEnum("NX-28WR ")]
		NX28WR,
		[LabeledEnum("NX-42WR ")]
		NX42WR,
		[LabeledEnum("XN-2P   ")]
		XN2P
	}
	#endregion

	/// <summary>
	/// バッチモード
	/// </summary>
	public enum BatchMode {
		Analysis,
		Calibration,
		Axis,
		/// <summary>
		/// Condition takes the value 0 of Analysis, so the two compare equal, cannot be told apart
		/// at run time, and cannot both appear as switch cases.
		/// </summary>
		Condition = Analysis
	}

	#region === TriggerType ===
	/// <summary>
	/// TriggerType
	/// </summary>
	public enum TriggerType : uint {
		/// <summary>
		/// Values step by ten, except 61 and 62, which sit between Level60 and Total.
		/// </summary>
		Free = 0,
		Level = 10,
		Time = 20,
		Ext = 30,
		External = 40,
		ExternslGate = 50,
		Level60 = 60,
		Internal = 61,
		Manual = 62,
		Total = 70
	}
	/// <summary>
	/// SS TriggerType
	/// </summary>
	public enum TriggerType16 : ushort {
		Free = 0,
		Level = 10,
		Time = 20,
		Ext = 30,
		External = 40,
		ExternslGate = 50,
		Level60 = 60,
		Internal = 61,
		Manual = 62,
		Total = 70
	}
	#endregion

	#region === TriggerMode ===
	/// <summary>
	/// Modes
	/// </summary>
	public enum TriggerMode : uint {
		Free = 10,
		Single = 20,
		Repeat = 30
	}
	/// <summary>
	/// Modes
	/// </summary>
	public enum TriggerMode16 : ushort {
		Free = 10,
		Single = 20,
		Repeat = 30
	}
	#endregion

	#region === Ls Weight HPF LPF 参考1 ===
	/// <summary>
	/// ハイパスフィルタ
	/// </summary>
	public enum Hpf : uint {
		Unused = 0,
		/// <summary>
		/// Members are named by frequency but hold codes, not hertz: _100Hz is 30 here and 6 in
		/// Lpf, so the value cannot be used as a frequency.
		/// </summary>
		_0_3Hz = 10,
		_10Hz = 15,
		_20Hz = 20,
		_100Hz = 30,
	}
	/// <summary>
	/// SS ハイパスフィルタ
	/// </summary>
	public enum Hpf16 : ushort {
		Unused = 0,
		_0_3Hz = 10,
		_10Hz = 15,
		_20Hz = 20,
		_100Hz = 30,
	}

	/// <summary>
	/// ローパスフィルタ
	/// </summary>
	public enum Lpf : uint {
		Unused = 0,
		_50Hz = 5,
		_100Hz = 6,
		_500Hz = 7,
		_1kHz = 10,
		_5kHz = 12,
		_20kHz = 20,
	}
	/// <summary>
	/// SS ローパスフィルタ
	/// </summary>
	public enum Lpf16 : ushort {
		Unused = 0,
		_50Hz = 5,
		_100Hz = 6,
		_500Hz = 7,
		_1kHz = 10,
		_5kHz = 12,
		_20kHz = 20,
	}
	#endregion

	#region === MemoMode ===
	/// <summary>
	/// メモマーカーの録音状態
	/// </summary>
	public enum MemoMode : ushort {
		OffMarker = 0,
		VoiceOnly,
		VoiceBnc,
	}
	#endregion

	#region === InputType ===
	public enum InputType : ushort {
		Off = 0,
		Ccld,
		Ac,
		Dc,
	}
	#endregion

	/// <summary>
	/// 自動保存間隔データ
	/// </summary>
	public enum IntervalTime : ushort {
		/// <summary>
		/// Values follow declaration order from 0, so Min30 is 4 and Hour24 is 7; inserting a
		/// member renumbers every one after it.
		/// </summary>
		Off,
		Min5,
		Min10,
		Min15,
		Min30,
		Hour1,
		Hour8,
		Hour24,
	}

	/// <summary>
	/// センサ タイプ
	/// </summary>
	public enum Sensor : ushort {
		V = 0,
		Eu,
		Mic,
		Pickup,
		Slm,
		Vm,
	}

	#region === Lp Weight ===
	/// <summary>
	/// Slm 時間重み
	/// </summary>
	public enum TimeWeightIndex : ushort {
		NoWeight = 0,
		Weight1,
		Weight10,
		WeightF,
		Weight630,
		WeightS,
		/// <summary>
		/// Length is 6, the number of weights before it, and can size an array indexed by this
		/// type.
		/// </summary>
		Length
	}
	#endregion

	#region === Thinout ===
	public enum ThinoutIndex : ushort {
		NoThinout,
		Thinout32,
		Thinout1024,
		Thinout32K,
		Length
	}

	public enum ThinoutInterval : ushort {
		/// <summary>
		/// Names match ThinoutIndex position by position, but these values are the factors
		/// themselves: Thinout32K is 32768 and Length is 32769, both within ushort.
		/// </summary>
		NoThinout = 1,
		Thinout32 = 32,
		Thinout1024 = 1024,
		Thinout32K = 1024 * 32,
		Length = 1024 * 32 + 1
	}
	#endregion

	public enum AxisIndex : ushort {
		X,
		Y,
		YMin,
		Length
	}

	#region === Ls Weight ===
	public enum FleqWeightIndex : ushort {
		Flat = 0,
		A,
		C,
		G,
		LvV,
		LvH,
		Ca,
		Wk,
		Wd,
		Wh,
		Length
	}
	#endregion
}
