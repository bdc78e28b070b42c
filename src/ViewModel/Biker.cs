/*
 * Declares an empty Biker model that GetBiker passes through unchanged.
 */
namespace VMSCore.ViewModel
{
    public class Biker
    {
    }
}
