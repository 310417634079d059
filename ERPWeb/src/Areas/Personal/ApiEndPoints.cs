/*
 * Holds the Personal area's relative request paths as string constants with no leading slash. Most
 * groups start with a base constant holding a prefix, and the group's other constants join that
 * prefix, a slash and an action name, so ChatGetRoom is "Chat/room" and GetEmployeeGradeList is
 * "EmployeeGrade/GetList". The HRCommon and WfCommon paths are written out in full with no base
 * constant. Every member is const, so the compiler folds the concatenations and copies the values
 * into each assembly that references them; such an assembly sees a changed value only after it is
 * rebuilt. The class has no state and no methods.
 */
using Models.ERP;
using DALTATO.Integration.Dto;
using Models.Common;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using System.ComponentModel.DataAnnotations;
using Models.Personal;
using static Models.Personal.SocialInsuranceJobModel;
using Models.AdminComm;
using Models.Base.Resources;

namespace ERPWeb.Areas.Personal
{
    /// <summary>
    /// Members are read through the type name, as in ApiEndPoints.GetTimeSheet, which resolves to
    /// "AttendanceSheet/GetTimeSheet". C# does not allow a const to be read through an instance.
    /// </summary>
    public class ApiEndPoints
    {
        //ChatController
        // Chat
        public const string Chat = "Chat";
        /// <summary>
        /// The room and messages paths use short lower-case action segments, while the other chat
        /// paths use Pascal case. Each constant's text is the path itself, so ChatGetRoom is
        /// "Chat/room" and GetMessages is "Chat/messages".
        /// </summary>
        public const string ChatGetRoom = Chat + "/room";
        public const string GetMessages = Chat + "/messages";
        public const string ReadMessage = Chat + "/ReadMessage";
        /// <summary>
        /// GetEmployeeChatRooms and NotifyFlutterUsers resolve to "Chat/GetEmployeeChatRooms" and
        /// "Chat/NotifyFlutterUsers".
        /// </summary>
        public const string GetEmployeeChatRooms = Chat + "/GetEmployeeChatRooms";
        public const string NotifyFlutterUsers = Chat + "/NotifyFlutterUsers";
        //AttendanceSheetController
        // AttendanceSheet
        public const string AttendanceSheet = "AttendanceSheet";
        /// <summary>
        /// All attendance-sheet paths share the "AttendanceSheet" prefix, as in
        /// "AttendanceSheet/SaveUserModifyAttendance" here and
        /// "AttendanceSheet/GetUserModifyAttendance" below.
        /// </summary>
        public const string SaveUserModifyAttendance = AttendanceSheet + "/SaveUserModifyAttendance";
        public const string GetTimeSheet = AttendanceSheet + "/GetTimeSheet";
        public const string GetEmployeeClosedAttandance = AttendanceSheet + "/GetEmployeeClosedAttandance";
        public const string GetClosedAttendance = AttendanceSheet + "/GetClosedAttendance";
        public const string GetUserModifyAttendance = AttendanceSheet + "/GetUserModifyAttendance";
        public const string ReOpenAttendance = AttendanceSheet + "/ReOpenAttendance";
        /// <summary>
        /// CloseAttendance and CloseAttendances differ only by a trailing s, giving
        /// "AttendanceSheet/CloseAttendance" and "AttendanceSheet/CloseAttendances", so picking the
        /// wrong one silently targets the other path.
        /// </summary>
        public const string CloseAttendance = AttendanceSheet + "/CloseAttendance";
        public const string CloseAttendances = AttendanceSheet + "/CloseAttendances";

