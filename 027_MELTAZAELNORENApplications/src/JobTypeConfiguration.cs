/*
 * Holds one allowed combination of editors for a job type as a list of items sorted by display
 * order, and answers whether a given editor list matches that combination. Items added through
 * AddEditor or AddJobTypeConfigurationItem leave the list sorted. Replacing the list through
 * ConfigurationItems, or changing an item's DisplayOrder, needs RefreshDisplayOrder afterwards.
 * Editors, EditorsSummary, ContainsEditorWithID and the matching methods all read the items
 * through Editors, which ignores IncludeInJob; LoadableEditors keeps only the included items.
 */
using System.Collections.Generic;
using System;

namespace MELTAZA.ELNOREN.Applications
{
	[System.Diagnostics.DebuggerDisplay("JobTypeConfiguration: {ID,nq}")]
    public class JobTypeConfiguration : IJobTypeConfiguration, IStorableDefinition
	{
		private IJobTypeDefinition jobTypeDefinition;
		private IApplicationDefinition applicationDefinition;
		private string id;
		private string sourceFile;
		/// <summary>
		/// Every add re-sorts this list ascending by DisplayOrder; List.Sort is not stable, so
		/// items with equal order may change places.
		/// </summary>
		private List<JobTypeConfigurationItem> configurationItems = new List<JobTypeConfigurationItem>();
		/// <summary>
		/// Stays -1 unless set from outside; nothing in this class reads it.
		/// </summary>
		private int preferenceForDefault = -1;		
		
		#region Implementation of IJobTypeConfiguration


		public IJobTypeDefinition JobTypeDefinition
		{
			get
			{
				return jobTypeDefinition;

			}

			set
			{
				jobTypeDefinition = value;

			}
		}


		public List<IEditorDefinition> Editors
		{
			get
			{
				// Builds a new list on each call, in the item list's current order, so changing
				// the returned list does not touch the configuration.
				List<IEditorDefinition> result = configurationItems.ConvertAll<IEditorDefinition>(new Converter<JobTypeConfigurationItem, IEditorDefinition>(ConvertToEditorOnly));

				return result;
			}
		}



		public List<IEditorDefinition> LoadableEditors
		{
			get
			{
				List<IEditorDefinition> oDefinitions = new List<IEditorDefinition>();

				foreach(JobTypeConfigurationItem oJobTypeConfigurationItem in ConfigurationItems)
				{

					// Items with IncludeInJob false still count in Editors, in the summary and in
					// the comparisons below; only this property drops them.
					if(oJobTypeConfigurationItem.IncludeInJob == true)
					{
						oDefinitions.Add(oJobTypeConfigurationItem.EditorDefinition);
					}

				}
				return oDefinitions;
			}
		}

		private IEditorDefinition ConvertToEditorOnly(JobTypeConfigurationItem input)
		{
			return input.EditorDefinition;

		}

		public IApplicationDefinition ApplicationDefinition
		{

			get
			{
				return applicationDefinition;
			}

			set
			{
				applicationDefinition = value;
			}

		}


		#endregion

		#region Implementation of IStorableDefinition

		public string ID
		{
			get{return id;} 
			set{id=value;}
		}

		#endregion

		private int GetHighestDisplayOrder()
		{
			int highest = 0;

			foreach(JobTypeConfigurationItem oItem in configurationItems)
			{
				// Starts from 0, so an empty list, or one holding only negative orders, yields 0.
				highest = highest > oItem.DisplayOrder? highest: oItem.DisplayOrder;
			}

			return highest;
		}

		public void AddEditor(EditorDefinition editorDefinition)
		{
			int highest = GetHighestDisplayOrder();
			JobTypeConfigurationItem oItem = new JobTypeConfigurationItem();
			oItem.EditorDefinition = editorDefinition;
			// Leaves a gap of 10 after the current highest order: items at 10 and 30 give the new
			// item 40, and an empty list gives 10.
			oItem.DisplayOrder = highest + 10;
			AddJobTypeConfigurationItem(oItem);
		}

		public void AddJobTypeConfigurationItem(JobTypeConfigurationItem jobTypeConfigurationItem)
		{

			configurationItems.Add(jobTypeConfigurationItem);
			// Re-sorts the whole list after each add so that Editors stays in display order.
			configurationItems.Sort(new Comparison<JobTypeConfigurationItem>(CompareConfigurationItemOrderValues));
		}

		public string SourceFile
		{
			get
			{
				return sourceFile;
			}

			set
			{
				sourceFile = value;

			}
		}

		public string EditorsSummary
		{
			get
			{
				string oResult = "";
				// Casts each element to EditorDefinition and builds text such as "A (1) / B (2)";
				// a configuration with no editors gives an empty string.
				foreach(EditorDefinition currentEditorDefinition in Editors)
				{
					if(oResult != "")
					{
						oResult+=" / ";
					}
					oResult += currentEditorDefinition.EditorID + " (" + currentEditorDefinition.EditorVersion + ")";
				}

				return oResult;

			}

		}

