#pragma warning disable 1591

namespace ObriVex.UI.Droid {
	
	
	/// <summary>
	///  Resources
	/// </summary>
	public partial class Resource {
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public const int card_scale_down = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int card_scale_up = 2130968577;
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f050000
			public const int luFontDarkGray = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int luWhite = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int lu_red = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int yellow_main = 2131034115;
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int IconClose = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int IconFemaleGray = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int IconFemaleWhite = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int IconMaleGray = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int IconMaleWhite = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int N_icon_back_arrow_1 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int N_icon_close = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int N_icon_close_1 = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int N_icon_close_white = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int bb_dish_tabbar = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int bb_gift = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int bb_news = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int card_frame = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int card_frame_red = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int close = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int deals_dashboard_fallback_image = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int icon_action_back = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int icon_back = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int icon_broken_image = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int icon_x_button = 2130837523;
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f080000
			public const int AppBarWidget = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int Button_Female = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int Button_FemaleImageView = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int Button_FemaleText = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int Button_Male = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int Button_MaleImageView = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int Button_MaleText = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int EditText_Birthday = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int EditText_EmployeeId = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int EndSchirmSpannenButton = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int GlobalAppOverlayView_CloseButton = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int LoadingIndicatorViewPagerItemImageViewWidget_ImageView = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int LoadingIndicatorViewPagerItemImageViewWidget_LoadingIndicator = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int LoadingIndicatorViewPagerItemImageViewWidget_Text = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int QRCodeView_ImageView = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int RegisterDetailView_WebView = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int RegisterStep1View_EmailField = 2131230736;
			
			// aapt resource value: 0x7f080011
			public const int RegisterStep1View_Menu_FAQ = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int RootFAB = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int ServiceNotAvailableView_Card = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int ServiceNotAvailableView_Layout = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int SuggestedOffers_Item_BackgroundView = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int SuggestedOffers_Item_ImageView = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int SuggestedOffers_Item_TextHolderLayout = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int SuperSummerDetailView_RecyclerView = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int Tabs = 2131230745;
			
			// aapt resource value: 0x7f08001a
			public const int ToolBar = 2131230746;
			
			// aapt resource value: 0x7f08001b
			public const int TopOffers_Item_CircleLogo = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int TopOffers_Item_DistanceLabel = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int TopOffers_Item_ExpirationLabel = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int TopOffers_Item_NoDealsExpireYaLabel = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int TopOffers_Item_SubSubTitleLabel = 2131230751;
			
			// aapt resource value: 0x7f080020
			public const int TopOffers_Item_SubTitleLabel = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int TopRewardsInfoView_RecyclerView = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int ViewPager = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int account__content_container = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int action_badge_imageview = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int action_badge_textview = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int card_frame = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int card_number = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int coupons__detailed_view_view_pager = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int coupons__toolbar = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int deals__dashboard_fall_back_image_view = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int deals__dashboard_header_image_view = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int fragmentContainer = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int loadingProcessWidget = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int loading_pswd = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int profile_bartitle = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int profile_edit_button = 2131230768;
			
			// aapt resource value: 0x7f080031
			public const int profile_save_button = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int recylerView = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int scanner_view = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int toolbar = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int WebView_WebView = 2131230773;
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030104
			public const int IntroView = 2130903300;
			
			// aapt resource value: 0x7f030105
			public const int LoginView = 2130903301;
			
			// aapt resource value: 0x7f030106
			public const int PasswordResetConfirmationView = 2130903302;
			
			// aapt resource value: 0x7f030107
			public const int PasswordResetErrorView = 2130903303;
			
			// aapt resource value: 0x7f030108
			public const int PasswordResetSuccessView = 2130903304;
			
			// aapt resource value: 0x7f030109
			public const int RegisterConfirmationView = 2130903305;
			
			// aapt resource value: 0x7f03010a
			public const int RegisterEmailAlreadyExistView = 2130903306;
			
			// aapt resource value: 0x7f03010b
			public const int RegisterInvalidAgeView = 2130903307;
			
			// aapt resource value: 0x7f03010c
			public const int RegistrationHostView = 2130903308;
			
			// aapt resource value: 0x7f030168
			public const int AccountActivityView = 2130903400;
			
			// aapt resource value: 0x7f030169
			public const int CardView = 2130903401;
			
			// aapt resource value: 0x7f03016a
			public const int DeleteAccountConfirmationView = 2130903402;
			
			// aapt resource value: 0x7f03016b
			public const int DeleteAccountVerificationView = 2130903403;
			
			// aapt resource value: 0x7f03016c
			public const int EditAccountEmailView = 2130903404;
			
			// aapt resource value: 0x7f03016d
			public const int EditAccountNameView = 2130903405;
			
			// aapt resource value: 0x7f03016e
			public const int EditAccountPasswordView = 2130903406;
			
			// aapt resource value: 0x7f03016f
			public const int HelpView = 2130903407;
			
			// aapt resource value: 0x7f030170
			public const int PushNotificationMotivationView = 2130903408;
			
			// aapt resource value: 0x7f030171
			public const int SuccessView = 2130903409;
			
			// aapt resource value: 0x7f030000
			public const int BadgeableImageView = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int CardAlreadyInUseView = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int CardManagementView = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int CardReplacementNotAllowedView = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ChangePasswordView = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int DeleteAccountSuccessView = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ForceUpdateView = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int GlobalAppOverlayView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int HomeRootView = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int McCafeView = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int NewCardView = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int OfflineView = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int Partial_AccountHeader = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int Partial_AccountItem = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int Partial_AccountVersion = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int Partial_HelpItem = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int Partial_HelpLegalItem = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int Partial_SuperSummerDetailViewFooterType = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int Partial_SuperSummerDetailViewImageType = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int Partial_SuperSummerDetailViewWebViewType = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int Partial_TopRewardImageSubTitleItem = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int Partial_TopRewardsInfoImageItem = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int Partial_TopRewardsInfoItem = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int Partial_TopRewardsInfoMenuTitleItem = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int PasswordResetHostView = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int PasswordResetRequestHostView = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int ProfileView = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int RecyclerViewCell_AccountActivityExpiringPointsRow = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int RecyclerViewCell_AccountActivityRow = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int RegisterStep2View = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int RegisterStep3View = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int RegisterStep4View = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int RegisterStep5View = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int ReplaceCardConfirmationView = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ScanCardView = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int SchirmespannenOverlayView = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int SettingsView = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int SuccessViewAndroid = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int SuperSummerDetailView = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int TermsOfUseHostView = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int View_AdventCalendar = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int View_BackendUnavailable = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int View_PasswordResetEmail = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int View_RegisterEmailVerificationExpired = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int View_RegisterStep1 = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int View_RegisterStep5Detail = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int View_TopRewardsInfo = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int Widget_LoadingIndicatorViewPagerItemImageViewWidget = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int Widget_LoadingProcess = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int activity_coupons = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int view_account = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int view_deals_dashboard = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int view_news = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int Partial_ProfileAddressKeyValueItem = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int Partial_ProfileButtonItem = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int Partial_ProfileHeader = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int Partial_ProfileKeyValueItem = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int View_WebView = 2130903097;
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0d0000
			public const int RegistrationStep1 = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int profile_menu = 2131558401;
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0e0214
			public const int AGBViewTitleLabelText = 2131296788;
			
			// aapt resource value: 0x7f0e0082
			public const int AccessDeniedExceptionAlertMessage = 2131296386;
			
			// aapt resource value: 0x7f0e0081
			public const int AccessDeniedExceptionAlertTitle = 2131296385;
			
			// aapt resource value: 0x7f0e017b
			public const int AccountActivityViewTitleText = 2131296635;
			
			// aapt resource value: 0x7f0e020f
			public const int AccountVersionViewItem = 2131296783;
			
			// aapt resource value: 0x7f0e020c
			public const int AccountViewModelAGB = 2131296780;
			
			// aapt resource value: 0x7f0e0207
			public const int AccountViewModelCard = 2131296775;
			
			// aapt resource value: 0x7f0e020b
			public const int AccountViewModelContact = 2131296779;
			
			// aapt resource value: 0x7f0e020a
			public const int AccountViewModelHelp = 2131296778;
			
			// aapt resource value: 0x7f0e020d
			public const int AccountViewModelImprint = 2131296781;
			
			// aapt resource value: 0x7f0e0208
			public const int AccountViewModelNotifications = 2131296776;
			
			// aapt resource value: 0x7f0e0209
			public const int AccountViewModelNotificationsHintDroid = 2131296777;
			
			// aapt resource value: 0x7f0e020e
			public const int AccountViewModelPrivacy = 2131296782;
			
			// aapt resource value: 0x7f0e0206
			public const int AccountViewModelSettings = 2131296774;
			
			// aapt resource value: 0x7f0e012b
			public const int AccountsViewInviteFriendLabelText = 2131296555;
			
			// aapt resource value: 0x7f0e025f
			public const int AdventsCalendarViewButtonTitle = 2131296863;
			
			// aapt resource value: 0x7f0e0260
			public const int AdventsCalendarViewButtonTitleIOS = 2131296864;
			
			// aapt resource value: 0x7f0e025e
			public const int AdventsCalendarViewDescription = 2131296862;
			
			// aapt resource value: 0x7f0e026e
			public const int AdventsCalendarViewModelInfoButtonTitle = 2131296878;
			
			// aapt resource value: 0x7f0e026f
			public const int AdventsCalendarViewModelInfoButtonTitleIOS = 2131296879;
			
			// aapt resource value: 0x7f0e026d
			public const int AdventsCalendarViewModelInfoMessage = 2131296877;
			
			// aapt resource value: 0x7f0e026b
			public const int AdventsCalendarViewModelInfoMessageExtensionDate = 2131296875;
			
			// aapt resource value: 0x7f0e026c
			public const int AdventsCalendarViewModelInfoTitle = 2131296876;
			
			// aapt resource value: 0x7f0e026a
			public const int AdventsCalendarViewModelInfoTitleExtensionDate = 2131296874;
			
			// aapt resource value: 0x7f0e0269
			public const int AdventsCalendarViewModelTitle = 2131296873;
			
			// aapt resource value: 0x7f0e025d
			public const int AdventsCalendarViewTitle = 2131296861;
			
			// aapt resource value: 0x7f0e0049
			public const int AppName = 2131296329;
			
			// aapt resource value: 0x7f0e004b
			public const int AppNameStage = 2131296331;
			
			// aapt resource value: 0x7f0e004a
			public const int AppNameTest = 2131296330;
			
			// aapt resource value: 0x7f0e0115
			public const int BackendUnavailableViewModelMessage = 2131296533;
			
			// aapt resource value: 0x7f0e0084
			public const int BannedEmailExceptionAlertMessage = 2131296388;
			
			// aapt resource value: 0x7f0e0083
			public const int BannedEmailExceptionAlertTitle = 2131296387;
			
			// aapt resource value: 0x7f0e0252
			public const int CardAlreadyInUseViewAgainAgainButton = 2131296850;
			
			// aapt resource value: 0x7f0e0250
			public const int CardAlreadyInUseViewHeaderText = 2131296848;
			
			// aapt resource value: 0x7f0e0251
			public const int CardAlreadyInUseViewInfoText = 2131296849;
			
			// aapt resource value: 0x7f0e021f
			public const int CardManagementView1FooterLabelText = 2131296799;
			
			// aapt resource value: 0x7f0e0222
			public const int CardManagementView1FooterLabelTextDroid = 2131296802;
			
			// aapt resource value: 0x7f0e0220
			public const int CardManagementView2FooterLabelText = 2131296800;
			
			// aapt resource value: 0x7f0e0223
			public const int CardManagementView2FooterLabelTextDroid = 2131296803;
			