        // ShiftsType
        //ShiftsType
        //ShiftsTypeController
        public const string ShiftsType = "ShiftsType";
        /// <summary>
        /// The shift-type base is "ShiftsType", with an s after Shift, so this path is
        /// "ShiftsType/GetShiftTypesBySections".
        /// </summary>
        public const string GetShiftTypesBySections = ShiftsType + "/GetShiftTypesBySections";
        public const string GetShiftTypesAttendance = ShiftsType + "/GetShiftTypesAttendance";
        //SocialInsuranceJobController
        public const string SocialInsuranceJob = "SocialInsuranceJob";
        /// <summary>
        /// Many groups end in the same "/GetList" action, as "SocialInsuranceJob/GetList" does
        /// here. Only the prefix tells these paths apart, so a list constant copied into a new
        /// group must be joined to that group's own base.
        /// </summary>
        public const string GetSocialInsuranceJobSearch = SocialInsuranceJob + "/GetSocialInsuranceJobSearch";
        public const string GetSocialInsuranceJobList = SocialInsuranceJob + "/GetList";
        //EmployeeGradeController
        public const string EmployeeGrade = "EmployeeGrade";
        public const string GetEmployeeGradeSearch = EmployeeGrade + "/GetEmployeeGradeSearch";
        public const string GetEmployeeGradeList = EmployeeGrade + "/GetList";
        //ReligionController
        public const string Religion = "Religion";
        public const string GetReligionsSearch = Religion + "/GetReligionsSearch";
        public const string GetReligionList = Religion + "/GetList";
         //HolidaysMapController
        public const string HolidaysMap = "HolidaysMap";
        /// <summary>
        /// The search action repeats the group name, giving "HolidaysMap/GetHolidaysMapSearch", and
        /// the list path is "HolidaysMap/GetList".
        /// </summary>
        public const string GetHolidaysMapSearch = HolidaysMap + "/GetHolidaysMapSearch";
        public const string GetHolidaysMapList = HolidaysMap + "/GetList";
        //Guest
        public const string Guest = "Guest";
        public const string GetGuestSearch = Guest + "/GetGuestSearch";
        public const string GetGuestList = Guest + "/GetList";
        //PenaltyCategories
        public const string PenaltyCategories = "PenaltyCategories";
        public const string GetPenaltyCategoriesSearch = PenaltyCategories + "/GetPenaltyCategoriesSearch";
        public const string GetPenaltyCategoriesList = PenaltyCategories + "/GetList";
        /// <summary>
        /// This next-serial path puts the group name into the action,
        /// "PenaltyCategories/GetPenaltyCategoriesNextSerial", while Cities, Contract and several
        /// later groups use a bare "/GetNextSerial". The action part is never derived from the
        /// prefix, so each one has to be copied exactly.
        /// </summary>
        public const string GetPenaltyCategoriesNextSerial = PenaltyCategories + "/GetPenaltyCategoriesNextSerial";
        //PenaltiesListController
        public const string PenaltiesList = "PenaltiesList";
        /// <summary>
        /// The constant's name has "Lists" but its action text does not, so the value is
        /// "PenaltiesList/GetPenaltiesListSearch".
        /// </summary>
        public const string GetPenaltiesListsSearch = PenaltiesList + "/GetPenaltiesListSearch";
        public const string GetPenaltiesListList = PenaltiesList + "/GetList";
        public const string GetPenaltiesListNextSerial = PenaltiesList + "/GetPenaltiesListNextSerial";
        /// <summary>
        /// GetPenaltiesListWithDescription resolves to
        /// "PenaltiesList/GetPenaltiesListWithDescription".
        /// </summary>
        public const string GetPenaltiesListWithDescription = PenaltiesList + "/GetPenaltiesListWithDescription";
        //BusDirectionsController
        public const string BusDirections = "BusDirections";
        public const string GetBusDirectionsSearch = BusDirections + "/GetBusDirectionsSearch";
        /// <summary>
        /// Bus directions and cities spell out their list actions,
        /// "BusDirections/GetBusDirectionsList" and "Cities/GetCitiesList", instead of using the
        /// shared "/GetList".
        /// </summary>
        public const string GetBusDirectionsList = BusDirections + "/GetBusDirectionsList";
        //CitiesController
        public const string Cities = "Cities";
        public const string GetCitiesSearch = Cities + "/GetCitiesSearch";
        public const string GetCitiesList = Cities + "/GetCitiesList";
        /// <summary>
        /// Despite its bus-direction name, this constant is joined to the Cities base, so its value
        /// is "Cities/GetListGroupBusDirection".
        /// </summary>
        public const string GetListGroupBusDirection = Cities + "/GetListGroupBusDirection";
        /// <summary>
        /// The name GetNextSerial carries no group, yet its value is "Cities/GetNextSerial". Other
        /// groups use prefixed constant names for their next-serial paths.
        /// </summary>
        public const string GetNextSerial = Cities + "/GetNextSerial";
        //ContractGroup
        public const string ContractGroup = "ContractGroup";
        /// <summary>
        /// ContractGroup and Contract are separate prefixes, giving "ContractGroup/GetList" and
        /// "Contract/GetList".
        /// </summary>
        public const string GetContractGroupSearch = ContractGroup+ "/GetContractGroupSearch";
        public const string GetContractGroupList = ContractGroup + "/GetList";
        //Contract
        public const string Contract = "Contract";
        public const string GetContractSearch = Contract + "/GetContractSearch";
        public const string GetContractList = Contract + "/GetList";
        public const string GetContractNextSerial = Contract + "/GetNextSerial";
        //HealthIDType
        public const string HealthIDType = "HealthIDType";
        public const string GetHealthIDTypeSearch = HealthIDType  + "/GetHealthIDTypeSearch";
        public const string GetHealthIDTypeList = HealthIDType + "/GetList";
        //InsurerType
        public const string InsurerType = "InsurerTypes";
        /// <summary>
        /// The base value is the plural "InsurerTypes" although the constant is InsurerType, so
        /// this resolves to "InsurerTypes/GetInsurerTypesSearch" and the list to
        /// "InsurerTypes/GetList".
        /// </summary>
        public const string GetInsurerTypeSearch = InsurerType + "/GetInsurerTypesSearch";
        public const string GetInsurerTypeList = InsurerType + "/GetList";
        //HealthInsuranceType
        public const string HealthInsuranceType = "HealthInsuranceType";
        public const string GetHealthInsuranceTypeSearch = HealthInsuranceType + "/GetHealthInsuranceTypeSearch";
        /// <summary>
        /// This group has a search path and "HealthInsuranceType/GetHealthInsuranceType" but no
        /// "/GetList" path. InvestigationRelatedType below follows the same shape.
        /// </summary>
        public const string GetHealthInsuranceType = HealthInsuranceType + "/GetHealthInsuranceType";
        //DocumentsTypes
        public const string DocumentsTypes = "DocumentsTypes";
        public const string GetDocumentsTypesSearch = DocumentsTypes + "/GetDocumentsTypesSearch";
        /// <summary>
        /// Document types have search, list and next-serial paths, for example
        /// "DocumentsTypes/GetDocumentsTypesNextSerial".
        /// </summary>
        public const string GetDocumentsTypesList = DocumentsTypes + "/GetList";
        public const string GetDocumentsTypesNextSerial = DocumentsTypes + "/GetDocumentsTypesNextSerial";
        //InvestigationRelatedType
        public const string InvestigationRelatedType = "InvestigationRelatedType";
        public const string GetInvestigationRelatedTypeSearch = InvestigationRelatedType + "/GetInvestigationRelatedTypeSearch";
        public const string GetInvestigationRelatedType = InvestigationRelatedType + "/GetInvestigationRelatedType";
        //MilitaryController
        public const string Military = "Military";
        public const string GetMilitarySearch = Military + "/GetMilitarySearch";
        public const string GetMilitaryList = Military + "/GetList";
        /// <summary>
        /// The military next-serial path repeats the group name, giving
        /// "Military/GetMilitaryNextSerial".
        /// </summary>
        public const string GetMilitaryNextSerial = Military + "/GetMilitaryNextSerial";
        //PromotionReason
        public const string PromotionReason = "PromotionReason";
        public const string GetPromotionReasonSearch = PromotionReason + "/GetPromotionReasonSearch";
        public const string GetPromotionReasonList = PromotionReason + "/GetList";
        //Nationality
        public const string Nationality = "Nationality";
        public const string GetNationalitySearch = Nationality + "/GetNationalitySearch";
        public const string GetNationalityList = Nationality + "/GetList";
        /// <summary>
        /// Nationality uses the prefixed next-serial form, "Nationality/GetNationalityNextSerial".
        /// </summary>
        public const string GetNationalityNextSerial = Nationality + "/GetNationalityNextSerial";
        //Restaurant
        public const string Restaurant = "Restaurant";
        public const string GetRestaurantSearch = Restaurant + "/GetRestaurantSearch";
        /// <summary>
        /// Restaurant has only search and list paths: "Restaurant/GetRestaurantSearch" and
        /// "Restaurant/GetList".
        /// </summary>
        public const string GetRestaurantList = Restaurant + "/GetList";
     
