/*
 * Forwards workflow calls for permission requests, overtime requests, their signature and
 * final-signature stages, and employee and organization lookups to a remote API. Each method gets
 * the SettingApi address from the current user's client through CommonHelper.CurrentUser. It then
 * calls one verb of _integrationManager (Get, Post, Put or Delete) with a fixed relative route.
 * Arguments travel as a single key, as a request body, or as a dictionary of named parameters.
 * Results come back wrapped in WebApiResponse, unchanged, and no state is kept between calls
 * beyond the class's shared fields.
 */
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region Permission Request

        /// <summary>
        /// Both arguments are optional. A null overtimeDate leaves the formatted string null, so
        /// the requestDate entry is sent as null rather than as text.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetPermissionRequestTime(DateTime? overtimeDate, int? employeecode)
        {
            // Starts as null so that an absent date reaches the dictionary as null instead of
            // being formatted.
            string strPermissiondate = null;

            if (overtimeDate != null)
            {
                // Uses the shared _dateTimeFormat, the same pattern every other date-taking method
                // here applies before sending a date.
                strPermissiondate = overtimeDate.Value.ToString(_dateTimeFormat);
            }

            // Dictionary keys are the parameter names the route expects. Here they are requestDate
            // and empCode, which differ from the employeeCode key used by the WfCommon lookups.
            var param = new Dictionary<string, object>
            {
                {"requestDate", strPermissiondate},
                {"empCode", employeecode},
            };

            return await _integrationManager.Get<List<LookupModel>>(
                      CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequest/GetPermissionRequestTime",
                       param);

        }

        /// <summary>
        /// Unlike GetPermissionRequestTime, every argument here is required, so the date is always
        /// formatted. The comeLateOrOutEarly byte is passed unchanged alongside it.
        /// </summary>
        public async Task<WebApiResponse<PermissionFromToTimeAttendanceModel>> GetPermissionFromToTimeAttendance(DateTime requestDate, int empCode, byte comeLateOrOutEarly)
        {
            string strPermissiondate = requestDate.ToString(_dateTimeFormat);

            var param = new Dictionary<string, object>
            {
                {"requestDate", strPermissiondate},
                {"empCode", empCode},
                {"comeLateOrOutEarly", comeLateOrOutEarly}
            };

            return await _integrationManager.Get<PermissionFromToTimeAttendanceModel>(
                      CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequest/GetPermissionFromToTimeAttendance",
                       param);
        }
        #endregion

        #region Permission Request Signature

        /// <summary>
        /// The RequestSearch travels as the POST body rather than as query parameters, and the
        /// result is a paged grid of permission request signatures.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PermissionRequestSignatureGridModel>>> GetPermissionRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<PermissionRequestSignatureGridModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequestSignature/GetRequestSignaturesByUser",
                     searchModel);
        }

        /// <summary>
        /// Posts the signature model and hands back the int the server returns, wrapped in
        /// WebApiResponse&lt;int&gt;.
        /// </summary>
        public async Task<WebApiResponse<int>> SavePermissionRequestSignature(ApiPermissionRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ApiPermissionRequestSignatureModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequestSignature/SaveSignature",
                     Model);
        }
        /// <summary>
        /// The int id is passed as the single key argument, not inside a dictionary.
        /// </summary>
        public async Task<WebApiResponse<ApiPermissionRequestSignatureModel>> GetPermissionRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiPermissionRequestSignatureModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequestSignature/GetSignatureById",
                    id);

        }
        /// <summary>
        /// Takes a long id, unlike the int id of GetPermissionRequestSignaturesById, and expects a
        /// list of signature models back.
        /// </summary>
        public async Task<WebApiResponse<List<ApiPermissionRequestSignatureModel>>> GetPermissionRequestSignatures(long id)
        {
            return await _integrationManager.Get<List<ApiPermissionRequestSignatureModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequestSignature/GetPermissionRequestsSignatures",
                     id);

        }

        #endregion

        #region Permission Request History

        /// <summary>
        /// History is served by the PermissionRequestSignature controller. The result is a plain
        /// IList, not a PagingResult, even though the input is the same RequestSearch used for
        /// paged queries.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetPermissionRequestHistory(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "PermissionRequestSignature/GetRequestHistory",
                     searchModel);
        }
        #endregion

        #region Over Time Request

        /// <summary>
        /// Posts the search filter as the body and returns one page of overtime request grid rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<OverTimeRequestGridModel>>> GetSearchOverTimeRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<OverTimeRequestGridModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/SearchOverTimeRequest",
                     searchModel);
        }

        /// <summary>
        /// Get, Add, Edit and Remove all share the bare "OverTimeRequest" route and differ only by
        /// HTTP verb. The object key is forwarded as given.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> GetOverTimeRequest(object key)
        {
            return await _integrationManager.Get<ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest",
                    key);
        }
        /// <summary>
        /// Posts the new request to the shared base route and returns the model the server sends
        /// back.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> AddOverTimeRequest(ApiOverTimeRequestModel model)
        {
            return await _integrationManager.Post<ApiOverTimeRequestModel, ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest",
                     model);
        }
        /// <summary>
        /// Sends a PUT to the base route, with model.OverTimeRequestId as the key next to the model
        /// body.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> EditOverTimeRequest(ApiOverTimeRequestModel model, object key)
        {
            return await _integrationManager.Put<ApiOverTimeRequestModel, ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest",
                    model, model.OverTimeRequestId);
        }
        /// <summary>
        /// Same key handling as GetOverTimeRequest, but it targets the GetWithOutSigById route
        /// instead of the base route.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> GetOverTimeRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetWithOutSigById",
                    key);
        }
        /// <summary>
        /// Issues a DELETE on the base route with the given key and returns the server's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveOverTimeRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest",
                    key);
        }

        /// <summary>
        /// Passes the long id directly as the key to the GetDetails route.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> GetOverTimeRequestDetails(long id)
        {
            return await _integrationManager.Get<ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetDetails",
                    id);
        }

        /// <summary>
        /// Sends a POST with a null body, carrying the id only in the parameter dictionary. Because
        /// the body type is object, passing null is valid.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelOverTimeRequest(long id)
        {
            var param = new Dictionary<string, object>
            {
                {"id", id},
            };

            return await _integrationManager.Post<object, bool>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/CancelRequest",
                    null, param);
        }

        /// <summary>
        /// The id is nullable and is still placed in the dictionary when null, so the route
        /// receives an id entry with a null value.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> PrepareOverTimeRequest(long? id)
        {
            var param = new Dictionary<string, object>
            {
                {"id", id},
            };

            return await _integrationManager.Get<ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/PrepareOverTimeRequest",
                    param);
        }

        /// <summary>
        /// Sends the id through the parameter dictionary, while GetDetailsForFinalSign passes its
        /// id as the bare key. Switching either call's style means checking what the route accepts.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> GetDetailsForSign(long id)
        {
            var param = new Dictionary<string, object>
            {
                {"id", id},
            };

            return await _integrationManager.Get<ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetDetailsForSign",
                      param);
        }
        /// <summary>
        /// The long id goes as the single key to the GetDetailsForFinalSign route.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestModel>> GetDetailsForFinalSign(long id)
        {
            return await _integrationManager.Get<ApiOverTimeRequestModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetDetailsForFinalSign",
                    id);
        }

        /// <summary>
        /// Sends the employee code as the single key to OverTimeRequest/GetEmployeeInfo.
        /// </summary>
        public async Task<WebApiResponse<EmployeeInfoDataModel>> GetEmployeeInfoCustomForOverTimeRequest(int employeeCode)
        {

            return await _integrationManager.Get<EmployeeInfoDataModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetEmployeeInfo",
                    employeeCode);
        }

        /// <summary>
        /// This is the only method here that supplies waitTime, passing it by name to the
        /// integration manager's Post. The fileName string is the POST body. The result maps string
        /// keys to per-employee error models.
        /// </summary>
        public async Task<WebApiResponse<Dictionary<string, OverTimeRequestEmployeeErrorModel>>> UploadRequestsFromExcell(string fileName,
                                                TimeSpan waitTime)
        {
            return await _integrationManager.Post<string, Dictionary<string, OverTimeRequestEmployeeErrorModel>>(
                   CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/UploadFile", fileName,
                    waitTime: waitTime);
        }

        /// <summary>
        /// Calls the same OverTimeRequest/GetEmployeeInfo route with the same key as
        /// GetEmployeeInfoCustomForOverTimeRequest, so a change to that route affects both methods.
        /// </summary>
        public async Task<WebApiResponse<EmployeeInfoDataModel>> GetEmployeeTrackOverTimeHoursCount(int employeeCode)
        {
            return await _integrationManager.Get<EmployeeInfoDataModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetEmployeeInfo",
                    employeeCode);

        }

        /// <summary>
        /// Both arguments are required. The date is formatted with _dateTimeFormat before it goes
        /// into the dictionary.
        /// </summary>
        public async Task<WebApiResponse<List<CallOutOvertimeModel>>> GetCallOutOvertimeFromPureData(int employeeCode, DateTime overtimeDate)
        {
            string strovertimedate = overtimeDate.ToString(_dateTimeFormat);

            // Uses the keys employeeCode and overtimeDate. These differ from the empCode and
            // requestDate keys of the permission lookups even though the values have the same
            // kind.
            var param = new Dictionary<string, object>
            {
                {"employeeCode", employeeCode},
                {"overtimeDate", strovertimedate},
            };

            return await _integrationManager.Get<List<CallOutOvertimeModel>>(
                      CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetCallOutOvertimeFromPureData",
                       param);
        }

        /// <summary>
        /// Takes no arguments, so what it returns depends only on the current user's client.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetBalanceDays()
        {

            return await _integrationManager.Get<List<LookupModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/GetBalanceDays");
        }
        /// <summary>
        /// A parameterless GET that returns the server's int result.
        /// </summary>
        public async Task<WebApiResponse<int>> CalcOverTime()
        {
            return await _integrationManager.Get<int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequest/CalcOverTime");
        }
        #endregion

        #region Over Time Request Signature

        /// <summary>
        /// Posts the search filter as the body. The grid rows come back as a paged set of
        /// OverTimeRequestSignatureGridDto.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<OverTimeRequestSignatureGridDto>>> GetOverTimeRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<OverTimeRequestSignatureGridDto>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestSignature/GetRequestSignaturesByUser",
                     searchModel);
        }

        /// <summary>
        /// Posts the signature model to SaveSignature and returns the server's int.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveOverTimeRequestSignature(ApiOverTimeRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ApiOverTimeRequestSignatureModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestSignature/SaveSignature",
                     Model);
        }
        /// <summary>
        /// The int id is the single key for GetSignatureById under the OverTimeRequestSignature
        /// controller.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestSignatureModel>> GetOverTimeRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiOverTimeRequestSignatureModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestSignature/GetSignatureById",
                    id);

        }
        /// <summary>
        /// The long id is the single key, and a list of signature models comes back.
        /// </summary>
        public async Task<WebApiResponse<List<ApiOverTimeRequestSignatureModel>>> GetOverTimeRequestSignatures(long id)
        {
            return await _integrationManager.Get<List<ApiOverTimeRequestSignatureModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestSignature/GetOverTimeRequestsSignatures",
                     id);

        }

        /// <summary>
        /// Uses the OverTimeRequestSignature controller for history. Like the permission history
        /// call, it returns an unpaged IList from a RequestSearch body.
        /// </summary>
        public async Task<WebApiResponse<IList<EmployeeRequestHistoryModel>>> GetOverTimeRequestHistory(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, IList<EmployeeRequestHistoryModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestSignature/GetRequestHistory",
                     searchModel);
        }
        #endregion

        #region Over Time Request Final Signature

        /// <summary>
        /// Posts the filter to the final-signature controller and returns one page of
        /// final-signature grid rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<OverTimeRequestFinalSignatureGridModel>>> GetOverTimeRequestFinalSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<OverTimeRequestFinalSignatureGridModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestFinalSignature/GetOverTimeRequestFinalSignaturesByUser",
                     searchModel);
        }

        /// <summary>
        /// Posts the final-signature model and returns the int the server sends back.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveOverTimeRequestFinalSignature(ApiOverTimeRequestFinalSignatureModel Model)
        {
            return await _integrationManager.Post<ApiOverTimeRequestFinalSignatureModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestFinalSignature/SaveOverTimeFinalSignature",
                     Model);
        }
        /// <summary>
        /// The int id is the single key, mirroring the other GetSignatureById-style lookups.
        /// </summary>
        public async Task<WebApiResponse<ApiOverTimeRequestFinalSignatureModel>> GetOverTimeRequestFinalSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiOverTimeRequestFinalSignatureModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestFinalSignature/GetFinalSignatureById",
                    id);

        }
        /// <summary>
        /// The long id is the single key to GetFinalSignaturesByRequest, which returns a list.
        /// </summary>
        public async Task<WebApiResponse<List<ApiOverTimeRequestFinalSignatureModel>>> GetOverTimeRequestFinalSignatures(long id)
        {
            return await _integrationManager.Get<List<ApiOverTimeRequestFinalSignatureModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestFinalSignature/GetFinalSignaturesByRequest",
                     id);

        }

        /// <summary>
        /// The id travels in the parameter dictionary rather than as a bare key. The response is
        /// the final-signature detail model, not the request model.
        /// </summary>
        public async Task<WebApiResponse<OverTimeFinalSigDetailSModel>> PrepareOverTimeRequestFinalSignature(long id)
        {
            var param = new Dictionary<string, object>
            {
                {"id", id},
            };

            return await _integrationManager.Get<OverTimeFinalSigDetailSModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestFinalSignature/PrepareOverTimeRequestFinalSignature",
                     param);
        }

        /// <summary>
        /// Posts the search filter and receives an unpaged list of calculated employee overtime
        /// views.
        /// </summary>
        public async Task<WebApiResponse<List<OverTimeRequestCalculateEmpOvertimeView>>> CalculateEmployeesOvertimeFinal(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, List<OverTimeRequestCalculateEmpOvertimeView>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "OverTimeRequestFinalSignature/CalculateEmployeesOvertimeFinal",
                     searchModel);
        }
        #endregion

        /// <summary>
        /// Both arguments are required. fromDate is formatted inline with _dateTimeFormat inside
        /// the dictionary initializer.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Personal.TimeAttendanceModel>>> GetEmployeeAttendanceFromDate(int employeeCode, DateTime fromDate)
        {
            var param = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
                { "fromDate", fromDate.ToString(_dateTimeFormat) }
            };

            // The return type is written with its full namespace,
            // Models.Personal.TimeAttendanceModel.
            return await _integrationManager.Get<List<Models.Personal.TimeAttendanceModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetEmployeeAttendanceFromDate",
                    param);
        }

        /// <summary>
        /// Passes the request type id as the single key and returns the server's int.
        /// </summary>
        public async Task<WebApiResponse<int>> GetRequestTypePrint(int requestTypeId)
        {
            return await _integrationManager.Get< int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetRequestTypePrint",
                    requestTypeId);
        }

        /// <summary>
        /// Sends employeeCode in a parameter dictionary. GetEmployeeInfo below sends it as a bare
        /// key to a different route, so the two differ in route and argument style.
        /// </summary>
        public async Task<WebApiResponse<EmployeeModel>> GetDetailsEmployee(int employeeCode)
        {
            var param = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
            };

            return await _integrationManager.Get<EmployeeModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetDetailsEmployee",
                    param);
        }

        /// <summary>
        /// The employee code is the single key to WfCommon/GetEmployeeInfo, which returns an
        /// EmployeeModel.
        /// </summary>
        public async Task<WebApiResponse<EmployeeModel>> GetEmployeeInfo(int employeeCode)
        {
            return await _integrationManager.Get<EmployeeModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetEmployeeInfo",
                    employeeCode);
        }
        /// <summary>
        /// Same key style as GetEmployeeInfo, but it returns a MyProfileModel from the
        /// GetEmployeeProfile route.
        /// </summary>
        public async Task<WebApiResponse<MyProfileModel>> GetEmployeeProfile(int employeeCode)
        {
            return await _integrationManager.Get<MyProfileModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetEmployeeProfile",
                    employeeCode);
        }
        
        public async Task<WebApiResponse<EmployeeModel>> GetEmployeeInfoOther(int employeeCode, DateTime? requestDate)
        {
            // requestDate goes into the dictionary as the nullable DateTime itself, not formatted
            // with _dateTimeFormat as the other date parameters are. How it is rendered is left to
            // the integration manager.
            var param = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
                { "requestDate", requestDate }
            };
            return await _integrationManager.Get<EmployeeModel>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetEmployeeInfoOther",
                       param);
        }

        /// <summary>
        /// Sends branchId as a named parameter and returns that branch's department list.
        /// </summary>
        public async Task<WebApiResponse<List<ApiDepartmentModel>>> GetDepartmentsByBranch(int branchId)
        {
            var param = new Dictionary<string, object>() { { "branchId", branchId } };

            return await _integrationManager.Get<List<ApiDepartmentModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetDepartmentsByBranch",
                    param);

        }
        /// <summary>
        /// Takes no arguments. The list returned depends only on the current user's client.
        /// </summary>
        public async Task<WebApiResponse<List<AppModuleModel>>> GetAppModulesLicensed()
        {

            return await _integrationManager.Get<List<AppModuleModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetAppModulesLicensed");

        }
        
        /// <summary>
        /// Sends both branchId and departmentCode to the GetSectionsByBranch route, and
        /// departmentCode may be null.
        /// </summary>
        public async Task<WebApiResponse<List<ApiSectionModel>>> GetSectionsByBranchandDepartment(int branchId, string departmentCode)
        {
            var param = new Dictionary<string, object>() { { "branchId", branchId },
                { "departmentCode", departmentCode }
            };

            return await _integrationManager.Get<List<ApiSectionModel>>(
                  CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetSectionsByBranch", param
);

        }
        
        /// <summary>
        /// Sends branchId as its only named parameter and returns a list of positions.
        /// </summary>
        public async Task<WebApiResponse<List<PositionModel>>> GetPositionsByBranch(int branchId)
        {
            var param = new Dictionary<string, object>() { { "branchId", branchId } 
            };

            return await _integrationManager.Get<List<PositionModel>>(
                   CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetPositionsByBranch", param
);
        }


        /// <summary>
        /// A parameterless GET that returns every condition category as an IList.
        /// </summary>
        public async Task<WebApiResponse<IList<ConditionCategoryModel>>> GetAllConditionCategory()
        {
            return await _integrationManager.Get<IList<ConditionCategoryModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfCommon/GetAllConditionCategory");
        }

        /// <summary>
        /// This is the only call here that targets the WfTrack controller. It sends both branchId
        /// and requestTypeCode as named parameters.
        /// </summary>
        public async Task<WebApiResponse<List<ApiTrackModel>>> GetTrackByBranchandRequestTypeId(int branchId, int requestTypeCode)
        {

            var param = new Dictionary<string, object>() { { "branchId", branchId }, { "requestTypeCode", requestTypeCode },};

            return await _integrationManager.Get<List<ApiTrackModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SettingApi), "WfTrack/GetBranchTrack",
                    param);
        }
    }
}
