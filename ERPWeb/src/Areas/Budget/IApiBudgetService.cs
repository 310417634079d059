/*
 * Declares the asynchronous contract for the budget area: budget heads, item categories, actual
 * cost types and actual costs, dashboard comparisons, budget items and their employee details,
 * expected employees, different values and their conditions. Each method returns a Task of
 * WebApiResponse wrapping a list, a paged result, a single model, a bool or a list of ints. Many
 * lookups take a Dictionary<string, object> of named arguments instead of typed parameters, so the
 * compiler does not check which keys they need. Several state-changing budget and item operations
 * take the whole model and return only a bool.
 */
using Models.Base;
using Models.Budget;
using Models.Dashboard.Budget;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Budget
{
    public interface IApiBudgetService
    {
        #region * BudgetHead *
        Task<WebApiResponse<IList<BudgetHeadModel>>> GetBudgetHead();
        /// <summary>
        /// The _Read variant takes a QuickSearchModel and returns a PagingResult, alongside the
        /// unpaged parameterless list.
        /// </summary>
        Task<WebApiResponse<PagingResult<BudgetHeadModel>>> GetBudgetHead_Read(QuickSearchModel search);
        Task<WebApiResponse<BudgetHeadModel>> GetBudgetHead(object key);
        /// <summary>
        /// Overload choice depends on the static type. An argument declared as
        /// Dictionary&lt;string, object&gt; picks this list overload, while the same dictionary
        /// held in an object variable picks GetBudgetHead(object key) and is passed as a key.
        /// </summary>
        Task<WebApiResponse<IList<BudgetHeadModel>>> GetBudgetHead(Dictionary<string, object> dictionary);
        Task<WebApiResponse<BudgetHeadModel>> AddBudgetHead(BudgetHeadModel model);
        Task<WebApiResponse<BudgetHeadModel>> EditBudgetHead(BudgetHeadModel model, object key);
        Task<WebApiResponse<bool>> RemoveBudgetHead(object key);
        /// <summary>
        /// These head operations send the whole BudgetHeadModel and get back only a bool, so the
        /// changed head is not returned and has to be read again with GetBudgetHead(key) if needed.
        /// </summary>
        Task<WebApiResponse<bool>> OpenCloseBudget(BudgetHeadModel model);
        Task<WebApiResponse<bool>> CancelUnCancelBudget(BudgetHeadModel model);
        Task<WebApiResponse<bool>> AddBudgetSalaryDetails(BudgetHeadModel model);
        Task<WebApiResponse<bool>> AddBudgetNumericBudgets(BudgetHeadModel model);
        Task<WebApiResponse<bool>> CopyBudgetHead(BudgetHeadModel model);
        /// <summary>
        /// Returns a concrete List&lt;int&gt;, unlike the IList results elsewhere in this
        /// interface.
        /// </summary>
        Task<WebApiResponse<List<int>>> GetBudgetHeadMonthsList(object key);
        #endregion

        #region * BudgetItemCategoryModel *
        Task<WebApiResponse<IList<BudgetItemCategoryModel>>> GetBudgetItemCategory();
        Task<WebApiResponse<PagingResult<BudgetItemCategoryModel>>> GetBudgetItemCategory_Read(QuickSearchModel search);
        Task<WebApiResponse<BudgetItemCategoryModel>> GetBudgetItemCategory(object key);
        Task<WebApiResponse<BudgetItemCategoryModel>> AddBudgetItemCategory(BudgetItemCategoryModel model);
        Task<WebApiResponse<BudgetItemCategoryModel>> EditBudgetItemCategory(BudgetItemCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveBudgetItemCategory(object key);
        #endregion

        #region * BudgetActualCostType *
        Task<WebApiResponse<PagingResult<BudgetActualCostTypeModel>>> GetBudgetActualCostType_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<BudgetActualCostTypeModel>>> GetBudgetActualCostType();
        Task<WebApiResponse<BudgetActualCostTypeModel>> GetBudgetActualCostType(object key);
        /// <summary>
        /// The assigned and unassigned cost-type lookups take the same budgetItemCode and return
        /// the same type, so the compiler cannot catch one called in place of the other.
        /// </summary>
        Task<WebApiResponse<IList<BudgetActualCostTypeModel>>> GetCostTypesNotAssignedToBudgetItems(int budgetItemCode);
        Task<WebApiResponse<IList<BudgetActualCostTypeModel>>> GetCostTypesAssignedToBudgetItems(int budgetItemCode);
        Task<WebApiResponse<BudgetActualCostTypeModel>> AddBudgetActualCostType(BudgetActualCostTypeModel model);
        Task<WebApiResponse<BudgetActualCostTypeModel>> EditBudgetActualCostType(BudgetActualCostTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveBudgetActualCostType(object key);
        #endregion

        #region * BudgetActualCost *
        /// <summary>
        /// Actual costs have no parameterless list; the list overload takes a
        /// SearchBudgetActualCost and returns a page.
        /// </summary>
        Task<WebApiResponse<PagingResult<BudgetActualCostModel>>> GetBudgetActualCost(SearchBudgetActualCost search);
        Task<WebApiResponse<BudgetActualCostModel>> GetBudgetActualCost(object key);
        Task<WebApiResponse<BudgetActualCostModel>> AddBudgetActualCost(BudgetActualCostModel model);
        Task<WebApiResponse<BudgetActualCostModel>> EditBudgetActualCost(BudgetActualCostModel model, object key);
        Task<WebApiResponse<bool>> RemoveBudgetActualCost(object key);
        #endregion

        #region * BudgetDashboard *
        /// <summary>
        /// All four dashboard calls share one signature, a dictionary in and an
        /// IList&lt;BudgetDashboardModel&gt; out, so only the method name and the dictionary
        /// contents tell them apart.
        /// </summary>
        Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByItem(Dictionary<string, object> dictionary);
        Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByMonth(Dictionary<string, object> dictionary);
        Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByItemDetails(Dictionary<string, object> dictionary);
        Task<WebApiResponse<IList<BudgetDashboardModel>>> GetBudgetDashboardGetBudgetCompareByMonthDetails(Dictionary<string, object> dictionary);
        #endregion

        #region * BudgetItem *
        /// <summary>
        /// Budget items have no add or remove here. They are read through dictionary-filtered lists
        /// or by key, changed through EditBudgetItem, and moved through close, open, calculate and
        /// cancel-calculation calls that each return a bool.
        /// </summary>
        Task<WebApiResponse<IList<BudgetItemModel>>> GetBudgetItems(Dictionary<string, object> dictionary);
        Task<WebApiResponse<IList<BudgetItemModel>>> GetBudgetItemsNotBasedOnSalary(int budgetHeadCode);
        Task<WebApiResponse<BudgetItemModel>> GetBudgetItem(object key);
        Task<WebApiResponse<IList<BudgetEmployeeDetailModel>>> GetBudgetEmployeeDetail(Dictionary<string, object> dictionary);
        /// <summary>
        /// Employee details are saved as a batch: a List goes in and a List comes back in the
        /// response.
        /// </summary>
        Task<WebApiResponse<List<BudgetEmployeeDetailModel>>> SaveBudgetEmployeeDetails(List<BudgetEmployeeDetailModel> model);
        Task<WebApiResponse<BudgetItemModel>> EditBudgetItem(BudgetItemModel model, object key);
        Task<WebApiResponse<bool>> CloseBudgetItem(BudgetItemModel model);
        Task<WebApiResponse<bool>> OpenBudgetItem(BudgetItemModel model);
        Task<WebApiResponse<bool>> CalculateBudgetItem(BudgetItemModel model);
        Task<WebApiResponse<bool>> CancelBudgetItemCalculation(BudgetItemModel model);
        Task<WebApiResponse<IList<BudgetItemModel>>> GetCalculatedBudgetItems(Dictionary<string, object> dictionary);
        Task<WebApiResponse<IList<BudgetItemModel>>> GetClosedBudgetItems(Dictionary<string, object> dictionary);
        Task<WebApiResponse<IList<BudgetItemModel>>> GetBudgetItemsComparedToActualCost(Dictionary<string, object> dictionary);
        #endregion

        #region * BudgetExpectedEmployees *
        Task<WebApiResponse<BudgetExpectedEmployeeModel>> GetBudgetExpectedEmployee(object key);
        Task<WebApiResponse<IList<BudgetExpectedEmployeeModel>>> GetBudgetExpectedEmployeesByBudgetHeadCode(int budgetHeadCode);
        Task<WebApiResponse<IList<BudgetExpectedEmployeeModel>>> GetBudgetExpectedEmployeesByBudgetNumericBudgetCode(int budgetNumericBudgetCode);
        Task<WebApiResponse<BudgetExpectedEmployeeModel>> AddBudgetExpectedEmployee(BudgetExpectedEmployeeModel model);
        Task<WebApiResponse<BudgetExpectedEmployeeModel>> EditBudgetExpectedEmployee(BudgetExpectedEmployeeModel model, object key);
        Task<WebApiResponse<bool>> RemoveBudgetExpectedEmployee(object key);
        /// <summary>
        /// Although it sits with expected employees, this lookup returns a
        /// BudgetNumericBudgetModel, not an expected-employee model.
        /// </summary>
        Task<WebApiResponse<BudgetNumericBudgetModel>> GetPositionSectionData(Dictionary<string, object> dictionary);
        #endregion

        #region * DifferentValue *
        /// <summary>
        /// Different values are listed by budgetItemCode, and their conditions below by
        /// differentValueCode, each taking the parent's code as its only argument.
        /// </summary>
        Task<WebApiResponse<IList<DifferentValueModel>>> GetDifferentValues(int budgetItemCode);
        Task<WebApiResponse<DifferentValueModel>> GetDifferentValue(object key);
        /// <summary>
        /// As with GetBudgetHead, a dictionary held in an object variable would bind to
        /// GetDifferentValue(object key) instead of this overload.
        /// </summary>
        Task<WebApiResponse<DifferentValueModel>> GetDifferentValue(Dictionary<string, object> dictionary);
        Task<WebApiResponse<DifferentValueModel>> AddDifferentValue(DifferentValueModel model);
        Task<WebApiResponse<DifferentValueModel>> EditDifferentValue(DifferentValueModel model, object key);
        /// <summary>
        /// Returns the valid months as IList&lt;int&gt;, while GetBudgetHeadMonthsList returns
        /// List&lt;int&gt;; code that handles both results can take IList&lt;int&gt;.
        /// </summary>
        Task<WebApiResponse<IList<int>>> GetValidMonthsListForDifferentValue(Dictionary<string, object> dictionary);
        Task<WebApiResponse<bool>> RemoveDifferentValue(object key);
        #endregion

        #region * DifferentValueCondition *
        /// <summary>
        /// Condition methods mirror the different-value methods: a list by parent code, then get,
        /// add, edit and remove by key.
        /// </summary>
        Task<WebApiResponse<IList<DifferentValueConditionModel>>> GetDifferentValueConditions(int differentValueCode);
        Task<WebApiResponse<DifferentValueConditionModel>> GetDifferentValueCondition(object key);
        Task<WebApiResponse<DifferentValueConditionModel>> AddDifferentValueCondition(DifferentValueConditionModel model);
        Task<WebApiResponse<DifferentValueConditionModel>> EditDifferentValueCondition(DifferentValueConditionModel model, object key);
        Task<WebApiResponse<bool>> RemoveDifferentValueCondition(object key);
        #endregion
    }
}
