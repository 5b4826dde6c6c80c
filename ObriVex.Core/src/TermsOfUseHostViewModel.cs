/*
 * An empty subclass: everything this view model does comes from LUViewModel.
 */
namespace ObriVex.Core
{
    public class TermsOfUseHostViewModel : LUViewModel
    {
    }
}
