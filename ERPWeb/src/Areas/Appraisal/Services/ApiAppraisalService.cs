/*
 * Forwards appraisal-module requests from the web layer to a remote appraisal API and returns the
 * wrapped replies unchanged. Each method finds the base address the same way, from the current
 * user's client under the AppraisalService key. It then makes exactly one Get, Post, Put or Delete
 * call through the injected integration manager, with a route string and the same two trailing
 * true flags. The methods are grouped by resource: paged searches posted as a body, single reads
 * and deletes by an opaque key, adds sent by Post, edits sent by Put with the model plus the key,
 * and filtered list reads whose arguments are packed into a name-to-value dictionary. The class
 * keeps no state between calls other than the injected manager, so calls need no particular order.
 * Each call does depend on CommonHelper.CurrentUser being resolvable when it runs.
 */
using ERPWeb.Areas.Appraisal.IServices;
using ERPWeb.Helper;
using Models.Appraisal;
using Models.Base;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Appraisal.Services
{
    /// <summary>
    /// A thin pass-through implementation of IApiAppraisalService. No method here validates
    /// arguments, converts results or caches anything, so checks on inputs and on the returned
    /// wrapper belong to the caller or to the remote service.
    /// </summary>
    public class ApiAppraisalService : IApiAppraisalService
    {
        /// <summary>
        /// The only collaborator. The constructor assigns it once and nothing reassigns it. Every
        /// request below goes through it, so replacing it in a test exposes the exact route, key,
        /// body and dictionary that each method sends.
        /// </summary>
        readonly IIntegrationManager _integrationManager;
        /// <summary>
        /// A custom .NET date-time pattern: two-digit month, day and four-digit year separated by
        /// slashes, then 24-hour hours, minutes and seconds. Changing it changes the text of any
        /// value formatted with it.
        /// </summary>
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Stores the given manager without a null check. A null argument is accepted here and only
        /// fails when a method first calls through it.
        /// </summary>
        public ApiAppraisalService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        /// <summary>
        /// Lookup routes take no key and no parameters. The base address is looked up again on
        /// every call from the current user's client, so two calls made under different users may
        /// reach different addresses.
        /// </summary>
        public async Task<WebApiResponse<List<CalculationMethodModel>>> GetCalculationMethods()
        {
            var response = await _integrationManager.Get<List<CalculationMethodModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "Lookup/GetCalculationMethods", true, true);

            // The wrapper is handed back as received. No status is inspected here, so the caller
            // decides how to treat a failed or empty response.
            return response;
        }

        /// <summary>
        /// Same shape as the other Lookup reads: a fixed route, no arguments, and the list is
        /// returned inside the wrapper.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetEmployeeEvaluationStatus()
        {
            var response = await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "Lookup/GetEmployeeEvaluationStatus", true, true);

            return response;
        }

        /// <summary>
        /// Another parameterless lookup. The element types it returns are plain LookupModel
        /// entries, not a dedicated model.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetElementTypes()
        {
            var response = await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "Lookup/GetElementTypes", true, true);

            return response;
        }

        #region Appraisal Category

        /// <summary>
        /// Returns the full lookup list of category types from the Lookup controller.
        /// GetCategoryType below, by contrast, asks the AppraisalCategory controller for the types
        /// linked to one category code.
        /// </summary>
        public async Task<WebApiResponse<List<CategoryTypeModel>>> GetCategoryTypes()
        {
            var response = await _integrationManager.Get<List<CategoryTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "Lookup/GetCategoryTypes", true, true);

            return response;
        }

        /// <summary>
        /// Searches use Post so the QuickSearchModel travels as the request body instead of as
        /// separate named values. The reply is a single page wrapped in PagingResult, not the full
        /// set.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AppraisalCategoryModel>>> GetAppraisalCategoriesSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<AppraisalCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalCategory/GetAppraisalCategoriesSearch", search, true, true);

            return response;
        }

        /// <summary>
        /// The key is typed object so any identifier type can be passed. It goes unchanged to the
        /// Get overload that takes a key, on the bare resource route "AppraisalCategory". That
        /// overload is what separates a single read from a list read on the same route.
        /// </summary>
        public async Task<WebApiResponse<AppraisalCategoryModel>> GetAppraisalCategory(object key)
        {
            var response = await _integrationManager.Get<AppraisalCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AppraisalCategory",
                key, true, true);

            return response;
        }

        /// <summary>
        /// Posts the new category to the resource root. The result is the AppraisalCategoryModel
        /// the service sends back, not the instance that was passed in.
        /// </summary>
        public async Task<WebApiResponse<AppraisalCategoryModel>> AddAppraisalCategory(AppraisalCategoryModel model)
        {
            var response = await _integrationManager.Post<AppraisalCategoryModel, AppraisalCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "AppraisalCategory", model, true, true);

            return response;
        }

        /// <summary>
        /// Sends the whole model as the body and the key as a separate argument. Nothing here
        /// checks that the key agrees with any identifier inside the model, so callers must keep
        /// the two consistent.
        /// </summary>
        public async Task<WebApiResponse<AppraisalCategoryModel>> EditAppraisalCategory(AppraisalCategoryModel model, object key)
        {
            var response = await _integrationManager.Put<AppraisalCategoryModel, AppraisalCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "AppraisalCategory", model, key, true, true);

            return response;
        }

        /// <summary>
        /// The delete result is a bool carried inside the wrapper. What false means, as opposed to
        /// a failed wrapper, is decided by the remote service.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalCategory(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalCategory", key, true, true);

            return response;
        }

        /// <summary>
        /// The code goes into a one-entry dictionary under the literal name appraisalCategoryCode.
        /// That string, not the C# parameter name, is what reaches the manager; for example, code 7
        /// is sent as appraisalCategoryCode with value 7.
        /// </summary>
        public async Task<WebApiResponse<List<CategoryTypeModel>>> GetCategoryType(int appraisalCategoryCode)
        {
            var parameters = new Dictionary<string, object>
            {
                {"appraisalCategoryCode",appraisalCategoryCode },
            };
            // Uses the Get overload that takes a parameter dictionary, unlike the key overload
            // used for single reads.
            var response = await _integrationManager.Get<List<CategoryTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AppraisalCategory/GetCategoryType",
                parameters, true, true);

            return response;
        }

        /// <summary>
        /// Takes no filter. Which categories the reply contains is determined entirely by the
        /// remote route.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalCategoryModel>>> GetAppraisalCategoriesForManagers()
        {
            var response = await _integrationManager.Get<List<AppraisalCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalCategory/GetAppraisalCategoriesForManagers", true, true);

            return response;
        }

        /// <summary>
        /// The nullable flag is added even when it is null, so all three states (true, false, null)
        /// reach the integration manager. How a null entry is encoded on the wire is up to that
        /// manager.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalCategoryModel>>> GetAppraisalCategories(bool? isCalculated)
        {
            var parameters = new Dictionary<string, object>
            {
                {"isCalculated",isCalculated },
            };

            var response = await _integrationManager.Get<List<AppraisalCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalCategory/GetAppraisalCategories",
                parameters, true, true);

            return response;
        }

        #endregion

        #region Appraisal Element Group

        /// <summary>
        /// Paged search for element groups, posted as a body just like the category search. Only
        /// the route and the result model differ.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AppraisalElementGroupModel>>> GetAppraisalElementGroupsSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<AppraisalElementGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElementGroup/GetAppraisalElementGroupsSearch", search, true, true);

            return response;
        }

        /// <summary>
        /// Single read by key on the bare "AppraisalElementGroup" route. It returns one model, not
        /// a list.
        /// </summary>
        public async Task<WebApiResponse<AppraisalElementGroupModel>> GetAppraisalElementGroup(object key)
        {
            var response = await _integrationManager.Get<AppraisalElementGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AppraisalElementGroup", key, true, true);

            return response;
        }

        /// <summary>
        /// Adds a group by posting it to the resource root and returns the model the service echoes
        /// back.
        /// </summary>
        public async Task<WebApiResponse<AppraisalElementGroupModel>> AddAppraisalElementGroup(AppraisalElementGroupModel model)
        {
            var response = await _integrationManager.Post<AppraisalElementGroupModel, AppraisalElementGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "AppraisalElementGroup", model, true, true);

            return response;
        }

        /// <summary>
        /// Edits by Put with the model as the body and the key alongside it. As with categories,
        /// the two are not cross-checked here.
        /// </summary>
        public async Task<WebApiResponse<AppraisalElementGroupModel>> EditAppraisalElementGroup(AppraisalElementGroupModel model, object key)
        {
            var response = await _integrationManager.Put<AppraisalElementGroupModel, AppraisalElementGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "AppraisalElementGroup", model, key, true, true);

            return response;
        }

        /// <summary>
        /// Deletes by key and returns the service's bool result inside the wrapper.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalElementGroup(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AppraisalElementGroup",
                key, true, true);

            return response;
        }

        /// <summary>
        /// Unpaged read of every element group through a dedicated route. It fits dropdown-style
        /// lists, where the search method above serves paged grids.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementGroupModel>>> GetAllAppraisalElementGroup()
        {
            var response = await _integrationManager.Get<List<AppraisalElementGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElementGroup/GetAllAppraisalElementGroup", true, true);

            return response;
        }

        #endregion

        #region Appraisal Element

        /// <summary>
        /// The route segment must stay exactly as written, because it names the remote action.
        /// Renaming the C# method does not change what is requested.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AppraisalElementModel>>> GetAppraisalElementesSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<AppraisalElementModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAppraisalElementesSearch", search, true, true);

            return response;
        }

        /// <summary>
        /// Single element read by key on the resource root route.
        /// </summary>
        public async Task<WebApiResponse<AppraisalElementModel>> GetAppraisalElement(object key)
        {
            var response = await _integrationManager.Get<AppraisalElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement", key, true, true);

            return response;
        }

        /// <summary>
        /// Adds an element via Post to the resource root. The reply carries the element as returned
        /// by the service.
        /// </summary>
        public async Task<WebApiResponse<AppraisalElementModel>> AddAppraisalElement(AppraisalElementModel model)
        {
            var response = await _integrationManager.Post<AppraisalElementModel, AppraisalElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement", model, true, true);

            return response;
        }

        /// <summary>
        /// Edits an element via Put with the body plus a separate key. The key is not compared with
        /// the model's own fields.
        /// </summary>
        public async Task<WebApiResponse<AppraisalElementModel>> EditAppraisalElement(AppraisalElementModel model, object key)
        {
            var response = await _integrationManager.Put<AppraisalElementModel, AppraisalElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement", model, key, true, true);

            return response;
        }

        /// <summary>
        /// Deletes an element by key. The bool payload reports the remote outcome.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAppraisalElement(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement", key, true, true);

            return response;
        }

        /// <summary>
        /// Unpaged list of all elements, sent to its own route rather than the search route.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementModel>>> GetAllAppraisalElement()
        {
            var response = await _integrationManager.Get<List<AppraisalElementModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAllAppraisalElement", true, true);

            return response;
        }

        /// <summary>
        /// Both values are always added. The nullable code may be sent as null, while the
        /// non-nullable bool is always sent as true or false. The remote side uses them to pick
        /// which categories are linked to the element.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementCategoryModel>>> GetAppraisalElementCategories(int? appraisalElementCode, bool isElementForManager)
        {
            var parameters = new Dictionary<string, object>
            {
                {"appraisalElementCode",appraisalElementCode },
                {"isElementForManager",isElementForManager },
            };

            var response = await _integrationManager.Get<List<AppraisalElementCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAppraisalElementCategories",
                parameters, true, true);

            return response;
        }

        /// <summary>
        /// userSections is passed as a single string. Any list format inside it, such as
        /// separators, is whatever the caller and the remote action agree on; this method neither
        /// splits nor checks it.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementSectionModel>>> GetAppraisalElementSections(int? appraisalElementCode, string userSections)
        {
            var parameters = new Dictionary<string, object>
            {
                {"appraisalElementCode",appraisalElementCode },
                {"userSections",userSections },
            };

            var response = await _integrationManager.Get<List<AppraisalElementSectionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAppraisalElementSections",
                parameters, true, true);

            return response;
        }

        /// <summary>
        /// Single-filter read of the levels tied to an element. A null code is still placed in the
        /// dictionary.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementLevelModel>>> GetAppraisalElementLevels(int? appraisalElementCode)
        {
            var parameters = new Dictionary<string, object>
            {
                {"appraisalElementCode",appraisalElementCode },
            };

            var response = await _integrationManager.Get<List<AppraisalElementLevelModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAppraisalElementLevels",
                parameters, true, true);

            return response;
        }

        /// <summary>
        /// Narrows positions by element and by a sections string. The key here is "sections", not
        /// the "userSections" name used for the section list above, so the two methods must keep
        /// their own names.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementPositionModel>>> GetAppraisalElementPositions(int? appraisalElementCode, string sections)
        {
            var parameters = new Dictionary<string, object>
            {
                {"appraisalElementCode",appraisalElementCode },
                {"sections",sections },
            };

            var response = await _integrationManager.Get<List<AppraisalElementPositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAppraisalElementPositions",
                parameters, true, true);

            return response;
        }

        /// <summary>
        /// Three filters go out together: element code, positions and sections. The position and
        /// section strings come from the two calls above, which lets a caller narrow from sections
        /// to positions to employees.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisalElementEmployeeModel>>> GetAppraisalElementEmployees(int? appraisalElementCode, string positions, string sections)
        {
            var parameters = new Dictionary<string, object>
            {
                {"appraisalElementCode",appraisalElementCode },
                {"positions",positions },
                {"sections",sections },
            };

            // Dictionary entries keep their insertion order here, but the remote action binds them
            // by name, so order carries no meaning.
            var response = await _integrationManager.Get<List<AppraisalElementEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AppraisalElement/GetAppraisalElementEmployees",
                parameters, true, true);

            return response;
        }
        #endregion

        #region Attendance Point Setup

        /// <summary>
        /// Paged search for attendance point setups, posted as a QuickSearchModel body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AttendancePointSetupModel>>> GetAttendancePointSetupSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<AttendancePointSetupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "AttendancePointSetup/GetAttendancePointSetupSearch", search, true, true);

            return response;
        }

        /// <summary>
        /// Reads one attendance point setup by its key on the bare resource route.
        /// </summary>
        public async Task<WebApiResponse<AttendancePointSetupModel>> GetAttendancePointSetup(object key)
        {
            var response = await _integrationManager.Get<AttendancePointSetupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AttendancePointSetup",
                key, true, true);

            return response;
        }

        /// <summary>
        /// Creates a setup by Post to the resource root and returns the service's copy.
        /// </summary>
        public async Task<WebApiResponse<AttendancePointSetupModel>> AddAttendancePointSetup(AttendancePointSetupModel model)
        {
            var response = await _integrationManager.Post<AttendancePointSetupModel, AttendancePointSetupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "AttendancePointSetup", model, true, true);

            return response;
        }

        /// <summary>
        /// Updates a setup by Put, passing the body and the key separately.
        /// </summary>
        public async Task<WebApiResponse<AttendancePointSetupModel>> EditAttendancePointSetup(AttendancePointSetupModel model, object key)
        {
            var response = await _integrationManager.Put<AttendancePointSetupModel, AttendancePointSetupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "AttendancePointSetup", model, key, true, true);

            return response;
        }

        /// <summary>
        /// Removes a setup by key. The bool result is not interpreted here.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAttendancePointSetup(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AttendancePointSetup",
                key, true, true);

            return response;
        }

        /// <summary>
        /// A parameterless list read under the AttendancePointSetup controller rather than the
        /// Lookup controller, so its route differs from the lookup methods even though it takes no
        /// input.
        /// </summary>
        public async Task<WebApiResponse<List<AttendancePointPenaltyModel>>> GetPointPenalties()
        {
            var response = await _integrationManager.Get<List<AttendancePointPenaltyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "AttendancePointSetup/GetPointPenalties",
                true, true);

            return response;
        }
        #endregion

        #region Curve

        /// <summary>
        /// Paged search for curves. The route, the body and the two flags are split across lines,
        /// but the call has the same shape as the other searches.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CurveModel>>> GetCurvesSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<CurveModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "Curve/GetCurvesSearch",
                search, true, true);

            return response;
        }

        /// <summary>
        /// Reads one curve by key. The result goes straight back without being stored in a local
        /// first.
        /// </summary>
        public async Task<WebApiResponse<CurveModel>> GetCurve(object key)
        {
            var response = await _integrationManager.Get<CurveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "Curve", key, true, true);
            return response;
        }

        /// <summary>
        /// Adds a curve with Post to "Curve" and returns the model that comes back.
        /// </summary>
        public async Task<WebApiResponse<CurveModel>> AddCurve(CurveModel model)
        {
            var response = await _integrationManager.Post<CurveModel, CurveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "Curve", model, true, true);

            return response;
        }

        /// <summary>
        /// Edits a curve with Put. The key argument identifies the record, separately from the
        /// body.
        /// </summary>
        public async Task<WebApiResponse<CurveModel>> EditCurve(CurveModel model, object key)
        {
            var response = await _integrationManager.Put<CurveModel, CurveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "Curve", model, key, true, true);

            return response;
        }

        /// <summary>
        /// Deletes a curve by key, yielding a bool in the wrapper.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCurve(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "Curve",
                key, true, true);

            return response;
        }

        /// <summary>
        /// Unpaged list of every curve through the dedicated GetAllCurve route.
        /// </summary>
        public async Task<WebApiResponse<List<CurveModel>>> GetAllCurve()
        {
            var response = await _integrationManager.Get<List<CurveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "Curve/GetAllCurve", true, true);

            return response;
        }
        /// <summary>
        /// The int level code is always present, because it is not nullable. A zero is sent as
        /// zero, and how zero is treated is up to the remote side.
        /// </summary>
        public async Task<WebApiResponse<List<CurveModel>>> GetCurveByLevelCode(int levelCode)
        {
            var parameters = new Dictionary<string, object>
            {
                {"levelCode",levelCode }
            };

            var response = await _integrationManager.Get<List<CurveModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "Curve/GetCurveByLevelCode",
                parameters, true, true);

            return response;
        }

        /// <summary>
        /// Goes the opposite way from GetCurveByLevelCode: given a curve code, it returns the
        /// levels as AppraisallevelModel, the same model the Curve Level methods below work with.
        /// The route spelling must match the remote action as written.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisallevelModel>>> GetCurvedlevels(int curveCode)
        {
            var parameters = new Dictionary<string, object>
            {
                {"curveCode",curveCode }
            };

            var response = await _integrationManager.Get<List<AppraisallevelModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "Curve/GetCurvedlevels",
                parameters, true, true);

            return response;
        }
        #endregion

        #region Curve Level

        /// <summary>
        /// Paged search for curve levels. The route spelling is fixed by the remote action.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<AppraisallevelModel>>> GetCurveLevelesSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<AppraisallevelModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "CurveLevel/GetCurveLevelesSearch",
                search, true, true);

            return response;
        }

        /// <summary>
        /// Uses the same bare "CurveLevel" route as GetCurveLevel but passes no key, so it asks for
        /// the whole collection as an unpaged list.
        /// </summary>
        public async Task<WebApiResponse<List<AppraisallevelModel>>> GetCurveLeveles()
        {
            var response = await _integrationManager.Get<List<AppraisallevelModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "CurveLevel",
                true, true);

            return response;
        }

        /// <summary>
        /// The only difference from GetCurveLeveles is the key argument, which selects one level
        /// instead of the collection.
        /// </summary>
        public async Task<WebApiResponse<AppraisallevelModel>> GetCurveLevel(object key)
        {
            var response = await _integrationManager.Get<AppraisallevelModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "CurveLevel", key, true, true);
            return response;
        }

        /// <summary>
        /// Adds a level via Post to the resource root and returns the service's copy.
        /// </summary>
        public async Task<WebApiResponse<AppraisallevelModel>> AddCurveLevel(AppraisallevelModel model)
        {
            var response = await _integrationManager.Post<AppraisallevelModel, AppraisallevelModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "CurveLevel", model, true, true);

            return response;
        }

        /// <summary>
        /// Edits a level via Put with the model and a separate key.
        /// </summary>
        public async Task<WebApiResponse<AppraisallevelModel>> EditCurveLevel(AppraisallevelModel model, object key)
        {
            var response = await _integrationManager.Put<AppraisallevelModel, AppraisallevelModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "CurveLevel", model, key, true, true);

            return response;
        }

        /// <summary>
        /// Deletes a level by key and returns the bool outcome.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCurveLevel(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "CurveLevel",
                key, true, true);

            return response;
        }
        #endregion

        #region Department Appraisal Element

        /// <summary>
        /// The filter posted here is a DepartmentAppraisalElementModel itself, and the reply is a
        /// page of the Detail model. The request and response types therefore differ, and the same
        /// model type is also what the save method posts.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<DepartmentAppraisalElementDetailModel>>> GetDepartmentAppraisalElements(DepartmentAppraisalElementModel search)
        {
            var response = await _integrationManager.Post<DepartmentAppraisalElementModel, PagingResult<DepartmentAppraisalElementDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "DepartmentAppraisalElement/GetDepartmentAppraisalElements", search, true, true);

            return response;
        }

        /// <summary>
        /// A single Post to the resource root stores the department's element assignment. Whether
        /// that inserts or replaces rows is decided by the remote service.
        /// </summary>
        public async Task<WebApiResponse<DepartmentAppraisalElementModel>> SaveDepartmentAppraisalElements(DepartmentAppraisalElementModel model)
        {
            var response = await _integrationManager.Post<DepartmentAppraisalElementModel, DepartmentAppraisalElementModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "DepartmentAppraisalElement", model, true, true);

            return response;
        }

        /// <summary>
        /// Posts a dedicated search object and returns a plain list rather than a PagingResult, so
        /// callers get every matching item in one reply.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeEvaluationItemModel>>> GetPositionsAppraisalElements(PositionsAppraisalElementSrch search)
        {
            var response = await _integrationManager.Post<PositionsAppraisalElementSrch, List<EmployeeEvaluationItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "DepartmentAppraisalElement/GetPositionsAppraisalElements", search, true, true);

            return response;
        }
        #endregion Department Appraisal Element

        #region Department Evaluation

        /// <summary>
        /// Despite the word Type in the route, this is a paged search driven by the posted
        /// DepartmentEvaluationSearch body.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<DepartmentEvaluationModel>>> GetDepartmentEvaluationType(DepartmentEvaluationSearch search)
        {
            var response = await _integrationManager.Post<DepartmentEvaluationSearch, PagingResult<DepartmentEvaluationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "DepartmentEvaluation/GetDepartmentEvaluationType", search, true, true);

            return response;
        }

        /// <summary>
        /// Reads one department evaluation by key on the bare resource route.
        /// </summary>
        public async Task<WebApiResponse<DepartmentEvaluationModel>> GetDepartmentEvaluation(object key)
        {
            var response = await _integrationManager.Get<DepartmentEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "DepartmentEvaluation", key, true, true);

            return response;
        }

        /// <summary>
        /// Adds a department evaluation by Post and returns the model sent back.
        /// </summary>
        public async Task<WebApiResponse<DepartmentEvaluationModel>> AddDepartmentEvaluation(DepartmentEvaluationModel model)
        {
            var response = await _integrationManager.Post<DepartmentEvaluationModel, DepartmentEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "DepartmentEvaluation", model, true, true);

            return response;
        }

        /// <summary>
        /// Updates a department evaluation by Put with the body and the key passed separately.
        /// </summary>
        public async Task<WebApiResponse<DepartmentEvaluationModel>> EditDepartmentEvaluation(DepartmentEvaluationModel model, object key)
        {
            var response = await _integrationManager.Put<DepartmentEvaluationModel, DepartmentEvaluationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "DepartmentEvaluation", model, key, true, true);

            return response;
        }
        #endregion Department Evaluation

        #region Department Relationship

        /// <summary>
        /// The dictionary keys come from nameof, so they track the C# parameter names: renaming a
        /// parameter silently changes the name sent to the remote side. locationCode is a byte, so
        /// only 0 to 255 can be passed. The string codes may be null and are still included.
        /// </summary>
        public async Task<WebApiResponse<List<SectionRelationshipModel>>> GetByDepartment(byte locationCode, string sectionCode, string departmentCode, string relatedDepartmentCode)
        {

            var parameters = new Dictionary<string, object>
            {
                {nameof(locationCode),locationCode },
                {nameof(sectionCode),sectionCode },
                {nameof(departmentCode),departmentCode },
                {nameof(relatedDepartmentCode),relatedDepartmentCode },
            };

            var response = await _integrationManager.Get<List<SectionRelationshipModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "DepartmentRelationship/GetByDepartment",
                parameters, true, true);

            return response;
        }
        //DepartmentRelationship
        public async Task<WebApiResponse<DepartmentRelationshipModel>> SaveDepartmentRelationship(DepartmentRelationshipModel model)
        {
            // Saves a relationship by posting the model to the resource root. The returned model
            // is whatever the service sends back.
            var response = await _integrationManager.Post<DepartmentRelationshipModel, DepartmentRelationshipModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "DepartmentRelationship", model, true, true);

            return response;
        }

        /// <summary>
        /// Returns bare strings rather than models, one per related department code as given by the
        /// service. The single key again comes from nameof(departmentCode).
        /// </summary>
        public async Task<WebApiResponse<List<string>>> GetRelatedDepartmentLst(string departmentCode)
        {
            var parameters = new Dictionary<string, object>
            {
                {nameof(departmentCode),departmentCode },
            };
            var response = await _integrationManager.Get<List<string>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "DepartmentRelationship/GetRelatedDepartmentLst",
                parameters, true, true);

            return response;
        }
        #endregion Department Relationship

        #region Evaluation Type Category

        /// <summary>
        /// All three filters are nullable and each is always added, so a caller can leave any of
        /// them null. The route sits under the EvaluationType controller even though the result is
        /// a list of category links.
        /// </summary>
        public async Task<WebApiResponse<List<EvaluationTypeCategoryModel>>> GetEvaluationTypeCategories(int? evaluationTypeCode, bool? isCalculated, int? categoryTypeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                {"evaluationTypeCode",evaluationTypeCode },
                {"isCalculated",isCalculated },
                {"categoryTypeCode",categoryTypeCode },
            };

            var response = await _integrationManager.Get<List<EvaluationTypeCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "EvaluationType/GetEvaluationTypeCategories",
                parameters, true, true);
            return response;
        }
        #endregion

        #region Promotion Status

        /// <summary>
        /// Paged search for promotion statuses, following the same Post-with-QuickSearchModel
        /// pattern as the other searches.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PromotionStatusModel>>> GetPromotionStatusesSearch(QuickSearchModel search)
        {
            var response = await _integrationManager.Post<QuickSearchModel, PagingResult<PromotionStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "PromotionStatus/GetPromotionStatusesSearch", search, true, true);

            return response;
        }

        /// <summary>
        /// Reads one promotion status by key on the bare resource route.
        /// </summary>
        public async Task<WebApiResponse<PromotionStatusModel>> GetPromotionStatus(object key)
        {
            var response = await _integrationManager.Get<PromotionStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "PromotionStatus",
                key, true, true);

            return response;
        }

        /// <summary>
        /// Adds a promotion status by Post to the resource root and returns the service's copy.
        /// </summary>
        public async Task<WebApiResponse<PromotionStatusModel>> AddPromotionStatus(PromotionStatusModel model)
        {
            var response = await _integrationManager.Post<PromotionStatusModel, PromotionStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "PromotionStatus", model, true, true);

            return response;
        }

        /// <summary>
        /// Edits a promotion status by Put. The key and the body are not reconciled here.
        /// </summary>
        public async Task<WebApiResponse<PromotionStatusModel>> EditPromotionStatus(PromotionStatusModel model, object key)
        {
            var response = await _integrationManager.Put<PromotionStatusModel, PromotionStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                    "PromotionStatus", model, key, true, true);

            return response;
        }

        /// <summary>
        /// Deletes a promotion status by key. The bool payload reports the remote result.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePromotionStatus(object key)
        {
            var response = await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService), "PromotionStatus",
                key, true, true);

            return response;
        }

        /// <summary>
        /// Unpaged list of all promotion statuses through its own GetAllPromotionStatus route.
        /// </summary>
        public async Task<WebApiResponse<List<PromotionStatusModel>>> GetAllPromotionStatus()
        {
            var response = await _integrationManager.Get<List<PromotionStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.AppraisalService),
                "PromotionStatus/GetAllPromotionStatus", true, true);

            return response;
        }
        #endregion
    }
}
