/*
 * Wraps a remote academic-workflow service. Every method makes exactly one awaited call on the
 * injected IIntegrationManager and returns its WebApiResponse unchanged. Each call targets the API
 * from CurrentUser.Client.GetApiByKey(ClientApi.Attend) plus a fixed route string. Most lookup
 * tables get a five-method block: list, fetch by key, add, edit and remove, which map to the
 * manager's Get, Get with key, Post, Put and Delete. Request blocks add paged searches that post a
 * RequestSearch body, detail and without-signature fetches, and per-type searches that send one
 * extra value in a dictionary. The only state is the manager property and a date-format constant,
 * nothing is cached between calls, and nothing is caught, so any exception from the manager
 * reaches the caller.
 */
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static ERPWeb.Helper.CommonHelper;

namespace ERPWeb.Areas.WFAcademic
{
    /// <summary>
    /// A thin pass-through. No method validates input, reshapes a result or retries, so any rule
    /// about required fields, allowed codes or empty results has to be enforced by the caller or by
    /// whatever sits behind the manager, not by this class.
    /// </summary>
    public class ApiWFAcademicService : IApiWFAcademicService
    {
        /// <summary>
        /// Pattern used only by GetSubContractGroupForEmployee to turn its date into text:
        /// two-digit month, two-digit day, four-digit year, then a 24-hour clock with seconds, so
        /// 2:07:09 PM becomes 14:07:09. In .NET custom format strings, '/' and ':' are
        /// culture-dependent separators, and ToString is called here without a culture. Under a
        /// culture whose separators differ, the emitted characters differ too.
        /// </summary>
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// The single collaborator every method routes through. It is a public property with a
        /// setter, so code outside the class can replace it after construction. Whatever instance
        /// is set when a method runs is the one that call uses.
        /// </summary>
        public IIntegrationManager _integrationManager { get; set; }
        public ApiWFAcademicService(IIntegrationManager integrationManager)
        {
            // Stores the argument as given with no null check. A null manager is not noticed until
            // the first service method dereferences it and throws NullReferenceException.
            _integrationManager = integrationManager;
        }
        #region WfCommon
        /// <summary>
        /// Returns track types for one employee and one request type. Both integers go into a
        /// dictionary handed to the manager's Get overload that accepts one, not into the route, so
        /// the route string is the same whatever the values are.
        /// </summary>
        public async Task<WebApiResponse<List<AcademicTrackTypeModel>>> GetAcademicTrackType(int employeeCode, int requestTypeId)
        {
            // The dictionary keys are the names the manager receives. Renaming 'employeeCode' or
            // 'requestTypeId' here changes what is sent, even if the C# parameter names stay the
            // same.
            var headers = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode } ,
                { "requestTypeId", requestTypeId }
            };
            // The API base is looked up again on every call through
            // CurrentUser.Client.GetApiByKey(ClientApi.Attend) rather than stored, so each call
            // uses whatever that lookup yields at that moment. The list comes back inside
            // WebApiResponse and is returned as is.
            return await _integrationManager.Get<List<AcademicTrackTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "WfCommon/GetAcademicTrackType", headers);
        }
        /// <summary>
        /// Same shape as GetAcademicTrackType but with a third filter, the request date. The date
        /// is converted to text before it goes into the dictionary rather than sent as a DateTime.
        /// </summary>
        public async Task<WebApiResponse<List<SubContractGroupModel>>> GetSubContractGroupForEmployee(int employeeCode, int requestTypeId, DateTime requestDate)
        {
            // Formatting with _dateTimeFormat fixes the order as month, day, year. For example,
            // month 3, day 5 at 09:30 gives text that starts 03/05 and ends 09:30:00; a day-first
            // reader would take it as 3 May. The separators still come from the current culture.
            var formatedRequestDate = requestDate.ToString(_dateTimeFormat);
            // Three entries, with the date already a string. The dictionary's values are typed
            // object, so the two ints and the string sit side by side.
            var headers = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode } ,
                { "requestTypeId", requestTypeId } ,
                { "requestDate", formatedRequestDate }
            };
            // Returns the sub-contract groups produced for these three inputs. This class neither
            // filters, sorts nor checks the list for emptiness.
            return await _integrationManager.Get<List<SubContractGroupModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "WfCommon/GetSubContractGroupForEmployee", headers);
        }
        /// <summary>
        /// Lists assignments for an employee within one sub-contract group. Both integers travel as
        /// dictionary entries and no date is involved, so _dateTimeFormat plays no part here.
        /// </summary>
        public async Task<WebApiResponse<List<AssignmentModel>>> GetAssignmentForEmployee(int employeeCode, int subContractGroupCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "employeeCode", employeeCode } ,
                { "subContractGroupCode", subContractGroupCode }
            };
            // Shares the Attend API and the WfCommon route prefix with the two lookups above it;
            // only the action name and the dictionary entries differ.
            return await _integrationManager.Get<List<AssignmentModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "WfCommon/GetAssignmentForEmployee", headers);
        }
        #endregion
        #region AcademicResearchProfileType
        /// <summary>
        /// List form of the profile-type lookup. There is no key and no dictionary, so the bare
        /// route AcademicResearchProfileType selects the whole collection, returned as an IList
        /// inside the response wrapper.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicResearchProfileTypeModel>>> GetAcademicResearchProfileType()
        {
            return await _integrationManager.Get<IList<AcademicResearchProfileTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileType");
        }

        /// <summary>
        /// Overload taking an object key. The key goes to the manager untouched, so any type
        /// compiles here, and this class does not check that it is the kind of code the route
        /// expects.
        /// </summary>
        public async Task<WebApiResponse<AcademicResearchProfileTypeModel>> GetAcademicResearchProfileType(object key)
        {
            return await _integrationManager.Get<AcademicResearchProfileTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileType", key);
        }

        public async Task<WebApiResponse<AcademicResearchProfileTypeModel>> AddAcademicResearchProfileType(AcademicResearchProfileTypeModel model)
        {
            // Posts the model as the body and is typed to read an AcademicResearchProfileTypeModel
            // back. No code is read from the model for an add, unlike the edit below.
            return await _integrationManager.Post<AcademicResearchProfileTypeModel, AcademicResearchProfileTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileType", model);
        }

        /// <summary>
        /// The id handed to Put is model.ResearchProfileTypeCode; the key argument does not reach
        /// the call. To update a row, the model must already carry that row's code, because
        /// whatever code the model holds is the one targeted, whatever key was passed.
        /// </summary>
        public async Task<WebApiResponse<AcademicResearchProfileTypeModel>> EditAcademicResearchProfileType(AcademicResearchProfileTypeModel model, object key)
        {
            return await _integrationManager.Put<AcademicResearchProfileTypeModel, AcademicResearchProfileTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileType", model, model.ResearchProfileTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicResearchProfileType(object key)
        {
            // Removes by the key the caller passes, so add, edit and remove each take the
            // identifier from a different place: none, the model, the argument. The result is
            // typed bool and wrapped like every other result.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileType", key);
        }
        #endregion
        #region AcademicAgencyNature
        /// <summary>
        /// Same five-method pattern against route AcademicAgencyNature. Apart from the model type,
        /// the route string is the only thing that differs between such blocks, so a mistyped route
        /// sends every call in the block elsewhere.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicAgencyNatureModel>>> GetAcademicAgencyNature()
        {
            return await _integrationManager.Get<IList<AcademicAgencyNatureModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyNature");
        }

        public async Task<WebApiResponse<AcademicAgencyNatureModel>> GetAcademicAgencyNature(object key)
        {
            return await _integrationManager.Get<AcademicAgencyNatureModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyNature", key);
        }

        public async Task<WebApiResponse<AcademicAgencyNatureModel>> AddAcademicAgencyNature(AcademicAgencyNatureModel model)
        {
            return await _integrationManager.Post<AcademicAgencyNatureModel, AcademicAgencyNatureModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyNature", model);
        }

        /// <summary>
        /// Put takes its id from model.AgencyNatureCode, and the key argument does not reach the
        /// call. The code must be set on the model before editing.
        /// </summary>
        public async Task<WebApiResponse<AcademicAgencyNatureModel>> EditAcademicAgencyNature(AcademicAgencyNatureModel model, object key)
        {
            return await _integrationManager.Put<AcademicAgencyNatureModel, AcademicAgencyNatureModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyNature", model, model.AgencyNatureCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicAgencyNature(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyNature", key);
        }
        #endregion
        #region AcademicAgencyType
        public async Task<WebApiResponse<IList<AcademicAgencyTypeModel>>> GetAcademicAgencyType()
        {
            return await _integrationManager.Get<IList<AcademicAgencyTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyType");
        }

        /// <summary>
        /// Fetches one agency type. It uses the same route as the list call; the extra key argument
        /// is what selects the single-record Get overload on the manager.
        /// </summary>
        public async Task<WebApiResponse<AcademicAgencyTypeModel>> GetAcademicAgencyType(object key)
        {
            return await _integrationManager.Get<AcademicAgencyTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyType", key);
        }

        public async Task<WebApiResponse<AcademicAgencyTypeModel>> AddAcademicAgencyType(AcademicAgencyTypeModel model)
        {
            return await _integrationManager.Post<AcademicAgencyTypeModel, AcademicAgencyTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyType", model);
        }

        /// <summary>
        /// The update targets model.AgencyTypeCode, not the key parameter, so keep that property
        /// filled when building the model for an edit.
        /// </summary>
        public async Task<WebApiResponse<AcademicAgencyTypeModel>> EditAcademicAgencyType(AcademicAgencyTypeModel model, object key)
        {
            return await _integrationManager.Put<AcademicAgencyTypeModel, AcademicAgencyTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyType", model, model.AgencyTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicAgencyType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAgencyType", key);
        }
        #endregion
        #region AcademicAwardType
        public async Task<WebApiResponse<IList<AcademicAwardTypeModel>>> GetAcademicAwardType()
        {
            return await _integrationManager.Get<IList<AcademicAwardTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardType");
        }

        public async Task<WebApiResponse<AcademicAwardTypeModel>> GetAcademicAwardType(object key)
        {
            return await _integrationManager.Get<AcademicAwardTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardType", key);
        }

        /// <summary>
        /// Adds an award type by posting to AcademicAwardType. Nothing here reads or requires
        /// AwardTypeCode before the add; any rule about it is left to the receiving side.
        /// </summary>
        public async Task<WebApiResponse<AcademicAwardTypeModel>> AddAcademicAwardType(AcademicAwardTypeModel model)
        {
            return await _integrationManager.Post<AcademicAwardTypeModel, AcademicAwardTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardType", model);
        }

        /// <summary>
        /// The edit targets model.AwardTypeCode; the separate key argument is not part of the Put.
        /// </summary>
        public async Task<WebApiResponse<AcademicAwardTypeModel>> EditAcademicAwardType(AcademicAwardTypeModel model, object key)
        {
            return await _integrationManager.Put<AcademicAwardTypeModel, AcademicAwardTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardType", model, model.AwardTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicAwardType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardType", key);
        }
        #endregion
        #region AcademicBeneficiaryType
        public async Task<WebApiResponse<IList<AcademicBeneficiaryTypeModel>>> GetAcademicBeneficiaryType()
        {
            return await _integrationManager.Get<IList<AcademicBeneficiaryTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicBeneficiaryType");
        }

        /// <summary>
        /// Single beneficiary type by key. An object key of any type is forwarded as is, so a
        /// caller passing a string where an int code is expected only finds out from the response.
        /// </summary>
        public async Task<WebApiResponse<AcademicBeneficiaryTypeModel>> GetAcademicBeneficiaryType(object key)
        {
            return await _integrationManager.Get<AcademicBeneficiaryTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicBeneficiaryType", key);
        }

        public async Task<WebApiResponse<AcademicBeneficiaryTypeModel>> AddAcademicBeneficiaryType(AcademicBeneficiaryTypeModel model)
        {
            return await _integrationManager.Post<AcademicBeneficiaryTypeModel, AcademicBeneficiaryTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicBeneficiaryType", model);
        }

        public async Task<WebApiResponse<AcademicBeneficiaryTypeModel>> EditAcademicBeneficiaryType(AcademicBeneficiaryTypeModel model, object key)
        {
            // The Put is keyed by model.BeneficiaryTypeCode. Two models with the same code update
            // the same row, whatever key each caller supplied.
            return await _integrationManager.Put<AcademicBeneficiaryTypeModel, AcademicBeneficiaryTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicBeneficiaryType", model, model.BeneficiaryTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicBeneficiaryType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicBeneficiaryType", key);
        }
        #endregion
        #region AcademicScientificActivityType
        public async Task<WebApiResponse<IList<AcademicScientificActivityTypeModel>>> GetAcademicScientificActivityType()
        {
            return await _integrationManager.Get<IList<AcademicScientificActivityTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityType");
        }

        /// <summary>
        /// Returns one scientific activity type. Like every getter here, nothing is cached, so
        /// repeated calls go to the manager each time.
        /// </summary>
        public async Task<WebApiResponse<AcademicScientificActivityTypeModel>> GetAcademicScientificActivityType(object key)
        {
            return await _integrationManager.Get<AcademicScientificActivityTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityType", key);
        }

        public async Task<WebApiResponse<AcademicScientificActivityTypeModel>> AddAcademicScientificActivityType(AcademicScientificActivityTypeModel model)
        {
            return await _integrationManager.Post<AcademicScientificActivityTypeModel, AcademicScientificActivityTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityType", model);
        }

        public async Task<WebApiResponse<AcademicScientificActivityTypeModel>> EditAcademicScientificActivityType(AcademicScientificActivityTypeModel model, object key)
        {
            // The identifier for the update is model.ScientificActivityTypeCode; the key argument
            // is not passed on.
            return await _integrationManager.Put<AcademicScientificActivityTypeModel, AcademicScientificActivityTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityType", model, model.ScientificActivityTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicScientificActivityType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityType", key);
        }
        #endregion
        #region AcademicSemester
        /// <summary>
        /// Lists semesters from route AcademicSemester. An empty table arrives as whatever the
        /// manager deserializes and is handed back without a check.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicSemesterModel>>> GetAcademicSemester()
        {
            return await _integrationManager.Get<IList<AcademicSemesterModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSemester");
        }

        public async Task<WebApiResponse<AcademicSemesterModel>> GetAcademicSemester(object key)
        {
            return await _integrationManager.Get<AcademicSemesterModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSemester", key);
        }

        public async Task<WebApiResponse<AcademicSemesterModel>> AddAcademicSemester(AcademicSemesterModel model)
        {
            return await _integrationManager.Post<AcademicSemesterModel, AcademicSemesterModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSemester", model);
        }

        public async Task<WebApiResponse<AcademicSemesterModel>> EditAcademicSemester(AcademicSemesterModel model, object key)
        {
            // The edit uses model.SemesterCode as the id, so a model whose code is still its
            // default value targets that default code.
            return await _integrationManager.Put<AcademicSemesterModel, AcademicSemesterModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSemester", model, model.SemesterCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicSemester(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSemester", key);
        }
        #endregion
        #region AcademicSponserRole
        /// <summary>
        /// Route and model keep the spelling Sponser. The route string must match the endpoint
        /// exactly, so it cannot be corrected to another spelling here alone.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicSponserRoleModel>>> GetAcademicSponserRole()
        {
            return await _integrationManager.Get<IList<AcademicSponserRoleModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRole");
        }

        public async Task<WebApiResponse<AcademicSponserRoleModel>> GetAcademicSponserRole(object key)
        {
            return await _integrationManager.Get<AcademicSponserRoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRole", key);
        }

        public async Task<WebApiResponse<AcademicSponserRoleModel>> AddAcademicSponserRole(AcademicSponserRoleModel model)
        {
            return await _integrationManager.Post<AcademicSponserRoleModel, AcademicSponserRoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRole", model);
        }

        public async Task<WebApiResponse<AcademicSponserRoleModel>> EditAcademicSponserRole(AcademicSponserRoleModel model, object key)
        {
            // The Put id is model.SponserRoleCode; the key parameter does not reach the manager.
            return await _integrationManager.Put<AcademicSponserRoleModel, AcademicSponserRoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRole", model, model.SponserRoleCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicSponserRole(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRole", key);
        }
        #endregion
        #region AcademicSubmissionStatus
        public async Task<WebApiResponse<IList<AcademicSubmissionStatusModel>>> GetAcademicSubmissionStatus()
        {
            return await _integrationManager.Get<IList<AcademicSubmissionStatusModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSubmissionStatus");
        }

        public async Task<WebApiResponse<AcademicSubmissionStatusModel>> GetAcademicSubmissionStatus(object key)
        {
            return await _integrationManager.Get<AcademicSubmissionStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSubmissionStatus", key);
        }

        /// <summary>
        /// Posts a new submission status and is typed to read the same model type back from the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<AcademicSubmissionStatusModel>> AddAcademicSubmissionStatus(AcademicSubmissionStatusModel model)
        {
            return await _integrationManager.Post<AcademicSubmissionStatusModel, AcademicSubmissionStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSubmissionStatus", model);
        }

        public async Task<WebApiResponse<AcademicSubmissionStatusModel>> EditAcademicSubmissionStatus(AcademicSubmissionStatusModel model, object key)
        {
            // The update is addressed by model.SubmissionStatusCode rather than by the key
            // argument.
            return await _integrationManager.Put<AcademicSubmissionStatusModel, AcademicSubmissionStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSubmissionStatus", model, model.SubmissionStatusCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicSubmissionStatus(object key)
        {
            // Deletes the submission status identified by key; a bool result inside the wrapper is
            // all the caller gets back.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSubmissionStatus", key);
        }
        #endregion
        #region AcademicThesisType
        public async Task<WebApiResponse<IList<AcademicThesisTypeModel>>> GetAcademicThesisType()
        {
            return await _integrationManager.Get<IList<AcademicThesisTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicThesisType");
        }

        /// <summary>
        /// Single thesis type by key, using the same route as the list overload above.
        /// </summary>
        public async Task<WebApiResponse<AcademicThesisTypeModel>> GetAcademicThesisType(object key)
        {
            return await _integrationManager.Get<AcademicThesisTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicThesisType", key);
        }

        public async Task<WebApiResponse<AcademicThesisTypeModel>> AddAcademicThesisType(AcademicThesisTypeModel model)
        {
            return await _integrationManager.Post<AcademicThesisTypeModel, AcademicThesisTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicThesisType", model);
        }

        public async Task<WebApiResponse<AcademicThesisTypeModel>> EditAcademicThesisType(AcademicThesisTypeModel model, object key)
        {
            // The id is taken from model.ThesisTypeCode. Callers that pass a key but leave the
            // model's code unset update whatever that unset code refers to.
            return await _integrationManager.Put<AcademicThesisTypeModel, AcademicThesisTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicThesisType", model, model.ThesisTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicThesisType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicThesisType", key);
        }
        #endregion
        #region AcademicRelevanceType
        /// <summary>
        /// Lists relevance types; no arguments, no dictionary, just the route
        /// AcademicRelevanceType.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicRelevanceTypeModel>>> GetAcademicRelevanceType()
        {
            return await _integrationManager.Get<IList<AcademicRelevanceTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRelevanceType");
        }

        public async Task<WebApiResponse<AcademicRelevanceTypeModel>> GetAcademicRelevanceType(object key)
        {
            return await _integrationManager.Get<AcademicRelevanceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRelevanceType", key);
        }

        public async Task<WebApiResponse<AcademicRelevanceTypeModel>> AddAcademicRelevanceType(AcademicRelevanceTypeModel model)
        {
            return await _integrationManager.Post<AcademicRelevanceTypeModel, AcademicRelevanceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRelevanceType", model);
        }

        public async Task<WebApiResponse<AcademicRelevanceTypeModel>> EditAcademicRelevanceType(AcademicRelevanceTypeModel model, object key)
        {
            // The update targets model.RelevanceTypeCode; key is not sent.
            return await _integrationManager.Put<AcademicRelevanceTypeModel, AcademicRelevanceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRelevanceType", model, model.RelevanceTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicRelevanceType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRelevanceType", key);
        }
        #endregion
        #region AcademicCoExtraCurricularLocation
        /// <summary>
        /// The method names shorten the type to CoExtraCL, but the route is the full
        /// AcademicCoExtraCurricularLocation. Search for the route string, not the method name, to
        /// trace the endpoint.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicCoExtraCurricularLocationModel>>> GetAcademicCoExtraCL()
        {
            return await _integrationManager.Get<IList<AcademicCoExtraCurricularLocationModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularLocation");
        }

        public async Task<WebApiResponse<AcademicCoExtraCurricularLocationModel>> GetAcademicCoExtraCL(object key)
        {
            return await _integrationManager.Get<AcademicCoExtraCurricularLocationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularLocation", key);
        }

        public async Task<WebApiResponse<AcademicCoExtraCurricularLocationModel>> AddAcademicCoExtraCL(AcademicCoExtraCurricularLocationModel model)
        {
            return await _integrationManager.Post<AcademicCoExtraCurricularLocationModel, AcademicCoExtraCurricularLocationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularLocation", model);
        }

        public async Task<WebApiResponse<AcademicCoExtraCurricularLocationModel>> EditAcademicCoExtraCL(AcademicCoExtraCurricularLocationModel model, object key)
        {
            // The Put id comes from model.CoExtraCurricularLocationCode, not from the key
            // argument.
            return await _integrationManager.Put<AcademicCoExtraCurricularLocationModel, AcademicCoExtraCurricularLocationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularLocation", model, model.CoExtraCurricularLocationCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCoExtraCL(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularLocation", key);
        }
        #endregion
        #region AcademicCommitteeAuthorization
        public async Task<WebApiResponse<IList<AcademicCommitteeAuthorizationModel>>> GetAcademicCommitteeAuthorization()
        {
            return await _integrationManager.Get<IList<AcademicCommitteeAuthorizationModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeAuthorization");
        }

        public async Task<WebApiResponse<AcademicCommitteeAuthorizationModel>> GetAcademicCommitteeAuthorization(object key)
        {
            return await _integrationManager.Get<AcademicCommitteeAuthorizationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeAuthorization", key);
        }

        /// <summary>
        /// Adds a committee authorization with the model as the Post body. The result type equals
        /// the input type, as in every lookup block.
        /// </summary>
        public async Task<WebApiResponse<AcademicCommitteeAuthorizationModel>> AddAcademicCommitteeAuthorization(AcademicCommitteeAuthorizationModel model)
        {
            return await _integrationManager.Post<AcademicCommitteeAuthorizationModel, AcademicCommitteeAuthorizationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeAuthorization", model);
        }

        public async Task<WebApiResponse<AcademicCommitteeAuthorizationModel>> EditAcademicCommitteeAuthorization(AcademicCommitteeAuthorizationModel model, object key)
        {
            // The edit is addressed by model.CommitteeAuthorizationCode; the key argument does not
            // reach the call.
            return await _integrationManager.Put<AcademicCommitteeAuthorizationModel, AcademicCommitteeAuthorizationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeAuthorization", model, model.CommitteeAuthorizationCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCommitteeAuthorization(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeAuthorization", key);
        }
        #endregion
        #region AcademicCommitteeCategory
        public async Task<WebApiResponse<IList<AcademicCommitteeCategoryModel>>> GetAcademicCommitteeCategory()
        {
            return await _integrationManager.Get<IList<AcademicCommitteeCategoryModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeCategory");
        }

        public async Task<WebApiResponse<AcademicCommitteeCategoryModel>> GetAcademicCommitteeCategory(object key)
        {
            return await _integrationManager.Get<AcademicCommitteeCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeCategory", key);
        }

        public async Task<WebApiResponse<AcademicCommitteeCategoryModel>> AddAcademicCommitteeCategory(AcademicCommitteeCategoryModel model)
        {
            return await _integrationManager.Post<AcademicCommitteeCategoryModel, AcademicCommitteeCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeCategory", model);
        }

        public async Task<WebApiResponse<AcademicCommitteeCategoryModel>> EditAcademicCommitteeCategory(AcademicCommitteeCategoryModel model, object key)
        {
            // Put uses model.CommitteeCategoryCode as the record id.
            return await _integrationManager.Put<AcademicCommitteeCategoryModel, AcademicCommitteeCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeCategory", model, model.CommitteeCategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCommitteeCategory(object key)
        {
            // Removes a committee category by the caller's key. This is the only member of the
            // block besides the single Get that forwards its key argument.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeCategory", key);
        }
        #endregion
        #region AcademicCommitteeLevel
        public async Task<WebApiResponse<IList<AcademicCommitteeLevelModel>>> GetAcademicCommitteeLevel()
        {
            return await _integrationManager.Get<IList<AcademicCommitteeLevelModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeLevel");
        }

        /// <summary>
        /// One committee level by key from route AcademicCommitteeLevel.
        /// </summary>
        public async Task<WebApiResponse<AcademicCommitteeLevelModel>> GetAcademicCommitteeLevel(object key)
        {
            return await _integrationManager.Get<AcademicCommitteeLevelModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeLevel", key);
        }

        public async Task<WebApiResponse<AcademicCommitteeLevelModel>> AddAcademicCommitteeLevel(AcademicCommitteeLevelModel model)
        {
            return await _integrationManager.Post<AcademicCommitteeLevelModel, AcademicCommitteeLevelModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeLevel", model);
        }

        public async Task<WebApiResponse<AcademicCommitteeLevelModel>> EditAcademicCommitteeLevel(AcademicCommitteeLevelModel model, object key)
        {
            // The update targets model.CommitteeLevelCode, so that property must hold the row's
            // code before the call.
            return await _integrationManager.Put<AcademicCommitteeLevelModel, AcademicCommitteeLevelModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeLevel", model, model.CommitteeLevelCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCommitteeLevel(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeLevel", key);
        }
        #endregion
        #region AcademicCommitteeRole
        public async Task<WebApiResponse<IList<AcademicCommitteeRoleModel>>> GetAcademicCommitteeRole()
        {
            return await _integrationManager.Get<IList<AcademicCommitteeRoleModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRole");
        }

        public async Task<WebApiResponse<AcademicCommitteeRoleModel>> GetAcademicCommitteeRole(object key)
        {
            return await _integrationManager.Get<AcademicCommitteeRoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRole", key);
        }

        /// <summary>
        /// Posts a new committee role; the body is the full model as supplied.
        /// </summary>
        public async Task<WebApiResponse<AcademicCommitteeRoleModel>> AddAcademicCommitteeRole(AcademicCommitteeRoleModel model)
        {
            return await _integrationManager.Post<AcademicCommitteeRoleModel, AcademicCommitteeRoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRole", model);
        }

        public async Task<WebApiResponse<AcademicCommitteeRoleModel>> EditAcademicCommitteeRole(AcademicCommitteeRoleModel model, object key)
        {
            // The id sent to Put is model.CommitteeRoleCode; key is not used for addressing.
            return await _integrationManager.Put<AcademicCommitteeRoleModel, AcademicCommitteeRoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRole", model, model.CommitteeRoleCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCommitteeRole(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRole", key);
        }
        #endregion
        #region AcademicCommitteeType
        /// <summary>
        /// Lists committee types. The route has no sub-path, unlike the request blocks further down
        /// that add action names.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicCommitteeTypeModel>>> GetAcademicCommitteeType()
        {
            return await _integrationManager.Get<IList<AcademicCommitteeTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeType");
        }

        public async Task<WebApiResponse<AcademicCommitteeTypeModel>> GetAcademicCommitteeType(object key)
        {
            return await _integrationManager.Get<AcademicCommitteeTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeType", key);
        }

        public async Task<WebApiResponse<AcademicCommitteeTypeModel>> AddAcademicCommitteeType(AcademicCommitteeTypeModel model)
        {
            return await _integrationManager.Post<AcademicCommitteeTypeModel, AcademicCommitteeTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeType", model);
        }

        public async Task<WebApiResponse<AcademicCommitteeTypeModel>> EditAcademicCommitteeType(AcademicCommitteeTypeModel model, object key)
        {
            // The edit is addressed by model.CommitteeTypeCode.
            return await _integrationManager.Put<AcademicCommitteeTypeModel, AcademicCommitteeTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeType", model, model.CommitteeTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCommitteeType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeType", key);
        }
        #endregion
        #region AcademicCourseLevel
        public async Task<WebApiResponse<IList<AcademicCourseLevelModel>>> GetAcademicCourseLevel()
        {
            return await _integrationManager.Get<IList<AcademicCourseLevelModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCourseLevel");
        }

        public async Task<WebApiResponse<AcademicCourseLevelModel>> GetAcademicCourseLevel(object key)
        {
            return await _integrationManager.Get<AcademicCourseLevelModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCourseLevel", key);
        }

        public async Task<WebApiResponse<AcademicCourseLevelModel>> AddAcademicCourseLevel(AcademicCourseLevelModel model)
        {
            return await _integrationManager.Post<AcademicCourseLevelModel, AcademicCourseLevelModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCourseLevel", model);
        }

        public async Task<WebApiResponse<AcademicCourseLevelModel>> EditAcademicCourseLevel(AcademicCourseLevelModel model, object key)
        {
            // The id here is model.LevelCode, a property name that does not repeat the route's
            // wording the way most other blocks do; check the model, not the pattern, when
            // changing it.
            return await _integrationManager.Put<AcademicCourseLevelModel, AcademicCourseLevelModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCourseLevel", model, model.LevelCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCourseLevel(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCourseLevel", key);
        }
        #endregion
        #region AcademicCurricularActivityType
        public async Task<WebApiResponse<IList<AcademicCurricularActivityTypeModel>>> GetAcademicCurricularActivityType()
        {
            return await _integrationManager.Get<IList<AcademicCurricularActivityTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityType");
        }

        public async Task<WebApiResponse<AcademicCurricularActivityTypeModel>> GetAcademicCurricularActivityType(object key)
        {
            return await _integrationManager.Get<AcademicCurricularActivityTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityType", key);
        }

        public async Task<WebApiResponse<AcademicCurricularActivityTypeModel>> AddAcademicCurricularActivityType(AcademicCurricularActivityTypeModel model)
        {
            return await _integrationManager.Post<AcademicCurricularActivityTypeModel, AcademicCurricularActivityTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityType", model);
        }

        public async Task<WebApiResponse<AcademicCurricularActivityTypeModel>> EditAcademicCurricularActivityType(AcademicCurricularActivityTypeModel model, object key)
        {
            // The Put id is model.CurricularActivityTypeCode; the key argument is left out of the
            // call.
            return await _integrationManager.Put<AcademicCurricularActivityTypeModel, AcademicCurricularActivityTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityType", model, model.CurricularActivityTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCurricularActivityType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityType", key);
        }
        #endregion
        #region AcademicCurricularActivityCategory
        public async Task<WebApiResponse<IList<AcademicCurricularActivityCategoryModel>>> GetAcademicCurricularActivityCategory()
        {
            return await _integrationManager.Get<IList<AcademicCurricularActivityCategoryModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityCategory");
        }

        public async Task<WebApiResponse<AcademicCurricularActivityCategoryModel>> GetAcademicCurricularActivityCategory(object key)
        {
            return await _integrationManager.Get<AcademicCurricularActivityCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityCategory", key);
        }

        public async Task<WebApiResponse<AcademicCurricularActivityCategoryModel>> AddAcademicCurricularActivityCategory(AcademicCurricularActivityCategoryModel model)
        {
            return await _integrationManager.Post<AcademicCurricularActivityCategoryModel, AcademicCurricularActivityCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityCategory", model);
        }

        public async Task<WebApiResponse<AcademicCurricularActivityCategoryModel>> EditAcademicCurricularActivityCategory(AcademicCurricularActivityCategoryModel model, object key)
        {
            // The update targets model.CurricularActivityCategoryCode rather than the key
            // argument.
            return await _integrationManager.Put<AcademicCurricularActivityCategoryModel, AcademicCurricularActivityCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityCategory", model, model.CurricularActivityCategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicCurricularActivityCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCurricularActivityCategory", key);
        }
        #endregion
        #region AcademicFundStatus
        /// <summary>
        /// Lists fund statuses from route AcademicFundStatus, returned as an IList inside the
        /// response wrapper.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicFundStatusModel>>> GetAcademicFundStatus()
        {
            return await _integrationManager.Get<IList<AcademicFundStatusModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicFundStatus");
        }

        public async Task<WebApiResponse<AcademicFundStatusModel>> GetAcademicFundStatus(object key)
        {
            return await _integrationManager.Get<AcademicFundStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicFundStatus", key);
        }

        public async Task<WebApiResponse<AcademicFundStatusModel>> AddAcademicFundStatus(AcademicFundStatusModel model)
        {
            return await _integrationManager.Post<AcademicFundStatusModel, AcademicFundStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicFundStatus", model);
        }

        public async Task<WebApiResponse<AcademicFundStatusModel>> EditAcademicFundStatus(AcademicFundStatusModel model, object key)
        {
            // The edit is addressed by model.FundStatusCode.
            return await _integrationManager.Put<AcademicFundStatusModel, AcademicFundStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicFundStatus", model, model.FundStatusCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicFundStatus(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicFundStatus", key);
        }
        #endregion
        #region AcademicInstitute
        /// <summary>
        /// Lists institutes. Each entry's InstituteCode is the property the edit below uses as its
        /// id.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicInstituteModel>>> GetAcademicInstitute()
        {
            return await _integrationManager.Get<IList<AcademicInstituteModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicInstitute");
        }

        public async Task<WebApiResponse<AcademicInstituteModel>> GetAcademicInstitute(object key)
        {
            return await _integrationManager.Get<AcademicInstituteModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicInstitute", key);
        }

        public async Task<WebApiResponse<AcademicInstituteModel>> AddAcademicInstitute(AcademicInstituteModel model)
        {
            return await _integrationManager.Post<AcademicInstituteModel, AcademicInstituteModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicInstitute", model);
        }

        public async Task<WebApiResponse<AcademicInstituteModel>> EditAcademicInstitute(AcademicInstituteModel model, object key)
        {
            // The Put id is model.InstituteCode; key is not forwarded.
            return await _integrationManager.Put<AcademicInstituteModel, AcademicInstituteModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicInstitute", model, model.InstituteCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicInstitute(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicInstitute", key);
        }
        #endregion
        #region AcademicLogistic
        public async Task<WebApiResponse<IList<AcademicLogisticModel>>> GetAcademicLogistic()
        {
            return await _integrationManager.Get<IList<AcademicLogisticModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicLogistic");
        }

        public async Task<WebApiResponse<AcademicLogisticModel>> GetAcademicLogistic(object key)
        {
            return await _integrationManager.Get<AcademicLogisticModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicLogistic", key);
        }

        public async Task<WebApiResponse<AcademicLogisticModel>> AddAcademicLogistic(AcademicLogisticModel model)
        {
            return await _integrationManager.Post<AcademicLogisticModel, AcademicLogisticModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicLogistic", model);
        }

        public async Task<WebApiResponse<AcademicLogisticModel>> EditAcademicLogistic(AcademicLogisticModel model, object key)
        {
            // The update targets model.LogisticCode; key plays no part in it.
            return await _integrationManager.Put<AcademicLogisticModel, AcademicLogisticModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicLogistic", model, model.LogisticCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicLogistic(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicLogistic", key);
        }
        #endregion
        #region AcademicSchoolTitleType
        public async Task<WebApiResponse<IList<AcademicSchoolTitleTypeModel>>> GetAcademicSchoolTitleType()
        {
            return await _integrationManager.Get<IList<AcademicSchoolTitleTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSchoolTitleType");
        }

        public async Task<WebApiResponse<AcademicSchoolTitleTypeModel>> GetAcademicSchoolTitleType(object key)
        {
            return await _integrationManager.Get<AcademicSchoolTitleTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSchoolTitleType", key);
        }

        public async Task<WebApiResponse<AcademicSchoolTitleTypeModel>> AddAcademicSchoolTitleType(AcademicSchoolTitleTypeModel model)
        {
            return await _integrationManager.Post<AcademicSchoolTitleTypeModel, AcademicSchoolTitleTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSchoolTitleType", model);
        }

        public async Task<WebApiResponse<AcademicSchoolTitleTypeModel>> EditAcademicSchoolTitleType(AcademicSchoolTitleTypeModel model, object key)
        {
            // The id sent with the edit is model.SchoolTitleTypeCode.
            return await _integrationManager.Put<AcademicSchoolTitleTypeModel, AcademicSchoolTitleTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSchoolTitleType", model, model.SchoolTitleTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicSchoolTitleType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSchoolTitleType", key);
        }
        #endregion
        #region AcademicProgramTitleType
        public async Task<WebApiResponse<IList<AcademicProgramTitleTypeModel>>> GetAcademicProgramTitleType()
        {
            return await _integrationManager.Get<IList<AcademicProgramTitleTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProgramTitleType");
        }

        public async Task<WebApiResponse<AcademicProgramTitleTypeModel>> GetAcademicProgramTitleType(object key)
        {
            return await _integrationManager.Get<AcademicProgramTitleTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProgramTitleType", key);
        }

        public async Task<WebApiResponse<AcademicProgramTitleTypeModel>> AddAcademicProgramTitleType(AcademicProgramTitleTypeModel model)
        {
            return await _integrationManager.Post<AcademicProgramTitleTypeModel, AcademicProgramTitleTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProgramTitleType", model);
        }

        public async Task<WebApiResponse<AcademicProgramTitleTypeModel>> EditAcademicProgramTitleType(AcademicProgramTitleTypeModel model, object key)
        {
            // The update is addressed by model.ProgramTitleTypeCode rather than the key argument.
            return await _integrationManager.Put<AcademicProgramTitleTypeModel, AcademicProgramTitleTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProgramTitleType", model, model.ProgramTitleTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicProgramTitleType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProgramTitleType", key);
        }
        #endregion
        #region AcademicNURole
        /// <summary>
        /// The route AcademicNURole is used verbatim for all five calls in this block.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicNURoleModel>>> GetAcademicNURole()
        {
            return await _integrationManager.Get<IList<AcademicNURoleModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicNURole");
        }

        public async Task<WebApiResponse<AcademicNURoleModel>> GetAcademicNURole(object key)
        {
            return await _integrationManager.Get<AcademicNURoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicNURole", key);
        }

        public async Task<WebApiResponse<AcademicNURoleModel>> AddAcademicNURole(AcademicNURoleModel model)
        {
            return await _integrationManager.Post<AcademicNURoleModel, AcademicNURoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicNURole", model);
        }

        public async Task<WebApiResponse<AcademicNURoleModel>> EditAcademicNURole(AcademicNURoleModel model, object key)
        {
            // The Put id is model.NURoleCode.
            return await _integrationManager.Put<AcademicNURoleModel, AcademicNURoleModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicNURole", model, model.NURoleCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicNURole(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicNURole", key);
        }
        #endregion
        #region AcademicOutcomeType
        public async Task<WebApiResponse<IList<AcademicOutcomeTypeModel>>> GetAcademicOutcomeType()
        {
            return await _integrationManager.Get<IList<AcademicOutcomeTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOutcomeType");
        }

        public async Task<WebApiResponse<AcademicOutcomeTypeModel>> GetAcademicOutcomeType(object key)
        {
            return await _integrationManager.Get<AcademicOutcomeTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOutcomeType", key);
        }

        public async Task<WebApiResponse<AcademicOutcomeTypeModel>> AddAcademicOutcomeType(AcademicOutcomeTypeModel model)
        {
            return await _integrationManager.Post<AcademicOutcomeTypeModel, AcademicOutcomeTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOutcomeType", model);
        }

        public async Task<WebApiResponse<AcademicOutcomeTypeModel>> EditAcademicOutcomeType(AcademicOutcomeTypeModel model, object key)
        {
            // The edit targets model.OutcomeTypeCode; key is not sent.
            return await _integrationManager.Put<AcademicOutcomeTypeModel, AcademicOutcomeTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOutcomeType", model, model.OutcomeTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicOutcomeType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOutcomeType", key);
        }
        #endregion
        #region AcademicPublicationStatus
        /// <summary>
        /// Lists publication statuses from route AcademicPublicationStatus.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicPublicationStatusModel>>> GetAcademicPublicationStatus()
        {
            return await _integrationManager.Get<IList<AcademicPublicationStatusModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationStatus");
        }

        public async Task<WebApiResponse<AcademicPublicationStatusModel>> GetAcademicPublicationStatus(object key)
        {
            return await _integrationManager.Get<AcademicPublicationStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationStatus", key);
        }

        public async Task<WebApiResponse<AcademicPublicationStatusModel>> AddAcademicPublicationStatus(AcademicPublicationStatusModel model)
        {
            return await _integrationManager.Post<AcademicPublicationStatusModel, AcademicPublicationStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationStatus", model);
        }

        public async Task<WebApiResponse<AcademicPublicationStatusModel>> EditAcademicPublicationStatus(AcademicPublicationStatusModel model, object key)
        {
            // The update is addressed by model.PublicationStatusCode.
            return await _integrationManager.Put<AcademicPublicationStatusModel, AcademicPublicationStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationStatus", model, model.PublicationStatusCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicPublicationStatus(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationStatus", key);
        }
        #endregion
        #region AcademicPublicationType
        public async Task<WebApiResponse<IList<AcademicPublicationTypeModel>>> GetAcademicPublicationType()
        {
            return await _integrationManager.Get<IList<AcademicPublicationTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationType");
        }

        public async Task<WebApiResponse<AcademicPublicationTypeModel>> GetAcademicPublicationType(object key)
        {
            return await _integrationManager.Get<AcademicPublicationTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationType", key);
        }

        public async Task<WebApiResponse<AcademicPublicationTypeModel>> AddAcademicPublicationType(AcademicPublicationTypeModel model)
        {
            return await _integrationManager.Post<AcademicPublicationTypeModel, AcademicPublicationTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationType", model);
        }

        public async Task<WebApiResponse<AcademicPublicationTypeModel>> EditAcademicPublicationType(AcademicPublicationTypeModel model, object key)
        {
            // The Put id is model.PublicationTypeCode; the key argument does not reach the
            // manager.
            return await _integrationManager.Put<AcademicPublicationTypeModel, AcademicPublicationTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationType", model, model.PublicationTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicPublicationType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationType", key);
        }
        #endregion
        #region AcademicRecurrenceType
        public async Task<WebApiResponse<IList<AcademicRecurrenceTypeModel>>> GetAcademicRecurrenceType()
        {
            return await _integrationManager.Get<IList<AcademicRecurrenceTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRecurrenceType");
        }

        public async Task<WebApiResponse<AcademicRecurrenceTypeModel>> GetAcademicRecurrenceType(object key)
        {
            return await _integrationManager.Get<AcademicRecurrenceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRecurrenceType", key);
        }

        public async Task<WebApiResponse<AcademicRecurrenceTypeModel>> AddAcademicRecurrenceType(AcademicRecurrenceTypeModel model)
        {
            return await _integrationManager.Post<AcademicRecurrenceTypeModel, AcademicRecurrenceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRecurrenceType", model);
        }

        public async Task<WebApiResponse<AcademicRecurrenceTypeModel>> EditAcademicRecurrenceType(AcademicRecurrenceTypeModel model, object key)
        {
            // The edit targets model.RecurrenceTypeCode.
            return await _integrationManager.Put<AcademicRecurrenceTypeModel, AcademicRecurrenceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRecurrenceType", model, model.RecurrenceTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicRecurrenceType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicRecurrenceType", key);
        }
        #endregion
        #region AcademicPGSupervisionStatus
        public async Task<WebApiResponse<IList<AcademicPGSupervisionStatusModel>>> GetAcademicPGSupervisionStatus()
        {
            return await _integrationManager.Get<IList<AcademicPGSupervisionStatusModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionStatus");
        }

        public async Task<WebApiResponse<AcademicPGSupervisionStatusModel>> GetAcademicPGSupervisionStatus(object key)
        {
            return await _integrationManager.Get<AcademicPGSupervisionStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionStatus", key);
        }

        public async Task<WebApiResponse<AcademicPGSupervisionStatusModel>> AddAcademicPGSupervisionStatus(AcademicPGSupervisionStatusModel model)
        {
            return await _integrationManager.Post<AcademicPGSupervisionStatusModel, AcademicPGSupervisionStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionStatus", model);
        }

        public async Task<WebApiResponse<AcademicPGSupervisionStatusModel>> EditAcademicPGSupervisionStatus(AcademicPGSupervisionStatusModel model, object key)
        {
            // The update is addressed by model.PGSupervisionStatusCode rather than key.
            return await _integrationManager.Put<AcademicPGSupervisionStatusModel, AcademicPGSupervisionStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionStatus", model, model.PGSupervisionStatusCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicPGSupervisionStatus(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionStatus", key);
        }
        #endregion
        #region AcademicProfDevCommunityServiceStatus
        /// <summary>
        /// Method and model names abbreviate to ProfDevCommService, while the route spells out
        /// AcademicProfDevCommunityServiceStatus; keep the long form, because it is the route that
        /// is sent.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicProfDevCommServiceStatusModel>>> GetAcademicProfDevCommServiceStatus()
        {
            return await _integrationManager.Get<IList<AcademicProfDevCommServiceStatusModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceStatus");
        }

        public async Task<WebApiResponse<AcademicProfDevCommServiceStatusModel>> GetAcademicProfDevCommServiceStatus(object key)
        {
            return await _integrationManager.Get<AcademicProfDevCommServiceStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceStatus", key);
        }

        public async Task<WebApiResponse<AcademicProfDevCommServiceStatusModel>> AddAcademicProfDevCommServiceStatus(AcademicProfDevCommServiceStatusModel model)
        {
            return await _integrationManager.Post<AcademicProfDevCommServiceStatusModel, AcademicProfDevCommServiceStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceStatus", model);
        }

        public async Task<WebApiResponse<AcademicProfDevCommServiceStatusModel>> EditAcademicProfDevCommServiceStatus(AcademicProfDevCommServiceStatusModel model, object key)
        {
            // The Put id is the fully spelled
            // model.ProfessionalDevelopmentCommunityServiceStatusCode, unlike the abbreviated
            // method name.
            return await _integrationManager.Put<AcademicProfDevCommServiceStatusModel, AcademicProfDevCommServiceStatusModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceStatus", model, model.ProfessionalDevelopmentCommunityServiceStatusCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicProfDevCommServiceStatus(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceStatus", key);
        }
        #endregion
        #region AcademicProfDevCommunityServiceType
        /// <summary>
        /// Same abbreviation split as the status block above: the short method names sit on top of
        /// the long route AcademicProfDevCommunityServiceType.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicProfDevCommServiceTypeModel>>> GetAcademicProfDevCommServiceType()
        {
            return await _integrationManager.Get<IList<AcademicProfDevCommServiceTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceType");
        }

        public async Task<WebApiResponse<AcademicProfDevCommServiceTypeModel>> GetAcademicProfDevCommServiceType(object key)
        {
            return await _integrationManager.Get<AcademicProfDevCommServiceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceType", key);
        }

        public async Task<WebApiResponse<AcademicProfDevCommServiceTypeModel>> AddAcademicProfDevCommServiceType(AcademicProfDevCommServiceTypeModel model)
        {
            return await _integrationManager.Post<AcademicProfDevCommServiceTypeModel, AcademicProfDevCommServiceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceType", model);
        }

        public async Task<WebApiResponse<AcademicProfDevCommServiceTypeModel>> EditAcademicProfDevCommServiceType(AcademicProfDevCommServiceTypeModel model, object key)
        {
            // The edit targets model.ProfessionalDevelopmentCommunityServiceTypeCode; key is not
            // forwarded.
            return await _integrationManager.Put<AcademicProfDevCommServiceTypeModel, AcademicProfDevCommServiceTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceType", model, model.ProfessionalDevelopmentCommunityServiceTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicProfDevCommServiceType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceType", key);
        }
        #endregion
        #region AcademicProjectType
        public async Task<WebApiResponse<IList<AcademicProjectTypeModel>>> GetAcademicProjectType()
        {
            return await _integrationManager.Get<IList<AcademicProjectTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProjectType");
        }

        public async Task<WebApiResponse<AcademicProjectTypeModel>> GetAcademicProjectType(object key)
        {
            return await _integrationManager.Get<AcademicProjectTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProjectType", key);
        }

        public async Task<WebApiResponse<AcademicProjectTypeModel>> AddAcademicProjectType(AcademicProjectTypeModel model)
        {
            return await _integrationManager.Post<AcademicProjectTypeModel, AcademicProjectTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProjectType", model);
        }

        public async Task<WebApiResponse<AcademicProjectTypeModel>> EditAcademicProjectType(AcademicProjectTypeModel model, object key)
        {
            // The update is addressed by model.ProjectTypeCode.
            return await _integrationManager.Put<AcademicProjectTypeModel, AcademicProjectTypeModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProjectType", model, model.ProjectTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicProjectType(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProjectType", key);
        }
        #endregion
        #region AcademicOnCampusLocation
        public async Task<WebApiResponse<IList<AcademicOnCampusLocationModel>>> GetAcademicOnCampusLocation()
        {
            return await _integrationManager.Get<IList<AcademicOnCampusLocationModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOnCampusLocation");
        }

        public async Task<WebApiResponse<AcademicOnCampusLocationModel>> GetAcademicOnCampusLocation(object key)
        {
            return await _integrationManager.Get<AcademicOnCampusLocationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOnCampusLocation", key);
        }

        public async Task<WebApiResponse<AcademicOnCampusLocationModel>> AddAcademicOnCampusLocation(AcademicOnCampusLocationModel model)
        {
            return await _integrationManager.Post<AcademicOnCampusLocationModel, AcademicOnCampusLocationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOnCampusLocation", model);
        }

        public async Task<WebApiResponse<AcademicOnCampusLocationModel>> EditAcademicOnCampusLocation(AcademicOnCampusLocationModel model, object key)
        {
            // The Put id is model.OnCampusLocationCode, not the key argument.
            return await _integrationManager.Put<AcademicOnCampusLocationModel, AcademicOnCampusLocationModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOnCampusLocation", model, model.OnCampusLocationCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicOnCampusLocation(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicOnCampusLocation", key);
        }
        #endregion
        #region AcademicScopusCategory
        public async Task<WebApiResponse<IList<AcademicScopusCategoryModel>>> GetAcademicScopusCategory()
        {
            return await _integrationManager.Get<IList<AcademicScopusCategoryModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScopusCategory");
        }

        public async Task<WebApiResponse<AcademicScopusCategoryModel>> GetAcademicScopusCategory(object key)
        {
            return await _integrationManager.Get<AcademicScopusCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScopusCategory", key);
        }

        public async Task<WebApiResponse<AcademicScopusCategoryModel>> AddAcademicScopusCategory(AcademicScopusCategoryModel model)
        {
            return await _integrationManager.Post<AcademicScopusCategoryModel, AcademicScopusCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScopusCategory", model);
        }

        public async Task<WebApiResponse<AcademicScopusCategoryModel>> EditAcademicScopusCategory(AcademicScopusCategoryModel model, object key)
        {
            // The edit targets model.ScopusCategoryCode; key does not reach the call.
            return await _integrationManager.Put<AcademicScopusCategoryModel, AcademicScopusCategoryModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScopusCategory", model, model.ScopusCategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicScopusCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScopusCategory", key);
        }
        #endregion
        #region AcademicResearchProfileRequest
        /// <summary>
        /// Searches research-profile requests. It uses Post rather than Get so the RequestSearch
        /// object travels as the body, and reads back one page of ApiMasterRequestsModel as a
        /// PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchResearchProfileRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest/SearchAcademicResearchProfileRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetResearchProfile(object key)
        {
            // Fetches one request by key from the controller's root route; the result type is the
            // shared ApiMasterRequestsModel, not a profile-specific model.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest", key);
        }

        /// <summary>
        /// Saving a research profile posts the whole request model but is typed to read a
        /// List&lt;EmployeeModel&gt; from the response, not the saved request. Callers that need
        /// the stored request must fetch it again.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeModel>>> SaveResearchProfile(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest", model);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> EditResearchProfile(ApiMasterRequestsModel model, object ke)
        {
            // The Put id is model.MasterRequestCode; the parameter named ke is not part of the
            // call. The response is read as a List<EmployeeModel>, the same as the save.
            return await _integrationManager.Put<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveResearchProfileRequest(object key)
        {
            // Deletes a research-profile request by key, with a bool result.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest", key);
        }
        /// <summary>
        /// Takes an int id, where the other getters take an object key, and calls the GetDetails
        /// sub-route instead of the controller root.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetResearchProfileRequestDetails(int id)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest/GetDetails", id);
        }
        public async Task<WebApiResponse<List<ApiMasterRequestsSignatureModel>>> GetMasterRequestsSignatures(int id)
        {
            // Reads signatures from the MasterRequestsSignatures route rather than a
            // research-profile route. Given an int id, it returns a plain list, not a paged
            // result.
            return await _integrationManager.Get<List<ApiMasterRequestsSignatureModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "MasterRequestsSignatures/GetMasterRequestsSignatures", id);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetWithOutSigById(object key)
        {
            // Calls the GetWithOutSigById sub-route. The shape returned is the same
            // ApiMasterRequestsModel as GetResearchProfile; only the route differs.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest/GetWithOutSigById", key);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> CancelRequest(ApiMasterRequestsModel model)
        {

            // Cancelling is a Post of the full request model to
            // MasterRequestsSignatures/CancelRequest, typed to return a List<EmployeeModel> like
            // the save and edit above.
            return await _integrationManager.Post<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "MasterRequestsSignatures/CancelRequest", model);
        }
        public async Task<WebApiResponse<AcademicResearchProfileModel>> GetPublicationsStatistics(int key)
        {
            // Although it sits with the research-profile calls, this one hits
            // AcademicPublicationRequest/GetPublicationsStatistics. It reads an
            // AcademicResearchProfileModel back for the int key.
            return await _integrationManager.Get<AcademicResearchProfileModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest/GetPublicationsStatistics", key);
        }

        /// <summary>
        /// Looks up a single request using three filters at once. This is a Get, so the filters
        /// cannot go in a body and are all carried in the dictionary.
        /// </summary>
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetResearchProfileByEmpCodeAndType(int researchProfileType, int empCode, int userId)
        {
            // Entry names are researchProfileType, empCode and userId. These strings, not the
            // parameter names, are what the manager sends, so they must stay as written.
            var headers = new Dictionary<string, object>()
            {
                { "researchProfileType", researchProfileType } ,
                { "empCode", empCode }  ,
                { "userId", userId }
            };

            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest/GetResearchProfileByEmpCodeAndType", headers);
        }

        /// <summary>
        /// Paged search restricted to one profile type: the RequestSearch is the Post body and the
        /// type goes in the dictionary, so both channels are used in one call.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchResearchProfileRequestForProfile(RequestSearch searchModel, int researchProfileTypeCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "researchProfileType", researchProfileTypeCode }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicResearchProfileRequest/SearchResearchProfileRequestByType", searchModel, headers);
        }

        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsSignatureModel>>> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            // Posts a RequestSearch to MasterRequestsSignatures/GetRequestSignaturesByUser and
            // reads back a page of signature models, not request models.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsSignatureModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "MasterRequestsSignatures/GetRequestSignaturesByUser", searchModel);
        }

        public async Task<WebApiResponse<int>> SaveSignature(ApiMasterRequestsSignatureModel Model)
        {
            // Posts one signature model and is typed to read an int back from the response.
            return await _integrationManager.Post<ApiMasterRequestsSignatureModel, int>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "MasterRequestsSignatures/SaveSignature", Model);
        }
        #endregion
        #region AcademicPublicationRequest
        /// <summary>
        /// Paged publication search by Post, shaped like the research-profile search but on the
        /// AcademicPublicationRequest controller.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPublicationRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest/SearchAcademicPublicationRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPublication(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest", key);
        }

        /// <summary>
        /// Adds a publication request. The response is read as a List&lt;EmployeeModel&gt;, as with
        /// research profiles and awards, not as a MasterRequestPostResponseModel like the later
        /// request blocks.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeModel>>> AddPublication(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest", model);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> EditPublication(ApiMasterRequestsModel model, object ke)
        {
            // The Put id is model.MasterRequestCode; the ke parameter is not passed on.
            return await _integrationManager.Put<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPublicationWithOutSigById(object key)
        {
            // Without-signature fetch on the publication controller, keyed by the caller's object
            // key.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest/GetWithOutSigById", key);
        }
        public async Task<WebApiResponse<bool>> RemovePublicationRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPublicationRequestDetails(int id)
        {
            // Details by int id from AcademicPublicationRequest/GetDetails.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest/GetDetails", id);
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPublicationRequestForProfile(RequestSearch searchModel, int publicationTypeCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "publicationType", publicationTypeCode }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest/SearchAcademicPublicationRequestByType", searchModel, headers);
        }
        #endregion
        #region AcademicScientificActivityRequest
        /// <summary>
        /// Paged scientific-activity search: a Post carrying the RequestSearch, reading a
        /// PagingResult of requests.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchScientificActivityRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest/SearchAcademicScientificActivityRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetScientificActivity(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest", key);
        }
        /// <summary>
        /// From here on, the request blocks' save and edit calls read a
        /// MasterRequestPostResponseModel instead of a list of employees, so callers cannot treat
        /// the results of different request kinds alike.
        /// </summary>
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> SaveScientificActivity(ApiMasterRequestsModel model)
        {
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest", model);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditScientificActivity(ApiMasterRequestsModel model, object ke)
        {
            // The update is addressed by model.MasterRequestCode; ke does not reach the call.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveScientificActivityRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetScientificActivityRequestDetails(int id)
        {
            // Details by int id from the GetDetails sub-route of
            // AcademicScientificActivityRequest.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest/GetDetails", id);
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchScientificActivityRequestForProfile(RequestSearch searchModel, int scientificActivityType)
        {
            var headers = new Dictionary<string, object>()
            {
                { "scientificActivityType", scientificActivityType }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest/SearchScientificActivityRequestByType", searchModel, headers);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetScientificActivityWithOutSigById(object key)
        {
            // Without-signature fetch for scientific activities, passing the key straight through.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicScientificActivityRequest/GetWithOutSigById", key);
        }
        #endregion
        #region AcademicCommitteeRequest
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCommitteeRequest(RequestSearch searchModel)
        {
            // Paged committee-request search, posted with the RequestSearch body.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest/SearchAcademicCommitteeRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetCommitteeRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest", key);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddCommitteeRequest(ApiMasterRequestsModel model)
        {
            // Adds a committee request and reads back a MasterRequestPostResponseModel.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest", model);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditCommitteeRequest(ApiMasterRequestsModel model, object ke)
        {
            // The Put id is model.MasterRequestCode, not the ke argument.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<bool>> RemoveCommitteeRequest(object key)
        {
            // Deletes a committee request by key; the result is a bool in the wrapper.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetCommitteeRequestDetails(int id)
        {
            // Details for one committee request by int id.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest/GetDetails", id);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetCommitteeWithOutSigById(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest/GetWithOutSigById", key);
        }

        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCommitteeRequestForProfile(RequestSearch searchModel, int committeeType)
        {
            var headers = new Dictionary<string, object>()
            {
                { "committeeType", committeeType }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCommitteeRequest/SearchCommitteeRequestByType", searchModel, headers);
        }
        #endregion
        #region AcademicPartener
        public async Task<WebApiResponse<IList<AcademicPartenerModel>>> GetAcademicPartener()
        {
            // Lists partners. Route and model keep the spelling Partener, while the id property
            // the edit uses is spelled PartnerCode.
            return await _integrationManager.Get<IList<AcademicPartenerModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPartener");
        }

        public async Task<WebApiResponse<AcademicPartenerModel>> GetAcademicPartener(object key)
        {
            return await _integrationManager.Get<AcademicPartenerModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPartener", key);
        }

        public async Task<WebApiResponse<AcademicPartenerModel>> AddAcademicPartener(AcademicPartenerModel model)
        {
            return await _integrationManager.Post<AcademicPartenerModel, AcademicPartenerModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPartener", model);
        }

        public async Task<WebApiResponse<AcademicPartenerModel>> EditAcademicPartener(AcademicPartenerModel model, object key)
        {
            // The Put id is model.PartnerCode; key is not forwarded.
            return await _integrationManager.Put<AcademicPartenerModel, AcademicPartenerModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPartener", model, model.PartnerCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicPartener(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPartener", key);
        }
        #endregion
        #region AcademicProfDevCommunityServiceRequest
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchProfDevCommunityServiceRequest(RequestSearch searchModel)
        {
            // Paged search of professional-development and community-service requests via Post.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest/SearchAcademicProfDevCommunityServiceRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetProfDevCommunityService(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest", key);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> SaveProfDevCommunityService(ApiMasterRequestsModel model)
        {
            // Saves a request by Post and reads a MasterRequestPostResponseModel back.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest", model);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditProfDevCommunityService(ApiMasterRequestsModel model, object ke)
        {
            // The update is addressed by model.MasterRequestCode; ke is not used for addressing.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveProfDevCommunityServiceRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetProfDevCommunityServiceRequestDetails(int id)
        {
            // Details by int id from the GetDetails sub-route.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest/GetDetails", id);
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchProfDevCommunityServiceRequestForProfile(RequestSearch searchModel, int serviceType)
        {
            var headers = new Dictionary<string, object>()
            {
                { "serviceType", serviceType }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest/SearchProfDevCommunityServiceRequestByType", searchModel, headers);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetProfDevCommunityServiceWithOutSigById(object key)
        {
            // Without-signature fetch for this request kind, with the key forwarded as is.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicProfDevCommunityServiceRequest/GetWithOutSigById", key);
        }
        #endregion
        #region AcademicAwardRequest
        /// <summary>
        /// Paged award-request search by Post with the RequestSearch body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchAwardRequest(RequestSearch searchModel)
        {
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest/SearchAcademicAwardRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetAwardRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest", key);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> SaveAwardRequest(ApiMasterRequestsModel model)
        {
            // Saving an award request reads a List<EmployeeModel>, matching the publication and
            // research-profile saves rather than the blocks that return a
            // MasterRequestPostResponseModel.
            return await _integrationManager.Post<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest", model);
        }

        public async Task<WebApiResponse<List<EmployeeModel>>> EditAwardRequest(ApiMasterRequestsModel model, object ke)
        {
            // The Put id is model.MasterRequestCode; ke does not reach the call.
            return await _integrationManager.Put<ApiMasterRequestsModel, List<EmployeeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAwardRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetAwardRequestDetails(int id)
        {
            // Award request details by int id.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest/GetDetails", id);
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchAwardRequestForProfile(RequestSearch searchModel, int awardType)
        {
            var headers = new Dictionary<string, object>()
            {
                { "awardType", awardType }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest/SearchAwardRequestByType", searchModel, headers);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetAwardWithOutSigById(object key)
        {
            // Without-signature fetch on AcademicAwardRequest.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAwardRequest/GetWithOutSigById", key);
        }
        #endregion
        #region AcademicSponserRequest
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchSponserRequest(RequestSearch searchModel)
        {
            // Paged sponsor-request search; the route spells Sponser, as the lookup block does.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest/SearchAcademicSponserRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetSponser(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest", key);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddSponser(ApiMasterRequestsModel model)
        {
            // Adds a sponsor request and reads a MasterRequestPostResponseModel back.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest", model);
        }

        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditSponser(ApiMasterRequestsModel model, object ke)
        {
            // The update targets model.MasterRequestCode rather than the ke argument.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetSponserWithOutSigById(object key)
        {
            // Without-signature fetch, placed before remove and details in this block; the call
            // order does not matter, since each method is independent.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest/GetWithOutSigById", key);
        }
        public async Task<WebApiResponse<bool>> RemoveSponserRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetSponserRequestDetails(int id)
        {
            // Sponsor request details by int id.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest/GetDetails", id);
        }

        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchSponserRequestForProfile(RequestSearch searchModel, int fundStatus)
        {
            var headers = new Dictionary<string, object>()
            {
                { "fundStatusCode", fundStatus }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicSponserRequest/SearchSponserRequestByType", searchModel, headers);
        }
        #endregion
        #region AcademicCoExtraCurricularActivityRequest
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCoExtraCurricularActivityRequest(RequestSearch searchModel)
        {
            // Paged search of co- and extra-curricular activity requests via Post.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest/SearchAcademicCoExtraCurricularActivityRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetCoExtraCurricularActivityRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest", key);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddCoExtraCurricularActivityRequest(ApiMasterRequestsModel model)
        {
            // Adds a request by Post, returning a MasterRequestPostResponseModel.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest", model);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditCoExtraCurricularActivityRequest(ApiMasterRequestsModel model, object ke)
        {
            // The Put id is model.MasterRequestCode; ke is not forwarded.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<bool>> RemoveCoExtraCurricularActivityRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetCoExtraCurricularActivityRequestDetails(int id)
        {
            // Details by int id for this request kind.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest/GetDetails", id);
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchCoExtraCurricularActivityRequestForProfile(RequestSearch searchModel, int curricularActivityTypeCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "activityType", curricularActivityTypeCode }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest/SearchCoExtraCurricularActivityRequestByType", searchModel, headers);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetCoExtraCurricularActivityWithOutSigById(object key)
        {
            // Without-signature fetch for co- and extra-curricular requests.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicCoExtraCurricularActivityRequest/GetWithOutSigById", key);
        }
        #endregion
        #region AcademicPGSupervisionRequest
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPGSupervisionRequest(RequestSearch searchModel)
        {
            // Paged search of postgraduate-supervision requests via Post.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest/SearchAcademicPGSupervisionRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPGSupervision(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest", key);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddPGSupervision(ApiMasterRequestsModel model)
        {
            // Adds a supervision request and reads a MasterRequestPostResponseModel.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest", model);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditPGSupervision(ApiMasterRequestsModel model, object ke)
        {
            // The update is addressed by model.MasterRequestCode; ke does not reach the call.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest", model, model.MasterRequestCode);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPGSupervisionWithOutSigById(object key)
        {
            // Without-signature fetch on AcademicPGSupervisionRequest.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest/GetWithOutSigById", key);
        }
        public async Task<WebApiResponse<bool>> RemovePGSupervisionRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetPGSupervisionRequestDetails(int id)
        {
            // Supervision request details by int id.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest/GetDetails", id);
        }
        /// <summary>
        /// Sits among the supervision calls but targets
        /// AcademicPublicationRequest/GetApprovedPublicationRequestByEmpCode. It returns a plain
        /// list, not a page, so there is no RequestSearch and no paging.
        /// </summary>
        public async Task<WebApiResponse<List<ApiMasterRequestsModel>>> GetPublicationRequestByEmployee(int userId, int employyCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "userId", userId } ,
                { "employyCode", employyCode } 
            };
            return await _integrationManager.Get<List<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPublicationRequest/GetApprovedPublicationRequestByEmpCode", headers);
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchPGSupervisionRequestForProfile(RequestSearch searchModel, int instituteCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "instituteCode", instituteCode }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicPGSupervisionRequest/SearchPGSupervisionRequestByType", searchModel, headers);
        }
        #endregion
        #region AcademicStructInstCapBuildExpansionRequest
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchStructInstCapBuildExpansionRequest(RequestSearch searchModel)
        {
            // Paged search of StructInstCapBuildExpansion requests via Post.
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest/SearchAcademicStructInstCapBuildExpansionRequest", searchModel);
        }

        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetStructInstCapBuildExpansionRequest(object key)
        {
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest", key);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> AddStructInstCapBuildExpansionRequest(ApiMasterRequestsModel model)
        {
            // Adds a request and reads a MasterRequestPostResponseModel back.
            return await _integrationManager.Post<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest", model);
        }
        public async Task<WebApiResponse<MasterRequestPostResponseModel>> EditStructInstCapBuildExpansionRequest(ApiMasterRequestsModel model, object ke)
        {
            // The Put id is model.MasterRequestCode; ke is not used.
            return await _integrationManager.Put<ApiMasterRequestsModel, MasterRequestPostResponseModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest", model, model.MasterRequestCode);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetStructInstCapBuildExpansionWithOutSigById(object key)
        {
            // Without-signature fetch for this request kind.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest/GetWithOutSigById", key);
        }
        public async Task<WebApiResponse<bool>> RemoveStructInstCapBuildExpansionRequest(object key)
        {
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest", key);
        }
        public async Task<WebApiResponse<ApiMasterRequestsModel>> GetStructInstCapBuildExpansionRequestDetails(int id)
        {
            // Details by int id from the GetDetails sub-route.
            return await _integrationManager.Get<ApiMasterRequestsModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest/GetDetails", id);
        }

        /// <summary>
        /// List-only lookup: unlike most tables above, there is no fetch-by-key, add, edit or
        /// remove for AcademicActivityType in this class.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicActivityTypeModel>>> GetAcademicActivityType()
        {
            return await _integrationManager.Get<IList<AcademicActivityTypeModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicActivityType");
        }

        /// <summary>
        /// Also list-only; AcademicExpansionItem has no other calls here.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicExpansionItemModel>>> GetAcademicExpansionItem()
        {
            return await _integrationManager.Get<IList<AcademicExpansionItemModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicExpansionItem");
        }
        public async Task<WebApiResponse<PagingResult<ApiMasterRequestsModel>>> GetSearchStructInstCapBuildExpansionRequestForProfile(RequestSearch searchModel, int activityTypeCode)
        {
            var headers = new Dictionary<string, object>()
            {
                { "activityTypeCode", activityTypeCode }
            };
            return await _integrationManager.Post<RequestSearch, PagingResult<ApiMasterRequestsModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicStructInstCapBuildExpansionRequest/SearchStructInstCapBuildExpansionRequestByType", searchModel, headers);
        }
        #endregion
        #region AcademicAuthorOrder
        /// <summary>
        /// Lists author orders, the last five-method lookup block, following the same pattern as
        /// those above.
        /// </summary>
        public async Task<WebApiResponse<IList<AcademicAuthorOrderModel>>> GetAcademicAuthorOrder()
        {
            return await _integrationManager.Get<IList<AcademicAuthorOrderModel>>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAuthorOrder");
        }

        public async Task<WebApiResponse<AcademicAuthorOrderModel>> GetAcademicAuthorOrder(object key)
        {
            return await _integrationManager.Get<AcademicAuthorOrderModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAuthorOrder", key);
        }

        public async Task<WebApiResponse<AcademicAuthorOrderModel>> AddAcademicAuthorOrder(AcademicAuthorOrderModel model)
        {
            return await _integrationManager.Post<AcademicAuthorOrderModel, AcademicAuthorOrderModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAuthorOrder", model);
        }

        public async Task<WebApiResponse<AcademicAuthorOrderModel>> EditAcademicAuthorOrder(AcademicAuthorOrderModel model, object key)
        {
            // The Put id is model.AuthorOrderCode; the key argument does not reach the call.
            return await _integrationManager.Put<AcademicAuthorOrderModel, AcademicAuthorOrderModel>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAuthorOrder", model, model.AuthorOrderCode);
        }

        public async Task<WebApiResponse<bool>> RemoveAcademicAuthorOrder(object key)
        {
            // Deletes an author order by the caller's key, with a bool result in the wrapper.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(ClientApi.Attend), "AcademicAuthorOrder", key);
        }
        #endregion
    }
}