		public List<JobTypeConfigurationItem> ConfigurationItems
		{
			get
			{
				return configurationItems;
			}
			set
			{
				// Replaces the list as given, without sorting; call RefreshDisplayOrder if its
				// items are not already in DisplayOrder.
				configurationItems = value;
			}

		}

		public int PreferenceForDefault
		{

			get
			{
				return preferenceForDefault;
			}
			set
			{
				preferenceForDefault = value;
			}

		}



		private static int CompareConfigurationItemOrderValues(JobTypeConfigurationItem x, JobTypeConfigurationItem y)
		{
			// Null items sort before any non-null item; two non-null items compare by DisplayOrder
			// alone.
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null && y != null)
			{
				return -1;
			}
			else if (x != null && y == null)
			{
				return 1;
			}
			else
			{
				return x.DisplayOrder.CompareTo(y.DisplayOrder);
			}
		}

		public bool EquivalentToEditorCombination(List<IEditorDefinition> comparisonEditors)
		{
			// The default is the strictest check: equal counts, and every editor found together
			// with its version.
			return EquivalentToEditorCombination(comparisonEditors, true, true);
		}

		public bool EquivalentToEditorCombination(List<IEditorDefinition> comparisonEditors, bool exactMatchOnly, bool includeVersionNumbersInComparison)
		{
			bool oResult = false;

			List<IEditorDefinition> oMyEditors = Editors;
			List<IEditorDefinition> oOtherEditors;

			if(includeVersionNumbersInComparison)
			{
				oOtherEditors = comparisonEditors;
			}
			else
			{
				// When versions are ignored, the comparison list is first cut down to the first
				// definition of each EditorID; oFound stays true while no earlier entry has the
				// current ID.
				oOtherEditors = new List<IEditorDefinition>();
				foreach(EditorDefinition oCurrentEditorDefinition in comparisonEditors)
				{
					bool oFound = true;
					foreach(EditorDefinition oExistingEditorDefinition in oOtherEditors)
					{
						if(oExistingEditorDefinition.EditorID == oCurrentEditorDefinition.EditorID)
						{
							oFound = false;
							break;
						}
					}

					if(oFound)
					{
						oOtherEditors.Add(oCurrentEditorDefinition);
					}
				}
			}
			// Exact mode needs equal counts; otherwise the comparison list may not be longer than
			// this configuration. Only the comparison list is deduplicated, so mine [A, B] against
			// [A v1, A v3] with versions ignored compares 2 with 1: false when exact, true when
			// not.
			if(exactMatchOnly == true && oMyEditors.Count == oOtherEditors.Count ||
               exactMatchOnly == false && oOtherEditors.Count <= oMyEditors.Count )
			{
				// An empty comparison list that passes the count test returns true, because the
				// loop below never runs to clear this.
				oResult = true;
				foreach(EditorDefinition oEditorDefinition in oOtherEditors)
				{
					if(includeVersionNumbersInComparison)
					{
						// Contains relies on the definitions' Equals, so the version and any other
						// compared state must match.
						if(oMyEditors.Contains(oEditorDefinition))
						{
							oResult = true;
						}
						else
						{
							oResult = false;
							break;
						}
					}
					else
					{
						// Each editor starts as missing. The loop stops at the first editor with
						// no same-ID editor here, which leaves the result false.
						oResult = false;

						foreach(EditorDefinition oSelectedEditorDefinition in oMyEditors)
						{
							if(oSelectedEditorDefinition.EditorID == oEditorDefinition.EditorID)
							{
								oResult = true;
								break;
							}
						}

						if(oResult == false)
						{
							break;
						}
					}
				}
			}

			return oResult;
		}


		public void RefreshDisplayOrder()
		{
			// Needed after DisplayOrder values change or the list is replaced, because neither of
			// those re-sorts the list.
			configurationItems.Sort(new Comparison<JobTypeConfigurationItem>(CompareConfigurationItemOrderValues));
		}

		public void RemoveItem(JobTypeConfigurationItem jobTypeConfigurationItem)
		{
			// Removes only the first occurrence; the remaining items keep their order.
			this.configurationItems.Remove(jobTypeConfigurationItem);
		}

		public bool ContainsEditorWithID(string editorID)
		{
			bool oFound = false;
			foreach(EditorDefinition currentEditorDefinition in Editors)
			{
				// Matches on EditorID only, ignoring version and IncludeInJob.
				if(currentEditorDefinition.EditorID == editorID)
				{
					oFound = true;
					break;
				}
			}

			return oFound;
		}
	}
}
