/*
 * Wraps the workflow web API for vacation requests and their signatures, manpower budget requests,
 * vacation types, vacation plans and resignation reasons, as one part of the partial
 * ApiWorkFlowService. Each method packs its inputs in one of three shapes (a dictionary of named
 * values, a single key, or a request body) and hands them to _integrationManager with a route
 * relative to the workflow API base address. That base is read from
 * CommonHelper.CurrentUser.Client on every call, so a current user with a client must be
 * available. No method keeps state or depends on call order, and results come back as the
 * WebApiResponse the integration layer produced, with nothing caught here.
 */
namespace ERPWeb.Areas.WorkFlow
{
    using Models.WorkFlow;
    using Models.DALTATOWebClients;
    using Models.WorkFlow.ApiDto;
    using ERPWeb.Helper;
    using Models.Base;
    using DALTATO.Integration.Dto;
    using Models.Common;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DALTATOArchitectureBase.Paging;

    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region CombinedVacationsRequest Services

        /// <summary>
        /// Fetches employee details with the vacation balance for a request date and a from/to
        /// window, so the caller can check a combined request against what the employee has left.
        /// </summary>
        public async Task<WebApiResponse<EmployeeInfoAndVacationBalance>> GetEmployeeVacationBalance(
            int employeeCode, DateTime requestDate, DateTime minFromDate, DateTime maxToDate)
        {
            // All three dates go out as strings in the shared _dateTimeFormat instead of as
            // DateTime values, so the server sees one agreed layout rather than whatever the
            // current culture would print.
            string requestDateFormat = requestDate.ToString(_dateTimeFormat);
            string minFromDateFormat = minFromDate.ToString(_dateTimeFormat);
            string maxToDateFormat = maxToDate.ToString(_dateTimeFormat);

            // The key names must match the server action's parameter names exactly, since they are
            // matched by name rather than by position.
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
                { "requestDate", requestDateFormat },
                { "minFromDate", minFromDateFormat },
                { "maxToDate", maxToDateFormat },
            };
            // The awaited response is returned as is; an unsuccessful WebApiResponse is not turned
            // into an exception here, so callers must check it themselves.
            return await this._integrationManager.Get<EmployeeInfoAndVacationBalance>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequest/GetEmployeeVacationBalance", parameters);
        }

        /// <summary>
        /// Narrower balance lookup with only an employee and a date, served by the WfCommon route
        /// rather than the CombinedVacationsRequest one.
        /// </summary>
        public async Task<WebApiResponse<VacationBalanceModel>> GetEmployeeBalance(int employeeCode, DateTime requestDate)
        {
            // Same date formatting as GetEmployeeVacationBalance, so both balance calls send dates
            // in one layout.
            string requestDateFormat = requestDate.ToString(_dateTimeFormat);

            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
                { "requestDate", requestDateFormat }
            };
            return await this._integrationManager.Get<VacationBalanceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "WfCommon/GetEmployeeBalance", parameters);
        }
        /// <summary>
        /// Asks the server for a to-date when the vacation type limits days per month, starting
        /// from fromDateStr.
        /// </summary>
        public async Task<WebApiResponse<CombinedVacationMaxDaysPerMonthModel>> GetVacationToDateIfHaveMaxDaysPerMonth(int vacationTypeId, string fromDateStr)
        {
            // Unlike the balance methods, the from-date arrives already as a string and is sent
            // untouched, so the caller is responsible for putting it in the layout the server
            // expects.
            var param = new Dictionary<string, object>
            {
                { "vacationTypeId", vacationTypeId },
                { "fromDateStr", fromDateStr }
            };
            return await this._integrationManager.Get<CombinedVacationMaxDaysPerMonthModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequest/GetVacationToDateIfHaveMaxDaysPerMonth", param);
        }

        /// <summary>
        /// Maps a vacation code to its collect code; both are bytes, so only values from 0 to 255
        /// can be sent or returned.
        /// </summary>
        public async Task<WebApiResponse<byte>> GetVacationCollectCode(byte vacationCode)
        {
            var param = new Dictionary<string, object>
            {
                { "vacationCode", vacationCode }
            };
            return await this._integrationManager.Get<byte>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequest/GetVacationCollectCode", param);
        }
        /// <summary>
        /// Cancels a combined vacation request by sending a POST with no body, carrying the
        /// request's identifier only as a named value.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelVacationRequest(long id)
        {
            // The method's id is sent under the name unitNumber, which is the name the
            // CancelRequest action reads; renaming this key would leave the server without the
            // identifier.
            var param = new Dictionary<string, object>
            {
                { "unitNumber", id }
            };
            return await this._integrationManager.Post<object, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequest/CancelRequest", null, param);
        }
        /// <summary>
        /// Posts the whole request model rather than an employee code, so whatever the server needs
        /// to decide about fingerprints must already be filled in on the model.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckEmpHaveFingerprint(ApiCombinedVacationsRequestModel model)
        {
            return await this._integrationManager.Post<ApiCombinedVacationsRequestModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequest/CheckEmpHaveFingerprint", model);
        }
        #endregion

        #region ClientCombinedVacationsRequestSignature Services

        /// <summary>
        /// Lists requests waiting on the signature of the signed-in client user; filters and paging
        /// travel in the posted RequestSearch body.
        /// </summary>
        public async Task<WebApiResponse<List<ApiCombinedVacationsRequestModel>>> GetRequestSignatureByClientUser(RequestSearch searchModel)
        {
            return await this._integrationManager.Post<RequestSearch, List<ApiCombinedVacationsRequestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ClientVacationsRequestSignature/GetRequestSignatureByClientUser", searchModel);
        }

        /// <summary>
        /// Reads the signature trail of one request limited to a branch; the client routes take
        /// branchId where the CombinedVacationsRequestSignature equivalents further down do not.
        /// </summary>
        public async Task<WebApiResponse<List<ApiCombinedVacationsRequestSignatureModel>>> GetCombinedVacationRequestSignaturesByBranch(long unitNumber, int branchId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "unitNumber",unitNumber},
                 { "branchId",branchId }
            };
            return await this._integrationManager.Get<List<ApiCombinedVacationsRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ClientVacationsRequestSignature/GetCombinedVacationsRequestSignature", parameters);
        }

        /// <summary>
        /// Posts the search model to the client-side history action; the matching non-client
        /// history call below returns EmployeeRequestHistoryModel items instead of request models.
        /// </summary>
        public async Task<WebApiResponse<List<ApiCombinedVacationsRequestModel>>> GetClientVacationSearchHistoryRequest(RequestSearch searchModel)
        {
            return await this._integrationManager.Post<RequestSearch, List<ApiCombinedVacationsRequestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ClientVacationsRequestSignature/GetRequestHistory", searchModel);
        }

        /// <summary>
        /// Loads what a signing screen needs for one signature step, identified by signID together
        /// with the request's unitNumber and branch.
        /// </summary>
        public async Task<WebApiResponse<PrepareVacationRequestSignatureModel>> PrepareClientVacationRequestSignature(long signID, double unitNumber, int branchId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "signID", signID },
                { "unitNumber", unitNumber },
                { "branchId", branchId },
            };
            return await this._integrationManager.Get<PrepareVacationRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ClientVacationsRequestSignature/PrepareVacationRequestSignature", parameters);
        }

        /// <summary>
        /// Saves a client user's signature and returns an int produced by the server; the
        /// non-client SaveCombinedVacationRequestSignature posts the same model type to a different
        /// route.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveClientVacationRequestSignature(ApiCombinedVacationsRequestSignatureModel Model)
        {
            return await this._integrationManager.Post<ApiCombinedVacationsRequestSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ClientVacationsRequestSignature/SaveSignature", Model);
        }
        #endregion

        #region CombinedVacationsRequestSignature Services
        /// <summary>
        /// Returns a page of requests awaiting the current user's signature; the result is a
        /// PagingResult, unlike the plain list returned by the client-side variant above.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiCombinedVacationsRequestModel>>> GetCombinedVacationRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await this._integrationManager.Post<RequestSearch, PagingResult<ApiCombinedVacationsRequestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/GetRequestSignaturesByUser", searchModel);
        }

        /// <summary>
        /// Posts a signature to the CombinedVacationsRequestSignature controller; pick this or
        /// SaveClientVacationRequestSignature according to which signature flow the request belongs
        /// to.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveCombinedVacationRequestSignature(ApiCombinedVacationsRequestSignatureModel Model)
        {
            return await this._integrationManager.Post<ApiCombinedVacationsRequestSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/SaveSignature", Model);
        }

        /// <summary>
        /// Passes the id directly as the single key argument instead of through a named dictionary,
        /// so the integration layer decides how it is placed in the request.
        /// </summary>
        public async Task<WebApiResponse<ApiCombinedVacationsRequestSignatureModel>> GetCombinedVacationRequestSignaturesById(int id)
        {
            return await this._integrationManager.Get<ApiCombinedVacationsRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/GetSignatureById", id);
        }

        /// <summary>
        /// Gets every signature of one request, keyed by a long request id; the branch-filtered
        /// form is GetCombinedVacationRequestSignaturesByBranch.
        /// </summary>
        public async Task<WebApiResponse<List<ApiCombinedVacationsRequestSignatureModel>>> GetCombinedVacationRequestSignatures(long id)
        {
            return await this._integrationManager.Get<List<ApiCombinedVacationsRequestSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/GetCombinedVacationsRequestSignature", id);

        }
        /// <summary>
        /// Posts a search to the VacationRequest_ReadBridge action and returns a page of request
        /// models, in the same shape as GetCombinedVacationRequestSignaturesByUser.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiCombinedVacationsRequestModel>>> GetVacationRequest_ReadBridge(RequestSearch searchModel)
        {
            return await this._integrationManager.Post<RequestSearch, PagingResult<ApiCombinedVacationsRequestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/VacationRequest_ReadBridge", searchModel);
        }

        /// <summary>
        /// Returns the request history for the search as EmployeeRequestHistoryModel items in an
        /// IList.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetCombinedVacationRequestHistory(RequestSearch searchModel)
        {
            return await this._integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/GetRequestHistory", searchModel);
        }

        /// <summary>
        /// Same preparation call as PrepareClientVacationRequestSignature but without branchId, and
        /// served by the non-client signature controller.
        /// </summary>
        public async Task<WebApiResponse<PrepareVacationRequestSignatureModel>> PrepareVacationRequestSignature(long signID, double unitNumber)
        {
            var parameters = new Dictionary<string, object>
            {
                { "signID",signID},
                { "unitNumber",unitNumber}
            };
            return await this._integrationManager.Get<PrepareVacationRequestSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "CombinedVacationsRequestSignature/PrepareVacationRequestSignature", parameters);
        }
        #endregion

        #region ManpowerBudgetRequest Services
        /// <summary>
        /// Paged grid search over manpower budget requests, with all filter and paging values in
        /// the posted RequestSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ManpowerBudgetRequestOutPutGridModel>>> GetManpowerBudgetRequestSearch(RequestSearch searchModel)
        {
            return await this._integrationManager.Post<RequestSearch, PagingResult<ManpowerBudgetRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest/GetManpowerBudgetRequestSearch", searchModel);
        }

        /// <summary>
        /// The next four methods share the route ManpowerBudgetRequest and differ only in HTTP
        /// verb: GET reads one request by key, POST adds, PUT edits and DELETE removes.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetManpowerBudgetRequest(object key)
        {
            return await this._integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest", key);
        }
        /// <summary>
        /// Creates a manpower budget request and returns the server's post response, which the
        /// caller can use to learn the outcome of the save.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddManpowerBudgetRequest(ApiMasterRequestsModel model)
        {
            return await this._integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest", model);
        }
        /// <summary>
        /// The key sent with the PUT is taken from model.MasterRequestCode, so the model must carry
        /// the code of the request being edited.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditManpowerBudgetRequest(ApiMasterRequestsModel model, object ke)
        {
            return await this._integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// Deletes by key and returns the bool the server reports for the removal.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveManpowerBudgetRequest(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest", key);
        }

        /// <summary>
        /// Reads a request through the GetDetails action with an int id, while the plain GET above
        /// takes an untyped key.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetManpowerBudgetRequestDetails(
           int id)
        {
            return await this._integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest/GetDetails", id);
        }

        /// <summary>
        /// Reads a request through the GetWithOutSigById action, returning the same
        /// ApiMasterRequestsModel shape as the other reads.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetManpowerBudgetRequestWithOutSigById(object key)
        {
            return await this._integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Lists budget positions for a section; masterRequestCode is nullable and goes into the
        /// dictionary even when null, so how a missing code is sent is left to _integrationManager.
        /// </summary>
        public async Task<WebApiResponse<List<BudgetPositionModel>>> GetPositionBudgetBySection(string sectionCode, int? masterRequestCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "sectionCode", sectionCode },
                { "masterRequestCode", masterRequestCode },
            };
            return await this._integrationManager.Get<List<BudgetPositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ManpowerBudgetRequest/GetPositionBudgetBySection", parameters);
        }
        #endregion

        #region VacationType 
        /// <summary>
        /// Fetches vacation types from GetVacationTypes; the many getters below differ only in
        /// route and collection type (IList or List), so callers must use the one whose server-side
        /// filter they need.
        /// </summary>
        public async Task<WebApiResponse<IList<VacationTypeModel>>> GetVacationTypeList()
        {
            return await this._integrationManager.Get<IList<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypes");
        }

        /// <summary>
        /// Looks up one vacation type by its byte id, passed as the named value vacationTypeId.
        /// </summary>
        public async Task<WebApiResponse<VacationTypeModel>> GetVacationTypeInfo(byte vacationTypeId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "vacationTypeId",vacationTypeId}
            };
            return await this._integrationManager.Get<VacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypeInfo", parameters);
        }
        /// <summary>
        /// Reverse of GetVacationCollectCode on the type side: finds the vacation type that belongs
        /// to a collect code.
        /// </summary>
        public async Task<WebApiResponse<VacationTypeModel>> GetVacationTypeByCollectCode(byte vacationCollectCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "vacationCollectCode",vacationCollectCode}
            };
            return await this._integrationManager.Get<VacationTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypeByCollectCode", parameters);

        }

        /// <summary>
        /// Returns vacation types from the GetAllVacationTypesName action; what it leaves out
        /// compared with GetAllVacationTypes is decided on the server.
        /// </summary>
        public async Task<WebApiResponse<IList<VacationTypeModel>>> GetAllVacationTypesName()
        {
            return await this._integrationManager.Get<IList<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetAllVacationTypesName");
        }
        /// <summary>
        /// Posts a quick search and gets back setting models rather than plain vacation types,
        /// which are the shape EditVacationType expects.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeSettingModel>>> GetSearchVacationType(QuickSearchModel searchModel)
        {
            return await this._integrationManager.Post<QuickSearchModel, List<VacationTypeSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/SearchVacationType", searchModel);
        }
        /// <summary>
        /// Sends the whole list of vacation type settings in one PUT and receives a list back.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeSettingModel>>> EditVacationType(List<VacationTypeSettingModel> model)
        {
            return await this._integrationManager.Put<List<VacationTypeSettingModel>, List<VacationTypeSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/EditVacationType", model);
        }
        /// <summary>
        /// Edits one vacation type setting; the byte key goes beside the body as its own argument,
        /// so it must name the same type the model describes.
        /// </summary>
        public async Task<WebApiResponse<VacationTypeSettingModel>> EditVacationTypeSingle(VacationTypeSettingModel model, byte key)
        {
            return await this._integrationManager.Put<VacationTypeSettingModel, VacationTypeSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/EditSingle", model, key);
        }
        /// <summary>
        /// Gets the vacation types marked as affecting appraisal, as the route name shows.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesEffectInAppraisal()
        {
            return await this._integrationManager.Get<List<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypesEffectInAppraisal");
        }
        /// <summary>
        /// Gets vacation types from the GetVacationTypesNotMultiSelect action.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesNotMultiSelect()
        {
            return await this._integrationManager.Get<List<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypesNotMultiSelect");
        }
        /// <summary>
        /// isInsideVacationPlan defaults to null and is placed in the dictionary even then, so a
        /// caller that omits it still sends the key with a null value.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypesAttendance(bool? isInsideVacationPlan = null)
        {
            var parameters = new Dictionary<string, object>
            {
                { "isInsideVacationPlan",  isInsideVacationPlan},
            };
            return await this._integrationManager.Get<List<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypesAttendance", parameters);
        }
        /// <summary>
        /// Same optional isInsideVacationPlan handling as GetVacationTypesAttendance, aimed at the
        /// movements display route.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypeNotClosedDisplayinMovements(bool? isInsideVacationPlan = null)
        {
            var parameters = new Dictionary<string, object>
            {
                { "isInsideVacationPlan",  isInsideVacationPlan},
            };
            return await this._integrationManager.Get<List<VacationTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationType/GetVacationTypeNotClosedDisplayinMovements", parameters);
        }

        /// <summary>
        /// Unfiltered list of every vacation type as the server returns it.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetAllVacationTypes()
        {
            return await this._integrationManager.Get<List<VacationTypeModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi),
                "VacationType/GetAllVacationTypes"
            );
        }

        /// <summary>
        /// All three flags are plain bools and are always sent, so a false value is an explicit
        /// filter setting rather than an absent one.
        /// </summary>
        public async Task<WebApiResponse<List<VacationTypeModel>>> GetVacationTypeSearch(bool notMandatory,
                bool requestSystem, bool showVacationTime)
        {
            var parameters = new Dictionary<string, object>
            {
                { "notMandatory", notMandatory },
                { "requestSystem",requestSystem },
                 { "showVacationTime", showVacationTime}
            };
            return await this._integrationManager.Get<List<VacationTypeModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi),
                "VacationType/GetVacationTypeSearch", parameters
            );
        }

        #endregion

        #region VacationPlan Services
        /// <summary>
        /// Searches vacation plans with a posted VacationPlanSearch body.
        /// </summary>
        public async Task<WebApiResponse<List<VacationPlanModel>>> GetVacationPlan(VacationPlanSearch searchModel)
        {
            return await this._integrationManager.Post<VacationPlanSearch, List<VacationPlanModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationPlan/GetVacationPlan", searchModel);
        }
        /// <summary>
        /// Saves several plan rows in one PUT to the bare VacationPlan route, yet the response is
        /// typed as a single VacationPlanModel rather than a list.
        /// </summary>
        public async Task<WebApiResponse<VacationPlanModel>> EditVacationPlan(List<VacationPlanModel> models)
        {
            return await this._integrationManager.Put<List<VacationPlanModel>, VacationPlanModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "VacationPlan", models);
        }
        #endregion

        #region ResignationReason Services
        /// <summary>
        /// Reads resignation reasons with a GET on the bare controller route, while
        /// GetAllResignationReason uses a named action; any difference between them lies on the
        /// server.
        /// </summary>
        public async Task<WebApiResponse<IList<ResignationReasonModel>>> GetResignationReasonList()
        {
            return await this._integrationManager.Get<IList<ResignationReasonModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ResignationReason");
        }
        public async Task<WebApiResponse<IList<ResignationReasonModel>>> GetAllResignationReason()
        {
            return await this._integrationManager.Get<IList<ResignationReasonModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ResignationReason/GetAllResignationReason");
        }
        /// <summary>
        /// Saves the full list of resignation reasons in one PUT and returns the list the server
        /// sends back.
        /// </summary>
        public async Task<WebApiResponse<List<ResignationReasonModel>>> EditResignationReason(List<ResignationReasonModel> model)
        {
            return await this._integrationManager.Put<List<ResignationReasonModel>, List<ResignationReasonModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.WorkFlowApi), "ResignationReason", model);
        }
        #endregion
    }
}
