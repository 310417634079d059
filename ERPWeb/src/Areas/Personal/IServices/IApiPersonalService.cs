/*
 * Declares the asynchronous contract for the Personal area's operations: chat, attendance and
 * timesheets, many lookup tables, employee records, and employee transactions such as penalties,
 * promotions, leave, keeping, health cards, contract renewals, marital status, work cube and
 * military data. Every member returns a Task of WebApiResponse<T>, so a caller awaits the call and
 * then reads the payload out of the wrapper rather than receiving a bare value. Most lookup groups
 * repeat one shape: a full list, a paged _Read that takes a search model and returns PagingResult,
 * a single get by key, add, edit by model and key, remove returning bool, and often a next-serial
 * query. The last three groups use a different shape, with int ids and int results. The interface
 * holds no state and sets no call order of its own.
 */
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Base;
using Models.Personal.PersonalApi;
using Models.Personal;
using Models.HR;
using Models.Personal.Chat;
using Models.Personal.AttendanceApi;
using Models.Personal.BasicData.Educational;
using System;

namespace ERPWeb.Areas.Personal.IServices
{
    /// <summary>
    /// Every implementing class must supply each member, including the overload pairs of
    /// GetEmployee, GetPromotion and GetChangeDepartmentStatus, so adding or changing a signature
    /// here stops every implementation from compiling until it matches.
    /// </summary>
    public interface IApiPersonalService
    {
        // Chat Services
        Task<WebApiResponse<ChatRoomModel>> ChatGetRoom(int managerId, int employeeId);
        /// <summary>
        /// The room id is a plain int. ChatGetRoom just above takes a manager id first and an
        /// employee id second, and because both are int, a call with the pair swapped still
        /// compiles and passes the wrong values.
        /// </summary>
        Task<WebApiResponse<List<ChatRoomMessageModel>>> GetMessages(int roomId);
        /// <summary>
        /// Besides the room, sender and text, this member and NotifyFlutterUsers take a string and
        /// a string-to-string dictionary named for headers. Unlike the lookup members, the caller
        /// must have both at hand on every call.
        /// </summary>
        Task<WebApiResponse<ChatRoomMessageModel>> SendMessage(int chatRoomCode, int senderCode, string text, string clientApiPersonal, Dictionary<string, string> headersDictionary);
        /// <summary>
        /// Three int codes sit next to each other here (room, sender, receiver), so the compiler
        /// cannot catch them being passed in the wrong order. sentAt is an argument, so the
        /// timestamp comes from the caller.
        /// </summary>
        Task<WebApiResponse<ChatRoomMessageModel>> NotifyFlutterUsers(int chatRoomCode, int senderCode, int receiverEmployeeCode, string text, DateTime sentAt, string clientApiPersonal, Dictionary<string, string> headersDictionary);
        /// <summary>
        /// Takes one message code and returns a DateTime in the wrapper, not a message model.
        /// </summary>
        Task<WebApiResponse<DateTime>> ReadMessage(int chatRoomMessageCode);
        /// <summary>
        /// Keyed by employee code, it returns ChatRoomSummaryDto items from the integration DTO
        /// namespace. This is a different type from the ChatRoomModel that ChatGetRoom returns.
        /// </summary>
        Task<WebApiResponse<List<ChatRoomSummaryDto>>> GetEmployeeChatRooms(int employeeCode);

        // Attendance
        Task<WebApiResponse<List<TimeSheetModel>>> GetTimeSheet(SearchTimeSheetModel search);
        /// <summary>
        /// Takes the same SearchTimeSheetModel as GetTimeSheet but returns employee models instead
        /// of timesheet rows. ReOpenAttendance and CloseAttendances take that search type too, so
        /// one filter object can drive reading, closing and reopening.
        /// </summary>
        Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployeeClosedAttandance(SearchTimeSheetModel search);
        /// <summary>
        /// The parameter name is PascalCase, so a caller that uses a named argument must write
        /// SecurityUserCodes: exactly. Renaming it here breaks those call sites even though
        /// positional calls are unaffected.
        /// </summary>
        Task<WebApiResponse<List<UserModifyAttendanceModel>>> GetUserModifyAttendance(List<int> SecurityUserCodes);
        /// <summary>
        /// Accepts any IEnumerable, so either a List or a LINQ query fits, and it returns an
        /// IEnumerable. SaveUserModifyAttendance below uses List for both its input and its output.
        /// </summary>
        Task<WebApiResponse<IEnumerable<TimeSheetModel>>> AttendanceSheetSave(IEnumerable<TimeSheetModel> models);
        Task<WebApiResponse<List<UserModifyAttendanceModel>>> SaveUserModifyAttendance(List<UserModifyAttendanceModel> models);
        /// <summary>
        /// Returns CloseAttendanceModel records, the same result type as CloseAttendances, so
        /// reopening and closing share one result shape and one search input.
        /// </summary>
        Task<WebApiResponse<IEnumerable<CloseAttendanceModel>>> ReOpenAttendance(SearchTimeSheetModel search);
        Task<WebApiResponse<IEnumerable<CloseAttendanceModel>>> CloseAttendances(SearchTimeSheetModel search);
        /// <summary>
        /// Section codes are strings here, while most other keys in this interface are int or
        /// object.
        /// </summary>
        Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesBySections(List<string> sectionCodes);
        /// <summary>
        /// An optional parameter's default is written into the call site from the type the caller
        /// sees. A call through this interface with no argument therefore passes null, even if an
        /// implementing class declares another default. null, true and false are three separate
        /// arguments.
        /// </summary>
        Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesAttendance(bool? isClosed = null);

        // SocialInsuranceJob
        Task<WebApiResponse<IList<SocialInsuranceJobModel>>> GetSocialInsuranceJobList();
        /// <summary>
        /// Paged read: QuickSearchModel carries the search and paging input, and PagingResult
        /// carries one page back. Each member below that takes QuickSearchModel also returns a
        /// PagingResult.
        /// </summary>
        Task<WebApiResponse<PagingResult<SocialInsuranceJobModel>>> SocialInsuranceJob_Read(QuickSearchModel search);
        /// <summary>
        /// The key is typed object, so an int, a string or any other value compiles here, and value
        /// types are boxed. A key of the wrong kind is caught only by the implementation at run
        /// time, if at all. This applies to every object key in the interface.
        /// </summary>
        Task<WebApiResponse<SocialInsuranceJobModel>> GetSocialInsuranceJob(object key);
        /// <summary>
        /// In the standard groups, Add and Edit return a model of the same type inside the wrapper
        /// rather than a bare flag. Only Remove reports a bool.
        /// </summary>
        Task<WebApiResponse<SocialInsuranceJobModel>> AddSocialInsuranceJob(SocialInsuranceJobModel model);
        /// <summary>
        /// The model comes first and the key second, and the key is passed separately from the
        /// model. EditHolidaysMap below takes these two arguments in the opposite order.
        /// </summary>
        Task<WebApiResponse<SocialInsuranceJobModel>> EditSocialInsuranceJob(SocialInsuranceJobModel model, object key);
        /// <summary>
        /// The bool payload is separate from whatever status the WebApiResponse wrapper itself
        /// carries, so the two can be read independently.
        /// </summary>
        Task<WebApiResponse<bool>> RemoveSocialInsuranceJob(object key);

