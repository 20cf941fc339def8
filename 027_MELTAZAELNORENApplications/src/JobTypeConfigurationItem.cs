
/*
 * Pairs an editor definition with its position in a configuration's display order and a flag
 * saying whether the editor is loaded into a job; the ID and version are read through from the
 * editor definition.
 */
namespace MELTAZA.ELNOREN.Applications
{


	public class JobTypeConfigurationItem : IEditorDefinitionMinimal
	{
		private EditorDefinition editorDefinition;
		private int displayOrder;
		private bool includeInJob = true;

		public JobTypeConfigurationItem()
		{
		}

		public JobTypeConfigurationItem(EditorDefinition editorDefinition, int displayOrder)
		{
			this.editorDefinition = editorDefinition;
			this.displayOrder = displayOrder;
		}
	
		public int DisplayOrder
		{
			get
			{
				return displayOrder;
			}
			set
			{
				if(displayOrder != value)
				{
					displayOrder = value;

				}

			}

		}

		public EditorDefinition EditorDefinition
		{
			get
			{
				return this.editorDefinition;
			}
			set
			{
				this.editorDefinition = value;
			}
		}

		public string EditorID
		{
			get
			{
				// Throws NullReferenceException while no editor definition is set, as after the
				// parameterless constructor.
				return EditorDefinition.EditorID;
			}
		}
		public string EditorVersion
		{
			get
			{
				return EditorDefinition.EditorVersion;
			}
		}

		public bool IncludeInJob
		{
			get
			{
				return includeInJob;
			}
			set
			{
				includeInJob = value;
			}
		}
	}
}
