/*
 * In-memory list of action categories with linear lookups by identifier. Both lookups return null
 * when the list is unset or nothing matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuasaDex.Notifications.Core
{
    public class NMNotificationConfigurationService : INMNotificationConfigurationService
    {
        public NMNotificationConfigurationService()
        {
            
        }

        /// <summary>
        /// Set by the app; null is treated by both finders as no configuration.
        /// </summary>
        public IList<NMNotificationActionCategoryConfig> ActionCategories { get; set; }


        public NMNotificationActionCategoryConfig FindCategoryConfig(string identifier)
        {
            if (ActionCategories == null)
            {
                return null;
            }

            // Exact, case-sensitive match; if two categories share an identifier, the first in
            // list order wins.
            return ActionCategories.Where(c => c.Identifier == identifier).FirstOrDefault();
        }

        /// <summary>
        /// Walks categories, then their actions, in list order and returns the first match, so an
        /// action identifier used in two categories resolves to the earlier one.
        /// </summary>
        public NMNotificationActionConfig FindActionConfig(string identifier)
        {
            if (ActionCategories != null)
            {
                foreach (var category in ActionCategories)
                {
                    if (category.Actions != null)
                    {
                        foreach (var action in category.Actions)
                        {
                            if (action.Identifier == identifier)
                            {
                                return action;
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