        // EmployeeGrade
        Task<WebApiResponse<IList<EmployeeGradeModel>>> GetEmployeeGradeList();
        Task<WebApiResponse<PagingResult<EmployeeGradeModel>>> EmployeeGrade_Read(QuickSearchModel search);
        Task<WebApiResponse<EmployeeGradeModel>> GetEmployeeGrade(object key);
        Task<WebApiResponse<EmployeeGradeModel>> AddEmployeeGrade(EmployeeGradeModel model);
        Task<WebApiResponse<EmployeeGradeModel>> EditEmployeeGrade(EmployeeGradeModel model, object key);
        Task<WebApiResponse<bool>> RemoveEmployeeGrade(object key);
        /// <summary>
        /// The religion members sit under the EmployeeGrade heading but form their own set.
        /// GetReligions here and GetReligionList at the end of the set have the same parameterless
        /// signature and the same IList&lt;ReligionModel&gt; result.
        /// </summary>
        Task<WebApiResponse<IList<ReligionModel>>> GetReligions();
        /// <summary>
        /// This paged read has a Get prefix, unlike SocialInsuranceJob_Read and most other paged
        /// reads. A caller searching members by name pattern should expect both forms.
        /// </summary>
        Task<WebApiResponse<PagingResult<ReligionModel>>> GetReligion_Read(QuickSearchModel search);
        Task<WebApiResponse<ReligionModel>> GetReligion(object key);
        Task<WebApiResponse<ReligionModel>> AddReligion(ReligionModel model);
        Task<WebApiResponse<ReligionModel>> EditReligion(ReligionModel model, object key);
        Task<WebApiResponse<bool>> RemoveReligion(object key);
        Task<WebApiResponse<IList<ReligionModel>>> GetReligionList();


        // Holidays Map
        Task<WebApiResponse<IList<HolidaysMapModel>>> GetHolidaysMapsList();
        Task<WebApiResponse<PagingResult<HolidaysMapModel>>> GetHolidaysMap_Read(QuickSearchModel search);
        Task<WebApiResponse<HolidaysMapModel>> GetHolidaysMap(object key);
        Task<WebApiResponse<HolidaysMapModel>> AddHolidaysMap(HolidaysMapModel model);
        /// <summary>
        /// The key comes before the model here, the reverse of every other Edit member. A call
        /// written in the usual (model, key) order generally fails to compile, because the key's
        /// type does not convert to HolidaysMapModel. The model still converts to object, so the
        /// error shows only on the second argument.
        /// </summary>
        Task<WebApiResponse<HolidaysMapModel>> EditHolidaysMap(object key, HolidaysMapModel model);
        Task<WebApiResponse<bool>> RemoveHolidaysMap(object key);

        // Guest
        Task<WebApiResponse<IList<GuestModel>>> GetGuestList();
        Task<WebApiResponse<PagingResult<GuestModel>>> Guest_Read(QuickSearchModel search);
        Task<WebApiResponse<GuestModel>> GetGuest(object key);
        Task<WebApiResponse<GuestModel>> AddGuest(GuestModel model);
        Task<WebApiResponse<GuestModel>> EditGuest(GuestModel model, object key);
        Task<WebApiResponse<bool>> RemoveGuest(object key);

        // PenaltyCategories
        Task<WebApiResponse<IList<PenaltyCategoriesModel>>> GetPenaltyCategoriesList();
        Task<WebApiResponse<PagingResult<PenaltyCategoriesModel>>> PenaltyCategories_Read(QuickSearchModel search);
        Task<WebApiResponse<PenaltyCategoriesModel>> GetPenaltyCategories(object key);
        Task<WebApiResponse<PenaltyCategoriesModel>> AddPenaltyCategories(PenaltyCategoriesModel model);
        Task<WebApiResponse<PenaltyCategoriesModel>> EditPenaltyCategories(PenaltyCategoriesModel model, object key);
        Task<WebApiResponse<bool>> RemovePenaltyCategories(object key);
        /// <summary>
        /// The serial comes back as a string. The next-serial members differ in type across groups
        /// (string here and in most groups, int for GetNextSerial and keeping, byte for contracts,
        /// double for penalties and leave transactions), so callers cannot handle them uniformly.
        /// </summary>
        Task<WebApiResponse<string>> GetPenaltyCategoriesNextSerial();

        // PenaltiesLists
        Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenaltiesLists();
        Task<WebApiResponse<PagingResult<PenaltiesListModel>>> GetPenaltiesList_Read(QuickSearchModel search);
        Task<WebApiResponse<PenaltiesListModel>> GetPenaltiesList(object key);
        Task<WebApiResponse<PenaltiesListModel>> AddPenaltiesList(PenaltiesListModel model);
        Task<WebApiResponse<PenaltiesListModel>> EditPenaltiesList(PenaltiesListModel model, object key);
        Task<WebApiResponse<bool>> RemovePenaltiesList(object key);
        /// <summary>
        /// Returns the same IList&lt;PenaltiesListModel&gt; as GetPenaltiesLists at the top of this
        /// group, with no parameters.
        /// </summary>
        Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenaltiesListList();
        Task<WebApiResponse<string>> GetPenaltiesListNextSerial();
        /// <summary>
        /// Returns PenaltiesListWithDescriptionModel items, a shape separate from the
        /// PenaltiesListModel used by the rest of this group.
        /// </summary>
        Task<WebApiResponse<IList<PenaltiesListWithDescriptionModel>>> GetPenaltiesListWithDescription();

        // Bus Directions
        Task<WebApiResponse<IList<BusDirectionsModel>>> GetBusDirectionsList();
        Task<WebApiResponse<PagingResult<BusDirectionsModel>>> BusDirections_Read(QuickSearchModel search);
        Task<WebApiResponse<BusDirectionsModel>> GetBusDirections(object key);
        Task<WebApiResponse<BusDirectionsModel>> AddBusDirections(BusDirectionsModel model);
        Task<WebApiResponse<BusDirectionsModel>> EditBusDirections(BusDirectionsModel model, object key);
        Task<WebApiResponse<bool>> RemoveBusDirections(object key);

        // Cities 
        Task<WebApiResponse<IList<CitiesModel>>> GetCitiesList();
        Task<WebApiResponse<PagingResult<CitiesModel>>> Cities_Read(QuickSearchModel search);
        Task<WebApiResponse<CitiesModel>> GetCities(object key);
        Task<WebApiResponse<CitiesModel>> AddCities(CitiesModel model);
        Task<WebApiResponse<CitiesModel>> EditCities(CitiesModel model, object key);
        Task<WebApiResponse<bool>> RemoveCities(object key);


        //BusDirections
        Task<WebApiResponse<IList<GroupBusDirectionListModel>>> GetListGroupBusDirection();
        /// <summary>
        /// The name carries no entity. It sits under the bus-direction heading next to
        /// GetListGroupBusDirection and returns an int, unlike the string serials of most groups.
        /// </summary>
        Task<WebApiResponse<int>> GetNextSerial();

