/*
 * Runs, in the order given, every resolver whose IsRole accepts the version against the object.
 * Resolvers that decline are skipped, so when none matches the object is left as it is.
 */
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Parameters.Resolver
{
    public class CompatibilityResolveDirector<T, T2> : ICompatibilityResolveDirector<T, T2>
    {
        IEnumerable<IResolver<T, T2>> resolvers;

		public CompatibilityResolveDirector(params IResolver<T, T2>[] resolvers)
		{
			this.resolvers = resolvers;
		}

		public void Resolve(T obj, T2 version)
        {
			var role = resolvers.Where(a => a.IsRole(version));

			foreach (var a in role)
			{
				a.Resolve(obj);
			}
        }
    }
}
