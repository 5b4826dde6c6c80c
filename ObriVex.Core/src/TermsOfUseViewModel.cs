/*
 * Defines nothing beyond LUViewModel, so its base class supplies all behaviour.
 */
namespace ObriVex.Core
{
    public class TermsOfUseViewModel : LUViewModel
    {
    }
}
