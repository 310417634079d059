/*
 * Forwards workflow lookups for compensation allowance types, factor types, loan types, time
 * permission types, overtime event types, penalty types, overtime types and workflow tracks to the
 * remote API chosen by the OTAApi key. Every request resolves its base address at call time from
 * CommonHelper.CurrentUser.Client, so the target depends on whichever user is current when the
 * call runs, and that user and its client must be set. All traffic goes through the shared
 * _integrationManager field. Searches post a filter model, single reads pass a key or a parameter
 * dictionary, and edits pass a code read from the model. No method keeps state between calls, and
 * each returns the WebApiResponse from the integration manager unchanged.
 */
using Models.Base;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Posts the quick-search filter to the search action and yields a plain List, not the
        /// PagingResult that the loan type and penalty type reads below return.
        /// </summary>
        public async Task<WebApiResponse<List<CompensationAllowanceTypesModel>>> GetCompensationAllowanceType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<CompensationAllowanceTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "CompensationAllowanceType/GetCompensationAllowanceTypeSearch", search, true, true);
        }
        /// <summary>
        /// Creates a record by posting the model to the controller's root path; the model in the
        /// response is the one the API sends back, not the argument.
        /// </summary>
        public async Task<WebApiResponse<CompensationAllowanceTypesModel>> AddCompensationAllowanceType(CompensationAllowanceTypesModel model)
        {
            return await _integrationManager.Post<CompensationAllowanceTypesModel, CompensationAllowanceTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "CompensationAllowanceType", model, true, true);
        }
        /// <summary>
        /// The record key sent with the PUT is read from model.CompensationAllowanceTypeCode, so
        /// the model must carry the code of the record being updated.
        /// </summary>
        public async Task<WebApiResponse<CompensationAllowanceTypesModel>> EditCompensationAllowanceType(CompensationAllowanceTypesModel model, object key)
        {
            return await this._integrationManager.Put<CompensationAllowanceTypesModel, CompensationAllowanceTypesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "CompensationAllowanceType", model, model.CompensationAllowanceTypeCode, true, true);
        }
        /// <summary>
        /// Deletes by the given key on the root path; the bool is whatever the API reports in the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompensationAllowanceType(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "CompensationAllowanceType", key, true, true);
        }
        /// <summary>
        /// Reads the whole factor type list with no parameters from the shared WfCommon controller,
        /// which GetFactorTypeById below also uses.
        /// </summary>
        public async Task<WebApiResponse<IList<FactorTypeModel>>> GetFactorTypes()
        {
            return await this._integrationManager.Get<IList<FactorTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfCommon/GetFactorTypeList", true, true);
        }
        /// <summary>
        /// Sends levelCode and an optional date through the dictionary overload of Get. When
        /// dayOfWeek is null the dictionary still holds a dayOfWeek entry, with a null value;
        /// otherwise the date is formatted with the class's _dateTimeFormat first.
        /// </summary>
        public async Task<WebApiResponse<IList<CompensationAllowanceTypeCustomModel>>> CompensationAllowanceTypes(byte levelCode, DateTime? dayOfWeek)
        {
            string dayOfWeekValue = null;
            if (dayOfWeek != null)
                dayOfWeekValue = dayOfWeek.Value.ToString(_dateTimeFormat);

            var parameters = new Dictionary<string, object>()
            {
                {"levelCode", levelCode},
                {"dayOfWeek", dayOfWeekValue}
            };
            return await _integrationManager.Get<IList<CompensationAllowanceTypeCustomModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "CompensationAllowanceType/CompensationAllowanceTypes", parameters, true, true);
        }

        /// <summary>
        /// Overload for int callers. It narrows to byte and returns the byte overload's task
        /// directly, without awaiting it. In the default unchecked context a level above 255 wraps:
        /// 300 becomes 44, and -1 becomes 255.
        /// </summary>
        public Task<WebApiResponse<IList<CompensationAllowanceTypeCustomModel>>> CompensationAllowanceTypes(int levelCode, DateTime? dayOfWeek)
        {
            return CompensationAllowanceTypes((byte)levelCode, dayOfWeek);
        }

        /// <summary>
        /// Reads one factor type, passing the int code as the key argument of Get.
        /// </summary>
        public async Task<WebApiResponse<FactorTypeModel>> GetFactorTypeById(int factorTypeCode)
        {
            return await this._integrationManager.Get<FactorTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfCommon/GetFactorTypeById", factorTypeCode, true, true);
        }
        /// <summary>
        /// Calls the GetLoanType action. GetLoanTypes below calls the differently named
        /// GetLoanTypes action, though both return IList&lt;LoanTypeModel&gt;.
        /// </summary>
        public async Task<WebApiResponse<IList<LoanTypeModel>>> GetLoanTypeList()
        {
            return await this._integrationManager.Get<IList<LoanTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType/GetLoanType", true, true);
        }
        /// <summary>
        /// Paged search: the loan types come wrapped in PagingResult, so callers read the page from
        /// it rather than from a bare list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<LoanTypeModel>>> LoanType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<LoanTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType/GetLoanTypeSearch", search, true, true);
        }
        /// <summary>
        /// Reads by key on the controller's root path, whereas GetByLoanTypeById below calls a
        /// named action with an int code.
        /// </summary>
        public async Task<WebApiResponse<LoanTypeModel>> GetLoanType(object key)
        {
            return await _integrationManager.Get<LoanTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType", key, true, true);
        }
        public async Task<WebApiResponse<LoanTypeModel>> AddLoanType(LoanTypeModel model)
        {
            // Creates a loan type by posting the model to the root path and returns the model from
            // the response.
            return await _integrationManager.Post<LoanTypeModel, LoanTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType", model, true, true);
        }
        public async Task<WebApiResponse<LoanTypeModel>> EditLoanType(LoanTypeModel model, object key)
        {
            // Sends model.LoanTypeCode as the record key, so it must be set on the model before
            // calling.
            return await this._integrationManager.Put<LoanTypeModel, LoanTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType", model, model.LoanTypeCode, true, true);
        }
        public async Task<WebApiResponse<bool>> RemoveLoanType(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType", key, true, true);
        }
        public async Task<WebApiResponse<LoanTypeModel>> GetByLoanTypeById(int loanTypeCode)
        {
            return await this._integrationManager.Get<LoanTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType/GetByLoanTypeById", loanTypeCode, true, true);
        }
        /// <summary>
        /// Returns LoanTypeDetialsModel, a different shape from LoanTypeModel, for the given loan
        /// type code.
        /// </summary>
        public async Task<WebApiResponse<LoanTypeDetialsModel>> GetLoanTypeDetail(int loanTypeCode)
        {
            return await _integrationManager.Get<LoanTypeDetialsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType/GetLoanTypeDetail", loanTypeCode, true, true);
        }
        public async Task<WebApiResponse<IList<LoanTypeModel>>> GetLoanTypes()
        {
            return await _integrationManager.Get<IList<LoanTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType/GetLoanTypes", true, true);
        }
        /// <summary>
        /// Asks the API whether the loan type requires an attachment. The answer is the response's
        /// bool, and the action name is used exactly as spelled because it forms part of the path.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsLoanTypeAttachmentMandotary(int loanTypeCode)
        {
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "LoanType/CheckIsLoanTypeAttachmentMandotary", loanTypeCode, true, true);
        }
        /// <summary>
        /// Lists permission types from the IsShowInVacationsReq action of the PermissionsTypeConfig
        /// controller.
        /// </summary>
        public async Task<WebApiResponse<IList<TimePermissionsTypeModel>>> GetPermissionsTypesIsShowInVacations()
        {
            return await this._integrationManager.Get<IList<TimePermissionsTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PermissionsTypeConfig/GetPermissionsTypesIsShowInVacationsReq", true, true);
        }
        public async Task<WebApiResponse<TimePermissionsTypeModel>> GetTimePermissionsType(object key)
        {
            return await _integrationManager.Get<TimePermissionsTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PermissionsTypeConfig", key, true, true);
        }
        /// <summary>
        /// model.TimePermissionCode, not a separate argument, supplies the record key for the PUT.
        /// </summary>
        public async Task<WebApiResponse<TimePermissionsTypeModel>> EditTimePermissionsType(TimePermissionsTypeModel model, object key)
        {
            return await this._integrationManager.Put<TimePermissionsTypeModel, TimePermissionsTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PermissionsTypeConfig", model, model.TimePermissionCode, true, true);
        }
        public async Task<WebApiResponse<IList<TimePermissionsTypeModel>>> GetTimePermissionsTypesList()
        {
            return await this._integrationManager.Get<IList<TimePermissionsTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PermissionsTypeConfig/GetPermissionsTypes", true, true);
        }
        /// <summary>
        /// Same pattern as the loan type check: the int code goes as the key and a bool comes back.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsPermissionsTypeAttachmentMandatory(int permissionsTypeCode)
        {
            return await this._integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PermissionsTypeConfig/CheckIsPermissionsTypeAttachmentMandatory", permissionsTypeCode, true, true);
        }
        /// <summary>
        /// Both GetOvertimeEventType overloads share the OvertimeEventType root path. Without a key
        /// this yields the list; the keyed overload below yields one record.
        /// </summary>
        public async Task<WebApiResponse<IList<OvertimeEventTypeModel>>> GetOvertimeEventType()
        {
            return await this._integrationManager.Get<IList<OvertimeEventTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType", true, true);
        }
        public async Task<WebApiResponse<OvertimeEventTypeModel>> GetOvertimeEventType(object key)
        {
            return await this._integrationManager.Get<OvertimeEventTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType", key, true, true);
        }
        /// <summary>
        /// Search over overtime event types that returns a plain List, like the compensation
        /// allowance search.
        /// </summary>
        public async Task<WebApiResponse<List<OvertimeEventTypeModel>>> GetOvertimeEventType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<OvertimeEventTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType/GetOvertimeEventTypeSearch", search, true, true);

        }
        /// <summary>
        /// A further list read that uses the GetOvertimeEventTypes action and returns List rather
        /// than the IList of the parameterless GetOvertimeEventType.
        /// </summary>
        public async Task<WebApiResponse<List<OvertimeEventTypeModel>>> GetOvertimeEventTypes()
        {
            return await this._integrationManager.Get<List<OvertimeEventTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType/GetOvertimeEventTypes", true, true);
        }
        public async Task<WebApiResponse<OvertimeEventTypeModel>> AddOvertimeEventType(OvertimeEventTypeModel model)
        {
            // Creates an overtime event type by posting the model to the root path.
            return await this._integrationManager.Post<OvertimeEventTypeModel, OvertimeEventTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType", model, true, true);
        }
        public async Task<WebApiResponse<OvertimeEventTypeModel>> EditOvertimeEventType(OvertimeEventTypeModel model, object key)
        {
            // model.EventTypeCode is sent as the record key.
            return await this._integrationManager.Put<OvertimeEventTypeModel, OvertimeEventTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType", model, model.EventTypeCode, true, true);
        }
        public async Task<WebApiResponse<bool>> RemoveOvertimeEventType(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeEventType", key, true, true);
        }
        /// <summary>
        /// Lists penalty types through the GetPenaltyType action. The keyed overload below reads
        /// from the controller's root path instead.
        /// </summary>
        public async Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenaltyType()
        {
            return await this._integrationManager.Get<IList<PenaltiesListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PenaltyType/GetPenaltyType", true, true);
        }
        /// <summary>
        /// Paged search over penalty types, returning PagingResult like LoanType_Read.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PenaltiesListModel>>> PenaltyType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PenaltiesListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PenaltyType/GetPenaltyTypeSearch", search, true, true);
        }
        public async Task<WebApiResponse<PenaltiesListModel>> GetPenaltyType(object key)
        {
            return await this._integrationManager.Get<PenaltiesListModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PenaltyType", key, true, true);
        }
        /// <summary>
        /// Updates a batch: the whole list goes in one PUT with no record key. The cast types the
        /// null key as object for overload resolution.
        /// </summary>
        public async Task<WebApiResponse<List<PenaltiesListModel>>> EditPenaltyType(List<PenaltiesListModel> model)
        {
            return await this._integrationManager.Put<List<PenaltiesListModel>, List<PenaltiesListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PenaltyType", model, (object)null, true, true);
        }
        /// <summary>
        /// Reads penalty types from the GetPenalitiesRequest action. The path spelling must stay as
        /// written, since it is the route that is called.
        /// </summary>
        public async Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenalitiesRequest()
        {
            return await this._integrationManager.Get<IList<PenaltiesListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PenaltyType/GetPenalitiesRequest", true, true);
        }
        /// <summary>
        /// Returns whether the penalty type needs an attachment. The action path keeps its spelling
        /// because it is sent as is.
        /// </summary>
        public async Task<WebApiResponse<bool>> ChackIsPenaltyTypeAttachmentMandatory(int penaltyTypeCode)
        {
            return await this._integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "PenaltyType/ChackIsPenaltyTypeAttachmentMandatory", penaltyTypeCode, true, true);
        }
        /// <summary>
        /// Parameterless read of OvertimeType returns the list; the keyed overload below returns
        /// one record from the same path.
        /// </summary>
        public async Task<WebApiResponse<IList<OvertimeTypeModel>>> GetOvertimeType()
        {
            return await this._integrationManager.Get<IList<OvertimeTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType", true, true);
        }
        public async Task<WebApiResponse<OvertimeTypeModel>> GetOvertimeType(object key)
        {
            return await this._integrationManager.Get<OvertimeTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType", key, true, true);
        }
        /// <summary>
        /// Sends employeeCode and overtimeDate as named parameters. A null employeeCode goes as a
        /// null entry, and a null date stays null rather than being formatted.
        /// </summary>
        public async Task<WebApiResponse<OvertimeTypeModel>> GetOvertimeTypebyEmpId(int? employeeCode, DateTime? overtimeDate)
        {
            string overtimeDateValue = null;
            if (overtimeDate != null)
                overtimeDateValue = overtimeDate.Value.ToString(_dateTimeFormat);

            var parameters = new Dictionary<string, object>()
            {
                {"employeeCode", employeeCode},
                {"overtimeDate", overtimeDateValue}
            };
            return await _integrationManager.Get<OvertimeTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType/GetOvertimeTypebyEmpId", parameters, true, true);
        }
        /// <summary>
        /// Unlike the other overtime type reads, this targets the OverTimeRequest controller. The
        /// time strings are forwarded untouched, isNextDay goes as its bool, and only the date is
        /// formatted with _dateTimeFormat; a null date leaves that entry null.
        /// </summary>
        public async Task<WebApiResponse<OvertimeTypeModel>> GetOvertimeTypeByEmpCodeAndDate(int? employeeCode, DateTime? overtimeDate, string stringTimeFrom, string stringTimeTo, bool isNextDay)
        {
            string overtimeDateValue = null;
            if (overtimeDate != null)
                overtimeDateValue = overtimeDate.Value.ToString(_dateTimeFormat);

            var parameters = new Dictionary<string, object>()
            {
                {"employeeCode", employeeCode},
                {"overtimeDate", overtimeDateValue},
                {"stringTimeFrom", stringTimeFrom},
                {"stringTimeTo", stringTimeTo},
                {"isNextDay", isNextDay}
            };
            return await _integrationManager.Get<OvertimeTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OverTimeRequest/GetOvertimeType", parameters, true, true);
        }
        /// <summary>
        /// Reads a single double through OvertimeType/GetFactor, passing the key exactly as given.
        /// </summary>
        public async Task<WebApiResponse<double>> GetFactorbyOverTimeType(object key)
        {
            return await this._integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType/GetFactor", key, true, true);
        }
        /// <summary>
        /// Search over overtime types that returns a plain List.
        /// </summary>
        public async Task<WebApiResponse<List<OvertimeTypeModel>>> GetOvertimeType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<OvertimeTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType/GetOvertimeTypeSearch", search, true, true);
        }
        public async Task<WebApiResponse<OvertimeTypeModel>> AddOvertimeType(OvertimeTypeModel model)
        {
            // Creates an overtime type by posting the model to the root path.
            return await this._integrationManager.Post<OvertimeTypeModel, OvertimeTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType", model, true, true);
        }
        public async Task<WebApiResponse<OvertimeTypeModel>> EditOvertimeType(OvertimeTypeModel model, object key)
        {
            // model.OvertimeTypeCode is used as the record key for the update.
            return await this._integrationManager.Put<OvertimeTypeModel, OvertimeTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType", model, model.OvertimeTypeCode, true, true);
        }
        public async Task<WebApiResponse<bool>> RemoveOvertimeType(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "OvertimeType", key, true, true);
        }
        /// <summary>
        /// Track search takes SerchEmpTrackModel rather than QuickSearchModel and returns a paged
        /// result of ApiCompleteTrackModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiCompleteTrackModel>>> GetTrack_Read(SerchEmpTrackModel search)
        {
            return await _integrationManager.Post<SerchEmpTrackModel, PagingResult<ApiCompleteTrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfTrack/GetWfTrackSearch", search, true, true);
        }
        /// <summary>
        /// Fetches whatever the GetForSave action returns for id. id is nullable and is sent as a
        /// null entry when absent.
        /// </summary>
        public async Task<WebApiResponse<CustomWfTrackAndUserTypeModel>> GetForSaveTrack(int? id)
        {
            var parameters = new Dictionary<string, object>()
            {
                {"id", id}
            };
            return await this._integrationManager.Get<CustomWfTrackAndUserTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfTrack/GetForSave", parameters, true, true);
        }
        /// <summary>
        /// Posts the eight options as a dictionary rather than a model and returns the API's string
        /// answer. Nullable codes are sent as null when unset, and the dictionary keys keep the
        /// casing written here, including the lower-case letterAuthenticationCode.
        /// </summary>
        public async Task<WebApiResponse<string>> CheckTrackOptions(bool IsDefault, bool IsBridge, int RequestTypeId, int? TrackId, int? GeneralRequestTypeCode, byte? VacationCode, byte? TimePermissionCode, int? letterAuthenticationCode)
        {
            var parameters = new Dictionary<string, object>()
            {
                {"IsDefault", IsDefault},
                {"IsBridge", IsBridge},
                {"RequestTypeId", RequestTypeId},
                {"TrackId", TrackId},
                {"GeneralRequestTypeCode", GeneralRequestTypeCode},
                {"VacationCode", VacationCode},
                {"TimePermissionCode", TimePermissionCode},
                {"letterAuthenticationCode", letterAuthenticationCode}
            };
            return await this._integrationManager.Post<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfTrack/CheckTrackOptions", parameters, true, true);
        }
        /// <summary>
        /// Saves a new track through the SaveTrack action rather than the root path the other add
        /// methods post to.
        /// </summary>
        public async Task<WebApiResponse<ApiCompleteTrackModel>> AddTrack(ApiCompleteTrackModel model)
        {
            return await this._integrationManager.Post<ApiCompleteTrackModel, ApiCompleteTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfTrack/SaveTrack", model, true, true);
        }
        /// <summary>
        /// Reads one complete track by its int id through the GetById action.
        /// </summary>
        public async Task<WebApiResponse<ApiCompleteTrackModel>> GetTrackById(int id)
        {
            return await this._integrationManager.Get<ApiCompleteTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfTrack/GetById", id, true, true);
        }
        public async Task<WebApiResponse<ApiCompleteTrackModel>> EditTrack(ApiCompleteTrackModel model, object key)
        {
            // TrackId is nullable, and GetValueOrDefault turns an unset value into 0. A model with
            // no TrackId is therefore sent with key 0.
            return await this._integrationManager.Put<ApiCompleteTrackModel, ApiCompleteTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.OTAApi), "WfTrack", model, model.TrackId.GetValueOrDefault(), true, true);
        }
    }
}
