/*
 * Declares an empty OrderStatus model that GetOrderStatus returns unchanged.
 */
namespace VMSCore.ViewModel
{
    public class OrderStatus
    {
    }
}
