/*
 * Backs the top rewards info screen, a static list built once in Start. The list holds an image, a
 * subtitle, a title, five instructions and a legal note, all from localized resources. Android and
 * other platforms use different resource keys. The non-Android list swaps which item types hold
 * the subtitle and title texts, and its last two items carry a separator flag and a small font
 * flag. Item types are separate classes so views can pick a layout per type; only the image item
 * notifies changes to its content.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  public class TopRewardsInfoViewModel : AbstractCustomerInfoViewModel
  {
    private IList<TopRewardsViewItem> _items;

    public TopRewardsInfoViewModel(IExceptionReportingService exceptionReportingService,
      ICustomerProcessService customerProcessService) : base(exceptionReportingService, customerProcessService) { }

    public override void Start()
    {
      base.Start();
      // Built after the base start; assigning through the setter raises the change bindings need
      // to show the list.
      Items = CreateViewItems();
    }

    public IList<TopRewardsViewItem> Items
    {
      get => _items;
      set
      {
        _items = value;
        RaisePropertyChanged(nameof(Items));
      }
    }

    public string ViewTitle => NMResources.GetString("TopRewardsInfoViewModelViewTitle");

    private IList<TopRewardsViewItem> CreateViewItems()
    {
      // Android gets nine items in the order image, subtitle item, title item, five instructions,
      // legal note.
      if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
      {
        return new List<TopRewardsViewItem>()
        {
          new TopRewardsInfoImageViewItem { Image = Images.TopRewardInfoImage },
          new TopRewardImageSubTitleViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelImageSubTitle")},
          new TopRewardsTitleViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelTitle")},
          new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionOne")},
          new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionTwo")},
          new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionThree")},
          new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionFour")},
          new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionFive")},
          new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionLegal")}
        };
      }
      // Every non-Android platform uses the iOS keys. Here the title item type shows the subtitle
      // text and the subtitle item type shows the iOS title text.
      return new List<TopRewardsViewItem>()
      {
        new TopRewardsInfoImageViewItem { Image = Images.TopRewardInfoImage },
        new TopRewardsTitleViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelImageSubTitle")},
        new TopRewardImageSubTitleViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelTitleIOS")},
        new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionOneIOS")},
        new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionTwoIOS")},
        new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionThreeIOS")},
        new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionFourIOS")},
        new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionFiveIOS"), HasSeparator = true},
        new TopRewardsInfoViewItem {Text = NMResources.GetString("TopRewardsInfoViewModelInstructionLegalIOS"), SmallFontSize = true}
      };
    }

    /// <summary>
    /// Creates a new command on each read; it closes this view model.
    /// </summary>
    public IMvxCommand CloseCommand => new MvxCommand(()=> { Close(this); });
  }

  /// <summary>
  /// Text row with two layout flags. Its properties are plain auto-properties, so changes after
  /// display raise no notification.
  /// </summary>
  public class TopRewardsInfoViewItem : TopRewardsViewItem
  {
    public TopRewardsInfoViewItem() { }

    public string Text { get; set; }

    public bool HasSeparator { get; set; }

    public bool SmallFontSize { get; set; }
  }

  /// <summary>
  /// Image row; unlike the text rows, setting its image raises a property change.
  /// </summary>
  public class TopRewardsInfoImageViewItem : TopRewardsViewItem
  {
    private ImageResource _image;

    public ImageResource Image
    {
      get => _image;
      set
      {
        _image = value;
        RaisePropertyChanged(nameof(Image));
      }
    }

    public TopRewardsInfoImageViewItem() { }
  }

  /// <summary>
  /// Common base type, so a single list can hold every row kind and still support change
  /// notification.
  /// </summary>
  public class TopRewardsViewItem : MvxNotifyPropertyChanged
  {
    public TopRewardsViewItem() { }
  }

  /// <summary>
  /// Text row for the subtitle; its Text raises no change notification.
  /// </summary>
  public class TopRewardImageSubTitleViewItem : TopRewardsViewItem
  {
    public TopRewardImageSubTitleViewItem() { }
    
    public string Text { get; set; }
  }

  /// <summary>
  /// Text row for the title; its Text raises no change notification.
  /// </summary>
  public class TopRewardsTitleViewItem : TopRewardsViewItem
  {
    public string Text { get; set; }
    public TopRewardsTitleViewItem() { }
  }
}
