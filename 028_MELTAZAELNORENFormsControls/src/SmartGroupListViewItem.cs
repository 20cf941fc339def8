using System.Globalization;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// List item that keeps its source object and derives its Text from it. ItemAlwaysChecked is
	/// enforced only inside an OBListView.
	/// </summary>
	public class SmartGroupListViewItem : ListViewItem
	{
		private bool alwaysChecked;
		private object objRef;
		private OBTranslation obTranslation;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="trans">Translation object</param>
		public SmartGroupListViewItem(OBTranslation trans) : this()
		{
            this.obTranslation = trans;
		}
        /// <summary>
        /// Default constructor
        /// </summary>
		public SmartGroupListViewItem()
		{
		}

        /// <summary>
        /// Gets or sets the indicator, if a SmartGroupListViewItem is
        /// always checked
        /// </summary>
		public bool ItemAlwaysChecked
		{
			get
			{
				return this.alwaysChecked;
			}
			set
			{
				this.alwaysChecked = value;
			}
		}

        /// <summary>
        /// Gets or sets a reference to an object to assign
        /// a text to the SmartGroupListViewItem.
        /// </summary>
		public object ObjectRef
		{
			get
			{
				return this.objRef;
			}
			set
			{
				this.objRef = value;
				// Text is rewritten on every assignment. The translation must come through the
				// constructor beforehand, because SetText reads it.
				SetText();
			}

		}

        /// <summary>
        /// Help method to return a translation containing
        /// a specific id.
        /// </summary>
        /// <param name="id">The id or index to get a translation for</param>
        /// <param name="txt">The name/text assigned to an id. For exmaple
        /// id 1000 value "The fine software"</param>
        /// <returns></returns>
        private string GetTranslation(int id, string txt)
        {
            // Without a translation the fallback keeps the id, e.g. "My X patients#20230" after
            // the %JobType% replacement.
            string ret = txt + "#" + id.ToString(CultureInfo.InvariantCulture);
            if (this.obTranslation != null)
                ret = this.obTranslation.GetTranslation(id, txt);
            return ret;
        }

        /// <summary>
        /// Set the text inside the SmartGroupListViewItem 
        /// </summary>
		private void SetText()
		{
			// Checks run in this order and the first match wins. An object of no listed type
			// leaves Text unchanged.
			if (this.objRef is ICompanyDetails)
			{
				ICompanyDetails cmp = this.objRef as ICompanyDetails;
				this.Text = cmp.CompanyName;
				return;
			}
			if (this.objRef is IJobTypeGroup)
			{
				IJobTypeGroup g = this.objRef as IJobTypeGroup;
				string txt = GetTranslation(20230, "My %JobType% patients");
				// The summary text is preferred; the job type name is used when the summary is
				// null or empty.
				if (!string.IsNullOrEmpty(g.JobTypeSummaryText))
				{
					this.Text = txt.Replace("%JobType%", g.JobTypeSummaryText);
				}
				else
				{
					this.Text = txt.Replace("%JobType%", g.JobTypeName);
				}
				return;
			}
			if (this.objRef is ISmartGroups)
			{
				ISmartGroups s = this.objRef as ISmartGroups;
				this.Text = GetTranslation(s.TranslationId, s.Comment);
				return;
			}
		}
	}
}
