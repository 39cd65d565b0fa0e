/*
 * Carries a proposed DateTime plus the inherited Cancel flag that a handler sets to reject it.
 */
namespace VenusGraphController.UserControllers
{
    using System;
    using System.ComponentModel;

    public class ValueChangedEventArgs : CancelEventArgs
    {
        public ValueChangedEventArgs(DateTime v)
        {
            this.Value = v;
        }

        public DateTime Value { get; set; }
    }
}
