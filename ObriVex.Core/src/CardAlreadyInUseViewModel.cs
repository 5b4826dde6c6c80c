/*
 * A screen model offering only CloseCommand, which closes this view model when run.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.MvvmCross.Core;

namespace ObriVex.Core
{
	public class CardAlreadyInUseViewModel : LUViewModel
	{
		public CardAlreadyInUseViewModel () : base()
		{
		}


		#region mvvmcross commands

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => Close(this));
			}
		}

		#endregion

	}
}
