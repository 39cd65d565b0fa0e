/*
 * A mutable struct pairing a payload with an int size; assigning it copies both fields.
 */
namespace VenusCore.Gears.Calculations.Actions
{
    public struct Output<T>
    {
        public T data;
        public int size;
    }
}
