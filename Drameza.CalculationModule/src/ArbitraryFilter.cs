/*
 * Owns a native arbitrary-class filter, which the constructor creates and the Dispose(true) path
 * releases.
 */
using System;
using Drameza.CalculationModule.Helper;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    public sealed partial class ArbitraryFilter : IDisposable
    {
        public enum FilterType : int
        {
            HPF = 0,
            LPF = 1,
        }

        public unsafe ArbitraryFilter()
        {
            INativeFilter* newPtr = INativeFilterHelper.CreateNativeFilter(FilterClass.CLASS_ARBITRARY)    ;
            nativeFilterPtr_ = newPtr;

            // A null pointer means creation failed, so the constructor throws and no unusable
            // instance is returned.
            if (nativeFilterPtr_ == null)
            {
                throw new CalculationException(ErrorStatus.ErrorOthers);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set once in the constructor, and not null for any instance whose construction finished.
        /// </summary>
        private unsafe INativeFilter* nativeFilterPtr_;
    }
}