			// aapt resource value: 0x7f0e021e
			public const int CardManagementViewAddPlasticCardButtonText = 2131296798;
			
			// aapt resource value: 0x7f0e021a
			public const int CardManagementViewDigitalCardNumberLabelText = 2131296794;
			
			// aapt resource value: 0x7f0e0225
			public const int CardManagementViewDigitalCardTitle = 2131296805;
			
			// aapt resource value: 0x7f0e0219
			public const int CardManagementViewDigitalCardTitleLabelText = 2131296793;
			
			// aapt resource value: 0x7f0e0218
			public const int CardManagementViewHeaderLabelText = 2131296792;
			
			// aapt resource value: 0x7f0e021d
			public const int CardManagementViewPlasticCardNumberLabelText = 2131296797;
			
			// aapt resource value: 0x7f0e0227
			public const int CardManagementViewPlasticCardTitle = 2131296807;
			
			// aapt resource value: 0x7f0e021b
			public const int CardManagementViewPlasticCardTitleLabelText = 2131296795;
			
			// aapt resource value: 0x7f0e021c
			public const int CardManagementViewPlasticCardTitleLabelTextStarred = 2131296796;
			
			// aapt resource value: 0x7f0e0221
			public const int CardManagementViewReplacePlasticCardButtonText = 2131296801;
			
			// aapt resource value: 0x7f0e0224
			public const int CardManagementViewReplacePlasticCardButtonTextDroid = 2131296804;
			
			// aapt resource value: 0x7f0e0217
			public const int CardManagementViewTitle = 2131296791;
			
			// aapt resource value: 0x7f0e0280
			public const int CardQuickActionTitle = 2131296896;
			
			// aapt resource value: 0x7f0e0283
			public const int CardQuickActionType = 2131296899;
			
			// aapt resource value: 0x7f0e024c
			public const int CardReplacementNotAllowedViewBodyLabelText = 2131296844;
			
			// aapt resource value: 0x7f0e024e
			public const int CardReplacementNotAllowedViewContactRecipient = 2131296846;
			
			// aapt resource value: 0x7f0e024f
			public const int CardReplacementNotAllowedViewContactSubject = 2131296847;
			
			// aapt resource value: 0x7f0e024d
			public const int CardReplacementNotAllowedViewEmailButtonTitleText = 2131296845;
			
			// aapt resource value: 0x7f0e024b
			public const int CardReplacementNotAllowedViewHeaderLabelText = 2131296843;
			
			// aapt resource value: 0x7f0e0226
			public const int CardViewDigitalCardTitle = 2131296806;
			
			// aapt resource value: 0x7f0e0178
			public const int CardViewHeaderText = 2131296632;
			
			// aapt resource value: 0x7f0e0205
			public const int ChangeEmailAdressTitleDroid = 2131296773;
			
			// aapt resource value: 0x7f0e0183
			public const int ChristmasNewsButtonTitle = 2131296643;
			
			// aapt resource value: 0x7f0e0184
			public const int ChristmasNewsButtonTitleIOS = 2131296644;
			
			// aapt resource value: 0x7f0e0182
			public const int ChristmasNewsSubTitle = 2131296642;
			
			// aapt resource value: 0x7f0e0181
			public const int ChristmasNewsTitle = 2131296641;
			
			// aapt resource value: 0x7f0e023e
			public const int CircularStdBlackItalicName = 2131296830;
			
			// aapt resource value: 0x7f0e023d
			public const int CircularStdBlackName = 2131296829;
			
			// aapt resource value: 0x7f0e0240
			public const int CircularStdBoldItalicName = 2131296832;
			
			// aapt resource value: 0x7f0e023f
			public const int CircularStdBoldName = 2131296831;
			
			// aapt resource value: 0x7f0e0242
			public const int CircularStdBookItalicName = 2131296834;
			
			// aapt resource value: 0x7f0e0241
			public const int CircularStdBookName = 2131296833;
			
			// aapt resource value: 0x7f0e0244
			public const int CircularStdMediumItalicName = 2131296836;
			
			// aapt resource value: 0x7f0e0243
			public const int CircularStdMediumName = 2131296835;
			
			// aapt resource value: 0x7f0e004e
			public const int CommonEmailAddress = 2131296334;
			
			// aapt resource value: 0x7f0e0056
			public const int CommonErrorDialogTitle = 2131296342;
			
			// aapt resource value: 0x7f0e0054
			public const int CommonGenderFemale = 2131296340;
			
			// aapt resource value: 0x7f0e0053
			public const int CommonGenderMale = 2131296339;
			
			// aapt resource value: 0x7f0e0055
			public const int CommonGenderUndefined = 2131296341;
			
			// aapt resource value: 0x7f0e004c
			public const int CommonLogin = 2131296332;
			
			// aapt resource value: 0x7f0e0051
			public const int CommonMailbox = 2131296337;
			
			// aapt resource value: 0x7f0e004d
			public const int CommonNext = 2131296333;
			
			// aapt resource value: 0x7f0e004f
			public const int CommonPassword = 2131296335;
			
			// aapt resource value: 0x7f0e0050
			public const int CommonPasswordRetype = 2131296336;
			
			// aapt resource value: 0x7f0e00b6
			public const int CommonRegistrationStepXFromY = 2131296438;
			
			// aapt resource value: 0x7f0e0052
			public const int CommonSend = 2131296338;
			
			// aapt resource value: 0x7f0e0215
			public const int ContactRecipient = 2131296789;
			
			// aapt resource value: 0x7f0e0216
			public const int ContactSubject = 2131296790;
			
			// aapt resource value: 0x7f0e0255
			public const int CouponViewActivatePushHint = 2131296853;
			
			// aapt resource value: 0x7f0e0256
			public const int CouponViewActivatePushTitle = 2131296854;
			
			// aapt resource value: 0x7f0e0254
			public const int CouponViewEmptyStateTitle = 2131296852;
			
			// aapt resource value: 0x7f0e0282
			public const int CouponsQuickActionTitle = 2131296898;
			
			// aapt resource value: 0x7f0e0285
			public const int CouponsQuickActionType = 2131296901;
			
			// aapt resource value: 0x7f0e017e
			public const int DateTimeExtensionMethodsDateStringFormat = 2131296638;
			
			// aapt resource value: 0x7f0e017d
			public const int DateTimeExtensionMethodsShortFormat = 2131296637;
			
			// aapt resource value: 0x7f0e011e
			public const int DealsDashboardViewAdventCalendarLabelText = 2131296542;
			
			// aapt resource value: 0x7f0e012a
			public const int DealsDashboardViewBigMacRocksLabelText = 2131296554;
			
			// aapt resource value: 0x7f0e0127
			public const int DealsDashboardViewBonusBookActionLabelText = 2131296551;
			
			// aapt resource value: 0x7f0e0125
			public const int DealsDashboardViewBonusBookLabelText = 2131296549;
			
			// aapt resource value: 0x7f0e0123
			public const int DealsDashboardViewButtonHelpTextDroid = 2131296547;
			
			// aapt resource value: 0x7f0e0118
			public const int DealsDashboardViewCardLabelText = 2131296536;
			
			// aapt resource value: 0x7f0e0119
			public const int DealsDashboardViewContestLabelText = 2131296537;
			
			// aapt resource value: 0x7f0e011a
			public const int DealsDashboardViewContestSchirmespannenLabelText = 2131296538;
			
			// aapt resource value: 0x7f0e011c
			public const int DealsDashboardViewCouponsLabelText = 2131296540;
			
			// aapt resource value: 0x7f0e011f
			public const int DealsDashboardViewEasterLabelText = 2131296543;
			
			// aapt resource value: 0x7f0e0121
			public const int DealsDashboardViewHelpIconLabelText = 2131296545;
			
			// aapt resource value: 0x7f0e011d
			public const int DealsDashboardViewHelpLabelText = 2131296541;
			
			// aapt resource value: 0x7f0e0122
			public const int DealsDashboardViewHelpTextDroid = 2131296546;
			
			// aapt resource value: 0x7f0e0128
			public const int DealsDashboardViewLimittedBonusBookLabelText = 2131296552;
			
			// aapt resource value: 0x7f0e0129
			public const int DealsDashboardViewMcCafeLabelText = 2131296553;
			
			// aapt resource value: 0x7f0e0126
			public const int DealsDashboardViewMcCafeTassenTimeLabelText = 2131296550;
			
			// aapt resource value: 0x7f0e011b
			public const int DealsDashboardViewOverlaySchirmespannenLabelText = 2131296539;
			
			// aapt resource value: 0x7f0e0117
			public const int DealsDashboardViewRewardsLabelText = 2131296535;
			
			// aapt resource value: 0x7f0e0120
			public const int DealsDashboardViewSuperSummerLabelText = 2131296544;
			
			// aapt resource value: 0x7f0e0137
			public const int DealsHostViewCouponsButtonTitleText = 2131296567;
			
			// aapt resource value: 0x7f0e0138
			public const int DealsHostViewRewardsButtonTitleText = 2131296568;
			
			// aapt resource value: 0x7f0e0124
			public const int DealsPageViewItemValidation = 2131296548;
			
			// aapt resource value: 0x7f0e012d
			public const int DealsViewCardLabelText = 2131296557;
			
			// aapt resource value: 0x7f0e012f
			public const int DealsViewCouponsLabelText = 2131296559;
			
			// aapt resource value: 0x7f0e0130
			public const int DealsViewHelpIconLabelText = 2131296560;
			
			// aapt resource value: 0x7f0e012e
			public const int DealsViewHelpLabelText = 2131296558;
			
			// aapt resource value: 0x7f0e0133
			public const int DealsViewItemEnoughPointsText = 2131296563;
			
			// aapt resource value: 0x7f0e0131
			public const int DealsViewItemPointsNeededText = 2131296561;
			
			// aapt resource value: 0x7f0e0134
			public const int DealsViewItemRewardsProductCountText = 2131296564;
			
			// aapt resource value: 0x7f0e0132
			public const int DealsViewItemTopRewardPointsNeededText = 2131296562;
			
			// aapt resource value: 0x7f0e0135
			public const int DealsViewItemTopRewardSoldOutDevelopImageUrl = 2131296565;
			
			// aapt resource value: 0x7f0e0136
			public const int DealsViewItemTopRewardSoldOutReleaseImageUrl = 2131296566;
			
			// aapt resource value: 0x7f0e0139
			public const int DealsViewNoDealsAlertLabelText = 2131296569;
			
			// aapt resource value: 0x7f0e013a
			public const int DealsViewNoDealsOrPushNotificationAlertLabelText = 2131296570;
			
			// aapt resource value: 0x7f0e012c
			public const int DealsViewPremiumsLabelText = 2131296556;
			
			// aapt resource value: 0x7f0e013b
			public const int DealsViewSettingsButtonTitleText = 2131296571;
			
			// aapt resource value: 0x7f0e01da
			public const int DeleteAccountConfirmationBody = 2131296730;
			
			// aapt resource value: 0x7f0e01db
			public const int DeleteAccountConfirmationBodyDroid = 2131296731;
			
			// aapt resource value: 0x7f0e01d8
			public const int DeleteAccountConfirmationHeader = 2131296728;
			
			// aapt resource value: 0x7f0e01d9
			public const int DeleteAccountConfirmationHeaderDroid = 2131296729;
			
			// aapt resource value: 0x7f0e01dd
			public const int DeleteAccountConfirmationNoButtonTitle = 2131296733;
			
			// aapt resource value: 0x7f0e01df
			public const int DeleteAccountConfirmationNoButtonTitleDroid = 2131296735;
			
