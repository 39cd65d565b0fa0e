/*
 * Bundles three events as IEventItem objects: two take no argument and one carries an Object
 * payload. Each item pairs an event with a Fire method, so publishers call Fire and subscribers
 * attach to Event.
 */
using System;

namespace VenusCore.Gears.Modules.EventAggregator
{
    /// <summary>
    /// 三個のイベントをパックにした。
    /// 機能だけ切り出しましたが、各Moduleから参照したかったのでGearsに入れることにしました。
    /// 依存させる必要がないならここで宣言しないこと。
    /// </summary>
    public interface IEventAggregator
    {
        IEventItem WillPlayStart { get; }
        IEventItem<Object> WillPlayVoiceMemo { get; }
        IEventItem DonePlayVoiceMemo { get; }
    }

    public interface IEventItem
    {
        event Action Event;

        void Fire();
    }

    public interface IEventItem<T>
    {
        event Action<T> Event;

        void Fire(T t1);
    }
}
