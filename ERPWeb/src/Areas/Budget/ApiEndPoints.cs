/*
 * Collects relative endpoint paths for the budget area as string constants, grouped by resource. A
 * bare name such as "BudgetHead" stands for the resource itself, and "Resource/Action" paths name
 * its extra actions. The class is static and holds only const fields, so it has no state and no
 * call order. C# copies const values into each referencing assembly at compile time, so changing a
 * path here takes effect elsewhere only after dependents are rebuilt.
 */
using Models.Budget;

namespace ERPWeb.Areas.Budget
{
    public static class ApiEndPoints
    {
        /// <summary>
        /// Cost-type entries consist of the bare name, a search path and a pair of lookups that
        /// split cost types by whether they are assigned to budget items.
        /// </summary>
        public const string BudgetActualCostType = "BudgetActualCostType";
        public const string GetBudgetActualCostTypeSearch = "BudgetActualCostType/GetBudgetActualCostTypeSearch";
        public const string GetCostTypesNotAssignedToBudgetItems = "BudgetActualCostType/GetCostTypesNotAssignedToBudgetItems";
        public const string GetCostTypesAssignedToBudgetItems = "BudgetActualCostType/GetCostTypesAssignedToBudgetItems";

        public const string BudgetItemCategory = "BudgetItemCategory";
        public const string GetBudgetItemCategorySearch = "BudgetItemCategory/GetBudgetItemCategorySearch";

        public const string BudgetHead = "BudgetHead";
        public const string GetBudgetHeadSearch = "BudgetHead/GetBudgetHeadSearch";
        /// <summary>
        /// Budget head actions share the "BudgetHead/" prefix; the compiler cannot check these
        /// strings, so a mistyped path shows up only at run time.
        /// </summary>
        public const string OpenCloseBudget = "BudgetHead/OpenCloseBudget";
        public const string CancelUnCancelBudget = "BudgetHead/CancelUnCancelBudget";
        public const string AddBudgetSalaryDetails = "BudgetHead/AddBudgetSalaryDetails";
        public const string AddBudgetNumericBudgets = "BudgetHead/AddBudgetNumericBudgets";
        public const string CopyBudgetHead = "BudgetHead/CopyBudgetHead";
        public const string GetBudgetHeadMonthsList = "BudgetHead/GetBudgetHeadMonthsList";

        public const string BudgetItem = "BudgetItem";
        public const string GetBudgetItems = "BudgetItem/GetBudgetItems";
        public const string GetCalculatedBudgetItems = "BudgetItem/GetCalculatedBudgetItems";
        public const string GetClosedBudgetItems = "BudgetItem/GetClosedBudgetItems";
        public const string CloseBudgetItem = "BudgetItem/CloseBudgetItem";
        public const string OpenBudgetItem = "BudgetItem/OpenBudgetItem";
        public const string CancelBudgetItemCalculation = "BudgetItem/CancelBudgetItemCalculation";
        public const string CalculateBudgetItem = "BudgetItem/CalculateBudgetItem";
        public const string GetBudgetItemsNotBasedOnSalary = "BudgetItem/GetBudgetItemsNotBasedOnSalary";
        public const string GetBudgetItemsComparedToActualCost = "BudgetItem/GetBudgetItemsComparedToActualCost";

        /// <summary>
        /// BudgetEmployeeDetail has only its bare name, with no action paths.
        /// </summary>
        public const string BudgetEmployeeDetail = "BudgetEmployeeDetail";

        public const string BudgetActualCost = "BudgetActualCost";
        public const string GetBudgetActualCostSearch = "BudgetActualCost/GetBudgetActualCostSearch";

        /// <summary>
        /// The dashboard group has no bare resource constant. Its constant names fuse
        /// "BudgetDashboard" with the action, while the paths keep controller and action apart with
        /// a slash.
        /// </summary>
        public const string BudgetDashboardGetBudgetCompareByItem = "BudgetDashboard/GetBudgetCompareByItem";
        public const string BudgetDashboardGetBudgetCompareByItemDetails = "BudgetDashboard/GetBudgetCompareByItemDetails";
        public const string BudgetDashboardGetBudgetCompareByMonth = "BudgetDashboard/GetBudgetCompareByMonth";
        public const string BudgetDashboardGetBudgetCompareByMonthDetails = "BudgetDashboard/GetBudgetCompareByMonthDetails";

        public const string BudgetExpectedEmployees = "BudgetExpectedEmployees";
        public const string GetPositionSectionData = "BudgetExpectedEmployees/GetPositionSectionData";
        /// <summary>
        /// Constant names and paths differ here: GetBudgetExpectedEmployeesByBudgetHeadCode maps to
        /// "BudgetExpectedEmployees/GetByBudgetHeadCode", so when tracing a route, search by value
        /// and not only by name.
        /// </summary>
        public const string GetBudgetExpectedEmployeesByBudgetHeadCode = "BudgetExpectedEmployees/GetByBudgetHeadCode";
        public const string GetBudgetExpectedEmployeesByBudgetNumericBudgetCode = "BudgetExpectedEmployees/GetByBudgetNumericBudgetCode";

        public const string DifferentValue = "DifferentValue";
        public const string GetDifferentValueByBudgetItem = "DifferentValue/GetDifferentValueByBudgetItem";
        public const string GetValidMonthsListForDifferentValue = "DifferentValue/GetValidMonthsListForDifferentValue";

        /// <summary>
        /// DifferentValueCondition follows DifferentValue with its own bare name and one lookup
        /// path.
        /// </summary>
        public const string DifferentValueCondition = "DifferentValueCondition";
        public const string GetDifferentValueConditions = "DifferentValueCondition/GetDifferentValueConditions";
    }
}
