/*
 * Lists privilege ids as const int fields, 4001 to 4064, with no gaps and each value used once.
 * Because they are const, a caller in another assembly keeps its own copy of each number until it
 * is rebuilt. The block does not overlap the 6001 to 6084 ids of SecurityPrivilegeIDs, so two
 * constants with the same name in the two classes are still distinct ids.
 */
namespace Models.Base
{
    /// <summary>
    /// Privilege ids of the transaction, finance, budget and request screens (from 4001), as int constants so attribute lists take them directly.
    /// </summary>
    public static class SecurityPrivileges
    {
        /// <summary>
        /// As in SecurityPrivilegeIDs, ids are not grouped by screen: the exchange rate view, add,
        /// edit, save and delete ids are 4007, 4008, 4009, 4032 and 4033.
        /// </summary>
        public const int ViewUsersOnline = 4001;
        public const int IncomingTransactionListView = 4002;
        public const int IncomingTransactionEdit = 4003;
        public const int IncomingTransactionRelatedTransactions = 4004;
        public const int IncomingTransactionChangePriority = 4005;
        public const int IncomingTransactionSendTransactionEnquiry = 4006;
        public const int ExchangeRate = 4007;
        public const int ExchangeRateAdd = 4008;
        public const int ExchangeRateEdit = 4009;
        public const int Currency = 4010;
        public const int CurrencyAdd = 4011;
        public const int CurrencyEdit = 4012;
        public const int FinancialTransactionPosting = 4013;
        public const int GeneralPreparation = 4014;
        public const int Resources = 4015;
        public const int UpdateProjectContracts = 4016;
        public const int AcceptAndRefuse = 4017;
        public const int ResignSignatureEdit = 4018;
        public const int ApproveRequestDisclaimerSignatureApi = 4019;
        public const int ConslidatedPurchasesRequests = 4020;
        public const int ConslidatedPurchasesRequestCancel = 4021;
        /// <summary>
        /// The nine budget ids form one run, 4022 to 4030.
        /// </summary>
        public const int Read_Budget = 4022;
        public const int Write_Budget = 4023;
        public const int Modify_Budget = 4024;
        public const int Save_Budget = 4025;
        public const int Delete_Budget = 4026;
        public const int OpenClose_Budget = 4027;
        public const int CancelUnCancel_Budget = 4028;
        public const int AddBudgetSalaryDetails_Budget = 4029;
        public const int AddBudgetNumericBudgets_Budget = 4030;
        public const int IncomingTransactionList = 4031;
        public const int ExchangeRateSave = 4032;
        public const int ExchangeRateDelete = 4033;
        public const int CurrencySave = 4034;
        public const int CurrencyDelete = 4035;
        public const int FinancialTransactionPostingSave = 4036;
        public const int GeneralPreparationSave = 4037;
        public const int ResourcesSave = 4038;
        public const int ContractShowConfiguration = 4039;
        public const int UpdateContractShowConfiguration = 4040;
        public const int GuestList = 4041;
        public const int AddGuest = 4042;
        public const int Modify12Guest = 4043;
        public const int SaveGuest = 4044;
        public const int RemoveGuest = 4045;
        /// <summary>
        /// Add, Edit, Delete and Cancel carry no screen in their names; outside this class they are
        /// read as SecurityPrivileges.Add and so on, and ProvideWorkflowAtAnyTime sits at 4048
        /// between Edit and Delete.
        /// </summary>
        public const int Add = 4046;
        public const int Edit = 4047;
        /// <summary>
        /// The same name in SecurityPrivilegeIDs is 6067, so the class a caller names decides which
        /// id it checks.
        /// </summary>
        public const int ProvideWorkflowAtAnyTime = 4048;
        public const int Delete = 4049;
        public const int Cancel = 4050;
        public const int CloseRequest = 4051;
        public const int SignResignRequest = 4052;
        public const int ResignSignatureDetails = 4053;
        public const int WF_NewHireRequest = 4054;
        public const int WF_NewHireRequestList = 4055;
        public const int WF_NewHireRequestAdd = 4056;
        public const int WF_NewHireRequestSave = 4057;
        public const int WF_NewHireRequestRemove = 4058;
        public const int WF_NewHireRequestCancel = 4059;
        public const int ViewRequestDisclaimerSignatureApi = 4060;
        public const int ViewDetailsRequestDisclaimerSignatureApi = 4061;
        public const int ConslidatedPurchasesRequestAdd = 4062;
        public const int ConslidatedPurchasesRequestUpdate = 4063;
        /// <summary>
        /// 4064 is the highest id; the next free value in this run is 4065.
        /// </summary>
        public const int ConslidatedPurchasesRequestDelete = 4064;
    }
}
