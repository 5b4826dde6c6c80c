/*
 * Hosts the home screen: a toolbar, a ViewPager of tab pages and a floating action button.
 * CanShowRequest claims requests for the deals, account and news view models, and
 * ShowRequestImmediately adds each one as a page of HomeRootViewPagerAdapter and then reapplies
 * the tab icons. The FAB's visibility is set in OnCreate, on page selection, in OnResume and
 * through the IsCampainTime binding, each overwriting the last.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Java.Lang;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Android.Support.V4.View;
using Android.Graphics;
using Fragment = Android.Support.V4.App.Fragment;

namespace ObriVex.UI.Droid
{
    [Activity(Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustPan, AlwaysRetainTaskState = true)]
    public class HomeRootView : LUActivity<HomeRootViewModel>
    {
        private Toolbar _toolbar;
        private TabLayout _tabLayout;
        private ViewPager _viewPager;
        private HomeRootViewPagerAdapter _pagerAdapter;
        private FloatingActionButton _fab;

        #region Lifecycle


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.HomeRootView);
            _fab = FindViewById<FloatingActionButton>(Resource.Id.RootFAB);

            // The FAB starts hidden until the welcome screen has been shown, but OnResume, page
            // selection and the campaign binding set its visibility again afterwards.
            if (Mvx.Resolve<IUserPreferencesService>().HasShownWelcomeScreen == false)
            {
                _fab.Visibility = Android.Views.ViewStates.Gone;
            }
            SetSupportActionbar();


            _tabLayout = FindViewById<TabLayout>(Resource.Id.Tabs);
            _pagerAdapter = new HomeRootViewPagerAdapter(SupportFragmentManager);



            _viewPager = FindViewById<ViewPager>(Resource.Id.ViewPager);
            // Keeps up to three pages on each side of the current one alive, so the tab fragments
            // are not destroyed while swiping between them.
            _viewPager.OffscreenPageLimit = 3;
            _viewPager.Adapter = _pagerAdapter;

            // Tabs are built from the adapter's pages, which is why icons are applied separately
            // by SetUpTabLayoutIcons.
            _tabLayout.SetupWithViewPager(_viewPager);
            _fab.Click +=  (sender, e) =>
            {

                    // When CanExecute is false the tap does nothing.
                    if (ViewModel.CardCommand.CanExecute())
                        ViewModel.CardCommand.Execute();
                    else
                        return;
             
  
            };

            _viewPager.PageSelected += (sender, e) =>
            {
                // On the first page the FAB shows only while any of the three campaign checks is
                // true; otherwise it becomes Invisible, which keeps its layout space, unlike Gone.
                // On any other page it is always shown.
                if (e.Position == 0)
                {
                    var campaignService = Mvx.Resolve<ICampainService>();
                    if (campaignService.IsEasterTime() || campaignService.IsEasterPreviewTime() || campaignService.BigMacRocksTime())
                    {
                        _fab.Visibility = Android.Views.ViewStates.Visible;
                    }
                    else { _fab.Visibility = Android.Views.ViewStates.Invisible; }

                }
                else
                {
                    _fab.Visibility = Android.Views.ViewStates.Visible;
                    // These casts require the FAB's layout params to be CoordinatorLayout params
                    // whose behaviour is a ScrollAwareFABBehavior.
                    var p = (CoordinatorLayout.LayoutParams)_fab.LayoutParameters;
                    var behavior = (ScrollAwareFABBehavior)p.Behavior;
                    behavior.Show(_fab);
                }

            };
           
            // Receives IsCampainTime through the binding below; null counts as false, and any
            // other value that is not a bool throws at the cast.
            Action<object> SchirSpannenDoneClicked = obj =>
            {
                var campaignService = Mvx.Resolve<ICampainService>();
                var completedSchirSpannen = obj != null && (bool)obj;
                if (completedSchirSpannen)
                {
                    var endButton = FindViewById<Android.Widget.Button>(Resource.Id.EndSchirmSpannenButton);

                    // The status bar window flags and SetStatusBarColor need API 21, so older
                    // versions skip this. The true branch sets the flags but no colour, while the
                    // false branch also colours the bar lu_red.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        this.Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
                        this.Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                    }

                    _fab.Visibility = Android.Views.ViewStates.Gone;
                }
                else
                {
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        this.Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
                        this.Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                        this.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.lu_red));
                    }

                    _fab.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            // The action itself is the binding target, so it is invoked with the bound
            // IsCampainTime value.
            this.CreateBindingSet<HomeRootView, HomeRootViewModel>()
                .Bind(SchirSpannenDoneClicked)
                .For("Object")
                .To(vm => vm.IsCampainTime)
                .Apply();

        }

        #endregion

        #region GUI

        private void SetSupportActionbar()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.AppBarWidget);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);   
        }

        /// <summary>
        /// Sets the icon of tab i to IconResources[i], so IconResources needs an entry for every
        /// index from 0 to TabCount - 1. It runs after pages are added and on each resume.
        /// </summary>
        private void SetUpTabLayoutIcons()
        {
            for (var i = 0; i < _tabLayout.TabCount; i++)
            {
                var tab = _tabLayout.GetTabAt(i);
                tab.SetIcon(_pagerAdapter.IconResources[i]);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_viewPager.CurrentItem == 0)
            {
                var campaignService = Mvx.Resolve<ICampainService>();
                if (campaignService.IsEasterTime() || campaignService.IsEasterPreviewTime() || campaignService.BigMacRocksTime())
                {
                    _fab.Visibility = Android.Views.ViewStates.Visible;
                }
                else { _fab.Visibility = Android.Views.ViewStates.Invisible; }
            }
            else
            {
                _fab.Visibility = Android.Views.ViewStates.Visible;

                var param = (CoordinatorLayout.LayoutParams)_fab.LayoutParameters;
                var behavior = (ScrollAwareFABBehavior)param.Behavior;
                behavior.Show(_fab);
                SetUpTabLayoutIcons();

            }
            SetUpTabLayoutIcons();
        }
        #endregion

        #region Navigation


        /// <summary>
        /// Claims only requests for the deals, account and news view models; any other type returns
        /// false.
        /// </summary>
        public override bool CanShowRequest(MvxViewModelRequest request)
        {
            var type = request.ViewModelType;

            return type == typeof(DealsDashboardViewModel) 
                || type == typeof(AccountViewModel)
                || type == typeof(NewsViewModel);
        }

        public override void ShowRequest(MvxViewModelRequest request, Fragment fragment)
        {
            base.ShowRequest(request, fragment);
        }

        public override void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        {
            var type = request.ViewModelType;

            // Each claimed type becomes a new pager page; any other type adds nothing, though the
            // icons are still reapplied.
            if (type == typeof(DealsDashboardViewModel))
                _pagerAdapter.AddPageForRequest(request, fragment);
            else if (type == typeof(AccountViewModel))
                _pagerAdapter.AddPageForRequest(request, fragment);
            else if (type == typeof(NewsViewModel))
                _pagerAdapter.AddPageForRequest(request, fragment);

            SetUpTabLayoutIcons();
        }

        public override bool ChangePresentation(MvxPresentationHint hint)
        {
            // The initial tab is the first page.
            if (hint is NavigateToInitialTabBarItemHint)
            {
                // When the pager was on another page, this raises PageSelected, which applies the
                // first-page FAB rule.
                _viewPager.CurrentItem = 0;
                return true;
            }

            return base.ChangePresentation(hint);
        }

        #endregion

    }
}