        //WorkQuitTypesController
        public const string WorkQuitTypes = "WorkQuitTypes";
        public const string GetWorkQuitTypesSearch = WorkQuitTypes + "/GetWorkQuitTypesSearch";
        public const string GetWorkQuitTypesList = WorkQuitTypes + "/GetList";
        public const string GetWorkQuitTypesNextSerial = WorkQuitTypes + "/GetWorkQuitTypesNextSerial";

        //RelativeTypesController
        public const string RelativeTypes = "RelativeTypes";
        public const string GetRelativeTypesSearch = RelativeTypes + "/GetRelativeTypesSearch";
        public const string GetRelativeTypesList = RelativeTypes + "/GetList";
        /// <summary>
        /// The next-serial action here is singular, "RelativeTypes/GetRelativeTypeNextSerial",
        /// while the base and search action are plural.
        /// </summary>
        public const string GetRelativeTypeNextSerial = RelativeTypes + "/GetRelativeTypeNextSerial";

        //MedicalTypeController
        public const string MedicalType = "MedicalType";
        public const string GetMedicalTypeSearch = MedicalType + "/GetMedicalTypeSearch";
        public const string GetMedicalTypeList = MedicalType + "/GetList";
        //VacationTypeController
        public const string VacationType = "VacationType";
        public const string GetVacationTypeSearch = VacationType + "/GetVacationTypeSearch";
        public const string GetVacationTypeList = VacationType + "/GetList";
        public const string GetNextSerialVacationType = VacationType + "/GetNextSerial";
        /// <summary>
        /// This attendance lookup sits under the vacation-type base, giving
        /// "VacationType/GetVacationTypesAttendance". The similar shift lookup lives under
        /// ShiftsType.
        /// </summary>
        public const string GetVacationTypesAttendance = VacationType + "/GetVacationTypesAttendance";

