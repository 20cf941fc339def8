/*
 * Callback type reporting an item and the context-menu entry clicked on it.
 */
namespace IxmeVik
{
	public delegate void CtxMnuItemClickedCallb(ZenleViaItem oItem, eRSICtxMnu eCtxClicked);
}
