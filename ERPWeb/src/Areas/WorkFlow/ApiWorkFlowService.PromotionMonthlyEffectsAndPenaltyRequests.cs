/*
 * Relays workflow calls to the ERP web API through _integrationManager: hire-candidate, promotion,
 * monthly-effects and penalty requests, plus promotion signatures and history. Every method
 * resolves the ERP base address from the current user's client with GetApiByKey(ClientApi.ERPApi)
 * at call time. It then issues one Get, Post, Put or Delete on a fixed route and returns the
 * awaited WebApiResponse without inspecting or changing it. Lookups pass either a single key or a
 * dictionary of named URL values, searches and saves post a model body, and edits put the model
 * along with an id read from the model itself. Nothing is stored between calls, so the methods
 * have no required call order here.
 */
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region HireCandidateRequest

        /// <summary>
        /// Fetches a hire-candidate request by its integer id from the GetDetails route, passing
        /// the id as the single key argument; the result uses the same master-request model that
        /// the monthly-effects lookups return.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetHireCandidateRequestDetails(int id)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HireCandidateRequest/GetDetails", id);
        }

        /// <summary>
        /// Returns the same master-request shape as the details lookup, but calls GetWithOutSigById
        /// and takes an object key, so the caller decides the key's runtime type.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetHireCandidateRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HireCandidateRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Asks the API for integer user codes tied to approval requests for any of the given
        /// recruit job position codes.
        /// </summary>
        public async Task<WebApiResponse<List<int>>> GetForeignerUsersCodeHaveApprovalReq(List<string> recruitJobPositionCodeList)
        {
            // The list is flattened into one comma-separated value, so ["J10","J20"] becomes
            // "J10,J20". An empty list gives an empty string, and a null list makes String.Join
            // throw ArgumentNullException before any request is sent.
            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { "recruitJobPositionCodeList", String.Join(",", recruitJobPositionCodeList) }
            };

            // The dictionary is handed to Get as named URL values instead of a body, so this stays
            // a GET call.
            return await _integrationManager.Get<List<int>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HireCandidateRequest/GetForeignerUsersCodeHaveApprovalReq", urlParams);
        }

        #endregion HireCandidateRequest

        #region PromotionRequest

        /// <summary>
        /// Posts the search criteria as the request body rather than as URL values, and receives a
        /// paged result of grid rows for the promotion request list.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PromotionRequestGridModel>>> GetSearchPromotionRequest(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PromotionRequestGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/SearchPromotionRequest", searchModel);
        }

        /// <summary>
        /// Loads one promotion request by key from the PromotionRequest root route, which add, edit
        /// and remove below also use.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> GetPromotionRequest(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPromotionRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest", key);
        }

        /// <summary>
        /// Gets the new amount total for a single promotion request; the code is sent as a named
        /// URL value rather than as a key.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.GetNewAmountTotal>> GetNewAmountTotalFunc(int promotionRequestCode)
        {
            Dictionary<string, object> urlParams = new Dictionary<string, object>() { { "promotionRequestCode", promotionRequestCode } };

            return await _integrationManager.Get<Models.WorkFlow.GetNewAmountTotal>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetNewAmountTotal", urlParams);
        }

        /// <summary>
        /// Creates a promotion request by posting the model to the root route; the response carries
        /// the same model type back to the caller.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> AddPromotionRequest(Models.WorkFlow.ApiPromotionRequestModel model)
        {
            return await _integrationManager.Post<Models.WorkFlow.ApiPromotionRequestModel, Models.WorkFlow.ApiPromotionRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest", model);
        }

        /// <summary>
        /// Posts the full promotion model to the ConfirmApproval sub-route, so one model shape
        /// serves both creation and approval confirmation.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> ConfirmPromotionApproval(Models.WorkFlow.ApiPromotionRequestModel model)
        {
            return await _integrationManager.Post<Models.WorkFlow.ApiPromotionRequestModel, Models.WorkFlow.ApiPromotionRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/ConfirmApproval", model);
        }

        /// <summary>
        /// Updates a promotion request with a PUT to the root route, sending the model as the body.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> EditPromotionRequest(Models.WorkFlow.ApiPromotionRequestModel model, object key)
        {
            // The id placed on the PUT is read from model.PromotionRequestCode, so the model must
            // already carry the code of the request being edited.
            return await _integrationManager.Put<Models.WorkFlow.ApiPromotionRequestModel, Models.WorkFlow.ApiPromotionRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest", model, model.PromotionRequestCode);
        }

        /// <summary>
        /// Variant of GetPromotionRequest that calls GetWithOutSigById with the same key and model
        /// types.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestModel>> GetPromotionRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPromotionRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Deletes by key on the root route and returns the API's boolean outcome wrapped in the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePromotionRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest", key);
        }

        /// <summary>
        /// Returns the custom details model for a promotion request by integer id;
        /// PrepareClientPromotionRequestSignature returns the same type from a route that also
        /// takes a branch.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.PromotionRequestCustomDetailsModel>> GetPromotionRequestDetails(int id)
        {
            return await _integrationManager.Get<Models.WorkFlow.PromotionRequestCustomDetailsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetDetails", id);
        }

        /// <summary>
        /// Sends the promotion request code as the single key to GetPromotionEmpSalaryDetailss and
        /// receives one detail model. GetPromotionEmpSalaryDetails further down is a separate call:
        /// it takes an employee code as well and returns a list of salary items.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestDetailModel>> GetPromotionEmpSalaryDetailss(int promotionRequestCode)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPromotionRequestDetailModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetPromotionEmpSalaryDetailss", promotionRequestCode);
        }

        /// <summary>
        /// Cancels a promotion request by posting to CancelRequest; the id travels only as a URL
        /// value.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelPromotionRequest(int id)
        {
            Dictionary<string, object> urlParams = new Dictionary<string, object>() { { "id", id } };

            // The object type argument lets null be passed as the body while the response is still
            // read as bool.
            return await _integrationManager.Post<object, bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/CancelRequest", null, urlParams);
        }

        /// <summary>
        /// Retrieves the conditions attached to a position for a promotion, optionally in the
        /// context of an existing promotion request.
        /// </summary>
        public async Task<WebApiResponse<List<Models.WorkFlow.PromotionRequestConditionModel>>> GetPositionCondition(string positionCode, int? promotionRequestCode)
        {
            // A missing request code is replaced by 0. A new request with promotionRequestCode
            // null therefore sends the position code plus promotionRequestCode=0, while an edited
            // request with code 57 sends 57.
            Dictionary<string, object> urlParams = new Dictionary<string, object>() {
                { "positionCode", positionCode },
                { "promotionRequestCode", promotionRequestCode ?? 0 },
            };

            return await _integrationManager.Get<List<Models.WorkFlow.PromotionRequestConditionModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetPromotionPositionConditionRead", urlParams);
        }

        /// <summary>
        /// Loads common promotion data for one employee, with the employee code as the only named
        /// URL value.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.PromotionRequestCommonDataModel>> GetCommonDataPromotion(int employeeCode)
        {
            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { 
                    "employeeCode", employeeCode 
                } 
            };

            return await _integrationManager.Get<Models.WorkFlow.PromotionRequestCommonDataModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetCommonDataPromotion", urlParams);
        }

        /// <summary>
        /// Returns the salary items of an employee for a promotion as a list.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Personal.SalaryItemModel>>> GetPromotionEmpSalaryDetails(int employeeCode, int? promotionRequestCode)
        {
            // Unlike GetPositionCondition, the nullable promotionRequestCode goes into the
            // dictionary unchanged, so a null value reaches the integration manager as null.
            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { "employeeCode", employeeCode}, 
                { "promotionRequestCode", promotionRequestCode}
            };

            // This route is under the WfCommon controller, not PromotionRequest, even though the
            // method sits with the promotion calls.
            return await _integrationManager.Get<List<Models.Personal.SalaryItemModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "WfCommon/GetPromotionEmpSalaryDetails", urlParams);
        }

        #endregion PromotionRequest

        #region WfCommon

        /// <summary>
        /// Lists promotion reasons using the overload that takes only the base address and route.
        /// The route is under PromotionRequest, although the method sits in the WfCommon region.
        /// </summary>
        public async Task<WebApiResponse<List<Models.Common.PromotionReasonModel>>> GetPromotionReasons()
        {
            return await _integrationManager.Get<List<Models.Common.PromotionReasonModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequest/GetPromotionReasons");
        }

        #endregion WfCommon

        #region ClientPromotionRequestSignature    

        /// <summary>
        /// Posts the search model to get the promotion signature rows for a client user. The result
        /// is a plain list, not a paged result like GetPromotionRequestSignaturesByUser.
        /// </summary>
        public async Task<WebApiResponse<List<Models.WorkFlow.PromotionRequestSignatureGridModel>>> GetPromotionRequestSignatureByClientUser(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, List<Models.WorkFlow.PromotionRequestSignatureGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "ClientPromotionsRequestSignature/GetRequestSignatureByClientUser", searchModel);
        }

        /// <summary>
        /// Reads the signatures of one request for one branch; both ids are sent as named URL
        /// values.
        /// </summary>
        public async Task<WebApiResponse<List<Models.WorkFlow.ApiPromotionRequestSignatureModel>>> GetPromotionRequestSignaturesByBranch(int requestId, int branchId)
        {
            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { "requestId", requestId }, 
                { "branchId", branchId } 
            };

            // The route is on the ClientPromotionsRequestSignature controller, which is separate
            // from the PromotionRequestSignature controller used further down.
            return await _integrationManager.Get<List<Models.WorkFlow.ApiPromotionRequestSignatureModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "ClientPromotionsRequestSignature/GetPromotionsRequestSignature", urlParams);
        }

        /// <summary>
        /// Posts the search model to the client signature controller's GetRequestHistory and
        /// receives promotion request models. GetPromotionRequestHistory posts to the other
        /// signature controller and receives history rows instead.
        /// </summary>
        public async Task<WebApiResponse<List<Models.WorkFlow.ApiPromotionRequestModel>>> GetClientPromotionSearchHistoryRequest(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, List<Models.WorkFlow.ApiPromotionRequestModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "ClientPromotionsRequestSignature/GetRequestHistory", searchModel);
        }

        /// <summary>
        /// Gathers the data shown before a client user signs. It takes the same requestId and
        /// branchId values as GetPromotionRequestSignaturesByBranch, but returns the promotion
        /// details model.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.PromotionRequestCustomDetailsModel>> PrepareClientPromotionRequestSignature(int requestId, int branchId)
        {
            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { "requestId", requestId }, 
                { "branchId", branchId } 
            };

            return await _integrationManager.Get<Models.WorkFlow.PromotionRequestCustomDetailsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "ClientPromotionsRequestSignature/PreparePromotionRequestSignature", urlParams);
        }

        /// <summary>
        /// Saves a client user's signature and returns the integer the API sends back.
        /// SavePromotionRequestSignature posts the same model type to the PromotionRequestSignature
        /// controller instead.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveClientPromotionRequestSignature(Models.WorkFlow.ApiPromotionRequestSignatureModel Model)
        {
            return await _integrationManager.Post<Models.WorkFlow.ApiPromotionRequestSignatureModel, int>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "ClientPromotionsRequestSignature/SaveSignature", Model);
        }
        #endregion

        #region PromotionRequestSignature    

        /// <summary>
        /// Returns a paged list of promotion signatures for the user, obtained by posting the
        /// search model.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PromotionRequestSignatureGridModel>>> GetPromotionRequestSignaturesByUser(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PromotionRequestSignatureGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequestSignature/GetRequestSignaturesByUser", searchModel);
        }

        /// <summary>
        /// Posts a signature model to PromotionRequestSignature/SaveSignature and returns the
        /// integer result.
        /// </summary>
        public async Task<WebApiResponse<int>> SavePromotionRequestSignature(Models.WorkFlow.ApiPromotionRequestSignatureModel Model)
        {
            return await _integrationManager.Post<Models.WorkFlow.ApiPromotionRequestSignatureModel, int>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequestSignature/SaveSignature", Model);
        }

        /// <summary>
        /// Fetches a single signature model using the integer id as the key.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPromotionRequestSignatureModel>> GetPromotionRequestSignaturesById(int id)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPromotionRequestSignatureModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequestSignature/GetSignatureById", id);
        }
        /// <summary>
        /// Takes the same int id argument as GetPromotionRequestSignaturesById, but calls
        /// GetPromotionRequestSignatures and expects a list of signature models.
        /// </summary>
        public async Task<WebApiResponse<List<Models.WorkFlow.ApiPromotionRequestSignatureModel>>> GetPromotionRequestSignatures(int id)
        {
            return await _integrationManager.Get<List<Models.WorkFlow.ApiPromotionRequestSignatureModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequestSignature/GetPromotionRequestSignatures", id);
        }

        /// <summary>
        /// Posts the search model and receives history rows typed as IList rather than List.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.WorkFlow.EmployeeRequestHistoryModel>>> GetPromotionRequestHistory(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, IList<Models.WorkFlow.EmployeeRequestHistoryModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PromotionRequestSignature/GetRequestHistory", searchModel);
        }

        #endregion PromotionRequestSignature

        #region MonthlyEffectsRequest
        /// <summary>
        /// Searches monthly effects requests by posting the criteria and receiving a paged grid of
        /// output models.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.WfMonthlyEffectsRequestOutPutGridModel>>> GetSearchMonthlyEffectsRequest(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.WfMonthlyEffectsRequestOutPutGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest/SearchMonthlyEffectsRequest", searchModel);
        }

        /// <summary>
        /// Loads a monthly effects request by key into the generic master-request model that
        /// hire-candidate requests also use.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetMonthlyEffectsRequest(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest", key);
        }

        /// <summary>
        /// Creates a monthly effects request. Unlike the promotion and penalty adds, the response
        /// is a MasterRequestPostResponseModel rather than the posted model.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> AddMonthlyEffectsRequest(Models.WorkFlow.ApiDto.ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<Models.WorkFlow.ApiDto.ApiMasterRequestsModel, Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest", model);
        }

        /// <summary>
        /// Updates with a PUT on the root route and returns the same post-response model as the
        /// add.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>> EditMonthlyEffectsRequest(Models.WorkFlow.ApiDto.ApiMasterRequestsModel model, object ke)
        {
            // The resource id comes from model.MasterRequestCode, so the model must carry the code
            // of the request being edited.
            return await _integrationManager.Put<Models.WorkFlow.ApiDto.ApiMasterRequestsModel, Models.WorkFlow.ApiDto.MasterRequestPostResponseModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest", model, model.MasterRequestCode);
        }

        /// <summary>
        /// Deletes a monthly effects request by key and returns the API's boolean result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMonthlyEffectsRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest", key);
        }

        /// <summary>
        /// Gets details by integer id from GetDetails, again in the master-request model.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetMonthlyEffectsRequestDetails(int id)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest/GetDetails", id);
        }

        /// <summary>
        /// GetWithOutSigById variant for monthly effects, keyed by object.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>> GetMonthlyEffectsWithOutSigById(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiDto.ApiMasterRequestsModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Fetches monthly effect data for several employees in one call.
        /// </summary>
        public async Task<WebApiResponse<List<Models.WorkFlow.MonthlyEffectEmployeesModel>>> GetEmployeesMonthlyEffects(List<int> employeeCodes)
        {
            // Codes are joined into one comma-separated string, so [3, 41, 7] becomes "3,41,7". An
            // empty list gives an empty string, and a null list throws ArgumentNullException from
            // string.Join before the request is built.
            var employeesCodes = string.Join(",", employeeCodes);

            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { "employeeCodes", employeesCodes } 
            };

            return await _integrationManager.Get<List<Models.WorkFlow.MonthlyEffectEmployeesModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest/GetMonthlyEffectEmployees", urlParams);
        }

        /// <summary>
        /// Looks up the currency model for a monthly effect type.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiDto.ApiCurrencyModel>> GetMonthlyEffectsRequestCurrency(int? monthlyEffectTypeCode)
        {
            // The nullable type code goes into the dictionary as it is, with no default
            // substituted.
            Dictionary<string, object> urlParams = new Dictionary<string, object>() 
            { 
                { "monthlyEffectTypeCode", monthlyEffectTypeCode } 
            };

            return await _integrationManager.Get<Models.WorkFlow.ApiDto.ApiCurrencyModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MonthlyEffectsRequest/GetMonthlyEffectsRequestCurrency", urlParams);
        }

        #endregion MonthlyEffectsRequest

        #region PenaltyRequest

        /// <summary>
        /// Posts the search model and receives a paged grid of penalty requests.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PenaltyRequestGridModel>>> GetSearchPenaltyRequest(Models.WorkFlow.RequestSearch searchModel)
        {
            return await _integrationManager.Post<Models.WorkFlow.RequestSearch, DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.PenaltyRequestGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest/SearchPenaltyRequest", searchModel);
        }

        /// <summary>
        /// Loads one penalty request by key from the root route that add, edit and remove also use.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> GetPenaltyRequest(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPenaltyRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest", key);
        }

        /// <summary>
        /// Creates a penalty request and gets the posted model type back.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> AddPenaltyRequest(Models.WorkFlow.ApiPenaltyRequestModel model)
        {
            return await _integrationManager.Post<Models.WorkFlow.ApiPenaltyRequestModel, Models.WorkFlow.ApiPenaltyRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest", model);
        }

        /// <summary>
        /// Updates a penalty request with a PUT to the root route, returning the penalty model.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> EditPenaltyRequest(Models.WorkFlow.ApiPenaltyRequestModel model, object key)
        {
            // The PUT id is taken from model.PenaltyRequestCode, so that code must be set on the
            // model.
            return await _integrationManager.Put<Models.WorkFlow.ApiPenaltyRequestModel, Models.WorkFlow.ApiPenaltyRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest", model, model.PenaltyRequestCode);
        }

        /// <summary>
        /// GetWithOutSigById variant for penalties, with the same key and model types as
        /// GetPenaltyRequest.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> GetPenaltyRequestWithOutSigById(object key)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPenaltyRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest/GetWithOutSigById", key);
        }

        /// <summary>
        /// Deletes a penalty request by key and returns the API's boolean result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePenaltyRequest(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest", key);
        }

        /// <summary>
        /// Gets details by integer id in the same penalty model that GetPenaltyRequest returns.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.ApiPenaltyRequestModel>> GetPenaltyRequestDetails(int id)
        {
            return await _integrationManager.Get<Models.WorkFlow.ApiPenaltyRequestModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest/GetDetails", id);
        }

        /// <summary>
        /// Uses the same integer id as GetPenaltyRequestDetails, but calls
        /// GetDetailsWithDiscountNav and returns a PenaltyRequestWithDiscountCust.
        /// </summary>
        public async Task<WebApiResponse<Models.WorkFlow.PenaltyRequestWithDiscountCust>> GetPenaltyRequestDetailsWithDiscountNav(int id)
        {
            return await _integrationManager.Get<Models.WorkFlow.PenaltyRequestWithDiscountCust>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest/GetDetailsWithDiscountNav", id);
        }

        /// <summary>
        /// Cancels a penalty request the same way CancelPromotionRequest does: a null body, the id
        /// as a URL value, and a boolean result.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelPenaltyRequest(int id)
        {
            Dictionary<string, object> urlParams = new Dictionary<string, object>() { { "id", id } };

            return await _integrationManager.Post<object, bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest/CancelRequest", null, urlParams);
        }

        /// <summary>
        /// Returns the penalty day count per month for one employee as a decimal, so values that
        /// are not whole numbers can come back.
        /// </summary>
        public async Task<WebApiResponse<decimal>> GetPenalitesDaysCountPerMonth(int employeeCode, int penaltyRequestCode)
        {
            // Both codes are non-nullable ints, so the dictionary always holds both entries with
            // real values.
            Dictionary<string, object> urlParams = new Dictionary<string, object>() { { "employeeCode", employeeCode }, { "penaltyRequestCode", penaltyRequestCode } };

            return await _integrationManager.Get<decimal>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PenaltyRequest/GetPenalitesDaysCountPerMonth", urlParams);
        }
        #endregion PenaltyRequest
    }
}
