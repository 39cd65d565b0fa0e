/*
 * Declares PropertyChanged for context classes, and Dispose removes every subscriber so the
 * context stops holding references to them.
 */
using System;
using System.ComponentModel;

namespace VenusCore.Gears.Contexts
{
    /// <summary>コンテキストの基本クラス（変更通知）</summary>
    public abstract class BaseVM : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>変更通知の購読をすべて外す。派生クラスは自分の資源を解放してから呼ぶ。</summary>
        public virtual void Dispose()
        {
            PropertyChanged = null;
        }
    }
}
