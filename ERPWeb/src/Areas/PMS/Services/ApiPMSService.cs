/*
 * Maps performance-management operations onto REST calls against the ERP API through
 * IIntegrationManager. Creates and searches use Post, lookups Get, updates Put and deletions
 * Delete, each with a relative route such as "MeasureType" or
 * "MeasureSetting/GetMeasureSettingsSearch". Every call resolves the base address when it runs,
 * from CommonHelper.CurrentUser's client using the ClientApi.ERPApi key, so each request goes to
 * the current user's client API and needs a current user. Extra arguments travel in route-value
 * dictionaries, and the WebApiResponse from the manager is returned without checking success or
 * unwrapping it.
 */
#region

using DALTATO.Integration.Dto;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Helper;
using Models.Base;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;

#endregion

namespace ERPWeb.Areas.PMS.Services
{
    /// <summary>
    /// Holds no state besides the integration manager, so one instance can serve calls in any
    /// order.
    /// </summary>
    public class ApiPMSService : IApiPMSService
    {
        private readonly IIntegrationManager _integrationManager;
        /// <summary>
        /// Used only for requestDate in GetMeasureCategoryByEmployee: month first, zero-padded,
        /// 24-hour clock, so 2:07:09 PM on the 5th of March goes out as "03/05/&lt;year&gt;
        /// 14:07:09".
        /// </summary>
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        public ApiPMSService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region MeasureTypes
        /// <summary>
        /// Posts the new measure type as the body and returns the model the API sends back.
        /// </summary>
        public async Task<WebApiResponse<MeasureTypeModel>> AddMeasureType(MeasureTypeModel model)
        {
            return await _integrationManager.Post<MeasureTypeModel, MeasureTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType", model);
        }
        public async Task<WebApiResponse<MeasureTypeModel>> EditMeasureType(MeasureTypeModel model, object key)
        {
            // The id in the Put route is taken from model.MeasureTypeCode.
            return await _integrationManager.Put<MeasureTypeModel, MeasureTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType", model, model.MeasureTypeCode);
        }
        public async Task<WebApiResponse<IList<MeasureTypeModel>>> GetMeasureTypeList()
        {
            // Uses the "MeasureType/GetList" route, while GetMeasureTypes below reads the bare
            // "MeasureType" route; both return lists of measure types.
            return await _integrationManager.Get<IList<MeasureTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType/GetList");
        }

        public async Task<WebApiResponse<IList<MeasureTypeModel>>> GetMeasureTypes()
        {
            return await _integrationManager.Get<IList<MeasureTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType");
        }
        public async Task<WebApiResponse<PagingResult<MeasureTypeModel>>> GetMeasureTypes_Read(QuickSearchModel search)
        {
            // Searches go as POST so the whole QuickSearchModel is sent as the body; the result is
            // a PagingResult page, not the full set.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MeasureTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType/GetMeasureTypesSearch", search);
        }
        public async Task<WebApiResponse<MeasureTypeModel>> GetMeasureTypes(object key)
        {
            // Overload for a single record: the key is appended to the "MeasureType" route.
            return await _integrationManager.Get<MeasureTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType", key);
        }
        public async Task<WebApiResponse<bool>> RemoveMeasureType(object key)
        {
            // The bool payload carries the API's answer to the delete; transport failure shows in
            // the wrapper, not in this value.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureType", key);
        }
        #endregion

        #region HowToMeasure
        public async Task<WebApiResponse<HowToMeasureModel>> AddHowToMeasure(HowToMeasureModel model)
        {
            return await _integrationManager.Post<HowToMeasureModel, HowToMeasureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HowToMeasure", model);
        }
        public async Task<WebApiResponse<HowToMeasureModel>> EditHowToMeasures(HowToMeasureModel model, object key)
        {
            // As with the other edits, the Put id comes from model.HowToMeasureCode.
            return await _integrationManager.Put<HowToMeasureModel, HowToMeasureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HowToMeasure", model, model.HowToMeasureCode);
        }
        public async Task<WebApiResponse<bool>> RemoveHowToMeasures(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HowToMeasure", key);
        }
        /// <summary>
        /// Returns every how-to-measure record in one call, with no paging.
        /// </summary>
        public async Task<WebApiResponse<IList<HowToMeasureModel>>> GetHowToMeasures()
        {
            return await _integrationManager.Get<IList<HowToMeasureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HowToMeasure");
        }
        public async Task<WebApiResponse<HowToMeasureModel>> GetHowToMeasure(object key)
        {
            return await _integrationManager.Get<HowToMeasureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "HowToMeasure", key);
        }
        #endregion

