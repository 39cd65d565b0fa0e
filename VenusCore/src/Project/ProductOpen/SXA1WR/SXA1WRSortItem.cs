/*
 * Plain mutable holder of a unit path, a start time and a kind, with no logic or validation.
 */
using System;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class SXA1WRSortItem : ISXA1WRSortItem
    {

        public string UnitPath
        {
            get;
            set;
        }

        public DateTime StartTime
        {
            get;
            set;
        }

        public int Kind
        {
            get;
            set;
        }
    }
}
