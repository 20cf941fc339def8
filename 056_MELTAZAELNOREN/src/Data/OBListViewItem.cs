/*
 * A serializable list view item that also carries a group category and an arbitrary attached
 * object, both freely settable with no checks.
 */
using System;

namespace MELTAZA.ELNOREN.Data
{
   [Serializable]
   public class OBListViewItem : System.Windows.Forms.ListViewItem
   {
      private GroupTypeEnum groupType;
      private object groupObject;

      public OBListViewItem()
      {
         // The default constructor marks the item notDefined; GroupObject starts null with either
         // constructor.
         groupType = GroupTypeEnum.notDefined;
      }

      public OBListViewItem(GroupTypeEnum groupType)
      {
         this.groupType = groupType;
      }

      public GroupTypeEnum GroupType
      {
         get
         {
            return groupType;
         }
         set
         {
            groupType = value;
         }
      }

      public object GroupObject
      {
         get
         {
            return groupObject;
         }
         set
         {
            groupObject = value;
         }
      }
   }
}
