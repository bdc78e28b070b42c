/*
 * Declares an empty sales report item that is returned unchanged.
 */
namespace VMSCore.ViewModel
{
    public class ProductSalesItem
    {
    }
}