			// aapt resource value: 0x7f0e01dc
			public const int DeleteAccountConfirmationYesButtonTitle = 2131296732;
			
			// aapt resource value: 0x7f0e01de
			public const int DeleteAccountConfirmationYesButtonTitleDroid = 2131296734;
			
			// aapt resource value: 0x7f0e01e9
			public const int DeleteAccountSuccessViewButtonTextDroid = 2131296745;
			
			// aapt resource value: 0x7f0e01e8
			public const int DeleteAccountSuccessViewEmailTextIOS = 2131296744;
			
			// aapt resource value: 0x7f0e01e4
			public const int DeleteAccountSuccessViewHeaderText = 2131296740;
			
			// aapt resource value: 0x7f0e01e5
			public const int DeleteAccountSuccessViewHeaderTextDroid = 2131296741;
			
			// aapt resource value: 0x7f0e01e6
			public const int DeleteAccountSuccessViewText = 2131296742;
			
			// aapt resource value: 0x7f0e01e7
			public const int DeleteAccountSuccessViewTextIOS = 2131296743;
			
			// aapt resource value: 0x7f0e01e2
			public const int DeleteAccountVerificationConfirmButtonTitle = 2131296738;
			
			// aapt resource value: 0x7f0e01e0
			public const int DeleteAccountVerificationHeader = 2131296736;
			
			// aapt resource value: 0x7f0e01e1
			public const int DeleteAccountVerificationPasswordTextFieldPlaceholder = 2131296737;
			
			// aapt resource value: 0x7f0e01e3
			public const int DeleteAccountVerificationResetPasswordButtonTitle = 2131296739;
			
			// aapt resource value: 0x7f0e023c
			public const int DeleteAccountVerificationViewModelErrorWhileDeletingAccount = 2131296828;
			
			// aapt resource value: 0x7f0e0262
			public const int EasterViewButtonTitle = 2131296866;
			
			// aapt resource value: 0x7f0e0263
			public const int EasterViewButtonTitleIOS = 2131296867;
			
			// aapt resource value: 0x7f0e0261
			public const int EasterViewDescription = 2131296865;
			
			// aapt resource value: 0x7f0e01f2
			public const int EditAccountEmailViewEmailConfirmTextFieldPlaceholder = 2131296754;
			
			// aapt resource value: 0x7f0e01f1
			public const int EditAccountEmailViewEmailTextFieldPlaceholder = 2131296753;
			
			// aapt resource value: 0x7f0e01f0
			public const int EditAccountEmailViewHeader = 2131296752;
			
			// aapt resource value: 0x7f0e01f3
			public const int EditAccountEmailViewPasswordTextFieldPlaceholder = 2131296755;
			
			// aapt resource value: 0x7f0e01f4
			public const int EditAccountEmailViewSaveButtonTitle = 2131296756;
			
			// aapt resource value: 0x7f0e01ef
			public const int EditAccountNameViewAlertMessage = 2131296751;
			
			// aapt resource value: 0x7f0e01ee
			public const int EditAccountNameViewAlertTitle = 2131296750;
			
			// aapt resource value: 0x7f0e01ec
			public const int EditAccountNameViewFirstLastTextFieldPlaceholder = 2131296748;
			
			// aapt resource value: 0x7f0e01eb
			public const int EditAccountNameViewFirstNameTextFieldPlaceholder = 2131296747;
			
			// aapt resource value: 0x7f0e01ea
			public const int EditAccountNameViewHeader = 2131296746;
			
			// aapt resource value: 0x7f0e01ed
			public const int EditAccountNameViewSaveButtonTitle = 2131296749;
			
			// aapt resource value: 0x7f0e01f5
			public const int EditAccountPasswordViewHeader = 2131296757;
			
			// aapt resource value: 0x7f0e01f7
			public const int EditAccountPasswordViewNewPasswordTextFieldPlaceholder = 2131296759;
			
			// aapt resource value: 0x7f0e01f6
			public const int EditAccountPasswordViewOldPasswordTextFieldPlaceholder = 2131296758;
			
			// aapt resource value: 0x7f0e01fa
			public const int EditAccountPasswordViewResetPasswordButtonTitle = 2131296762;
			
			// aapt resource value: 0x7f0e01f8
			public const int EditAccountPasswordViewRetypeNewPasswordTextFieldPlaceholder = 2131296760;
			
			// aapt resource value: 0x7f0e01f9
			public const int EditAccountPasswordViewSaveButtonTitle = 2131296761;
			
			// aapt resource value: 0x7f0e006c
			public const int EmailAddressAlreadyVerifiedExceptionDebugMessage = 2131296364;
			
			// aapt resource value: 0x7f0e006b
			public const int EmailAddressAlreadyVerifiedExceptionMessage = 2131296363;
			
			// aapt resource value: 0x7f0e0062
			public const int EmailAddressNotFoundExceptionDebugMessage = 2131296354;
			
			// aapt resource value: 0x7f0e0061
			public const int EmailAddressNotFoundExceptionMessage = 2131296353;
			
			// aapt resource value: 0x7f0e0060
			public const int EmailInUseExceptionDebugMessage = 2131296352;
			
			// aapt resource value: 0x7f0e005f
			public const int EmailInUseExceptionMessage = 2131296351;
			
			// aapt resource value: 0x7f0e0080
			public const int EmailNotSetExceptionAlertMessage = 2131296384;
			
			// aapt resource value: 0x7f0e007f
			public const int EmailNotSetExceptionAlertTitle = 2131296383;
			
			// aapt resource value: 0x7f0e017c
			public const int ExpiringPointsAccountActivityViewItem = 2131296636;
			
			// aapt resource value: 0x7f0e0246
			public const int FabScrollTranslationAutohideBehavior = 2131296838;
			
			// aapt resource value: 0x7f0e0210
			public const int FaqViewTitleLabelText = 2131296784;
			
			// aapt resource value: 0x7f0e0047
			public const int FingerprintDetectionError = 2131296327;
			
			// aapt resource value: 0x7f0e0046
			public const int FingerprintDetectionSuccess = 2131296326;
			
			// aapt resource value: 0x7f0e0045
			public const int FingerprintDialogCancelButton = 2131296325;
			
			// aapt resource value: 0x7f0e0043
			public const int FingerprintDialogDescription = 2131296323;
			
			// aapt resource value: 0x7f0e0044
			public const int FingerprintDialogHint = 2131296324;
			
			// aapt resource value: 0x7f0e02b9
			public const int ForceUpdateViewModelButtonText = 2131296953;
			
			// aapt resource value: 0x7f0e02b8
			public const int ForceUpdateViewModelMessage = 2131296952;
			
			// aapt resource value: 0x7f0e02b7
			public const int ForceUpdateViewModelTitle = 2131296951;
			
			// aapt resource value: 0x7f0e0059
			public const int GenericExceptionDebugMessage = 2131296345;
			
			// aapt resource value: 0x7f0e005b
			public const int GenericExceptionHelpButton = 2131296347;
			
			// aapt resource value: 0x7f0e0058
			public const int GenericExceptionMessage = 2131296344;
			
			// aapt resource value: 0x7f0e005a
			public const int GenericExceptionOkButton = 2131296346;
			
			// aapt resource value: 0x7f0e0057
			public const int GenericExceptionTitle = 2131296343;
			
			// aapt resource value: 0x7f0e0267
			public const int GooglePlayAppstoreLinkUrl = 2131296871;
			
			// aapt resource value: 0x7f0e0143
			public const int HelpViewList1HeaderLine1Instruction = 2131296579;
			
			// aapt resource value: 0x7f0e0140
			public const int HelpViewList1HeaderLine1Title = 2131296576;
			
			// aapt resource value: 0x7f0e0144
			public const int HelpViewList1HeaderLine2Instruction = 2131296580;
			
			// aapt resource value: 0x7f0e0142
			public const int HelpViewList1HeaderLine2Title = 2131296578;
			
			// aapt resource value: 0x7f0e016d
			public const int HelpViewList1HeaderLine3Instruction = 2131296621;
			
			// aapt resource value: 0x7f0e016c
			public const int HelpViewList1HeaderLine3Title = 2131296620;
			
			// aapt resource value: 0x7f0e016f
			public const int HelpViewList1HeaderLine4Instruction = 2131296623;
			
			// aapt resource value: 0x7f0e016e
			public const int HelpViewList1HeaderLine4Title = 2131296622;
			
			// aapt resource value: 0x7f0e0170
			public const int HelpViewList1HeaderLine5Legal = 2131296624;
			
			// aapt resource value: 0x7f0e0172
			public const int HelpViewList1HeaderLine6Instruction = 2131296626;
			
			// aapt resource value: 0x7f0e0171
			public const int HelpViewList1HeaderLine6Title = 2131296625;
			
			// aapt resource value: 0x7f0e0141
			public const int HelpViewList1HeaderTitleDroid = 2131296577;
			
			// aapt resource value: 0x7f0e0149
			public const int HelpViewList1KioskLine1Instruction = 2131296585;
			
			// aapt resource value: 0x7f0e0148
			public const int HelpViewList1KioskLine1Title = 2131296584;
			
			// aapt resource value: 0x7f0e014a
			public const int HelpViewList1KioskLine2Instruction = 2131296586;
			
			// aapt resource value: 0x7f0e0159
			public const int HelpViewList1Legal = 2131296601;
			
			// aapt resource value: 0x7f0e014c
			public const int HelpViewList1McDriveLine1Instruction = 2131296588;
			
			// aapt resource value: 0x7f0e014b
			public const int HelpViewList1McDriveLine1Title = 2131296587;
			
			// aapt resource value: 0x7f0e014d
			public const int HelpViewList1McDriveLine2Instruction = 2131296589;
			
			// aapt resource value: 0x7f0e014e
			public const int HelpViewList1McDriveLine3Instruction = 2131296590;
			
			// aapt resource value: 0x7f0e0146
			public const int HelpViewList1RestaurantLine1Instruction = 2131296582;
			
			// aapt resource value: 0x7f0e0145
			public const int HelpViewList1RestaurantLine1Title = 2131296581;
			
			// aapt resource value: 0x7f0e0147
			public const int HelpViewList1RestaurantLine2Instruction = 2131296583;
			
			// aapt resource value: 0x7f0e0151
			public const int HelpViewList1TopRewardLine1Instruction = 2131296593;
			
			// aapt resource value: 0x7f0e014f
			public const int HelpViewList1TopRewardLine1Title = 2131296591;
			
			// aapt resource value: 0x7f0e0152
			public const int HelpViewList1TopRewardLine2Instruction = 2131296594;
			
			// aapt resource value: 0x7f0e0153
			public const int HelpViewList1TopRewardLine3Instruction = 2131296595;
			
			// aapt resource value: 0x7f0e0154
			public const int HelpViewList1TopRewardLine4Instruction = 2131296596;
			
			// aapt resource value: 0x7f0e0155
			public const int HelpViewList1TopRewardLine5Instruction = 2131296597;
			
			// aapt resource value: 0x7f0e0156
			public const int HelpViewList1TopRewardLine6Instruction = 2131296598;
			
			// aapt resource value: 0x7f0e0157
			public const int HelpViewList1TopRewardLine7Instruction = 2131296599;
			
			// aapt resource value: 0x7f0e0158
			public const int HelpViewList1TopRewardLine8Instruction = 2131296600;
			
			// aapt resource value: 0x7f0e0150
			public const int HelpViewList1TopRewardLineInstruction = 2131296592;
			
			// aapt resource value: 0x7f0e015c
			public const int HelpViewList2HeaderLine1Instruction = 2131296604;
			
			// aapt resource value: 0x7f0e015a
			public const int HelpViewList2HeaderLine1Title = 2131296602;
			
