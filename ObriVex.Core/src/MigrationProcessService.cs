/*
 * Runs a push settings migration after the next completed synchronization. A caller schedules it,
 * and the first SynchronizationCompletedMessage ends the subscription. If migration is still
 * needed, the push settings are synced and the current version is recorded as migrated.
 * IsMigrationNecessary checks that recorded version, so a failed sync leaves it unchanged and a
 * later schedule tries again.
 */
using System;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Version;

namespace ObriVex.Core
{
    public class MigrationProcessService : IMigrationProcessService
    {
        private const string LastVersionToMigrateAt = "1.10.1";
        private readonly IMvxMessenger _messenger;
        private readonly IPushSettingsSyncService _pushSettingsSyncService;
        private readonly IUserPreferencesService _userPreferencesService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly INMVersionService _versionService;
        private MvxSubscriptionToken _synchronizationCompletedToken;

        public MigrationProcessService(
            IMvxMessenger messenger,
            IUserPreferencesService userPreferencesService,
            IExceptionReportingService exceptionReportingService,
            INMVersionService versionService,
            IPushSettingsSyncService pushSettingsSyncService)
        {
            this._messenger = messenger;
            this._userPreferencesService = userPreferencesService;
            this._pushSettingsSyncService = pushSettingsSyncService;
            this._exceptionReportingService = exceptionReportingService;
            this._versionService = versionService;
        }

        public bool IsMigrationNecessary {
            get {
                // Both checks compare through VersionUtils against the fixed version. If the outer
                // test against the running version fails, the result is false. Otherwise a null or
                // empty recorded version means migration is needed, and a recorded one is compared
                // with the fixed version in turn.
                if (VersionUtils.IsVersionNewerComparedToCurrentVersion(LastVersionToMigrateAt, _versionService.CurrentVersionName)) {
                    return string.IsNullOrEmpty(this._userPreferencesService.MigratedPushSettingsVersion) || VersionUtils.IsVersionNewerComparedToCurrentVersion(this._userPreferencesService.MigratedPushSettingsVersion, LastVersionToMigrateAt);
                }
                return false;
            }
        }

        public void ScheduleMigrationAfterNextCompletedSynchronization()
        {
            this._synchronizationCompletedToken = this._messenger.Subscribe<SynchronizationCompletedMessage>(OnSynchronizationCompletedMessage);
        }

        private void OnSynchronizationCompletedMessage(SynchronizationCompletedMessage msg)
        {
            // Unsubscribes first, so later synchronizations do not repeat the check.
            this._messenger.Unsubscribe<SynchronizationCompletedMessage>(this._synchronizationCompletedToken);

            if (IsMigrationNecessary) {
                this.MigratePushSettings();
            }
        }

        private void MigratePushSettings()
        {
            try {
                this._pushSettingsSyncService.SyncPushSettings();
                // The version is recorded only after SyncPushSettings returns. If the sync throws,
                // this is skipped and the exception is reported, not rethrown.
                this._userPreferencesService.MigratedPushSettingsVersion = this._versionService.CurrentVersionName;
            } catch (Exception e) {
                this._exceptionReportingService.ReportException(e);
            }
        }
    }
}
