/*
 * Lists privilege ids as const int fields, numbered 6001 to 6084 in one unbroken run with each
 * value used once. Because they are const, a caller in another assembly compiles the number into
 * its own code, so a changed value reaches that caller only after it is rebuilt. The run stays
 * clear of the 4001 to 4064 ids of SecurityPrivileges, the 8001 and 8101 blocks and the 9901
 * master-page id, so an id here never matches one of those.
 */
namespace Models.Base
{
    /// <summary>
    /// Privilege ids of the personal, security, request and setup screens (from 6001), as the int ids the
    /// permission attribute and CheckAuthorization take.
    /// </summary>
    public static class SecurityPrivilegeIDs
    {
        /// <summary>
        /// Ids are numbered in one sequence rather than by screen, so related ids can lie far
        /// apart: the bank account type view, delete, add and edit ids are 6001, 6012, 6055 and
        /// 6056.
        /// </summary>
        public const int BankAccountTypeView = 6001;
        public const int CountryConfigrationControl = 6002;
        public const int BackgroundEventLogin = 6003;
        public const int FollowLogExceptionFile = 6004;
        public const int CircularsDecisionEmployea = 6005;
        public const int SystemMonitoringScreens = 6006;
        /// <summary>
        /// The view, add and edit password ids run 6007 to 6009, while the save and delete password
        /// ids are 6033 and 6034 further down.
        /// </summary>
        public const int ViewPassword = 6007;
        public const int AddPassword = 6008;
        public const int EditPassword = 6009;
        public const int Contract = 6010;
        public const int AttendanceLeavingRegistrationMenu = 6011;
        public const int BankAccountTypeDelete = 6012;
        /// <summary>
        /// The general user request ids are split the same way: 6013 and 6014 here, and the
        /// delegated one at 6074.
        /// </summary>
        public const int GeneralRequestUserRequest = 6013;
        public const int GeneralRequestUserRequestSignAction = 6014;
        public const int SaveRequestSignatures = 6015;
        public const int JobOfferRequestIndex = 6016;
        public const int JobOfferRequestSendEmail = 6017;
        public const int ClientCountryLogin = 6018;
        public const int CountryConfigrationLogin = 6019;
        public const int SecurityUserSection = 6020;
        public const int BypassSecuritySectionFilter = 6021;
        public const int CompanyLicenseSetup = 6022;
        public const int BackgroundEventAdd = 6023;
        public const int BackgroundEventEdit = 6024;
        public const int BackgroundEventDelete = 6025;
        public const int SecurityGroupScreen = 6026;
        public const int LogExceptionFile = 6027;
        public const int LogExceptionFileFreeze = 6028;
        public const int LogExceptionFileManualSync = 6029;
        public const int PageReportParamSetup = 6030;
        public const int BranchLicenseSetup = 6031;
        public const int EditBranchLicenseSetup = 6032;
        public const int SavePassword = 6033;
        public const int DeletePassword = 6034;
        public const int EmployeeHealthCard = 6035;
        public const int ComprehensiveHealthInsuranceData = 6036;
        public const int Promotion = 6037;
        public const int Qualifications = 6038;
        public const int EmployeesPermissions = 6039;
        public const int SalaryDetails = 6040;
        public const int MonthlySalary = 6041;
        public const int LoanRequests = 6042;
        public const int SocialInsurance = 6043;
        public const int MedicalInsurance = 6044;
        public const int Balance = 6045;
        public const int Task = 6046;
        public const int MonthlyAttendance = 6047;
        public const int AttendancePureData = 6048;
        public const int MedicalCareData = 6049;
        public const int Vacations = 6050;
        public const int MyUserSettings = 6051;
        public const int SaveMyUserSettings = 6052;
        public const int PageSyncServiceConfigParameter = 6053;
        public const int EditSyncServiceConfigParameter = 6054;
        public const int BankAccountTypeAdd = 6055;
        public const int BankAccountTypeEdit = 6056;
        public const int PenaltyRequestRead = 6057;
        public const int PenaltyRequestCreate = 6058;
        public const int PenaltyRequestEdit = 6059;
        /// <summary>
        /// CanSkipMainTrack takes 6060 inside the penalty request run, between the edit id 6059 and
        /// the delete id 6061.
        /// </summary>
        public const int CanSkipMainTrack = 6060;
        public const int PenaltyRequestDelete = 6061;
        public const int PenaltyRequestCancel = 6062;
        public const int RequisitionFormRequest = 6063;
        public const int RequisitionFormRequest_View = 6064;
        public const int RequisitionFormRequest_Edit = 6065;
        public const int RequisitionFormRequest_Save = 6066;
        /// <summary>
        /// SecurityPrivileges also declares ProvideWorkflowAtAnyTime, with the value 4048; the two
        /// constants differ, so a caller gets 6067 or 4048 depending on which class it names, and
        /// swapping one qualifier for the other changes the id checked.
        /// </summary>
        public const int ProvideWorkflowAtAnyTime = 6067;
        public const int RequisitionFormRequest_Delete = 6068;
        public const int RequisitionFormRequest_Cancel = 6069;
        public const int ScholarshipTypes = 6070;
        public const int AddScholarshipType = 6071;
        public const int EditScholarshipTypes = 6072;
        public const int DeleteScholarshipType = 6073;
        public const int GeneralRequestUserRequestDelegated = 6074;
        public const int ScholarshipRequestSignatures = 6075;
        public const int ViewRequestSignatures = 6076;
        public const int JobOfferRequestAdd = 6077;
        public const int JobOfferRequestEdit = 6078;
        public const int JobOfferRequestAddOnBehalf = 6079;
        public const int JobOfferRequestDelete = 6080;
        public const int JobOfferRequestCancel = 6081;
        public const int RefuseAndAddNewRequest = 6082;
        public const int JobOfferReportView = 6083;
        /// <summary>
        /// 6084 is the highest id; the next free value in this run is 6085.
        /// </summary>
        public const int JobOfferReportViewWithSignature = 6084;
    }
}
