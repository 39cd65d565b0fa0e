/*
 * Process-wide static state, shared by any code that references CommonData, with no
 * synchronization; every field keeps its default until something assigns it.
 */
using System;
using System.Collections.Generic;

namespace VenusCommon
{
    public class CommonData
    {
        /// <summary>
        /// Starts at DateTime.MinValue until code assigns a real time.
        /// </summary>
        public static DateTime Current = DateTime.MinValue;
        public static System.Collections.Generic.Dictionary<string, VenusCommon.Controllers.VenusSettingData.InputData> DataInfo;
        public static int[] analysisDataBar1;
        public static int[] analysisDataBar2;
        public static VenusCommon.CommonConst.VenusProjectInfo m_ProjInfo;
        public static double[] mbkHint;
        public static double SelectRangeStart;
        public static double SelectRangeEnd;
    }
}
