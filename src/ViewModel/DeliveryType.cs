/*
 * Values start at 1, so a default zero names no delivery type.
 */
namespace VMSCore.ViewModel
{
    public enum DeliveryType
    {
        Express = 1,
        Delivery = 2
    }

}
