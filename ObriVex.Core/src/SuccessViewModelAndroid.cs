/*
 * Shows a success screen after a plastic card action. MvvmCross passes the success type to Init,
 * the SuccessType setter announces both itself and Title, and Title and SubTitle map the type to
 * localized strings.
 */
using System.Linq.Expressions;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class SuccessViewModelAndroid : LUViewModel
	{
		private LUMSuccessType _successType;

		public SuccessViewModelAndroid()
		{
		}

		#region Properties

		public LUMSuccessType SuccessType
		{
			get { return _successType; }
			set
			{
				_successType = value;
				RaisePropertyChanged(() => SuccessType);
				RaisePropertyChanged(()=>Title);
			}
		}

		public string Title
		{
			get
			{
				if (SuccessType == LUMSuccessType.AddPlasticCard)
				{
					return NMResources.GetString("SuccessViewModelTitleAddPlasticCard");
				}
				else if (SuccessType == LUMSuccessType.ReplacePlasticCard)
				{
					return NMResources.GetString("SuccessViewModelTitleReplacePlasticCard");
				}
				else
				{
					// Any other success type gets an empty title.
					return "";
				}
			}
		}

		/// <summary>
		/// Only AddPlasticCard has details; ReplacePlasticCard yields an empty subtitle here.
		/// </summary>
		public string SubTitle
		{
			get
			{
				if (SuccessType == LUMSuccessType.AddPlasticCard)
				{
					return NMResources.GetString("SuccessViewModelDetailsAddPlasticCard");
				}
				else
				{
					return "";
				}
			}
		}

		public IMvxCommand CloseCommand
		{
			get { 
				return new MvxCommand(()=>
				                         {
					// Closing navigates forward to CardManagementViewModel rather than calling
					// Close.
					ShowViewModel<CardManagementViewModel>();
				});
			}
		}

		#endregion

		public void Init(LUMSuccessType successType)
		{
			SuccessType = successType;
		}

	}
}
