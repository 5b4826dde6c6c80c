/*
 * Reports whether migration is needed and schedules it after the next completed sync.
 */
namespace ObriVex.Core
{
	public interface IMigrationProcessService
	{
		bool IsMigrationNecessary { get; }

		void ScheduleMigrationAfterNextCompletedSynchronization();
	}
}