			// aapt resource value: 0x7f0e015d
			public const int HelpViewList2HeaderLine2Instruction = 2131296605;
			
			// aapt resource value: 0x7f0e015b
			public const int HelpViewList2HeaderLine2Title = 2131296603;
			
			// aapt resource value: 0x7f0e0174
			public const int HelpViewList2HeaderLine3Instruction = 2131296628;
			
			// aapt resource value: 0x7f0e0173
			public const int HelpViewList2HeaderLine3Title = 2131296627;
			
			// aapt resource value: 0x7f0e0176
			public const int HelpViewList2HeaderLine4Instruction = 2131296630;
			
			// aapt resource value: 0x7f0e0175
			public const int HelpViewList2HeaderLine4Title = 2131296629;
			
			// aapt resource value: 0x7f0e0177
			public const int HelpViewList2HeaderLine5Legal = 2131296631;
			
			// aapt resource value: 0x7f0e0163
			public const int HelpViewList2KioskLine1Instruction = 2131296611;
			
			// aapt resource value: 0x7f0e0162
			public const int HelpViewList2KioskLine1Title = 2131296610;
			
			// aapt resource value: 0x7f0e0164
			public const int HelpViewList2KioskLine2Instruction = 2131296612;
			
			// aapt resource value: 0x7f0e0165
			public const int HelpViewList2KioskLine3Instruction = 2131296613;
			
			// aapt resource value: 0x7f0e016b
			public const int HelpViewList2Legal = 2131296619;
			
			// aapt resource value: 0x7f0e0167
			public const int HelpViewList2McDriveLine1Instruction = 2131296615;
			
			// aapt resource value: 0x7f0e0166
			public const int HelpViewList2McDriveLine1Title = 2131296614;
			
			// aapt resource value: 0x7f0e0168
			public const int HelpViewList2McDriveLine2Instruction = 2131296616;
			
			// aapt resource value: 0x7f0e0169
			public const int HelpViewList2McDriveLine3Instruction = 2131296617;
			
			// aapt resource value: 0x7f0e016a
			public const int HelpViewList2McDriveLine4Instruction = 2131296618;
			
			// aapt resource value: 0x7f0e015f
			public const int HelpViewList2RestaurantLine1Instruction = 2131296607;
			
			// aapt resource value: 0x7f0e015e
			public const int HelpViewList2RestaurantLine1Title = 2131296606;
			
			// aapt resource value: 0x7f0e0160
			public const int HelpViewList2RestaurantLine2Instruction = 2131296608;
			
			// aapt resource value: 0x7f0e0161
			public const int HelpViewList2RestaurantLine3Instruction = 2131296609;
			
			// aapt resource value: 0x7f0e0268
			public const int IOSPlayAppstoreLinkUrl = 2131296872;
			
			// aapt resource value: 0x7f0e0211
			public const int ImprintViewTitleLabelText = 2131296785;
			
			// aapt resource value: 0x7f0e0098
			public const int IntroViewLoginButtonTitle = 2131296408;
			
			// aapt resource value: 0x7f0e009c
			public const int IntroViewModelAdventCalendarHeader = 2131296412;
			
			// aapt resource value: 0x7f0e009b
			public const int IntroViewModelPage1Header = 2131296411;
			
			// aapt resource value: 0x7f0e009f
			public const int IntroViewModelPage2Footer = 2131296415;
			
			// aapt resource value: 0x7f0e00a0
			public const int IntroViewModelPage2FooterDroid = 2131296416;
			
			// aapt resource value: 0x7f0e009d
			public const int IntroViewModelPage2Header = 2131296413;
			
			// aapt resource value: 0x7f0e009e
			public const int IntroViewModelPage2HeaderDroid = 2131296414;
			
			// aapt resource value: 0x7f0e00a2
			public const int IntroViewModelPage3Footer = 2131296418;
			
			// aapt resource value: 0x7f0e00a3
			public const int IntroViewModelPage3FooterDroid = 2131296419;
			
			// aapt resource value: 0x7f0e00a1
			public const int IntroViewModelPage3Header = 2131296417;
			
			// aapt resource value: 0x7f0e00a5
			public const int IntroViewModelPage4Footer = 2131296421;
			
			// aapt resource value: 0x7f0e00a6
			public const int IntroViewModelPage4FooterDroid = 2131296422;
			
			// aapt resource value: 0x7f0e00a4
			public const int IntroViewModelPage4Header = 2131296420;
			
			// aapt resource value: 0x7f0e00a9
			public const int IntroViewModelPage5Footer = 2131296425;
			
			// aapt resource value: 0x7f0e00a7
			public const int IntroViewModelPage5Header = 2131296423;
			
			// aapt resource value: 0x7f0e00a8
			public const int IntroViewModelPage5HeaderDroid = 2131296424;
			
			// aapt resource value: 0x7f0e009a
			public const int IntroViewModelTitle = 2131296410;
			
			// aapt resource value: 0x7f0e0099
			public const int IntroViewRegisterButtonTitle = 2131296409;
			
			// aapt resource value: 0x7f0e0074
			public const int InvalidAgeExceptionDebugMessage = 2131296372;
			
			// aapt resource value: 0x7f0e0073
			public const int InvalidAgeExceptionMessage = 2131296371;
			
			// aapt resource value: 0x7f0e0086
			public const int InvalidCharacterExceptionAlertMessage = 2131296390;
			
			// aapt resource value: 0x7f0e0085
			public const int InvalidCharacterExceptionAlertTitle = 2131296389;
			
			// aapt resource value: 0x7f0e0066
			public const int InvalidEmailAddressExceptionTitleDebugMessage = 2131296358;
			
			// aapt resource value: 0x7f0e0065
			public const int InvalidEmailAddressExceptionTitleMessage = 2131296357;
			
			// aapt resource value: 0x7f0e008b
			public const int InvalidEmailExceptionMessage = 2131296395;
			
			// aapt resource value: 0x7f0e008a
			public const int InvalidEmailExceptionTitle = 2131296394;
			
			// aapt resource value: 0x7f0e0245
			public const int ItaloMediummodName = 2131296837;
			
			// aapt resource value: 0x7f0e0078
			public const int JsonParseExceptionDebugMessage = 2131296376;
			
			// aapt resource value: 0x7f0e0077
			public const int JsonParseExceptionMessage = 2131296375;
			
			// aapt resource value: 0x7f0e0090
			public const int LimitReachedExceptionMessage = 2131296400;
			
			// aapt resource value: 0x7f0e008f
			public const int LimitReachedExceptionTitle = 2131296399;
			
			// aapt resource value: 0x7f0e02b6
			public const int LoadingIndicatorWidgetHint = 2131296950;
			
			// aapt resource value: 0x7f0e00ad
			public const int LoginViewModelEmailTextfieldPlaceholder = 2131296429;
			
			// aapt resource value: 0x7f0e00af
			public const int LoginViewModelForgotPasswordButtonTitle = 2131296431;
			
			// aapt resource value: 0x7f0e00b0
			public const int LoginViewModelForgotPasswordButtonTitleIOS = 2131296432;
			
			// aapt resource value: 0x7f0e00ac
			public const int LoginViewModelHeader = 2131296428;
			
			// aapt resource value: 0x7f0e00aa
			public const int LoginViewModelInvalidUsernameOrPassword = 2131296426;
			
			// aapt resource value: 0x7f0e00ab
			public const int LoginViewModelInvalidUsernameOrPasswordDroid = 2131296427;
			
			// aapt resource value: 0x7f0e00b1
			public const int LoginViewModelLoginButtonTitle = 2131296433;
			
			// aapt resource value: 0x7f0e00b2
			public const int LoginViewModelLoginButtonTitleDroid = 2131296434;
			
			// aapt resource value: 0x7f0e00b3
			public const int LoginViewModelLoginEmptyErrorIOS = 2131296435;
			
			// aapt resource value: 0x7f0e00b5
			public const int LoginViewModelNoInternetConnectionAvailableMessage = 2131296437;
			
			// aapt resource value: 0x7f0e00b4
			public const int LoginViewModelNoInternetConnectionAvailableTitle = 2131296436;
			
			// aapt resource value: 0x7f0e00ae
			public const int LoginViewPasswordTextfieldPlaceholder = 2131296430;
			
			// aapt resource value: 0x7f0e02ae
			public const int McCafeViewModelScreenTitle = 2131296942;
			
			// aapt resource value: 0x7f0e02b0
			public const int McCafeViewModelSubTitle = 2131296944;
			
			// aapt resource value: 0x7f0e02af
			public const int McCafeViewModelTitle = 2131296943;
			
			// aapt resource value: 0x7f0e007e
			public const int MissingInternetConnectionException = 2131296382;
			
			// aapt resource value: 0x7f0e007d
			public const int MissingInternetConnectionExceptionTitle = 2131296381;
			
			// aapt resource value: 0x7f0e005d
			public const int NameInvalidCharacterMessage = 2131296349;
			
			// aapt resource value: 0x7f0e005c
			public const int NameInvalidGenericExceptionTitle = 2131296348;
			
			// aapt resource value: 0x7f0e005e
			public const int NameInvalidLengthInputMessage = 2131296350;
			
			// aapt resource value: 0x7f0e0116
			public const int NavigationItemTitleViewTitleLabel = 2131296534;
			
			// aapt resource value: 0x7f0e0235
			public const int NewCardViewAddCardButtonText = 2131296821;
			
			// aapt resource value: 0x7f0e0232
			public const int NewCardViewCardNumberTextField = 2131296818;
			
			// aapt resource value: 0x7f0e0231
			public const int NewCardViewCardNumberTextFieldPlaceholder = 2131296817;
			
			// aapt resource value: 0x7f0e0233
			public const int NewCardViewCardNumberTextFieldPlaceholderDroid = 2131296819;
			
			// aapt resource value: 0x7f0e0237
			public const int NewCardViewErrorMessage = 2131296823;
			
			// aapt resource value: 0x7f0e0236
			public const int NewCardViewErrorTitle = 2131296822;
			
			// aapt resource value: 0x7f0e022f
			public const int NewCardViewHeaderLabelText = 2131296815;
			
			// aapt resource value: 0x7f0e0230
			public const int NewCardViewHeaderLabelTextReplace = 2131296816;
			
			// aapt resource value: 0x7f0e0234
			public const int NewCardViewScanCardButtonText = 2131296820;
			
			// aapt resource value: 0x7f0e0187
			public const int News1ButtonTitle = 2131296647;
			
			// aapt resource value: 0x7f0e0188
			public const int News1ButtonTitleIOS = 2131296648;
			
			// aapt resource value: 0x7f0e018f
			public const int News1DealButtonTitleIOS = 2131296655;
			
			// aapt resource value: 0x7f0e0186
			public const int News1SubTitle = 2131296646;
			
			// aapt resource value: 0x7f0e0185
			public const int News1Title = 2131296645;
			
			// aapt resource value: 0x7f0e018b
			public const int News2ButtonTitle = 2131296651;
			
			// aapt resource value: 0x7f0e018c
			public const int News2ButtonTitleIOS = 2131296652;
			
			// aapt resource value: 0x7f0e018a
			public const int News2SubTitle = 2131296650;
			
			// aapt resource value: 0x7f0e0189
			public const int News2Title = 2131296649;
			
			// aapt resource value: 0x7f0e019a
			public const int NewsBonusBookButtonTitle = 2131296666;
			
			// aapt resource value: 0x7f0e019b
			public const int NewsBonusBookButtonTitleIOS = 2131296667;
			
			// aapt resource value: 0x7f0e0199
			public const int NewsBonusBookSubTitle = 2131296665;
			
