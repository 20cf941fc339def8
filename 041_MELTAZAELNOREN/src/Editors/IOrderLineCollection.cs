/*
 * Indexed, enumerable list of order lines that exposes only AddLine for adding entries.
 */
using System.Collections;

namespace MELTAZA.ELNOREN.Editors
{
    public interface IOrderLineCollection
    {
        IOrderLine this[int index] { get; }
        IEnumerator GetEnumerator();
        int Count { get; }
        IOrderLine AddLine(IOrderLine orderLine);
        /// <summary>
        /// Overload that takes the three line values instead of a ready IOrderLine.
        /// </summary>
        IOrderLine AddLine(int quantity, string articleName, string articleDescription);
    }
}
