/*
 * Bindable model for one deals page. Stored fields have setters that raise their own change, while
 * read-only properties compute display text from them. Details prefers coupon text, then a
 * points-needed message, then an enough-points message. ImageUrl swaps in a sold-out image for a
 * top reward without stock. The stock count setter re-raises every property derived from stock,
 * since IsPlaystationReward and HasEnoughMSForPlayStationReward are plain auto-properties that
 * raise nothing themselves.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace ObriVex.Core {
    public class DealsPageViewItem : MvxNotifyPropertyChanged {
        private string _title;
        private string _subtitle;
        private string _details;
        private string _validation;
        private int _colorHex;
        private int _loyalityPoints;
        private string _couponDetails;
        private Uri _imageUrl;
        private int _topRewardsProductCount;

        public string Title {
            get { return _title; }
            set {
                _title = value;
                RaisePropertyChanged (() => Title);
            }
        }

        public string Subtitle {
            get { return _subtitle; }
            set {
                _subtitle = value;
                RaisePropertyChanged (() => Subtitle);
            }
        }

        public int LoyalityPoints {
            get { return _loyalityPoints; }
            set {
                _loyalityPoints = value;
                RaisePropertyChanged (() => LoyalityPoints);
            }
        }

        /// <summary>
        /// With a count of 4 the resource format string is filled with "4"; with 0 or less the
        /// result is an empty string.
        /// </summary>
        public string TopRewardsCountDisplayString {
            get {
                if (AreTopRewardsProductsAvailable) {
                    return string.Format (NMResources.GetString ("DealsViewItemRewardsProductCountText"), TopRewardsProductCount.ToString ());
                }
                return "";
            }
        }

        /// <summary>
        /// Order of precedence: any non-empty coupon text wins; otherwise a positive point count
        /// gives a points-needed text, top-reward variant when IsPlaystationReward; otherwise zero
        /// or negative points give the enough-points text. For example, no coupon, 150 points and
        /// not a top reward formats the plain text with "150".
        /// </summary>
        public string Details {
            get {
                if (!string.IsNullOrEmpty (_couponDetails)) {
                    return _couponDetails;
                } else if (LoyalityPoints > 0) {
                    if (IsPlaystationReward) {
                        return string.Format (NMResources.GetString ("DealsViewItemTopRewardPointsNeededText"), LoyalityPoints.ToString ());
                    } else {
                        return string.Format (NMResources.GetString ("DealsViewItemPointsNeededText"), LoyalityPoints.ToString ());
                    }
                } else {
                    return NMResources.GetString ("DealsViewItemEnoughPointsText");
                }
            }
        }

        /// <summary>
        /// Write-only; the value is read back only through Details. Only CouponDetails is raised
        /// here, not Details.
        /// </summary>
        public string CouponDetails {
            set {
                _couponDetails = value;
                RaisePropertyChanged (nameof (CouponDetails));
            }
        }

        public string Validation {
            get { return _validation; }
            set {
                _validation = value;
                RaisePropertyChanged (() => Validation);
            }
        }

        /// <summary>
        /// For a top reward with no stock a sold-out image is read in place of the stored one,
        /// chosen by build environment. The choice is made on each read, so it follows
        /// IsPlaystationReward and TopRewardsProductCount whenever they are set.
        /// </summary>
        public Uri ImageUrl {
            get {
                if (!IsPlaystationReward || AreTopRewardsProductsAvailable) {
                    return _imageUrl;
                } else {
                    // The configuration service is resolved from the MvvmCross container on each
                    // sold-out read. Test and Staging builds get the develop image; every other
                    // environment gets the release image.
                    var configurationService = MvvmCross.Platform.Mvx.Resolve<IConfigurationService> ();
                    if (configurationService.BuildEnvironment == AppBuildEnvironment.Test || configurationService.BuildEnvironment == AppBuildEnvironment.Staging) {
                        return new Uri (NMResources.GetString ("DealsViewItemTopRewardSoldOutDevelopImageUrl"));
                    } else {
                        return new Uri (NMResources.GetString ("DealsViewItemTopRewardSoldOutReleaseImageUrl"));
                    }
                }
            }
            set {
                _imageUrl = value;
                RaisePropertyChanged (() => ImageUrl);
            }
        }

        public int ColorHex {
            get { return _colorHex; }
            set {
                _colorHex = value;
                RaisePropertyChanged (() => ColorHex);
            }
        }

        /// <summary>
        /// Setting this raises no change; its dependents such as ShouldHideDetails and ImageUrl are
        /// refreshed when TopRewardsProductCount is set.
        /// </summary>
        public bool IsPlaystationReward { get; set; }

        public bool HasEnoughMSForPlayStationReward { get; set; }

        public bool AreTopRewardsProductsAvailable {
            get {
                return TopRewardsProductCount > 0;
            }
        }

        /// <summary>
        /// True only when stock is above zero and the user has enough points for the top reward.
        /// </summary>
        public bool HasEnoughMSAndTopRewardsAvailable {
            get {
                return AreTopRewardsProductsAvailable && HasEnoughMSForPlayStationReward;
            }
        }

        /// <summary>
        /// True for a top reward with a count of 0 or less, the same case in which ImageUrl returns
        /// the sold-out image.
        /// </summary>
        public bool ShouldHideDetails {
            get {
                return IsPlaystationReward && !AreTopRewardsProductsAvailable;
            }
        }

        /// <summary>
        /// Setting the count re-raises every property that depends on stock, ImageUrl with its
        /// sold-out choice included.
        /// </summary>
        public int TopRewardsProductCount {
            get { return _topRewardsProductCount; }
            set {
                _topRewardsProductCount = value;
                RaisePropertyChanged(() => TopRewardsProductCount);
                RaisePropertyChanged(() => AreTopRewardsProductsAvailable);
                RaisePropertyChanged(() => TopRewardsCountDisplayString);
                RaisePropertyChanged(() => HasEnoughMSForPlayStationReward);
                RaisePropertyChanged(() => IsPlaystationReward);
                RaisePropertyChanged(() => HasEnoughMSAndTopRewardsAvailable);
                RaisePropertyChanged(() => ShouldHideDetails);
                RaisePropertyChanged(() => ImageUrl);
            }
        }

        /// <summary>
        /// Assigned by whoever builds the item; this class never invokes it.
        /// </summary>
        public ICommand Command { get; set; }

        public ICommand PlaystationRewardInfoCommand { get; set; }
    }
}
