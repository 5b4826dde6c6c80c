/*
 * Routes MvvmCross show requests and presentation hints to registered fragment hosts, asking the
 * most recently registered host first. When no host takes a request, it falls back to the base
 * Android presenter. For a show, the first host that accepts the request either reuses a cached
 * fragment or gets a new one built by the fragment view loader that the constructor registers.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.App;
using QuasaDex.MvvmCross.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    public interface INMSupportFragmentHostsSupportingPresenter : IMvxAndroidViewPresenter
    {
        void RegisterHost(INMSupportFragmentHost host);
        void UnregisterHost(INMSupportFragmentHost host);
    }

    public class NMSupportFragmentHostsSupportingPresenter : MvxAndroidViewPresenter, INMSupportFragmentHostsSupportingPresenter
    {
        /// <summary>
        /// Kept in registration order; RegisterHost skips duplicates, so each host appears at most
        /// once.
        /// </summary>
        private readonly IList<INMSupportFragmentHost> _hosts = new List<INMSupportFragmentHost>();

        public NMSupportFragmentHostsSupportingPresenter()
        {
            Mvx.RegisterType<INMSupportFragmentViewLoader, NMSupportFragmentViewLoader>();
        }

        /// <summary>
        /// LINQ Reverse yields the newest host first: with hosts registered A then B, B is asked
        /// first.
        /// </summary>
        private IEnumerable<INMSupportFragmentHost> HostsFromMostRecentToLast => _hosts.Reverse();

        public void RegisterHost(INMSupportFragmentHost host)
        {
            if (!_hosts.Contains(host))
                _hosts.Add(host);
        }

        public void UnregisterHost(INMSupportFragmentHost host)
        {
            if (_hosts.Contains(host))
                _hosts.Remove(host);
        }

        public override void Show(MvxViewModelRequest request)
        {
            var handled = false;
            foreach (var host in HostsFromMostRecentToLast)
            {
                if (host.CanShowRequest(request))
                {
                    // A host with a cached fragment shows it itself; only otherwise is a new
                    // fragment built, and only after a host has accepted the request.
                    if (!host.ShowCachedFragmentIfAvailable(request))
                    {
                        var supportFragment = CreateFragmentForRequest(request);
                        host.ShowRequest(request, supportFragment);
                    }

                    handled = true;
                    break;
                }
            }

            // Requests no host accepts, including any made while no host is registered, go to the
            // base presenter.
            if (!handled)
                base.Show(request);
        }

        private Fragment CreateFragmentForRequest(MvxViewModelRequest request)
        {
            var fragmentLoader = Mvx.Resolve<INMSupportFragmentViewLoader>();
            return fragmentLoader.LoadFragment(request);
        }

        public override void ChangePresentation(MvxPresentationHint hint)
        {
            var handled = false;

            // A close hint goes to the host that can close its view model; any other hint goes to
            // the hosts from the most recent one down until one of them has applied it.
            if (hint is MvxClosePresentationHint close)
            {
                var viewModelToClose = close.ViewModelToClose;
                foreach (var host in HostsFromMostRecentToLast)
                {
                    if (host.CanCloseViewModel(viewModelToClose))
                    {
                        host.CloseViewModel(viewModelToClose);
                        handled = true;
                        break;
                    }
                }
            }
            else
            {
                // ToArray copies the host order before any host is asked to apply the hint.
                foreach (var host in HostsFromMostRecentToLast.ToArray())
                {
                    if (host.ChangePresentation(hint))
                    {
                        handled = true;
                        break;
                    }
                }
            }

            if (!handled)
                base.ChangePresentation(hint);
        }
    }
}
