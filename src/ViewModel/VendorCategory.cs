/*
 * Declares an empty VendorCategory model that is returned unchanged.
 */
namespace VMSCore.ViewModel
{
    public class VendorCategory
    {
    }
}
