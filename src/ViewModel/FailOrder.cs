/*
 * Declares an empty FailOrder model that GetFailOrder returns unchanged.
 */
namespace VMSCore.ViewModel
{
    public class FailOrder
    {
    }
}
