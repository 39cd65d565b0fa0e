using System;

namespace VenusCore.Gears.Modules.EventAggregator
{
    /// <summary>
    /// イベント引数なしのイベントを提供するクラスです。
    /// </summary>
    public class EventItem : IEventItem
    {
        /// <summary>
        /// イベントを発生させます。
        /// </summary>
        public void Fire()
        {
            // With no subscribers the event field is null, so Fire does nothing.
            if ( this.Event != null )
            {
                this.Event();
            }
        }

        /// <summary>
        /// イベントハンドラを取得または設定する。
        /// </summary>
        public event Action Event;
    }

    /// <summary>
    /// イベント引数ありのイベントを提供するクラスです。
    /// </summary>
    public class EventItem<T> : IEventItem<T> 
    {
        /// <summary>
        /// イベントを発生させます。
        /// </summary>
        public void Fire( T t )
        {
            // As in the non-generic form, firing with no handlers is a no-op rather than a null
            // call.
            if ( this.Event != null )
            {
                this.Event( t );
            }
        }

        /// <summary>
        /// イベントハンドラを取得または設定する。
        /// </summary>
        public event Action<T> Event;
    }
}