        // Group
        Task<WebApiResponse<IList<SubContractGroupsModel>>> GetContractGroupList();
        /// <summary>
        /// The members named ContractGroup all work on SubContractGroupsModel, so search for that
        /// type, not the member names, when tracing them.
        /// </summary>
        Task<WebApiResponse<PagingResult<SubContractGroupsModel>>> ContractGroup_Read(QuickSearchModel search);
        Task<WebApiResponse<SubContractGroupsModel>> GetContractGroup(object key);
        Task<WebApiResponse<SubContractGroupsModel>> AddContractGroup(SubContractGroupsModel model);
        Task<WebApiResponse<SubContractGroupsModel>> EditContractGroup(SubContractGroupsModel model, object key);
        Task<WebApiResponse<bool>> RemoveContractGroup(object key);

        //Contracts
        Task<WebApiResponse<IList<ContractModel>>> GetContractList();
        Task<WebApiResponse<PagingResult<ContractModel>>> Contract_Read(QuickSearchModel search);
        Task<WebApiResponse<ContractModel>> GetContract(object key);
        Task<WebApiResponse<ContractModel>> AddContract(ContractModel model);
        Task<WebApiResponse<ContractModel>> EditContract(ContractModel model, object key);
        Task<WebApiResponse<bool>> RemoveContract(object key);
        /// <summary>
        /// A byte serial can only hold 0 to 255. C# promotes byte arithmetic to int, so a caller
        /// that adds to this value needs an explicit cast to store it back as a byte.
        /// </summary>
        Task<WebApiResponse<byte>> GetContractNextSerial();

