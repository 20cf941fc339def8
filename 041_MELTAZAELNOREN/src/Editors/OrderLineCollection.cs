/*
 * A growable, ordered list of order lines backed by an ArrayList, with indexed read access, a
 * count, enumeration and two ways to append.
 */
using System.Collections;

namespace MELTAZA.ELNOREN.Editors {
	public class OrderLineCollection : IOrderLineCollection {
		private ArrayList items;
		
		public OrderLineCollection() {
			items = new ArrayList();
		}

    #region IOrderLineCollection Members
    
    public IOrderLine this[int index]
    {
      get { return (IOrderLine)items[index]; }
    }

    public int Count
    {
      get { return items.Count; }
    }

    public IEnumerator GetEnumerator()
    {
      return items.GetEnumerator();
    }

    public IOrderLine AddLine(IOrderLine orderLine)
    {
      items.Add(orderLine);
      return orderLine;
    }
    
    /// <summary>
    /// Builds a concrete OrderLine, appends it through the other overload and returns it so the
    /// caller can keep editing it.
    /// </summary>
    public IOrderLine AddLine(int quantity, string articleName, string articleDescription)
    {
      OrderLine newOrderLine = new OrderLine(quantity, articleName, articleDescription);
      this.AddLine((IOrderLine)newOrderLine);
      return (IOrderLine)newOrderLine;

    }
    
    #endregion

  }
}
