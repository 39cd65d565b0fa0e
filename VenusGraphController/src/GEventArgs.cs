/*
 * Generic event payload carrying two values of independent types, both settable.
 */
using System;

namespace VenusGraphController.UserControllers
{
    public class GEventArgs<T, U> : EventArgs
    {
        public T args1 { get; set; }
        public U args2 { get; set; }

        public GEventArgs(T v, U u) { this.args1 = v; this.args2 = u; }
    }
}
