/*
 * Wraps the recruitment back-end web API as typed async methods. Each method makes one HTTP call
 * through the injected IIntegrationManager and returns its WebApiResponse unchanged, with no
 * retry, caching or error handling of its own. Every call reads its base address at call time from
 * CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment) and adds a controller route
 * such as "CompanySize" or "JobOffer/GetJobOffer". Most lookup entities share one shape: Add posts
 * a model, Edit puts it under a key, the bare route lists every row, a _Read route posts a search
 * model for one PagingResult page, and a key-taking Get or Delete addresses one row. Scalar inputs
 * are sent either as a single key object or as a dictionary of named parameters, and those names
 * must match what the API expects. The only instance state is the integration manager, so results
 * depend on whoever CommonHelper.CurrentUser is when each call runs.
 */
using ERPWeb.Helper;
using Models.Base;
using Models.Recruitment;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Areas.Recruitment.IServices;
using System.Collections;
using Models.DALTATOWebClients;
using Models.Common;
using Models.Personal;
using PositionModel = Models.Personal.PositionModel;

namespace ERPWeb.Areas.Recruitment.Services
{
    /// <summary>
    /// Stateless apart from the injected integration manager. A method's behaviour depends only on
    /// its arguments, the route string it passes, and the current user's client configuration at
    /// the moment it is awaited.
    /// </summary>
    public class ApiRecruitmentService : IApiRecruitmentService
    {
        /// <summary>
        /// Performs every request. Each method below delegates to its Get, Post, Put or Delete and
        /// awaits it, so any exception it throws reaches the caller through the returned task.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        /// <summary>
        /// A .NET custom format string: two-digit month first, then two-digit day, four-digit year,
        /// and a 24-hour clock with seconds.
        /// </summary>
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// The integration manager arrives by constructor injection and is not checked for null
        /// here. A null argument therefore only shows up on the first API call, as a
        /// NullReferenceException on the field.
        /// </summary>
        public ApiRecruitmentService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region CompanySize
        /// <summary>
        /// Creates a company size by POSTing the model to the CompanySize route. It returns
        /// whatever CompanySizeModel the API sends back, wrapped in WebApiResponse.
        /// </summary>
        public async Task<WebApiResponse<CompanySizeModel>> AddCompanySize(CompanySizeModel model)
        {
            // GetApiByKey(ClientApi.Recruitment) picks the recruitment API base address from the
            // current user's client. The route string is then added to it. The option set used
            // here (company query string and JWT both true, timeoutInMinute null, isFixJsonObject
            // false) is repeated in every call in this class.
            return await _integrationManager.Post<CompanySizeModel, CompanySizeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CompanySize", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Updates a company size with PUT on CompanySize. The URL key is read from
        /// model.CompanySizeCode, so that code must already name the existing row before the call.
        /// </summary>
        public async Task<WebApiResponse<CompanySizeModel>> EditCompanySize(CompanySizeModel model, object key)
        {
            return await _integrationManager.Put<CompanySizeModel, CompanySizeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CompanySize", model, key: model.CompanySizeCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Calls the named action CompanySize/GetCompanySizeList. This is a different route from
        /// the bare CompanySize list used by GetCompanySizes. Both are read into
        /// IList&lt;CompanySizeModel&gt;; any difference in which rows come back is decided by the
        /// API.
        /// </summary>
        public async Task<WebApiResponse<IList<CompanySizeModel>>> GetCompanySizeList()
        {
            return await _integrationManager.Get<IList<CompanySizeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanySize/GetCompanySizeList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists company sizes from the bare CompanySize route with no key. The overload that takes
        /// a key uses the same route to fetch a single row instead.
        /// </summary>
        public async Task<WebApiResponse<IList<CompanySizeModel>>> GetCompanySizes()
        {
            return await _integrationManager.Get<IList<CompanySizeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanySize",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends the QuickSearchModel as the POST body to CompanySize/GetCompanySizeSearch and
        /// reads back one page as PagingResult&lt;CompanySizeModel&gt;. Paging and filter values
        /// travel in the body rather than the URL.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompanySizeModel>>> GetCompanySizes_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CompanySizeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanySize/GetCompanySizeSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Same route as the parameterless GetCompanySizes, but the key goes to the single-key Get
        /// overload and one CompanySizeModel comes back. The key is typed object, so callers can
        /// pass an int code or any other value the API accepts.
        /// </summary>
        public async Task<WebApiResponse<CompanySizeModel>> GetCompanySizes(object key)
        {
            return await _integrationManager.Get<CompanySizeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanySize", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the company size identified by key on the CompanySize route. The bool inside the
        /// response is the API's own answer; the method does not inspect it.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompanySize(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanySize", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Asks the API whether a size range clashes with an existing one. It sends fromSize,
        /// toSize and the optional companySizeCode as named query parameters and returns the API's
        /// bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> IsFromToExist(int fromSize, int toSize, int? companySizeCode)
        {
            // companySizeCode is nullable and is added even when null. For example,
            // IsFromToExist(10, 50, null) produces the three entries fromSize=10, toSize=50,
            // companySizeCode=null. How a null entry is encoded is left to the integration
            // manager.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "fromSize", fromSize },
                { "toSize", toSize },
                { "companySizeCode", companySizeCode }
            };

            // Uses the Get overload that takes the dictionary, so the three key names above must
            // match the API's parameter names exactly.
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanySize/IsFromToExist", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region CompanyDomain
        /// <summary>
        /// Creates a company domain by POSTing the model to CompanyDomain. The API's returned
        /// CompanyDomainModel is passed back to the caller as is.
        /// </summary>
        public async Task<WebApiResponse<CompanyDomainModel>> AddCompanyDomain(CompanyDomainModel model)
        {
            return await _integrationManager.Post<CompanyDomainModel, CompanyDomainModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CompanyDomain", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the domain with its URL key taken from model.CompanyDomainCode. That property must
        /// identify the row to update before the call is made.
        /// </summary>
        public async Task<WebApiResponse<CompanyDomainModel>> EditCompanyDomain(CompanyDomainModel model, object key)
        {
            return await _integrationManager.Put<CompanyDomainModel, CompanyDomainModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CompanyDomain", model, key: model.CompanyDomainCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches the list from the named action CompanyDomain/GetCompanyDomainList, which is
        /// separate from the bare-route list returned by GetCompanyDomains.
        /// </summary>
        public async Task<WebApiResponse<IList<CompanyDomainModel>>> GetCompanyDomainList()
        {
            return await _integrationManager.Get<IList<CompanyDomainModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanyDomain/GetCompanyDomainList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists all company domains from the bare CompanyDomain route. The key-taking overload
        /// below reuses that route to return a single domain.
        /// </summary>
        public async Task<WebApiResponse<IList<CompanyDomainModel>>> GetCompanyDomains()
        {
            return await _integrationManager.Get<IList<CompanyDomainModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanyDomain",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to CompanyDomain/GetCompanyDomainSearch and receives one page of
        /// domains plus paging data as PagingResult&lt;CompanyDomainModel&gt;.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CompanyDomainModel>>> GetCompanyDomains_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<CompanyDomainModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanyDomain/GetCompanyDomainSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one domain by passing key to the single-key Get overload on the CompanyDomain
        /// route.
        /// </summary>
        public async Task<WebApiResponse<CompanyDomainModel>> GetCompanyDomains(object key)
        {
            return await _integrationManager.Get<CompanyDomainModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanyDomain", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the domain identified by key. The returned bool comes straight from the API and
        /// is not checked here.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCompanyDomain(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanyDomain", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Asks CompanyDomain/IsCompanyDomainExistinJobs about one domain, using the same
        /// single-key Get overload as the fetch above. It returns the API's bool for that key.
        /// </summary>
        public async Task<WebApiResponse<bool>> IsCompanyDomainExistinJobs(object key)
        {
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CompanyDomain/IsCompanyDomainExistinJobs", key,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region Endorsement
        /// <summary>
        /// Creates an endorsement by POSTing the model to the Endorsement route and returns the
        /// model the API sends back.
        /// </summary>
        public async Task<WebApiResponse<EndorsementModel>> AddEndorsement(EndorsementModel model)
        {
            return await _integrationManager.Post<EndorsementModel, EndorsementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "Endorsement", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the endorsement with the URL key read from model.EndorsementCode, so that code must
        /// be filled in before the call.
        /// </summary>
        public async Task<WebApiResponse<EndorsementModel>> EditEndorsement(EndorsementModel model, object key)
        {
            return await _integrationManager.Put<EndorsementModel, EndorsementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "Endorsement", model, key: model.EndorsementCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Takes no arguments and returns a single EndorsementModel, not a list, from
        /// Endorsement/GetFirstEndorsement. Which record counts as first is decided by the API.
        /// </summary>
        public async Task<WebApiResponse<EndorsementModel>> GetFirstEndorsement()
        {
            return await _integrationManager.Get<EndorsementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "Endorsement/GetFirstEndorsement",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region EvaluationParameter
        /// <summary>
        /// Creates an evaluation parameter by POSTing the model to EvaluationParameter and returns
        /// the API's resulting model.
        /// </summary>
        public async Task<WebApiResponse<EvaluationParameterModel>> AddEvaluationParameter(EvaluationParameterModel model)
        {
            return await _integrationManager.Post<EvaluationParameterModel, EvaluationParameterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Updates through PUT on EvaluationParameter. The key comes from
        /// model.EvaluationParameterCode, so the model must carry the code of the row being
        /// changed.
        /// </summary>
        public async Task<WebApiResponse<EvaluationParameterModel>> EditEvaluationParameter(EvaluationParameterModel model, object key)
        {
            return await _integrationManager.Put<EvaluationParameterModel, EvaluationParameterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter", model, key: model.EvaluationParameterCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the list from the named action EvaluationParameter/GetEvaluationParameterList,
        /// which is distinct from the bare-route list in GetEvaluationParameters.
        /// </summary>
        public async Task<WebApiResponse<IList<EvaluationParameterModel>>> GetEvaluationParameterList()
        {
            return await _integrationManager.Get<IList<EvaluationParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter/GetEvaluationParameterList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists evaluation parameters from the bare EvaluationParameter route. The key overload
        /// below returns one row from the same route.
        /// </summary>
        public async Task<WebApiResponse<IList<EvaluationParameterModel>>> GetEvaluationParameters()
        {
            return await _integrationManager.Get<IList<EvaluationParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the QuickSearchModel to the search action and receives a PagingResult page of
        /// evaluation parameters.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EvaluationParameterModel>>> GetEvaluationParameters_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EvaluationParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter/GetEvaluationParameterSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one evaluation parameter by key with the single-key Get overload.
        /// </summary>
        public async Task<WebApiResponse<EvaluationParameterModel>> GetEvaluationParameters(object key)
        {
            return await _integrationManager.Get<EvaluationParameterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the evaluation parameter identified by key and returns the API's bool result
        /// unchanged.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveEvaluationParameter(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches from the named action GetActiveEvaluationParameters. Which parameters count as
        /// active is decided on the API side; this method applies no filter of its own.
        /// </summary>
        public async Task<WebApiResponse<IList<EvaluationParameterModel>>> GetActiveEvaluationParameters()
        {
            return await _integrationManager.Get<IList<EvaluationParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter/GetActiveEvaluationParameters",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches evaluation parameters for one interview stage, optionally narrowed by parameter
        /// type. Both values are sent as named query parameters.
        /// </summary>
        public async Task<WebApiResponse<IList<EvaluationParameterModel>>> GetEvaluationParameterForInterviewStage(int? parameterTypeCode, int personalInterviewStageCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // parameterTypeCode is int? and is added even when null. For example, (null, 4) sends
            // parameterTypeCode=null and personalInterviewStageCode=4, while (2, 4) sends 2 and 4.
            parameters.Add("parameterTypeCode", parameterTypeCode);
            parameters.Add("personalInterviewStageCode", personalInterviewStageCode);
            return await _integrationManager.Get<IList<EvaluationParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter/GetEvaluationParameterForInterviewStage", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the parameter-type lookup from the EvaluationParameter controller, returning
        /// ParameterTypeModel items rather than evaluation parameters.
        /// </summary>
        public async Task<WebApiResponse<IList<ParameterTypeModel>>> GetParameterTypes()
        {
            return await _integrationManager.Get<IList<ParameterTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationParameter/GetParameterTypes",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region ReasonRejectHiring
        /// <summary>
        /// Creates a hiring-rejection reason by POSTing to the RejectHiring route. The method names
        /// say ReasonsRejectHiring, but the route is RejectHiring.
        /// </summary>
        public async Task<WebApiResponse<RejectHiringModel>> AddReasonsRejectHiring(RejectHiringModel model)
        {
            return await _integrationManager.Post<RejectHiringModel, RejectHiringModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RejectHiring", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the rejection reason keyed by model.RejectHiringCode, so the model must carry the
        /// code of the existing row.
        /// </summary>
        public async Task<WebApiResponse<RejectHiringModel>> EditReasonsRejectHiring(RejectHiringModel model, object key)
        {
            return await _integrationManager.Put<RejectHiringModel, RejectHiringModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RejectHiring", model, key: model.RejectHiringCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists rejection reasons from the bare RejectHiring route. This group has no separate
        /// GetList action, unlike company size or domain.
        /// </summary>
        public async Task<WebApiResponse<IList<RejectHiringModel>>> GetReasonsRejectHirings()
        {
            return await _integrationManager.Get<IList<RejectHiringModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RejectHiring",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to RejectHiring/GetReasonsRejectHiringsSearch and returns one
        /// PagingResult page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RejectHiringModel>>> GetReasonsRejectHirings_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<RejectHiringModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RejectHiring/GetReasonsRejectHiringsSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one rejection reason by key through the single-key Get overload on RejectHiring.
        /// </summary>
        public async Task<WebApiResponse<RejectHiringModel>> GetReasonsRejectHirings(object key)
        {
            return await _integrationManager.Get<RejectHiringModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RejectHiring", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the rejection reason identified by key and passes the API's bool back.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveReasonsRejectHiring(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RejectHiring", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region RecruitRequiredFile
        /// <summary>
        /// Creates a required-file definition by POSTing the model to RecruitRequiredFile and
        /// returns the model the API sends back.
        /// </summary>
        public async Task<WebApiResponse<RecruitRequiredFileModel>> AddRecruitRequiredFiles(RecruitRequiredFileModel model)
        {
            return await _integrationManager.Post<RecruitRequiredFileModel, RecruitRequiredFileModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitRequiredFile", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the required-file definition keyed by model.RecruitRequiredFileCode, which must
        /// identify the row being updated.
        /// </summary>
        public async Task<WebApiResponse<RecruitRequiredFileModel>> EditRecruitRequiredFiles(RecruitRequiredFileModel model, object key)
        {
            return await _integrationManager.Put<RecruitRequiredFileModel, RecruitRequiredFileModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitRequiredFile", model, key: model.RecruitRequiredFileCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists required-file definitions from the bare RecruitRequiredFile route. The overload
        /// with a key returns one of them.
        /// </summary>
        public async Task<WebApiResponse<IList<RecruitRequiredFileModel>>> GetRecruitRequiredFiles()
        {
            return await _integrationManager.Get<IList<RecruitRequiredFileModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitRequiredFile",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to RecruitRequiredFile/GetRecruitRequiredFilesSearch for one page
        /// of required files.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitRequiredFileModel>>> GetRecruitRequiredFiless_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<RecruitRequiredFileModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitRequiredFile/GetRecruitRequiredFilesSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one required-file definition by key.
        /// </summary>
        public async Task<WebApiResponse<RecruitRequiredFileModel>> GetRecruitRequiredFiles(object key)
        {
            return await _integrationManager.Get<RecruitRequiredFileModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitRequiredFile", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the required-file definition identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRecruitRequiredFiles(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitRequiredFile", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region VisaStatus
        /// <summary>
        /// Creates a visa status by POSTing the model to VisaStatus.
        /// </summary>
        public async Task<WebApiResponse<VisaStatusModel>> AddVisaStatus(VisaStatusModel model)
        {
            return await _integrationManager.Post<VisaStatusModel, VisaStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "VisaStatus", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the visa status keyed by model.VisaStatusCode; that property must hold the code of
        /// the row to change.
        /// </summary>
        public async Task<WebApiResponse<VisaStatusModel>> EditVisaStatus(VisaStatusModel model, object key)
        {
            return await _integrationManager.Put<VisaStatusModel, VisaStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "VisaStatus", model, key: model.VisaStatusCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// With no argument, this GetVisaStatus overload returns the full list from the VisaStatus
        /// route. The overload taking a key returns a single status from the same route.
        /// </summary>
        public async Task<WebApiResponse<IList<VisaStatusModel>>> GetVisaStatus()
        {
            return await _integrationManager.Get<IList<VisaStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"VisaStatus",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to VisaStatus/GetVisaStatusSearch and returns one PagingResult
        /// page of statuses.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<VisaStatusModel>>> GetVisaStatuss_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<VisaStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"VisaStatus/GetVisaStatusSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns one VisaStatusModel for the key, using the single-key Get overload on the
        /// VisaStatus route.
        /// </summary>
        public async Task<WebApiResponse<VisaStatusModel>> GetVisaStatus(object key)
        {
            return await _integrationManager.Get<VisaStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"VisaStatus", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the visa status identified by key and returns the API's bool result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveVisaStatus(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"VisaStatus", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region WorkSite
        /// <summary>
        /// Creates a work site by POSTing the model to WorkSite and returns the model the API sends
        /// back.
        /// </summary>
        public async Task<WebApiResponse<WorkSiteModel>> AddWorkSite(WorkSiteModel model)
        {
            return await _integrationManager.Post<WorkSiteModel, WorkSiteModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "WorkSite", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the work site keyed by model.WorkSiteCode, so that code must be set before calling.
        /// </summary>
        public async Task<WebApiResponse<WorkSiteModel>> EditWorkSite(WorkSiteModel model, object key)
        {
            return await _integrationManager.Put<WorkSiteModel, WorkSiteModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "WorkSite", model, key: model.WorkSiteCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads from the named action WorkSite/GetWorkSiteList, which is a separate route from the
        /// bare WorkSite list used by GetWorkSites.
        /// </summary>
        public async Task<WebApiResponse<IList<WorkSiteModel>>> GetWorkSiteList()
        {
            return await _integrationManager.Get<IList<WorkSiteModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"WorkSite/GetWorkSiteList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists work sites from the bare WorkSite route with no key.
        /// </summary>
        public async Task<WebApiResponse<IList<WorkSiteModel>>> GetWorkSites()
        {
            return await _integrationManager.Get<IList<WorkSiteModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"WorkSite",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to WorkSite/GetWorkSiteSearch and returns one page of work sites.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<WorkSiteModel>>> GetWorkSites_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<WorkSiteModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"WorkSite/GetWorkSiteSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one work site by key with the single-key Get overload.
        /// </summary>
        public async Task<WebApiResponse<WorkSiteModel>> GetWorkSites(object key)
        {
            return await _integrationManager.Get<WorkSiteModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"WorkSite", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the work site identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveWorkSite(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"WorkSite", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region QuestionTemplate
        /// <summary>
        /// Creates a generic question template by POSTing to the QuestionTemplate root. The typed
        /// question kinds further down use their own Add routes instead.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddQuestionTemplate(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs a question template keyed by model.QuestionTemplateCode. The typed Edit methods
        /// below do not use PUT; they POST to dedicated actions.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditQuestionTemplate(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Put<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate", model, key: model.QuestionTemplateCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the question-type lookup (QuestionTypeModel items) from the QuestionTemplate
        /// controller's GetAllQuestionTypesList action.
        /// </summary>
        public async Task<WebApiResponse<IList<QuestionTypeModel>>> GetAllQuestionTypesList()
        {
            return await _integrationManager.Get<IList<QuestionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"QuestionTemplate/GetAllQuestionTypesList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists question templates from the bare QuestionTemplate route.
        /// </summary>
        public async Task<WebApiResponse<IList<QuestionTemplateModel>>> GetQuestionTemplates()
        {
            return await _integrationManager.Get<IList<QuestionTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"QuestionTemplate",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Unlike the other _Read methods, this one posts a QuestionTemplateSearchModel rather than
        /// a QuickSearchModel to QuestionTemplate/GetQuestionTemplatesSearch, and gets back a
        /// PagingResult page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<QuestionTemplateModel>>> GetQuestionTemplates_Read(QuestionTemplateSearchModel search)
        {
            return await _integrationManager.Post<QuestionTemplateSearchModel, PagingResult<QuestionTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"QuestionTemplate/GetQuestionTemplatesSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one question template by key.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> GetQuestionTemplates(object key)
        {
            return await _integrationManager.Get<QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"QuestionTemplate", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the question template identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveQuestionTemplate(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"QuestionTemplate", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a closed question by its id, sent as the named parameter "id". The result is the
        /// specialised ClosedQuestionTemplateModel, not the base QuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<ClosedQuestionTemplateModel>> GetClosedQuestion(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<ClosedQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetClosedQuestion", parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a closed question by POSTing a QuestionTemplateModel to
        /// QuestionTemplate/AddClosedQuestion. Requests and replies use the base model, even though
        /// GetClosedQuestion reads back ClosedQuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddClosedQuestion(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/AddClosedQuestion",
            model,
            isAppendCurrentCompanyQueryString: true,
            isAppendJWT: true,
            timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends the edit as a POST to QuestionTemplate/EditClosedQuestion. The key argument is not
        /// forwarded, so only the model body reaches the API.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditClosedQuestion(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/EditClosedQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a number-range question by id, sent as the named parameter "id", and reads it as
        /// NumRangeQuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<NumRangeQuestionTemplateModel>> GetNumRangeQuestion(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<NumRangeQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetNumRangeQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a number-range question by POSTing the base QuestionTemplateModel to
        /// QuestionTemplate/AddNumRangeQuestion.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddNumRangeQuestion(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/AddNumRangeQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the edited number-range question to its dedicated Edit action. No key is passed to
        /// the integration manager; the request carries only the model.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditNumRangeQuestion(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/EditNumRangeQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a date-range question by id, sent as the named parameter "id", and reads it as
        /// DateRangeQuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<DateRangeQuestionTemplateModel>> GetDateRangeQuestion(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<DateRangeQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetDateRangeQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a date-range question by POSTing to QuestionTemplate/AddDateRangeQuestion.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddDateRangeQuestion(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/AddDateRangeQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the edited date-range question to QuestionTemplate/EditDateRangeQuestion, with the
        /// model body only.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditDateRangeQuestion(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/EditDateRangeQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a multiple-choice question by id, sent as the named parameter "id", and reads it
        /// as MultiChoiceQuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<MultiChoiceQuestionTemplateModel>> GetMultiChoiceQuestion(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<MultiChoiceQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetMultiChoiceQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a multiple-choice question by POSTing the base model to
        /// QuestionTemplate/AddMultiChoiceQuestion.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddMultiChoiceQuestion(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/AddMultiChoiceQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the edited multiple-choice question to its Edit action. The key argument is not
        /// sent.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditMultiChoiceQuestion(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/EditMultiChoiceQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a rating question by id, sent as the named parameter "id", and reads it as
        /// RatingQuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<RatingQuestionTemplateModel>> GetRatingQuestion(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<RatingQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetRatingQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a rating question by POSTing to QuestionTemplate/AddRatingQuestion.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddRatingQuestion(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/AddRatingQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the edited rating question to QuestionTemplate/EditRatingQuestion, with the body
        /// only.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditRatingQuestion(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/EditRatingQuestion", model,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Passes id straight to the single-key Get overload, not wrapped in an "id" dictionary as
        /// the typed Get methods here do. It returns a List&lt;QuestionTemplateModel&gt;.
        /// </summary>
        public async Task<WebApiResponse<List<QuestionTemplateModel>>> GetQuestionsSurveyWithoutCategories(int id)
        {
            return await _integrationManager.Get<List<QuestionTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetQuestionsSurveyWithoutCategories", id,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a ranking question by id, sent as the named parameter "id", and reads it as
        /// RankingQuestionTemplateModel.
        /// </summary>
        public async Task<WebApiResponse<RankingQuestionTemplateModel>> GetRankingQuestion(int id)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<RankingQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/GetRankingQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a ranking question by POSTing the base model to
        /// QuestionTemplate/AddRankingQuestion.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> AddRankingQuestion(QuestionTemplateModel model)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/AddRankingQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the edited ranking question to QuestionTemplate/EditRankingQuestion. As with the
        /// other typed edits, no key accompanies the body.
        /// </summary>
        public async Task<WebApiResponse<QuestionTemplateModel>> EditRankingQuestion(QuestionTemplateModel model, object key)
        {
            return await _integrationManager.Post<QuestionTemplateModel, QuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "QuestionTemplate/EditRankingQuestion", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region PersonalInterviewStage
        /// <summary>
        /// Creates a personal interview stage. The controller route is JobApplySteps, not a route
        /// named after interview stages.
        /// </summary>
        public async Task<WebApiResponse<PersonalInterviewStagesModel>> AddPersonalInterviewStage(PersonalInterviewStagesModel model)
        {
            return await _integrationManager.Post<PersonalInterviewStagesModel, PersonalInterviewStagesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobApplySteps", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the stage on JobApplySteps keyed by model.PersonalInterviewStageCode; that property
        /// must identify the existing stage.
        /// </summary>
        public async Task<WebApiResponse<PersonalInterviewStagesModel>> EditPersonalInterviewStage(PersonalInterviewStagesModel model, object key)
        {
            return await _integrationManager.Put<PersonalInterviewStagesModel, PersonalInterviewStagesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobApplySteps", model, key: model.PersonalInterviewStageCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists interview stages from the bare JobApplySteps route.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonalInterviewStagesModel>>> GetPersonalInterviewStages()
        {
            return await _integrationManager.Get<IList<PersonalInterviewStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobApplySteps",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to JobApplySteps/GetPersonalInterviewStagessSearch (note the
        /// doubled s) and returns one page of stages.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PersonalInterviewStagesModel>>> GetPersonalInterviewStages_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PersonalInterviewStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobApplySteps/GetPersonalInterviewStagessSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one interview stage by key from JobApplySteps.
        /// </summary>
        public async Task<WebApiResponse<PersonalInterviewStagesModel>> GetPersonalInterviewStages(object key)
        {
            return await _integrationManager.Get<PersonalInterviewStagesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobApplySteps", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the interview stage identified by key on JobApplySteps and returns the API's
        /// bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePersonalInterviewStage(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobApplySteps", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region RecruitJobCandidates
        /// <summary>
        /// Lists candidates from RecruitJobCandidates/GetCandidates without any filter argument.
        /// </summary>
        public async Task<WebApiResponse<IList<RecruitJobCandidatesModel>>> GetCandidates()
        {
            return await _integrationManager.Get<IList<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/GetCandidates",
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        /// <summary>
        /// Posts a RecruitJobCandidatesSearch to RecruitJobCandidates/Candidates_Read and receives
        /// a PagingResult page of candidates.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitJobCandidatesModel>>> Candidates_Read(RecruitJobCandidatesSearch search)
        {
            return await _integrationManager.Post<RecruitJobCandidatesSearch, PagingResult<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/Candidates_Read", search, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns an int from RecruitJobCandidates/GetMaxTotalGrade for one recruit job, sent as
        /// the named parameter recruitJobCode.
        /// </summary>
        public async Task<WebApiResponse<int>> GetMaxTotalGrade(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/GetMaxTotalGrade", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches the question list of one recruit job, keyed by recruitJobCode, as
        /// List&lt;RecruitJobQuestionModel&gt;.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobQuestionModel>>> GetLstRecruitJobQuestion(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<List<RecruitJobQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/GetLstRecruitJobQuestion", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one candidate's answers for one job. Both codes are sent as named parameters,
        /// and the pair together selects the answers.
        /// </summary>
        public async Task<WebApiResponse<List<JobQuestionAnswerModel>>> GetLstRecruitJobAnswer(int foreignerUserCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("foreignerUserCode", foreignerUserCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<List<JobQuestionAnswerModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/GetLstRecruitJobAnswer", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Uses the same two named parameters as GetLstRecruitJobAnswer but a different action. It
        /// returns a single CandidateQuestionAnswerModel instead of a list.
        /// </summary>
        public async Task<WebApiResponse<CandidateQuestionAnswerModel>> CandidateQuestionAnswer(int foreignerUserCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("foreignerUserCode", foreignerUserCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<CandidateQuestionAnswerModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/CandidateQuestionAnswer", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs a whole list of ApplyForJobApiModel to the RecruitJobCandidates root and reads
        /// back a list of the same type, so several evaluation statuses go in one request.
        /// </summary>
        public async Task<WebApiResponse<List<ApplyForJobApiModel>>> SaveEvaluationstatus(List<ApplyForJobApiModel> models)
        {
            return await _integrationManager.Post<List<ApplyForJobApiModel>, List<ApplyForJobApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates", models,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Triggers an evaluation email through a GET with four named parameters and returns the
        /// API's int. generalTypeCode is byte? and is added even when null.
        /// </summary>
        public async Task<WebApiResponse<int>> SentEmailRecruitEvaluation(int foreignerUserCode, int applyForJobCode, byte? generalTypeCode, int evaluationStatus)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("foreignerUserCode", foreignerUserCode);
            parameters.Add("applyForJobCode", applyForJobCode);
            parameters.Add("generalTypeCode", generalTypeCode);
            parameters.Add("evaluationStatus", evaluationStatus);
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/SentEmailRecruitEvaluation", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends foreignerUserCode under the parameter name "id", not "foreignerUserCode", to
        /// RecruitJobCandidates/GetCandidateDetails. It returns a RecruitEmployeeModel.
        /// </summary>
        public async Task<WebApiResponse<RecruitEmployeeModel>> GetCandidateDetails(int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", foreignerUserCode);
            return await _integrationManager.Get<RecruitEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/GetCandidateDetails", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Also sends foreignerUserCode as "id", to CheckOfflineCandidateAddDataInOnlineRec, and
        /// returns the API's bool for that candidate.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckOfflineCandidateAddDataInOnlineRec(int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("id", foreignerUserCode);
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobCandidates/CheckOfflineCandidateAddDataInOnlineRec", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region JobOffer
        /// <summary>
        /// Fetches candidate details together with general-question data for one candidate and job
        /// pair from JobOffer/CandidateDetailsWithGeneralQuestion.
        /// </summary>
        public async Task<WebApiResponse<CandidateDetailsWithGeneralQuestionDataModel>> CandidateDetailsWithGeneralQuestion(int foreignerUserCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("foreignerUserCode", foreignerUserCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<CandidateDetailsWithGeneralQuestionDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOffer/CandidateDetailsWithGeneralQuestion", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region CandidateInvitation
        /// <summary>
        /// Lists applying-stage rows from CandidateInvitation/GetCandidateInvitation with no
        /// filter.
        /// </summary>
        public async Task<WebApiResponse<IList<CandidateApplyingStagesModel>>> GetCandidateInvitation()
        {
            return await _integrationManager.Get<IList<CandidateApplyingStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidateInvitation/GetCandidateInvitation", isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a CandidateApplyingStagesSearch to
        /// CandidateInvitation/GetCandidateInvitationSearch and receives one page of applying
        /// stages.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidateInvitationSearch(CandidateApplyingStagesSearch search)
        {
            return await _integrationManager.Post<CandidateApplyingStagesSearch, PagingResult<CandidateApplyingStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment)
                , "CandidateInvitation/GetCandidateInvitationSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Builds the invitation view data for one applying stage, interview stage and user. The
        /// three codes travel as named query parameters.
        /// </summary>
        public async Task<WebApiResponse<JobApplyingStageDetailModel>> GetSendInvitation(int jobApplyingStageCode, int personalInterviewStageCode, int userCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobApplyingStageCode", jobApplyingStageCode);
            parameters.Add("personalInterviewStageCode", personalInterviewStageCode);
            parameters.Add("userCode", userCode);
            return await _integrationManager.Get<JobApplyingStageDetailModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidateInvitation/GetSendInvitation", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the filled JobApplyingStageDetailModel to CandidateInvitation/PostSendInvitation
        /// and returns the model the API sends back.
        /// </summary>
        public async Task<WebApiResponse<JobApplyingStageDetailModel>> PostSendInvitation(JobApplyingStageDetailModel model)
        {
            return await _integrationManager.Post<JobApplyingStageDetailModel, JobApplyingStageDetailModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidateInvitation/PostSendInvitation", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Although it sits in the CandidateInvitation region, this POSTs to the JobOffer
        /// controller's SaveJobOffer action and returns the resulting JobOfferModel.
        /// </summary>
        public async Task<WebApiResponse<JobOfferModel>> SaveJobOffer(JobOfferModel model)
        {
            return await _integrationManager.Post<JobOfferModel, JobOfferModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOffer/SaveJobOffer", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the job offer to JobOffer/UpdateJobOfferSendEmail. It is a separate action from
        /// SaveJobOffer, though it takes and returns the same model type.
        /// </summary>
        public async Task<WebApiResponse<JobOfferModel>> UpdateJobOfferSendEmail(JobOfferModel model)
        {
            return await _integrationManager.Post<JobOfferModel, JobOfferModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOffer/UpdateJobOfferSendEmail", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Despite its name, the int parameter model is a key. It is passed to Delete on
        /// JobOffer/CancelJobOffer, so cancelling is sent as an HTTP DELETE and returns the API's
        /// bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> CancelJobOffer(int model)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOffer/CancelJobOffer", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region HireCandidates

        /// <summary>
        /// Posts a RecruitJobCandidatesSearch to HireCandidates/GetCandidatesForHire and returns
        /// one page of candidates eligible for the hiring screen as the API filters them.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitJobCandidatesModel>>> GetCandidatesForHire(RecruitJobCandidatesSearch search)
        {
            return await _integrationManager.Post<RecruitJobCandidatesSearch, PagingResult<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "HireCandidates/GetCandidatesForHire", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Although grouped under hiring, this calls CandidateInvitation/GetByAppliedJob. It sends
        /// the recruit job and candidate codes as named parameters and returns one
        /// ApplyForJobApiModel.
        /// </summary>
        public async Task<WebApiResponse<ApplyForJobApiModel>> GetByAppliedJob(int recruitJobCode, int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            parameters.Add("foreignerUserCode", foreignerUserCode);
            return await _integrationManager.Get<ApplyForJobApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidateInvitation/GetByAppliedJob", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the hiring details for one application, identified by applyForJobCode, from
        /// HireCandidates/GetHiringDetails.
        /// </summary>
        public async Task<WebApiResponse<HirinigDetailsModel>> GetHiringDetails(int applyForJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("applyForJobCode", applyForJobCode);
            return await _integrationManager.Get<HirinigDetailsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "HireCandidates/GetHiringDetails", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs HirinigDetailsModel (type name spelled as declared) to
        /// HireCandidates/SaveHiringDetails and returns the API's version of it.
        /// </summary>
        public async Task<WebApiResponse<HirinigDetailsModel>> SaveHiringDetails(HirinigDetailsModel model)
        {
            return await _integrationManager.Post<HirinigDetailsModel, HirinigDetailsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "HireCandidates/SaveHiringDetails", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the application model to HireCandidates/UpdateCandidateIsHired and gets an int
        /// back, not the model.
        /// </summary>
        public async Task<WebApiResponse<int>> UpdateCandidateIsHired(ApplyForJobApiModel model)
        {
            return await _integrationManager.Post<ApplyForJobApiModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "HireCandidates/UpdateCandidateIsHired", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the branches (ClientBranchModel list) tied to one recruit job, through the
        /// CandidateInvitation controller.
        /// </summary>
        public async Task<WebApiResponse<List<ClientBranchModel>>> GetSecurityUserBranchForReqJob(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<List<ClientBranchModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidateInvitation/GetSecurityUserBranchForReqJob", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// Uses the Post overload that takes one type argument and the parameters dictionary,
        /// rather than a body model. The only value supplied is jobApplyingStageCode, and the
        /// result is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> UpdateJobApplyingStageSendToManger(int jobApplyingStageCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobApplyingStageCode", jobApplyingStageCode);
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidateInvitation/UpdateJobApplyingStageSendToManger", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion
        #region RecruitJob
        /// <summary>
        /// Posts a RecruitJobSearch to RecruitJob/GetRecruitJobSearch for one page of recruit jobs.
        /// The method name spells Detial, while the route has no such word.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitJobModel>>> GetRecruitJobDetialSearch(RecruitJobSearch search)
        {
            return await _integrationManager.Post<RecruitJobSearch, PagingResult<RecruitJobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobSearch"
                , search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Passes recruitJobCode directly as the key, not as a named parameter, and receives that
        /// job's document types as a list.
        /// </summary>
        public async Task<WebApiResponse<List<JobDocumentsTypesModel>>> GetRecruitJobDocumentTypes(int recruitJobCode)
        {
            return await _integrationManager.Get<List<JobDocumentsTypesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetRecruitJobDocumentTypes", recruitJobCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Saves which document types a job requires. The two arguments are packed into one body
        /// model and POSTed, and the API returns an int.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveJobDocumentTypes(int recruitJobCode, int[] selectedIds)
        {
            // The body properties are lower-case recruitJobCode and selectedIds. For example, (12,
            // [3, 5]) becomes { recruitJobCode = 12, selectedIds = [3, 5] }. A null or empty array
            // is passed through unchanged.
            var model = new SaveJobDocumentTypeModel
            {
                recruitJobCode = recruitJobCode,
                selectedIds = selectedIds
            };
            return await _integrationManager.Post<SaveJobDocumentTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/SaveJobDocumentTypes"
                , model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one recruit job by key from the bare RecruitJob route.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobModel>> GetRecruitJob(object key)
        {
            return await _integrationManager.Get<RecruitJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches a recruit job by key from the separate action GetByIdJobOfferRequest. It returns
        /// the same RecruitJobModel type as GetRecruitJob, but through a different route.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobModel>> GetByIdJobOfferRequest(object key)
        {
            return await _integrationManager.Get<RecruitJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetByIdJobOfferRequest", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists the applications for one job, sent as the named parameter recruitJobCode, as
        /// IList&lt;ApplyForJobModel&gt;.
        /// </summary>
        public async Task<WebApiResponse<IList<ApplyForJobModel>>> GetApplyForJobListByRecruitJobCode(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<IList<ApplyForJobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetApplyForJobListByRecruitJobCode", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the interview stages configured for one recruit job as RecruitJobStagesModel
        /// items, not as PersonalInterviewStagesModel.
        /// </summary>
        public async Task<WebApiResponse<IList<RecruitJobStagesModel>>> GetPersonalInterviewStagesRecJob(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<IList<RecruitJobStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetPersonalInterviewStagesRecJob", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a recruit job by POSTing the model to RecruitJob and returns the API's resulting
        /// model.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobModel>> AddRecruitJob(RecruitJobModel model)
        {
            return await _integrationManager.Post<RecruitJobModel, RecruitJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Unlike the lookup edits above, this PUT uses the key argument itself, not a code read
        /// from the model. The caller's key and the model's contents must therefore refer to the
        /// same job.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobModel>> EditRecruitJob(RecruitJobModel model, object key)
        {
            return await _integrationManager.Put<RecruitJobModel, RecruitJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob", model, key: key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Publishes a job online through an HTTP GET on RecruitJob/PublishOnline, with
        /// recruitJobCode as a named parameter. It returns the API's int result.
        /// </summary>
        public async Task<WebApiResponse<int>> RecruitJobPublishOnline(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/PublishOnline", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the active job-offer parameters from the JobOfferParameter controller, even though
        /// the method sits in the RecruitJob region.
        /// </summary>
        public async Task<WebApiResponse<IList<JobOfferParameterModel>>> GetActiveJobOfferParameters()
        {
            return await _integrationManager.Get<IList<JobOfferParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOfferParameter/GetActiveJobOfferParameters",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the recruit job identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRecruitJob(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the position name of one recruit job as a plain string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetRecruitJobPositionName(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobPositionName", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the API's bool for one recruit job, sent as the named parameter recruitJobCode,
        /// from RecruitJob/IsRecJobSubmitedInApplyForJob.
        /// </summary>
        public async Task<WebApiResponse<bool>> IsRecJobSubmitedInApplyForJob(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/IsRecJobSubmitedInApplyForJob", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists the online-display column settings of one recruit job.
        /// </summary>
        public async Task<WebApiResponse<IList<RecruitJobOnlineColumnModel>>> GetRecruitJobOnlineColumns(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<IList<RecruitJobOnlineColumnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobOnlineColumns", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the whole column list in one request and reads the saved list back, so the caller
        /// sends every column it wants stored, not only the changed ones.
        /// </summary>
        public async Task<WebApiResponse<IList<RecruitJobOnlineColumnModel>>> SaveFieldsDisplayOnline(IList<RecruitJobOnlineColumnModel> lstRecruitJobOnlineColumn)
        {
            return await _integrationManager.Post<IList<RecruitJobOnlineColumnModel>, IList<RecruitJobOnlineColumnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/SaveFieldsDisplayOnline",
                lstRecruitJobOnlineColumn,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        #region JobOfferJSites
        /// <summary>
        /// Lists online jobs from RecruitJob/GetOnlineJobs with no filter.
        /// </summary>
        public async Task<WebApiResponse<IList<RecruitJobModel>>> GetOnlineJobs()
        {
            return await _integrationManager.Get<IList<RecruitJobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetOnlineJobs",
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        //RecruitJob/GetForeignerUser

        public async Task<WebApiResponse<IList<ForeignerUserModel>>> GetForeignerUser()
        {
            // Lists ForeignerUserModel items from RecruitJob/GetForeignerUser with no arguments.
            return await _integrationManager.Get<IList<ForeignerUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetForeignerUser",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// The method says ById, but the route is RecruitJob/GetForeignerUserByCode.
        /// foreignerUserId is passed as the single key, not as a named parameter.
        /// </summary>
        public async Task<WebApiResponse<ForeignerUserModel>> GetForeignerUserById(int foreignerUserId)
        {
            return await _integrationManager.Get<ForeignerUserModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetForeignerUserByCode"
                , foreignerUserId,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Passes foreignerUserId as the key and returns the user together with their candidate
        /// details in ApiForeignerUserAndCandidatesCustom.
        /// </summary>
        public async Task<WebApiResponse<ApiForeignerUserAndCandidatesCustom>> GetForeignerUserAndDetailsById(int foreignerUserId)
        {
            return await _integrationManager.Get<ApiForeignerUserAndCandidatesCustom>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetForeignerUserAndCandidateDetailsByCode", foreignerUserId,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists the foreign users linked to one recruit job, sent as a named parameter. A
        /// similarly named action exists under RecruitJobStages (see
        /// GetForeignerUserForRecruitJobStage).
        /// </summary>
        public async Task<WebApiResponse<IList<ForeignerUserModel>>> GetForeignerUserByRecruitJobCode(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<IList<ForeignerUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetForeignerUserByRecruitJobCode", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the job stages of one candidate in one job. Both codes travel as named
        /// parameters.
        /// </summary>
        public async Task<WebApiResponse<IList<ForeignerJobStagesModel>>> GetForeignerJobStage(int recruitJobCode, int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            parameters.Add("foreignerUserCode", foreignerUserCode);
            return await _integrationManager.Get<IList<ForeignerJobStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetForeignerJobStage", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends the code under the name applyJobCode (not applyForJobCode) and returns one
        /// ApplyForJobApiModel.
        /// </summary>
        public async Task<WebApiResponse<ApplyForJobApiModel>> GetApplyForJobById(int applyJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("applyJobCode", applyJobCode);
            return await _integrationManager.Get<ApplyForJobApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJob/GetApplyForJobById", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the position codes of one recruit job as a list of strings.
        /// </summary>
        public async Task<WebApiResponse<List<string>>> GetRecruitJobPositionCodeList(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<List<string>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobPositionCodeList", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a RecruitJobCandidatesSearch to JobOffer/GetCandidatesForJobOffer and receives one
        /// page of candidates for the offer screen.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitJobCandidatesModel>>> GetCandidatesForJobOffer(RecruitJobCandidatesSearch search)
        {
            return await _integrationManager.Post<RecruitJobCandidatesSearch, PagingResult<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOffer/GetCandidatesForJobOffer",
                search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists every job offer the API holds for one candidate and job pair, sent as two named
        /// parameters.
        /// </summary>
        public async Task<WebApiResponse<List<JobOfferModel>>> GetJobOffer(int recruitJobCode, int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            parameters.Add("foreignerUserCode", foreignerUserCode);
            return await _integrationManager.Get<List<JobOfferModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOffer/GetJobOffer", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one job offer by jobOfferCode, sent as a named parameter.
        /// </summary>
        public async Task<WebApiResponse<JobOfferModel>> GetOfferDetailsById(int jobOfferCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobOfferCode", jobOfferCode);
            return await _integrationManager.Get<JobOfferModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOffer/GetOfferDetailsById", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// The method name mentions RecruitJobCode, but the route is
        /// JobOffer/GetJobOfferParameters. The recruitJobCode named parameter selects which job's
        /// offer parameters come back.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobOfferParameterModel>>> GetJobOfferParametersByRecruitJobCode(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<List<RecruitJobOfferParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOffer/GetJobOfferParameters",
                parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// Fetches the combined offer data for one candidate and job as CandidateJobOfferDataDto
        /// from the DALTATO.Integration.Dto namespace.
        /// </summary>
        public async Task<WebApiResponse<CandidateJobOfferDataDto>> GetCandidateJobOfferData(int recruitJobCode, int foreignerUserCode)
        {
            // Built with a collection initializer. This has the same effect as the Add calls used
            // elsewhere: duplicate keys would still throw ArgumentException during construction.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "recruitJobCode", recruitJobCode },
                { "foreignerUserCode", foreignerUserCode }
            };
            return await _integrationManager.Get<CandidateJobOfferDataDto>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOffer/GetCandidateJobOfferData", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns an int from JobOffer/GetMaxJobOfferCode for one candidate and job pair.
        /// </summary>
        public async Task<WebApiResponse<int>> GetMaxJobOfferCode(int recruitJobCode, int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            parameters.Add("foreignerUserCode", foreignerUserCode);
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOffer/GetMaxJobOfferCode", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Passes recruitJobCode as the key and returns the job's country as one string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetRecruitJobCountry(int recruitJobCode)
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobCountry", recruitJobCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the job's educations as one string rather than a list. Any splitting into items
        /// is left to the caller.
        /// </summary>
        public async Task<WebApiResponse<string>> GetRecruitJobEducations(int recruitJobCode)
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobEducations", recruitJobCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);

        }

        /// <summary>
        /// Returns the job's nationalities as a single string, using recruitJobCode as the key.
        /// </summary>
        public async Task<WebApiResponse<string>> GetRecruitJobNationalities(int recruitJobCode)
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetRecruitJobNationalities", recruitJobCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);

        }

        /// <summary>
        /// Passes id as the key to RecruitJob/GetJobDetails and returns one RecruitJobModel. This
        /// is a separate action from the bare-route GetRecruitJob.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobModel>> GetJobDetails(int id)
        {
            return await _integrationManager.Get<RecruitJobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJob/GetJobDetails", id,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Downloads an offer attachment as raw bytes (WebApiResponse&lt;byte[]&gt;). fileCode,
        /// fileName and isSignatureFile are sent as named query parameters.
        /// </summary>
        public async Task<WebApiResponse<byte[]>> JobOfferShowFiles(int fileCode, string fileName, bool isSignatureFile)
        {
            // fileName is added as given. A null fileName becomes a null entry, and the
            // integration manager decides how that is encoded.
            var parameters = new Dictionary<string, object>
            {
                { "fileCode", fileCode },
                { "fileName", fileName },
                { "isSignatureFile", isSignatureFile }
            };

            return await _integrationManager.Get<byte[]>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment),
                $"JobOffer/GetJobOfferAttachmentFile", parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        #endregion
        #region InterviewResult


        /// <summary>
        /// Posts a CandidateApplyingStagesSearch to InterviewResult/GetCandidatesForInterviewResult
        /// and returns one page of applying stages.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidatesForInterviewResult(CandidateApplyingStagesSearch search)
        {
            return await _integrationManager.Post<CandidateApplyingStagesSearch, PagingResult<CandidateApplyingStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment),
                "InterviewResult/GetCandidatesForInterviewResult", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// The parameter names here start with a capital letter (JobApplyingStageCode, UserCode and
        /// so on), unlike the camelCase names used elsewhere. They must match the API as written.
        /// </summary>
        public async Task<WebApiResponse<InvitationResultDataDtoModel>> GetInvitationResult(int jobApplyingStageCode, int userCode, int personalInterviewStageCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("JobApplyingStageCode", jobApplyingStageCode);
            parameters.Add("UserCode", userCode);
            parameters.Add("PersonalInterviewStageCode", personalInterviewStageCode);
            parameters.Add("RecruitJobCode", recruitJobCode);
            return await _integrationManager.Get<InvitationResultDataDtoModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "InterviewResult/GetInvitationResult", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends four camelCase named parameters, including foreignerUserCode rather than userCode,
        /// and returns InterviewDetailslModel (type name as declared).
        /// </summary>
        public async Task<WebApiResponse<InterviewDetailslModel>> GetInterviewDetails(int jobApplyingStageCode, int foreignerUserCode, int personalInterviewStageCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobApplyingStageCode", jobApplyingStageCode);
            parameters.Add("foreignerUserCode", foreignerUserCode);
            parameters.Add("personalInterviewStageCode", personalInterviewStageCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<InterviewDetailslModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "InterviewResult/GetInterviewDetails", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);

        }

        /// <summary>
        /// POSTs the filled applying-stage detail to InterviewResult/SaveInterviewResult and
        /// returns the API's version of the model.
        /// </summary>
        public async Task<WebApiResponse<JobApplyingStageDetailModel>> SaveInterviewResult(JobApplyingStageDetailModel model)
        {
            return await _integrationManager.Post<JobApplyingStageDetailModel, JobApplyingStageDetailModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "InterviewResult/SaveInterviewResult",
                model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }


        #endregion
        #region ForeignerUserRecruit
        /// <summary>
        /// recruitJobCode is int? and is sent even when null. The route is
        /// RecruitJobStages/GetForeignerUserByRecruitJobCode, which differs from the RecruitJob
        /// route used by GetForeignerUserByRecruitJobCode.
        /// </summary>
        public async Task<WebApiResponse<IList<ForeignerUserModel>>> GetForeignerUserForRecruitJobStage(int? recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<IList<ForeignerUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobStages/GetForeignerUserByRecruitJobCode", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        /// <summary>
        /// Lists SecurityUserModel items from RecruitJobStages/GetUsersForRecruitMent with no
        /// arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<SecurityUserModel>>> GetUsersForRecruitMent()
        {
            return await _integrationManager.Get<IList<SecurityUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobStages/GetUsersForRecruitMent", isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion
        #region RecruitJobQuestion

        /// <summary>
        /// Posts a RecruitJobQuestionSearch for one page of recruit-job questions.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitJobQuestionModel>>> GetRecruitJobQuestionSearch(RecruitJobQuestionSearch search)
        {
            return await _integrationManager.Post<RecruitJobQuestionSearch, PagingResult<RecruitJobQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJobQuestion/GetRecruitJobQuestionSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one recruit-job question by key from the bare RecruitJobQuestion route.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobQuestionModel>> GetRecruitJobQuestion(object key)
        {
            return await _integrationManager.Get<RecruitJobQuestionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJobQuestion", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns the API's bool for one question type within one job. Both codes are sent as
        /// named parameters.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckRecruitJobAnswerExist(int jobQuestionTypeCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobQuestionTypeCode", jobQuestionTypeCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/CheckRecruitJobAnswerExist", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// questionTypeCode is int? and is added even when null. For example, (null, 7) sends
        /// questionTypeCode=null and recruitJobCode=7, while (3, 7) sends 3 and 7.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobQuestionModel>>> GetQuestionTemplateForRecruitJob(int? questionTypeCode, int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("questionTypeCode", questionTypeCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<List<RecruitJobQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/GetQuestionTemplateForRecruitJob", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }





        /// <summary>
        /// Fetches a closed question as placed in a job, selected by the pair of
        /// recruitJobQuestionCode and questionTemplateCode. It reuses ClosedQuestionTemplateModel
        /// as the result type.
        /// </summary>
        public async Task<WebApiResponse<ClosedQuestionTemplateModel>> GetRecruitJobClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobQuestionCode", recruitJobQuestionCode);
            parameters.Add("questionTemplateCode", questionTemplateCode);
            return await _integrationManager.Get<ClosedQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/GetRecruitJobClosedQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Same pair of named parameters as the closed variant, returning
        /// NumRangeQuestionTemplateModel from the job-question controller.
        /// </summary>
        public async Task<WebApiResponse<NumRangeQuestionTemplateModel>> GetRecruitJobNumRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobQuestionCode", recruitJobQuestionCode);
            parameters.Add("questionTemplateCode", questionTemplateCode);
            return await _integrationManager.Get<NumRangeQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/GetRecruitJobNumRangeQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// Fetches the date-range form of a job question, selected by the same two codes.
        /// </summary>
        public async Task<WebApiResponse<DateRangeQuestionTemplateModel>> GetRecruitJobDateRangeQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobQuestionCode", recruitJobQuestionCode);
            parameters.Add("questionTemplateCode", questionTemplateCode);
            return await _integrationManager.Get<DateRangeQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/GetRecruitJobDateRangeQuestion", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches the multiple-choice form of a job question, selected by recruitJobQuestionCode
        /// and questionTemplateCode.
        /// </summary>
        public async Task<WebApiResponse<MultiChoiceQuestionTemplateModel>> GetRecruitJobMultiChoiceQuestion(int recruitJobQuestionCode, int questionTemplateCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobQuestionCode", recruitJobQuestionCode);
            parameters.Add("questionTemplateCode", questionTemplateCode);
            return await _integrationManager.Get<MultiChoiceQuestionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/GetRecruitJobMultiChoiceQuestion", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs a list of questions to the RecruitJobQuestion root in one request and reads back
        /// the list the API returns.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobQuestionModel>>> AddRecruitJobQuestions(List<RecruitJobQuestionModel> models)
        {
            return await _integrationManager.Post<List<RecruitJobQuestionModel>, List<RecruitJobQuestionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion", models,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Like EditRecruitJob, this PUT forwards the caller's key argument as the URL key, rather
        /// than reading a code from the model.
        /// </summary>
        public async Task<WebApiResponse<RecruitJobQuestionModel>> EditRecruitJobQuestion(RecruitJobQuestionModel model, object key)
        {
            return await _integrationManager.Put<RecruitJobQuestionModel, RecruitJobQuestionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion", model, key: key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the job question identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveRecruitJobQuestion(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitJobQuestion", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        /// <summary>
        /// Returns, as an int, the number of questions the API counts for one recruit job.
        /// </summary>
        public async Task<WebApiResponse<int>> GetRecruitJobQuestionsCount(int recruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobQuestion/GetRecruitJobQuestionsCount", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion
        #region RecruitJobStage
        /// <summary>
        /// Despite the Search suffix this is a GET with two named parameters, not a POST of a
        /// search model. It returns the candidate's job stages as a list.
        /// </summary>
        public async Task<WebApiResponse<List<ForeignerJobStagesModel>>> GetForeignerJobStagesSearch(int recruitJobCode, int foreignerUserCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("recruitJobCode", recruitJobCode);
            parameters.Add("foreignerUserCode", foreignerUserCode);
            return await _integrationManager.Get<List<ForeignerJobStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobStages/GetForeignerJobStagesSearch", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        /// <summary>
        /// POSTs the whole list of candidate job stages to
        /// RecruitJobStages/UpdateForeignerJobStages and receives the list the API returns.
        /// </summary>
        public async Task<WebApiResponse<List<ForeignerJobStagesModel>>> UpdateForeignerJobStages(List<ForeignerJobStagesModel> model)
        {
            return await _integrationManager.Post<List<ForeignerJobStagesModel>, List<ForeignerJobStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitJobStages/UpdateForeignerJobStages", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion
        #region CandidatesStatus
        /// <summary>
        /// Posts a RecruitJobCandidatesSearch to CandidatesStatus/GetCandidatesAppliedJobsByRecJob
        /// and returns paged ApplyForJobApiModel rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApplyForJobApiModel>>> GetCandidatesAppliedJobsByRecJob(RecruitJobCandidatesSearch search)
        {
            return await _integrationManager.Post<RecruitJobCandidatesSearch, PagingResult<ApplyForJobApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidatesStatus/GetCandidatesAppliedJobsByRecJob",
                search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a CandidateApplyingStagesSearch to CandidatesStatus/GetCandidateApplyingStages for
        /// one page of applying stages.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidateApplyingStages(CandidateApplyingStagesSearch search)
        {
            return await _integrationManager.Post<CandidateApplyingStagesSearch, PagingResult<CandidateApplyingStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CandidatesStatus/GetCandidateApplyingStages"
                , search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region RecruitEmployee

        /// <summary>
        /// Lists a recruit employee's contacts, using employeeCode as a named parameter on the
        /// RecruitEmployeeData controller.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeContactModel>>> GetRecruitEmployeeContacts(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeContactModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeContacts", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists a recruit employee's references, using the same employeeCode parameter shape as
        /// the other RecruitEmployeeData reads.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeReferenceModel>>> GetRecruitEmployeeReferences(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeReferenceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeReferences", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists a recruit employee's experience records (type names spelled Experiance as
        /// declared).
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeExperianceModel>>> GetRecruitEmployeeExperiances(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeExperianceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeExperiances", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Unlike the list reads around it, this passes recruitExperianceCode directly as the key
        /// and returns a single experience record.
        /// </summary>
        public async Task<WebApiResponse<RecruitEmployeeExperianceModel>> GetEmployeeExperiance(int recruitExperianceCode)
        {
            return await _integrationManager.Get<RecruitEmployeeExperianceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetEmployeeExperiance", recruitExperianceCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists a recruit employee's education records by employeeCode.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeEducationModel>>> GetRecruitEmployeeEducations(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeEducationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeEducations", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists a recruit employee's skills by employeeCode.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeSkillModel>>> GetRecruitEmployeeSkills(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeSkillModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeSkills", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists a recruit employee's training records by employeeCode.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeTrainingModel>>> GetRecruitEmployeeTrainings(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeTrainingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeTrainings", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists a recruit employee's certificates by employeeCode.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeCertificateModel>>> GetRecruitEmployeeCertificates(int employeeCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);

            return await _integrationManager.Get<List<RecruitEmployeeCertificateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeCertificates", parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs a ForeignerUserModel to RecruitEmployeeData/EditForeignerUser, using the caller's
        /// key argument as the URL key.
        /// </summary>
        public async Task<WebApiResponse<ForeignerUserModel>> EditForeignerUser(ForeignerUserModel model, object key)
        {
            return await _integrationManager.Put<ForeignerUserModel, ForeignerUserModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitEmployeeData/EditForeignerUser", model, key: key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the ForgotPasswordApiModel to RecruitEmployeeData/ForgotPassword and returns the
        /// model the API sends back.
        /// </summary>
        public async Task<WebApiResponse<ForgotPasswordApiModel>> ForgotPassword(ForgotPasswordApiModel model)
        {
            return await _integrationManager.Post<ForgotPasswordApiModel, ForgotPasswordApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/ForgotPassword", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists undeclared-position entries for one recruit employee, sent as the named parameter
        /// recruitEmployeeCode.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitEmployeeUndeclaredPositionModel>>> GetAllRecruitEmployeeUndeclaredPosition(int recruitEmployeeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "recruitEmployeeCode", recruitEmployeeCode }
            };

            return await _integrationManager.Get<List<RecruitEmployeeUndeclaredPositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment),
                $"UndeclaredPosition/GetAllRecruitEmployeeUndeclaredPosition", parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a CandidatesUndeclaredPositionSearch and returns one page of RecruitEmployeeModel
        /// candidates from UndeclaredPosition/CandidatesUndeclaredPosition.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<RecruitEmployeeModel>>> CandidatesUndeclaredPosition(CandidatesUndeclaredPositionSearch search)
        {
            return await _integrationManager.Post<CandidatesUndeclaredPositionSearch, PagingResult<RecruitEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "UndeclaredPosition/CandidatesUndeclaredPosition",
                search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the search model itself to UndeclaredPosition/ApplyForJobOfUndeclaredPosition and
        /// reads back the same type, so the request and reply share one shape.
        /// </summary>
        public async Task<WebApiResponse<CandidatesUndeclaredPositionSearch>> ApplyForJobOfUndeclaredPosition(CandidatesUndeclaredPositionSearch search)
        {
            return await _integrationManager.Post<CandidatesUndeclaredPositionSearch, CandidatesUndeclaredPositionSearch>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment),
                "UndeclaredPosition/ApplyForJobOfUndeclaredPosition", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// Returns PositionModel items. PositionModel is the alias for
        /// Models.Personal.PositionModel set in the using block, which avoids clashing with any
        /// other PositionModel in scope.
        /// </summary>
        public async Task<WebApiResponse<List<PositionModel>>> GetUndeclaredPosition()
        {
            return await _integrationManager.Get<List<PositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment),
                $"UndeclaredPosition/GetUndeclaredPosition",
                 isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }








        /// <summary>
        /// Fetches the single terms-and-conditions record from
        /// RecruitmentTermAndCondition/GetTermAndCondition.
        /// </summary>
        public async Task<WebApiResponse<TermAndConditionModel>> GetTermAndCondition()
        {
            return await _integrationManager.Get<TermAndConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentTermAndCondition/GetTermAndCondition",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// Edits by POSTing to the RecruitmentTermAndCondition root with no key, so the whole
        /// record travels in the body.
        /// </summary>
        public async Task<WebApiResponse<TermAndConditionModel>> EditRecruitmentTermAndCondition(TermAndConditionModel model)
        {
            return await _integrationManager.Post<TermAndConditionModel, TermAndConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitmentTermAndCondition", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists ForeignerUserModel items from
        /// RecruitmentTermAndCondition/GetApproveTermsAndConditions with no arguments.
        /// </summary>
        public async Task<WebApiResponse<List<ForeignerUserModel>>> GetApproveTermsAndConditions()
        {
            return await _integrationManager.Get<List<ForeignerUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitmentTermAndCondition/GetApproveTermsAndConditions",
                 isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// Passes foreignerUserCode as the key and returns one ApiRecruitEmployeeModel.
        /// </summary>
        public async Task<WebApiResponse<ApiRecruitEmployeeModel>> GetRecruitEmployeeByForeignerUser(int foreignerUserCode)
        {
            return await _integrationManager.Get<ApiRecruitEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"RecruitEmployeeData/GetRecruitEmployeeByForeignerUser", foreignerUserCode, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Adds an offline CV by POSTing ApiRecruitEmployeeModel to the CVBank root. It reads back
        /// an int, not the model.
        /// </summary>
        public async Task<WebApiResponse<int>> AddOfflineCv(ApiRecruitEmployeeModel model)
        {
            return
                await _integrationManager.Post<ApiRecruitEmployeeModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank", model, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Updates an offline CV with a PUT to the CVBank root without a key argument. The identity
        /// must therefore be inside the body, and the API answers with an int.
        /// </summary>
        public async Task<WebApiResponse<int>> EditOfflineCv(ApiRecruitEmployeeModel model)
        {
            return
                await _integrationManager.Put<ApiRecruitEmployeeModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank", model, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }


        /// <summary>
        /// POSTs one experience record to CVBank/AddEmployeeExperianceCv and returns the API's int.
        /// </summary>
        public async Task<WebApiResponse<int>> AddEmployeeExperianceCv(RecruitEmployeeExperianceModel model)
        {
            return
                await _integrationManager.Post<RecruitEmployeeExperianceModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank/AddEmployeeExperianceCv", model, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs an experience record to CVBank/EditEmployeeExperianceCv with no key; only the body
        /// identifies the record. It returns an int.
        /// </summary>
        public async Task<WebApiResponse<int>> EditEmployeeExperianceCv(RecruitEmployeeExperianceModel model)
        {
            return
                await _integrationManager.Put<RecruitEmployeeExperianceModel, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank/EditEmployeeExperianceCv", model, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists every CV bank entry from the bare CVBank route.
        /// </summary>
        public async Task<WebApiResponse<IList<ApiRecruitEmployeeModel>>> GetCVBank()
        {
            return await _integrationManager.Get<IList<ApiRecruitEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank", isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// The argument is a CVBankSearchModel, but the Post type argument is QuickSearchModel.
        /// CVBankSearchModel must therefore be convertible to QuickSearchModel for this to compile,
        /// and the call is made against the QuickSearchModel type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiRecruitEmployeeModel>>> GetCVBanks_Read(CVBankSearchModel search)
        {
            return
                await _integrationManager.Post<QuickSearchModel, PagingResult<ApiRecruitEmployeeModel>>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank/GetCVBankSearch", search, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one CV bank entry by key from the CVBank route.
        /// </summary>
        public async Task<WebApiResponse<ApiRecruitEmployeeModel>> GetCVBanks(object key)
        {
            return await _integrationManager.Get<ApiRecruitEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank",
                key, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the CV bank entry identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCVBank(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"CVBank", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a RecruitJobCandidatesSearch to CVBank/GetAppliedJobsByRecJob. It mirrors
        /// GetCandidatesAppliedJobsByRecJob but uses the CVBank controller.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApplyForJobApiModel>>> GetAppliedJobsByRecJob(RecruitJobCandidatesSearch search)
        {
            return await _integrationManager.Post<RecruitJobCandidatesSearch, PagingResult<ApplyForJobApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "CVBank/GetAppliedJobsByRecJob",
                search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        #region InterviewSchedule
        /// <summary>
        /// Posts a CandidateApplyingStagesSearch to
        /// InterviewSchedule/GetCandidatesForInterviewSchedule and returns one page of applying
        /// stages.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CandidateApplyingStagesModel>>> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearch search)
        {
            return await _integrationManager.Post<CandidateApplyingStagesSearch, PagingResult<CandidateApplyingStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment),
                "InterviewSchedule/GetCandidatesForInterviewSchedule", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// The route is InterviewSchedule/GetInterviewSchedule, not ...Result as the method name
        /// says. jobApplyingStageCode is the only parameter.
        /// </summary>
        public async Task<WebApiResponse<InterviewScheduleViewDataModel>> GetInterviewScheduleResult(int jobApplyingStageCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobApplyingStageCode", jobApplyingStageCode);
            return await _integrationManager.Get<InterviewScheduleViewDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "InterviewSchedule/GetInterviewSchedule",
                parameters, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends a list of schedules in one POST but reads back a single InterviewScheduleModel,
        /// not a list.
        /// </summary>
        public async Task<WebApiResponse<InterviewScheduleModel>> SaveInterviewSchedule(List<InterviewScheduleModel> listInterviewSchedule)
        {
            return await _integrationManager.Post<List<InterviewScheduleModel>, InterviewScheduleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "InterviewSchedule/SaveInterviewSchedule",
                listInterviewSchedule,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        #endregion

        #region ResponsibleForEvaluationStages
        /// <summary>
        /// Posts a SecurityUserSearch to ResponsibleForEvaluationStages/GetAllSearch and returns a
        /// page of users with their evaluation-responsibility data.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ResponsibleForEvaluationStagesModel>>> GetAllUsersSearchEvaluationStages(SecurityUserSearch search)
        {
            return await _integrationManager.Post<SecurityUserSearch, PagingResult<ResponsibleForEvaluationStagesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "ResponsibleForEvaluationStages/GetAllSearch",
                search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sets one user's evaluation responsibility on or off and returns the API's int.
        /// </summary>
        public async Task<WebApiResponse<int>> ToggleUserEvaluationResponsibility(int userCode, bool isChecked)
        {
            // Here the dictionary becomes the PUT body, not query parameters. It goes in as the
            // TRequest of Put<Dictionary<string, object>, int>, so it is serialized with userCode
            // and isChecked as its two entries.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("userCode", userCode);
            parameters.Add("isChecked", isChecked);
            return await _integrationManager.Put<Dictionary<string, object>, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "ResponsibleForEvaluationStages",
                parameters,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region RecruitmentCommon
        /// <summary>
        /// Reads the killer-question status lookup (LookupModel list) from RecruitmentCommon. Like
        /// the other lookups below it takes no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetKillerQuestionStatus()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetKillerQuestionStatus",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the evaluation-status lookup list from RecruitmentCommon/GetEvaluationStatus.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetEvaluationStatus()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetEvaluationStatus",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the result-status lookup list from RecruitmentCommon/GetResultStatus.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetResultStatus()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetResultStatus",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns SymbolModel items rather than LookupModel, from RecruitmentCommon/GetSymbol.
        /// </summary>
        public async Task<WebApiResponse<IList<SymbolModel>>> GetSymbol()
        {
            return await _integrationManager.Get<IList<SymbolModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetSymbol",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the rating-number lookup list from RecruitmentCommon/GetRatingNumber.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetRatingNumber()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetRatingNumber",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the AI approval status lookup list from RecruitmentCommon/GetAiApprovalStatus.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetAiApprovalStatus()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetAiApprovalStatus",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads the recruit-job offer status lookup list from
        /// RecruitmentCommon/GetRecruitJobOfferStatus.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetRecruitJobOfferStatus()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentCommon/GetRecruitJobOfferStatus",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region Job
        /// <summary>
        /// Lists positions as JobCustomModel items from Job/GetAllPosition. This is a different
        /// element type from the JobModel used by the search and get-by-id calls.
        /// </summary>
        public async Task<WebApiResponse<List<JobCustomModel>>> GetAllPosition()
        {
            return await _integrationManager.Get<List<JobCustomModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "Job/GetAllPosition",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a QuickSearchModel to Job/GetAllSearch and returns a PagingResult page of
        /// JobModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobModel>>> GetAllPositionsearch(QuickSearchModel model)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<JobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"Job/GetAllSearch", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// The id is a string, not an int. It is passed as the single key on the Job route and
        /// returns one JobModel.
        /// </summary>
        public async Task<WebApiResponse<JobModel>> GetPositionById(string id)
        {
            return await _integrationManager.Get<JobModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "Job", id,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the JobModel to the Job route without a key, so the body alone identifies the
        /// position. The API answers with an int.
        /// </summary>
        public async Task<WebApiResponse<int>> EditPosition(JobModel model)
        {
            return await _integrationManager.Put<JobModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "Job", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region RecruitmentDashboard
        /// <summary>
        /// srchRecruitJobCode is int? and is passed directly as the key, so a null value reaches
        /// the single-key Get overload as null. It returns dashboard rows as
        /// List&lt;RecDashboardModel&gt;.
        /// </summary>
        public async Task<WebApiResponse<List<RecDashboardModel>>> GetAcceptedAndRejectedStatistics(int? srchRecruitJobCode)
        {
            return await _integrationManager.Get<List<RecDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetAcceptedAndRejectedStatistics", srchRecruitJobCode,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Sends the optional job and stage codes as named parameters; either may be null. It
        /// returns dashboard rows for acceptance and rejection within a stage.
        /// </summary>
        public async Task<WebApiResponse<List<RecDashboardModel>>> GetAcceptedAndRejectedInStageStatistics(int? srchRecruitJobCode, int? personalInterviewStagesCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("srchRecruitJobCode", srchRecruitJobCode);
            parameters.Add("personalInterviewStagesCode", personalInterviewStagesCode);
            return await _integrationManager.Get<List<RecDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetAcceptedAndRejectedInStageStatistics"
               , parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Passes the optional job code as the key, as in GetAcceptedAndRejectedStatistics, for the
        /// offer statistics.
        /// </summary>
        public async Task<WebApiResponse<List<RecDashboardModel>>> GetHaveOfferStatistics(int? srchRecruitJobCode)
        {
            return await _integrationManager.Get<List<RecDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetHaveOfferStatistics", srchRecruitJobCode,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Passes the optional job code as the key for the hired statistics.
        /// </summary>
        public async Task<WebApiResponse<List<RecDashboardModel>>> GetHiredStatistics(int? srchRecruitJobCode)
        {
            return await _integrationManager.Get<List<RecDashboardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetHiredStatistics", srchRecruitJobCode,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// srchFieldCode is required but srchRecruitJobCode may be null. Both are sent as named
        /// parameters, and the result is a list of candidates.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidatesWithJobOffer(int srchFieldCode, int? srchRecruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("srchFieldCode", srchFieldCode);
            parameters.Add("srchRecruitJobCode", srchRecruitJobCode);
            return await _integrationManager.Get<List<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetCandidatesWithJobOffer"
                , parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Uses the same two parameters as GetCandidatesWithJobOffer against the
        /// GetCandidateAcceptedAndRejectedInJobs action.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidateAcceptedAndRejectedInJobs(int srchFieldCode, int? srchRecruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("srchFieldCode", srchFieldCode);
            parameters.Add("srchRecruitJobCode", srchRecruitJobCode);
            return await _integrationManager.Get<List<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetCandidateAcceptedAndRejectedInJobs"
               , parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Uses the same two parameters, srchFieldCode and the optional srchRecruitJobCode, to list
        /// hired candidates.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidatesHired(int srchFieldCode, int? srchRecruitJobCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("srchFieldCode", srchFieldCode);
            parameters.Add("srchRecruitJobCode", srchRecruitJobCode);
            return await _integrationManager.Get<List<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetCandidatesHired"
            , parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// This call names the job parameter recruitJobCode, not srchRecruitJobCode as in its
        /// siblings. It also adds an optional personalInterviewStagesCode.
        /// </summary>
        public async Task<WebApiResponse<List<RecruitJobCandidatesModel>>> GetCandidateAcceptedAndRejectedInStage(int srchFieldCode, int? recruitJobCode, int? personalInterviewStagesCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("srchFieldCode", srchFieldCode);
            parameters.Add("recruitJobCode", recruitJobCode);
            parameters.Add("personalInterviewStagesCode", personalInterviewStagesCode);
            return await _integrationManager.Get<List<RecruitJobCandidatesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "RecruitmentDashboard/GetCandidateAcceptedAndRejectedInStage"
                ,
                parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion

        #region EvaluationInterviewStage
        /// <summary>
        /// Passes personalInterviewStageCode as the key and returns the stage name as a plain
        /// string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetPersonalInterviewStageName(int personalInterviewStageCode)
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationInterviewStage/GetPersonalInterviewStageName",
            personalInterviewStageCode, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Mirrors GetEvaluationParameterForInterviewStage, with the same optional
        /// parameterTypeCode and required stage code, but on the EvaluationInterviewStage
        /// controller. It returns a List rather than an IList.
        /// </summary>
        public async Task<WebApiResponse<List<EvaluationParameterModel>>> GetEvaluationInterviewStage(int? parameterTypeCode, int personalInterviewStageCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("parameterTypeCode", parameterTypeCode);
            parameters.Add("personalInterviewStageCode", personalInterviewStageCode);
            return await _integrationManager.Get<List<EvaluationParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationInterviewStage/GetEvaluationInterviewStage"
            , parameters, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs a list of EvaluationInterviewStageModel to the EvaluationInterviewStage root in
        /// one request and returns the API's int.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveEvaluationInterview(List<EvaluationInterviewStageModel> lstEvaluationInterviewStage)
        {
            return await _integrationManager.Post<List<EvaluationInterviewStageModel>, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationInterviewStage", lstEvaluationInterviewStage,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes by int id but reads back an int, unlike the bool-returning Remove methods
        /// elsewhere.
        /// </summary>
        public async Task<WebApiResponse<int>> RemoveEvaluationInterviewStage(int id)
        {
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "EvaluationInterviewStage", id,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion



        /// <summary>
        /// Creates a job-offer parameter by POSTing the model to JobOfferParameter.
        /// </summary>
        public async Task<WebApiResponse<JobOfferParameterModel>> AddJobOfferParameter(JobOfferParameterModel model)
        {
            return await _integrationManager.Post<JobOfferParameterModel, JobOfferParameterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOfferParameter", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the job-offer parameter keyed by model.JobOfferParameterCode, which must identify
        /// the existing row.
        /// </summary>
        public async Task<WebApiResponse<JobOfferParameterModel>> EditJobOfferParameter(JobOfferParameterModel model, object key)
        {
            return await _integrationManager.Put<JobOfferParameterModel, JobOfferParameterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOfferParameter", model, key: model.JobOfferParameterCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists every job-offer parameter from the bare JobOfferParameter route.
        /// GetActiveJobOfferParameters uses a separate action for the active subset.
        /// </summary>
        public async Task<WebApiResponse<IList<JobOfferParameterModel>>> GetJobOfferParameters()
        {
            return await _integrationManager.Get<IList<JobOfferParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameter",
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a QuickSearchModel to JobOfferParameter/GetJobOfferParameterSearch and returns one
        /// page.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobOfferParameterModel>>> GetJobOfferParameters_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<JobOfferParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameter/GetJobOfferParameterSearch",
                 search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one job-offer parameter by key.
        /// </summary>
        public async Task<WebApiResponse<JobOfferParameterModel>> GetJobOfferParameters(object key)
        {
            return await _integrationManager.Get<JobOfferParameterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameter", key,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the job-offer parameter identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJobOfferParameter(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameter", key, isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Returns an int from JobOfferParameter/GetMaxOrderNo for one parameter group, sent as
        /// jobOfferParameterGroupCode.
        /// </summary>
        public async Task<WebApiResponse<int>> GetMaxOrderNo(int jobOfferParameterGroupCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("jobOfferParameterGroupCode", jobOfferParameterGroupCode);
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOfferParameter/GetMaxOrderNo", parameters,
              isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        /// <summary>
        /// Posts a SearchSortingJobOfferParameterGroup and returns a page of parameters from the
        /// sorting-screen action.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobOfferParameterModel>>> SortingJobGroupParameter_Read(SearchSortingJobOfferParameterGroup searchSortingJobOfferParameterGroup)
        {
            return await _integrationManager.Post<SearchSortingJobOfferParameterGroup, PagingResult<JobOfferParameterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameter/SortingJobGroupParameter_Read", searchSortingJobOfferParameterGroup,
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// POSTs the full list of parameters to JobOfferParameter/UpdateSorting in one request and
        /// returns the API's int.
        /// </summary>
        public async Task<WebApiResponse<int>> UpdateJobParameterSort(List<JobOfferParameterModel> lstJobOfferParameter)
        {
            return
                await _integrationManager.Post<List<JobOfferParameterModel>, int>(
                    CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameter/UpdateSorting", lstJobOfferParameter, isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Creates a job-offer parameter group by POSTing the model to JobOfferParameterGroup.
        /// </summary>
        public async Task<WebApiResponse<JobOfferParameterGroupModel>> AddJobOfferParameterGroup(JobOfferParameterGroupModel model)
        {
            return await _integrationManager.Post<JobOfferParameterGroupModel, JobOfferParameterGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOfferParameterGroup", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the group keyed by model.JobOfferParameterGroupCode; that code must already
        /// identify the group.
        /// </summary>
        public async Task<WebApiResponse<JobOfferParameterGroupModel>> EditJobOfferParameterGroup(JobOfferParameterGroupModel model, object key)
        {
            return await _integrationManager.Put<JobOfferParameterGroupModel, JobOfferParameterGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobOfferParameterGroup", model, key: model.JobOfferParameterGroupCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists every job-offer parameter group from the bare route.
        /// </summary>
        public async Task<WebApiResponse<IList<JobOfferParameterGroupModel>>> GetJobOfferParameterGroups()
        {
            return await _integrationManager.Get<IList<JobOfferParameterGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameterGroup",
                isAppendCurrentCompanyQueryString: true, isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to JobOfferParameterGroup/GetJobOfferParameterGroupSearch and
        /// returns one page of groups.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobOfferParameterGroupModel>>> GetJobOfferParameterGroups_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<JobOfferParameterGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameterGroup/GetJobOfferParameterGroupSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one parameter group by key.
        /// </summary>
        public async Task<WebApiResponse<JobOfferParameterGroupModel>> GetJobOfferParameterGroups(object key)
        {
            return await _integrationManager.Get<JobOfferParameterGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameterGroup", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the parameter group identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJobOfferParameterGroup(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobOfferParameterGroup", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }
        #endregion




        /// <summary>
        /// Creates a job role by POSTing the model to JobRole.
        /// </summary>
        public async Task<WebApiResponse<JobRoleModel>> AddJobRole(JobRoleModel model)
        {
            return await _integrationManager.Post<JobRoleModel, JobRoleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobRole", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the job role keyed by model.JobRoleCode, so that property must be set to the row
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<JobRoleModel>> EditJobRole(JobRoleModel model, object key)
        {
            return await _integrationManager.Put<JobRoleModel, JobRoleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobRole", model, key: model.JobRoleCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists job roles from the bare JobRole route.
        /// </summary>
        public async Task<WebApiResponse<IList<JobRoleModel>>> GetJobRoles()
        {
            return await _integrationManager.Get<IList<JobRoleModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobRole",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts a QuickSearchModel to JobRole/GetJobRoleSearch and returns a page of roles.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobRoleModel>>> GetJobRoles_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<JobRoleModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobRole/GetJobRoleSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one job role by key.
        /// </summary>
        public async Task<WebApiResponse<JobRoleModel>> GetJobRoles(object key)
        {
            return await _integrationManager.Get<JobRoleModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobRole", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the job role identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJobRole(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobRole", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }





        /// <summary>
        /// Creates a job type by POSTing the model to JobType.
        /// </summary>
        public async Task<WebApiResponse<JobTypeModel>> AddJobType(JobTypeModel model)
        {
            return await _integrationManager.Post<JobTypeModel, JobTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobType", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the job type keyed by model.JobTypeCode, which must name the existing row.
        /// </summary>
        public async Task<WebApiResponse<JobTypeModel>> EditJobType(JobTypeModel model, object key)
        {
            return await _integrationManager.Put<JobTypeModel, JobTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobType", model, key: model.JobTypeCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists job types from the bare JobType route.
        /// </summary>
        public async Task<WebApiResponse<IList<JobTypeModel>>> GetJobTypes()
        {
            return await _integrationManager.Get<IList<JobTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobType",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to JobType/GetJobTypeSearch and returns a page of types.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobTypeModel>>> GetJobTypes_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<JobTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobType/GetJobTypeSearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one job type by key.
        /// </summary>
        public async Task<WebApiResponse<JobTypeModel>> GetJobTypes(object key)
        {
            return await _integrationManager.Get<JobTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobType", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the job type identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJobType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobType", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }




        #region JobCategory
        /// <summary>
        /// Creates a job category by POSTing the model to JobCategory.
        /// </summary>
        public async Task<WebApiResponse<JobCategoryModel>> AddJobCategory(JobCategoryModel model)
        {
            return await _integrationManager.Post<JobCategoryModel, JobCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobCategory", model,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// PUTs the category keyed by model.JobCategoryCode, which must identify the row being
        /// changed.
        /// </summary>
        public async Task<WebApiResponse<JobCategoryModel>> EditJobCategory(JobCategoryModel model, object key)
        {
            return await _integrationManager.Put<JobCategoryModel, JobCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobCategory", model, key: model.JobCategoryCode,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true,
                timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Lists job categories from the bare JobCategory route.
        /// </summary>
        public async Task<WebApiResponse<IList<JobCategoryModel>>> GetJobCategorys()
        {
            return await _integrationManager.Get<IList<JobCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobCategory",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Posts the search model to JobCategory/GetJobCategorySearch and returns one page of
        /// categories.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<JobCategoryModel>>> GetJobCategorys_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<JobCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobCategory/GetJobCategorySearch", search,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Fetches one job category by key.
        /// </summary>
        public async Task<WebApiResponse<JobCategoryModel>> GetJobCategorys(object key)
        {
            return await _integrationManager.Get<JobCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobCategory", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Deletes the job category identified by key and returns the API's bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJobCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), $"JobCategory", key,
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Although it sits on the JobCategory controller, this returns JobModel items (jobs)
        /// rather than categories.
        /// </summary>
        public async Task<WebApiResponse<IList<JobModel>>> GetAllJobsList()
        {
            return await _integrationManager.Get<IList<JobModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobCategory/GetAllJobsList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        /// <summary>
        /// Reads from the named action JobCategory/GetJobCategoryList, which is separate from the
        /// bare-route list returned by GetJobCategorys.
        /// </summary>
        public async Task<WebApiResponse<IList<JobCategoryModel>>> GetJobCategoryList()
        {
            return await _integrationManager.Get<IList<JobCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Recruitment), "JobCategory/GetJobCategoryList",
                isAppendCurrentCompanyQueryString: true,
                isAppendJWT: true, timeoutInMinute: null, isFixJsonObject: false);
        }

        #endregion
    }
}
