/*
 * Numbered from 1; an unset zero value matches no payment type.
 */
namespace VMSCore.ViewModel
{
    public enum PaymentType
    {
        Online = 1,
        Cash = 2
    }
}
