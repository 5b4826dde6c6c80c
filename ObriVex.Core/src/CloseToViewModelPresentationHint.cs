/*
 * MvvmCross presentation hint that carries a view model type, set once in the constructor, for a
 * presenter to read.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class CloseToViewModelPresentationHint : MvxPresentationHint
    {
        public CloseToViewModelPresentationHint(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; private set; }
    }
}