			// aapt resource value: 0x7f0e0198
			public const int NewsBonusBookTitle = 2131296664;
			
			// aapt resource value: 0x7f0e0192
			public const int NewsBonusButtonTitle = 2131296658;
			
			// aapt resource value: 0x7f0e0193
			public const int NewsBonusButtonTitleIOS = 2131296659;
			
			// aapt resource value: 0x7f0e0191
			public const int NewsBonusSubTitle = 2131296657;
			
			// aapt resource value: 0x7f0e0190
			public const int NewsBonusTitle = 2131296656;
			
			// aapt resource value: 0x7f0e0180
			public const int NewsCellMoreDetailsButtonTitle = 2131296640;
			
			// aapt resource value: 0x7f0e018e
			public const int NewsDealSubTitle = 2131296654;
			
			// aapt resource value: 0x7f0e018d
			public const int NewsDealTitle = 2131296653;
			
			// aapt resource value: 0x7f0e01ba
			public const int NewsFiftyYearsBicMacButtonTitle = 2131296698;
			
			// aapt resource value: 0x7f0e01bb
			public const int NewsFiftyYearsBicMacButtonTitleIOS = 2131296699;
			
			// aapt resource value: 0x7f0e01b8
			public const int NewsFiftyYearsBicMacFirstTitle = 2131296696;
			
			// aapt resource value: 0x7f0e01b9
			public const int NewsFiftyYearsBicMacSubTitle = 2131296697;
			
			// aapt resource value: 0x7f0e01a2
			public const int NewsGrillAndChillButtonTitle = 2131296674;
			
			// aapt resource value: 0x7f0e01a3
			public const int NewsGrillAndChillButtonTitleIOS = 2131296675;
			
			// aapt resource value: 0x7f0e01a1
			public const int NewsGrillAndChillSubTitle = 2131296673;
			
			// aapt resource value: 0x7f0e01a0
			public const int NewsGrillAndChillTitle = 2131296672;
			
			// aapt resource value: 0x7f0e019e
			public const int NewsHotButtonTitle = 2131296670;
			
			// aapt resource value: 0x7f0e019f
			public const int NewsHotButtonTitleIOS = 2131296671;
			
			// aapt resource value: 0x7f0e019d
			public const int NewsHotSubTitle = 2131296669;
			
			// aapt resource value: 0x7f0e019c
			public const int NewsHotTitle = 2131296668;
			
			// aapt resource value: 0x7f0e01ae
			public const int NewsHungryButtonTitle = 2131296686;
			
			// aapt resource value: 0x7f0e01af
			public const int NewsHungryButtonTitleIOS = 2131296687;
			
			// aapt resource value: 0x7f0e01ad
			public const int NewsHungrySubTitle = 2131296685;
			
			// aapt resource value: 0x7f0e01ac
			public const int NewsHungryTitle = 2131296684;
			
			// aapt resource value: 0x7f0e01b2
			public const int NewsMcDealButtonTitle = 2131296690;
			
			// aapt resource value: 0x7f0e01b3
			public const int NewsMcDealButtonTitleIOS = 2131296691;
			
			// aapt resource value: 0x7f0e01b1
			public const int NewsMcDealSubTitle = 2131296689;
			
			// aapt resource value: 0x7f0e01b0
			public const int NewsMcDealTitle = 2131296688;
			
			// aapt resource value: 0x7f0e01b6
			public const int NewsMcFirstButtonTitle = 2131296694;
			
			// aapt resource value: 0x7f0e01b7
			public const int NewsMcFirstButtonTitleIOS = 2131296695;
			
			// aapt resource value: 0x7f0e01b5
			public const int NewsMcFirstSubTitle = 2131296693;
			
			// aapt resource value: 0x7f0e01b4
			public const int NewsMcFirstTitle = 2131296692;
			
			// aapt resource value: 0x7f0e0196
			public const int NewsRoyalsButtonTitle = 2131296662;
			
			// aapt resource value: 0x7f0e0197
			public const int NewsRoyalsButtonTitleIOS = 2131296663;
			
			// aapt resource value: 0x7f0e0195
			public const int NewsRoyalsSubTitle = 2131296661;
			
			// aapt resource value: 0x7f0e0194
			public const int NewsRoyalsTitle = 2131296660;
			
			// aapt resource value: 0x7f0e01aa
			public const int NewsSuperCombiButtonTitle = 2131296682;
			
			// aapt resource value: 0x7f0e01ab
			public const int NewsSuperCombiButtonTitleIOS = 2131296683;
			
			// aapt resource value: 0x7f0e01a9
			public const int NewsSuperCombiSubTitle = 2131296681;
			
			// aapt resource value: 0x7f0e01a8
			public const int NewsSuperCombiTitle = 2131296680;
			
			// aapt resource value: 0x7f0e017f
			public const int NewsViewTitleText = 2131296639;
			
			// aapt resource value: 0x7f0e01a6
			public const int NewsYourNewBonusBookButtonTitle = 2131296678;
			
			// aapt resource value: 0x7f0e01a7
			public const int NewsYourNewBonusBookButtonTitleIOS = 2131296679;
			
			// aapt resource value: 0x7f0e01a5
			public const int NewsYourNewBonusBookSubTitle = 2131296677;
			
			// aapt resource value: 0x7f0e01a4
			public const int NewsYourNewBonusBookTitle = 2131296676;
			
			// aapt resource value: 0x7f0e0097
			public const int NotFoundExceptionMessageDebugMessage = 2131296407;
			
			// aapt resource value: 0x7f0e0096
			public const int NotFoundExceptionMessageTitle = 2131296406;
			
			// aapt resource value: 0x7f0e008c
			public const int NotMatchEmailExceptionMessage = 2131296396;
			
			// aapt resource value: 0x7f0e02b4
			public const int NotififcationAlertServiceAlertConfirmButton = 2131296948;
			
			// aapt resource value: 0x7f0e02b5
			public const int NotififcationAlertServiceAlertDeclineButton = 2131296949;
			
			// aapt resource value: 0x7f0e02b2
			public const int NotififcationAlertServiceAlertMessage = 2131296946;
			
			// aapt resource value: 0x7f0e02b3
			public const int NotififcationAlertServiceAlertNotYetButton = 2131296947;
			
			// aapt resource value: 0x7f0e02b1
			public const int NotififcationAlertServiceAlertTitle = 2131296945;
			
			// aapt resource value: 0x7f0e017a
			public const int OfflineViewBodyText = 2131296634;
			
			// aapt resource value: 0x7f0e0179
			public const int OfflineViewHeaderText = 2131296633;
			
			// aapt resource value: 0x7f0e0114
			public const int OfflineViewModelBodyMessage = 2131296532;
			
			// aapt resource value: 0x7f0e0095
			public const int PasswordEmptyExceptionDescription = 2131296405;
			
			// aapt resource value: 0x7f0e007c
			public const int PasswordNotValidExceptionMessage = 2131296380;
			
			// aapt resource value: 0x7f0e007b
			public const int PasswordNotValidExceptionTitle = 2131296379;
			
			// aapt resource value: 0x7f0e0087
			public const int PasswordPolicyViolationExceptionAlertMessage = 2131296391;
			
			// aapt resource value: 0x7f0e0110
			public const int PasswordResetConfirmationViewBody = 2131296528;
			
			// aapt resource value: 0x7f0e010f
			public const int PasswordResetConfirmationViewHeader = 2131296527;
			
			// aapt resource value: 0x7f0e0111
			public const int PasswordResetConfirmationViewMailboxButtonTitle = 2131296529;
			
			// aapt resource value: 0x7f0e0112
			public const int PasswordResetConfirmationViewModelBody = 2131296530;
			
			// aapt resource value: 0x7f0e010d
			public const int PasswordResetEmailViewEmailTextFieldPlaceholder = 2131296525;
			
			// aapt resource value: 0x7f0e010c
			public const int PasswordResetEmailViewHeaderLabelText = 2131296524;
			
			// aapt resource value: 0x7f0e010e
			public const int PasswordResetEmailViewSendEmailButtonTitle = 2131296526;
			
			// aapt resource value: 0x7f0e010b
			public const int PasswordResetSuccessViewHeader = 2131296523;
			
			// aapt resource value: 0x7f0e006e
			public const int PasswordResetTokenExpiredExceptionDebugMessage = 2131296366;
			
			// aapt resource value: 0x7f0e006d
			public const int PasswordResetTokenExpiredExceptionMessage = 2131296365;
			
			// aapt resource value: 0x7f0e0107
			public const int PasswordResetViewBody = 2131296519;
			
			// aapt resource value: 0x7f0e0106
			public const int PasswordResetViewHeader = 2131296518;
			
			// aapt resource value: 0x7f0e0108
			public const int PasswordResetViewPassword = 2131296520;
			
			// aapt resource value: 0x7f0e0109
			public const int PasswordResetViewPasswordRetype = 2131296521;
			
			// aapt resource value: 0x7f0e010a
			public const int PasswordResetViewSavePasswordButtonTitle = 2131296522;
			
			// aapt resource value: 0x7f0e0068
			public const int PasswordsDoesNotMatchExceptionDebugMessage = 2131296360;
			
			// aapt resource value: 0x7f0e0067
			public const int PasswordsDoesNotMatchExceptionMessage = 2131296359;
			
			// aapt resource value: 0x7f0e0212
			public const int PrivacyViewTitleLabelText = 2131296786;
			
			// aapt resource value: 0x7f0e01c3
			public const int ProfileViewAdressKeyValueItemDefaultText = 2131296707;
			
			// aapt resource value: 0x7f0e01c2
			public const int ProfileViewCancelBarButtonItemTitle = 2131296706;
			
			// aapt resource value: 0x7f0e01be
			public const int ProfileViewDeleteAccountButtonTitle = 2131296702;
			
			// aapt resource value: 0x7f0e01cb
			public const int ProfileViewDeleteMembershipButtonTitle = 2131296715;
			
			// aapt resource value: 0x7f0e01bf
			public const int ProfileViewEditBarButtonItemTitle = 2131296703;
			
			// aapt resource value: 0x7f0e01c0
			public const int ProfileViewEditBarButtonItemTitleDroid = 2131296704;
			
			// aapt resource value: 0x7f0e01c4
			public const int ProfileViewFirstSectionTitle = 2131296708;
			
			// aapt resource value: 0x7f0e01cf
			public const int ProfileViewModelBirthdayLabelTitle = 2131296719;
			
			// aapt resource value: 0x7f0e01d4
			public const int ProfileViewModelCityTextFieldTitle = 2131296724;
			
			// aapt resource value: 0x7f0e01d1
			public const int ProfileViewModelEmailLabelTitle = 2131296721;
			
			// aapt resource value: 0x7f0e01cd
			public const int ProfileViewModelFirstNameLabelHintDroid = 2131296717;
			
			// aapt resource value: 0x7f0e01cc
			public const int ProfileViewModelFirstNameLabelTitle = 2131296716;
			
			// aapt resource value: 0x7f0e01d0
			public const int ProfileViewModelGenderLabelTitle = 2131296720;
			
			// aapt resource value: 0x7f0e01ce
			public const int ProfileViewModelLastNameLabelTitle = 2131296718;
			
			// aapt resource value: 0x7f0e01d3
			public const int ProfileViewModelMobileNumberTextFieldTitle = 2131296723;
			
			// aapt resource value: 0x7f0e01d2
			public const int ProfileViewModelPasswordLabelTitle = 2131296722;
			
			// aapt resource value: 0x7f0e01d6
			public const int ProfileViewModelStreetNumberTextFieldTitle = 2131296726;
			