        #region TargetValueTypes
        public async Task<WebApiResponse<TargetValueTypeModel>> AddTargetValueType(TargetValueTypeModel model)
        {
            return await _integrationManager.Post<TargetValueTypeModel, TargetValueTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "TargetValueType", model);
        }
        public async Task<WebApiResponse<TargetValueTypeModel>> EditTargetValueType(TargetValueTypeModel model, object key)
        {
            // The Put id comes from model.TargetValueTypeCode.
            return await _integrationManager.Put<TargetValueTypeModel, TargetValueTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "TargetValueType", model, model.TargetValueTypeCode);
        }
        public async Task<WebApiResponse<TargetValueTypeModel>> GetTargetValueType(object key)
        {
            return await _integrationManager.Get<TargetValueTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "TargetValueType", key);
        }
        public async Task<WebApiResponse<IList<TargetValueTypeModel>>> GetTargetValueTypes()
        {
            return await _integrationManager.Get<IList<TargetValueTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "TargetValueType");
        }
        public async Task<WebApiResponse<bool>> RemoveTargetValueType(object key)
        {
            // Deletes by key on the "TargetValueType" route and returns the API's bool answer.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "TargetValueType", key);
        }
        #endregion

        #region Measure Setting
        public async Task<WebApiResponse<IList<MeasureSettingModel>>> GetMeasureSetting(int? measureTypeCode, int? measureCategoryCode)
        {
            // Both filters are nullable and are added to the dictionary even when they have no
            // value; what the manager sends for a null entry depends on IIntegrationManager.
            var routeValues = new Dictionary<string, object>
            {
                { "measureTypeCode", measureTypeCode },
                { "measureCategoryCode", measureCategoryCode }
            };
            return await _integrationManager.Get<IList<MeasureSettingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureSetting", routeValues);
        }

        public async Task<WebApiResponse<PagingResult<MeasureSettingModel>>> GetMeasureSetting_Read(SearchMeasureSettingModel search)
        {
            // Filtered and paged search posted as a SearchMeasureSettingModel body.
            return
                    await
                        _integrationManager.Post<SearchMeasureSettingModel, PagingResult<MeasureSettingModel>>(
                            CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                            "MeasureSetting/GetMeasureSettingsSearch", search);
        }
        /// <summary>
        /// With one argument, a call such as GetMeasureSetting(5) binds to this object-key
        /// overload, because the list overload needs two arguments.
        /// </summary>
        public async Task<WebApiResponse<MeasureSettingModel>> GetMeasureSetting(object key)
        {
            return
                await
                    _integrationManager.Get<MeasureSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                        "MeasureSetting", key);
        }
        public async Task<WebApiResponse<MeasureSettingModel>> AddMeasureSetting(MeasureSettingModel model)
        {
            return
                  await
                      _integrationManager.Post<MeasureSettingModel, MeasureSettingModel>(
                          CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                          "MeasureSetting", model);
        }
        public async Task<WebApiResponse<MeasureSettingModel>> EditMeasureSetting(MeasureSettingModel model, object key)
        {
            // Put id is model.MeasureSettingCode.
            return
               await
                   _integrationManager.Put<MeasureSettingModel, MeasureSettingModel>(
                       CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                       "MeasureSetting", model, model.MeasureSettingCode);
        }
        public async Task<WebApiResponse<bool>> RemoveMeasureSetting(object key)
        {
            return
               await
                   _integrationManager.Delete<bool>(
                       CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                       "MeasureSetting", key);
        }
        public async Task<WebApiResponse<List<MeasureSettingEmployeeModel>>> GetMeasureSettingEmployees(int id)
        {
            // The setting code travels as an "id" route value, not as the appended key used by the
            // single-record lookups.
            var routeValues = new Dictionary<string, object>
            {
                { "id", id }
            };
            return await _integrationManager.Get<List<MeasureSettingEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureSetting/GetMeasureSettingEmployees", routeValues);
        }
        #endregion

        #region Measure Setting Assignation
        public async Task<WebApiResponse<MeasureSettingAssignEmpsModel>> GetMeasureSettingAssignation(int measureSettingCode, byte? locationCode)
        {
            // locationCode is a nullable byte and is passed as it is, null included.
            var routeValues = new Dictionary<string, object>
            {
                { "measureSettingCode", measureSettingCode },
                { "locationCode", locationCode }
            };
            return await _integrationManager.Get<MeasureSettingAssignEmpsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureSetting/GetMeasureSettingAssignation", routeValues);
        }

        public async Task<WebApiResponse<List<MeasureSettingAssignationModel>>> SaveMeasureSettingAssignation(List<MeasureSettingAssignationModel> settingAssignList)
        {
            // The whole assignment list goes in one POST body and the API returns a list in reply.
            return await _integrationManager.Post<List<MeasureSettingAssignationModel>, List<MeasureSettingAssignationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureSetting/SaveMeasureSettingAssignation", settingAssignList);
        }
        public async Task<WebApiResponse<bool>> DeleteMeasureSettingAssignation(object key)
        {
            // Unlike the other removes, the key is wrapped in a dictionary under "id" and sent to
            // a named action route.
            var routeValues = new Dictionary<string, object>
            {
                { "id", key }
            };
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureSetting/DeleteMeasureSettingAssignation", routeValues);
        }

        public async Task<WebApiResponse<List<int>>> GetMeasureSettingAssignationCodes(int measureSettingCode)
        {
            var routeValues = new Dictionary<string, object>
            {
                { "measureSettingCode", measureSettingCode }
            };
            // Returns only the assignment codes for a setting, as integers.
            return await _integrationManager.Get<List<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureSetting/GetMeasureSettingAssignationCodes", routeValues);
        }
        #endregion

        #region Measure Categories
        public async Task<WebApiResponse<MeasureCategoryModel>> AddMeasureCategory(MeasureCategoryModel model)
        {
            return await _integrationManager.Post<MeasureCategoryModel, MeasureCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureCategory", model);
        }

        public async Task<WebApiResponse<MeasureCategoryModel>> EditMeasureCategory(MeasureCategoryModel model, object key)
        {
            return await _integrationManager.Put<MeasureCategoryModel, MeasureCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureCategory", model, model.MeasureCategoryCode);
        }
        public async Task<WebApiResponse<IList<MeasureCategoryModel>>> GetMeasureCategorys()
        {
            return await _integrationManager.Get<IList<MeasureCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureCategory");
        }

        public async Task<WebApiResponse<PagingResult<MeasureCategoryModel>>> GetMeasureCategorys_Read(QuickSearchModel search)
        {
            return
              await
                  _integrationManager.Post<QuickSearchModel, PagingResult<MeasureCategoryModel>>(
                      CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                      "MeasureCategory/GetMeasureCategorysSearch", search);
        }

        public async Task<WebApiResponse<IList<MeasureCategoryModel>>> GetMeasureCategoryByEmployee(DateTime requestDate, int employeeCode)
        {
            // The date goes as a string in _dateTimeFormat, while the employee code stays an int.
            var routeValues = new Dictionary<string, object>
            {
                { "requestDate", requestDate.ToString(_dateTimeFormat) },
                { "employeeCode", employeeCode }
            };

            // Returns the measure categories for that employee at that date.
            return
            await
                _integrationManager.Get<IList<MeasureCategoryModel>>
                (CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                "MeasureCategory/GetMeasureCategoryByEmployee", routeValues);
        }

        public async Task<WebApiResponse<IList<EmployeeTargetModel>>> GetEmployeeTarget(int employeeCode, int measureCategoryCode, string measureSettingAssignationCodes)
        {
            // measureSettingAssignationCodes is a single string passed through unchanged; building
            // it from a set of codes is left to the caller.
            var routeValues = new Dictionary<string, object>
            {
                { "measureCategoryCode", measureCategoryCode },
                { "employeeCode", employeeCode },
                { "measureSettingAssignationCodes", measureSettingAssignationCodes }
            };
            return await _integrationManager.Get<IList<EmployeeTargetModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi),
                "MeasureCategory/GetEmployeeTarget", routeValues);
        }

        public async Task<WebApiResponse<MeasureCategoryModel>> GetMeasureCategory(object key)
        {
            return await _integrationManager.Get<MeasureCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureCategory", key);
        }
        public async Task<WebApiResponse<bool>> RemoveMeasureCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "MeasureCategory", key);
        }
        #endregion

        #region Common
        public async Task<WebApiResponse<List<LookUpModel>>> GetSections(UserSectionList userSectionList)
        {
            // Sends the UserSectionList as a POST body and returns the sections as lookup pairs.
            return await _integrationManager.Post<UserSectionList, List<LookUpModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERPApi), "PMSCommon/GetSections", userSectionList);
        }
        #endregion

    }
}
