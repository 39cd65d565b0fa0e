using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

namespace VenusCore.Gears.Parameters {
	public static class ObservableCollectionExtends {
		public static void AddRange<T>(this ObservableCollection<T> self,IEnumerable<T> collection) {
			foreach (var v in collection) {
				self.Add(v);
			}
		}
		public static void RemoveRange<T>(this ObservableCollection<T> self,int index,int count) {
			// The slice is copied first because removing items while enumerating the collection
			// would throw. Items are removed by position, so equal items elsewhere stay.
			var colleciton = self.Skip(index).Take(count).ToArray();
			foreach (var v in colleciton) {
				self.RemoveAt(index < 0 ? 0 : index);
			}
		}
	}
}
