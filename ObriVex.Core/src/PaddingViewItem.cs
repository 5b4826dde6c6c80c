/*
 * List item holding a vertical height and notifying bindings when it changes.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
  public class PaddingViewItem : HelpViewItem
  {
    private float _height;

    public float Height
    {
      get => _height;
      set
      {
        // Negative input is stored as its magnitude, e.g. -12 becomes 12. A change is raised on
        // every set, even when the value is unchanged.
        _height = Math.Abs(value);
        RaisePropertyChanged(nameof(Height));
      }
    }
  }
}
