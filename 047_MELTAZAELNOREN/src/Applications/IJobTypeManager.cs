/*
 * Contract for looking up job types and their editors. It covers editor details by ID, editor
 * check boxes for a job type (optionally with editors already selected), job type details by name,
 * by B1 job type or by both, and the mapping from a list of editor names to a B1 job type.
 */
namespace MELTAZA.ELNOREN.Applications
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using MELTAZA.ELNOREN.Editors;

	// created 2005-03-22 (v1.7.3)
	public interface IJobTypeManager
	{
		ArrayList          GetAllEditorDetails();
		Hashtable          GetClickLogicSetGroups(String jobType);

		ArrayList Tabs
		{
			set;
			get;
		}
		EditorDetails GetEditorDetails(String id);
		ArrayList GetEditorCheckBoxes(JobType jobType, ArrayList selectedEditors);
		ArrayList GetEditorCheckBoxes(JobType jobType);
		JobType     GetJobTypeDetails(String jobTypeName);
		/// <summary>
		/// Gets the job type details.
		/// </summary>
		/// <param name="b1JobType">Type of the b1 job.</param>
		/// <returns></returns>
		JobType     GetJobTypeDetails(MELTAZA.ELNOREN.Data.B1JobType b1JobType);
		JobType     GetJobTypeDetails(string jobTypeName, MELTAZA.ELNOREN.Data.B1JobType b1JobType);

		ArrayList GetAvailableJobTypes();

		ArrayList EditorsList
		{
			get;
		}

		MELTAZA.ELNOREN.Data.B1JobType GetB1JobTypeDetails(List<string> editorNames);


	}
}
