/*
 * Declares the handler signature for events that carry an email reply request.
 */
namespace MELTAZA.ELNOREN.Editors
{
	public delegate	void EmailReplyRequestEventHandler(object sender, EmailReplyRequestEventArgs e);
}
