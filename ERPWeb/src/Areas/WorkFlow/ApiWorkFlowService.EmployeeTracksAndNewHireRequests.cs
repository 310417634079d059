/*
 * Forwards workflow-related operations from the web layer to the main back-end API: employee
 * workflow tracks, keeping types, new hire requests, basis (band salary) configuration,
 * other-employee tracks and project contracts. Every method resolves the main API base address
 * from the current user's client at call time, picks a relative route, and hands its arguments to
 * _integrationManager. Arguments travel as a request body (Post, Put), as a single key, or as a
 * dictionary of named values. The WebApiResponse is returned to the caller without inspection or
 * change. Methods share no state besides _integrationManager and the current user, and the shown
 * code needs no particular call order between them.
 */
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATO.Integration;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using Models.Common;
using System.Collections.Generic;
using Models.Base;
using System;
using Models.Personal;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using BasisModel = Models.Payroll.BasicData.BasisModel;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {

        #region FOR_API
        /// <summary>
        /// Posts the whole contract list in one request but is typed to get back a single
        /// ProjectContractModel, not a list, so callers read one model from the response.
        /// </summary>
        public async Task<WebApiResponse<ProjectContractModel>> SaveProjectContracts(List<ProjectContractModel> projectContractList)
        {
            // The base address is looked up on every call through the current user's client, so a
            // request always goes to the main API of whoever is signed in at that moment.
            return await _integrationManager.Post<List<ProjectContractModel>, ProjectContractModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "ContractConfiguration/SaveProjectContracts", projectContractList, true);
        }

        #endregion

        #region WfTrackEmployee 
        /// <summary>
        /// Sends the search model as a POST body rather than as query values, and gets back a
        /// PagingResult, so paging settings carried in the search model decide which page of tracks
        /// is returned.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiEmployeeTrackModel>>> GetEmployeeTrack_Read(SerchEmpTrackModel search)
        {
            return await _integrationManager.Post<SerchEmpTrackModel, PagingResult<ApiEmployeeTrackModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetWfEmployeeTrackSearch", search, true);

        }
        /// <summary>
        /// Takes the request type as an untyped key and passes it to Get as a single value rather
        /// than as a named dictionary entry, unlike the two-argument lookups below.
        /// </summary>
        public async Task<WebApiResponse<List<ApiEmployeeTrackModel>>> GetTrackByRequestType(object requestTypeId)
        {
            return await _integrationManager.Get<List<ApiEmployeeTrackModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetTrackByRequestType", requestTypeId, true);
        }
        /// <summary>
        /// isOverLoadBudget defaults to false, so existing two-argument callers always ask for the
        /// track without the over-budget variant; it is still sent explicitly in the dictionary.
        /// </summary>
        public async Task<WebApiResponse<ApiTrackModel>> GetEmployeeTrack(int employeeId, int requestTypeId, bool isOverLoadBudget = false)
        {
            // The dictionary keys, not the C# parameter names, are the names sent with the
            // request, so renaming a key changes what the endpoint receives.
            var parameters = new Dictionary<string, object>
            {
                { "employeeId",employeeId},
                {"requestTypeId",requestTypeId },
                {"isOverLoadBudget",isOverLoadBudget }
            };
            return await _integrationManager.Get<ApiTrackModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetEmployeeTrack", parameters, true);
        }
        /// <summary>
        /// Same two inputs as GetEmployeeTrack without the budget flag, but a different route that
        /// also covers the cost center; the result type is still ApiTrackModel.
        /// </summary>
        public async Task<WebApiResponse<ApiTrackModel>> GetEmployeeTrackAndCostCenter(int employeeId, int requestTypeId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId",employeeId},
                {"requestTypeId",requestTypeId }
            };
            return await _integrationManager.Get<ApiTrackModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetEmployeeTrackAndCostCenter", parameters, true);
        }

        /// <summary>
        /// Returns WfEmpTrackGetCustomModel instead of ApiTrackModel, so callers switching from
        /// GetEmployeeTrackAndCostCenter must read a different shape.
        /// </summary>
        public async Task<WebApiResponse<WfEmpTrackGetCustomModel>> GetEmployeeTrackWithCostCenterAndLevel(int employeeId, int requestTypeId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId",employeeId},
                {"requestTypeId",requestTypeId }
            };
            return await _integrationManager.Get<WfEmpTrackGetCustomModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetEmployeeTrackWithCostCenterAndLevel", parameters, true);
        }

        /// <summary>
        /// monthlyEffectTypeCode is nullable and is put into the dictionary even when null, so the
        /// request carries the key with no value rather than leaving it out.
        /// </summary>
        public async Task<WebApiResponse<WfEmpTrackGetCustomModel>> GetEmpTrackAndCostCenterForMonthlyEffectsReq(int employeeId, int requestTypeId, int? monthlyEffectTypeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId",employeeId},
                {"requestTypeId",requestTypeId},
                {"monthlyEffectTypeCode",monthlyEffectTypeCode }
            };
            return await _integrationManager.Get<WfEmpTrackGetCustomModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetEmpTrackAndCostCenterForMonthlyEffectsReq", parameters, true);
        }

        /// <summary>
        /// Unlike GetEmpTrackAndCostCenterForMonthlyEffectsReq, no employee id is sent, so the
        /// track is looked up by request type and effect type alone.
        /// </summary>
        public async Task<WebApiResponse<WfEmpTrackGetCustomModel>> GetMonthlyEffectsRequestTrackByType(int requestTypeId, int? monthlyEffectTypeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "requestTypeId",requestTypeId},
                {"monthlyEffectTypeCode",monthlyEffectTypeCode }
            };
            return await _integrationManager.Get<WfEmpTrackGetCustomModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetMonthlyEffectsRequestTrackByType", parameters, true);
        }


        /// <summary>
        /// timePermissionCode is a nullable byte; as with the monthly effect code, a null is still
        /// placed under its key.
        /// </summary>
        public async Task<WebApiResponse<WfEmpTrackGetCustomModel>> GetPermissionRequestTrackByType(int requestTypeId, byte? timePermissionCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "requestTypeId",requestTypeId},             
                {"timePermissionCode",timePermissionCode }
            };
            return await _integrationManager.Get<WfEmpTrackGetCustomModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetPermissionRequestTrackByType", parameters, true);
        }

        /// <summary>
        /// A null id is passed through as-is under the "id" key; the route name GetForSave suggests
        /// it loads data to fill a track save form.
        /// </summary>
        public async Task<WebApiResponse<CustomWfTrackEmpWithEmpDataModel>> GetForSaveWfEmployeeTrack(int? id)
        {
            var parameters = new Dictionary<string, object>
            {
                { "id", id}
            };
            return await _integrationManager.Get<CustomWfTrackEmpWithEmpDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetForSave", parameters, true);
        }
        /// <summary>
        /// Posts the list of tracks in one request and returns a List&lt;bool&gt; from the
        /// SaveTrack route; the method does not check or combine those flags.
        /// </summary>
        public async Task<WebApiResponse<List<bool>>> AddWfEmployeeTrack(List<ApiEmployeeTrackModel> model)
        {
            return await _integrationManager.Post<List<ApiEmployeeTrackModel>, List<bool>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/SaveTrack", model, true);
        }

        public async Task<WebApiResponse<bool>> RemoveWfEmployeeTrack(object key)
        {
            // Delete is given the key as a single value; the result is the server's bool, passed
            // back unchanged.
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/DeleteTrack", key, true);
        }

        /// <summary>
        /// Uses POST to a check route and returns a bool, so the search with its request code list
        /// goes in the body rather than as query values.
        /// </summary>
        public async Task<WebApiResponse<bool>> AreThereEmployeesAssignedToTracks(EmpSearchWithReqCodeLst search)
        {
            return await _integrationManager.Post<EmpSearchWithReqCodeLst, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/CheckEmployeesHaveTrack", search, true);
        }

        /// <summary>
        /// Sends the search criteria and the track list together in one body to SaveBySection; like
        /// AddWfEmployeeTrack the reply is a List&lt;bool&gt;.
        /// </summary>
        public async Task<WebApiResponse<List<bool>>> SaveEmpTrackBySection(EmpSearchAndemployeeTracksLst model)
        {
            return await _integrationManager.Post<EmpSearchAndemployeeTracksLst, List<bool>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/SaveBySection", model, true);
        }

        /// <summary>
        /// Sends a nullable id with a group code; both keys go in the dictionary even when id is
        /// null.
        /// </summary>
        public async Task<WebApiResponse<CustomWfTrackEmpWithEmpDataModel>> RequestTypesDetails(int? id, int requestTypeGroupCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "id", id },
                {"requestTypeGroupCode",requestTypeGroupCode }
            };
            return await _integrationManager.Get<CustomWfTrackEmpWithEmpDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/RequestTypesDetails", parameters, true);
        }

        /// <summary>
        /// Differs from RequestTypesDetails by sending only the group code, with no id, to a
        /// sections-specific route.
        /// </summary>
        public async Task<WebApiResponse<CustomWfTrackEmpWithEmpDataModel>> RequestTypesForSectionsDetails(int requestTypeGroupCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "requestTypeGroupCode",requestTypeGroupCode }
            };
            return await _integrationManager.Get<CustomWfTrackEmpWithEmpDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/RequestTypesForSectionsDetails", parameters, true);
        }

        /// <summary>
        /// Unlike GetEmployeeTrack, the budget flag is required here and the result is
        /// EmployeeTrackModel, fetched from the GetEmployeeTrackOverLoadBudget route.
        /// </summary>
        public async Task<WebApiResponse<EmployeeTrackModel>> GetEmpTrackOverLoadBudget(int employeeId, int requestTypeId, bool isOverLoadBudget)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeId",employeeId},
                {"requestTypeId",requestTypeId},
                {"isOverLoadBudget",isOverLoadBudget }
            };
            return await _integrationManager.Get<EmployeeTrackModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfEmployeeTrack/GetEmployeeTrackOverLoadBudget", parameters, true);
        }

        #endregion

        #region KeepingType
        /// <summary>
        /// Reads the bare KeepingType resource with no key or parameters, returning every entry the
        /// server sends as an IList.
        /// </summary>
        public async Task<WebApiResponse<IList<KeepingTypesModel>>> GetKeepingTypeList()
        {
            return await _integrationManager.Get<IList<KeepingTypesModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "KeepingType", true);
        }
        /// <summary>
        /// Search is posted to a sub-route, while the single-record get below uses the bare
        /// resource with a key.
        /// </summary>
        public async Task<WebApiResponse<List<KeepingTypesModel>>> KeepingType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<KeepingTypesModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "KeepingType/GetKeepingTypeSearch", search, true);
        }
        public async Task<WebApiResponse<KeepingTypesModel>> GetKeepingType(object key)
        {
            // Same route as GetKeepingTypeList; passing the key is what makes this fetch one
            // record instead of the list.
            return await _integrationManager.Get<KeepingTypesModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "KeepingType", key, true);
        }
        public async Task<WebApiResponse<KeepingTypesModel>> AddKeepingType(KeepingTypesModel model)
        {
            // Adds by POST to the bare resource and returns the model the server sends back, which
            // may differ from the one posted.
            return await _integrationManager.Post<KeepingTypesModel, KeepingTypesModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "KeepingType", model, true);
        }
        /// <summary>
        /// The key sent with the PUT is taken from model.KeepingTypeCode, not from the key
        /// argument, so the model must hold the code of the record being edited.
        /// </summary>
        public async Task<WebApiResponse<KeepingTypesModel>> EditKeepingType(KeepingTypesModel model, object key)
        {
            return await _integrationManager.Put<KeepingTypesModel, KeepingTypesModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "KeepingType", model, model.KeepingTypeCode, true);
        }
        public async Task<WebApiResponse<bool>> RemoveKeepingType(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "KeepingType", key, true);
        }
        #endregion


        #region NewHireRequest
        /// <summary>
        /// Posts the search model and gets a PagingResult of new hire requests, the same paging
        /// pattern as the track search.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiNewHireRequestModel>>> GetSearchNewHireRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiNewHireRequestModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/SearchNewHireRequest", searchModel, true);
        }
        /// <summary>
        /// A null newHireRequestCode is still sent under its key; the route name suggests it loads
        /// the keeping entries of one request.
        /// </summary>
        public async Task<WebApiResponse<List<KeepingModel>>> GetNewHireRequestKeeping(int? newHireRequestCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "newHireRequestCode", newHireRequestCode}
            };
            return await _integrationManager.Get<List<KeepingModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetKeepingHireRequest", parameters, true);
        }
        /// <summary>
        /// Sends both the position code and the request code; either may be null and both keys are
        /// always present.
        /// </summary>
        public async Task<WebApiResponse<List<NewHireRequestConditionModel>>> GetNewHirePositionCondition(string positionCode, int? newHireRequestCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "positionCode", positionCode},
                { "newHireRequestCode", newHireRequestCode}
            };
            return await _integrationManager.Get<List<NewHireRequestConditionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetNewHirePositionCondition", parameters, true);
        }

        /// <summary>
        /// isForDetail is sent along with the request code to GetDocumentsFilesRead, so the same
        /// route serves two call sites that differ only by this flag.
        /// </summary>
        public async Task<WebApiResponse<List<NewHireRequestFilesModel>>> GetNewHireDocumentsFiles(int? newHireRequestCode, bool isForDetail)
        {
            var parameters = new Dictionary<string, object>
            {
                { "newHireRequestCode", newHireRequestCode},
                { "isForDetail", isForDetail}
            };
            return await _integrationManager.Get<List<NewHireRequestFilesModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetDocumentsFilesRead", parameters, true);
        }

        public async Task<WebApiResponse<ApiNewHireRequestModel>> GetNewHireRequest(object key)
        {
            // Fetches one request by key from the bare NewHireRequest resource;
            // GetNewHireRequestWithOutSigById below uses a separate route for the same key.
            return await _integrationManager.Get<ApiNewHireRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest", key, true);
        }
        public async Task<WebApiResponse<ApiNewHireRequestModel>> AddNewHireRequest(ApiNewHireRequestModel model)
        {
            return await _integrationManager.Post<ApiNewHireRequestModel, ApiNewHireRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest", model, true);
        }
        public async Task<WebApiResponse<ApiNewHireRequestModel>> EditNewHireRequest(ApiNewHireRequestModel model, object key)
        {
            // As with keeping types, the PUT key comes from model.NewHireRequestCode, so that
            // property must be set to the request being edited.
            return await _integrationManager.Put<ApiNewHireRequestModel, ApiNewHireRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest", model, model.NewHireRequestCode, true);
        }

        public async Task<WebApiResponse<ApiNewHireRequestModel>> GetNewHireRequestWithOutSigById(object key)
        {
            // Same key and result type as GetNewHireRequest, sent to the GetWithOutSigById route.
            return await _integrationManager.Get<ApiNewHireRequestModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetWithOutSigById", key, true);
        }

        public async Task<WebApiResponse<bool>> RemoveNewHireRequest(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest", key, true);
        }

        public async Task<WebApiResponse<NewHireRequestCustomDetailsModel>> GetNewHireRequestDetails(int id)
        {
            // The int id is passed as a single key value, not in a dictionary, to the GetDetails
            // route.
            return await _integrationManager.Get<NewHireRequestCustomDetailsModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetDetails", id, true);
        }
        public async Task<WebApiResponse<bool>> CancelNewHireRequest(int id)
        {
            // The id goes in the parameters dictionary while the POST body below is null, so
            // cancellation carries no body at all.
            var parameters = new Dictionary<string, object>
            {
                { "id", id}
            };
            // This Post overload takes a body and a parameters dictionary; object is used as the
            // body type only because null is sent.
            return await _integrationManager.Post<object, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/CancelRequest", null, parameters, true);
        }
        public async Task<WebApiResponse<List<ApiNewHireRequestSignatureModel>>> GetNewHireRequestSignatures(int id)
        {
            // Calls the NewHireRequestSignature controller, not NewHireRequest, passing the
            // request id as a single key.
            return await _integrationManager.Get<List<ApiNewHireRequestSignatureModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequestSignature/GetNewHireRequestSignatures", id, true);
        }
        public async Task<WebApiResponse<NewHireRequestPrepareSaveModel>> GetNewHireRequestPrepareSave(int? id, byte locationCode)
        {
            // The id argument is sent under the name newHireRequestCode; a null id is passed
            // through, and locationCode is a byte.
            var parameters = new Dictionary<string, object>
            {
                { "newHireRequestCode", id},
                { "locationCode", locationCode }
            };
            return await _integrationManager.Get<NewHireRequestPrepareSaveModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetNewHireRequestPrepareSave", parameters, true);
        }
        public async Task<WebApiResponse<NewHireRequestLookupsModel>> GetNewHireRequestLookups()
        {
            // No arguments are sent; all lookup lists for the request form come back together in
            // one NewHireRequestLookupsModel.
            return await _integrationManager.Get<NewHireRequestLookupsModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetRequestLookups", true);
        }
        public async Task<WebApiResponse<NewHireRequestCustDetailForSignModel>> GetNewHireRequestForSaveSignature(int newHireRequestCode, int newHireRequestSignatureCode)
        {
            // Both codes are required ints here, so a signature can only be loaded for an existing
            // request and signature pair.
            var parameters = new Dictionary<string, object>
            {
                { "newHireRequestCode", newHireRequestCode},
                { "newHireRequestSignatureCode", newHireRequestSignatureCode}
            };
            return await _integrationManager.Get<NewHireRequestCustDetailForSignModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/GetNewHireRequestForSaveSignature", parameters, true);
        }
        public async Task<WebApiResponse<bool>> OnboardingActuallyEmployee(int id)
        {
            // Same shape as CancelNewHireRequest: id in the parameters dictionary, null POST body,
            // bool result from the server.
            var parameters = new Dictionary<string, object>
            {
                { "id", id}
            };
            return await _integrationManager.Post<object, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "NewHireRequest/OnboardingActuallyEmployee", null, parameters, true);
        }
        #endregion

        #region BandSalary
        /// <summary>
        /// BasisModel here is the alias declared at the top, so every method in this region works
        /// with Models.Payroll.BasicData.BasisModel.
        /// </summary>
        public async Task<WebApiResponse<IList<BasisModel>>> GetBasisConfigurationList()
        {
            return await _integrationManager.Get<IList<BasisModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "BasisConfiguration", true);
        }
        public async Task<WebApiResponse<List<BasisModel>>> BasisConfiguration_Read(BasisQuickSearchModel search)
        {
            // Search goes by POST to GetBandSalaryConfigurationSearch and returns a plain list,
            // with no PagingResult.
            return await _integrationManager.Post<BasisQuickSearchModel, List<BasisModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "BasisConfiguration/GetBandSalaryConfigurationSearch", search, true);
        }
        public async Task<WebApiResponse<BasisModel>> GetBasisConfiguration(object key)
        {
            // Same bare route as GetBasisConfigurationList; the key is what narrows the call to
            // one record.
            return await _integrationManager.Get<BasisModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "BasisConfiguration", key, true);
        }

        /// <summary>
        /// Edits a whole list in one POST, not a PUT, and returns the list the server sends back,
        /// so callers should use the returned models.
        /// </summary>
        public async Task<WebApiResponse<List<BasisModel>>> EditListBandSalaryConfiguration(List<BasisModel> model)
        {
            return await _integrationManager.Post<List<BasisModel>, List<BasisModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "BasisConfiguration/EditListBandSalaryConfiguration", model, true);
        }

        public async Task<WebApiResponse<List<BasisModel>>> GetAssignmentRequestBandSalary()
        {
            // Takes no arguments and reads the band salary entries from the
            // GetAssignmentRequestBandSalary route of the same controller.
            return await _integrationManager.Get<List<BasisModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "BasisConfiguration/GetAssignmentRequestBandSalary", true);
        }

        #endregion

        #region OtherEmployees
        /// <summary>
        /// Reuses SerchEmpTrackModel as the search body but posts it to the WfOtherEmployeeTrack
        /// controller, getting back paged ApiOtherEmployeeTrackModel items instead of
        /// ApiEmployeeTrackModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiOtherEmployeeTrackModel>>> GetOtherEmployeeTrackSearch(SerchEmpTrackModel search)
        {
            return await _integrationManager.Post<SerchEmpTrackModel, PagingResult<ApiOtherEmployeeTrackModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.MainApi), "WfOtherEmployeeTrack/GetWfEmployeeTrackSearch", search, true);
        }
        #endregion
    }
}