        //DayRateController
        public const string DayRate = "DayRate";
        public const string GetDayRateSearch = DayRate + "/GetDayRateSearch";
        public const string GetDayRateList = DayRate + "/GetList";
        public const string GetNextSerialDayRate = DayRate + "/GetNextSerial";
        /// <summary>
        /// DayRate has four paths, and this one resolves to "DayRate/GetDayRateLabelList".
        /// </summary>
        public const string GetDayRateLabelList = DayRate + "/GetDayRateLabelList";

        //VacationCollectTypeController
        public const string VacationCollectType = "VacationCollectType";
        public const string GetVacationCollectTypeSearch = VacationCollectType + "/GetDayRateSearch";
        public const string GetVacationCollectTypeList = VacationCollectType + "/GetList";
        /// <summary>
        /// These two groups use the bare next-serial action, giving
        /// "VacationCollectType/GetNextSerial" and, below, "CentralVacationType/GetNextSerial".
        /// </summary>
        public const string GetNextSerialVacationCollectType = VacationCollectType + "/GetNextSerial";
        //CentralVacationTypeController
        public const string CentralVacationType = "CentralVacationType";
        public const string GetCentralVacationTypeSearch = CentralVacationType + "/GetDayRateSearch";
        public const string GetCentralVacationTypeList = CentralVacationType + "/GetList";
        public const string GetNextSerialCentralVacationType = CentralVacationType + "/GetNextSerial";

