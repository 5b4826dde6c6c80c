/*
 * Reportable exception with no message that overrides none of the base alert or debug texts.
 */
using QuasaDex.Resources.Core;
namespace ObriVex.Core
{
	public class CardsLimitReachedException : LUReportableException
    {
        public CardsLimitReachedException() 
        {
         }
    }
}
