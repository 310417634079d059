/*
 * Eighty privilege ids, numbered 1 to 80 with no gaps or repeats, with the names sorted in ordinal
 * string order. Because the members are const, each use is copied into the calling assembly when
 * that assembly is compiled, so a changed number reaches other projects only after they are
 * rebuilt. Several features share one set of suffixes (Add, Edit, Delete and a List, Read or
 * ShowList entry, sometimes with Save), so a feature's ids sit next to each other.
 */
namespace Models.Security
{
    /// <summary>
    /// Privilege ids as int constants, so attribute lists take them directly.
    /// </summary>
    public static class SecurityPrivilegeEnum
    {
        /// <summary>
        /// The plain Add (1), Delete (10) and Edit (17) ids are spread apart by the name order
        /// rather than grouped.
        /// </summary>
        public const int Add = 1;
        public const int AddUserAuthority = 2;
        public const int AdminCommPrivilege = 3;
        public const int AllowEditAndDeletePreviousTask = 4;
        /// <summary>
        /// Category_ (5-9) and Project_ (49-53) use the same five suffixes: Add, Delete, Edit, Read
        /// and Save.
        /// </summary>
        public const int Category_Add = 5;
        public const int Category_Delete = 6;
        public const int Category_Edit = 7;
        public const int Category_Read = 8;
        public const int Category_Save = 9;
        public const int Delete = 10;
        public const int DeleteUserAuthority = 11;
        /// <summary>
        /// DiscountType_ adds SetDefault and uses List where Category_ uses Read.
        /// </summary>
        public const int DiscountType_Add = 12;
        public const int DiscountType_Delete = 13;
        public const int DiscountType_Edit = 14;
        public const int DiscountType_List = 15;
        public const int DiscountType_SetDefault = 16;
        public const int Edit = 17;
        public const int EditUserAuthority = 18;
        public const int EmailTemplateAdd = 19;
        public const int EmailTemplateEdit = 20;
        public const int EmailTemplateView = 21;
        public const int EmployeeDelete = 22;
        public const int EmployeeGradeAdd = 23;
        public const int EmployeeGradeDelete = 24;
        public const int EmployeeGradeEdit = 25;
        public const int EmployeeGradeGridView = 26;
        public const int EmployeeResignationAdd = 27;
        public const int EmployeeResignationDelete = 28;
        public const int EmployeeResignationEdit = 29;
        public const int EmployeeResignationSave = 30;
        public const int EmployeeResignationShowList = 31;
        /// <summary>
        /// One id each for adding, editing and viewing the task force request under HR signatures.
        /// </summary>
        public const int HRSignatures_TaskForceRequest_Add_TaskForceRequest = 32;
        public const int HRSignatures_TaskForceRequest_Edit_TaskForceRequest = 33;
        public const int HRSignatures_TaskForceRequest_View_TaskForceRequest = 34;
        public const int JobOfferAcceptance = 35;
        public const int JobOfferAcceptanceOrRejection = 36;
        public const int JobOfferRejection = 37;
        public const int JobOfferReport = 38;
        public const int JobOfferReportWithSignature = 39;
        public const int MilitaryData = 40;
        public const int MilitaryDataAdd = 41;
        public const int MilitaryDataDelete = 42;
        public const int MilitaryDataEdit = 43;
        public const int PI_DislikesConsolidatedDashboard_List = 44;
        public const int PersonellAdd = 45;
        public const int PersonellApprove = 46;
        public const int PersonellEdit = 47;
        public const int PersonellView = 48;
        public const int Project_Add = 49;
        public const int Project_Delete = 50;
        public const int Project_Edit = 51;
        public const int Project_Read = 52;
        public const int Project_Save = 53;
        public const int PromotionAdd = 54;
        public const int PromotionDelete = 55;
        public const int PromotionEdit = 56;
        public const int PromotionShowList = 57;
        public const int ResignationReasonAdd = 58;
        public const int ResignationReasonDelete = 59;
        public const int ResignationReasonEdit = 60;
        public const int ResignationReasonSave = 61;
        public const int ResignationReasonShowList = 62;
        public const int SalesDashboard_List = 63;
        public const int SalesDashboard_Print = 64;
        public const int SalesDashboard_View = 65;
        public const int SaveAdminCommPrivilege = 66;
        public const int SaveUserAuthority = 67;
        public const int UserArchiveSection_Edit = 68;
        public const int UserArchiveSection_Save = 69;
        public const int UserAuthorityQuery = 70;
        /// <summary>
        /// The last ten ids, 71 to 80, are all View privileges.
        /// </summary>
        public const int ViewAwardType = 71;
        public const int ViewCommitteeType = 72;
        public const int ViewCurricularActivityType = 73;
        public const int ViewFundStatus = 74;
        public const int ViewPGSupervision = 75;
        public const int ViewProfDevCommunityServiceType = 76;
        public const int ViewPublicationType = 77;
        public const int ViewResearchProfileType = 78;
        public const int ViewScientificActivityType = 79;
        public const int ViewStructInstCapBuildExpansionActivity = 80;
    }
}
