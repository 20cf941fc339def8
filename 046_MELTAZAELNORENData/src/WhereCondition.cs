using System;
using System.Collections;

namespace MELTAZA.ELNOREN.Data {
   /// <summary>
   /// Holds one filter term (Expression1 Op Expression2, joined by Cond) plus a list of parameter
   /// objects, and serves as its own enumerator over that list.
   /// </summary>
   internal class WhereCondition : IEnumerator, IEnumerable {
      private string expr1 = String.Empty;
      private OBDAQuery.WhereOperator op = OBDAQuery.WhereOperator.nothing;
      private string expr2 = String.Empty;
      private OBDAQuery.SearchCondition cond = OBDAQuery.SearchCondition.nothing;
      private ArrayList objectList = null;
      /// <summary>
      /// -1 means before the first item, as IEnumerator requires.
      /// </summary>
      private int position = -1;

      public WhereCondition() {
         expr1 = String.Empty;
         expr2 = String.Empty;
         op = OBDAQuery.WhereOperator.nothing;
         cond = OBDAQuery.SearchCondition.nothing;
         objectList = new ArrayList();
      }

      #region Properties Members

      public string Expression1 {
         get { return expr1; }
         set { this.expr1 = value; }
      }

      public OBDAQuery.WhereOperator Op {
         get { return op; }
         set { this.op = value; }
      }

      public string Expression2 {
         get { return expr2; }
         set { this.expr2 = value; }
      }

      public OBDAQuery.SearchCondition Cond {
         get { return cond; }
         set { this.cond = value; }
      }

      /// <summary>
      /// Use the property to add to the parameters list
      /// </summary>
      public object AddObject {
         // Write-only: each assignment appends a value, so setting it twice adds two entries.
         set { objectList.Add(value); }
      }

      /// <summary>
      /// Return a field
      /// </summary>
      public object Current {
         // Reading before MoveNext or after the end becomes InvalidOperationException rather than
         // ArgumentOutOfRangeException.
         get {
            try {
               return objectList[position];
            } catch {
               throw new System.InvalidOperationException();
            }
         }
      }

      #endregion

      #region IEnumerable Members

      /// <summary>
      /// 
      /// </summary>
      /// <returns>An enumerator for the structure</returns>
      public IEnumerator GetEnumerator() {
         // Returns this instance, so all enumerations share one position; the position is reset
         // here so each foreach starts from the first item.
         Reset();
         return (IEnumerator)this;
      }

      #endregion

      #region IEnumerator Members

      /// <summary>
      /// Move forwards in the structure
      /// </summary>
      public bool MoveNext() {
         position++;
         return (position < objectList.Count);
      }

      /// <summary>
      /// Reset the enumeration of the structure
      /// </summary>
      public void Reset() {
         position = -1;
      }

      #endregion
   }
}
