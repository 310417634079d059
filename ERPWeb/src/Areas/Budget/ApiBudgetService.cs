/*
 * Gives the web layer typed calls to the budget back-end API. Each method picks a route, an HTTP
 * verb and the request and response types, then hands them to the injected integration manager,
 * which makes the call and wraps the result in a WebApiResponse. The manager is the only stored
 * state. The base address is looked up again on every call from the current user's client under
 * the Budget key. Routes follow one pattern: GET on the resource name for lists and single
 * records; POST for creates, paged searches and actions under resource/Action; PUT for edits keyed
 * by the model's own code; DELETE by key. Nothing is caught or changed here, so whatever the
 * manager returns or throws reaches the caller unchanged.
 */
using Models.Base;
using Models.Budget;
using Models.Dashboard.Budget;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Budget
{
    /// <summary>
    /// Stores nothing besides the injected manager. Which back-end address each request targets is
    /// decided inside every call, not at construction.
    /// </summary>
    public class ApiBudgetService : IApiBudgetService
    {
        /// <summary>
        /// Carries out every HTTP exchange for this class; each method only supplies the base
        /// address, route, verb and payload.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        /// <summary>
        /// The manager is stored without a null check, so a null manager fails only when a method
        /// first uses it.
        /// </summary>
        public ApiBudgetService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region Budget Head

        /// <summary>
        /// Lists budget heads with a plain GET on the resource root. GetApiByKey is evaluated at
        /// call time, so a request made after the current user's client changes goes to that
        /// client's Budget API.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetHeadModel>>> GetBudgetHead()
        {
            return await _integrationManager.Get<IList<BudgetHeadModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead");
        }

        /// <summary>
        /// Paged search is sent as a POST with the QuickSearchModel as the body rather than as a
        /// GET, and the PagingResult holds one page of heads. The other _Read methods below follow
        /// the same shape.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BudgetHeadModel>>> GetBudgetHead_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BudgetHeadModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/GetBudgetHeadSearch", search);
        }

        /// <summary>
        /// Single-record read. The key is typed as object and is forwarded to the manager
        /// unchanged, together with the resource name.
        /// </summary>
        public async Task<WebApiResponse<BudgetHeadModel>> GetBudgetHead(object key)
        {
            return await _integrationManager.Get<BudgetHeadModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead", key);
        }

        /// <summary>
        /// Uses the same route as the key overload but passes a dictionary of named values and
        /// expects a list back, so one call can yield zero, one or many heads.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetHeadModel>>> GetBudgetHead(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetHeadModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead", dictionary);
        }

        /// <summary>
        /// Create POSTs the model to the resource root and returns whatever model the API sends
        /// back. Callers should read the stored result from the response, not from the argument.
        /// </summary>
        public async Task<WebApiResponse<BudgetHeadModel>> AddBudgetHead(BudgetHeadModel model)
        {
            return await _integrationManager.Post<BudgetHeadModel, BudgetHeadModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead", model);
        }

        /// <summary>
        /// The PUT is keyed by model.BudgetHeadCode, so the model must already carry the code of
        /// the head being edited.
        /// </summary>
        public async Task<WebApiResponse<BudgetHeadModel>> EditBudgetHead(BudgetHeadModel model, object key)
        {
            return await _integrationManager.Put<BudgetHeadModel, BudgetHeadModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead", model, model.BudgetHeadCode);
        }

        /// <summary>
        /// Deletes by key and reports the outcome as a bool inside the response wrapper, so callers
        /// need to check both the wrapper and the flag.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveBudgetHead(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead", key);
        }

        /// <summary>
        /// Posts the whole head model to an action route and gets only a bool back. A caller that
        /// needs the head's new state has to read it again.
        /// </summary>
        public async Task<WebApiResponse<bool>> OpenCloseBudget(BudgetHeadModel model)
        {
            return await _integrationManager.Post<BudgetHeadModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/OpenCloseBudget", model);
        }

        /// <summary>
        /// One route serves both cancel and uncancel, and no direction flag is passed separately
        /// here. The choice travels in the model or is made on the server.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelUnCancelBudget(BudgetHeadModel model)
        {
            return await _integrationManager.Post<BudgetHeadModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/CancelUnCancelBudget", model);
        }

        /// <summary>
        /// Posts the head model itself to the salary-details action; the only result is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> AddBudgetSalaryDetails(BudgetHeadModel model)
        {
            return await _integrationManager.Post<BudgetHeadModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/AddBudgetSalaryDetails", model);
        }

        /// <summary>
        /// Same pattern as AddBudgetSalaryDetails, aimed at the numeric-budgets action route.
        /// </summary>
        public async Task<WebApiResponse<bool>> AddBudgetNumericBudgets(BudgetHeadModel model)
        {
            return await _integrationManager.Post<BudgetHeadModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/AddBudgetNumericBudgets", model);
        }

        /// <summary>
        /// Copy returns only a bool, not the new head. A caller that needs the copy must list or
        /// search heads afterwards.
        /// </summary>
        public async Task<WebApiResponse<bool>> CopyBudgetHead(BudgetHeadModel model)
        {
            return await _integrationManager.Post<BudgetHeadModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/CopyBudgetHead", model);
        }

        /// <summary>
        /// Returns month numbers for the given head key as a List&lt;int&gt;. Their range is
        /// whatever the API sends; nothing is checked here.
        /// </summary>
        public async Task<WebApiResponse<List<int>>> GetBudgetHeadMonthsList(object key)
        {
            return await _integrationManager.Get<List<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetHead/GetBudgetHeadMonthsList", key);
        }

        #endregion  Budget Head

        #region Budget Item Category

        /// <summary>
        /// Item categories repeat the head pattern with their own resource name; a GET on the root
        /// lists them.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetItemCategoryModel>>> GetBudgetItemCategory()
        {
            return await _integrationManager.Get<IList<BudgetItemCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItemCategory");
        }

        /// <summary>
        /// Paged category search, sent as a POST body and returning one page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BudgetItemCategoryModel>>> GetBudgetItemCategory_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BudgetItemCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItemCategory/GetBudgetItemCategorySearch", search);
        }

        /// <summary>
        /// Reads one category by key through the shared Get overload.
        /// </summary>
        public async Task<WebApiResponse<BudgetItemCategoryModel>> GetBudgetItemCategory(object key)
        {
            return await _integrationManager.Get<BudgetItemCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItemCategory", key);
        }

        /// <summary>
        /// Creates a category and returns the model as the API echoes it.
        /// </summary>
        public async Task<WebApiResponse<BudgetItemCategoryModel>> AddBudgetItemCategory(BudgetItemCategoryModel model)
        {
            return await _integrationManager.Post<BudgetItemCategoryModel, BudgetItemCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItemCategory", model);
        }

        /// <summary>
        /// The PUT is keyed by model.BudgetItemCategoryCode, so that property must hold the
        /// category's existing code.
        /// </summary>
        public async Task<WebApiResponse<BudgetItemCategoryModel>> EditBudgetItemCategory(BudgetItemCategoryModel model, object key)
        {
            return await _integrationManager.Put<BudgetItemCategoryModel, BudgetItemCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItemCategory", model, model.BudgetItemCategoryCode);
        }

        /// <summary>
        /// Deletes a category by key; the result is a bool in the wrapper.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveBudgetItemCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItemCategory", key);
        }

        #endregion Budget Item Category

        #region Budget Actual Cost Type

        /// <summary>
        /// Paged cost-type search, POSTed to the type's search action like the other _Read methods.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BudgetActualCostTypeModel>>> GetBudgetActualCostType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BudgetActualCostTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType/GetBudgetActualCostTypeSearch", search);
        }

        /// <summary>
        /// Lists cost types with a GET on the resource root.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetActualCostTypeModel>>> GetBudgetActualCostType()
        {
            return await _integrationManager.Get<IList<BudgetActualCostTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType");
        }

        /// <summary>
        /// Reads one cost type by key.
        /// </summary>
        public async Task<WebApiResponse<BudgetActualCostTypeModel>> GetBudgetActualCostType(object key)
        {
            return await _integrationManager.Get<BudgetActualCostTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType", key);
        }

        /// <summary>
        /// Wraps the int in a one-entry dictionary named budgetItemCode so it goes through the
        /// manager's dictionary overload, the same path callers use when they pass their own
        /// dictionaries. For item 7 the dictionary holds budgetItemCode → 7.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetActualCostTypeModel>>> GetCostTypesNotAssignedToBudgetItems(int budgetItemCode)
        {
            var dictionary = new Dictionary<string, object>
            {
                { "budgetItemCode", budgetItemCode }
            };

            return await _integrationManager.Get<IList<BudgetActualCostTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType/GetCostTypesNotAssignedToBudgetItems", dictionary);
        }

        /// <summary>
        /// Builds the same dictionary shape as the previous method, so the two calls take identical
        /// input and differ only in route.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetActualCostTypeModel>>> GetCostTypesAssignedToBudgetItems(int budgetItemCode)
        {
            var dictionary = new Dictionary<string, object>
            {
                { "budgetItemCode", budgetItemCode }
            };

            return await _integrationManager.Get<IList<BudgetActualCostTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType/GetCostTypesAssignedToBudgetItems", dictionary);
        }

        /// <summary>
        /// Creates a cost type and returns the echoed model.
        /// </summary>
        public async Task<WebApiResponse<BudgetActualCostTypeModel>> AddBudgetActualCostType(BudgetActualCostTypeModel model)
        {
            return await _integrationManager.Post<BudgetActualCostTypeModel, BudgetActualCostTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType", model);
        }

        public async Task<WebApiResponse<BudgetActualCostTypeModel>> EditBudgetActualCostType(BudgetActualCostTypeModel model, object key)
        {
            // The PUT is keyed by model.BudgetActualCostTypeCode.
            return await _integrationManager.Put<BudgetActualCostTypeModel, BudgetActualCostTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType", model, model.BudgetActualCostTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBudgetActualCostType(object key)
        {
            // Deletes a cost type by key.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCostType", key);
        }

        #endregion Budget Actual Cost Type

        #region Budget Actual Cost

        /// <summary>
        /// Actual-cost search takes its own SearchBudgetActualCost model instead of
        /// QuickSearchModel, but it is still a POST body and still returns one page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BudgetActualCostModel>>> GetBudgetActualCost(SearchBudgetActualCost search)
        {
            return await _integrationManager.Post<SearchBudgetActualCost, PagingResult<BudgetActualCostModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCost/GetBudgetActualCostSearch", search);
        }

        /// <summary>
        /// Reads one actual cost by key.
        /// </summary>
        public async Task<WebApiResponse<BudgetActualCostModel>> GetBudgetActualCost(object key)
        {
            return await _integrationManager.Get<BudgetActualCostModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCost", key);
        }

        public async Task<WebApiResponse<BudgetActualCostModel>> AddBudgetActualCost(BudgetActualCostModel model)
        {
            // Creates an actual cost and returns the echoed model.
            return await _integrationManager.Post<BudgetActualCostModel, BudgetActualCostModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCost", model);
        }

        public async Task<WebApiResponse<BudgetActualCostModel>> EditBudgetActualCost(BudgetActualCostModel model, object key)
        {
            // The PUT is keyed by model.BudgetActualCostCode, so the model must carry that code.
            return await _integrationManager.Put<BudgetActualCostModel, BudgetActualCostModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCost", model, model.BudgetActualCostCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBudgetActualCost(object key)
        {
            // Deletes an actual cost by key.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetActualCost", key);
        }

        #endregion Budget Actual Cost

        #region Budget Dashboard

        /// <summary>
        /// Passes the caller's dictionary straight through, so parameter names and values are built
        /// entirely by the caller. All four dashboard reads return BudgetDashboardModel lists and
        /// differ only in route.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByItem(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetDashboard/GetBudgetCompareByItem", dictionary);
        }

        /// <summary>
        /// Month-grouped counterpart of the by-item comparison, with the same input form.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByMonth(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetDashboard/GetBudgetCompareByMonth", dictionary);
        }

        /// <summary>
        /// Detail-level version of the by-item comparison.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByItemDetails(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetDashboard/GetBudgetCompareByItemDetails", dictionary);
        }

        /// <summary>
        /// Detail-level version of the by-month comparison.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByMonthDetails(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetDashboard/GetBudgetCompareByMonthDetails", dictionary);
        }

        #endregion Budget Dashboard

        #region Budget Item

        /// <summary>
        /// Item lists come from the GetBudgetItems action route with the caller's dictionary, not
        /// from the resource root.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetItemModel>>> GetBudgetItems(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/GetBudgetItems", dictionary);
        }

        /// <summary>
        /// The int head code is handed to the manager in the position the key takes in
        /// single-record reads, yet a list comes back, so the code selects a set of items rather
        /// than naming one.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetItemModel>>> GetBudgetItemsNotBasedOnSalary(int budgetHeadCode)
        {
            return await _integrationManager.Get<IList<BudgetItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/GetBudgetItemsNotBasedOnSalary", budgetHeadCode);
        }

        /// <summary>
        /// Reads one budget item by key.
        /// </summary>
        public async Task<WebApiResponse<BudgetItemModel>> GetBudgetItem(object key)
        {
            return await _integrationManager.Get<BudgetItemModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem", key);
        }

        /// <summary>
        /// Employee details use their own resource name, BudgetEmployeeDetail; the dictionary is
        /// passed through unchanged.
        /// </summary>
        public async Task<WebApiResponse<IList<BudgetEmployeeDetailModel>>> GetBudgetEmployeeDetail(Dictionary<string, object> dictionary)
        {
            return await _integrationManager.Get<IList<BudgetEmployeeDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetEmployeeDetail", dictionary);
        }

        /// <summary>
        /// Saves a batch by POSTing the whole list in one request and returns the list the API
        /// sends back. An empty list still makes a round trip.
        /// </summary>
        public async Task<WebApiResponse<List<BudgetEmployeeDetailModel>>> SaveBudgetEmployeeDetails(List<BudgetEmployeeDetailModel> model)
        {
            return await _integrationManager.Post<List<BudgetEmployeeDetailModel>, List<BudgetEmployeeDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetEmployeeDetail", model);
        }

        public async Task<WebApiResponse<BudgetItemModel>> EditBudgetItem(BudgetItemModel model, object key)
        {
            // The PUT is keyed by model.BudgetItemCode.
            return await _integrationManager.Put<BudgetItemModel, BudgetItemModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem", model, model.BudgetItemCode);
        }

        public async Task<WebApiResponse<bool>> CloseBudgetItem(BudgetItemModel model)
        {
            // Items close and open through separate routes, unlike the head's combined open/close
            // action. Both return only a bool.
            return await _integrationManager.Post<BudgetItemModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/CloseBudgetItem", model);
        }

        public async Task<WebApiResponse<bool>> OpenBudgetItem(BudgetItemModel model)
        {
            // Reopens an item; the result is only a bool.
            return await _integrationManager.Post<BudgetItemModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/OpenBudgetItem", model);
        }

        public async Task<WebApiResponse<bool>> CalculateBudgetItem(BudgetItemModel model)
        {
            // A POST triggers the calculation. The calculated values are not returned;
            // GetCalculatedBudgetItems reads the calculated items.
            return await _integrationManager.Post<BudgetItemModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/CalculateBudgetItem", model);
        }

        public async Task<WebApiResponse<bool>> CancelBudgetItemCalculation(BudgetItemModel model)
        {
            // Undoes a calculation through its own route and, like the other item actions, returns
            // only a bool.
            return await _integrationManager.Post<BudgetItemModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/CancelBudgetItemCalculation", model);
        }

        public async Task<WebApiResponse<IList<BudgetItemModel>>> GetCalculatedBudgetItems(Dictionary<string, object> dictionary)
        {
            // Lists calculated items using the caller's dictionary.
            return await _integrationManager.Get<IList<BudgetItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/GetCalculatedBudgetItems", dictionary);
        }

        public async Task<WebApiResponse<IList<BudgetItemModel>>> GetClosedBudgetItems(Dictionary<string, object> dictionary)
        {
            // Lists closed items using the caller's dictionary.
            return await _integrationManager.Get<IList<BudgetItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/GetClosedBudgetItems", dictionary);
        }

        public async Task<WebApiResponse<IList<BudgetItemModel>>> GetBudgetItemsComparedToActualCost(Dictionary<string, object> dictionary)
        {
            // Lists items for comparison with actual cost; the dictionary is passed through
            // unchanged.
            return await _integrationManager.Get<IList<BudgetItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetItem/GetBudgetItemsComparedToActualCost", dictionary);
        }

        #endregion Budget Item

        #region Budget Expected Employee

        public async Task<WebApiResponse<BudgetExpectedEmployeeModel>> GetBudgetExpectedEmployee(object key)
        {
            // Every call in this section uses the plural route BudgetExpectedEmployees. A rename
            // on the API side has to be matched in all of them.
            return await _integrationManager.Get<BudgetExpectedEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees", key);
        }

        public async Task<WebApiResponse<IList<BudgetExpectedEmployeeModel>>> GetBudgetExpectedEmployeesByBudgetHeadCode(int budgetHeadCode)
        {
            // The head code is passed as the key argument of a list read, so one call can return
            // many expected employees.
            return await _integrationManager.Get<IList<BudgetExpectedEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees/GetByBudgetHeadCode", budgetHeadCode);
        }

        public async Task<WebApiResponse<IList<BudgetExpectedEmployeeModel>>> GetBudgetExpectedEmployeesByBudgetNumericBudgetCode(int budgetNumericBudgetCode)
        {
            // Same shape as the head-code read, selecting by numeric-budget code on its own route.
            return await _integrationManager.Get<IList<BudgetExpectedEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees/GetByBudgetNumericBudgetCode", budgetNumericBudgetCode);
        }

        public async Task<WebApiResponse<BudgetExpectedEmployeeModel>> AddBudgetExpectedEmployee(BudgetExpectedEmployeeModel model)
        {
            // Creates an expected employee and returns the echoed model.
            return await _integrationManager.Post<BudgetExpectedEmployeeModel, BudgetExpectedEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees", model);
        }

        public async Task<WebApiResponse<BudgetExpectedEmployeeModel>> EditBudgetExpectedEmployee(BudgetExpectedEmployeeModel model, object key)
        {
            // The PUT is keyed by model.BudgetExpectedEmployeeCode.
            return await _integrationManager.Put<BudgetExpectedEmployeeModel, BudgetExpectedEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees", model, model.BudgetExpectedEmployeeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBudgetExpectedEmployee(object key)
        {
            // Deletes an expected employee by key.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees", key);
        }

        public async Task<WebApiResponse<BudgetNumericBudgetModel>> GetPositionSectionData(Dictionary<string, object> dictionary)
        {
            // Although routed under expected employees, this returns a single
            // BudgetNumericBudgetModel, not an employee, using the caller's dictionary.
            return await _integrationManager.Get<BudgetNumericBudgetModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "BudgetExpectedEmployees/GetPositionSectionData", dictionary);
        }

        #endregion Budget Expected Employee

        #region Differvent Value

        public async Task<WebApiResponse<IList<DifferentValueModel>>> GetDifferentValues(int budgetItemCode)
        {
            // The int budget item code selects all different values of that item through a named
            // action route.
            return await _integrationManager.Get<IList<DifferentValueModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue/GetDifferentValueByBudgetItem", budgetItemCode);
        }

        public async Task<WebApiResponse<DifferentValueModel>> GetDifferentValue(object key)
        {
            // Reads one different value by key.
            return await _integrationManager.Get<DifferentValueModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue", key);
        }

        public async Task<WebApiResponse<DifferentValueModel>> GetDifferentValue(Dictionary<string, object> dictionary)
        {
            // Dictionary overload on the same root as the key read. It returns a single model,
            // unlike the head's dictionary read, which returns a list.
            return await _integrationManager.Get<DifferentValueModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue", dictionary);
        }

        public async Task<WebApiResponse<DifferentValueModel>> AddDifferentValue(DifferentValueModel model)
        {
            // Creates a different value and returns the echoed model.
            return await _integrationManager.Post<DifferentValueModel, DifferentValueModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue", model);
        }

        public async Task<WebApiResponse<DifferentValueModel>> EditDifferentValue(DifferentValueModel model, object key)
        {
            // The PUT is keyed by model.DifferentValueCode.
            return await _integrationManager.Put<DifferentValueModel, DifferentValueModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue", model, model.DifferentValueCode);
        }

        public async Task<WebApiResponse<bool>> RemoveDifferentValue(object key)
        {
            // Deletes a different value by key.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue", key);
        }

        public async Task<WebApiResponse<IList<int>>> GetValidMonthsListForDifferentValue(Dictionary<string, object> dictionary)
        {
            // Months come back as IList<int> here but as List<int> from GetBudgetHeadMonthsList,
            // so the two results are not interchangeable where the concrete type matters.
            return await _integrationManager.Get<IList<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValue/GetValidMonthsListForDifferentValue", dictionary);
        }

        #endregion Differvent Value

        #region Different Value Conditions

        public async Task<WebApiResponse<IList<DifferentValueConditionModel>>> GetDifferentValueConditions(int differentValueCode)
        {
            // Fetches the conditions of one different value by its int code through an action
            // route.
            return await _integrationManager.Get<IList<DifferentValueConditionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValueCondition/GetDifferentValueConditions", differentValueCode);
        }

        public async Task<WebApiResponse<DifferentValueConditionModel>> GetDifferentValueCondition(object key)
        {
            // Reads one condition by key.
            return await _integrationManager.Get<DifferentValueConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValueCondition", key);
        }

        public async Task<WebApiResponse<DifferentValueConditionModel>> AddDifferentValueCondition(DifferentValueConditionModel model)
        {
            // Creates a condition and returns the echoed model.
            return await _integrationManager.Post<DifferentValueConditionModel, DifferentValueConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValueCondition", model);
        }

        public async Task<WebApiResponse<DifferentValueConditionModel>> EditDifferentValueCondition(DifferentValueConditionModel model, object key)
        {
            // The PUT is keyed by model.DifferentValueConditionCode.
            return await _integrationManager.Put<DifferentValueConditionModel, DifferentValueConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValueCondition", model, model.DifferentValueConditionCode);
        }

        public async Task<WebApiResponse<bool>> RemoveDifferentValueCondition(object key)
        {
            // Follows the same bool-in-wrapper result as every other Remove method in this class.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Budget), "DifferentValueCondition", key);
        }

        #endregion Different Value Conditions

    }
}