        //ResignationReason
        public const string ResignationReason = "ResignationReason";
        public const string GetResignationReasonSearch = ResignationReason + "/GetResignationReasonSearch";
        public const string GetResignationReasonList = ResignationReason + "/GetList";
        /// <summary>
        /// The resignation and general-terminated-reason groups put the whole group name after
        /// GetNextSerial, for example "ResignationReason/GetNextSerialResignationReason".
        /// </summary>
        public const string GetNextSerialResignationReason = ResignationReason + "/GetNextSerialResignationReason";
        //GeneralTerminatedReason
        public const string GeneralTerminatedReason = "GeneralTerminatedReason";
        public const string GetGeneralTerminatedReasonSearch = GeneralTerminatedReason + "/GetGeneralTerminatedReasonSearch";
        public const string GetGeneralTerminatedReasonList = GeneralTerminatedReason + "/GetList";
        public const string GetNextSerialGeneralTerminatedReason = GeneralTerminatedReason + "/GetNextSerialGeneralTerminatedReason";
        // Keeping
        public const string Keeping = "Keeping";
        public const string GetKeepingSearch = Keeping + "/GetKeepingSearch";
        /// <summary>
        /// This lookup resolves to "Keeping/GetKeepingByEmployeeCode". Any employee code has to be
        /// supplied by the caller outside this path text.
        /// </summary>
        public const string GetKeepingByEmployeeCode = Keeping + "/GetKeepingByEmployeeCode";
        public const string GetNextSerialKeeping = Keeping + "/GetNextSerialKeeping";
        //HealthCard
        public const string HealthCard = "HealthCard";
        /// <summary>
        /// HealthCard, EmployeeHealthIDCard and EmployeeCriminalInvestigation each define only a
        /// search path, such as "HealthCard/GetHealthCardSearch".
        /// </summary>
        public const string GetHealthCardSearch = HealthCard + "/GetHealthCardSearch";

        //EmployeeHealthIDCard
        public const string EmployeeHealthIDCard = "EmployeeHealthIDCard";
        public const string GetEmployeeHealthIDCardSearch = EmployeeHealthIDCard + "/GetEmployeeHealthIDCardSearch";

        //EmployeeCriminalInvestigation
        public const string EmployeeCriminalInvestigation = "EmployeeCriminalInvestigation";
        public const string GetEmployeeCriminalInvestigationSearch = EmployeeCriminalInvestigation + "/GetEmployeeCriminalInvestigationSearch";

        //KeepingType
        public const string KeepingType = "KeepingType";
        public const string GetKeepingTypeSearch = KeepingType + "/GetKeepingTypeSearch";
        /// <summary>
        /// This list constant is named KeepingTypeGetList rather than starting with Get. Its value
        /// is "KeepingType/GetList".
        /// </summary>
        public const string KeepingTypeGetList = KeepingType + "/GetList";
        public const string GetNextSerialKeepingType = KeepingType + "/GetNextSerialKeepingType";


         //ChangeMaritalStatusController
        public const string ChangeMaritalStatus = "ChangeMaritalStatus";
        /// <summary>
        /// ChangeMaritalStatus, LaporOfficeReceipt and MilitaryData name their search action
        /// GetAllSearch, so the values are like "ChangeMaritalStatus/GetAllSearch". Their constant
        /// names also drop the leading Get.
        /// </summary>
        public const string ChangeMaritalStatusSearch = ChangeMaritalStatus + "/GetAllSearch";
        public const string GetNextSerialChangeMaritalstatus = ChangeMaritalStatus + "/GetNextSerialChangeMaritalstatus";
        /// <summary>
        /// GetEmployeeMaritalStatus resolves to "ChangeMaritalStatus/GetEmployeeMaritalStatus".
        /// </summary>
        public const string GetEmployeeMaritalStatus = ChangeMaritalStatus + "/GetEmployeeMaritalStatus";
        
        //LaporOfficeReceipt
        public const string LaporOfficeReceipt = "LaporOfficeReceipt";
        public const string LaporOfficeReceiptSearch = LaporOfficeReceipt + "/GetAllSearch";


        //MilitaryData
        public const string MilitaryData = "MilitaryData";
        public const string MilitaryDataSearch = MilitaryData + "/GetAllSearch";


