/*
 * Detects bridge URIs from a web view, executes them, and exposes an OnBridgeRequest event.
 */
using System;

namespace ObriVex.Core
{
	public interface IWebviewBridge
	{
		event Action<string> OnBridgeRequest;
		bool IsBridgeRequest(Uri uri);
		void ExecuteBridgeRequest(Uri uri);
	}
}