			// aapt resource value: 0x7f0e01d5
			public const int ProfileViewModelStreetTextFieldTitle = 2131296725;
			
			// aapt resource value: 0x7f0e01d7
			public const int ProfileViewModelZipCodeTextFieldTitle = 2131296727;
			
			// aapt resource value: 0x7f0e01c1
			public const int ProfileViewSaveBarButtonItemTitle = 2131296705;
			
			// aapt resource value: 0x7f0e01ca
			public const int ProfileViewSecondSectionCityLabel = 2131296714;
			
			// aapt resource value: 0x7f0e01c6
			public const int ProfileViewSecondSectionPhoneLabel = 2131296710;
			
			// aapt resource value: 0x7f0e01c7
			public const int ProfileViewSecondSectionStreetLabel = 2131296711;
			
			// aapt resource value: 0x7f0e01c8
			public const int ProfileViewSecondSectionStreetNumberLabel = 2131296712;
			
			// aapt resource value: 0x7f0e01c5
			public const int ProfileViewSecondSectionTitle = 2131296709;
			
			// aapt resource value: 0x7f0e01c9
			public const int ProfileViewSecondSectionZipLabel = 2131296713;
			
			// aapt resource value: 0x7f0e01bd
			public const int ProfileViewTitleText = 2131296701;
			
			// aapt resource value: 0x7f0e01bc
			public const int ProfileViewTitleTextDroid = 2131296700;
			
			// aapt resource value: 0x7f0e007a
			public const int PushNotificationExceptionDebugMessage = 2131296378;
			
			// aapt resource value: 0x7f0e0079
			public const int PushNotificationExceptionMessage = 2131296377;
			
			// aapt resource value: 0x7f0e013e
			public const int PushNotificationMotivationViewActivateButtonTitle = 2131296574;
			
			// aapt resource value: 0x7f0e013f
			public const int PushNotificationMotivationViewCancelTitle = 2131296575;
			
			// aapt resource value: 0x7f0e013d
			public const int PushNotificationMotivationViewDetailLabelText = 2131296573;
			
			// aapt resource value: 0x7f0e013c
			public const int PushNotificationMotivationViewTitleLabelText = 2131296572;
			
			// aapt resource value: 0x7f0e00f7
			public const int RegisterConfirmationViewMailBoxButtonTitle = 2131296503;
			
			// aapt resource value: 0x7f0e00ff
			public const int RegisterEmailAddressAlreadyInUseViewModelLoginButtonTitle = 2131296511;
			
			// aapt resource value: 0x7f0e00fe
			public const int RegisterEmailAddressAlreadyInUseViewmModelBody = 2131296510;
			
			// aapt resource value: 0x7f0e00fd
			public const int RegisterEmailAdressAlreadyInUseViewModelHeaderText = 2131296509;
			
			// aapt resource value: 0x7f0e00fa
			public const int RegisterEmailVerificationExpiredViewBody = 2131296506;
			
			// aapt resource value: 0x7f0e00fb
			public const int RegisterEmailVerificationExpiredViewBodyIOS = 2131296507;
			
			// aapt resource value: 0x7f0e00f8
			public const int RegisterEmailVerificationExpiredViewHeader = 2131296504;
			
			// aapt resource value: 0x7f0e00f9
			public const int RegisterEmailVerificationExpiredViewHeaderIOS = 2131296505;
			
			// aapt resource value: 0x7f0e00fc
			public const int RegisterEmailVerificationExpiredViewMailBoxButtonTitle = 2131296508;
			
			// aapt resource value: 0x7f0e0101
			public const int RegisterInvalidAgeViewModelBody = 2131296513;
			
			// aapt resource value: 0x7f0e0102
			public const int RegisterInvalidAgeViewModelBodyIOS = 2131296514;
			
			// aapt resource value: 0x7f0e0105
			public const int RegisterInvalidAgeViewModelCloseAppButtonText = 2131296517;
			
			// aapt resource value: 0x7f0e0104
			public const int RegisterInvalidAgeViewModelDismissButtonText = 2131296516;
			
			// aapt resource value: 0x7f0e0103
			public const int RegisterInvalidAgeViewModelFooter = 2131296515;
			
			// aapt resource value: 0x7f0e00b9
			public const int RegisterStep1ViewModelEmailAddress = 2131296441;
			
			// aapt resource value: 0x7f0e00bc
			public const int RegisterStep1ViewModelEmailVerficationAlertMessage = 2131296444;
			
			// aapt resource value: 0x7f0e00bb
			public const int RegisterStep1ViewModelEmailVerficationAlertTitle = 2131296443;
			
			// aapt resource value: 0x7f0e00ba
			public const int RegisterStep1ViewModelEmailVerficationHint = 2131296442;
			
			// aapt resource value: 0x7f0e00be
			public const int RegisterStep1ViewModelHeader = 2131296446;
			
			// aapt resource value: 0x7f0e00c0
			public const int RegisterStep1ViewModelNoInternetConnectionAvailableMessage = 2131296448;
			
			// aapt resource value: 0x7f0e00bf
			public const int RegisterStep1ViewModelNoInternetConnectionAvailableTitle = 2131296447;
			
			// aapt resource value: 0x7f0e00bd
			public const int RegisterStep1ViewModelSenderButtonTitle = 2131296445;
			
			// aapt resource value: 0x7f0e00c7
			public const int RegisterStep2ViewModelFirstOrLastNameMissingError = 2131296455;
			
			// aapt resource value: 0x7f0e00c1
			public const int RegisterStep2ViewModelNextButtonTitle = 2131296449;
			
			// aapt resource value: 0x7f0e00ce
			public const int RegisterStep3ViewModelCheckboxLabel = 2131296462;
			
			// aapt resource value: 0x7f0e00cd
			public const int RegisterStep3ViewModelDateTextfieldPlaceholder = 2131296461;
			
			// aapt resource value: 0x7f0e00c9
			public const int RegisterStep3ViewModelDayTextfieldPlaceholder = 2131296457;
			
			// aapt resource value: 0x7f0e00ca
			public const int RegisterStep3ViewModelDayTextfieldPlaceholderDroid = 2131296458;
			
			// aapt resource value: 0x7f0e00cb
			public const int RegisterStep3ViewModelMonthTextfieldPlaceholder = 2131296459;
			
			// aapt resource value: 0x7f0e00cf
			public const int RegisterStep3ViewModelProceedButtonTitle = 2131296463;
			
			// aapt resource value: 0x7f0e00cc
			public const int RegisterStep3ViewModelYearTextfieldPlaceholder = 2131296460;
			
			// aapt resource value: 0x7f0e00d0
			public const int RegisterStep4ViewModelHeader = 2131296464;
			
			// aapt resource value: 0x7f0e00d3
			public const int RegisterStep4ViewModelPasswordCorrectHintDroid = 2131296467;
			
			// aapt resource value: 0x7f0e00d5
			public const int RegisterStep4ViewModelPasswordNotificationMessage = 2131296469;
			
			// aapt resource value: 0x7f0e00d4
			public const int RegisterStep4ViewModelPasswordNotificationTitle = 2131296468;
			
			// aapt resource value: 0x7f0e00d1
			public const int RegisterStep4ViewModelPasswordTextfieldPlaceholder = 2131296465;
			
			// aapt resource value: 0x7f0e00d6
			public const int RegisterStep4ViewModelPasswordsNotMatch = 2131296470;
			
			// aapt resource value: 0x7f0e00d2
			public const int RegisterStep4ViewModelRetypePasswordTextfieldPlaceholder = 2131296466;
			
			// aapt resource value: 0x7f0e00e8
			public const int RegisterStep5ViewModelAllInformationCanBeChangedInProfile = 2131296488;
			
			// aapt resource value: 0x7f0e00e5
			public const int RegisterStep5ViewModelFooter = 2131296485;
			
			// aapt resource value: 0x7f0e00da
			public const int RegisterStep5ViewModelIWantToReceiveCouponsSurpises = 2131296474;
			
			// aapt resource value: 0x7f0e00e6
			public const int RegisterStep5ViewModelIWantToReceiveSurpises = 2131296486;
			
			// aapt resource value: 0x7f0e00ee
			public const int RegisterStep5ViewModelOfflineAlertMessage = 2131296494;
			
			// aapt resource value: 0x7f0e00ed
			public const int RegisterStep5ViewModelOfflineAlertTitle = 2131296493;
			
			// aapt resource value: 0x7f0e00e2
			public const int RegisterStep5ViewModelPrivacy = 2131296482;
			
			// aapt resource value: 0x7f0e00e3
			public const int RegisterStep5ViewModelPrivacyAndroid = 2131296483;
			
			// aapt resource value: 0x7f0e00e0
			public const int RegisterStep5ViewModelPrivacyIOS = 2131296480;
			
			// aapt resource value: 0x7f0e00e4
			public const int RegisterStep5ViewModelPrivacyTwoAndroid = 2131296484;
			
			// aapt resource value: 0x7f0e00e1
			public const int RegisterStep5ViewModelPrivacyTwoIOS = 2131296481;
			
			// aapt resource value: 0x7f0e00e9
			public const int RegisterStep5ViewModelProceedButtonTitle = 2131296489;
			
			// aapt resource value: 0x7f0e00e7
			public const int RegisterStep5ViewModelReceiveNewsletters = 2131296487;
			
			// aapt resource value: 0x7f0e00ea
			public const int RegisterStep5ViewModelShowMailButtonTitle = 2131296490;
			
			// aapt resource value: 0x7f0e00de
			public const int RegisterStep5ViewModelTermsOfService1IOS = 2131296478;
			
			// aapt resource value: 0x7f0e00df
			public const int RegisterStep5ViewModelTermsOfService2IOS = 2131296479;
			
			// aapt resource value: 0x7f0e00db
			public const int RegisterStep5ViewModelTermsOfUseText = 2131296475;
			
			// aapt resource value: 0x7f0e00dc
			public const int RegisterStep5ViewModelTermsOfUseTextAndroid = 2131296476;
			
			// aapt resource value: 0x7f0e00dd
			public const int RegisterStep5ViewModelTermsOfUseTwoTextAndroid = 2131296477;
			
			// aapt resource value: 0x7f0e00ec
			public const int RegisterStep5ViewModelToSNotAcceptedMessageDialogBody = 2131296492;
			
			// aapt resource value: 0x7f0e00eb
			public const int RegisterStep5ViewModelToSNotAcceptedMessageDialogTitle = 2131296491;
			
			// aapt resource value: 0x7f0e00b8
			public const int RegisterStepNoInternetConnectionAvailableMessage = 2131296440;
			
			// aapt resource value: 0x7f0e00b7
			public const int RegisterStepNoInternetConnectionAvailableTitle = 2131296439;
			
			// aapt resource value: 0x7f0e00f2
			public const int RegistrationConfirmationViewModelConfirmBottomDescription = 2131296498;
			
			// aapt resource value: 0x7f0e00f1
			public const int RegistrationConfirmationViewModelConfirmClickableDescription = 2131296497;
			
			// aapt resource value: 0x7f0e00f3
			public const int RegistrationConfirmationViewModelConfirmClickableFooterDescription = 2131296499;
			
			// aapt resource value: 0x7f0e00f4
			public const int RegistrationConfirmationViewModelConfirmFooter = 2131296500;
			
			// aapt resource value: 0x7f0e00f6
			public const int RegistrationConfirmationViewModelConfirmFooterIOS = 2131296502;
			
			// aapt resource value: 0x7f0e00f0
			public const int RegistrationConfirmationViewModelConfirmLongDescription = 2131296496;
			
			// aapt resource value: 0x7f0e00f5
			public const int RegistrationConfirmationViewModelConfirmLongDescriptionIOS = 2131296501;
			
