/*
 * Forwards workflow requests for bonuses, financial payments, social care types and requests,
 * casual requests with their signatures, and air ticket searches to the human resources API
 * through the injected _integrationManager. Every method resolves the base address at call time
 * from the current user's client through GetApiByKey(ClientApi.Human_Resourses), so the target
 * follows whoever is signed in when the call runs. Each method picks a verb on the manager (Get,
 * Post, Put or Delete), a route string, and a key, search model, body or dictionary of named
 * values. It then returns the manager's WebApiResponse unchanged, without checking it. No state
 * besides the manager is held here, and no method depends on another having been called first.
 */
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System.Threading.Tasks;
using BonusTypeModel = Models.Base.BonusTypeModel;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region Bonus Request

        /// <summary>
        /// Posts the caller's RequestSearch as is to the bonus search route and returns one page of
        /// grid rows, so paging and filter values come only from searchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BonusRequestOutPutGridModel>>> GetSearchBonusRequest(
         RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<BonusRequestOutPutGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest/SearchBonusesRequest", searchModel);
        }

        /// <summary>
        /// Reads one bonus master request through the base "BonusRequest" route. The key is an
        /// untyped object handed to the manager unchanged, so any int, string or other value
        /// reaches the route in whatever form the manager gives it.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetBonusRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest", key);
        }

        /// <summary>
        /// Posts the whole master model to the base route. The result is a separate
        /// MasterRequestPostResponseModel built by the service, and the posted model is not updated
        /// from it here.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddBonusRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest", model);
        }

        /// <summary>
        /// The key sent with the body is read from model.MasterRequestCode, so that code must be
        /// set on the model before the call or the update targets whatever code the model holds.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditBonusRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest", model, model.MasterRequestCode);
        }
        /// <summary>
        /// Deletes through the base route by key. The bool inside the response carries the
        /// service's answer, and the caller must read it rather than rely on the call simply
        /// completing.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveBonusRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest", key);
        }

        /// <summary>
        /// Uses the GetDetails sub-route with an int id and returns the same ApiMasterRequestsModel
        /// shape as GetBonusRequest, but from a different route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetBonusRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest/GetDetails", id);
        }
        #endregion

        #region wfCommon


        /// <summary>
        /// Looks up one bonus type by its int code under the shared wfCommon routes, which are not
        /// tied to a single request kind.
        /// </summary>
        public async Task<WebApiResponse<BonusTypeModel>> GetBonusTypeByCode(int id)
        {
            return await _integrationManager.Get<BonusTypeModel>(
             CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "wfCommon/GetBonusTypeByCode", id);
        }

        /// <summary>
        /// Sends no key or filter, so the list is whatever the route returns for the current user's
        /// client.
        /// </summary>
        public async Task<WebApiResponse<System.Collections.Generic.List<BonusTypeModel>>> GetBonusTypes()
        {
            return await _integrationManager.Get<System.Collections.Generic.List<BonusTypeModel>>(
             CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "wfCommon/GetBonusTypes");
        }

        /// <summary>
        /// Returns a single int rather than a list of types. What that number means is set by the
        /// service.
        /// </summary>
        public async Task<WebApiResponse<int>> GetBonusTypesRelatedToAppraisal()
        {
            return await _integrationManager.Get<int>(
             CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "wfCommon/GetBonusTypesRelatedToAppraisal");
        }

        #endregion

        #region Bonus Signature 

        /// <summary>
        /// Passes both ids as named entries in a dictionary so that the route receives them as
        /// signId and requestId. Renaming a dictionary key changes what the service sees, even
        /// though the C# parameter names would still compile.
        /// </summary>
        public async Task<WebApiResponse<BonusRequestCustomDetailsSignModel>> GetBonusRequestDetailsForSign(int signId, int requestId)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                {"signId",signId },
                { "requestId",requestId }
            };
            return await _integrationManager.Get<BonusRequestCustomDetailsSignModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "BonusRequest/BonusRequestDetailsForSign", parameters);
        }

        #endregion

        #region FinancialPaymentHrRequest

        /// <summary>
        /// Mirrors the bonus search but posts to the FinancialPaymentHrRequest search route and
        /// returns FinancialPaymentHrRequestOutPutGridmodel rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<FinancialPaymentHrRequestOutPutGridmodel>>> GetSearchFinancialPaymentHRRequest(
       RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<FinancialPaymentHrRequestOutPutGridmodel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest/SearchFinancialPaymentHrRequest", searchModel);
        }

        /// <summary>
        /// Reads one financial payment master request by an untyped key through the base route. The
        /// result has the same ApiMasterRequestsModel shape the bonus and social care reads return.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentHRRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest", key);
        }

        /// <summary>
        /// Creation returns a MasterRequestPostResponseModel, like the other master-request kinds
        /// in this file.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddFinancialPaymentHRRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest", model);
        }

        /// <summary>
        /// As in the bonus edit, the key is read from model.MasterRequestCode, which must hold the
        /// code of the request being updated.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditFinancialPaymentHRRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<bool>> RemoveFinancialPaymentHRRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest", key);
        }

        /// <summary>
        /// Unlike the bonus and social care detail reads, this returns
        /// FinancialPaymentHRReqtCustomDetailsModel rather than ApiMasterRequestsModel, so callers
        /// cannot share handling with those two.
        /// </summary>
        public async Task<WebApiResponse<FinancialPaymentHRReqtCustomDetailsModel>> GetFinancialPaymentHRRequestDetails(int id)
        {
            return await _integrationManager.Get<FinancialPaymentHRReqtCustomDetailsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest/GetDetails", id);
        }

        /// <summary>
        /// Reads through the GetWithOutSigById sub-route but returns the same model type as
        /// GetFinancialPaymentHRRequest. Any difference in content is decided by the route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetFinancialPaymentHRRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Sends no arguments and returns the full list of payment types from the route under
        /// FinancialPaymentHrRequest.
        /// </summary>
        public async Task<WebApiResponse<System.Collections.Generic.List<FinancialPaymentTypeModel>>> GetFinancialPaymentType()
        {
            return await _integrationManager.Get<System.Collections.Generic.List<FinancialPaymentTypeModel>>(
             CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest/GetFinancialPaymentType");
        }

        /// <summary>
        /// Builds the same signId/requestId dictionary as the bonus sign lookup, but sends it to
        /// the financial payment route and returns FinancialPaymentReqtCustomDetailsSignModel.
        /// </summary>
        public async Task<WebApiResponse<FinancialPaymentReqtCustomDetailsSignModel>> GetFinancialPaymentHRRequestDetailsForSign(int signId, int requestId)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                {"signId",signId },
                { "requestId",requestId }
            };
            return await _integrationManager.Get<FinancialPaymentReqtCustomDetailsSignModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "FinancialPaymentHrRequest/FinancialPaymentHRRequestDetailsForSign", parameters);

        }


        #endregion

        #region SocialCareType

        /// <summary>
        /// Shares the "SocialCareType" route with the keyed overload below. Calling it with no
        /// argument returns every type as an IList, while passing a key selects the single-model
        /// overload.
        /// </summary>
        public async Task<WebApiResponse<System.Collections.Generic.IList<SocialCareTypeModel>>> GetSocialCareType()
        {
            return await _integrationManager.Get<System.Collections.Generic.IList<SocialCareTypeModel>>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareType");
        }

        /// <summary>
        /// Calling it with a key returns one SocialCareTypeModel from the same route the
        /// parameterless overload uses for the list.
        /// </summary>
        public async Task<WebApiResponse<SocialCareTypeModel>> GetSocialCareType(object key)
        {
            return await _integrationManager.Get<SocialCareTypeModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareType", key);
        }

        /// <summary>
        /// This paged search posts a QuickSearchModel, whereas the request searches in this file
        /// post RequestSearch. Callers must build the matching search type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SocialCareTypeModel>>> GetSocialCareType_Read(global::Models.Base.QuickSearchModel search)
        {
            return await _integrationManager.Post<global::Models.Base.QuickSearchModel, PagingResult<SocialCareTypeModel>>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareType/GetSocialCareTypeSearch", search);
        }

        /// <summary>
        /// Posts and returns SocialCareTypeModel itself, not a MasterRequestPostResponseModel.
        /// Callers get back the model shape the service sends.
        /// </summary>
        public async Task<WebApiResponse<SocialCareTypeModel>> AddSocialCareType(SocialCareTypeModel model)
        {
            return await _integrationManager.Post<SocialCareTypeModel, SocialCareTypeModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareType", model);
        }

        /// <summary>
        /// The key sent with the body comes from model.SocialCareTypeCode, so that code must
        /// identify the type being changed.
        /// </summary>
        public async Task<WebApiResponse<SocialCareTypeModel>> EditSocialCareType(SocialCareTypeModel model, object key)
        {
            return await _integrationManager.Put<SocialCareTypeModel, SocialCareTypeModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareType", model, model.SocialCareTypeCode);
        }

        /// <summary>
        /// Deletes a social care type by key through the base route. Success is reported in the
        /// bool payload.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSocialCareType(object key)
        {
            return await _integrationManager.Delete<bool>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareType", key);
        }

        /// <summary>
        /// Returns all levels from the WfCommon routes with no arguments. Every call fetches the
        /// list again from the service, since nothing is cached here.
        /// </summary>
        public async Task<WebApiResponse<System.Collections.Generic.List<global::Models.WorkFlow.LevelModel>>> GetLeveles()
        {
            return await _integrationManager.Get<System.Collections.Generic.List<LevelModel>>(
             CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "WfCommon/GetLeveles");
        }

        /// <summary>
        /// Passes the position code string as the key argument, so one LevelModel comes back for
        /// that position.
        /// </summary>
        public async Task<WebApiResponse<global::Models.WorkFlow.LevelModel>> GetCurrentLevelForPosition(string positionCode)
        {
            return await _integrationManager.Get<LevelModel>(
             CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "WfCommon/GetCurrentLevelForPosition", positionCode );
        }

        #endregion

        #region SocialCareRequest

        /// <summary>
        /// Posts the RequestSearch to the social care search route and returns a page of
        /// SocialCareRequestOutPutGridModel rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SocialCareRequestOutPutGridModel>>> GetSearchSocialCareRequest(
RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<SocialCareRequestOutPutGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest/SearchSocialCareRequest", searchModel);
        }

        /// <summary>
        /// Reads one social care master request by untyped key through the base "SocialCareRequest"
        /// route.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetSocialCareRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest", key);
        }

        /// <summary>
        /// Creates a social care request from the full master model. The service's post response
        /// comes back in MasterRequestPostResponseModel.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddSocialCareRequest(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest", model);
        }

        /// <summary>
        /// The update key is model.MasterRequestCode, the same rule as the bonus and financial
        /// payment edits.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditSocialCareRequest(ApiMasterRequestsModel model, object ke)
        {
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<bool>> RemoveSocialCareRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest", key);
        }

        /// <summary>
        /// Reads details by int id through the GetDetails sub-route and returns
        /// ApiMasterRequestsModel, as the bonus details read does.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetSocialCareRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest/GetDetails", id);
        }

        /// <summary>
        /// Sends four named values in one dictionary. masterRequestCode is nullable and is added
        /// even when null, so for a new request the call (15, 3, null, year) still sends a
        /// masterRequestCode entry with a null value. The four keys must stay distinct, because a
        /// repeated key in a collection initializer makes Dictionary.Add throw when the dictionary
        /// is built.
        /// </summary>
        public async Task<WebApiResponse<SocialCareEmpCheckDataModel>> GetEmpDataBySocialCareTypeCode(
          int employeeCode, int socialCareTypeCode, int? masterRequestCode, int year)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
                { "socialCareTypeCode", socialCareTypeCode },
                { "masterRequestCode", masterRequestCode },
                { "year", year }
            };

            return await _integrationManager.Get<SocialCareEmpCheckDataModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses),
                "SocialCareRequest/GetEmpDataBySocialCareTypeCode",
                parameters);
        }


        /// <summary>
        /// Reads the social care request without signatures through GetWithOutSigById and returns
        /// the same ApiMasterRequestsModel shape as the keyed read.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetSocialCareWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "SocialCareRequest/GetWithOutSigById", key);
        }



        #endregion

        #region  Casual Request
        /// <summary>
        /// Posts the RequestSearch to the casual search route. The rows come back as
        /// CasualRequestGridDto, not a GridModel type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CasualRequestGridDto>>> GetSearchCasualRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<CasualRequestGridDto>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest/SearchCasualRequest", searchModel);
        }

        /// <summary>
        /// Takes a long id, while GetCasualRequest takes an int. Both return ApiCasualRequestModel,
        /// but from the GetDetails sub-route and the base route respectively.
        /// </summary>
        public async Task<WebApiResponse<ApiCasualRequestModel>> CasualRequestGetDetails(long id)
        {
            return await _integrationManager.Get<ApiCasualRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest/GetDetails", id);
        }



        /// <summary>
        /// Reads one casual request by int id through the base "CasualRequest" route.
        /// </summary>
        public async Task<WebApiResponse<ApiCasualRequestModel>> GetCasualRequest(int  id)
        {
            return await _integrationManager.Get<ApiCasualRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest", id);
        }

        /// <summary>
        /// Loads section, positions and budget together for a key in one call and returns them in
        /// one SectionPositionAndBudgetCustom result.
        /// </summary>
        public async Task<WebApiResponse<SectionPositionAndBudgetCustom>> GetSectionPostionAndBudget(object key)
        {
            return await _integrationManager.Get<SectionPositionAndBudgetCustom>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest/GetSectionandPositionsAndBudget", key);
        }

        /// <summary>
        /// Posts and returns ApiCasualRequestModel rather than a MasterRequestPostResponseModel, so
        /// the caller gets back the request shape the service sends.
        /// </summary>
        public async Task<WebApiResponse<ApiCasualRequestModel>> AddCasualRequest(ApiCasualRequestModel model)
        {
            return await _integrationManager.Post<ApiCasualRequestModel, ApiCasualRequestModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest", model);
        }

        /// <summary>
        /// The key sent with the body is model.CasualRequestCode, which must be set to the request
        /// being updated.
        /// </summary>
        public async Task<WebApiResponse<ApiCasualRequestModel>> EditCasualRequest(ApiCasualRequestModel model, object key)
        {
            return await _integrationManager.Put<ApiCasualRequestModel, ApiCasualRequestModel>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest", model, model.CasualRequestCode);
        }
        /// <summary>
        /// Deletes a casual request by key. The outcome is the bool payload of the response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCasualRequest(object key)
        {
            return await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest", key);
        }

        /// <summary>
        /// This reads from the "CasualRequest/GetWithOutSigById" route and returns
        /// CasualRequestModel rather than ApiCasualRequestModel.
        /// </summary>
        public async Task<WebApiResponse<CasualRequestModel>> GetCasualRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<CasualRequestModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Cancels by posting the whole request model to its own CancelRequest route instead of
        /// using RemoveCasualRequest. The result is a list of EmployeeModel rather than a bool.
        /// </summary>
        public async Task<WebApiResponse<System.Collections.Generic.List<global::Models.Personal.EmployeeModel>>> CancelCasualRequest(ApiCasualRequestModel model)
        {
            return await _integrationManager.Post<ApiCasualRequestModel, System.Collections.Generic.List<global::Models.Personal.EmployeeModel>>(
              CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequest/CancelRequest", model);
        }
        #endregion

        #region  Casual Request Signatures


        /// <summary>
        /// Sends SecurityUser under that exact capitalised key, along with locationCode and
        /// requestCode. locationCode is a nullable byte and stays in the dictionary as a null entry
        /// when absent.
        /// </summary>
        public async Task<WebApiResponse<CasualRequestAndSectionPositionSecurityUsersCustomModel>> GetCasualRequestAndSectionPositionSecurityUsers(
           int SecurityUser, byte? locationCode, int requestCode)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                { "SecurityUser", SecurityUser },
                { "locationCode", locationCode },
                { "requestCode", requestCode }
            };

            return await _integrationManager.Get<CasualRequestAndSectionPositionSecurityUsersCustomModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses),
                "CasualRequest/GetCasualRequestAndSectionPositionSecurityUsers",
                parameters);
        }
        /// <summary>
        /// Posts the RequestSearch to the signature route and returns a page of signature rows.
        /// Which rows belong to the user is decided by that route from the search model.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CasualRequestSignatureGridModel>>> GetCasualRequestSignaturesByUser(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<CasualRequestSignatureGridModel>>(
                 CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequestSignature/GetRequestSignaturesByUser", searchModel);
        }

        /// <summary>
        /// Posts the signature model and returns a single int from the service in place of a model.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveCasualRequestSignature(ApiCasualRequestSignatureModel Model)
        {
            return await _integrationManager.Post<ApiCasualRequestSignatureModel, int>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequestSignature/SaveSignature", Model);
        }
        /// <summary>
        /// Reads one signature by int id through GetSignatureById.
        /// </summary>
        public async Task<WebApiResponse<ApiCasualRequestSignatureModel>> GetCasualRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<ApiCasualRequestSignatureModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequestSignature/GetSignatureById", id);
        }
        /// <summary>
        /// Takes a long id and returns a list of signature models from GetCasualRequestSignatures,
        /// unlike the single-signature read above, which takes an int.
        /// </summary>
        public async Task<WebApiResponse<System.Collections.Generic.List<ApiCasualRequestSignatureModel>>> GetCasualRequestsSignatures(long id)
        {
            return await _integrationManager.Get<System.Collections.Generic.List<ApiCasualRequestSignatureModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "CasualRequestSignature/GetCasualRequestSignatures", id);
        }
        #endregion

        #region AirTicketRequest
        /// <summary>
        /// Posts the RequestSearch to the air ticket search route and returns a page of
        /// AirTicketRequestGridModel rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AirTicketRequestGridModel>>>
            GetSearchAirTicketRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<AirTicketRequestGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Human_Resourses), "AirTicketRequest/SearchAirTicketRequest", searchModel);
        }
        #endregion
    }
}
