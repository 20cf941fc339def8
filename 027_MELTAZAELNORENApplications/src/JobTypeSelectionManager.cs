/*
 * Tracks, for each editor of the target job type, whether it is selected, visible, enabled and
 * available, and steers the selection towards a valid configuration. Setting TargetJobType builds
 * the status list, which is null until then; ProductionMode only takes effect if it is set before
 * that. SelectEditor and DeselectEditor apply parent, child and exclusive-sibling rules to a copy
 * of the selection, record the changed editor in fixedEditors and write the copy back by EditorID.
 * Unless a batch is open, they then try toggle sets from smallest upward until a configuration
 * matches, and finally recompute every status flag.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MELTAZA.ELNOREN.Applications
{
	/// <summary>
	/// Keeps track of the currently-selected editors and their availability and handles selection changes
	/// </summary>
	public class JobTypeSelectionManager : IJobTypeSelectionManager
	{
		/// <summary>
		/// One entry per editor of the target job type, in its display order, minus production-only
		/// editors outside production mode; any method that reads it before TargetJobType is set
		/// throws NullReferenceException.
		/// </summary>
		List<EditorSelectionStatus> availableEditorsStatus = null;
		IJobTypeDefinition targetJobType = null;
		IApplicationDefinition targetApplication = null;


		private bool productionMode = false;
		/// <summary>
		/// While true, Select and Deselect skip the repair step and leave their editors in
		/// fixedEditors for EndBatchSelection.
		/// </summary>
		private bool batchSelectionInProgress = false;

		private List<IEditorDefinition> FindCurrentEditorsSelection()
		{
			return FindCurrentEditorsSelection(false);
		}

		/// <summary>
		/// With the flag set, selected editors that are hidden or disabled are left out; either way
		/// the result is a new list in status-list order.
		/// </summary>
		private List<IEditorDefinition> FindCurrentEditorsSelection(bool returnVisibleAndEnabledOnly)
		{

			List<EditorSelectionStatus> returnedSelected;

			if(returnVisibleAndEnabledOnly == true)
			{
				returnedSelected = AvailableEditorsStatus.FindAll(new Predicate<EditorSelectionStatus>(FindSelectedVisibleAndEnabled));
			}
			else
			{
				returnedSelected = AvailableEditorsStatus.FindAll(new Predicate<EditorSelectionStatus>(FindSelected));
			}
			
			List<IEditorDefinition> result = returnedSelected.ConvertAll<IEditorDefinition>(new Converter<EditorSelectionStatus, IEditorDefinition>(ConvertToEditorDefinitions));

			return result;
		}

		private void PopulateEditorSelectionStatus()
		{
			availableEditorsStatus = new List<EditorSelectionStatus>();
			if(targetJobType != null)
			{

				foreach(EditorDefinition editorDefinition in targetJobType.EditorDefinitionsInDisplayOrder)
				{
					EditorSelectionStatus currentSelectionStatus = new EditorSelectionStatus();
					currentSelectionStatus.EditorDefinition = editorDefinition;
					// Production mode is read only here, so changing it later has no effect until
					// TargetJobType is set again; no status flags are computed in this method.
					if (((editorDefinition.ProductionOnly == false) || (this.ProductionMode == true)))
						AvailableEditorsStatus.Add(currentSelectionStatus);
				}
			}
		}

		private void UpdateEditorSelections(List<IEditorDefinition> selectedEditorDefinitions)
		{

			foreach(EditorSelectionStatus editorSelectionStatus in availableEditorsStatus)
			{

				bool foundSelected = false;
				// Matches by EditorID, so one definition selects every status with that ID, and
				// any status whose ID is absent is deselected: with statuses A, B and C, the list
				// [B] leaves only B selected.
				foreach(EditorDefinition currentSelectedEditorDefinition in selectedEditorDefinitions)
				{
					if(currentSelectedEditorDefinition.EditorID == editorSelectionStatus.EditorDefinition.EditorID)
					{
						foundSelected = true;
						break;
					}

				}

				editorSelectionStatus.IsSelected = foundSelected;
			}

			// IsSelected has just changed, so the derived flags must be recomputed.
			UpdateEditorSelectionStatus();

		}


		private void UpdateEditorSelectionStatus()
		{
			// Availability runs first and reads IsVisible and IsEnabled as the previous update
			// left them, because those two flags are recomputed after it.
			UpdateEditorSelectionAvailability();
			UpdateEditorSelectionVisibility();
			UpdateEditorSelectionEnablement();

		}


		private void UpdateEditorSelectionEnablement()
		{
			foreach(EditorSelectionStatus editorSelectionStatus in availableEditorsStatus)
			{
				bool enabled = true;
				//Parent first impacts child
				if (editorSelectionStatus.EditorDefinition.ParentEditor != null &&
					editorSelectionStatus.EditorDefinition.ParentEditor.ParentSelectionImpliesSubEditorEnablement == true)
				{
					
					// A child is disabled only when its parent asks for this and the parent has an
					// unselected status here; a parent filtered out of the list leaves the child
					// enabled.
					EditorSelectionStatus parentSelectionStatus = GetSelectionStatusForEditor(editorSelectionStatus.EditorDefinition.ParentEditor);
					if(parentSelectionStatus!=null && parentSelectionStatus.IsSelected == false)
					{

						enabled = false;
					}

				}

				editorSelectionStatus.IsEnabled = enabled;
			}
		}

		private EditorSelectionStatus GetSelectionStatusForEditor(IEditorDefinition editorDefinition)
		{

			EditorSelectionStatus result = null;

			foreach(EditorSelectionStatus editorSelectionStatus in this.AvailableEditorsStatus)
			{

				// Compares references, because == with an interface operand is never overloaded,
				// so a dummy definition built from an ID finds no status; returns null when
				// nothing matches.
				if (editorSelectionStatus.EditorDefinition == editorDefinition)
				{
					result = editorSelectionStatus;
					break;
				}
			
			}

			return result;
		}

		private void UpdateEditorSelectionVisibility()
		{
			foreach(EditorSelectionStatus editorSelectionStatus in availableEditorsStatus)
			{
				bool visible = true;

				if(editorSelectionStatus.EditorDefinition.IsVisible == false)
				{
					visible = false;
				}


				
				// Only the immediate parent is checked, so a grandchild stays visible if its own
				// parent does not hide sub-editors.
				if (editorSelectionStatus.EditorDefinition.ParentEditor != null &&
					editorSelectionStatus.EditorDefinition.ParentEditor.HideSubEditors == true)
				{
					visible = false;
				}
				editorSelectionStatus.IsVisible = visible;
			}
		}

		private void UpdateEditorSelectionAvailability()
		{

			foreach(EditorSelectionStatus editorSelectionStatus in availableEditorsStatus)
			{
				AvailabilityStatus availabilityStatus = AvailabilityStatus.Available;
				// Without a target job type, every editor counts as available.
				if (targetJobType != null)
				{
					availabilityStatus = AvailabilityStatus.Unavailable;
					foreach(IJobTypeConfiguration validJobTypeConfiguration in targetJobType.ValidJobTypeConfigurations)
					{
						// With no target application, every configuration of the job type counts;
						// otherwise only those the application also lists.
						if (this.targetApplication == null || 
							this.targetApplication.ValidJobTypeConfigurations.Contains(validJobTypeConfiguration))
						{
							// An editor is Unavailable when no allowed configuration contains its
							// ID at all.
							if(validJobTypeConfiguration.ContainsEditorWithID(editorSelectionStatus.EditorDefinition.EditorID))
							{
							
								availabilityStatus = AvailabilityStatus.Available;
								break;
							}
						}
					}

					if(availabilityStatus != AvailabilityStatus.Unavailable)
					{
						// An editor found in some configuration is Available only if adding it to
						// the current visible, enabled selection still fits an allowed
						// configuration, after its selected exclusive siblings are dropped. For
						// example, selection [A] and editor B fit a configuration of A, B and C,
						// since [A, B] is no longer than it and both IDs occur; otherwise the
						// editor is NotOkayToAdd.
						availabilityStatus = AvailabilityStatus.NotOkayToAdd;
						List<IEditorDefinition> selectedItems = FindCurrentEditorsSelection(true);

						selectedItems = RemoveMutuallyExclusiveEditorSiblings(editorSelectionStatus.EditorDefinition, selectedItems );

						selectedItems = RemoveDisabledAndInvisibleEditors(selectedItems);
						foreach(IJobTypeConfiguration validJobTypeConfiguration in targetJobType.ValidJobTypeConfigurations)
						{
							if (this.targetApplication == null || 
								this.targetApplication.ValidJobTypeConfigurations.Contains(validJobTypeConfiguration))
							{

								List<IEditorDefinition> testedSelectedItems = selectedItems;
								if(editorSelectionStatus.IsSelected == false)
								{
									testedSelectedItems.Add(editorSelectionStatus.EditorDefinition);
								}
								// Ignores versions and does not require an exact match, so the
								// candidate list may be a subset of the configuration.
								if(validJobTypeConfiguration.EquivalentToEditorCombination(testedSelectedItems,false,false))
								{

									availabilityStatus = AvailabilityStatus.Available;
									break;
								}
							}

						}

					}
				}

				editorSelectionStatus.Availability = availabilityStatus;
			}

			UpdateAvailabilityBasedOnParentSelections();
		}

		private List<IEditorDefinition> RemoveDisabledAndInvisibleEditors(List<IEditorDefinition> editorSelection)
		{

			// Edits and returns the list it is given. Editors hidden by their own definition are
			// removed, as are those whose status is hidden or disabled; editors with no status are
			// kept.
			List<IEditorDefinition> removeList = new List<IEditorDefinition>();
			foreach(IEditorDefinition editorDefinition in editorSelection)
			{
				if(editorDefinition.IsVisible == false)
				{
					removeList.Add(editorDefinition);
				}
				else
				{

					EditorSelectionStatus editorSelectionStatus = GetSelectionStatusForEditor(editorDefinition);
					if(editorSelectionStatus != null)
					{
						if(editorSelectionStatus.IsVisible == false || editorSelectionStatus.IsEnabled == false)
						{
							removeList.Add(editorDefinition);
						}
					}				
				}
			}

			foreach(IEditorDefinition removeMe in removeList)
			{
				editorSelection.Remove(removeMe);
			}
			return editorSelection;

		}
		private List<IEditorDefinition> RemoveMutuallyExclusiveEditorSiblings(IEditorDefinition editorDefinition, List<IEditorDefinition> editorSelection)
		{
			//first check whether this sibling is currently selected

			bool siblingSelected = CheckMutuallyExclusiveEditorSiblingSelected(editorDefinition);


			List<IEditorDefinition> removeList = new List<IEditorDefinition>();

			// Only when an exclusive sibling is already selected are all siblings and their direct
			// children dropped, so the editor is judged as a replacement for them; the given list
			// is edited and returned.
			if(siblingSelected == true)
			{

				removeList = GetSiblingEditorsAndChildren(editorDefinition);

			}

			

			foreach(IEditorDefinition removeMe in removeList)
			{
				editorSelection.Remove(removeMe);
			}
			return editorSelection;
		}

		private List<IEditorDefinition> GetSiblingEditorsAndChildren(IEditorDefinition editorDefinition)
		{
			List<IEditorDefinition> result = new List<IEditorDefinition>();

			if(editorDefinition != null && editorDefinition.ParentEditor != null && editorDefinition.ParentEditor is EditorDefinition)
			{
				EditorDefinition parentEditor = (EditorDefinition)editorDefinition.ParentEditor;
				
				// Collects every other sub-editor of the parent plus their direct children, one
				// level only; an editor whose parent is not an EditorDefinition yields an empty
				// list.
				foreach(EditorDefinition currentSibling in parentEditor.SubEditors.Values)
				{
					//exclude self
					if(currentSibling != editorDefinition)
					{
						result.Add(currentSibling);
						//also add child items of siblings
						foreach(EditorDefinition childDefinition in currentSibling.SubEditors.Values)
						{
							result.Add(childDefinition);						
						}
					}

				}

			}
			return result;
		}


		private bool CheckMutuallyExclusiveEditorSiblingSelected(IEditorDefinition editorDefinition)
		{
			bool mutuallyExclusiveSiblingSelected = false;

			if(editorDefinition.ParentEditor != null && editorDefinition.ParentEditor is EditorDefinition)
			{
				EditorDefinition parentEditor = (EditorDefinition)editorDefinition.ParentEditor;
				if(editorDefinition.ParentEditor.SubEditorsAreExclusive == true)
				{
					foreach(IEditorDefinition currentEditorDefinition in parentEditor.SubEditors.Values)
					{
						//exclude self
						if(currentEditorDefinition != editorDefinition)
						{
							EditorSelectionStatus editorSelectionStatus = this.GetSelectionStatusForEditor(currentEditorDefinition);
							// Siblings with no status in this list are ignored, so a
							// production-only sibling that was filtered out never counts as
							// selected.
							if(editorSelectionStatus != null)
							{
								if(editorSelectionStatus.IsSelected == true)
								{
									mutuallyExclusiveSiblingSelected = true;
									break;
								}
							}
						}
					}
				}
			}
			return mutuallyExclusiveSiblingSelected;
		}



		private void UpdateAvailabilityBasedOnParentSelections()
		{
		}

		private static bool CheckChangeability(EditorSelectionStatus editorSelectionStatus)
		{
			bool changeable = false;
			// Unavailable editors never change. A selected editor may be dropped under OnceOff or
			// AddRestricted, an unselected one may be added under OnceOff or RemoveRestricted, and
			// any other value blocks both.
			if(editorSelectionStatus.Availability != AvailabilityStatus.Unavailable)
			{
				if(editorSelectionStatus.IsSelected == true)
				{
					if(editorSelectionStatus.Changeable == Changeability.OnceOff ||
						editorSelectionStatus.Changeable == Changeability.AddRestricted )
					{
						changeable = true;
					}
				}
				if(editorSelectionStatus.IsSelected == false) 
				{
					if(editorSelectionStatus.Changeable == Changeability.OnceOff ||
						editorSelectionStatus.Changeable == Changeability.RemoveRestricted )
					{
						changeable = true;
					}
				}
			}

			return changeable;
		}

		public bool UpdateToClosestValidMatch()
		{
			// Returns true when the selection already matches a configuration, or when one of the
			// tried toggle sets makes it match; otherwise returns false with the selection
			// restored.
			bool oUpdateMade = false;
			if (this.CurrentEditorSelectionValid == true)
			{
				//Match is valid anyway, don't need to do anything
				oUpdateMade = true;

			}
			if(oUpdateMade == false)
			{

				// Skipped when nothing visible and enabled is selected, which leaves the selection
				// unchanged.
				if(CheckVisibleAndEnabledItemsAreSelected() == true)
				{
					// Snapshot of the selection, used to undo each failed attempt; it shadows the
					// fixedEditors field, which the check below reads through this.
					List<IEditorDefinition> fixedEditors = FindCurrentEditorsSelection();

					List<EditorDefinitionCombination> editorDefinitionCombinations =
						GetChangeableEditorDefinitionCombinations();

					foreach(EditorDefinitionCombination editorDefinitionCombination in editorDefinitionCombinations)
					{
						foreach(IEditorDefinition editorDefinition in editorDefinitionCombination.EditorDefinitions)
						{
							EditorSelectionStatus editorSelectionStatus = GetSelectionStatusForEditor(editorDefinition);
							// Editors fixed by Select or Deselect are never toggled; every
							// combination starts with those editors, so it toggles only the
							// editors added after them.
							if (editorSelectionStatus != null && this.fixedEditors.Contains(editorDefinition) == false)
							{
								editorSelectionStatus.IsSelected = !editorSelectionStatus.IsSelected;
								// Toggling a parent whose selection implies its children's sets
								// every child status to the parent's new state.
								if(editorDefinition.ParentSelectionImpliesSubEditorSelection == true)
								{
									foreach(EditorDefinition childEditorDefinition in 
										editorSelectionStatus.EditorDefinition.SubEditors.Values)
									{
										EditorSelectionStatus childEditorSelectionStatus = GetSelectionStatusForEditor(childEditorDefinition);
										if (childEditorSelectionStatus != null)
										{

											childEditorSelectionStatus.IsSelected = editorSelectionStatus.IsSelected;
										}

									}

								}
							}
						}
						// The smallest combinations are tried first, so the first success changes
						// the fewest editors.
						if (CurrentEditorSelectionValid == true)
						{
							oUpdateMade = true;
							break;
						}
						else
						{
							// Restores the snapshot by EditorID and recomputes the status flags
							// before the next combination is tried.
							this.UpdateEditorSelections(fixedEditors);
						}

					}
				}
			}

			// Cleared on every path, so fixed editors shield the selection only during this one
			// repair.
			ClearFixedEditorsList();
			return oUpdateMade;
		}

		/// <summary>
		/// Editors changed by Select or Deselect since the last repair; they are excluded from
		/// toggling.
		/// </summary>
		private List<IEditorDefinition> fixedEditors = new List<IEditorDefinition>();
		private void FixEditor(List<IEditorDefinition> changedEditors)
		{
			fixedEditors.AddRange(changedEditors);
		}
		private void FixEditor(IEditorDefinition changedEditors)
		{
			fixedEditors.Add(changedEditors);
		}
		private void ClearFixedEditorsList()
		{
			fixedEditors.Clear();
		}


		private bool CheckVisibleAndEnabledItemsAreSelected()
		{
			return FindCurrentEditorsSelection(true).Count>0;
		}

		private List<EditorDefinitionCombination> GetChangeableEditorDefinitionCombinations()
		{
			List<EditorDefinitionCombination> combinations = new List<EditorDefinitionCombination>();

			// The field itself seeds the search, not a copy; each combination copies its contents.
			List<IEditorDefinition> newFixedEditors = this.fixedEditors;

			AddChangeableEditorDefinitionCombinations(combinations, newFixedEditors);

			// Sorted by ascending count; List.Sort is not stable, so combinations of equal size
			// have no set order.
			combinations.Sort(new Comparison<EditorDefinitionCombination>(CompareEditorDefinitionCombinationSizes));
			return combinations;
		}

		private static int CompareEditorDefinitionCombinationSizes(EditorDefinitionCombination firstEditorDefinitionCombination, EditorDefinitionCombination comparisonEditorDefinitionCombination)
		{
			if (firstEditorDefinitionCombination == null && comparisonEditorDefinitionCombination == null)
			{
				return 0;
			}
			if (firstEditorDefinitionCombination == null && comparisonEditorDefinitionCombination != null)
			{
				return -1;
			}
			else if (firstEditorDefinitionCombination != null && comparisonEditorDefinitionCombination == null)
			{
				return 1;
			}
			else
			{
				int result = firstEditorDefinitionCombination.EditorDefinitions.Count.CompareTo(comparisonEditorDefinitionCombination.EditorDefinitions.Count);
				return result;
			}


		}

		private bool AddChangeableEditorDefinitionCombinations(List<EditorDefinitionCombination> combinations, List<IEditorDefinition> fixedEditorDefinitions)
		{

			bool oAnyChanges = false;
			foreach(EditorSelectionStatus editorSelectionStatus in availableEditorsStatus)
			{
				// Candidates are changeable editors that are hidden or disabled and whose parent
				// does not tie its children's selection to its own.
				if(CheckChangeability(editorSelectionStatus))
				{
					//If editor has parent that implies constant state between parent/child check for parent existence
					if(editorSelectionStatus.IsEnabled == false||
					   editorSelectionStatus.IsVisible == false)
					{

						if(editorSelectionStatus.EditorDefinition.ParentEditor == null ||
							editorSelectionStatus.EditorDefinition.ParentEditor.ParentSelectionImpliesSubEditorSelection == false)
						{
							if(fixedEditorDefinitions.Contains(editorSelectionStatus.EditorDefinition)==false)
							{
								EditorDefinitionCombination editorDefinitionCombination = new EditorDefinitionCombination();
								foreach(IEditorDefinition currentFixedEditorDefinition in fixedEditorDefinitions)
								{
									editorDefinitionCombination.AddEditorDefinition(currentFixedEditorDefinition);
								}
								editorDefinitionCombination.AddEditorDefinition(editorSelectionStatus.EditorDefinition);
								oAnyChanges = true;
								combinations.Add(editorDefinitionCombination);
								// Each recursion appends one more candidate not yet in the
								// combination, so depth is bounded by the candidate count. With
								// candidates X and Y and nothing fixed, the result is [X], [X, Y],
								// [Y], [Y, X].
								AddChangeableEditorDefinitionCombinations(combinations, editorDefinitionCombination.EditorDefinitions);

							}
						}

					}

				}
			}

			return oAnyChanges;
		}

		private bool CheckEditorIDInList(string editorID, IList<EditorDefinition> editorDefinitions)
		{
			bool oFound = false;

			// A null list or a null ID gives false.
			if(editorDefinitions != null && editorID != null)
			{
				foreach(EditorDefinition curretnEditorDefinition in editorDefinitions)
				{
					if(curretnEditorDefinition.EditorID == editorID)
					{
						oFound = true;
						break;
					}
				}
			}

			return oFound;
		}


		public void UpdateCurrentEditorsSelection(List<IEditorDefinition> value)
		{
			// Writes the selection without parent, child or exclusivity rules, without fixing
			// editors and without repair.
			UpdateEditorSelections(value);
		}

		public void SelectEditor(string editorID)
		{
			// A dummy carrying only the ID; AddEditorToSelection resolves it against the status
			// list.
			EditorDefinition editorDefinition = new EditorDefinition();
			editorDefinition.EditorID = editorID;
			editorDefinition.IsDummy = true;
			this.SelectEditor((IEditorDefinition)editorDefinition);
		}

		public void DeselectEditor(string editorID)
		{
			EditorDefinition editorDefinition = new EditorDefinition();
			editorDefinition.EditorID = editorID;
			editorDefinition.IsDummy = true;
			this.DeselectEditor((IEditorDefinition)editorDefinition);
		}


		public void BeginBatchSelection()
		{
			// Until EndBatchSelection, Select and Deselect skip the repair, and the fixed list
			// keeps growing.
			this.batchSelectionInProgress = true;
		}

		public void EndBatchSelection()
		{
			this.batchSelectionInProgress = false;
			// Repairs once, with every editor changed during the batch fixed, then recomputes the
			// flags.
			this.UpdateToClosestValidMatch();
			this.UpdateEditorSelectionStatus();
		}

		public void SelectEditor(IEditorDefinition editorDefinition)
		{


			List<IEditorDefinition> selectedEditors = FindCurrentEditorsSelection();

			AddEditorToSelection(editorDefinition, selectedEditors);

			// Fixed before the write-back so the repair will not undo this choice.
			this.FixEditor(editorDefinition);

			this.UpdateCurrentEditorsSelection(selectedEditors);


			if (batchSelectionInProgress == false)
			{
				UpdateToClosestValidMatch();
			}

			// Run again because the repair toggles IsSelected directly, and its successful path
			// skips the recompute.
			this.UpdateEditorSelectionStatus();

		}

		private void AddEditorToSelection(IEditorDefinition editorDefinition, List<IEditorDefinition> selectedEditors)
		{

			if (editorDefinition != null)
			{
				// Editors already present return at once; each definition is added before its
				// parent or children are visited, so this check also ends parent-child recursion.
				if (selectedEditors.Contains(editorDefinition) == false)
				{
					List<IEditorDefinition> toBeAdded = new List<IEditorDefinition>();

					if(editorDefinition.IsDummy)
					{
						//if it is a dummy, get the actual editors being referred to
						bool foundMatchingEditorID = false;
						//first try to find by EditorID (first match with the ID)
						foreach(EditorSelectionStatus editorSelectionStatus in AvailableEditorsStatus)
						{
							EditorDefinition currentEditorDefinition = editorSelectionStatus.EditorDefinition;
							// Every status with this ID is added, not only the first;
							// EquivalentEditorNames are searched only when none matches.
							if(currentEditorDefinition.EditorID == editorDefinition.EditorID)
							{
								foundMatchingEditorID = true;
								toBeAdded.Add(currentEditorDefinition);
							}

						}

						if(foundMatchingEditorID == false)
						{
							//if that doesn't work, compare based on whether the supplied editor definition
							//is equivalent separately
							foreach(EditorSelectionStatus editorSelectionStatus in AvailableEditorsStatus)
							{
								EditorDefinition currentEditorDefinition = editorSelectionStatus.EditorDefinition;
								if(currentEditorDefinition.EquivalentEditorNames.Contains(editorDefinition.EditorID))
								{
									toBeAdded.Add(currentEditorDefinition);
								}

							}
						}

					}
					else
					{

						toBeAdded.Add(editorDefinition);
					}



					foreach(EditorDefinition addideMe in toBeAdded)
					{
						if(selectedEditors.Contains(addideMe) == false)
						{
							selectedEditors.Add(addideMe);	
						}
					
						//Selecting an item may automatically select the parent.
						if(addideMe.ParentEditor != null)
						{

							if(addideMe.ParentEditor.SubEditorSelectionImpliesParentSelection == true && 
								addideMe.ParentEditor is EditorDefinition)
							{
								// Selects the parent by recursion, which may in turn select its
								// own parent or choose its sub-editors.
								AddEditorToSelection((EditorDefinition)addideMe.ParentEditor, selectedEditors);
							}

						}


						//selecting an item may require choosing one of the subitems.
						if(addideMe.ParentSelectionImpliesSubEditorSelection == true)
						{
							if(addideMe.SubEditorsAreExclusive == true)
							{
								//if no sub editors there's no point checking for valid one to choose
								//  as there are none
								if(addideMe.SubEditors.Count>0)
								{
									//Exclusive editors - there can only be one
									EditorDefinition validEditorDefinition = null;
									// The first pick is the first child in display order that is
									// enabled and Available, using the flags from the last status
									// update.
									foreach(EditorDefinition childEditorDefinition in addideMe.SubEditorsInDisplayOrder)
									{


										EditorSelectionStatus childEditorSelectionStatus = GetSelectionStatusForEditor(childEditorDefinition);
										if (childEditorSelectionStatus != null && childEditorSelectionStatus.IsEnabled == true && childEditorSelectionStatus.Availability == AvailabilityStatus.Available)
										{
								
											validEditorDefinition = childEditorDefinition;
											break;

										}

									}

									foreach(EditorDefinition childEditorDefinition in addideMe.SubEditorsInDisplayOrder)
									{


										// A child already in the selection overrides that pick; if
										// neither loop finds one, null is passed and ignored by
										// the null check at the top.
										if (selectedEditors.Contains(childEditorDefinition))
										{
							
											validEditorDefinition = childEditorDefinition;
											break;
										}

									}

									//May as well initially choose the first valid subeditor if nothing has been selected
									//May not be valid but at least that will give the GUI a starting point until the user changes selection
									this.AddEditorToSelection(validEditorDefinition, selectedEditors);
								}
							}
							else
							{
								//Non exclusive editors, all children are always selected
								foreach(EditorDefinition subEditor in addideMe.SubEditors.Values)
								{
									AddEditorToSelection(subEditor, selectedEditors);
								}
							}
						}

						//if the editor being added has siblings that are mutually exclusive they
						//should be removed.
						if(addideMe.ParentEditor != null && addideMe.ParentEditor.SubEditorsAreExclusive &&
							addideMe.ParentEditor is EditorDefinition)
						{

							EditorDefinition siblingList = (EditorDefinition)addideMe.ParentEditor;

							foreach(EditorDefinition sibling in siblingList.SubEditors.Values)
							{
								if(sibling != addideMe)
								{
									// Removes every other sibling, together with their children
									// when those siblings imply sub-selection.
									this.RemoveEditorFromSelection(sibling, selectedEditors);
								}
							}

						}

						

					}
				}
			}

			
		}

		public void DeselectEditor(IEditorDefinition editorDefinition)
		{
			List<IEditorDefinition> selectedEditors = FindCurrentEditorsSelection();

			RemoveEditorFromSelection(editorDefinition, selectedEditors);

			// Fixed in the same way as a selection, so the repair will not re-add it.
			this.FixEditor(editorDefinition);

			this.UpdateCurrentEditorsSelection(selectedEditors);


			if (batchSelectionInProgress == false)
			{
				UpdateToClosestValidMatch();
			}
			this.UpdateEditorSelectionStatus();
		}

		private void RemoveEditorFromSelection(IEditorDefinition editorDefinition, List<IEditorDefinition> selectedEditors)
		{
			List<IEditorDefinition> toBeRemoved = new List<IEditorDefinition>();
			// The definition must not be null. A dummy removes every selected entry with its ID,
			// and the parent is never deselected.
			if(editorDefinition.IsDummy)
			{
	   			foreach(IEditorDefinition currentEditorDefinition in selectedEditors)
				{
					if (currentEditorDefinition.EditorID == editorDefinition.EditorID)
					{
						toBeRemoved.Add(currentEditorDefinition);
					}
				}
			}
			else
			{

				toBeRemoved.Add(editorDefinition);
			}
			
			foreach(EditorDefinition removaDefinition in toBeRemoved)
			{
				if (selectedEditors.Contains(removaDefinition))
				{
					selectedEditors.Remove(removaDefinition);
				}

				if (removaDefinition.ParentSelectionImpliesSubEditorSelection == true)
				{
					// Children are removed recursively only when this editor ties their selection
					// to its own.
					foreach(EditorDefinition childEditorDefinition in removaDefinition.SubEditors.Values)
					{
						RemoveEditorFromSelection(childEditorDefinition, selectedEditors);
					}
				}
			}
		}

	
		public List<IEditorDefinition> GetCurrentEditorsSelection()
		{
			// Includes selected editors that are hidden or disabled.
			return this.FindCurrentEditorsSelection();

		}

		public IJobTypeDefinition TargetJobType
		{
			set
			{
				targetJobType = value;
				// Rebuilds the status list, which drops all current selections, and does not
				// compute status flags.
				this.PopulateEditorSelectionStatus();
			}
			get
			{
				return targetJobType;
			}

		}

		public IApplicationDefinition TargetApplication
		{
			set
			{
				// Only stored; availability reflects it from the next status update.
				targetApplication = value;

			}
			get
			{
				return targetApplication;
			}
		}

		public List<EditorSelectionStatus> AvailableEditorsStatus
		{
			get
			{
				return availableEditorsStatus;
			}
		}


		public IJobTypeConfiguration SelectDefaultConfiguration()
		{
			IJobTypeConfiguration selection = null;
			if (this.TargetJobType != null)
			{
				// If there is no default configuration, SelectConfiguration receives null and
				// deselects every editor.
				selection = targetJobType.FindDefaultConfiguration();
				SelectConfiguration(selection);
			}

			this.UpdateEditorSelectionStatus();

			return selection;
		}

		public void SelectConfiguration(IJobTypeConfiguration configurationToSelect)
		{
			//Selects editors so that configuration becomes active
			foreach(EditorSelectionStatus editorSelectionStatus in AvailableEditorsStatus)
			{
				// Selects by ID directly, bypassing the parent, child and exclusivity rules and
				// the fixed list; status flags are not recomputed here.
				if (configurationToSelect != null && 
					configurationToSelect.ContainsEditorWithID(editorSelectionStatus.EditorDefinition.EditorID))
				{
					editorSelectionStatus.IsSelected = true;
				}
				else
				{
					editorSelectionStatus.IsSelected = false;
				}


			}

		}

		public IJobTypeConfiguration GetMatchingConfiguration()
		{

			List<IEditorDefinition> currentSelection = this.FindCurrentEditorsSelection();
			if (this.TargetJobType != null)
			{
				foreach(JobTypeConfiguration currentConfiguration in this.TargetJobType.ValidJobTypeConfigurations)
				{
					// Here the application test compares the configuration's ApplicationDefinition
					// by reference, whereas availability asks the application's own configuration
					// list.
					if (TargetApplication == null || currentConfiguration.ApplicationDefinition == TargetApplication)
					{
						// Needs an exact count with versions ignored, over the whole selection
						// including hidden or disabled editors; the first match in the job type's
						// order wins.
						if (currentConfiguration.EquivalentToEditorCombination(currentSelection, true, false) == true)
							return currentConfiguration;
					}
				}
			}
			return null;

		}

		public bool CurrentEditorSelectionValid
		{
			get
			{
				// With no job type, any selection counts as valid.
				if(this.targetJobType == null)
				{
					return true;
				}
				bool valid = false;
				if (GetMatchingConfiguration() != null)
				{
					valid = true;
				}

				return valid;
			}
		}

		public bool ProductionMode
		{
			get
			{
				return this.productionMode;
			}
			set
			{
				this.productionMode = value;
			}
		}


		#region Converters and Predicates
		private static IEditorDefinition ConvertToEditorDefinitions(EditorSelectionStatus input)
		{
			return input.EditorDefinition;

		}


		private static bool FindSelected(EditorSelectionStatus editorSelectionStatus)
		{
			return editorSelectionStatus.IsSelected;
		}

		private static bool FindSelectedVisibleAndEnabled(EditorSelectionStatus editorSelectionStatus)
		{
			// All three flags must hold.
			return editorSelectionStatus.IsSelected && editorSelectionStatus.IsVisible && editorSelectionStatus.IsEnabled;
		}

		#endregion
	}
}