        public const string Faculty = "Faculty";
        /// <summary>
        /// Faculty has only search and list paths, unlike the education groups that follow, which
        /// also have next-serial paths.
        /// </summary>
        public const string GetFacultySearch = Faculty + "/GetFacultySearch";
        public const string GetFacultyList = Faculty + "/GetList";
        //FineSpecialization
        public const string FineSpecialization = "FineSpecialization";
        public const string GetFineSpecializationSearch = FineSpecialization + "/GetFineSpecializationSearch";
        public const string GetFineSpecializationList = FineSpecialization + "/GetList";
        public const string GetNextSerialFineSpecialization = FineSpecialization + "/GetNextSerialFineSpecialization";
        //Language
        public const string Language = "Language";
        public const string GetLanguageSearch = Language + "/GetLanguageSearch";
        public const string GetLanguageList = Language + "/GetList";
        public const string GetNextSerialLanguage = Language + "/GetNextSerialLanguage";
        //Specialization
        public const string Specialization = "Specialization";
        public const string GetSpecializationSearch = Specialization + "/GetSpecializationSearch";
        public const string GetSpecializationList = Specialization + "/GetList";
        public const string GetNextSerialSpecialization = Specialization + "/GetNextSerialSpecialization";
        //University
        public const string University = "University";
        public const string GetUniversitySearch = University + "/GetUniversitySearch";
        public const string GetUniversityList = University + "/GetList";
        public const string GetNextSerialUniversity = University + "/GetNextSerialUniversity";
        //Qualification
        public const string Qualification = "Qualification";
        public const string GetQualificationSearch = Qualification + "/GetQualificationSearch";
        public const string GetQualificationList = Qualification + "/GetList";
        /// <summary>
        /// Qualification uses the bare "Qualification/GetNextSerial", while Grade, University and
        /// the other nearby groups put the group name into the action.
        /// </summary>
        public const string GetNextSerialQualification = Qualification + "/GetNextSerial";
        //Grade
        public const string Grade = "Grade";
        public const string GetGradeSearch = Grade + "/GetGradeSearch";
        public const string GetGradeList = Grade + "/GetList";
        public const string GetNextSerialGrade = Grade + "/GetNextSerialGrade";

        //VacationCalculationMethods
        public const string VacationCalculationMethods = "VacationCalculationMethods";
        /// <summary>
        /// The vacation-calculation-method paths repeat the full group name in both actions, for
        /// example "VacationCalculationMethods/GetVacationCalculationMethodsNextSerial" is not the
        /// value. The actual value is
        /// "VacationCalculationMethods/GetNextSerialVacationCalculationMethods".
        /// </summary>
        public const string GetVacationCalculationMethodsSearch = VacationCalculationMethods + "/GetVacationCalculationMethodsSearch";
        public const string GetVacationCalculationMethodsList = VacationCalculationMethods + "/GetList";
        public const string GetNextSerialVacationCalculationMethods = VacationCalculationMethods + "/GetNextSerialVacationCalculationMethods";
        //TimeScheduleType
        public const string TimeScheduleType = "TimeScheduleType";
        public const string GetTimeScheduleTypeSearch = TimeScheduleType + "/GetTimeScheduleTypeSearch";
        public const string GetTimeScheduleTypeList = TimeScheduleType + "/GetList";
        public const string GetNextSerialTimeScheduleType = TimeScheduleType + "/GetNextSerialTimeScheduleType";
       //HRCommonController
        public const string GetMainGrade = "HRCommon/GetMainGrade";
        public const string GetEducationTypeList = "HRCommon/GetEducationTypeList";

        //Gender
        public const string GetGender = "HRCommon/GetGender";
        //RepeatVacationType
        public const string GetRepeatVacationType = "HRCommon/GetRepeatVacationType";
       
