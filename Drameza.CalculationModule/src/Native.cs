/*
 * Declares the status, filter-class and filter-type codes, and lets a managed filter object travel
 * as an unmanaged INativeFilter pointer. CreateNativeFilter builds the object for a class and
 * stores a GCHandle to it in memory from AllocHGlobal. GetFilter reads the object back through
 * that handle. DeleteNativeFilter releases both. Each pointer is created once, read any number of
 * times and deleted exactly once.
 */
using System;
using System.Runtime.InteropServices;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule.Native
{
    public enum ErrorStatus
    {
        Success,
        ErrorParam,
        ErrorPersistent,
        ErrorMemory,
        ErrorFs,
        ErrorOthers,
    }

    public enum FilterClass
    {
        CLASS_ARBITRARY,
        CLASS_BAND,
        CLASS_FREQ_DOMAIN_LVL,
    }

    public enum FilterType
    {
        INVALID = -1,
        FIRST_ORDER_DIFFERENTIATION = 0,
        SECOND_ORDER_DIFFERENTIATION = 1,
        FIRST_ORDER_INTEGRATION = 2,
        SECOND_ORDER_INTEGRATION = 3,
        /// <summary>
        /// A takes 4 and each following member counts up by one, so C is 5, CtoA 6, G 7, LvH 8 and
        /// LvV 9.
        /// </summary>
        A = 4, C, CtoA, G, LvH, LvV,
    }

    public enum DataType { MANAGED, NATIVE }

    /// <summary>
    /// Unmanaged handle of a filter: it carries a GCHandle to the managed object that does the work.
    /// </summary>
    public struct INativeFilter
    {
        public IntPtr handle;
    }
}

namespace Drameza.CalculationModule.Helper
{
    public static unsafe class INativeFilterHelper
    {
        /// <summary>
        /// Returns null for a class it does not know.
        /// </summary>
        public static INativeFilter* CreateNativeFilter(FilterClass filterClass)
        {
            object filter;
            switch (filterClass)
            {
                case FilterClass.CLASS_ARBITRARY: filter = new Iir(); break;
                case FilterClass.CLASS_BAND: filter = new BandBank(); break;
                case FilterClass.CLASS_FREQ_DOMAIN_LVL: filter = new BandLevelFilter(); break;
                default: return null;
            }
            // The struct lives in unmanaged memory, so the collector never moves or frees it; only
            // DeleteNativeFilter releases it.
            var ptr = (INativeFilter*)Marshal.AllocHGlobal(sizeof(INativeFilter));
            // A normal GCHandle keeps the filter object alive while only this pointer refers to
            // it; ToIntPtr turns the handle into a value that fits the struct.
            ptr->handle = GCHandle.ToIntPtr(GCHandle.Alloc(filter));
            return ptr;
        }

        public static T GetFilter<T>(INativeFilter* ptr)
        {
            // T must match the class the pointer was created with, otherwise the cast throws
            // InvalidCastException.
            return (T)GCHandle.FromIntPtr(ptr->handle).Target;
        }

        public static void DeleteNativeFilter(INativeFilter* ptr)
        {
            // The handle is freed before the struct that holds it; after this call neither the
            // pointer nor the filter behind it may be used.
            GCHandle.FromIntPtr(ptr->handle).Free();
            Marshal.FreeHGlobal((IntPtr)ptr);
        }
    }
}
