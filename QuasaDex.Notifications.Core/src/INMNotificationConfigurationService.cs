/*
 * Contract for keeping the list of action categories and finding a category or an action by its
 * identifier.
 */
using System.Collections.Generic;

namespace QuasaDex.Notifications.Core
{
    public interface INMNotificationConfigurationService
    {
        IList<NMNotificationActionCategoryConfig> ActionCategories { get; set; }

        NMNotificationActionCategoryConfig FindCategoryConfig(string identifier);
        NMNotificationActionConfig FindActionConfig(string identifier);
    }
}