        //CalcVacationYearlyFrom
        public const string GetCalcVacationYearlyFrom = "HRCommon/GetCalcVacationYearlyFrom";
        //CalculateAccord
        public const string GetCalculateAccord = "HRCommon/GetCalculateAccord";
        //PostingBalance
        public const string GetPostingBalance = "HRCommon/GetPostingBalance";
        //CalculateWay
        public const string GetCalculateWay = "HRCommon/GetCalculateWay";
        //InsuranceLocal
        public const string GetInsuranceLocal = "HRCommon/GetInsuranceLocal";
        /// <summary>
        /// GetClosingMonthAndYear and GetNextClosingMonthAndYear are two separate paths,
        /// "HRCommon/GetClosingMonthAndYear" and "HRCommon/GetNextClosingMonthAndYear".
        /// </summary>
        public const string GetClosingMonthAndYear = "HRCommon/GetClosingMonthAndYear";
        public const string GetNextClosingMonthAndYear = "HRCommon/GetNextClosingMonthAndYear";
        //Abate
        public const string GetAbate = "HRCommon/GetAbate";
        //Voluntary
        public const string GetVoluntary = "HRCommon/GetVoluntary";
        //SalaryPaymentMethod
        public const string GetSalaryPaymentMethod = "HRCommon/GetSalaryPaymentMethod";
        //GetExpirationDurationDocument
        public const string GetExpirationDurationDocument = "HRCommon/GetExpirationDurationDocument";
        //GetDocumentationDone
        public const string GetDocumentationDone = "HRCommon/GetDocumentationDone";
        //GetAllPositionsBySectionCode
        public const string GetAllPositionsBySectionCode = "HRCommon/GetAllPositionsBySectionCode";



        //InsuranceType
        public const string InsuranceType = "InsuranceType";
        /// <summary>
        /// Insurance types follow the search, list and prefixed next-serial pattern, giving
        /// "InsuranceType/GetNextSerialInsuranceType".
        /// </summary>
        public const string GetInsuranceTypeSearch = InsuranceType + "/GetInsuranceTypeSearch";
        public const string GetInsuranceTypeList = InsuranceType + "/GetList";
        public const string GetNextSerialInsuranceType = InsuranceType + "/GetNextSerialInsuranceType";

        //EmployeeController
        public const string Employee = "Employee";
        /// <summary>
        /// Besides search and list, the Employee group holds calculation paths. CalcMonthlyTax,
        /// CalcMonthlyInsurance and CalculateSocialInsurance mix the Calc and Calculate forms, and
        /// each value keeps its own form, as in "Employee/CalculateSocialInsurance".
        /// </summary>
        public const string GetEmployeeSearch = Employee + "/GetEmployeeSearch";
        public const string GetNextFileNumber = Employee + "/GetNextFileNumber";
        public const string GetSalaryDetails = Employee + "/GetSalaryDetails";
        public const string CalcMonthlyTax = Employee + "/CalcMonthlyTax";
        public const string CalcMonthlyInsurance = Employee + "/CalcMonthlyInsurance";
        public const string CalculateSocialInsurance = Employee + "/CalculateSocialInsurance";
        public const string GetEmployeeList = Employee + "/GetList";
        /// <summary>
        /// GetEmployeesBySectionAndFilter resolves to "Employee/GetEmployeesBySectionAndFilter".
        /// </summary>
        public const string GetEmployeesBySectionAndFilter = Employee + "/GetEmployeesBySectionAndFilter";

        
        /// <summary>
        /// The WfCommon paths are full literals like the HRCommon ones. This one resolves to
        /// "WfCommon/GetCountryConfigrations" exactly as spelled.
        /// </summary>
        public const string GetCountryConfigrations = "WfCommon/GetCountryConfigrations";

        public const string EmployeeResignation = "EmployeeResignation";
        /// <summary>
        /// EmployeeResignation has only a search path,
        /// "EmployeeResignation/GetEmployeeResignationSearch".
        /// </summary>
        public const string GetEmployeeResignationSearch = EmployeeResignation + "/GetEmployeeResignationSearch";
        
        /// <summary>
        /// This is a second WfCommon literal, giving "WfCommon/GetBranchPostionsbySection" exactly
        /// as spelled.
        /// </summary>
        public const string GetBranchPostionsbySection = "WfCommon/GetBranchPostionsbySection";

