/*
 * A Start and End pair compared by value. IsEmpty means both are zero and IsZero means the ends
 * are equal, so (5, 5) is zero but not empty.
 */
namespace VenusCore.Gears.Parameters {
	public struct SelectRange {
		public SelectRange(long x,long y) : this() {
			this.End = y;
			this.Start = x;
		}
		public long Start { get; set; }
		public long End { get; set; }

		public static bool operator ==(SelectRange x, SelectRange y) {
			return x.Start == y.Start && x.End == y.End;
		}

		public static bool operator !=(SelectRange x, SelectRange y) {
			return !(x == y);
		}
		public override bool Equals(object obj) {
			// The cast throws for null or for any other type.
			var rhs = (SelectRange)obj;
			return this == rhs;
		}
		public static bool IsEmpty(SelectRange range) {
			return range.Start == 0 && range.End == 0;
		}
		public bool IsZero { get { return this.End - this.Start == 0; } }
	}
}
