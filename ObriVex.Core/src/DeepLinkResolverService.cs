/*
 * Keeps separate UI and logic readiness states for deep links and exposes whether links are
 * pending.
 */
namespace ObriVex.Core
{
	public enum UIState
	{
		NotReady,
		ReadyForDeepLinks
	}

	public enum LogicState
	{
		NotReady,
		ReadyForDeepLinks
	}

	public interface INMDeepLinkResolverService
	{
		UIState UIState { get; set; }

		LogicState LogicState { get; set; }

		bool HasPendingDeepLinks { get; }
	}
}
