/*
 * Flattens a list of items for enumeration, descending into each ZenleViaItemGroup through that
 * group's own enumerator. Inside a group, the group's current selection is yielded as the group
 * itself, while its other sub-items are yielded as they are. Example: an outer list [A, G, B],
 * where G holds [g1 (current), g2], yields A, G, g2, B.
 */
using System;
using System.Collections;

namespace IxmeVik
{
	public class ZenleViaEnumerator : IEnumerator
	{
		private ArrayList items;
		private int currentPos;
		private ZenleViaEnumerator subGroupEnumerator;
		private ZenleViaItem currentSelection;
		private ZenleViaItemGroup group;

		public ZenleViaEnumerator(ArrayList items) : this(items, null, null)
		{}

		public ZenleViaEnumerator(ArrayList items, ZenleViaItem currentSelection, ZenleViaItemGroup group)
		{
			this.items = items;
			this.currentPos = -1;
			this.currentSelection = currentSelection;
			this.group = group;
		}
	

		#region IEnumerator Members

		public void Reset()
		{
			this.currentPos = -1;
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return this.Current;
			}
		}

		public ZenleViaItem Current
		{
			get
			{
				// Reading Current before the first MoveNext indexes position -1 and fails inside
				// ArrayList.
				if (this.items[currentPos] is ZenleViaItemGroup)
				{
					return this.subGroupEnumerator.Current;
				}
				else if (this.items[currentPos] == currentSelection)
				{
					return this.group;
				}
				else
				{
					return (ZenleViaItem)items[currentPos];
				}
			}
			
		}

		public bool MoveNext()
		{
			bool moveOn = true;

			if (this.subGroupEnumerator != null)
			{
				if (subGroupEnumerator.MoveNext())
				{
					moveOn = false;
				}
				else
				{
					moveOn = true;
				}
			}

			if (moveOn)
			{
				subGroupEnumerator = null;
				currentPos += 1;
				if (currentPos < items.Count)
				{
					if (items[currentPos] is ZenleViaItemGroup)
					{
						//Need to use the enumerator from the group itself if its not the current
						//selection, so that we look at the group only.
						this.subGroupEnumerator = (ZenleViaEnumerator)((ZenleViaItemGroup)items[currentPos]).GetEnumerator();
						// A group with no sub-items is skipped by recursing to the next outer
						// entry.
						if (!this.subGroupEnumerator.MoveNext())
						{
							this.subGroupEnumerator = null;
							return this.MoveNext();
						}
					}
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}
		#endregion
	}
}
