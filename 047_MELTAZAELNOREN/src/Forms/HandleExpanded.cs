#define AutoVersion
#define ProductionVersion

using System.Resources;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing.Printing;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Only one order-detail panel is tracked as expanded at a time; none means all are collapsed.
    /// </summary>
    public enum HandleExpanded
    {
        none,
        OptionalData,//UC_OrderDetailsOptionalData
        PatientNote,//UC_OrderDetailsNotes.uc_PatientNote
        JobNote,//UC_OrderDetailsNotes.uc_JobNote
        GroupMember,//UC_OrderDetailsInformation.uc_GroupMember
        OrderDetails,//UC_OrderDetailsInformation.uc_OrderDetailInformation
        CustomerNote//UC_OrderDetailsNotes.uc_CustomerNote
    }
}