			// aapt resource value: 0x7f0e00ef
			public const int RegistrationConfirmationViewModelConfirmYourEmailAddress = 2131296495;
			
			// aapt resource value: 0x7f0e00c3
			public const int RegistrationStep2ViewModelFirstNameLabel = 2131296451;
			
			// aapt resource value: 0x7f0e00c6
			public const int RegistrationStep2ViewModelGenderFemale = 2131296454;
			
			// aapt resource value: 0x7f0e00c5
			public const int RegistrationStep2ViewModelGenderMale = 2131296453;
			
			// aapt resource value: 0x7f0e00c2
			public const int RegistrationStep2ViewModelHeaderText = 2131296450;
			
			// aapt resource value: 0x7f0e00c4
			public const int RegistrationStep2ViewModelLastNameLabel = 2131296452;
			
			// aapt resource value: 0x7f0e00c8
			public const int RegistrationStep3ViewModelHeaderText = 2131296456;
			
			// aapt resource value: 0x7f0e00d9
			public const int RegistrationStep5ReadAndAcceptTermsOfUse = 2131296473;
			
			// aapt resource value: 0x7f0e00d7
			public const int RegistrationStep5ViewModelHeaderText = 2131296471;
			
			// aapt resource value: 0x7f0e00d8
			public const int RegistrationStep5ViewModelHeaderTextIOS = 2131296472;
			
			// aapt resource value: 0x7f0e0100
			public const int ReigstrationInvalidAgeViewModelHeader = 2131296512;
			
			// aapt resource value: 0x7f0e022e
			public const int ReplaceCardConfirmationViewCancelButtonText = 2131296814;
			
			// aapt resource value: 0x7f0e022c
			public const int ReplaceCardConfirmationViewCancelButtonTextDroid = 2131296812;
			
			// aapt resource value: 0x7f0e022d
			public const int ReplaceCardConfirmationViewConfirmButtonText = 2131296813;
			
			// aapt resource value: 0x7f0e022b
			public const int ReplaceCardConfirmationViewConfirmButtonTextDroid = 2131296811;
			
			// aapt resource value: 0x7f0e0228
			public const int ReplaceCardConfirmationViewHeaderLabelText = 2131296808;
			
			// aapt resource value: 0x7f0e0229
			public const int ReplaceCardConfirmationViewHeaderLabelTextDroid = 2131296809;
			
			// aapt resource value: 0x7f0e022a
			public const int ReplaceCardConfirmationViewMessageTextDroid = 2131296810;
			
			// aapt resource value: 0x7f0e0281
			public const int RewardsQuickActionTitle = 2131296897;
			
			// aapt resource value: 0x7f0e0284
			public const int RewardsQuickActionType = 2131296900;
			
			// aapt resource value: 0x7f0e0257
			public const int RewardsViewEmptyStateTitle = 2131296855;
			
			// aapt resource value: 0x7f0e0258
			public const int RewardsViewRedeemButtonTitle = 2131296856;
			
			// aapt resource value: 0x7f0e025b
			public const int RewardsViewRedeemButtonTitleIOS = 2131296859;
			
			// aapt resource value: 0x7f0e023a
			public const int ScanCardViewErrorLabel = 2131296826;
			
			// aapt resource value: 0x7f0e023b
			public const int ScanCardViewPermissionErrorText = 2131296827;
			
			// aapt resource value: 0x7f0e0238
			public const int ScanCardViewTitle1LabelText = 2131296824;
			
			// aapt resource value: 0x7f0e0239
			public const int ScanCardViewTitle2LabelText = 2131296825;
			
			// aapt resource value: 0x7f0e0070
			public const int ServiceNotAvailableExceptionDebugMessage = 2131296368;
			
			// aapt resource value: 0x7f0e006f
			public const int ServiceNotAvailableExceptionMessage = 2131296367;
			
			// aapt resource value: 0x7f0e0076
			public const int SessionExpiredExceptionDebugMessage = 2131296374;
			
			// aapt resource value: 0x7f0e0075
			public const int SessionExpiredExceptionMessage = 2131296373;
			
			// aapt resource value: 0x7f0e0248
			public const int SettingsViewCouponsLabelText = 2131296840;
			
			// aapt resource value: 0x7f0e0247
			public const int SettingsViewHeaderLabelText = 2131296839;
			
			// aapt resource value: 0x7f0e024a
			public const int SettingsViewNewsletterLabelText = 2131296842;
			
			// aapt resource value: 0x7f0e0249
			public const int SettingsViewPushNotificationsLabelText = 2131296841;
			
			// aapt resource value: 0x7f0e0253
			public const int ShareEmailChooserTitle = 2131296851;
			
			// aapt resource value: 0x7f0e0202
			public const int SuccessViewModelDetailsAddPlasticCard = 2131296770;
			
			// aapt resource value: 0x7f0e01fe
			public const int SuccessViewModelDetailsEmailEdit = 2131296766;
			
			// aapt resource value: 0x7f0e01fc
			public const int SuccessViewModelDetailsNameEdit = 2131296764;
			
			// aapt resource value: 0x7f0e0200
			public const int SuccessViewModelDetailsPasswordEdit = 2131296768;
			
			// aapt resource value: 0x7f0e0204
			public const int SuccessViewModelDetailsReplacePlasticCard = 2131296772;
			
			// aapt resource value: 0x7f0e0201
			public const int SuccessViewModelTitleAddPlasticCard = 2131296769;
			
			// aapt resource value: 0x7f0e01fd
			public const int SuccessViewModelTitleEmailEdit = 2131296765;
			
			// aapt resource value: 0x7f0e01fb
			public const int SuccessViewModelTitleNameEdit = 2131296763;
			
			// aapt resource value: 0x7f0e01ff
			public const int SuccessViewModelTitlePasswordEdit = 2131296767;
			
			// aapt resource value: 0x7f0e0203
			public const int SuccessViewModelTitleReplacePlasticCard = 2131296771;
			
			// aapt resource value: 0x7f0e0264
			public const int SummerGameViewDescription = 2131296868;
			
			// aapt resource value: 0x7f0e0288
			public const int SuperSummerDetailTitle = 2131296904;
			
			// aapt resource value: 0x7f0e0289
			public const int SuperSummerDetailTitleWeek1Title1 = 2131296905;
			
			// aapt resource value: 0x7f0e028a
			public const int SuperSummerDetailTitleWeek1Title2 = 2131296906;
			
			// aapt resource value: 0x7f0e028b
			public const int SuperSummerDetailTitleWeek1Title3 = 2131296907;
			
			// aapt resource value: 0x7f0e028c
			public const int SuperSummerDetailTitleWeek1Title4 = 2131296908;
			
			// aapt resource value: 0x7f0e028d
			public const int SuperSummerDetailTitleWeek1Title5 = 2131296909;
			
			// aapt resource value: 0x7f0e028e
			public const int SuperSummerDetailTitleWeek1Title6 = 2131296910;
			
			// aapt resource value: 0x7f0e028f
			public const int SuperSummerDetailTitleWeek1Title7 = 2131296911;
			
			// aapt resource value: 0x7f0e0290
			public const int SuperSummerDetailTitleWeek1Title8 = 2131296912;
			
			// aapt resource value: 0x7f0e0291
			public const int SuperSummerDetailTitleWeek2Title1 = 2131296913;
			
			// aapt resource value: 0x7f0e029a
			public const int SuperSummerDetailTitleWeek2Title10 = 2131296922;
			
			// aapt resource value: 0x7f0e0292
			public const int SuperSummerDetailTitleWeek2Title2 = 2131296914;
			
			// aapt resource value: 0x7f0e0293
			public const int SuperSummerDetailTitleWeek2Title3 = 2131296915;
			
			// aapt resource value: 0x7f0e0294
			public const int SuperSummerDetailTitleWeek2Title4 = 2131296916;
			
			// aapt resource value: 0x7f0e0295
			public const int SuperSummerDetailTitleWeek2Title5 = 2131296917;
			
			// aapt resource value: 0x7f0e0296
			public const int SuperSummerDetailTitleWeek2Title6 = 2131296918;
			
			// aapt resource value: 0x7f0e0297
			public const int SuperSummerDetailTitleWeek2Title7 = 2131296919;
			
			// aapt resource value: 0x7f0e0298
			public const int SuperSummerDetailTitleWeek2Title8 = 2131296920;
			
			// aapt resource value: 0x7f0e0299
			public const int SuperSummerDetailTitleWeek2Title9 = 2131296921;
			
			// aapt resource value: 0x7f0e029b
			public const int SuperSummerDetailTitleWeek3Title1 = 2131296923;
			
			// aapt resource value: 0x7f0e029c
			public const int SuperSummerDetailTitleWeek3Title2 = 2131296924;
			
			// aapt resource value: 0x7f0e029d
			public const int SuperSummerDetailTitleWeek3Title3 = 2131296925;
			
			// aapt resource value: 0x7f0e029e
			public const int SuperSummerDetailTitleWeek3Title4 = 2131296926;
			
			// aapt resource value: 0x7f0e029f
			public const int SuperSummerDetailTitleWeek3Title5 = 2131296927;
			
			// aapt resource value: 0x7f0e02a0
			public const int SuperSummerDetailTitleWeek3Title6 = 2131296928;
			
			// aapt resource value: 0x7f0e02a1
			public const int SuperSummerDetailTitleWeek3Title7 = 2131296929;
			
			// aapt resource value: 0x7f0e02a2
			public const int SuperSummerDetailTitleWeek3Title8 = 2131296930;
			
			// aapt resource value: 0x7f0e02a3
			public const int SuperSummerDetailTitleWeek3Title9 = 2131296931;
			
			// aapt resource value: 0x7f0e02a4
			public const int SuperSummerDetailTitleWeek4Title1 = 2131296932;
			
			// aapt resource value: 0x7f0e02a5
			public const int SuperSummerDetailTitleWeek4Title2 = 2131296933;
			
			// aapt resource value: 0x7f0e02a6
			public const int SuperSummerDetailTitleWeek4Title3 = 2131296934;
			
			// aapt resource value: 0x7f0e02a7
			public const int SuperSummerDetailTitleWeek4Title4 = 2131296935;
			
			// aapt resource value: 0x7f0e02a8
			public const int SuperSummerDetailTitleWeek4Title5 = 2131296936;
			
			// aapt resource value: 0x7f0e02a9
			public const int SuperSummerDetailTitleWeek4Title6 = 2131296937;
			
			// aapt resource value: 0x7f0e02aa
			public const int SuperSummerDetailTitleWeek4Title7 = 2131296938;
			
			// aapt resource value: 0x7f0e02ab
			public const int SuperSummerDetailTitleWeek4Title8 = 2131296939;
			
			// aapt resource value: 0x7f0e02ac
			public const int SuperSummerDetailTitleWeek4Title9 = 2131296940;
			
			// aapt resource value: 0x7f0e02ad
			public const int SuperSummerFooterTitle = 2131296941;
			
			// aapt resource value: 0x7f0e0265
			public const int SuperSummerViewDescription = 2131296869;
			
			// aapt resource value: 0x7f0e0266
			public const int SuperSummerViewFooterText = 2131296870;
			
			// aapt resource value: 0x7f0e0213
			public const int TermsOfAgreementViewTitleLabelText = 2131296787;
			
			// aapt resource value: 0x7f0e006a
			public const int TermsOfUseNotAcceptedExceptionDebugMessage = 2131296362;
			
			// aapt resource value: 0x7f0e0069
			public const int TermsOfUseNotAcceptedExceptionMessage = 2131296361;
			
			// aapt resource value: 0x7f0e0113
			public const int TermsOfUseViewModelReadAndAccepted = 2131296531;
			
