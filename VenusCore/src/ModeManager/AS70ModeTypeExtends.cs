/*
 * Maps each AS70ModeType to its key string; a value missing from the table falls back to the value
 * of the dictionary's first enumerated entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.ModeManager
{
    public static class AS70ModeTypeExtends
    {
        public static string GetKey(this AS70ModeType @this)
        {
            if (!CodeDic.ContainsKey(@this))
            {
                return CodeDic.First().Value;
            }

            return CodeDic[@this];
        }

        static readonly Dictionary<AS70ModeType, string> CodeDic = new Dictionary<AS70ModeType, string>()
        {
            {AS70ModeType.Normal, "AS-70"},
            {AS70ModeType.TA1, "AS-70TA1"},
            {AS70ModeType.GVOnly, "AS-70GVOnly"},
            {AS70ModeType.AS70GV, "AS-70GV"},
        };
    }
}
