using System;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Forms
{
   /// <summary>
   /// Tracks the group, patient and job that are loaded against the ones asked for next, so callers
   /// can tell whether a load would be redundant. An index of -1 means none.
   /// </summary>
   internal class ItemCheck
   {
      private int currentGroupItem;
      private int currentPatientItem;
      private JobIndexListItem currentJobItem;
      private JobIndexListItem openJobItem;

      private int newGroupItem;
      private int newPatientItem;
      private JobIndexListItem newJobItem;

      public ItemCheck()
      {
         Clear();
      }

      public int CurrentGroupItem
      {
         get { return currentGroupItem; }
         set { currentGroupItem = value; }
      }

      public int CurrentPatientItem
      {
         get { return currentPatientItem; }
         set { currentPatientItem = value; }
      }

      public JobIndexListItem CurrentJobItem
      {
         get { return currentJobItem; }
         set { currentJobItem = value; }
      }

      public int NewGroupItem
      {
         get { return newGroupItem; }
         set { newGroupItem = value; }
      }

      public int NewPatientItem
      {
         get { return newPatientItem; }
         set { newPatientItem = value; }
      }

      public JobIndexListItem NewJobItem
      {
         get { return newJobItem; }
         set { newJobItem = value; }
      }

      public JobIndexListItem OpenJobItem
      {
          get { return openJobItem; }
          set { openJobItem = value; }
      }

      public void Clear()
      {
         CurrentGroupItem = -1;
         CurrentPatientItem = -1;
         CurrentJobItem = null;

         NewGroupItem = -1;
         NewJobItem = null;
         NewPatientItem = -1;

         // The Job which is currently open
         OpenJobItem = null;
      }

      /// Returns whether we are attempting to open the same group as the currently loaded one
      /// The group being opened is already loaded
      public bool NewGroupEqualCurrent()
      {
         bool equal = false;

         // Two unset values, both -1, also count as equal.
         if (currentGroupItem == newGroupItem)
         {
            equal = true;
         }
         return equal;
      }

      /// Returns whether we are attempting to open the same job item as the currently loaded one
      /// The job being opened is already loaded
      public bool NewJobEqualCurrent() 
      {
         bool equal = false;

         // Both jobs must be set; two nulls count as not equal. Equality uses ListViewItem.Equals
         // as it is overridden or inherited.
         if (currentJobItem != null && newJobItem != null && currentJobItem.Equals(newJobItem))
         {
            equal = true;
         }
         return equal;
      }

      /// Returns whether we are attempting to open the same patient as the currently loaded one
      /// The patient being opened is already loaded
      public bool NewPatientEqualCurrent()
      {
         bool equal = false;

         // As with groups, two -1 values count as equal.
         if (currentPatientItem == newPatientItem)
         {
            equal = true;
         }
         return equal;
      }
   }
}
