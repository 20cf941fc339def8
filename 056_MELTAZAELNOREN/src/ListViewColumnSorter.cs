using System;
using System.Windows.Forms;
using System.Collections;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using System.Globalization;

/// Class Implements the Manual Sort by columns comparision
public class ListViewColumnSorter : IComparer
{
   private int ColumnToSort;
   private SortOrder OrderOfSort;
   private CaseInsensitiveComparer ObjectCompare;

   private JobSort jobSortOrder;

   /// Class constructor.  Initializes various elements
   public ListViewColumnSorter(JobSort jobSortOrder, int orderColumn)
      : this()
   {
      this.ColumnToSort = orderColumn;
      // Goes through SetJobSortOrder so OrderOfSort follows the chosen JobSort.
      this.SetJobSortOrder(jobSortOrder);
   }

   public ListViewColumnSorter(JobSort jobSortOrder)
      : this()
   {
      this.SetJobSortOrder(jobSortOrder);
   }

   public ListViewColumnSorter()
   {
      // Initialize the column to '0'
      this.ColumnToSort = 0;

      // Initialize the sort order to 'ascending'
      this.OrderOfSort = SortOrder.Ascending;

      // Assigned before ObjectCompare is created. The field already defaults to the first enum
      // value, so when JobRefAscending is that value the setter does nothing and OrderOfSort keeps
      // its Ascending value from above.
      this.JobSortOrder = JobSort.JobRefAscending;

      // Initialize the CaseInsensitiveComparer object
      this.ObjectCompare = new CaseInsensitiveComparer(System.Globalization.CultureInfo.CurrentCulture);
   }

   public JobSort JobSortOrder
   {
      get
      {
         return jobSortOrder;
      }
      set
      {
         SetJobSortOrder(value);
      }
   }
   /// Sets the Job Sort Order and the OrderOfSort properties
   private void SetJobSortOrder(JobSort sortOrder)
   {
      // Only a change of JobSort resets OrderOfSort, so a direction set directly through Order
      // stays until a different JobSort is chosen.
      if (jobSortOrder != sortOrder)
      {
         jobSortOrder = sortOrder;

         switch (jobSortOrder)
         {
            case JobSort.JobRefAscending:
               OrderOfSort = System.Windows.Forms.SortOrder.Ascending;
               break;
            case JobSort.JobRefDescending:
               OrderOfSort = System.Windows.Forms.SortOrder.Descending;
               break;
            case JobSort.JobDateAscending:
               OrderOfSort = System.Windows.Forms.SortOrder.Ascending;
               break;
            case JobSort.JobDateDescending:
               OrderOfSort = System.Windows.Forms.SortOrder.Descending;
               break;
         }
      }
   }

   /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case
   /// insensitive comparison.
   /// First object to be compared
   /// Second object to be compared
   /// The negative, zero, or positive result of the comparision
   public int Compare(object x, object y)
   {
      int compareResult;
      ListViewItem listViewX, listViewY;

      // Cast the objects to be compared to ListViewItem objects
      listViewX = (ListViewItem)x;
      listViewY = (ListViewItem)y;

      try
      {
         // Uses the column of the ListView that x belongs to; x must already be in a ListView.
         ColumnHeader colHeader = listViewX.ListView.Columns[ColumnToSort];

         // If we are trying to compare the JobDate column then we need to convert the strings to DateTime objects
         // to make the sorting by date work.
         if (StrEq(colHeader.Name, "JobDate"))
         {
            System.DateTime dateX = JobDate(listViewX.SubItems[ColumnToSort].Text);
            System.DateTime dateY = JobDate(listViewY.SubItems[ColumnToSort].Text);

            compareResult = DateTime.Compare(dateX, dateY);
         }
         else
         {
            // Compare the two items
            compareResult = ObjectCompare.Compare(listViewX.SubItems[ColumnToSort].Text, listViewY.SubItems[ColumnToSort].Text);
         }

         // Calculate the correct return value based on the object comparison
         if (OrderOfSort == SortOrder.Ascending)
         {
            // Ascending sort is selected, return positive result of compare operation
            return compareResult;
         }
         else if (OrderOfSort == SortOrder.Descending)
         {
            // Descending sort is selected, return negative result of compare operation
            return (-compareResult);
         }
         else
         {
            // Return '0' to indicate they are equal
            return 0;
         }
      }
      catch (ArgumentOutOfRangeException)
      {
         // The column being sorted may not be a valid number
         return -2;
      }
   }

   /// Returns a job's date from a string. This method has no internationalization at all and just assumes
   /// that dates are stored as a string in the users locale or a UTC date time. 
   /// The date to convert
   /// A DateTime representing the jobs date
   private static DateTime JobDate(string txt)
   {
      DateTime termOut;
      // Text that cannot be parsed becomes MinValue, so it sorts first when ascending and last
      // when descending.
      if (!DateTime.TryParse(txt, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out termOut))
      {
         termOut = DateTime.MinValue;
      }
      return termOut;
   }

   private static bool StrEq(string s1, string s2)
   {
      bool eq = false;

      if(string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
      {
         eq = true;
      }

      return eq;
   }

   /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
   public int SortColumn
   {
      set
      {
         this.ColumnToSort = value;
      }
      get
      {
         return this.ColumnToSort;
      }
   }
   
   /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
   public SortOrder Order
   {
      set
      {
         this.OrderOfSort = value;
      }
      get
      {
         return this.OrderOfSort;
      }
   }

}
