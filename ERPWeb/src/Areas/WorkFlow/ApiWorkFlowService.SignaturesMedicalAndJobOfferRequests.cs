/*
 * Forwards workflow operations to a remote HTTP API and returns each result inside a
 * WebApiResponse wrapper. The operations cover request signatures, scholarship types, general
 * request type categories, test types, medical insurance requests, back-to-work requests and job
 * offer requests. Every method resolves a base address from the current user's client through
 * GetApiByKey, then awaits one Get, Post, Put or Delete call on the shared _integrationManager
 * field with a relative route. Every call targets the ERPWeb key except SaveJobOfferFromWF, which
 * targets Recruitment. No method here validates, transforms or caches anything; each awaits
 * exactly one remote call and hands back what the integration manager returns.
 */
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Web;
using DALTATO.Integration;
using Models.Personal;
using BLL.Personal;
using BLL.Recruitment;
using Models.WorkFlow.ApiDto;
using Models.Recruitment;
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {

        #region Signatures

        /// <summary>
        /// Sends the signature model as the Post body and returns the int that comes back in the
        /// wrapper; a null Model is handed to the integration manager unchanged, since nothing here
        /// checks it.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveSignature(ApiMasterRequestsSignatureModel Model)
        {
            return await _integrationManager.Post<ApiMasterRequestsSignatureModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MasterRequestsSignatures/SaveSignature", Model);
        }

        /// <summary>
        /// Passes id through the key-style Get overload, like GetMasterRequestSignatureById below.
        /// This call expects a list of signatures for the id, while the by-id call expects a single
        /// model.
        /// </summary>
        public async Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetMasterRequestsSignatures(int id)
        {
            return await _integrationManager.Get<List<ApiMasterRequestsSignatureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MasterRequestsSignatures/GetMasterRequestsSignatures", id);
        }

        public async Task<WebApiResponse<ApiMasterRequestsSignatureModel>> GetMasterRequestSignatureById(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MasterRequestsSignatures/GetSignatureById", id);
        }

        public async Task<WebApiResponse<bool>> CheckHaveAnySignatureDone(int masterRequestCode)
        {
            // The dictionary key is the name under which the value is passed, so renaming
            // "masterRequestCode" changes what the remote action receives.
            var parameters = new Dictionary<string, object>()
                { 
                    {"masterRequestCode", masterRequestCode }
                };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MasterRequestsSignatures/CheckHaveAnySignatureDone", parameters);
        }

        /// <summary>
        /// Uses the same named-parameter shape as CheckHaveAnySignatureDone but on a different
        /// route, and expects one signature model instead of a bool.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsSignatureModel>> GetPreviousSignatureDone(int masterRequestCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"masterRequestCode", masterRequestCode }
                };
            return await _integrationManager.Get<ApiMasterRequestsSignatureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MasterRequestsSignatures/GetPreviousSignatureDone", parameters);
        }

        public async Task<WebApiResponse<bool>> RemoveAndAddSignature(int masterRequestCode)
        {
            // The request code is sent under the name "id", not "masterRequestCode", so a caller
            // passing 42 sends id with value 42.
            Dictionary<string, object> param = new Dictionary<string, object>
                {
                    { "id", masterRequestCode }
                };
            // The body argument is null, so this Post carries no payload: all input travels in
            // param, and the bool result comes from the server.
            return await _integrationManager.Post<object, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MasterRequestsSignatures/RemoveAndAddSignatureByRequestCode", null, param);
        }


        #endregion Signature



        #region Scholarship Type
        public async Task<WebApiResponse<IList<ScholarshipTypeModel>>> GetScholarshipType()
        {
            // Both GetScholarshipType overloads use the same "ScholarshipType" route. This one
            // passes no key and expects the whole list; the overload below adds a key and expects
            // one model.
            return await this._integrationManager.Get<IList<ScholarshipTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"ScholarshipType");
        }
        public async Task<WebApiResponse<ScholarshipTypeModel>> GetScholarshipType(object key)
        {
            return await this._integrationManager.Get<ScholarshipTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"ScholarshipType", key);
        }
        /// <summary>
        /// The server's reply is read back as a ScholarshipTypeModel, so callers get the saved
        /// record as the server returns it rather than their own input.
        /// </summary>
        public async Task<WebApiResponse<ScholarshipTypeModel>> AddScholarshipType(ScholarshipTypeModel model)
        {
            return await this._integrationManager.Post<ScholarshipTypeModel, ScholarshipTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"ScholarshipType", model);
        }

        /// <summary>
        /// The record key sent with the Put is read from model.ScholarshipTypeCode, so the model
        /// must already carry its code before this call is made.
        /// </summary>
        public async Task<WebApiResponse<ScholarshipTypeModel>> EditScholarshipType(ScholarshipTypeModel model, object key)
        {
            return await this._integrationManager.Put<ScholarshipTypeModel, ScholarshipTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"ScholarshipType", model, model.ScholarshipTypeCode);
        }

        /// <summary>
        /// Delete returns the server's bool in the wrapper; the key is passed through untouched as
        /// an object.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveScholarshipType(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"ScholarshipType", key);
        }
        #endregion




        #region GeneralRequestTypeCategory
        /// <summary>
        /// Follows the same list, by-key, add, edit and remove pattern as ScholarshipType, on the
        /// "GeneralRequestTypeCategory" route.
        /// </summary>
        public async Task<WebApiResponse<IList<GeneralRequestTypeCategoryModel>>> GetGeneralRequestTypeCategory()
        {
            return await this._integrationManager.Get<IList<GeneralRequestTypeCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"GeneralRequestTypeCategory");
        }
        public async Task<WebApiResponse<GeneralRequestTypeCategoryModel>> GetGeneralRequestTypeCategory(object key)
        {
            return await this._integrationManager.Get<GeneralRequestTypeCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"GeneralRequestTypeCategory", key);
        }
        public async Task<WebApiResponse<GeneralRequestTypeCategoryModel>> AddGeneralRequestTypeCategory(GeneralRequestTypeCategoryModel model)
        {
            return await this._integrationManager.Post<GeneralRequestTypeCategoryModel, GeneralRequestTypeCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"GeneralRequestTypeCategory", model);
        }

        /// <summary>
        /// The Put key comes from model.GeneralRequestTypeCategoryCode, so that code must be set on
        /// the model before editing.
        /// </summary>
        public async Task<WebApiResponse<GeneralRequestTypeCategoryModel>> EditGeneralRequestTypeCategory(GeneralRequestTypeCategoryModel model, object key)
        {
            return await this._integrationManager.Put<GeneralRequestTypeCategoryModel, GeneralRequestTypeCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"GeneralRequestTypeCategory", model, model.GeneralRequestTypeCategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveGeneralRequestTypeCategory(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"GeneralRequestTypeCategory", key);
        }
        #endregion


        #region TestType
        /// <summary>
        /// Returns every test type from the bare "TestType" route; GEtTestType below adds a key to
        /// the same route to fetch one.
        /// </summary>
        public async Task<WebApiResponse<IList<TestTypeModel>>> GetAllTestType()
        {
            return await this._integrationManager.Get<IList<TestTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"TestType");
        }

        public async Task<WebApiResponse<TestTypeModel>> GEtTestType(object key)
        {
            return await this._integrationManager.Get<TestTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"TestType", key);
        }

        public async Task<WebApiResponse<TestTypeModel>> AddTestType(TestTypeModel model)
        {
            return await this._integrationManager.Post<TestTypeModel, TestTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"TestType", model);
        }
        /// <summary>
        /// The Put key is model.TestTypeCode, so that field decides which test type the route
        /// addresses.
        /// </summary>
        public async Task<WebApiResponse<TestTypeModel>> EditTestType(TestTypeModel model, object key)
        {
            return await this._integrationManager.Put<TestTypeModel, TestTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"TestType", model, model.TestTypeCode);
        }
        public async Task<WebApiResponse<bool>> RemoveTestType(object key)
        {
            return await this._integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"TestType", key);
        }
        #endregion


        #region MedicalInsuranceRequest

        /// <summary>
        /// The search is a Post so the whole RequestSearch object can travel in the body. The reply
        /// is read as a PagingResult of grid rows instead of a plain list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<MedicalInsuranceRequestOutPutGridModel>>> GetSearchMedicalInsuranceRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<MedicalInsuranceRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest/SearchMedicalInsuranceRequest", searchModel);
        }
        /// <summary>
        /// Reads one request by key from the base route. GetMedicalInsuranceRequestDetails and
        /// GetMedicalInsuranceWithOutSigById below reach other sub-routes and return the same
        /// ApiMasterRequestsModel shape.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetMedicalInsuranceRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest", key);
        }
        /// <summary>
        /// Adding returns a MasterRequestPostResponseModel rather than the posted model, so callers
        /// read the outcome from that type.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddMedicalInsuranceRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest", model);
        }

        /// <summary>
        /// The Put key is model.MasterRequestCode, so the model must carry its master request code
        /// before editing.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditMedicalInsuranceRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<bool>> RemoveMedicalInsuranceRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest", key);
        }

        /// <summary>
        /// Unlike the object-key readers beside it, this takes a typed int id and sends it to the
        /// "GetDetails" sub-route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetMedicalInsuranceRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest/GetDetails", id);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetMedicalInsuranceWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest/GetWithOutSigById", key);
        }
        /// <summary>
        /// Takes no parameters and returns the full list of status models from its own sub-route.
        /// </summary>
        public async Task<WebApiResponse<IList<MedicalInsuranceRequestStatusModel>>> GetMedicalInsuranceRequestStatus()
        {
            return await _integrationManager.Get<IList<MedicalInsuranceRequestStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"MedicalInsuranceRequest/GetMedicalInsuranceRequestStatus");
        }

        #endregion


        #region BackToWorkRequest

        /// <summary>
        /// Mirrors the medical insurance search: the RequestSearch body is posted and a
        /// PagingResult of grid rows is read back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BackToWorkRequestGridModel>>> GetSearchBackToWorkRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<BackToWorkRequestGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest/SearchBackToWorkRequest", searchModel);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetBackToWorkRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest", key);
        }
        /// <summary>
        /// As with medical insurance, adding returns a MasterRequestPostResponseModel rather than
        /// the posted model.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddBackToWorkRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest", model);
        }

        /// <summary>
        /// The Put key is model.MasterRequestCode, so the model must carry its code before the edit
        /// is sent.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditBackToWorkRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<bool>> RemoveBackToWorkRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest", key);
        }

        /// <summary>
        /// Sends a typed int id to the "GetDetails" sub-route, matching the medical insurance
        /// details call.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetBackToWorkRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest/GetDetails", id);
        }

        /// <summary>
        /// Reads by key from the "GetWithOutSigById" sub-route and returns the same model type as
        /// GetBackToWorkRequest.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetBackToWorkWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"BackToWorkRequest/GetWithOutSigById", key);
        }
        #endregion BackToWorkRequest

        #region JobOffer
        /// <summary>
        /// Unlike the medical insurance and back-to-work searches, this posts a
        /// JobOfferRequestSearch and reads back a plain List with no paging wrapper.
        /// </summary>
        public async Task<WebApiResponse<List<JobOfferRequestOutPutGridModel>>> GetSearchJobOfferRequest(JobOfferRequestSearch searchModel)
        {
            return await _integrationManager.Post<JobOfferRequestSearch, List<JobOfferRequestOutPutGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/SearchJobOffer", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetJobOfferRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest", key);
        }
        public async Task<WebApiResponse<int>> GetJobOfferRequestId(int JobOfferCode)
        {
            // The key "JobOfferCode" starts with a capital letter, unlike "masterRequestCode"
            // elsewhere in this class; the name is passed exactly as written.
            var parameters = new Dictionary<string, object>()
                { 
                    {"JobOfferCode", JobOfferCode }
                };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/GetJobofferRequestId", parameters);
        }
        public async Task<WebApiResponse<int>> GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode(int recruitJobCode, int foreignerUserCode)
        {
            // Both values are sent by name, so the dictionary keys, not the method's argument
            // order, decide which value goes where.
            var parameters = new Dictionary<string, object>()
                { 
                    {"recruitJobCode", recruitJobCode },{"foreignerUserCode", foreignerUserCode }
                };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode", parameters);
        }
        /// <summary>
        /// Passes the master request code as a plain key to the "GetByMasterCode" sub-route instead
        /// of using a named-parameter dictionary.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetJobOfferRequestByMasterCode(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/GetByMasterCode", id);
        }
        /// <summary>
        /// Returns a JobOfferRequestModel rather than the ApiMasterRequestsModel returned by the
        /// other job offer readers.
        /// </summary>
        public async Task<WebApiResponse<JobOfferRequestModel>> GetRequestByJobOfferCode(int JobOfferCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"JobOfferCode", JobOfferCode }
                };
            return await _integrationManager.Get<JobOfferRequestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/GetRequestByJobOfferCode", parameters);
        }

        /// <summary>
        /// Unlike the medical insurance and back-to-work adds, this reads back an
        /// ApiMasterRequestsModel, the same type it sends.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> AddJobOfferRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest", model);
        }

        /// <summary>
        /// This Put passes no separate key argument, unlike the other Put calls in this class, so
        /// only the model body reaches the route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> EditJobOfferRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, ApiMasterRequestsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest", model);
        }

        /// <summary>
        /// Issued as a GET with JobOfferCode as a named parameter; the int in the wrapper is
        /// whatever the server returns.
        /// </summary>
        public async Task<WebApiResponse<int>> UpdateDepartmentApproval(int JobOfferCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"JobOfferCode", JobOfferCode }
                };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/UpdateDepartmentApproval", parameters);
        }

        /// <summary>
        /// The route is "CheckValidToCancel" although the method is named CheckAvailableToCancel,
        /// so search by the route string when tracing the remote action.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckAvailableToCancel(int JobOfferCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"JobOfferCode", JobOfferCode }
                };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/CheckValidToCancel", parameters);
        }

        /// <summary>
        /// Sends JobOfferCode as a named GET parameter and reads back a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckDepartmentApproval(int JobOfferCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"JobOfferCode", JobOfferCode }
                };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/CheckDepartmentApproval", parameters);
        }

        /// <summary>
        /// Sends three named GET parameters: sectionCode is a string while the other two are ints.
        /// For example, (10, 3, "A") sends masterRequestCode 10, trackCode 3 and sectionCode "A",
        /// and the server's int comes back in the wrapper.
        /// </summary>
        public async Task<WebApiResponse<int>> EditJobOfferRequestTrackAndSection(int masterRequestCode, int trackCode, string sectionCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"masterRequestCode", masterRequestCode },
                    {"trackCode", trackCode },
                    {"sectionCode", sectionCode }
                };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/EditJobOfferRequestTrackAndSection", parameters);
        }

        /// <summary>
        /// The arguments come in the reverse order of
        /// GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode. Because both are sent by name,
        /// a call with (5, 9) still sends foreignerUserCode 5 and recruitJobCode 9.
        /// </summary>
        public async Task<WebApiResponse<bool>> HasPendingJobOfferRequest(int foreignerUserCode, int recruitJobCode)
        {
            var parameters = new Dictionary<string, object>()
                { 
                    {"foreignerUserCode", foreignerUserCode },
                    {"recruitJobCode", recruitJobCode }
                };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPWeb), $"JobOfferRequest/HasPendingJobOfferRequest", parameters);
        }

        /// <summary>
        /// This is the only method here that resolves ClientApi.Recruitment instead of
        /// ClientApi.ERPWeb. It therefore posts to the base address configured for that key, on the
        /// "JobOffer/SaveJobOfferFromWF" route.
        /// </summary>
        public async Task<WebApiResponse<WFJobOfferModel>> SaveJobOfferFromWF(WFJobOfferModel model)
        {
            return await _integrationManager.Post<WFJobOfferModel, WFJobOfferModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOffer/SaveJobOfferFromWF", model);
        }

        #endregion JobOffer
    }
}
