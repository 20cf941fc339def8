/*
 * Describes one order line: quantity, article name and description.
 */
namespace MELTAZA.ELNOREN.Editors
{
    public interface IOrderLine
    {
        int Quantity { get; set; }
        string ArticleName { get; set; }
        string ArticleDescription { get; set; }
    }
}
