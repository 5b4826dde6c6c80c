/*
 * Confirmation screen for replacing a card: confirming closes it and opens the new-card screen
 * with hasPlasticCard set to true, and cancel only closes it.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class ReplaceCardConfirmationViewModel : LUViewModel
    {
        public ReplaceCardConfirmationViewModel()
        {
            
        }

		public IMvxCommand ConfirmCommand
		{
            get => new MvxCommand(() =>
			{
                Close(this);
				ShowViewModel<NewCardViewModel>(new { hasPlasticCard = true });
			});
		}

		public IMvxCommand CancelCommand
		{
			get => new MvxCommand(() =>
			{
				Close(this);
			});
		}
    }
}
