/*
 * Notified of completed synchronizations and of exceptions, both through void calls.
 */
using System;
using System.Net.Http;

namespace ObriVex.Core
{
	public interface IServiceAvailabilityProcessService
	{
		void SynchronizationCompleted ();

		void ProcessException (Exception e);
	}
}
