/*
 * Owns a native filter of the frequency-domain level class and converts the public filter choices
 * to the native ones. The constructor asks the helper for the filter and throws ErrorOthers if it
 * gets null. Dispose goes through the Dispose(true) path and then suppresses finalization.
 * convertNativeFilter translates a public FilterType into its native counterpart.
 */
using System;
using Drameza.CalculationModule.Helper;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    public sealed partial class FreqencyDomainFilterForBandLevel : IDisposable
    {
        public enum FilterType : int
        {
            FIRST_ORDER_DIFFERENTIATION = 0,
            SECOND_ORDER_DIFFERENTIATION = 1,
            FIRST_ORDER_INTEGRATION = 2,
            SECOND_ORDER_INTEGRATION = 3,
            A = 4,
            C = 5,
            CtoA = 6,
            G = 7,
            LvH = 8,
            LvV = 9,
        }

        /// <summary>
        /// Same names and values as BandFilters.BandWidth, but a separate type, so a value of one
        /// must be cast before it can be used as the other.
        /// </summary>
        public enum BandWidth : int
        {
            OCTAVE_BAND = 0,
            ONE_THIRD = 1,
        }

        public unsafe FreqencyDomainFilterForBandLevel()
        {
            INativeFilter* newPtr = INativeFilterHelper.CreateNativeFilter(FilterClass.CLASS_FREQ_DOMAIN_LVL)    ;
            nativeFilterPtr_ = newPtr;

            // Null means creation failed, and throwing here keeps a filter without a native object
            // from reaching the caller.
            if (nativeFilterPtr_ == null)
            {
                throw new CalculationException(ErrorStatus.ErrorOthers);
            }
        }

        /// <summary>
        /// Matches each member by name rather than by casting the integer, so the public numbering
        /// does not have to agree with the native enum's.
        /// </summary>
        private Native.FilterType convertNativeFilter(FilterType filterType)
        {
            switch(filterType)
            {
            case FilterType.FIRST_ORDER_DIFFERENTIATION:
                {
                    return Native.FilterType.FIRST_ORDER_DIFFERENTIATION;
                }
            case FilterType.SECOND_ORDER_DIFFERENTIATION:
                {
                    return Native.FilterType.SECOND_ORDER_DIFFERENTIATION;
                }
            case FilterType.FIRST_ORDER_INTEGRATION:
                {
                    return Native.FilterType.FIRST_ORDER_INTEGRATION;
                }
            case FilterType.SECOND_ORDER_INTEGRATION:
                {
                    return Native.FilterType.SECOND_ORDER_INTEGRATION;
                }
            case FilterType.A:
                {
                    return Native.FilterType.A;
                }
            case FilterType.C:
                {
                    return Native.FilterType.C;
                }
            case FilterType.CtoA:
                {
                    return Native.FilterType.CtoA;
                }
            case FilterType.G:
                {
                    return Native.FilterType.G;
                }
            case FilterType.LvH:
                {
                    return Native.FilterType.LvH;
                }
            case FilterType.LvV:
                {
                    return Native.FilterType.LvV;
                }
            // Any value outside the ten named members, for example (FilterType)12 built by a cast,
            // comes back as INVALID instead of throwing.
            default:
                {
                    return Native.FilterType.INVALID;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe INativeFilter* nativeFilterPtr_;
    }
}
