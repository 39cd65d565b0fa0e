/*
 * Owns a native band-class filter, which the constructor creates (throwing if that fails) and the
 * Dispose(true) path releases.
 */
using System;
using Drameza.CalculationModule.Helper;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    sealed public partial class BandFilters : IDisposable
    {
        public enum BandWidth : int
        {
            OCTAVE_BAND = 0,
            ONE_THIRD = 1,
        }

        public unsafe BandFilters()
        {
            INativeFilter* newPtr = INativeFilterHelper.CreateNativeFilter(FilterClass.CLASS_BAND)    ;
            nativeFilterPtr_ = newPtr;

            // Null means the native side could not create the filter, so ErrorOthers is thrown
            // before the caller gets the object.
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

        private unsafe INativeFilter* nativeFilterPtr_;
        int bandNum_ = 0;
    }
}
