/*
 * Has no members of its own; all behaviour is inherited from LUViewModel.
 */
namespace ObriVex.Core
{
    public class TermsOfUseDetailsViewModel : LUViewModel
    {
    }
}
