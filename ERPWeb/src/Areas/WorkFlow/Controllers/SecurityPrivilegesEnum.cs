/*
 * Lists privilege ids as an enum that callers cast to int. The ids form two runs of six: manpower
 * budget from 41271 and monthly effects from 41277. The name differs by one letter from
 * SecurityPrivilegeEnum, which is a separate enum in the same namespace.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check SecurityPrivilegesEnum (from 41271).
    /// </summary>
    public enum SecurityPrivilegesEnum
    {
        ManpowerBudgetView = 41271,
        ManpowerBudgetAdd = 41272,
        ManpowerBudgetEdit = 41273,
        ManpowerBudgetSave = 41274,
        ManpowerBudgetDelete = 41275,
        ManpowerBudgetCancelRequest = 41276,
        /// <summary>
        /// The monthly effects ids follow on directly from the manpower budget ids, in the same
        /// view, add, edit, save, delete and cancel order.
        /// </summary>
        MonthlyEffectsRequestsView = 41277,
        MonthlyEffectsRequestsAdd = 41278,
        MonthlyEffectsRequestsEdit = 41279,
        MonthlyEffectsRequestsSave = 41280,
        MonthlyEffectsRequestsDelete = 41281,
        MonthlyEffectsRequestsCancelRequest = 41282,
    }
}
