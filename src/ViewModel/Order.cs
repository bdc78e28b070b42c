/*
 * Declares an empty Order model that order mapping passes through.
 */
namespace VMSCore.ViewModel
{
    public class Order
    {
    }
}
