/*
 * Wraps one calculation engine chosen by a CalcConvetClass kind, so callers drive Linear, Level,
 * Octave and FFT calculations through a single object. The constructor first switches the kind to
 * its Gv variant when the parameter enables Gv, then builds one engine: Linear and Level kinds
 * fill targetClass (double[] results), and Octave and FFT kinds fill targetClass2 (double[][]
 * results). SetParam, Cancel, Read, Dispose and the event setters forward to whichever field holds
 * the engine. The kind-specific properties cast CalcClass back to the concrete type recorded in
 * target, and the kind is fixed after construction.
 */
using System;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Calc
{
	public class CommonCalc : IDisposable
	{
		/// <summary>
		/// Holds the engine for Linear and Level kinds; stays null for the other kinds.
		/// </summary>
		private Calculation<double[]> targetClass;
		/// <summary>
		/// Holds the engine for Octave and FFT kinds; stays null for the other kinds.
		/// </summary>
		private Calculation<double[][]> targetClass2;
		public enum CalcConvetClass
		{ 
			LinearCalc,
			LinearGvCalc,
			LevelCalc, 
			LevelGvCalc, 
			OctaveCalc, 
			OctaveGvCalc,
			FFTCalc,
			FFTGvCalc,
		}
		/// <summary>
		/// The kind after Gv conversion, so the property switches below match the engine that was
		/// actually built.
		/// </summary>
		private CalcConvetClass target;

		/// <summary>
		/// Typed as object, so callers cast it to the concrete class named by target.
		/// </summary>
		public object CalcClass 
		{
			get 
			{
				if (targetClass != null)
					return targetClass;
				else if (targetClass2 != null)
					return targetClass2;
				else
					return null;
			}
		}

		/// <summary>
		/// Only Level, Octave and FFT kinds have a ratio, and the Linear kinds throw. For example,
		/// an FFTCalc request with Gv enabled is stored as FFTGvCalc, so this reads
		/// FFTGvCalc.Ratio.
		/// </summary>
		public int Ratio
		{
			get
			{
				switch (target)
				{
					case CalcConvetClass.LevelCalc:
						return (CalcClass as LevelCalc).Ratio;
					case CalcConvetClass.LevelGvCalc:
						return (CalcClass as LevelGVCalc).Ratio;
					case CalcConvetClass.OctaveCalc:
						return (CalcClass as OctaveCalc).Ratio;
					case CalcConvetClass.OctaveGvCalc:
						return (CalcClass as OctaveGvCalc).Ratio;
                    case CalcConvetClass.FFTCalc:
                        return (CalcClass as FFTCalc).Ratio;
                    case CalcConvetClass.FFTGvCalc:
                        return (CalcClass as FFTGvCalc).Ratio;
					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Available for Octave and FFT kinds only; Linear and Level kinds throw.
		/// </summary>
		public double[] Freq
		{
			get
			{
				switch (target)
				{
					case CalcConvetClass.OctaveCalc:
						return (CalcClass as OctaveCalc).Freq;
					case CalcConvetClass.OctaveGvCalc:
						return (CalcClass as OctaveGvCalc).Freq;
                    case CalcConvetClass.FFTCalc:
                        return (CalcClass as FFTCalc).Freq;
                    case CalcConvetClass.FFTGvCalc:
                        return (CalcClass as FFTGvCalc).Freq;
					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Available for Octave kinds only; FFT, Linear and Level kinds all throw.
		/// </summary>
		public int BandNum
		{
			get
			{
				switch (target)
				{
					case CalcConvetClass.OctaveCalc:
						return (CalcClass as OctaveCalc).BandNum;
					case CalcConvetClass.OctaveGvCalc:
						return (CalcClass as OctaveGvCalc).BandNum;
					default:
						throw new NotImplementedException();
				}
			}
		}
		
		public CommonCalc(ICalcParameter cp, CalcConvetClass target)
		{
			// The parameter target shadows the field, so this changes only the local value; the
			// field is assigned at the end, once an engine has been built.
			target = ConvertToGv(cp, target);
			switch (target)
			{
				case CalcConvetClass.LinearCalc:
					targetClass = new LinearCalc();
					break;
				case CalcConvetClass.LinearGvCalc:
					targetClass = new LinearGvCalc();
					break;
				case CalcConvetClass.LevelCalc:
					targetClass = new LevelCalc();
					break;
				case CalcConvetClass.LevelGvCalc:
					targetClass = new LevelGVCalc();
					break;
				case CalcConvetClass.OctaveCalc:
					targetClass2 = new OctaveCalc();
					break;
				case CalcConvetClass.OctaveGvCalc:
					targetClass2 = new OctaveGvCalc();
					break;
                case CalcConvetClass.FFTCalc:
                    targetClass2 = new FFTCalc();
                    break;
                case CalcConvetClass.FFTGvCalc:
                    targetClass2 = new FFTGvCalc();
                    break;
                default:
					throw new NotImplementedException();
			}

			this.target = target;
		}

		/// <summary>
		/// When cp.GvIsEnabled is true, each plain kind is mapped to its Gv counterpart (OctaveCalc
		/// becomes OctaveGvCalc) and Gv kinds pass through. When Gv is disabled, any kind,
		/// including a Gv kind, is returned unchanged.
		/// </summary>
		public CalcConvetClass ConvertToGv(ICalcParameter cp, CalcConvetClass target)
		{
			if (cp.GvIsEnabled)
			{
				switch (target)
				{
					case CalcConvetClass.LinearCalc:
						target = CalcConvetClass.LinearGvCalc;
						break;
					case CalcConvetClass.LevelCalc:
						target = CalcConvetClass.LevelGvCalc;
						break;
					case CalcConvetClass.OctaveCalc:
						target = CalcConvetClass.OctaveGvCalc;
						break;
                    case CalcConvetClass.FFTCalc:
                        target = CalcConvetClass.FFTGvCalc;
                        break;
					case CalcConvetClass.LinearGvCalc:
					case CalcConvetClass.LevelGvCalc:
					case CalcConvetClass.OctaveGvCalc:
				    case CalcConvetClass.FFTGvCalc:
						break;
					default:
						throw new NotImplementedException();
				}
			}
			return target;
		}

		/// <summary>
		/// Both fields are wrapped in Maybe, so the null field is skipped and only the built engine
		/// receives the parameter.
		/// </summary>
		public void SetParam(ICalcParameter prm)
		{
			targetClass
				.ToMaybe()
				.On(item => item.SetParam(prm))
				;

			targetClass2
				.ToMaybe()
				.On(item => item.SetParam(prm))
				;
		}

		public void Cancel()
		{
			targetClass
				.ToMaybe()
				.On(item => item.Cancel())
				;

			targetClass2
				.ToMaybe()
				.On(item => item.Cancel())
				;
		}

		/// <summary>
		/// Attaches only to targetClass, so this overload is for Linear and Level kinds; the
		/// double[][] overload below is for Octave and FFT kinds.
		/// </summary>
		public void SetReadedDataEvent(EventHandler<ReadedDataEventArgs<double[]>> f)
		{
			targetClass
				.ToMaybe()
				.On(item => item.ReadedData += f)
				;
		}

		public void SetReadedDataEvent(EventHandler<ReadedDataEventArgs<double[][]>> f)
		{
			targetClass2
				.ToMaybe()
				.On(item => item.ReadedData += f)
				;
		}

		/// <summary>
		/// Second-data handlers follow the same split between the two fields as ReadedData.
		/// </summary>
		public void SetReadedSecondDataEvent(EventHandler<ReadedDataEventArgs<double[]>> f)
		{
			targetClass
				.ToMaybe()
				.On(item => item.ReadedSecondData += f)
				;
		}

		public void SetReadedSecondDataEvent(EventHandler<ReadedDataEventArgs<double[][]>> f)
		{
			targetClass2
				.ToMaybe()
				.On(item => item.ReadedSecondData += f)
				;
		}

		/// <summary>
		/// Checks targetClass first; the throw is reached only when neither field holds an engine.
		/// </summary>
		public double GetProgress()
		{
			if (targetClass != null)
				return targetClass.Progress;
			else if (targetClass2 != null)
				return targetClass2.Progress;
			else
				throw new NotImplementedException();
		}

		/// <summary>
		/// Passes the order to the built engine, which delivers its results through the ReadedData
		/// and ReadedSecondData handlers attached above.
		/// </summary>
		public void Read(ICalcOrder order)
		{
			targetClass
				.ToMaybe()
				.On(item => item.Read(order))
				;

			targetClass2
				.ToMaybe()
				.On(item => item.Read(order))
				;
		}

		/// <summary>
		/// The fields are not cleared, so CalcClass still returns the disposed engine.
		/// </summary>
		public void Dispose()
		{
			targetClass
				.ToMaybe()
				.On(item => item.Dispose())
				;

			targetClass2
				.ToMaybe()
				.On(item => item.Dispose())
				;
		}
	}
}
