// ModuleUtil.cs
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    /// <summary>
    /// Holds the static mapping from the native error status enum to the module's own ErrorStatus.
    /// </summary>
    class Util
    {
        /// <summary>
        /// Each of the six native codes maps to the managed code of the same name, so a native
        /// ErrorFs becomes the managed ErrorFs.
        /// </summary>
        public static ErrorStatus ConvertNativeErrorStatus(Drameza.CalculationModule.Native.ErrorStatus errorStatus)
        {
            // Assigned on every branch, including default, so the compiler sees it definitely
            // assigned before the return.
            ErrorStatus result;
            switch(errorStatus)
            {
                    case Drameza.CalculationModule.Native.ErrorStatus.Success:
                    {
                        result = ErrorStatus.Success;
                        break;
                    }
                    case Drameza.CalculationModule.Native.ErrorStatus.ErrorParam:
                    {
                        result = ErrorStatus.ErrorParam;
                        break;
                    }
                    case Drameza.CalculationModule.Native.ErrorStatus.ErrorPersistent:
                    {
                        result = ErrorStatus.ErrorPersistent;
                        break;
                    }
                    case Drameza.CalculationModule.Native.ErrorStatus.ErrorMemory:
                    {
                        result = ErrorStatus.ErrorMemory;
                        break;
                    }
                    case Drameza.CalculationModule.Native.ErrorStatus.ErrorFs:
                    {
                        result = ErrorStatus.ErrorFs;
                        break;
                    }
                    case Drameza.CalculationModule.Native.ErrorStatus.ErrorOthers:
                    {
                        result = ErrorStatus.ErrorOthers;
                        break;
                    }
                    // Any native value not named above, such as an integer cast to the enum, falls
                    // back to ErrorOthers, so the result is always one of the managed codes
                    // listed.
                    default:
                    {
                        result = ErrorStatus.ErrorOthers;
                        break;
                    }
            }
            return result;
        }
    }
}
