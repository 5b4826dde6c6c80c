namespace QuasaDex.Network.Core.DataTransferMonitor
{
    /// <summary>
    /// Counts running transfers; every StartDataTransfer is balanced by a StopDataTransfer.
    /// </summary>
    public interface INMDataTransferMonitorService
    {
        void StartDataTransfer();

        void StopDataTransfer();
    }
}
