/*
 * Takes the property name from a lambda's body, cast to MemberExpression, and uses it either to
 * raise PropertyChanged through the handler the object exposes or to subscribe an action that runs
 * only for that name. A body that is not a plain member access, such as one wrapped in a
 * conversion, fails the cast with InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VenusGraphController.UserControllers.CommonControls
{
    /// <summary>
    /// Raises and subscribes property-change notifications by a property expression (o => o.Name).
    /// </summary>
    public static class ImpleNotifyPropertyChangedExtensions
    {
        public static void OnPropertyChanged<T, P>(this T self, Expression<Func<T, P>> property)
            where T : IImpleNotifyPropertyChanged
        {
            // The delegate is read through the interface property because an event can't be
            // invoked from outside its declaring type.
            var handler = self.PropertyChangedEventHandler;
            if (handler != null)
                handler(self, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }

        public static void AddPropertyChanged<T, P>(this T self, Expression<Func<T, P>> property, Action<T> action)
            where T : IImpleNotifyPropertyChanged
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            // Each call adds another subscription, and none is removed here.
            self.PropertyChanged += (s, e) => { if (e.PropertyName == name) action(self); };
        }
    }
}
