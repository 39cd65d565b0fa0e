/*
 * Orders list-view groups by their Tag values through IComparable, treating a group whose Tag is
 * missing or not comparable as equal to any other.
 */
using System;
using System.Collections;
using Infragistics.Win.UltraWinListView;

namespace VenusDialogController
{
	public class GroupByValueSortComparer : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			UltraListViewGroup group1 = x as UltraListViewGroup;
			UltraListViewGroup group2 = y as UltraListViewGroup;
			if (group1 == group2)
			{
				return 0;
			}
			IComparable a = group1.Tag as IComparable;
			IComparable b = group2.Tag as IComparable;
			if (a == null || b == null)
			{
				return 0;
			}
			return a.CompareTo(b);
		}
	}
}
