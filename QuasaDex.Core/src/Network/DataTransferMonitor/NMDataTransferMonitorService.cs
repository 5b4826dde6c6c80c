/*
 * Thread-safe count of running network transfers, reported as a single busy flag.
 */
using System.Threading;

namespace QuasaDex.Network.Core.DataTransferMonitor
{
    public class NMDataTransferMonitorService : INMDataTransferMonitorService
    {
        private int _runningDataTransfers;

        public bool IsTransferringData
        {
            // Any count above zero reads as busy; zero or below reads as idle.
            get { return Volatile.Read(ref _runningDataTransfers) > 0; }
        }

        public void StartDataTransfer()
        {
            // Interlocked keeps concurrent starts and stops from losing counts.
            Interlocked.Increment(ref _runningDataTransfers);
        }

        public void StopDataTransfer()
        {
            Interlocked.Decrement(ref _runningDataTransfers);
        }
    }
}
