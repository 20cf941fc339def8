/*
 * Kinds of email reply request, stored as short values 0 to 2.
 */
namespace MELTAZA.ELNOREN.Editors
{
	public enum EmailReplyRequestType : short {
		import = 0,
		manufacturingReady = 1,
		SendStatusClosed = 2
	}
}
