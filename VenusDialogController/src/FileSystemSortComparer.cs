/*
 * Sorts list-view items by one column. Items whose Tag is a directory always come before items
 * whose Tag is a file, and this holds in both sort directions. Otherwise the column value decides:
 * null values sort first and IComparable values are compared directly. That value result is
 * negated when the column sorts descending. The column is fixed at construction.
 */
using System;
using System.Collections;
using System.IO;
using Infragistics.Win.UltraWinListView;

namespace VenusDialogController
{
	/// <summary>
	/// システムサービスのソートで利用する比較クラスです。
	/// </summary>
	public class FileSystemSortComparer : IComparer
	{
		/// <summary>
		/// The column being compared; its Sorting property also sets the direction of the value
		/// comparison.
		/// </summary>
		private UltraListViewColumnBase column;

		/// <summary>
		/// コンパレータのインスタンスを初期化します。
		/// </summary>
		/// <param name="column">対象のカラム</param>
		public FileSystemSortComparer(UltraListViewColumnBase column)
		{
			this.column = column;
		}

		/// <summary>
		/// アイテムの比較をします。
		/// </summary>
		/// <param name="x">アイテムX</param>
		/// <param name="y">アイテムY</param>
		/// <returns></returns>
		int IComparer.Compare(object x, object y)
		{
			UltraListViewItem item1 = x as UltraListViewItem;
			UltraListViewItem item2 = y as UltraListViewItem;
			if (item1 == item2)
			{
				return 0;
			}
			if (item1.Tag is DirectoryInfo && item2.Tag is FileInfo)
			{
				return -1;
			}
			if (item1.Tag is FileInfo && item2.Tag is DirectoryInfo)
			{
				return 1;
			}
			// Stays 0 when both values are non-null but either is not IComparable, so such pairs
			// count as equal.
			int result = 0;
			UltraListViewMainColumn mainColumn =  this.column as UltraListViewMainColumn;
			UltraListViewSubItemColumn subColumn = this.column as UltraListViewSubItemColumn;
			// A main column reads the item's own value; any other column is read through the
			// item's sub-item for that column.
			object item1Value = mainColumn != null ? item1.Value : item1.SubItems[subColumn].Value;
			object item2Value = mainColumn != null ? item2.Value : item2.SubItems[subColumn].Value;
			if (item1Value == null && item2Value == null)
			{
				result = 0; // 一緒
			}
			else if (item1Value == null && item2Value != null)
			{
				result = -1;
			}
			else if (item1Value != null && item2Value == null)
			{
				result = 1;
			}
			else if (item1Value is IComparable && item2Value is IComparable)
			{
				IComparable a = item1Value as IComparable;
				IComparable b = item2Value as IComparable;
				result = a.CompareTo(b);
			}
			// Only the value result is flipped; the directory-before-file returns above have
			// already left.
			if (this.column.Sorting == Sorting.Descending)
			{
				return result * -1;
			}
			return result;
		}
	}
}