        //Penalties
        public const string Penalties = "Penalties";
        public const string GetPenaltiesSearch = Penalties + "/GetPenaltiesSearch";
        public const string GetNextSerialPenalties = Penalties + "/GetNextSerialPenalties";
        public const string GetPenaltiesByEmployeeCode = Penalties + "/GetPenaltiesByEmployeeCode";
        public const string GetEmployeePenaltyLevel = Penalties + "/GetEmployeePenaltyLevel";
        /// <summary>
        /// The penalty lookups by employee resolve to paths such as
        /// "Penalties/GetEmployeePenaltyLevel" and "Penalties/GetEmployeePenaltyComprehensiveData".
        /// </summary>
        public const string GetEmployeePenaltyComprehensiveData = Penalties + "/GetEmployeePenaltyComprehensiveData";
        //Promotion
        public const string Promotion = "Promotion";
        public const string GetPromotionSearch = Promotion + "/GetPromotionSearch";
        public const string GetPromotionForNew = Promotion + "/GetPromotionForNew";
        public const string GetPromotion = Promotion + "/GetPromotion";
        /// <summary>
        /// The Promotion group holds the check named for the change-department status,
        /// "Promotion/CheckExistingOpenChangeDepartmentStatus". ChangeDepartmentStatus holds
        /// "ChangeDepartmentStatus/CheckExistingOpenPromotion".
        /// </summary>
        public const string CheckExistingOpenChangeDepartmentStatus = Promotion + "/CheckExistingOpenChangeDepartmentStatus";
        //ChangeDepartmentStatus
        public const string ChangeDepartmentStatus = "ChangeDepartmentStatus";
        public const string GetChangeDepartmentStatusSearch = ChangeDepartmentStatus + "/GetChangeDepartmentStatusSearch";
        /// <summary>
        /// The ForNew and plain get paths resolve to
        /// "ChangeDepartmentStatus/GetChangeDepartmentStatusForNew" and
        /// "ChangeDepartmentStatus/GetChangeDepartmentStatus".
        /// </summary>
        public const string GetChangeDepartmentStatusForNew = ChangeDepartmentStatus + "/GetChangeDepartmentStatusForNew";
        public const string GetChangeDepartmentStatus = ChangeDepartmentStatus + "/GetChangeDepartmentStatus";
        public const string CheckExistingOpenPromotion = ChangeDepartmentStatus + "/CheckExistingOpenPromotion";
        
        //LeaveTransaction
        public const string LeaveTransaction = "LeaveTransaction";
        public const string GetLeaveTransactionSearch = LeaveTransaction + "/GetLeaveTransactionSearch";
        public const string GetNextSerialLeaveTransaction = LeaveTransaction + "/GetNextSerialLeaveTransaction";
        public const string GetPreviousLeaveTransaction = LeaveTransaction + "/GetPreviousLeaveTransaction";
        /// <summary>
        /// The balance lookup is joined to the leave-transaction base, giving
        /// "LeaveTransaction/GetPreviousVacationSpecialBalance".
        /// </summary>
        public const string GetPreviousVacationSpecialBalance = LeaveTransaction + "/GetPreviousVacationSpecialBalance";

        
        /// <summary>
        /// This path also uses the LeaveTransaction base, giving
        /// "LeaveTransaction/GetEmployeeLeaveTransactionComprehensiveData".
        /// </summary>
        public const string GetEmployeeLeaveTransactionComprehensiveData = LeaveTransaction + "/GetEmployeeLeaveTransactionComprehensiveData";
        

        //ContractsRenewal
        public const string ContractsRenewal = "ContractsRenewal";
        public const string GetContractsRenewalSearch = ContractsRenewal + "/GetContractsRenewalSearch";
        public const string GetContractsRenewalByEmployeeCode = ContractsRenewal + "/GetContractsRenewalByEmployeeCode";
        /// <summary>
        /// SaveDocumentationDone is a ContractsRenewal path,
        /// "ContractsRenewal/SaveDocumentationDone". The similarly named GetDocumentationDone is an
        /// HRCommon literal.
        /// </summary>
        public const string SaveDocumentationDone = ContractsRenewal + "/SaveDocumentationDone";
    }



}
