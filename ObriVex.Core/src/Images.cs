/*
 * Supplies the image resources for the intro pages, various icons and a summer promotion detail
 * screen. Most getters ask the container for INMDeviceInfoService on every read and pick either an
 * iOS name or a name for all other platforms, so that service must be registered before any of
 * them is read. Every getter returns a fresh ImageResource. The week 2 to 4 promotion getters
 * mostly call earlier getters, so renaming a week 1 resource also changes every later week that
 * points to it.
 */
using QuasaDex.Misc.Core.Device;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
	public static class Images
	{
		/// <summary>
		/// Uses the same resource name on every platform, so no device lookup is made.
		/// </summary>
		public static ImageResource IntroPage1Image {
			get {
				return new ImageResource {
					ResourceName = "logo_dalvanix_big"
				};
			}
		}

		/// <summary>
		/// Any platform other than iOS, including Droid, takes the else branch.
		/// </summary>
		public static ImageResource IntroPage2Image {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "icOnboardingQrinhand"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "img_qrphone"
					};
				}
			}
		}

		/// <summary>
		/// Each read returns a new instance, so two reads compared by reference are different
		/// objects.
		/// </summary>
		public static ImageResource IntroPage3Image {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "icOnboardingPraemien"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "img_frenchfries"
					};
				}
			}
		}

		public static ImageResource IntroPage4Image {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "ic_onboarding_win"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "img_burger"
					};
				}
			}
		}

		public static ImageResource IntroPage5Image {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "ic_onboarding_gift"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "ic_gift"
					};
				}
			}
		}

		/// <summary>
		/// Does not depend on platform, like IntroPage1Image.
		/// </summary>
		public static ImageResource HelpIconImage {
			get {
				return new ImageResource {
					ResourceName = "logo_dalvanix_small"
				};
			}
		}

		public static ImageResource CardIconImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "ic_card_huge"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "ic_card_small_yellow"
					};
				}
			}
		}

		/// <summary>
		/// Both branches return the same name, so the result does not vary by platform even though
		/// the device service is still resolved.
		/// </summary>
		public static ImageResource SoGehtsCardIconImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "ic_qrphone_small_yellow"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "ic_qrphone_small_yellow"
					};
				}
			}
		}

		public static ImageResource KioskIconImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "icDevice"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "ic_device_yellow"
					};
				}
			}
		}

		public static ImageResource RestaurantIconImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "icRestaurantWhite"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "ic_restaurant_yellow_small"
					};
				}
			}
		}

	    /// <summary>
	    /// iOS gets a white icon and other platforms a small yellow one.
	    /// </summary>
	    public static ImageResource McDriveIconImage {
	        get {
	            if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
	            {
	                return new ImageResource {
	                    ResourceName = "ic_mcdrive_white"
	                };
	            }
	            else
	            {
			return new ImageResource
			{
				ResourceName = "ic_mcdrive_yellow_small"
			};
	                }
	            }
	        }

		/// <summary>
		/// Both branches return the same name; the platform check only adds a container lookup.
		/// </summary>
		public static ImageResource ConsoleImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "icConsole"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "icConsole"
					};
				}
			}
		}

		/// <summary>
		/// Uses the same name on both platforms, like ConsoleImage.
		/// </summary>
		public static ImageResource TopRewardInfoImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "img_ps_4_big"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "img_ps_4_big"
					};
				}
			}
		}

		/// <summary>
		/// Pairs a white iOS icon with a small yellow icon elsewhere, the same pattern as the other
		/// icon getters.
		/// </summary>
		public static ImageResource TopRewardImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "ic_console_white"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "ic_console_yellow_small"
					};
				}
			}
		}

		/// <summary>
		/// Resolves the device service on every read, like the other platform-dependent getters.
		/// </summary>
		public static ImageResource AdventCalendarImage {
			get {
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
				{
					return new ImageResource {
						ResourceName = "ic_onboarding_adventcalendar"
					};
				}
				else
				{
					return new ImageResource
					{
						ResourceName = "img_adventcalendar"
					};
				}
			}
		}

		/// <summary>
		/// The week 1 promotion getters hold the base names that later weeks refer back to, and
		/// none of them depends on platform.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek1Icon1Image {
			get {
				return new ImageResource
				{
					ResourceName = "imgSupersummerWeek101Headline"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon2Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek102Chickennuggets"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon3Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek103Shakegross"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon4Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek104Grossepommes"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon5Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek105Basisburger"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon6Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek106Bigmacmenu"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon7Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek107Mcchicken"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek1Icon8Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek108Topangebot"
				};
			}
		}

		/// <summary>
		/// Delegates to the week 1 getter, so it returns the week 1 headline name in a new
		/// instance.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek2Icon1Image {
			get {
				return SuperSummerDetailWeek1Icon1Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek2Icon2Image {
			get {
				return SuperSummerDetailWeek1Icon2Image;
			}
		}

		/// <summary>
		/// A name first used in week 2; week 4 icon 3 reuses it.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek2Icon3Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerGetraenk"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek2Icon4Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerMcflurry"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek2Icon5Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerPotatodippers"
				};
			}
		}

		/// <summary>
		/// Shifted by one slot: week 2 icon 6 maps to week 1 icon 5, icon 7 to icon 6, and icon 8
		/// to icon 7.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek2Icon6Image {
			get {
				return SuperSummerDetailWeek1Icon5Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek2Icon7Image {
			get {
				return SuperSummerDetailWeek1Icon6Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek2Icon8Image {
			get {
				return SuperSummerDetailWeek1Icon7Image;
			}
		}

		/// <summary>
		/// First used in week 2, and reused as week 3 icon 8 and week 4 icon 9.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek2Icon9Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerFaboulusphil"
				};
			}
		}

		/// <summary>
		/// A week-specific name, as are week 1 icon 8 and week 3 icon 9.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek2Icon10Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek2Topangebot"
				};
			}
		}

		/// <summary>
		/// Weeks 3 and 4 start with the same two week 1 images as week 2.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek3Icon1Image {
			get {
				return SuperSummerDetailWeek1Icon1Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek3Icon2Image {
			get {
				return SuperSummerDetailWeek1Icon2Image;
			}
		}

		/// <summary>
		/// Apart from its last tile, this is the only name first introduced in week 3.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek3Icon3Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerDonut"
				};
			}
		}

		/// <summary>
		/// From here on, week 3 keeps the week 1 indexes for icons 4 to 7.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek3Icon4Image {
			get {
				return SuperSummerDetailWeek1Icon4Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek3Icon5Image {
			get {
				return SuperSummerDetailWeek1Icon5Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek3Icon6Image {
			get {
				return SuperSummerDetailWeek1Icon6Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek3Icon7Image {
			get {
				return SuperSummerDetailWeek1Icon7Image;
			}
		}

		/// <summary>
		/// Trace: week 3 icon 8 returns week 2 icon 9, which builds a new instance with the week 2
		/// name.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek3Icon8Image {
			get {
				return SuperSummerDetailWeek2Icon9Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek3Icon9Image {
			get {
				return new ImageResource {
					ResourceName = "imgSupersummerWeek3Topangebot"
				};
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon1Image {
			get {
				return SuperSummerDetailWeek1Icon1Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon2Image {
			get {
				return SuperSummerDetailWeek1Icon2Image;
			}
		}

		/// <summary>
		/// Week 4 icons 3 to 5 copy week 2 icons 3 to 5 rather than week 1. Icons 6 to 8 follow the
		/// week 2 shift to week 1 icons 5 to 7.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek4Icon3Image {
			get {
				return SuperSummerDetailWeek2Icon3Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon4Image {
			get {
				return SuperSummerDetailWeek2Icon4Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon5Image {
			get {
				return SuperSummerDetailWeek2Icon5Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon6Image {
			get {
				return SuperSummerDetailWeek1Icon5Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon7Image {
			get {
				return SuperSummerDetailWeek1Icon6Image;
			}
		}

		public static ImageResource SuperSummerDetailWeek4Icon8Image {
			get {
				return SuperSummerDetailWeek1Icon7Image;
			}
		}

		/// <summary>
		/// At most two hops: this getter calls week 2 icon 9, which builds the resource directly.
		/// </summary>
		public static ImageResource SuperSummerDetailWeek4Icon9Image {
			get {
				return SuperSummerDetailWeek2Icon9Image;
			}
		}
	}
}
