/*
 * Adds read-and-calculate work for one channel context to a progress collection, with a flag for
 * showing cancel.
 */
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.Contexts
{
    public interface IAdditionalReadAndCalc
    {
        void Add(ProgressNodeCollection collection, ChannelContext context, ReadType readType, bool isVisibleCancel);
    }
}
