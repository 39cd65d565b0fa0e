/*
 * Holds three playback event items, all created in the constructor; the voice-memo start event
 * carries an object payload.
 */
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.EventAggregator
{
    public class EventAggregator : IEventAggregator
    {
        public IEventItem WillPlayStart { get; set; }
        public IEventItem<object> WillPlayVoiceMemo { get; set; }
        public IEventItem DonePlayVoiceMemo { get; set; }

        public EventAggregator()
        {
            this.WillPlayStart = new EventItem();
            this.WillPlayVoiceMemo = new EventItem<object>();
            this.DonePlayVoiceMemo = new EventItem();
        }
    }
}
