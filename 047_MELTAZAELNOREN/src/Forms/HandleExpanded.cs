/*
 * Lists which order-details section is expanded, with None meaning no section is. The two symbols
 * defined here affect conditional compilation only within this file.
 */
#define AutoVersion
#define ProductionVersion

using System.Resources;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing.Printing;

namespace MELTAZA.ELNOREN.Forms
{
    public enum HandleExpanded
    {
        None,
        Optional,//UC_OrderDetailsOptionalData
        PatientNotes,//UC_OrderDetailsNotes.uc_PatientNote
        JobNotes,//UC_OrderDetailsNotes.uc_JobNote
        Group,//UC_OrderDetailsInformation.uc_GroupMember
        Order,//UC_OrderDetailsInformation.uc_OrderDetailInformation
        CustomerNotes//UC_OrderDetailsNotes.uc_CustomerNote
    }
}
