/*
 * Members count from 1, so default zero is no defined reward.
 */
namespace VMSCore.ViewModel
{
    public enum Reward
    {
        FreeDeliveryFee = 1,
        Discount = 2,
        ExtraItem = 3,
    }
}