        //HealthIDType
        Task<WebApiResponse<IList<HealthIDTypeModel>>> GetHealthIDTypeList();
        Task<WebApiResponse<PagingResult<HealthIDTypeModel>>> HealthIDType_Read(QuickSearchModel search);
        Task<WebApiResponse<HealthIDTypeModel>> GetHealthIDType(object key);
        Task<WebApiResponse<HealthIDTypeModel>> AddHealthIDType(HealthIDTypeModel model);
        Task<WebApiResponse<HealthIDTypeModel>> EditHealthIDType(HealthIDTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveHealthIDType(object key);

        //InsurerTypes
        Task<WebApiResponse<IList<InsurerTypesModel>>> GetInsurerTypesList();
        Task<WebApiResponse<PagingResult<InsurerTypesModel>>> InsurerTypes_Read(QuickSearchModel search);
        /// <summary>
        /// The single-record members of this group use singular names (GetInsurerType,
        /// AddInsurerType) while the list and paged read use the plural. All of them use
        /// InsurerTypesModel.
        /// </summary>
        Task<WebApiResponse<InsurerTypesModel>> GetInsurerType(object key);
        Task<WebApiResponse<InsurerTypesModel>> AddInsurerType(InsurerTypesModel model);
        Task<WebApiResponse<InsurerTypesModel>> EditInsurerType(InsurerTypesModel model, object key);
        Task<WebApiResponse<bool>> RemoveInsurerType(object key);

        //DocumentsTypes
        Task<WebApiResponse<IList<DocumentsTypesModel>>> GetDocumentsTypesList();
        Task<WebApiResponse<PagingResult<DocumentsTypesModel>>> DocumentsTypes_Read(QuickSearchModel search);
        Task<WebApiResponse<DocumentsTypesModel>> GetDocumentsTypes(object key);
        Task<WebApiResponse<DocumentsTypesModel>> AddDocumentsType(DocumentsTypesModel model);
        Task<WebApiResponse<DocumentsTypesModel>> EditDocumentsType(DocumentsTypesModel model, object key);
        Task<WebApiResponse<bool>> RemoveDocumentsType(object key);
        Task<WebApiResponse<string>> GetDocumentsTypesNextSerial();

        //HealthInsuranceType
        Task<WebApiResponse<IList<HealthInsuranceTypeModel>>> GetHealthInsuranceTypeList();
        Task<WebApiResponse<PagingResult<HealthInsuranceTypeModel>>> HealthInsuranceType_Read(QuickSearchModel search);
        Task<WebApiResponse<HealthInsuranceTypeModel>> GetHealthInsuranceType(object key);
        Task<WebApiResponse<HealthInsuranceTypeModel>> AddHealthInsuranceType(HealthInsuranceTypeModel model);
        Task<WebApiResponse<HealthInsuranceTypeModel>> EditHealthInsuranceType(HealthInsuranceTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveHealthInsuranceType(object key);

        //InvestigationRelatedType
        Task<WebApiResponse<IList<InvestigationRelatedTypeModel>>> GetInvestigationRelatedTypeList();
        Task<WebApiResponse<PagingResult<InvestigationRelatedTypeModel>>> InvestigationRelatedType_Read(QuickSearchModel search);
        Task<WebApiResponse<InvestigationRelatedTypeModel>> GetInvestigationRelatedType(object key);
        Task<WebApiResponse<InvestigationRelatedTypeModel>> AddInvestigationRelatedType(InvestigationRelatedTypeModel model);
        Task<WebApiResponse<InvestigationRelatedTypeModel>> EditInvestigationRelatedType(InvestigationRelatedTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveInvestigationRelatedType(object key);

        //Military
        Task<WebApiResponse<IList<MilitaryModel>>> GetMilitaryList();
        Task<WebApiResponse<PagingResult<MilitaryModel>>> Military_Read(QuickSearchModel search);
        Task<WebApiResponse<MilitaryModel>> GetMilitary(object key);
        Task<WebApiResponse<MilitaryModel>> AddMilitary(MilitaryModel model);
        Task<WebApiResponse<MilitaryModel>> EditMilitary(MilitaryModel model, object key);
        Task<WebApiResponse<bool>> RemoveMilitary(object key);
        Task<WebApiResponse<string>> GetMilitaryNextSerial();

        //PromotionReasons
        Task<WebApiResponse<IList<PromotionReasonModel>>> GetPromotionReasonList();
        Task<WebApiResponse<PagingResult<PromotionReasonModel>>> PromotionReason_Read(QuickSearchModel search);
        Task<WebApiResponse<PromotionReasonModel>> GetPromotionReason(object key);
        Task<WebApiResponse<PromotionReasonModel>> AddPromotionReason(PromotionReasonModel model);
        Task<WebApiResponse<PromotionReasonModel>> EditPromotionReason(PromotionReasonModel model, object key);
        Task<WebApiResponse<bool>> RemovePromotionReason(object key);

        //Nationality
        Task<WebApiResponse<IList<NationalityModel>>> GetNationalityList();
        Task<WebApiResponse<PagingResult<NationalityModel>>> Nationality_Read(QuickSearchModel search);
        Task<WebApiResponse<NationalityModel>> GetNationality(object key);
        Task<WebApiResponse<NationalityModel>> AddNationality(NationalityModel model);
        Task<WebApiResponse<NationalityModel>> EditNationality(NationalityModel model, object key);
        Task<WebApiResponse<bool>> RemoveNationality(object key);
        Task<WebApiResponse<string>> GetNationalityNextSerial();

        //Restaurant
        Task<WebApiResponse<IList<RestaurantModel>>> GetRestaurantList();
        Task<WebApiResponse<PagingResult<RestaurantModel>>> Restaurant_Read(QuickSearchModel search);
        Task<WebApiResponse<RestaurantModel>> GetRestaurant(object key);
        Task<WebApiResponse<RestaurantModel>> AddRestaurant(RestaurantModel model);
        Task<WebApiResponse<RestaurantModel>> EditRestaurant(RestaurantModel model, object key);
        Task<WebApiResponse<bool>> RemoveRestaurant(object key);

        //WorkQuitTypes
        Task<WebApiResponse<IList<WorkQuitTypesModel>>> GetWorkQuitTypesList();
        Task<WebApiResponse<PagingResult<WorkQuitTypesModel>>> WorkQuitTypes_Read(QuickSearchModel search);
        Task<WebApiResponse<WorkQuitTypesModel>> GetWorkQuitTypes(object key);
        Task<WebApiResponse<WorkQuitTypesModel>> AddWorkQuitType(WorkQuitTypesModel model);
        Task<WebApiResponse<WorkQuitTypesModel>> EditWorkQuitType(WorkQuitTypesModel model, object key);
        Task<WebApiResponse<bool>> RemoveWorkQuitTypes(object key);
        Task<WebApiResponse<string>> GetWorkQuitTypesNextSerial();

        //RelativeTypes
        Task<WebApiResponse<IList<RelativeTypesModel>>> GetRelativeTypesList();
        Task<WebApiResponse<PagingResult<RelativeTypesModel>>> RelativeTypes_Read(QuickSearchModel search);
        Task<WebApiResponse<RelativeTypesModel>> GetRelativeTypes(object key);
        Task<WebApiResponse<RelativeTypesModel>> AddRelativeType(RelativeTypesModel model);
        Task<WebApiResponse<RelativeTypesModel>> EditRelativeType(RelativeTypesModel model, object key);
        Task<WebApiResponse<bool>> RemoveRelativeType(object key);
        Task<WebApiResponse<string>> GetRelativeTypeNextSerial();

        //MedicalType
        Task<WebApiResponse<IList<MedicalTypeModel>>> GetMedicalTypeList();
        Task<WebApiResponse<PagingResult<MedicalTypeModel>>> MedicalType_Read(QuickSearchModel search);
        Task<WebApiResponse<MedicalTypeModel>> GetMedicalType(object key);
        Task<WebApiResponse<MedicalTypeModel>> AddMedicalType(MedicalTypeModel model);
        Task<WebApiResponse<MedicalTypeModel>> EditMedicalType(MedicalTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveMedicalType(object key);

        //VacationType
        Task<WebApiResponse<IList<VacationTypeListModel>>> GetVacationTypeList();
        /// <summary>
        /// GetVacationTypeList above returns VacationTypeListModel, while this paged read and the
        /// single-record members use VacationTypeModel. Items from the list call are a different
        /// type from what Add and Edit accept.
        /// </summary>
        Task<WebApiResponse<PagingResult<VacationTypeModel>>> VacationType_Read(QuickSearchModel search);
        Task<WebApiResponse<VacationTypeModel>> GetVacationType(object key);
        Task<WebApiResponse<VacationTypeModel>> AddVacationType(VacationTypeModel model);
        Task<WebApiResponse<VacationTypeModel>> EditVacationType(VacationTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveVacationType(object key);
        Task<WebApiResponse<string>> GetNextSerialVacationType();
        /// <summary>
        /// Follows the same optional nullable-bool pattern as GetShiftTypesAttendance, with a
        /// default written into the call site. It returns a List, not the IList that
        /// GetVacationTypeList returns.
        /// </summary>
        Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesAttendance(bool? isInsideVacationPlan = null);

        //DayRate
        Task<WebApiResponse<IList<DayRateListModel>>> GetDayRateList();
        /// <summary>
        /// The global:: prefix makes this name resolve from the root namespace, so a namespace or
        /// type called Models nested under ERPWeb cannot capture it. None of the using directives
        /// above imports the Payroll namespace.
        /// </summary>
        Task<WebApiResponse<IList<global::Models.Payroll.BasicData.BasisListModel>>> GetBasis();
        Task<WebApiResponse<PagingResult<DayRateModel>>> DayRate_Read(QuickSearchModel search);
        Task<WebApiResponse<DayRateModel>> GetDayRate(object key);
        Task<WebApiResponse<DayRateModel>> AddDayRate(DayRateModel model);
        Task<WebApiResponse<DayRateModel>> EditDayRate(DayRateModel model, object key);
        Task<WebApiResponse<bool>> RemoveDayRate(object key);
        Task<WebApiResponse<string>> GetNextSerialDayRate();
        /// <summary>
        /// Returns the same element type, DayRateListModel, as GetDayRateList at the top of this
        /// group.
        /// </summary>
        Task<WebApiResponse<IList<DayRateListModel>>> GetDayRateLabelList();

        //VacationCollectTypes
        Task<WebApiResponse<IList<VacationCollectTypeModel>>> GetVacationCollectTypeList();
        Task<WebApiResponse<PagingResult<VacationCollectTypeModel>>> VacationCollectType_Read(QuickSearchModel search);
        Task<WebApiResponse<VacationCollectTypeModel>> GetVacationCollectType(object key);
        Task<WebApiResponse<VacationCollectTypeModel>> AddVacationCollectType(VacationCollectTypeModel model);
        Task<WebApiResponse<VacationCollectTypeModel>> EditVacationCollectType(VacationCollectTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveVacationCollectType(object key);
        Task<WebApiResponse<string>> GetNextSerialVacationCollectType();

        //CentralVacationType
        Task<WebApiResponse<IList<CentralVacationTypeModel>>> GetCentralVacationTypeList();
        Task<WebApiResponse<PagingResult<CentralVacationTypeModel>>> CentralVacationType_Read(QuickSearchModel search);
        Task<WebApiResponse<CentralVacationTypeModel>> GetCentralVacationType(object key);
        Task<WebApiResponse<CentralVacationTypeModel>> AddCentralVacationType(CentralVacationTypeModel model);
        Task<WebApiResponse<CentralVacationTypeModel>> EditCentralVacationType(CentralVacationTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveCentralVacationType(object key);
        Task<WebApiResponse<string>> GetNextSerialCentralVacationType();

        // Resignation Reasons
        Task<WebApiResponse<IList<ResignationReasonApiListModel>>> GetResignationReasonList();
        /// <summary>
        /// This group uses three models: ApiListModel for the full list, ApiGridModel for paged
        /// rows, and ApiSaveModel for get, add and edit. General terminated reasons, keeping types,
        /// insurance types, vacation calculation methods and time schedule types below split the
        /// same way into list, grid and single-record types.
        /// </summary>
        Task<WebApiResponse<PagingResult<ResignationReasonApiGridModel>>> ResignationReason_Read(QuickSearchModel search);
        Task<WebApiResponse<ResignationReasonApiSaveModel>> GetResignationReason(object key);
        Task<WebApiResponse<ResignationReasonApiSaveModel>> AddResignationReason(ResignationReasonApiSaveModel model);
        Task<WebApiResponse<ResignationReasonApiSaveModel>> EditResignationReason(ResignationReasonApiSaveModel model, object key);
        Task<WebApiResponse<bool>> RemoveResignationReason(object key);
        Task<WebApiResponse<string>> GetNextSerialResignationReason();

        // General Terminated Reasons
        Task<WebApiResponse<IList<GeneralTerminatedReasonListModel>>> GetGeneralTerminatedReasonList();
        Task<WebApiResponse<PagingResult<GeneralTerminatedReasonGridModel>>> GeneralTerminatedReason_Read(QuickSearchModel search);
        Task<WebApiResponse<GeneralTerminatedReasonModel>> GetGeneralTerminatedReason(object key);
        Task<WebApiResponse<GeneralTerminatedReasonModel>> AddGeneralTerminatedReason(GeneralTerminatedReasonModel model);
        Task<WebApiResponse<GeneralTerminatedReasonModel>> EditGeneralTerminatedReason(GeneralTerminatedReasonModel model, object key);
        Task<WebApiResponse<bool>> RemoveGeneralTerminatedReason(object key);
        Task<WebApiResponse<string>> GetNextSerialGeneralTerminatedReason();

        //KeepingType
        Task<WebApiResponse<IList<KeepingTypeListModel>>> GetKeepingTypeList();
        Task<WebApiResponse<PagingResult<KeepingTypeGridModel>>> KeepingType_Read(QuickSearchModel search);
        Task<WebApiResponse<KeepingTypeModel>> GetKeepingType(object key);
        Task<WebApiResponse<KeepingTypeModel>> AddKeepingType(KeepingTypeModel model);
        Task<WebApiResponse<KeepingTypeModel>> EditKeepingType(KeepingTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveKeepingType(object key);
        Task<WebApiResponse<string>> GetNextSerialKeepingType();

        //FineSpecializations
        Task<WebApiResponse<IList<FineSpecializationModel>>> GetFineSpecializationList();
        Task<WebApiResponse<PagingResult<FineSpecializationModel>>> FineSpecialization_Read(QuickSearchModel search);
        Task<WebApiResponse<FineSpecializationModel>> GetFineSpecialization(object key);
        Task<WebApiResponse<FineSpecializationModel>> AddFineSpecialization(FineSpecializationModel model);
        Task<WebApiResponse<FineSpecializationModel>> EditFineSpecialization(FineSpecializationModel model, object key);
        Task<WebApiResponse<bool>> RemoveFineSpecialization(object key);
        Task<WebApiResponse<string>> GetNextSerialFineSpecialization();

        //Faculty
        Task<WebApiResponse<IList<FacultyModel>>> GetFacultyList();
        /// <summary>
        /// Faculty has no next-serial member, unlike the five educational groups that follow in the
        /// region.
        /// </summary>
        Task<WebApiResponse<PagingResult<FacultyModel>>> Faculty_Read(QuickSearchModel search);
        Task<WebApiResponse<FacultyModel>> GetFaculty(object key);
        Task<WebApiResponse<FacultyModel>> AddFaculty(FacultyModel model);
        Task<WebApiResponse<FacultyModel>> EditFaculty(FacultyModel model, object key);
        Task<WebApiResponse<bool>> RemoveFaculty(object key);

        #region Educational
        //Language
        Task<WebApiResponse<IList<LanguageModel>>> GetLanguageList();
        /// <summary>
        /// The Educational region covers Language, Specialization, University, Qualification and
        /// Grade. Each one follows the list, paged read, get, add, edit, remove and string
        /// next-serial pattern.
        /// </summary>
        Task<WebApiResponse<PagingResult<LanguageModel>>> Language_Read(QuickSearchModel search);
        Task<WebApiResponse<LanguageModel>> GetLanguage(object key);
        Task<WebApiResponse<LanguageModel>> AddLanguage(LanguageModel model);
        Task<WebApiResponse<LanguageModel>> EditLanguage(LanguageModel model, object key);
        Task<WebApiResponse<bool>> RemoveLanguage(object key);
        Task<WebApiResponse<string>> GetNextSerialLanguage();
        //Specialization
        Task<WebApiResponse<IList<SpecializationModel>>> GetSpecializationList();
        Task<WebApiResponse<PagingResult<SpecializationModel>>> Specialization_Read(QuickSearchModel search);
        Task<WebApiResponse<SpecializationModel>> GetSpecialization(object key);
        Task<WebApiResponse<SpecializationModel>> AddSpecialization(SpecializationModel model);
        Task<WebApiResponse<SpecializationModel>> EditSpecialization(SpecializationModel model, object key);
        Task<WebApiResponse<bool>> RemoveSpecialization(object key);
        Task<WebApiResponse<string>> GetNextSerialSpecialization();

        //University
        Task<WebApiResponse<IList<UniversityModel>>> GetUniversityList();
        Task<WebApiResponse<PagingResult<UniversityModel>>> University_Read(QuickSearchModel search);
        Task<WebApiResponse<UniversityModel>> GetUniversity(object key);
        Task<WebApiResponse<UniversityModel>> AddUniversity(UniversityModel model);
        Task<WebApiResponse<UniversityModel>> EditUniversity(UniversityModel model, object key);
        Task<WebApiResponse<bool>> RemoveUniversity(object key);
        Task<WebApiResponse<string>> GetNextSerialUniversity();
        //Qualification
        Task<WebApiResponse<IList<QualificationModel>>> GetQualificationList();
        Task<WebApiResponse<PagingResult<QualificationModel>>> Qualification_Read(QuickSearchModel search);
        Task<WebApiResponse<QualificationModel>> GetQualification(object key);
        Task<WebApiResponse<QualificationModel>> AddQualification(QualificationModel model);
        Task<WebApiResponse<QualificationModel>> EditQualification(QualificationModel model, object key);
        Task<WebApiResponse<bool>> RemoveQualification(object key);
        Task<WebApiResponse<string>> GetNextSerialQualification();

        //Grade
        Task<WebApiResponse<IList<GradeModel>>> GetGradeList();
        /// <summary>
        /// GradeModel here is a separate type from the EmployeeGradeModel used by the EmployeeGrade
        /// group earlier, and both sets of members exist side by side.
        /// </summary>
        Task<WebApiResponse<PagingResult<GradeModel>>> Grade_Read(QuickSearchModel search);
        Task<WebApiResponse<GradeModel>> GetGrade(object key);
        Task<WebApiResponse<GradeModel>> AddGrade(GradeModel model);
        Task<WebApiResponse<GradeModel>> EditGrade(GradeModel model, object key);
        Task<WebApiResponse<bool>> RemoveGrade(object key);
        Task<WebApiResponse<string>> GetNextSerialGrade();
        #endregion
        //InsuranceType
        Task<WebApiResponse<IList<InsuranceTypeAPiListModel>>> GetInsuranceTypeList();
        /// <summary>
        /// Unlike the QuickSearchModel reads, this read takes InsuranceTypeAPiSearchModel. The
        /// single-record members use InsurerTypeAPiModel, a type separate from the
        /// InsurerTypesModel of the InsurerTypes group above.
        /// </summary>
        Task<WebApiResponse<PagingResult<InsuranceTypeAPiGridModel>>> InsuranceType_Read(InsuranceTypeAPiSearchModel search);
        Task<WebApiResponse<InsurerTypeAPiModel>> GetInsuranceType(object key);
        Task<WebApiResponse<InsurerTypeAPiModel>> AddInsuranceType(InsurerTypeAPiModel model);
        Task<WebApiResponse<InsurerTypeAPiModel>> EditInsuranceType(InsurerTypeAPiModel model, object key);
        Task<WebApiResponse<bool>> RemoveInsuranceType(object key);
        Task<WebApiResponse<string>> GetNextSerialInsuranceType();

        //////LookUp
        Task<WebApiResponse<IList<global::Models.Base.LookupModel>>> GetMainGrade();
        /// <summary>
        /// The lookup members take no arguments and mostly return IList&lt;LookupModel&gt;.
        /// GetMainGrade just above spells its return type with a global:: path, which pins it to
        /// Models.Base from the root namespace.
        /// </summary>
        Task<WebApiResponse<IList<EducationTypeModel>>> GetEducationTypeList();
        Task<WebApiResponse<IList<LookupModel>>> GetGender();
        Task<WebApiResponse<IList<LookupModel>>> GetRepeatVacationType();
        Task<WebApiResponse<IList<LookupModel>>> GetCalcVacationYearlyFrom();
        Task<WebApiResponse<IList<LookupModel>>> GetCalculateAccord();
        Task<WebApiResponse<IList<LookupModel>>> GetPostingBalance();
        Task<WebApiResponse<IList<LookupModel>>> GetCalculateWay();
        Task<WebApiResponse<IList<LookupModel>>> GetInsuranceLocal();
        /// <summary>
        /// The closing-period calls each return a single ClosingYearandMonthModel, not a list.
        /// </summary>
        Task<WebApiResponse<ClosingYearandMonthModel>> GetClosingMonthAndYear();
        Task<WebApiResponse<ClosingYearandMonthModel>> GetNextClosingMonthAndYear();
        Task<WebApiResponse<IList<LookupModel>>> GetAbate();
        Task<WebApiResponse<IList<LookupModel>>> GetVoluntary();
        Task<WebApiResponse<IList<LookupModel>>> GetSalaryPaymentMethod();
        Task<WebApiResponse<IList<LookupModel>>> GetDocumentationDone();
        /// <summary>
        /// The section code is a string here as well. GetPositionsForSectionByBranch further down
        /// also returns positions, but it takes an int branch id and a string central section code.
        /// </summary>
        Task<WebApiResponse<List<PositionModel>>> GetAllPositionsBySectionCode(string sectionCode);
        /// <summary>
        /// The payload is a DateTime, not a time span: the caller supplies a document code and an
        /// issue date and receives a date back.
        /// </summary>
        Task<WebApiResponse<DateTime>> GetExpirationDurationDocument(int docCode, DateTime issueDate);

        //VacationCalculationMethods
        Task<WebApiResponse<IList<VacationCalculationMethodsListModel>>> GetVacationCalculationMethodsList();
        Task<WebApiResponse<PagingResult<VacationCalculationMethodsGridModel>>> VacationCalculationMethods_Read(QuickSearchModel search);
        Task<WebApiResponse<VacationCalculationMethodsModel>> GetVacationCalculationMethods(object key);
        Task<WebApiResponse<VacationCalculationMethodsModel>> AddVacationCalculationMethods(VacationCalculationMethodsModel model);
        Task<WebApiResponse<VacationCalculationMethodsModel>> EditVacationCalculationMethods(VacationCalculationMethodsModel model, object key);
        Task<WebApiResponse<bool>> RemoveVacationCalculationMethods(object key);
        Task<WebApiResponse<string>> GetNextSerialVacationCalculationMethods();

        //TimeScheduleTypes
        Task<WebApiResponse<IList<TimeScheduleTypeListModel>>> GetTimeScheduleTypeList();
        Task<WebApiResponse<PagingResult<TimeScheduleTypeGridModel>>> TimeScheduleType_Read(QuickSearchModel search);
        Task<WebApiResponse<TimeScheduleTypeModel>> GetTimeScheduleType(object key);
        Task<WebApiResponse<TimeScheduleTypeModel>> AddTimeScheduleType(TimeScheduleTypeModel model);
        Task<WebApiResponse<TimeScheduleTypeModel>> EditTimeScheduleType(TimeScheduleTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveTimeScheduleType(object key);
        Task<WebApiResponse<string>> GetNextSerialTimeScheduleType();

        //Employee
        Task<WebApiResponse<EmployeeApiModel>> AddEmployee(EmployeeApiModel model);
        Task<WebApiResponse<EmployeeApiModel>> EditEmployee(EmployeeApiModel model, object key);
        Task<WebApiResponse<bool>> RemoveEmployee(object key);
        /// <summary>
        /// GetEmployee has three overloads. With no arguments it returns a List; with an object key
        /// it returns one model; with a key, a string and a header dictionary it also returns one
        /// model. GetEmployeeList below returns the same List type as the parameterless form.
        /// </summary>
        Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployee();
        /// <summary>
        /// The parameter is object, so a single argument of any type, including an int employee
        /// code, binds to this overload, because no more specific one-argument form exists.
        /// </summary>
        Task<WebApiResponse<EmployeeApiModel>> GetEmployee(object key);
        /// <summary>
        /// Takes the same extra string and header-dictionary pair as SendMessage and
        /// NotifyFlutterUsers, so a caller that already holds them for chat can pass them here too.
        /// </summary>
        Task<WebApiResponse<EmployeeApiModel>> GetEmployee(object key, string clientApiPersonal, Dictionary<string, string> headersDictionary);
        /// <summary>
        /// Employee search has its own EmployeesSearchApiModel input and returns EmployeeGridModel
        /// rows. That is a different type from the EmployeeApiModel used for get, add and edit.
        /// </summary>
        Task<WebApiResponse<PagingResult<EmployeeGridModel>>> GetEmployeeSearch(EmployeesSearchApiModel search);
        Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployeeList();
        Task<WebApiResponse<int>> GetEmployeeNextFileNumber();
        Task<WebApiResponse<List<SalaryDetailModel>>> GetSalaryDetails();


        /// <summary>
        /// Amounts travel as double, which holds most decimal fractions such as 0.1 only
        /// approximately, so a tax figure may carry a small binary rounding error.
        /// </summary>
        Task<WebApiResponse<double>> CalcMonthlyTax(double amount);
        /// <summary>
        /// Takes an insurance code and an insurable amount and returns a full SocialInsuranceModel
        /// rather than a number. CalculateSocialInsurance below returns the same type but takes a
        /// whole EmployeeApiModel instead.
        /// </summary>
        Task<WebApiResponse<SocialInsuranceModel>> CalcMonthlyInsurance(int insuranceCode, double insurableAmount);
        Task<WebApiResponse<SocialInsuranceModel>> CalculateSocialInsurance(EmployeeApiModel model);
        /// <summary>
        /// locationCode is a byte, so an int variable needs an explicit cast, while an int constant
        /// from 0 to 255 converts implicitly. Leaving out filter passes the declared default from
        /// the interface, not null.
        /// </summary>
        Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployeesBySectionAndFilter(byte locationCode, string sectionCode, string filter = "");

        //EmployeeResignation
        Task<WebApiResponse<PagingResult<EmployeeResignationGridModel>>> GetEmployeeResignation_Read(EmployeeResignationSearcModel search);
        /// <summary>
        /// The key is object even though the name mentions an employee code. It returns
        /// EmployeeResignationModel, whereas SaveEmployeeResignation below takes and returns
        /// EmployeeResignationSaveModel.
        /// </summary>
        Task<WebApiResponse<EmployeeResignationModel>> GetEmployeeResignationReasonByEmployeeCode(object key);
        /// <summary>
        /// For resignations, one Save member stands in place of separate Add and Edit members.
        /// </summary>
        Task<WebApiResponse<EmployeeResignationSaveModel>> SaveEmployeeResignation(EmployeeResignationSaveModel model);
        Task<WebApiResponse<bool>> RemoveEmployeeResignation(object key);
        Task<WebApiResponse<List<PositionModel>>> GetPositionsForSectionByBranch(int branchId, string sectionCentralCode);

        //Penalties
        Task<WebApiResponse<PagingResult<PenaltiesGridModel>>> Penalties_Read(PenaltiesSearchModel search);
        Task<WebApiResponse<PenaltiesModel>> GetPenalties(object key);
        Task<WebApiResponse<PenaltiesModel>> AddPenalties(PenaltiesModel model);
        Task<WebApiResponse<PenaltiesModel>> EditPenalties(PenaltiesModel model, object key);
        Task<WebApiResponse<bool>> RemovePenalties(object key);
        /// <summary>
        /// The serial is a double. A double holds every whole number up to 2^53 exactly, and
        /// default formatting shows a whole value such as 5.0 as "5".
        /// </summary>
        Task<WebApiResponse<double>> GetNextSerialPenalties();

        //Promotion
        Task<WebApiResponse<List<PenaltiesGridModel>>> GetPenaltiesByEmployeeCode(int employeeCode);
        /// <summary>
        /// Both arguments are int (employee first, then penalty), so swapped arguments compile
        /// without warning.
        /// </summary>
        Task<WebApiResponse<PenaltyLevelResultModel>> GetEmployeePenaltyLevel(int employeeCode, int penaltyCode);
        Task<WebApiResponse<EmployeePenaltyComprehensiveModel>> GetEmployeePenaltyComprehensiveData(int employeeCode);
        /// <summary>
        /// Paged promotion reads take PromotionSearchModel, and the change-department-status read
        /// below takes the same type.
        /// </summary>
        Task<WebApiResponse<PagingResult<PromotionModel>>> Promotion_Read(PromotionSearchModel search);
        Task<WebApiResponse<PromotionModel>> GetPromotion(object key);
        Task<WebApiResponse<PromotionModel>> AddPromotion(PromotionModel model);
        Task<WebApiResponse<PromotionModel>> EditPromotion(PromotionModel model, object key);
        Task<WebApiResponse<bool>> RemovePromotion(object key);
        Task<WebApiResponse<PromotionModel>> GetPromotionForNew(int employeeCode);
        /// <summary>
        /// With both GetPromotion(object) and GetPromotion(int) declared, an int argument selects
        /// this overload, because int matches exactly while object needs boxing. To reach the
        /// object overload with an int, cast it to object first. GetChangeDepartmentStatus has the
        /// same pair.
        /// </summary>
        Task<WebApiResponse<PromotionModel>> GetPromotion(int promotionCode);
        Task<WebApiResponse<bool>> CheckExistingOpenChangeDepartmentStatus(int employeeCode);
        /// <summary>
        /// The change-department-status members reuse PromotionModel and PromotionSearchModel, so
        /// one model type carries both kinds of record.
        /// </summary>
        Task<WebApiResponse<PagingResult<PromotionModel>>> ChangeDepartmentStatus_Read(PromotionSearchModel search);
        Task<WebApiResponse<PromotionModel>> GetChangeDepartmentStatus(object key);
        Task<WebApiResponse<PromotionModel>> AddChangeDepartmentStatus(PromotionModel model);
        Task<WebApiResponse<PromotionModel>> EditChangeDepartmentStatus(PromotionModel model, object key);
        Task<WebApiResponse<bool>> RemoveChangeDepartmentStatus(object key);
        /// <summary>
        /// Returns PromotionSelectMoel, unlike GetPromotionForNew above, which returns
        /// PromotionModel for the same employee-code input.
        /// </summary>
        Task<WebApiResponse<PromotionSelectMoel>> GetChangeDepartmentStatusForNew(int employeeCode);
        /// <summary>
        /// The same overload rule as GetPromotion applies: an int argument lands here, not on the
        /// object-keyed GetChangeDepartmentStatus.
        /// </summary>
        Task<WebApiResponse<PromotionModel>> GetChangeDepartmentStatus(int promotionCode);
        /// <summary>
        /// Returns only a bool flag; CheckExistingOpenChangeDepartmentStatus above has the same
        /// int-in, bool-out shape.
        /// </summary>
        Task<WebApiResponse<bool>> CheckExistingOpenPromotion(int employeeCode);

        // Leave Transaction
        Task<WebApiResponse<PagingResult<LeaveTransactionApiGridModel>>> LeaveTransaction_Read(SearchLeaveTransactionApiModel search);
        Task<WebApiResponse<LeaveTransactionApiModel>> GetLeaveTransaction(object key);
        Task<WebApiResponse<LeaveTransactionApiModel>> AddLeaveTransaction(LeaveTransactionApiModel model);
        Task<WebApiResponse<LeaveTransactionApiModel>> EditLeaveTransaction(LeaveTransactionApiModel model, object key);
        Task<WebApiResponse<bool>> RemoveLeaveTransaction(object key);
        Task<WebApiResponse<double>> GetNextSerialLeaveTransaction();
        /// <summary>
        /// year and vacationCode are nullable, so null and 0 are distinct arguments.
        /// GetPreviousVacationSpecialBalance below takes the same three parameters in the same
        /// order.
        /// </summary>
        Task<WebApiResponse<List<LeaveTransactionApiGridModel>>> GetPreviousLeaveTransaction(int employeeCode, int? year, int? vacationCode);
        Task<WebApiResponse<List<VacationSpecialBalanceModel>>> GetPreviousVacationSpecialBalance(int employeeCode, int? year, int? vacationCode);
        /// <summary>
        /// Takes only an employee code and returns one combined
        /// EmployeeLeaveTransactionComprehensiveModel rather than a list or a page.
        /// </summary>
        Task<WebApiResponse<EmployeeLeaveTransactionComprehensiveModel>> LeaveTransactionDashboard(int employeeCode);

        // Keeping
        Task<WebApiResponse<PagingResult<KeepingGridApiModel>>> Keeping_Read(KeepingSearchModel search);
        Task<WebApiResponse<KeepingApiSaveModel>> GetKeeping(object key);
        Task<WebApiResponse<KeepingApiSaveModel>> AddKeeping(KeepingApiSaveModel model);
        Task<WebApiResponse<KeepingApiSaveModel>> EditKeeping(KeepingApiSaveModel model, object key);
        Task<WebApiResponse<bool>> RemoveKeeping(object key);
        /// <summary>
        /// The keeping serial is an int, unlike the double serials of penalties and leave
        /// transactions.
        /// </summary>
        Task<WebApiResponse<int>> GetNextSerialKeeping();
        /// <summary>
        /// Returns an unpaged List of grid rows for a single employee, while Keeping_Read returns a
        /// PagingResult page.
        /// </summary>
        Task<WebApiResponse<List<KeepingGridApiModel>>> GetKeepingByEmployeeCode(int employeeCode);

        // Health Card
        Task<WebApiResponse<PagingResult<HealthCardGridModel>>> HealthCard_Read(HealthCardSearchModel search);
        Task<WebApiResponse<HealthCardSaveModel>> GetHealthCard(object key);
        Task<WebApiResponse<HealthCardSaveModel>> AddHealthCard(HealthCardSaveModel model);
        Task<WebApiResponse<HealthCardSaveModel>> EditHealthCard(HealthCardSaveModel model, object key);
        Task<WebApiResponse<bool>> RemoveHealthCard(object key);

        // Employee Health ID Cards
        Task<WebApiResponse<PagingResult<EmployeeHealthIDCardGridModel>>> EmployeeHealthIDCard_Read(EmployeeHealthIDCardSearchModel search);
        Task<WebApiResponse<EmployeeHealthIDCardSaveModel>> GetEmployeeHealthIDCard(object key);
        Task<WebApiResponse<EmployeeHealthIDCardSaveModel>> AddEmployeeHealthIDCard(EmployeeHealthIDCardSaveModel model);
        Task<WebApiResponse<EmployeeHealthIDCardSaveModel>> EditEmployeeHealthIDCard(EmployeeHealthIDCardSaveModel model, object key);
        Task<WebApiResponse<bool>> RemoveEmployeeHealthIDCard(object key);

        // Employee Criminal Investigation
        Task<WebApiResponse<PagingResult<EmployeeCriminalInvestigationGridModel>>> EmployeeCriminalInvestigation_Read(EmployeeCriminalInvestigationSearchModel search);
        Task<WebApiResponse<EmployeeCriminalInvestigationSaveModel>> GetEmployeeCriminalInvestigation(object key);
        Task<WebApiResponse<EmployeeCriminalInvestigationSaveModel>> AddEmployeeCriminalInvestigation(EmployeeCriminalInvestigationSaveModel model);
        Task<WebApiResponse<EmployeeCriminalInvestigationSaveModel>> EditEmployeeCriminalInvestigation(EmployeeCriminalInvestigationSaveModel model, object key);
        Task<WebApiResponse<bool>> RemoveEmployeeCriminalInvestigation(object key);

        // Contracts Renewal
        Task<WebApiResponse<PagingResult<ContractsRenewalGridModel>>> ContractsRenewal_Read(ContractsRenewalSearchModel search);
        Task<WebApiResponse<ContractsRenewalSaveModel>> GetContractsRenewal(object key);
        Task<WebApiResponse<ContractsRenewalSaveModel>> AddContractsRenewal(ContractsRenewalSaveModel model);
        Task<WebApiResponse<ContractsRenewalSaveModel>> EditContractsRenewal(ContractsRenewalSaveModel model, object key);
        Task<WebApiResponse<bool>> RemoveContractsRenewal(object key
        );
        Task<WebApiResponse<List<ContractsRenewalGridModel>>> GetContractsRenewalByEmployeeCode(int employeeCode);
        /// <summary>
        /// Takes a batch of renewal codes and returns a List&lt;int&gt; in the wrapper. The
        /// documentation-done lookup values come from GetDocumentationDone.
        /// </summary>
        Task<WebApiResponse<List<int>>> SaveDocumentationDone(List<int> contractsRenewalCodes);

        //Employee change marital status
        Task<WebApiResponse<PagingResult<ChangeMaritalStatusGridApiModel>>> ChangeMaritalStatus_Read(ChangeMaritalStatusSearchModel search);
        /// <summary>
        /// The last three groups change shape: keys are int ids, Add and Edit return an int rather
        /// than the model, and Edit takes no separate key, so the save model is its only argument.
        /// </summary>
        Task<WebApiResponse<ChangeMaritalStatusSaveApiModel>> GetChangeMaritalStatusById(int id);
        /// <summary>
        /// Returns the marital status as a byte, not a lookup model.
        /// </summary>
        Task<WebApiResponse<byte>> GetEmployeeMaritalStatus(int employeeCode);
        Task<WebApiResponse<int>> AddChangeMaritalStatus(ChangeMaritalStatusSaveApiModel model);
        Task<WebApiResponse<int>> EditChangeMaritalStatus(ChangeMaritalStatusSaveApiModel model);

        //Work cube
        Task<WebApiResponse<PagingResult<WorkCubeGridApiModel>>> LaporOfficeReceipt_Read(WorkCubeSearchModel search);
        /// <summary>
        /// The Lapor office receipt members use the WorkCube search, grid and save models.
        /// </summary>
        Task<WebApiResponse<WorkCubeSaveApiModel>> GetLaporOfficeReceiptById(int id);
        Task<WebApiResponse<int>> AddLaporOfficeReceipt(WorkCubeSaveApiModel model);
        Task<WebApiResponse<int>> EditLaporOfficeReceipt(WorkCubeSaveApiModel model);
        /// <summary>
        /// Delete returns an int here, while the Remove members earlier in the interface return a
        /// bool.
        /// </summary>
        Task<WebApiResponse<int>> DeleteLaporOfficeReceipt(int id);

        //Military Data
        Task<WebApiResponse<PagingResult<MilitaryDataGridApiModel>>> MilitaryData_Read(MilitaryDataSearchModel search);
        Task<WebApiResponse<MilitaryDataSaveApiModel>> GetMilitaryDataById(int id);
        Task<WebApiResponse<int>> AddMilitaryData(MilitaryDataSaveApiModel model);
        Task<WebApiResponse<int>> EditMilitaryData(MilitaryDataSaveApiModel model);
        /// <summary>
        /// As with the Lapor office receipt group, deletion takes an int id and returns an int.
        /// </summary>
        Task<WebApiResponse<int>> DeleteMilitaryData(int id);
    }
}
