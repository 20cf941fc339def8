/*
 * Orders items by ascending SortIndex for ArrayList.Sort. Nulls or other types throw
 * ArgumentException, and items with equal indices keep no guaranteed order.
 */
using System;
using System.Collections;

namespace IxmeVik
{
	public class RowItemSortComparer : IComparer
	{

		public int Compare(Object x, Object y)
		{
			if (x != null && y != null && x is ZenleViaItem && y is ZenleViaItem)
			{
				return ((ZenleViaItem)x).SortIndex.CompareTo(((ZenleViaItem)y).SortIndex);
			}
			else
			{
				throw new ArgumentException("Can only compare ZenleViaItem object types");
			}
		}
	}
}
