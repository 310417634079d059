/*
 * Enumerates service plans; its sole member is 1, leaving zero unnamed.
 */
using System.Web;

namespace ERPWeb.Helper
{
    public enum AzureServicePlanEnum
    {
        Plan1 = 1,
    }
}
