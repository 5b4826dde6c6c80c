/*
 * Holds incoming deep links until both the UI and logic states report ReadyForDeepLinks, then runs
 * them. Deep links arrive as DeepLinkOpenedMessage through the messenger subscription made in the
 * constructor. Each link with a non-null Uri becomes a deferred action in a pending list. Each new
 * message and each set of either state property re-checks readiness; when both are ready, every
 * pending action runs in arrival order and the list is cleared.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.ExtensionMethods;

namespace ObriVex.Core
{
  public class DeepLinkOpenedMessage : MvxMessage
  {
    public DeepLinkOpenedMessage(object sender, NMDeepLink deepLink)
      : base(sender)
    {
      DeepLink = deepLink;
    }

    public NMDeepLink DeepLink { get; private set; }
  }

  public class NMDeepLinkResolverService : INMDeepLinkResolverService
  {
    #region Private fields
    private UIState _uiState;
    private LogicState _logicState;
    /// <summary>
    /// Kept in a field because MvvmCross messenger subscriptions end once their token is collected.
    /// </summary>
    private MvxSubscriptionToken _onDeepLinkOpenedMessageToken;
    #endregion

    #region Instance properties
    /// <summary>
    /// A collection of actions for deeplinks that have been opened but not yet processed, because the ui or logic state was not ready for deeplinks
    /// </summary>
    private readonly IList<Action> _pendingDeepLinkActions = new List<Action>();

    public bool HasPendingDeepLinks => _pendingDeepLinkActions.Count > 0;

    public LogicState LogicState
    {
      get
      {
        return _logicState;
      }
      set
      {
        _logicState = value;
        // Either state may be the last condition to become ready, so queued links are flushed from
        // both setters as well as on arrival.
        ProcessDeepLinkIfNecessary();
      }
    }

    public UIState UIState
    {
      get
      {
        return _uiState;
      }
      set
      {
        _uiState = value;
        ProcessDeepLinkIfNecessary();
      }
    }
    #endregion

    #region Constructor
    public NMDeepLinkResolverService(IMvxMessenger messenger)
    {
      // Register for messages.
      _onDeepLinkOpenedMessageToken = messenger.Subscribe<DeepLinkOpenedMessage>(OnDeepLinkOpenedMessage);
    }
    #endregion

    #region Message handlers
    private void OnDeepLinkOpenedMessage(DeepLinkOpenedMessage message)
    {
      AddPendingActionsForDeepLink(message.DeepLink);
      ProcessDeepLinkIfNecessary();
    }
    #endregion

    #region Instance methods
    private void ProcessDeepLinkIfNecessary()
    {
      if (UIState == UIState.ReadyForDeepLinks && LogicState == LogicState.ReadyForDeepLinks)
      {
        // Runs before clearing, so each queued link runs once; if both states are already ready, a
        // newly arrived link runs at once.
        ExecutePendingDeepLinkActions();
        ClearPendingDeepLinkActions();
      }
    }

    private void AddPendingActionsForDeepLink(NMDeepLink deepLink)
    {
      if (deepLink != null && deepLink.Uri != null)
      {
        var deeplinkUri = deepLink.Uri;
        var host = deeplinkUri.Host;
        // Host and paths are read now and captured by the closure, not re-read when the action
        // runs.
        var paths = deeplinkUri.GetPaths();

        Action deepLinkAction = () =>
        {
          INMDeepLinkExecutorService deeplinkExecutor;

          // The executor is resolved when the action runs, so one registered after the link
          // arrived is still found; without one the link is only logged and is then cleared with
          // the rest.
          if (Mvx.TryResolve(out deeplinkExecutor))
          {
            deeplinkExecutor.ExecuteDeepLink(deepLink, host, paths);
          }
          else
          {
            Mvx.Error("Error executing deep link {0}: no implementation of INMDeepLinkExecutorService registered in Mvx IoC object", deepLink);
          }
        };

        _pendingDeepLinkActions.Add(deepLinkAction);
      }
    }

    private void ExecutePendingDeepLinkActions()
    {
      foreach (var deepLinkAction in _pendingDeepLinkActions)
      {
        deepLinkAction();
      }
    }

    private void ClearPendingDeepLinkActions()
    {
      _pendingDeepLinkActions.Clear();
    }
    #endregion
  }
}
