/*
 * Forwards workflow request operations for job offers, introduction letters, scholarships,
 * targets, business card printing, medical inquiries and reimbursements to remote web APIs through
 * the shared _integrationManager. Every method looks up its base address from the current user's
 * client with GetApiByKey at the moment it is called. Nearly all use the PersonalHubApi entry; one
 * uses the JobOffer entry. Each then issues a single Get, Post, Put or Delete against a fixed
 * relative route and returns the WebApiResponse unchanged. Most request kinds share one set of
 * calls: a paged search that posts a RequestSearch body, a get by key, an add by POST, an edit by
 * PUT keyed on the model's MasterRequestCode, a delete by key, a GetDetails read by integer id and
 * a GetWithOutSigById read. None of these methods depends on another having been called first.
 */
using Models.Common;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Configuration;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region JobOffer Request

        /// <summary>
        /// Reads a WFJobOfferModel for jobOfferCode. This is the one method here that resolves
        /// ClientApi.JobOffer instead of PersonalHubApi, so its route is relative to a different
        /// base address from every other call in this file.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<WFJobOfferModel>> GetJobOfferCustomForWFRequest(int jobOfferCode)
        {
            // The code travels under the name jobOfferCode in pathParams rather than as a
            // positional key, so jobOfferCode 42 gives the integration manager one entry,
            // jobOfferCode → 42. Renaming the dictionary key changes what is sent.
            var pathParams = new Dictionary<string, object>
            {
                { "jobOfferCode", jobOfferCode }
            };
            // pathParams is passed by name because elsewhere the third positional argument of Get
            // is the request key; passed positionally, the dictionary would be sent as that key
            // instead.
            return await _integrationManager.Get<WFJobOfferModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.JobOffer), "JobOffer/GetJobOfferCustomForWFRequest", pathParams: pathParams);

        }
        /// <summary>
        /// Deletes a job offer request on PersonalHubApi, not on the JobOffer API used above. The
        /// key is handed through as object with no conversion or checks here.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveJobOfferRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "JobOfferRequest", key);
        }
        /// <summary>
        /// Reads a job offer request through the GetWithOutSigById route. The same route suffix
        /// appears under each request controller further down.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetJobOfferReqWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "JobOfferRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Refuses the master request masterRequestCode with a POST that carries no body;
        /// masterRequestCode 7 yields the single pathParams entry masterRequestCode → 7. The bool
        /// outcome comes back inside the WebApiResponse.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> JobOfferRequestRefuse(int masterRequestCode)
        {
            var pathParams = new Dictionary<string, object>
                {
                    { "masterRequestCode", masterRequestCode }
                };
            return await _integrationManager.Post<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "JobOfferRequest/RefuseRequest", pathParams: pathParams);
        }

        /// <summary>
        /// Takes no arguments, so the request sent is the same on every call apart from the base
        /// address resolved for the current user.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<ForeignerUserModel>>> GetForeignerUsersByApprovedJobOffers()
        {
            return await _integrationManager.Get<List<ForeignerUserModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "JobOfferRequest/GetForeignerUsersByApprovedJobOffers");
        }
       
        #endregion


        #region Introductionletter Request
        /// <summary>
        /// searchModel is sent whole as the POST body rather than as query values. The page comes
        /// back as a PagingResult of IntroductionletterRequestOutPutGridModel rows, not full
        /// ApiMasterRequestsModel objects.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<IntroductionletterRequestOutPutGridModel>>> GetSearchIntroductionLetterRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<IntroductionletterRequestOutPutGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/SearchIntroductionLetterRequest", searchModel);
        }

        /// <summary>
        /// Fetches one introduction letter request by key from the controller's root route, the
        /// same route that Add, Edit and Remove below reach with other verbs.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetIntroductionLetterRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest", key);
        }

        /// <summary>
        /// Creates an introduction letter request. The reply is read as
        /// MasterRequestPostResponseModel, a different type from the posted ApiMasterRequestsModel.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddIntroductionLetterRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest", model);
        }

        /// <summary>
        /// Updates by PUT to the root route, keyed on model.MasterRequestCode, so a model with
        /// MasterRequestCode 15 updates request 15. The code must be set on the model before this
        /// is called.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditIntroductionLetterRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest", model, model.MasterRequestCode);
        }
        /// <summary>
        /// Deletes by key on the same root route used for get, add and edit; only the HTTP verb
        /// differs.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveIntroductionLetterRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest", key);
        }
        /// <summary>
        /// Unlike the object-keyed getters, this takes an int id and reads the GetDetails route, so
        /// details are addressed by a numeric identifier.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetIntroductionLetterRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/GetDetails", id);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetIntroductionLetterWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/GetWithOutSigById", key);
        }
        /// <summary>
        /// The route uses GetletterTypes, with a lower-case l, unlike its neighbouring routes; the
        /// string is sent exactly as written.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<letterTypeModel>>> GetLetterTypes()
        {
            return await _integrationManager.Get<IList<letterTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/GetletterTypes");
        }
        /// <summary>
        /// Returns the letter authority lookup as an IList. Like the neighbouring letter lookups,
        /// it takes no arguments and always targets the same route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<LetterAuthorityModel>>> GetLetterAuthorities()
        {
            return await _integrationManager.Get<IList<LetterAuthorityModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/GetLetterAuthorities");
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<LetterAuthenticationModel>>> GetLetterAuthentications()
        {
            return await _integrationManager.Get<IList<LetterAuthenticationModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/GetLetterAuthentications");
        }
        /// <summary>
        /// Asks the server to send the post-approval email for request id. The call is issued as a
        /// GET with id in pathParams, so id 31 gives the single entry id → 31, and the bool result
        /// is returned without inspection.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> SendEmailAfterApprovingRequest(int id)
        {
            var pathParams = new Dictionary<string, object>
                {
                    { "id", id }
                };
            return await _integrationManager.Get<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "IntroductionLetterRequest/SendEmailAfterApprovingRequest", pathParams: pathParams);
        }

        #endregion


        #region scholarship Request
        /// <summary>
        /// Scholarship search differs from the other searches here: its PagingResult holds full
        /// ApiMasterRequestsModel items instead of a dedicated grid row type.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsModel>>> GetSearchScholarshipRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest/SearchScholarshipRequest", searchModel);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetScholarshipRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest", key);
        }

        /// <summary>
        /// Creates a scholarship request by POSTing the whole model to the controller's root route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddScholarshipRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest", model);
        }

        /// <summary>
        /// Same keying rule as the other edits: the PUT key comes from model.MasterRequestCode, not
        /// from a separate argument.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditScholarshipRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest", model, model.MasterRequestCode);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveScholarshipRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest", key);
        }
        /// <summary>
        /// GetDetails read addressed by an int id, in contrast to the object key used by
        /// GetScholarshipRequest.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetScholarshipRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest/GetDetails", id);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetScholarshipWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ScholarshipRequest/GetWithOutSigById", key);
        }
        #endregion


        #region Target Request
        /// <summary>
        /// Returns the target achievement status list; no arguments are sent.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<TargetAchievementStatusModel>>> GetAchievementStatus()
        {
            return await _integrationManager.Get<List<TargetAchievementStatusModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest/GetAchievementStatus");
        }
        /// <summary>
        /// Returns the measure category codes for employeeCode as plain integers. The code is sent
        /// as the pathParams entry employeeCode, so employeeCode 120 becomes employeeCode → 120.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<int>>> GetMeasureCategoryCodesByEmployee(int employeeCode)
        {
            var pathParams = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode }
            };
            return await _integrationManager.Get<List<int>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest/GetMeasureCategoryCodesByEmployee", pathParams: pathParams);
        }
        /// <summary>
        /// Target search returns TargetRequestOutPutGridModel rows inside a PagingResult, posting
        /// searchModel as the body.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<TargetRequestOutPutGridModel>>> GetSearchTargetRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<TargetRequestOutPutGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest/SearchTargetRequest", searchModel);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetTargetRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest", key);
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddTargetRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest", model);
        }

        /// <summary>
        /// Standard edit: a PUT to the root route keyed on model.MasterRequestCode.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditTargetRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// Separate from EditTargetRequest: this POSTs the model to the UpdateTargetRequest route
        /// instead of PUTting to the root route, and sends no separate key, so the request is
        /// identified only by what the model body carries.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> UpdateTargetRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest/UpdateTargetRequest", model);
        }

        /// <summary>
        /// Removes a target request by key through a DELETE on the root route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveTargetRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest", key);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetTargetRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest/GetDetails", id);
        }
        /// <summary>
        /// Target counterpart of the GetWithOutSigById reads used by the other request kinds.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetTargetWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "TargetRequest/GetWithOutSigById", key);
        }

        #endregion

        #region PrintBusinessCardRequest

        /// <summary>
        /// Business card search posts searchModel and reads
        /// WfPrintBusinessCardRequestOutPutGridModel rows in a PagingResult.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<WfPrintBusinessCardRequestOutPutGridModel>>> GetSearchPrintBusinessCardRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<WfPrintBusinessCardRequestOutPutGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest/SearchPrintBusinessCardRequest", searchModel);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetPrintBusinessCardRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest", key);
        }
        /// <summary>
        /// Adds a business card print request; the response type matches the other Add methods,
        /// MasterRequestPostResponseModel.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddPrintBusinessCardRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest", model);
        }
        /// <summary>
        /// The PUT key is model.MasterRequestCode, so the model must carry the code of the request
        /// being changed.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditPrintBusinessCardRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest", model, model.MasterRequestCode);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemovePrintBusinessCardRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest", key);
        }
        /// <summary>
        /// Numeric-id details read for business card requests through the GetDetails route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetPrintBusinessCardRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest/GetDetails", id);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetPrintBusinessCardWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Returns every card number as a List of Models.Base.LookupModel entries; no filter
        /// argument is sent.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<Models.Base.LookupModel>>> GetAllCardNo()
        {
            return await _integrationManager.Get<List<Models.Base.LookupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "PrintBusinessCardRequest/GetAllCardNo");
        }

        #endregion

        #region MedicalInquiryRequest

        /// <summary>
        /// Medical inquiry search posts searchModel and reads
        /// WfMedicalInquiryRequestOutPutGridModel rows in a PagingResult.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<WfMedicalInquiryRequestOutPutGridModel>>> GetSearchMedicalInquiryRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<WfMedicalInquiryRequestOutPutGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest/SearchMedicalInquiryRequest", searchModel);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMedicalInquiryRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest", key);
        }
        /// <summary>
        /// Adds a medical inquiry request by POSTing the model to the root route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> AddMedicalInquiryRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest", model);
        }
        /// <summary>
        /// Like the other edits, the PUT is keyed on model.MasterRequestCode.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel>> EditMedicalInquiryRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest", model, model.MasterRequestCode);
        }
        /// <summary>
        /// Deletes a medical inquiry request by key through the root route.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveMedicalInquiryRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest", key);
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMedicalInquiryRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest/GetDetails", id);
        }
        /// <summary>
        /// Reads a medical inquiry request through the GetWithOutSigById route, passing the object
        /// key through as given.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetMedicalInquiryWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "MedicalInquiryRequest/GetWithOutSigById", key);
        }
        #endregion

        #region Reimbursement Request
        /// <summary>
        /// Reimbursement search posts searchModel as the body and returns a page of
        /// ReimbursementRequestOutPutGridModel rows.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ReimbursementRequestOutPutGridModel>>> GetSearchReimbursementRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<ReimbursementRequestOutPutGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ReimbursementRequest/SearchReimbursementRequest", searchModel);
        }

        /// <summary>
        /// Gets one reimbursement request by key from the controller's root route, with the same
        /// object-key call as the other request kinds' plain getters.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel>> GetReimbursementRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.PersonalHubApi), "ReimbursementRequest", key);
        }
        
        #endregion
    }
}