			// aapt resource value: 0x7f0e025c
			public const int ToolbarYourPointsHint = 2131296860;
			
			// aapt resource value: 0x7f0e0287
			public const int TopRewardAlertMessage = 2131296903;
			
			// aapt resource value: 0x7f0e0286
			public const int TopRewardAlertTitle = 2131296902;
			
			// aapt resource value: 0x7f0e0094
			public const int TopRewardExceptionMessage = 2131296404;
			
			// aapt resource value: 0x7f0e0093
			public const int TopRewardExceptionTitle = 2131296403;
			
			// aapt resource value: 0x7f0e0092
			public const int TopRewardOutOfStockExceptionMessage = 2131296402;
			
			// aapt resource value: 0x7f0e0091
			public const int TopRewardOutOfStockExceptionTitle = 2131296401;
			
			// aapt resource value: 0x7f0e0271
			public const int TopRewardsInfoViewModelImageSubTitle = 2131296881;
			
			// aapt resource value: 0x7f0e0278
			public const int TopRewardsInfoViewModelInstructionFive = 2131296888;
			
			// aapt resource value: 0x7f0e027e
			public const int TopRewardsInfoViewModelInstructionFiveIOS = 2131296894;
			
			// aapt resource value: 0x7f0e0277
			public const int TopRewardsInfoViewModelInstructionFour = 2131296887;
			
			// aapt resource value: 0x7f0e027d
			public const int TopRewardsInfoViewModelInstructionFourIOS = 2131296893;
			
			// aapt resource value: 0x7f0e0279
			public const int TopRewardsInfoViewModelInstructionLegal = 2131296889;
			
			// aapt resource value: 0x7f0e027f
			public const int TopRewardsInfoViewModelInstructionLegalIOS = 2131296895;
			
			// aapt resource value: 0x7f0e0274
			public const int TopRewardsInfoViewModelInstructionOne = 2131296884;
			
			// aapt resource value: 0x7f0e027a
			public const int TopRewardsInfoViewModelInstructionOneIOS = 2131296890;
			
			// aapt resource value: 0x7f0e0276
			public const int TopRewardsInfoViewModelInstructionThree = 2131296886;
			
			// aapt resource value: 0x7f0e027c
			public const int TopRewardsInfoViewModelInstructionThreeIOS = 2131296892;
			
			// aapt resource value: 0x7f0e0275
			public const int TopRewardsInfoViewModelInstructionTwo = 2131296885;
			
			// aapt resource value: 0x7f0e027b
			public const int TopRewardsInfoViewModelInstructionTwoIOS = 2131296891;
			
			// aapt resource value: 0x7f0e0272
			public const int TopRewardsInfoViewModelTitle = 2131296882;
			
			// aapt resource value: 0x7f0e0273
			public const int TopRewardsInfoViewModelTitleIOS = 2131296883;
			
			// aapt resource value: 0x7f0e0270
			public const int TopRewardsInfoViewModelViewTitle = 2131296880;
			
			// aapt resource value: 0x7f0e0259
			public const int TopRewardsViewRedeemButtonTitle = 2131296857;
			
			// aapt resource value: 0x7f0e025a
			public const int TopRewardsViewRedeemButtonTitleAndroid = 2131296858;
			
			// aapt resource value: 0x7f0e0072
			public const int UnexpectedBackendExceptionDebugMessage = 2131296370;
			
			// aapt resource value: 0x7f0e0071
			public const int UnexpectedBackendExceptionMessage = 2131296369;
			
			// aapt resource value: 0x7f0e0064
			public const int UserNotActivatedExceptionDebugMessage = 2131296356;
			
			// aapt resource value: 0x7f0e0063
			public const int UserNotActivatedExceptionMessage = 2131296355;
			
			// aapt resource value: 0x7f0e0089
			public const int WrongPasswordExceptionMessage = 2131296393;
			
			// aapt resource value: 0x7f0e0088
			public const int WrongPasswordExceptionTitle = 2131296392;
			
			// aapt resource value: 0x7f0e008e
			public const int YearlyLimitReachedExceptionMessage = 2131296398;
			
			// aapt resource value: 0x7f0e008d
			public const int YearlyLimitReachedExceptionTitle = 2131296397;
			
			// aapt resource value: 0x7f0e0019
			public const int abc_action_bar_home_description = 2131296281;
			
			// aapt resource value: 0x7f0e001a
			public const int abc_action_bar_home_description_format = 2131296282;
			
			// aapt resource value: 0x7f0e001b
			public const int abc_action_bar_home_subtitle_description_format = 2131296283;
			
			// aapt resource value: 0x7f0e001c
			public const int abc_action_bar_up_description = 2131296284;
			
			// aapt resource value: 0x7f0e001d
			public const int abc_action_menu_overflow_description = 2131296285;
			
			// aapt resource value: 0x7f0e001e
			public const int abc_action_mode_done = 2131296286;
			
			// aapt resource value: 0x7f0e001f
			public const int abc_activity_chooser_view_see_all = 2131296287;
			
			// aapt resource value: 0x7f0e0020
			public const int abc_activitychooserview_choose_application = 2131296288;
			
			// aapt resource value: 0x7f0e0021
			public const int abc_capital_off = 2131296289;
			
			// aapt resource value: 0x7f0e0022
			public const int abc_capital_on = 2131296290;
			
			// aapt resource value: 0x7f0e002e
			public const int abc_font_family_body_1_material = 2131296302;
			
			// aapt resource value: 0x7f0e002f
			public const int abc_font_family_body_2_material = 2131296303;
			
			// aapt resource value: 0x7f0e0030
			public const int abc_font_family_button_material = 2131296304;
			
			// aapt resource value: 0x7f0e0031
			public const int abc_font_family_caption_material = 2131296305;
			
			// aapt resource value: 0x7f0e0032
			public const int abc_font_family_display_1_material = 2131296306;
			
			// aapt resource value: 0x7f0e0033
			public const int abc_font_family_display_2_material = 2131296307;
			
			// aapt resource value: 0x7f0e0034
			public const int abc_font_family_display_3_material = 2131296308;
			
			// aapt resource value: 0x7f0e0035
			public const int abc_font_family_display_4_material = 2131296309;
			
			// aapt resource value: 0x7f0e0036
			public const int abc_font_family_headline_material = 2131296310;
			
			// aapt resource value: 0x7f0e0037
			public const int abc_font_family_menu_material = 2131296311;
			
			// aapt resource value: 0x7f0e0038
			public const int abc_font_family_subhead_material = 2131296312;
			
			// aapt resource value: 0x7f0e0039
			public const int abc_font_family_title_material = 2131296313;
			
			// aapt resource value: 0x7f0e0023
			public const int abc_search_hint = 2131296291;
			
			// aapt resource value: 0x7f0e0024
			public const int abc_searchview_description_clear = 2131296292;
			
			// aapt resource value: 0x7f0e0025
			public const int abc_searchview_description_query = 2131296293;
			
			// aapt resource value: 0x7f0e0026
			public const int abc_searchview_description_search = 2131296294;
			
			// aapt resource value: 0x7f0e0027
			public const int abc_searchview_description_submit = 2131296295;
			
			// aapt resource value: 0x7f0e0028
			public const int abc_searchview_description_voice = 2131296296;
			
			// aapt resource value: 0x7f0e0029
			public const int abc_shareactionprovider_share_with = 2131296297;
			
			// aapt resource value: 0x7f0e002a
			public const int abc_shareactionprovider_share_with_application = 2131296298;
			
			// aapt resource value: 0x7f0e002b
			public const int abc_toolbar_collapse_description = 2131296299;
			
			// aapt resource value: 0x7f0e003a
			public const int appbar_scrolling_view_behavior = 2131296314;
			
			// aapt resource value: 0x7f0e003b
			public const int bottom_sheet_behavior = 2131296315;
			
			// aapt resource value: 0x7f0e003c
			public const int character_counter_pattern = 2131296316;
			
			// aapt resource value: 0x7f0e0002
			public const int common_google_play_services_enable_button = 2131296258;
			
			// aapt resource value: 0x7f0e0003
			public const int common_google_play_services_enable_text = 2131296259;
			
			// aapt resource value: 0x7f0e0004
			public const int common_google_play_services_enable_title = 2131296260;
			
			// aapt resource value: 0x7f0e0005
			public const int common_google_play_services_install_button = 2131296261;
			
			// aapt resource value: 0x7f0e0006
			public const int common_google_play_services_install_text = 2131296262;
			
			// aapt resource value: 0x7f0e0007
			public const int common_google_play_services_install_title = 2131296263;
			
			// aapt resource value: 0x7f0e0008
			public const int common_google_play_services_notification_ticker = 2131296264;
			
			// aapt resource value: 0x7f0e0001
			public const int common_google_play_services_unknown_issue = 2131296257;
			
			// aapt resource value: 0x7f0e0009
			public const int common_google_play_services_unsupported_text = 2131296265;
			
			// aapt resource value: 0x7f0e000a
			public const int common_google_play_services_update_button = 2131296266;
			
			// aapt resource value: 0x7f0e000b
			public const int common_google_play_services_update_text = 2131296267;
			
			// aapt resource value: 0x7f0e000c
			public const int common_google_play_services_update_title = 2131296268;
			
			// aapt resource value: 0x7f0e000d
			public const int common_google_play_services_updating_text = 2131296269;
			
			// aapt resource value: 0x7f0e000e
			public const int common_google_play_services_wear_update_text = 2131296270;
			
			// aapt resource value: 0x7f0e000f
			public const int common_open_on_phone = 2131296271;
			
			// aapt resource value: 0x7f0e0010
			public const int common_signin_button_text = 2131296272;
			
			// aapt resource value: 0x7f0e0011
			public const int common_signin_button_text_long = 2131296273;
			
			// aapt resource value: 0x7f0e0018
			public const int fcm_fallback_notification_channel_label = 2131296280;
			
			// aapt resource value: 0x7f0e0000
			public const int gcm_fallback_notification_channel_label = 2131296256;
			
			// aapt resource value: 0x7f0e0048
			public const int google_app_id = 2131296328;
			
			// aapt resource value: 0x7f0e0042
			public const int library_name = 2131296322;
			
			// aapt resource value: 0x7f0e003d
			public const int password_toggle_content_description = 2131296317;
			
			// aapt resource value: 0x7f0e003e
			public const int path_password_eye = 2131296318;
			
			// aapt resource value: 0x7f0e003f
			public const int path_password_eye_mask_strike_through = 2131296319;
			
			// aapt resource value: 0x7f0e0040
			public const int path_password_eye_mask_visible = 2131296320;
			
			// aapt resource value: 0x7f0e0041
			public const int path_password_strike_through = 2131296321;
			
			// aapt resource value: 0x7f0e0012
			public const int s1 = 2131296274;
			
			// aapt resource value: 0x7f0e0013
			public const int s2 = 2131296275;
			
			// aapt resource value: 0x7f0e0014
			public const int s3 = 2131296276;
			
			// aapt resource value: 0x7f0e0015
			public const int s4 = 2131296277;
			
			// aapt resource value: 0x7f0e0016
			public const int s5 = 2131296278;
			
			// aapt resource value: 0x7f0e0017
			public const int s6 = 2131296279;
			
			// aapt resource value: 0x7f0e002c
			public const int search_menu_title = 2131296300;
			
			// aapt resource value: 0x7f0e002d
			public const int status_bar_notification_info_overflow = 2131296301;
		}
		
		public partial class Styleable {
			
			public static int[] CustomFontTextView = new int[] {
					2130771968,
					2130771969};
		}
	}
}
#pragma warning restore 1591
