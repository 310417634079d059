/*
 * Declares the asynchronous contract that the web layer uses for general-ledger work: charts of
 * accounts and cost centers and their levels, journal types and entries, taxes, safes, banks, cash
 * vouchers, financial years, expenses, suppliers, customers, invoice settlements and dashboard
 * totals. Every member returns a Task wrapping a WebApiResponse, so callers await the call and
 * then read the payload from that wrapper. Most entity groups share one pattern. Add takes a
 * model. Edit takes a model plus a dynamic key. A parameterless Get returns a list, Get(dynamic
 * key) returns one item and Remove(dynamic key) returns a bool. The _Read or Paged forms take a
 * search model and return a PagingResult.
 */
using Models.Base;
using Models.Dashboard;
using Models.ERP.Common;
using Models.ERP.GL;
using SharedKernel;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.GenerlLedger.IServices
{
    /// <summary>
    /// The interface holds no state and no logic, so only its signatures bind a caller: argument
    /// types, which arguments may be null, and the shape of each wrapped result.
    /// </summary>
    public interface IApiGenerlLedgerService
    {
        #region "CostCenterChart"
        /// <summary>
        /// The method returns the model type it accepts, wrapped in the response, so callers should
        /// take the saved state from the response payload rather than rely on the argument they
        /// passed in.
        /// </summary>
        Task<WebApiResponse<CostCenterChartModel>> AddCostCenterChart(CostCenterChartModel costCenterChart);
        /// <summary>
        /// The key is typed dynamic. If a caller passes a value whose static type is dynamic, the
        /// whole call is bound at run time and its result is typed dynamic, so the awaited value
        /// needs a cast back to the wrapped model type to regain compile-time checks.
        /// </summary>
        Task<WebApiResponse<CostCenterChartModel>> EditCostCenterChart(CostCenterChartModel model, dynamic key);
        /// <summary>
        /// The two GetCostCenterChart overloads differ only by argument count: with no argument the
        /// call returns the full list, and with one argument, even a null, it binds to the keyed
        /// single-item form.
        /// </summary>
        Task<WebApiResponse<IList<CostCenterChartModel>>> GetCostCenterChart();
        Task<WebApiResponse<CostCenterChartModel>> GetCostCenterChart(dynamic key);
        Task<WebApiResponse<IList<CostCenterChartModel>>> GetCostCenterChartsNotMain();
        /// <summary>
        /// parentId is nullable, so a caller with no parent passes null. The next number comes back
        /// inside a CostCenterChartModel rather than as a bare value, unlike
        /// GetJournalTypeNextSerialNo, which returns a string.
        /// </summary>
        Task<WebApiResponse<CostCenterChartModel>> GetNextCostCenterChartSerialNo(int? parentId);
        /// <summary>
        /// Remove yields a bool payload inside the wrapper. Callers must check both, because the
        /// signature does not say whether a refused removal shows up as false or as a failed
        /// response.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveCostCenterChart(dynamic key);
        #endregion

        #region "AccountsChart"
        Task<WebApiResponse<AccountsChartModel>> AddAccountsChart(AccountsChartModel accountsChart);
        Task<WebApiResponse<AccountsChartModel>> EditAccountsChart(AccountsChartModel model, dynamic key);
        Task<WebApiResponse<IList<AccountsChartModel>>> GetAccountsChart();
        Task<WebApiResponse<AccountsChartModel>> GetAccountsChart(dynamic key);
        /// <summary>
        /// These four lookups take no arguments and all return LookupModel lists, so the same
        /// caller-side handling fits any of them.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetAccountsChartCategories();
        Task<WebApiResponse<IList<LookupModel>>> GetJournalStatus();
        Task<WebApiResponse<IList<LookupModel>>> GetCashTransactionTargetType();
        Task<WebApiResponse<IList<LookupModel>>> GetCashTransactionType();
        Task<WebApiResponse<AccountsChartModel>> GetAccountsChartNextSerialNo(int? parentId);
        Task<WebApiResponse<IList<AccountsChartModel>>> GetAccountsChartNotMain();
        /// <summary>
        /// CategoryCode defaults to null. A default in an interface is taken from this declaration
        /// at each call made through the interface, so an implementing class's own default never
        /// applies to such calls.
        /// </summary>
        Task<WebApiResponse<IList<AccountsChartModel>>> GetAccountsChartNotMainByCategoryCode(int? CategoryCode = null);
        /// <summary>
        /// accountChartCode is a plain int, unlike the nullable parentId parameters nearby, so a
        /// caller that holds an int? must resolve null before calling.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetCategoriesByAccountChartCode(int accountChartCode);
        Task<WebApiResponse<IList<CostCenterStatusModel>>> GetCostCenterStatus();
        Task<WebApiResponse<IList<AccountsChartModel>>> GetCustomersAccountsChartNotMain();
        Task<WebApiResponse<IList<FollowListModel>>> GetFollowList();
        Task<WebApiResponse<IList<AccountsChartModel>>> GetNotCustomersNotVendorsAccountsChartNotMain();
        Task<WebApiResponse<IList<AccountsChartModel>>> GetVendorsAccountsChartNotMain();
        Task<WebApiResponse<bool>> RemoveAccountsChart(dynamic key);
        #endregion

        #region "JournalType"
        Task<WebApiResponse<JournalTypeModel>> AddJournalType(JournalTypeModel model);
        /// <summary>
        /// The template download and the import both use PostedFileDataModel, so the import result
        /// comes back in the same shape as the uploaded file.
        /// </summary>
        Task<WebApiResponse<PostedFileDataModel>> DownloadJournalTypeTemplateFile();
        Task<WebApiResponse<JournalTypeModel>> EditJournalType(JournalTypeModel model, dynamic key);
        Task<WebApiResponse<IList<JournalTypeModel>>> GetJournalType();
        Task<WebApiResponse<JournalTypeModel>> GetJournalType(dynamic key);
        /// <summary>
        /// The _Read form takes a QuickSearchModel and wraps a PagingResult, while the
        /// parameterless GetJournalType and GetJournalTypeList return a whole IList. Use _Read when
        /// the caller needs only one page of rows.
        /// </summary>
        Task<WebApiResponse<PagingResult<JournalTypeModel>>> GetJournalType_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<JournalTypeModel>>> GetJournalTypeList();
        /// <summary>
        /// The next serial is returned as a string, so any numeric comparison on the caller side
        /// needs parsing first.
        /// </summary>
        Task<WebApiResponse<string>> GetJournalTypeNextSerialNo();
        Task<WebApiResponse<PostedFileDataModel>> ImportJournalTypeFromFile(PostedFileDataModel model);
        Task<WebApiResponse<bool>> RemoveJournalType(dynamic key);

        #endregion

        #region "TaxesType"
        Task<WebApiResponse<TaxesTypeModel>> AddTaxesType(TaxesTypeModel model);
        Task<WebApiResponse<TaxesTypeModel>> EditTaxesType(TaxesTypeModel model, dynamic key);
        Task<WebApiResponse<IList<TaxesTypeModel>>> GetTaxesType();
        Task<WebApiResponse<TaxesTypeModel>> GetTaxesType(dynamic key);
        Task<WebApiResponse<PagingResult<TaxesTypeModel>>> GetTaxesType_Read(QuickSearchModel search);
        /// <summary>
        /// GetTaxesTypeList and GetTaxTypesForPurchases wrap List&lt;T&gt;, while GetTaxesType
        /// wraps IList&lt;T&gt;. A variable typed IList accepts either result, but an IList result
        /// needs conversion before it can be held as a List.
        /// </summary>
        Task<WebApiResponse<List<TaxesTypeModel>>> GetTaxesTypeList();
        Task<WebApiResponse<bool>> RemoveTaxesType(dynamic key);
        #endregion

        #region "Purchase Order"
        Task<WebApiResponse<List<TaxesTypeModel>>> GetTaxTypesForPurchases();


        #endregion


        #region "Safes"
        Task<WebApiResponse<SafeModel>> AddSafe(SafeModel model);
        Task<WebApiResponse<PostedFileDataModel>> DownloadSafeTemplateFile();
        Task<WebApiResponse<SafeModel>> EditSafe(SafeModel model, dynamic key);
        Task<WebApiResponse<IList<SafeModel>>> GetSafe();
        Task<WebApiResponse<SafeModel>> GetSafe(dynamic key);
        /// <summary>
        /// The paged safe search takes SafeSearchModel, not the QuickSearchModel used by most other
        /// _Read methods in this contract.
        /// </summary>
        Task<WebApiResponse<PagingResult<SafeModel>>> GetSafe_Read(SafeSearchModel search);
        Task<WebApiResponse<IList<SafeModel>>> GetSafeList();
        /// <summary>
        /// The balance is returned as a double. Equality checks on it should allow for binary
        /// rounding: for example, 0.1 + 0.2 evaluates to 0.30000000000000004, not 0.3.
        /// </summary>
        Task<WebApiResponse<double>> GetSafeBalance(int safeCode);
        Task<WebApiResponse<PostedFileDataModel>> ImportSafeFromFile(PostedFileDataModel model);
        Task<WebApiResponse<bool>> RemoveSafe(dynamic key);
        #endregion

        #region "Banks"
        Task<WebApiResponse<BankModel>> AddBank(BankModel model);
        Task<WebApiResponse<BankModel>> EditBank(BankModel model, dynamic key);
        Task<WebApiResponse<IList<BankModel>>> GetBank();
        Task<WebApiResponse<BankModel>> GetBank(dynamic key);
        Task<WebApiResponse<PagingResult<BankModel>>> GetBank_Read(QuickSearchModel search);
        /// <summary>
        /// bankAccountCode is nullable here but a plain int in GetBankAccountBalance. A null code
        /// may be passed when fetching the account, but it must be resolved before asking for that
        /// account's balance.
        /// </summary>
        Task<WebApiResponse<BanksAccountModel>> GetBankAccount(int? bankAccountCode);
        /// <summary>
        /// The list form returns BankListModel, a different type from the BankModel items returned
        /// by GetBank(), so the two lists cannot be swapped for each other.
        /// </summary>
        Task<WebApiResponse<IList<BankListModel>>> GetBankList();
        Task<WebApiResponse<bool>> RemoveBank(dynamic key);
        Task<WebApiResponse<double>> GetBankAccountBalance(int bankAccountCode);

        #endregion

        #region "رصيد أول المدة"
        /// <summary>
        /// The getter returns a list, but the saver takes and returns a single model, so saving
        /// several entries needs one call per model.
        /// </summary>
        Task<WebApiResponse<IList<GeneralPreparationModel>>> GetGeneralPreparation();
        Task<WebApiResponse<GeneralPreparationModel>> SaveGeneralPreparation(GeneralPreparationModel model);

        #endregion

        #region "JournalHeader"

        #region "Enrty"
        Task<WebApiResponse<JournalHeaderModel>> AddJournalHeader(JournalHeaderModel model);
        /// <summary>
        /// The draft variant has exactly the same signature as AddJournalHeader. The two are told
        /// apart only by which method is called, not by any flag in the arguments.
        /// </summary>
        Task<WebApiResponse<JournalHeaderModel>> AddJournalHeaderDraft(JournalHeaderModel model);
        Task<WebApiResponse<JournalHeaderModel>> EditJournalHeader(JournalHeaderModel model, dynamic key);
        Task<WebApiResponse<IList<FinancialBranchModel>>> GetFinancialBranchFromGenerlLedger();
        Task<WebApiResponse<IList<JournalHeaderModel>>> GetJournalHeader();
        Task<WebApiResponse<JournalHeaderModel>> GetJournalHeader(dynamic key);
        /// <summary>
        /// SearchJournalHeaders and GetJournalHeader_Read take the same SearchJournalHeaderModel.
        /// The first returns every match as an IList, and the second returns a PagingResult.
        /// </summary>
        Task<WebApiResponse<IList<JournalHeaderModel>>> SearchJournalHeaders(SearchJournalHeaderModel search);
        Task<WebApiResponse<PagingResult<JournalHeaderModel>>> GetJournalHeader_Read(SearchJournalHeaderModel search);

        /// <summary>
        /// journalDate is nullable, so a serial can be requested without a date. How a null date is
        /// resolved is left to the implementation.
        /// </summary>
        Task<WebApiResponse<string>> GetJournalHeaderSerial(DateTime? journalDate);

        /// <summary>
        /// Both codes are required ints, and only the date may be null. The date parameter is named
        /// CurrentDate with a capital C, which matters to callers who use named arguments, since
        /// those are case-sensitive.
        /// </summary>
        Task<WebApiResponse<string>> GetJournalTypeFinancialBranchSerial(int financialBranchCode, int journalTypeCode, DateTime? CurrentDate);

        Task<WebApiResponse<bool>> RemoveJournalHeader(dynamic key);

        /// <summary>
        /// Repeat and reverse take the int code of an existing journal header, not a dynamic key,
        /// and both return a JournalHeaderModel in the payload.
        /// </summary>
        Task<WebApiResponse<JournalHeaderModel>> RepeatJournalEntry(int journalHeaderCode);
        Task<WebApiResponse<JournalHeaderModel>> ReverseJournalEntry(int journalHeaderCode);
        #endregion
        #region "Posting"
        /// <summary>
        /// Posting comes in pairs. The All forms take nothing and return only a bool. The Selected
        /// forms take and return a JournalHeaderPostingModel, so the caller gets a model back
        /// rather than a bare flag.
        /// </summary>
        Task<WebApiResponse<bool>> JournalHeaderPostAll();
        Task<WebApiResponse<JournalHeaderPostingModel>> JournalHeaderPostSelected(JournalHeaderPostingModel model);
        Task<WebApiResponse<bool>> JournalHeaderPostCancelAll();
        Task<WebApiResponse<JournalHeaderPostingModel>> JournalHeaderPostCancelSelected(JournalHeaderPostingModel model);
        #endregion

        #endregion

        #region "OpeningBalance"
        /// <summary>
        /// There is no parameterless list getter for opening balances; listing them goes only
        /// through this paged search.
        /// </summary>
        Task<WebApiResponse<PagingResult<OpeningBalanceModel>>> SearchOpeningBalancesPaged(SearchOpeningBalanceModel searchOpeningBalanceModel);
        Task<WebApiResponse<OpeningBalanceModel>> GetOpeningBalance(dynamic key);
        Task<WebApiResponse<OpeningBalanceModel>> AddOpeningBalance(OpeningBalanceModel model);
        Task<WebApiResponse<OpeningBalanceModel>> EditOpeningBalance(OpeningBalanceModel model, dynamic key);
        Task<WebApiResponse<bool>> RemoveOpeningBalance(dynamic key);
        /// <summary>
        /// Posting and unposting take no arguments and return only a bool, so the caller cannot
        /// choose which balances are affected.
        /// </summary>
        Task<WebApiResponse<bool>> OpeningBalancesPosting();
        Task<WebApiResponse<bool>> OpeningBalancesUnposting();


        /// <summary>
        /// This method returns List&lt;LookupModel&gt;, while the similar
        /// GetCategoriesByAccountChartCode returns IList&lt;LookupModel&gt; and names its parameter
        /// accountChartCode.
        /// </summary>
        Task<WebApiResponse<List<LookupModel>>> GetCategoryDataByAccountsChartCode(int accountsChartCode);
        /// <summary>
        /// This is a query whose answer is the bool payload, even though it shares its result type
        /// with the posting calls above it.
        /// </summary>
        Task<WebApiResponse<bool>> GetIsOpeningBalancesHasJournalEntries();


        #endregion

        #region "CashTransaction"

        Task<WebApiResponse<CashTransactionModel>> AddCashTransaction(CashTransactionModel model);
        Task<WebApiResponse<CashTransactionModel>> EditCashTransaction(CashTransactionModel model, dynamic key);
        Task<WebApiResponse<IList<CashTransactionModel>>> GetCashTransaction();
        Task<WebApiResponse<CashTransactionModel>> GetCashTransaction(dynamic key);
        /// <summary>
        /// The cash transaction serial comes back as an int, while the voucher serial getters
        /// further down return a string.
        /// </summary>
        Task<WebApiResponse<int>> GetCashTransactionSerial();
        Task<WebApiResponse<List<CashTransactionTypeModel>>> GetCashTransactionTypesList();
        Task<WebApiResponse<List<CashTransReasonModel>>> GetCashTransReasonsList();
        Task<WebApiResponse<bool>> RemoveCashTransaction(dynamic key);
        Task<WebApiResponse<IList<CashTransactionModel>>> SearchCashTransactions(SearchCashTransactionModel searchCashTransaction);
        /// <summary>
        /// The paged search takes the same SearchCashTransactionModel as SearchCashTransactions but
        /// wraps a PagingResult instead of the full list.
        /// </summary>
        Task<WebApiResponse<PagingResult<CashTransactionModel>>> SearchCashTransactionsPaged(SearchCashTransactionModel searchCashTransaction);
        #endregion

        #region "Financial Transaction"
        /// <summary>
        /// Each posting call takes a model and returns the same model type, so the caller reads the
        /// outcome from the returned model.
        /// </summary>
        Task<WebApiResponse<CancelFinancialTransactionPostingModel>> CancelFinancialTransactionPosting(CancelFinancialTransactionPostingModel model);
        Task<WebApiResponse<FinancialTransactionPostingModel>> FinancialTransactionPosting(FinancialTransactionPostingModel model);
        #endregion

        #region "FinancialYear"
        Task<WebApiResponse<FinancialYearModel>> AddFinancialYear(FinancialYearModel model);
        Task<WebApiResponse<FinancialYearModel>> EditFinancialYear(FinancialYearModel model, dynamic key);
        Task<WebApiResponse<IList<FinancialYearModel>>> GetFinancialYear();
        /// <summary>
        /// The keyed getter returns FinancialYearGetModel and the paged read returns
        /// FinancialYearGridModel, while the plain list returns FinancialYearModel, so the three
        /// read paths yield three different shapes.
        /// </summary>
        Task<WebApiResponse<FinancialYearGetModel>> GetFinancialYear(dynamic key);
        Task<WebApiResponse<PagingResult<FinancialYearGridModel>>> GetFinancialYear_Read(QuickSearchModel search);
        /// <summary>
        /// The method name starts with a lower-case g, and callers must match that casing; the date
        /// may be null.
        /// </summary>
        Task<WebApiResponse<FinancialYearModel>> getFinancialYearByDate(DateTime? CurrentDate);
        Task<WebApiResponse<IList<FinancialYearModel>>> GetFinancialYearList();
        /// <summary>
        /// A financial year code is required here as a plain int, so the suspend periods are always
        /// fetched for one specific year.
        /// </summary>
        Task<WebApiResponse<IList<FinancialYearsSuspendPeriodWithAddedNameModel>>> GetFinancialYearsSuspendPeriodList(int financialYearCode);
        Task<WebApiResponse<bool>> RemoveFinancialYear(dynamic key);
        /// <summary>
        /// This takes no argument and returns the same FinancialYearGetModel shape as the keyed
        /// getter.
        /// </summary>
        Task<WebApiResponse<FinancialYearGetModel>> SaveGetFinancialYear();

        #endregion

        #region "AccountChartLevel"
        Task<WebApiResponse<AccountsChartLevelModel>> AddChartofAccountsLevel(AccountsChartLevelModel model);
        Task<WebApiResponse<AccountsChartLevelModel>> EditChartofAccountsLevel(AccountsChartLevelModel model, dynamic key);
        Task<WebApiResponse<IList<AccountsChartLevelModel>>> GetChartofAccountsLevel();
        Task<WebApiResponse<AccountsChartLevelModel>> GetChartofAccountsLevel(dynamic key);
        Task<WebApiResponse<PagingResult<AccountsChartLevelModel>>> GetChartofAccountsLevel_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<AccountsChartLevelModel>>> GetChartofAccountsLevelList();
        Task<WebApiResponse<bool>> RemoveChartofAccountsLevel(dynamic key);
        /// <summary>
        /// Like SaveGetFinancialYear, this takes no argument and returns a single level model.
        /// </summary>
        Task<WebApiResponse<AccountsChartLevelModel>> SaveGetChartofAccountsLevel();
        #endregion

        #region "ExpensesCategory"
        Task<WebApiResponse<ExpensesCategoryModel>> AddExpensesCategory(ExpensesCategoryModel model);
        /// <summary>
        /// expensesCategoryCode is nullable, so the check can run before a category has been given
        /// a code; the answer is the bool payload.
        /// </summary>
        Task<WebApiResponse<bool>> CheckIfThereIsOtherDefaultItem(int? expensesCategoryCode);
        Task<WebApiResponse<ExpensesCategoryModel>> EditExpensesCategory(ExpensesCategoryModel model, dynamic key);
        Task<WebApiResponse<IList<ExpensesCategoryModel>>> GetExpensesCategory();
        Task<WebApiResponse<ExpensesCategoryModel>> GetExpensesCategory(dynamic key);
        Task<WebApiResponse<PagingResult<ExpensesCategoryModel>>> GetExpensesCategory_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<ExpensesCategoryModel>>> GetExpensesCategoryList();
        Task<WebApiResponse<bool>> RemoveExpensesCategory(dynamic key);

        #endregion

        #region "Expense"
        Task<WebApiResponse<ExpenseModel>> AddExpense(ExpenseModel model);
        Task<WebApiResponse<ExpenseModel>> EditExpense(ExpenseModel model, dynamic key);
        /// <summary>
        /// One AccountsChartModel is returned for an expense code rather than a list, and the code
        /// itself may be null.
        /// </summary>
        Task<WebApiResponse<AccountsChartModel>> GetAccountsByExpenseCode(int? expenseCode);
        Task<WebApiResponse<IList<ExpenseModel>>> GetExpense();
        Task<WebApiResponse<ExpenseModel>> GetExpense(dynamic key);
        /// <summary>
        /// The paged read returns ExpenseGridModel items, while every other expense getter returns
        /// ExpenseModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<ExpenseGridModel>>> GetExpense_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<ExpenseModel>>> GetExpenseByCategoryCode(int? categoryCode);
        Task<WebApiResponse<IList<ExpenseModel>>> GetExpenseList();
        Task<WebApiResponse<bool>> RemoveExpense(dynamic key);

        #endregion

        #region "CostCenterChartLevel"
        Task<WebApiResponse<CostCenterChartLevelModel>> AddCostCenterChartLevel(CostCenterChartLevelModel model);
        Task<WebApiResponse<CostCenterChartLevelModel>> EditCostCenterChartLevel(CostCenterChartLevelModel model, dynamic key);
        Task<WebApiResponse<IList<CostCenterChartLevelModel>>> GetCostCenterChartLevel();
        Task<WebApiResponse<CostCenterChartLevelModel>> GetCostCenterChartLevel(dynamic key);
        Task<WebApiResponse<PagingResult<CostCenterChartLevelModel>>> GetCostCenterChartLevel_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<CostCenterChartLevelModel>>> GetCostCenterChartLevelList();
        Task<WebApiResponse<bool>> RemoveCostCenterChartLevel(dynamic key);
        Task<WebApiResponse<CostCenterChartLevelModel>> SaveGetCostCenterChartLevel();
        #endregion

        #region "Supplier"
        /// <summary>
        /// Suppliers and customers share PersonModel and PersonGroupModel, so the method called,
        /// not the model type, decides which kind of person is stored.
        /// </summary>
        Task<WebApiResponse<PersonModel>> AddSupplier(PersonModel model);
        Task<WebApiResponse<PersonModel>> EditSupplier(PersonModel model, dynamic key);
        Task<WebApiResponse<string>> GetNextSupplierSerialNo();
        Task<WebApiResponse<IList<PersonModel>>> GetSupplier();
        Task<WebApiResponse<PersonModel>> GetSupplier(dynamic key);
        /// <summary>
        /// Supplier paging takes PersonSearch, the same search type that GetCustomerPaged uses.
        /// </summary>
        Task<WebApiResponse<PagingResult<PersonModel>>> GetSupplierPaged(PersonSearch searchModel);
        Task<WebApiResponse<IList<PersonModel>>> GetSuppliersList();
        Task<WebApiResponse<bool>> RemoveSupplier(dynamic key);
        #endregion
        #region "SupplierGroup"
        Task<WebApiResponse<PersonGroupModel>> AddSupplierGroup(PersonGroupModel model);
        Task<WebApiResponse<PersonGroupModel>> EditSupplierGroup(PersonGroupModel model, dynamic key);
        Task<WebApiResponse<IList<PersonGroupModel>>> GetSupplierGroup();
        Task<WebApiResponse<PersonGroupModel>> GetSupplierGroup(dynamic key);
        Task<WebApiResponse<PagingResult<PersonGroupModel>>> GetSupplierGroup_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<PersonGroupModel>>> GetSupplierGroups();
        Task<WebApiResponse<bool>> RemoveSupplierGroup(dynamic key);
        #endregion

        #region "Customer"
        Task<WebApiResponse<PersonModel>> AddCustomer(PersonModel model);
        Task<WebApiResponse<PersonModel>> EditCustomer(PersonModel model, dynamic key);
        Task<WebApiResponse<IList<PersonModel>>> GetCustomer();
        Task<WebApiResponse<PersonModel>> GetCustomer(dynamic key);
        Task<WebApiResponse<PagingResult<PersonModel>>> GetCustomerPaged(PersonSearch searchModel);
        Task<WebApiResponse<IList<PersonModel>>> GetCustomersList();
        Task<WebApiResponse<string>> GetNextCustomerSerialNo();
        Task<WebApiResponse<bool>> RemoveCustomer(dynamic key);
        #endregion

        #region "CustomerGroup"
        Task<WebApiResponse<PersonGroupModel>> AddCustomerGroup(PersonGroupModel model);
        Task<WebApiResponse<PersonGroupModel>> EditCustomerGroup(PersonGroupModel model, dynamic key);
        Task<WebApiResponse<IList<PersonGroupModel>>> GetCustomerGroup();
        Task<WebApiResponse<PersonGroupModel>> GetCustomerGroup(dynamic key);
        Task<WebApiResponse<PagingResult<PersonGroupModel>>> GetCustomerGroup_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<PersonGroupModel>>> GetCustomerGroups();
        Task<WebApiResponse<bool>> RemoveCustomerGroup(dynamic key);
        #endregion

        #region "VoucherReceipt"
        /// <summary>
        /// Receipts, payments and transfers all use CashTransactionModel, the same type as the
        /// generic cash transaction methods, so the method chosen fixes the voucher kind.
        /// </summary>
        Task<WebApiResponse<CashTransactionModel>> AddVoucherReceipt(CashTransactionModel model);
        Task<WebApiResponse<CashTransactionModel>> EditVoucherReceipt(CashTransactionModel model, dynamic key);
        Task<WebApiResponse<IList<CashTransactionModel>>> SearcVoucherReceipts(SearchCashTransactionModel srchCashTransaction);
        Task<WebApiResponse<CashTransactionModel>> GetVoucherReceipt(dynamic key);
        Task<WebApiResponse<string>> GetVoucherReceiptSerial(DateTime? voucherReceiptDate);
        /// <summary>
        /// Both codes are required ints, and the result is a List of CashTransactionModel rather
        /// than an IList.
        /// </summary>
        Task<WebApiResponse<List<CashTransactionModel>>> GetNotFullPaidVoucherReceipt(int personCode, int cashTransReasonCode);
        Task<WebApiResponse<bool>> RemoveVoucherReceipt(dynamic key);
        Task<WebApiResponse<PagingResult<CashTransactionModel>>> SearchVoucherReceiptPaged(SearchCashTransactionModel srchCashTransaction);
        Task<WebApiResponse<IList<CashTransactionModel>>> GetVoucherReceipt();
        #endregion

        #region "VoucherPayment"
        Task<WebApiResponse<CashTransactionModel>> AddVoucherPayment(CashTransactionModel model);
        Task<WebApiResponse<CashTransactionModel>> EditVoucherPayment(CashTransactionModel model, dynamic key);
        Task<WebApiResponse<IList<CashTransactionModel>>> GetVoucherPayment();
        Task<WebApiResponse<CashTransactionModel>> GetVoucherPayment(dynamic key);
        Task<WebApiResponse<string>> GetVoucherPaymentSerial(DateTime? voucherPaymentDate);
        Task<WebApiResponse<List<CashTransactionModel>>> GetNotFullPaidVoucherPayment(int personCode, int cashTransReasonCode);
        Task<WebApiResponse<bool>> RemoveVoucherPayment(dynamic key);
        Task<WebApiResponse<PagingResult<CashTransactionModel>>> SearchVoucherPaymentPaged(SearchCashTransactionModel srchCashTransaction);
        Task<WebApiResponse<IList<CashTransactionModel>>> SearcVoucherPayments(SearchCashTransactionModel srchCashTransaction);

        #endregion

        #region "ExpensesDue"
        Task<WebApiResponse<ExpenseDueModel>> AddExpenseDue(ExpenseDueModel model);
        Task<WebApiResponse<ExpenseDueModel>> EditExpenseDue(ExpenseDueModel model, dynamic key);
        Task<WebApiResponse<IList<ExpenseDueModel>>> GetExpenseDue();
        Task<WebApiResponse<ExpenseDueModel>> GetExpenseDue(dynamic key);
        /// <summary>
        /// GetExpenseDueList and GetExpenseDueListAll have identical signatures and result types;
        /// only the method name separates them.
        /// </summary>
        Task<WebApiResponse<IList<ExpenseDueModel>>> GetExpenseDueList();
        Task<WebApiResponse<IList<ExpenseDueModel>>> GetExpenseDueListAll();

        /// <summary>
        /// The date is nullable, and its parameter name ExpenseDueDate starts with a capital
        /// letter, which named arguments must match.
        /// </summary>
        Task<WebApiResponse<string>> GetExpenseDueSerial(DateTime? ExpenseDueDate);

        Task<WebApiResponse<bool>> RemoveExpenseDue(dynamic key);
        Task<WebApiResponse<PagingResult<ExpenseDueModel>>> SearchExpenseDuesPaged(SearchExpenseDueModel searchExpenseDueModel);

        #endregion

        #region "VoucherTransfer"
        Task<WebApiResponse<CashTransactionModel>> AddVoucherTransfer(CashTransactionModel model);
        Task<WebApiResponse<CashTransactionModel>> EditVoucherTransfer(CashTransactionModel model, dynamic key);
        Task<WebApiResponse<IList<CashTransactionModel>>> GetVoucherTransfer();
        Task<WebApiResponse<CashTransactionModel>> GetVoucherTransfer(dynamic key);
        /// <summary>
        /// GetVoucherTransferSerial is overloaded on argument count. The form with no argument
        /// returns an int, and the date form returns a string. A literal null argument binds to the
        /// date form, because null converts to DateTime?.
        /// </summary>
        Task<WebApiResponse<int>> GetVoucherTransferSerial();
        Task<WebApiResponse<string>> GetVoucherTransferSerial(DateTime? voucherTransferDate);
        Task<WebApiResponse<bool>> RemoveVoucherTransfer(dynamic key);
        Task<WebApiResponse<PagingResult<CashTransactionModel>>> SearchVoucherTransferPaged(SearchCashTransactionModel srchCashTransaction);
        Task<WebApiResponse<IList<CashTransactionModel>>> SearcVoucherTransfers(SearchCashTransactionModel srchCashTransaction);

        #endregion

        #region "InvoiceCollection"
        /// <summary>
        /// Add takes a List of models and returns a List, while Edit, Get and Remove work on one
        /// model or key at a time, so even a single settlement is added inside a list.
        /// </summary>
        Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> AddInvoiceCollection(List<CashTransactionInvoiceReturnModel> models);
        Task<WebApiResponse<CashTransactionInvoiceReturnModel>> EditInvoiceCollection(CashTransactionInvoiceReturnModel model, dynamic key);
        Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> GetInvoiceCollection();
        Task<WebApiResponse<CashTransactionInvoiceReturnModel>> GetInvoiceCollection(dynamic key);
        Task<WebApiResponse<bool>> RemoveInvoiceCollection(dynamic key);
        Task<WebApiResponse<PagingResult<CashTransactionInvoiceReturnModel>>> SearchInvoiceCollectionPaged(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn);
        Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> SearcInvoiceCollections(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn);
        #endregion

        #region "InvoicePayment"
        /// <summary>
        /// As with invoice collection, payments are added as a list but edited, fetched and removed
        /// one key at a time.
        /// </summary>
        Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> AddInvoicePayment(List<CashTransactionInvoiceReturnModel> models);
        Task<WebApiResponse<CashTransactionInvoiceReturnModel>> EditInvoicePayment(CashTransactionInvoiceReturnModel model, dynamic key);
        Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> GetInvoicePayment();
        Task<WebApiResponse<CashTransactionInvoiceReturnModel>> GetInvoicePayment(dynamic key);
        Task<WebApiResponse<bool>> RemoveInvoicePayment(dynamic key);
        Task<WebApiResponse<PagingResult<CashTransactionInvoiceReturnModel>>> SearchInvoicePaymentPaged(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn);
        Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> SearcInvoicePayments(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn);

        #endregion

        #region "Dashboard Reports"

        /// <summary>
        /// requestedCount defaults to 10 in this declaration, so GetTopCustomersIndebtedness(year)
        /// called through the interface asks for ten entries.
        /// </summary>
        Task<WebApiResponse<List<ChartModel>>> GetTopCustomersIndebtedness(int financialYearCode, int requestedCount = 10);

        Task<WebApiResponse<List<ChartModel>>> GetTopSuppliersCreditBalances(int financialYearCode, int requestedCount = 10);

        /// <summary>
        /// The totals take only a financial year code, with no count, and return ChartModel lists
        /// like the top-N calls.
        /// </summary>
        Task<WebApiResponse<List<ChartModel>>> GetExpensesCategoryTotals(int financialYearCode);

        Task<WebApiResponse<List<ChartModel>>> GetBanksTotals(int financialYearCode);

        #endregion

    }
}
