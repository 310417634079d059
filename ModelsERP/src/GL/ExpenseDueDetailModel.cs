/*
 * One line of an expense due, tied to its header by ExpenseDueCode. It names the expense, its
 * category and account, the amount, an optional tax type with its tax account, rate and value, and
 * the line total and line number. Each referenced record has a navigation property. Nothing is
 * computed here, so TotalAmount is stored as given.
 */
namespace Models.ERP.GL;

public class ExpenseDueDetailModel
{

    public int? ExpenseDueDetailCode { get; set; }
    public int ExpenseDueCode { get; set; }
    public int ExpensesCategoryCode { get; set; }
    public int ExpenseCode { get; set; }
    public int AccountsChartCode { get; set; }

    public decimal ExpenseAmount { get; set; }
    public int? TaxesTypeCode { get; set; }
    public int? TaxesAccountsChartCode { get; set; }
    public decimal? TaxRate { get; set; }
    public decimal? TaxValue { get; set; }
    public decimal TotalAmount { get; set; }
    public int LineNumber { get; set; }

    public ExpenseDueModel? ExpenseDue { get; set; }
    public ExpensesCategoryModel? ExpensesCategory { get; set; }
    public ExpenseModel? Expense { get; set; }
    public AccountsChartModel? AccountsChart { get; set; }
    public TaxesTypeModel? TaxesType { get; set; }
    public AccountsChartModel? TaxesAccountsChart { get; set; }

}
