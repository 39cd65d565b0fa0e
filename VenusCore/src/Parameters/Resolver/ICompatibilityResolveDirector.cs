/*
 * Declares applying version-dependent resolution to an object of type T.
 */
namespace VenusCore.Gears.Parameters.Resolver
{
    interface ICompatibilityResolveDirector<T,T2>
    {
        void Resolve(T obj, T2 version);
    }
}
