/*
 * Forwards basic-data operations from the web layer to remote HTTP APIs through one injected
 * integration manager, returning the manager's WebApiResponse wrapper to the caller unchanged.
 * Each method first resolves a base API by asking the current user's client for the address
 * registered under a ClientApi key, then names a controller route such as "Country" or
 * "City/GetAllCitiesByCountryCode". Lists and single records are fetched with Get, creates and
 * searches go out as Post, updates as Put and removals as Delete. Arguments beyond a single key
 * travel in a dictionary whose keys are the parameter names the remote action expects. The class
 * holds no state besides the manager, and the current user is read again on every call.
 */
using BLL.Common;
using Models.BasicData;
using ReligionModel = Models.BasicData.ReligionModel;
using PositionModel = Models.BasicData.PositionModel;
using Models.Personal;
using Models.WorkFlow.ApiDto;
using Models.Common;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ERPWeb.Helper;
using Models.Base;

namespace ERPWeb.Areas.BasicData
{
    /// <summary>
    /// Thin adapter for IApiBasicDataService that builds no models and validates nothing, so any
    /// change to a route string or dictionary key here must match the remote action exactly or the
    /// call reaches the wrong endpoint or binds nothing.
    /// </summary>
    public class ApiBasicDataService : IApiBasicDataService
    {
        /// <summary>
        /// The only dependency. It is assigned once in the constructor and used by every method, so
        /// how routes, keys, bodies and dictionaries become HTTP requests is decided there and not
        /// in this class.
        /// </summary>
        readonly IIntegrationManager _integrationManager;

        /// <summary>
        /// No null check is made, so a null manager is stored as is and only fails with a
        /// NullReferenceException at the first method call.
        /// </summary>
        public ApiBasicDataService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region OrganizationStructure
        /// <summary>
        /// CommonHelper.CurrentUser is evaluated inside each call, so the API address follows
        /// whichever user is current when the method runs, not the user who was current when the
        /// service was created.
        /// </summary>
        public async Task<WebApiResponse<IList<OrganizationStructureModel>>> GetOrganizationStructure()
        {
            return await _integrationManager.Get<IList<OrganizationStructureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure");
        }

        /// <summary>
        /// The key is passed to the manager as an opaque object, so its runtime type must be one
        /// the remote OrganizationStructure action can bind.
        /// </summary>
        public async Task<WebApiResponse<OrganizationStructureModel>> GetOrganizationStructure(object key)
        {
            return await _integrationManager.Get<OrganizationStructureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure", key);
        }

        /// <summary>
        /// The model is posted as the body, and the reply is deserialized into the same
        /// OrganizationStructureModel type that was sent.
        /// </summary>
        public async Task<WebApiResponse<OrganizationStructureModel>> AddOrganizationStructure(OrganizationStructureModel model)
        {
            return await _integrationManager.Post<OrganizationStructureModel, OrganizationStructureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure", model);
        }

        /// <summary>
        /// The identifier placed on the Put is read from model.OrganizationStructureId, so that
        /// property must be set on the model before calling.
        /// </summary>
        public async Task<WebApiResponse<OrganizationStructureModel>> EditOrganizationStructure(OrganizationStructureModel model, object key)
        {
            return await _integrationManager.Put<OrganizationStructureModel, OrganizationStructureModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure", model, model.OrganizationStructureId);
        }

        /// <summary>
        /// The outcome of the removal comes back as a bool inside the response wrapper. The request
        /// carries only the resource name and the key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveOrganizationStructure(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure", key);
        }

        public async Task<WebApiResponse<int>> GetNextCodeByParent(int parentId)
        {
            // Named arguments are collected in a dictionary keyed by the remote parameter name.
            // For example, parentId 12 becomes {"parentId": 12} for the GetNextCodeByParent
            // action, and the int the server returns is passed back unchanged.
            Dictionary<string, object> args = new() { { "parentId", parentId } };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure/GetNextCodeByParent", args);
        }

        /// <summary>
        /// Both identifiers are typed object and forwarded untouched, so the caller decides their
        /// wire form. The change is issued through Get, and the server's int reply is returned as
        /// is.
        /// </summary>
        public async Task<WebApiResponse<int>> ChangeParentOrganizationStructure(object organizationStructureId, object newParentCode)
        {
            Dictionary<string, object> args = new() { { "organizationStructureId", organizationStructureId }, { "newParentCode", newParentCode } };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure/ChangeParentOrganizationStructure", args);
        }

        public async Task<WebApiResponse<IList<OrganizationStructureModel>>> GetOrganizationStructureChart(int organizationStructureId, int? groupId)
        {
            // groupId is nullable and is added to the dictionary even when it is null, so the
            // entry is present with a null value. How that entry is encoded is left to the
            // integration manager.
            Dictionary<string, object> args = new() { { "organizationStructureId", organizationStructureId }, { "groupId", groupId } };
            return await _integrationManager.Get<IList<OrganizationStructureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure/GetOrganizationStructureChart", args);
        }

        public async Task<WebApiResponse<int>> GetCategoryToNextStructure(int organizationStructureId)
        {
            // Follows the same single-entry dictionary pattern as GetNextCodeByParent, but is
            // aimed at the GetCategoryToNextStructure action.
            Dictionary<string, object> args = new() { { "organizationStructureId", organizationStructureId } };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure/GetCategoryToNextStructure", args);
        }

        public async Task<WebApiResponse<IList<OrganizationStructureModel>>> GetOrganizationStructureWithGroups(int groupId)
        {
            // Only groupId is sent, and the list returned is whatever the server action produces
            // for that group.
            Dictionary<string, object> args = new() { { "groupId", groupId } };
            return await _integrationManager.Get<IList<OrganizationStructureModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructure/GetOrganizationStructureWithGroups", args);
        }
        #endregion OrganizationStructure

        #region Country
        /// <summary>
        /// Country, City, ConditionCategory, Condition and Religion repeat the
        /// OrganizationStructure shape on the Company API: list all, get one by key, Post to add,
        /// Put to edit and Delete to remove.
        /// </summary>
        public async Task<WebApiResponse<IList<CountryModel>>> GetCountry()
        {
            return await _integrationManager.Get<IList<CountryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Country");
        }

        public async Task<WebApiResponse<CountryModel>> GetCountry(object key)
        {
            return await _integrationManager.Get<CountryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Country", key);
        }

        public async Task<WebApiResponse<CountryModel>> AddCountry(CountryModel model)
        {
            return await _integrationManager.Post<CountryModel, CountryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Country", model);
        }

        public async Task<WebApiResponse<CountryModel>> EditCountry(CountryModel model, object key)
        {
            // The Put identifier is taken from model.CountryCode, so the model must carry the code
            // of the record being edited.
            return await _integrationManager.Put<CountryModel, CountryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Country", model, model.CountryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveCountry(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Country", key);
        }
        #endregion Country

        #region City
        public async Task<WebApiResponse<IList<CityModel>>> GetCity()
        {
            return await _integrationManager.Get<IList<CityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City");
        }

        public async Task<WebApiResponse<CityModel>> GetCity(object key)
        {
            return await _integrationManager.Get<CityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City", key);
        }

        public async Task<WebApiResponse<CityModel>> AddCity(CityModel model)
        {
            return await _integrationManager.Post<CityModel, CityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City", model);
        }

        public async Task<WebApiResponse<CityModel>> EditCity(CityModel model, object key)
        {
            // The Put identifier comes from model.CityCode.
            return await _integrationManager.Put<CityModel, CityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City", model, model.CityCode);
        }

        public async Task<WebApiResponse<bool>> RemoveCity(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City", key);
        }

        public async Task<WebApiResponse<IList<CityModel>>> GetCitiesByCountry(int countryCode)
        {
            // countryCode is passed to the dedicated "City/GetAllCitiesByCountryCode" action, the
            // same call GetAllCitiesByCountryCode makes. The result is typed as a list.
            return await _integrationManager.Get<IList<CityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City/GetAllCitiesByCountryCode", countryCode);
        }
        
        public async Task<WebApiResponse<IList<CityModel>>> GetAllCitiesByCountryCode(int countryCode)
        {
            // countryCode goes in the position the other methods use for a record key, not as a
            // named dictionary entry, so where it lands in the request follows the manager's key
            // handling.
            return await _integrationManager.Get<IList<CityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "City/GetAllCitiesByCountryCode", countryCode);
        }
        #endregion City

        #region ConditionCategory
        public async Task<WebApiResponse<IList<ConditionCategoryModel>>> GetConditionCategory()
        {
            return await _integrationManager.Get<IList<ConditionCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "ConditionCategory");
        }

        public async Task<WebApiResponse<ConditionCategoryModel>> GetConditionCategory(object key)
        {
            return await _integrationManager.Get<ConditionCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "ConditionCategory", key);
        }

        public async Task<WebApiResponse<ConditionCategoryModel>> AddConditionCategory(ConditionCategoryModel model)
        {
            return await _integrationManager.Post<ConditionCategoryModel, ConditionCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "ConditionCategory", model);
        }

        public async Task<WebApiResponse<ConditionCategoryModel>> EditConditionCategory(ConditionCategoryModel model, object key)
        {
            // The Put identifier is model.ConditioncategoryCode, spelled as declared on the model.
            return await _integrationManager.Put<ConditionCategoryModel, ConditionCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "ConditionCategory", model, model.ConditioncategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveConditionCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "ConditionCategory", key);
        }
        #endregion ConditionCategory

        #region Condition
        public async Task<WebApiResponse<IList<ConditionModel>>> GetCondition()
        {
            return await _integrationManager.Get<IList<ConditionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Condition");
        }

        public async Task<WebApiResponse<ConditionModel>> GetCondition(object key)
        {
            return await _integrationManager.Get<ConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Condition", key);
        }

        public async Task<WebApiResponse<ConditionModel>> AddCondition(ConditionModel model)
        {
            return await _integrationManager.Post<ConditionModel, ConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Condition", model);
        }

        public async Task<WebApiResponse<ConditionModel>> EditCondition(ConditionModel model, object key)
        {
            // The Put identifier is taken from model.ConditionCode.
            return await _integrationManager.Put<ConditionModel, ConditionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Condition", model, model.ConditionCode);
        }

        public async Task<WebApiResponse<bool>> RemoveCondition(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Condition", key);
        }

        public async Task<WebApiResponse<IList<ConditionModel>>> GetAllConditionsByCategoryCode(int categoryCode)
        {
            // categoryCode 3 becomes {"categoryCode": 3}, and the conditions for that category
            // come back as a list.
            Dictionary<string, object> args = new() { { "categoryCode", categoryCode } };
            return await _integrationManager.Get<IList<ConditionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Condition/GetAllConditionsByCategoryCode", args);
        }
        #endregion Condition

        #region Location
        /// <summary>
        /// Location and Position use the same list, get-by-key and Put-by-model-code pattern as the
        /// other resources on the Company API.
        /// </summary>
        public async Task<WebApiResponse<IList<LocationModel>>> GetLocation()
        {
            return await _integrationManager.Get<IList<LocationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Location");
        }

        public async Task<WebApiResponse<LocationModel>> GetLocation(object key)
        {
            return await _integrationManager.Get<LocationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Location", key);
        }        

        public async Task<WebApiResponse<LocationModel>> EditLocation(LocationModel model, object key)
        {
            // The Put identifier is taken from model.LocationCode.
            return await _integrationManager.Put<LocationModel, LocationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Location", model, model.LocationCode);
        }

        public async Task<WebApiResponse<IList<LocationModel>>> GetLocationsAccess(string locationCodes)
        {
            // locationCodes is a single string sent under one dictionary key, so several codes
            // must already be joined by the caller in the format the server action parses.
            Dictionary<string, object> args = new() { { "locationCodes", locationCodes } };
            return await _integrationManager.Get<IList<LocationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Location/GetLocationsAccess", args);
        }
        #endregion Location

        #region Position
        /// <summary>
        /// Because of the alias at the top of the file, PositionModel here always means
        /// Models.BasicData.PositionModel, whatever other imported namespaces declare.
        /// </summary>
        public async Task<WebApiResponse<IList<PositionModel>>> GetPosition()
        {
            return await _integrationManager.Get<IList<PositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Position");
        }

        public async Task<WebApiResponse<PositionModel>> GetPosition(object key)
        {
            return await _integrationManager.Get<PositionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Position", key);
        }

        public async Task<WebApiResponse<PositionModel>> EditPosition(PositionModel model, object key)
        {
            // The Put identifier is taken from model.PositionCode.
            return await _integrationManager.Put<PositionModel, PositionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Position", model, model.PositionCode);
        }

        public async Task<WebApiResponse<IList<PositionModel>>> GetJobsByCategory(int jobCategoryCode)
        {
            // jobCategoryCode is sent under its own name to Position/GetJobsByCategory, and the
            // positions come back as a list.
            Dictionary<string, object> args = new() { { "jobCategoryCode", jobCategoryCode } };
            return await _integrationManager.Get<IList<PositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Position/GetJobsByCategory", args);
        }
        #endregion Position

        #region PositionCondition
        public async Task<WebApiResponse<IList<PositionConditionModel>>> GetPositionCondition(string positionCode, string conditionCategoryIdz)
        {
            // Both arguments are forwarded as strings without parsing, so their format is whatever
            // the PositionCondition action accepts.
            Dictionary<string, object> args = new() { { "positionCode", positionCode }, { "conditionCategoryIdz", conditionCategoryIdz } };
            return await _integrationManager.Get<IList<PositionConditionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "PositionCondition/GetPositionCondition", args);
        }

        public async Task<WebApiResponse<IList<ConditionCategoryModel>>> GetAllConditionCategoryByPositionCode(string positionCode)
        {
            Dictionary<string, object> args = new() { { "positionCode", positionCode } };
            // Although the request goes to the PositionCondition controller, the reply is typed as
            // ConditionCategoryModel items rather than position conditions.
            return await _integrationManager.Get<IList<ConditionCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "PositionCondition/GetAllConditionCategoryByPositionCode", args);
        }

        public async Task<WebApiResponse<string>> SavePositionCondition(List<PositionConditionModel> lstPositionCondition, string strConditionCategoryIdz)
        {
            // Combines a body with dictionary arguments. The list of conditions is posted as the
            // body, where a List satisfies the IList type parameter, strConditionCategoryIdz
            // travels in the args dictionary, and the server's reply is read as a string.
            Dictionary<string, object> args = new() { { "strConditionCategoryIdz", strConditionCategoryIdz } };
            return await _integrationManager.Post<IList<PositionConditionModel>, string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "PositionCondition", lstPositionCondition, args);
        }
        #endregion PositionCondition

        #region OrganizationCategory
        public async Task<WebApiResponse<PagingResult<OrganizationCategoryModel>>> SearchOrganizationCategory(QuickSearchModel search)
        {
            // Search uses Post because the QuickSearchModel criteria go in the body. The reply is
            // a PagingResult of categories rather than a plain list.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<OrganizationCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationCategory/SearchOrganizationCategory", search);
        }

        public async Task<WebApiResponse<IList<OrganizationCategoryModel>>> GetOrganizationCategory()
        {
            return await _integrationManager.Get<IList<OrganizationCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationCategory");
        }

        public async Task<WebApiResponse<OrganizationCategoryModel>> GetOrganizationCategory(object key)
        {
            return await _integrationManager.Get<OrganizationCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationCategory", key);
        }

        public async Task<WebApiResponse<OrganizationCategoryModel>> AddOrganizationCategory(OrganizationCategoryModel model)
        {
            return await _integrationManager.Post<OrganizationCategoryModel, OrganizationCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationCategory", model);
        }

        public async Task<WebApiResponse<OrganizationCategoryModel>> EditOrganizationCategory(OrganizationCategoryModel model, object key)
        {
            // The Put identifier is taken from model.OrganizationCategoryCode.
            return await _integrationManager.Put<OrganizationCategoryModel, OrganizationCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationCategory", model, model.OrganizationCategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveOrganizationCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationCategory", key);
        }
        #endregion OrganizationCategory

        #region OrganizationGroup
        public async Task<WebApiResponse<PagingResult<OrganizationGroupModel>>> SearchOrganizationGroup(QuickSearchModel search)
        {
            // Same search pattern as SearchOrganizationCategory, but it targets
            // OrganizationGroup/SearchOrganizationGroup and pages OrganizationGroupModel items.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<OrganizationGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationGroup/SearchOrganizationGroup", search);
        }

        public async Task<WebApiResponse<IList<OrganizationGroupModel>>> GetOrganizationGroup()
        {
            return await _integrationManager.Get<IList<OrganizationGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationGroup");
        }

        public async Task<WebApiResponse<OrganizationGroupModel>> GetOrganizationGroup(object key)
        {
            return await _integrationManager.Get<OrganizationGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationGroup", key);
        }

        public async Task<WebApiResponse<OrganizationGroupModel>> AddOrganizationGroup(OrganizationGroupModel model)
        {
            return await _integrationManager.Post<OrganizationGroupModel, OrganizationGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationGroup", model);
        }

        public async Task<WebApiResponse<OrganizationGroupModel>> EditOrganizationGroup(OrganizationGroupModel model, object key)
        {
            // The Put identifier is taken from model.OrganizationGroupCode.
            return await _integrationManager.Put<OrganizationGroupModel, OrganizationGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationGroup", model, model.OrganizationGroupCode);
        }

        public async Task<WebApiResponse<bool>> RemoveOrganizationGroup(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationGroup", key);
        }
        #endregion OrganizationGroup

        #region OrganizationStructureUserPrivilege
        public async Task<WebApiResponse<IList<OrgStructureUserEmployeeModel>>> GetOrganizationStructureUserEmployees(int userId, string organizationStructureIdz, string country)
        {
            // Sends three named arguments. organizationStructureIdz is one string passed
            // unchanged, so the caller must encode any set of ids in it.
            Dictionary<string, object> args = new() { { "userId", userId }, { "organizationStructureIdz", organizationStructureIdz }, { "country", country } };
            return await _integrationManager.Get<IList<OrgStructureUserEmployeeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructureUserPrivilege/GetOrganizationStructureUserEmployees", args);
        }

        /// <summary>
        /// The ids come back as IList&lt;int&gt;, while GetOrganizationStructureUserEmployees takes
        /// ids as a single string, so the two differ in how they represent the same kind of value.
        /// </summary>
        public async Task<WebApiResponse<IList<int>>> GetOrganizationStructureIdz(int userId)
        {
            Dictionary<string, object> args = new() { { "userId", userId } };
            return await _integrationManager.Get<IList<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructureUserPrivilege/GetOrganizationStructureIdz", args);
        }

        public async Task<WebApiResponse<OrgStructureUserEmployeeModel>> SaveOrganizationStructureUserPrivilege(OrgStructureUserEmployeeModel model)
        {
            // The whole model is posted, and the reply is read back as the same
            // OrgStructureUserEmployeeModel type.
            return await _integrationManager.Post<OrgStructureUserEmployeeModel, OrgStructureUserEmployeeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "OrganizationStructureUserPrivilege", model);
        }

        /// <summary>
        /// Despite its region, this call targets the AddOrgStructure controller's
        /// AddOrganizationStructure action and reports its result as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> SaveAddOrgStructure(int userCode, string dateHij, DateTime date, bool isLocationManadatory, TimeSpan waitTime)
        {
            // date is converted with DateTime.ToString(), so its text follows the current thread
            // culture. dateHij is forwarded exactly as the caller gave it.
            Dictionary<string, object> args = new() { { "userCode", userCode }, { "dateHij", dateHij }, { "date", date.ToString() }, { "isLocationManadatory", isLocationManadatory } };
            // waitTime is not a request argument. It is handed to the manager's own waitTime
            // parameter through a named argument.
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "AddOrgStructure/AddOrganizationStructure", args, waitTime: waitTime);
        }
        #endregion OrganizationStructureUserPrivilege

        #region Religion
        /// <summary>
        /// Because of the alias at the top of the file, ReligionModel always means
        /// Models.BasicData.ReligionModel, whatever other imported namespaces declare.
        /// </summary>
        public async Task<WebApiResponse<IList<ReligionModel>>> GetReligion()
        {
            return await _integrationManager.Get<IList<ReligionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Religion");
        }

        public async Task<WebApiResponse<ReligionModel>> GetReligion(object key)
        {
            return await _integrationManager.Get<ReligionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Religion", key);
        }

        public async Task<WebApiResponse<ReligionModel>> AddReligion(ReligionModel model)
        {
            return await _integrationManager.Post<ReligionModel, ReligionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Religion", model);
        }

        public async Task<WebApiResponse<ReligionModel>> EditReligion(ReligionModel model, object key)
        {
            // The Put identifier is taken from model.ReligionCode.
            return await _integrationManager.Put<ReligionModel, ReligionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Religion", model, model.ReligionCode);
        }

        public async Task<WebApiResponse<bool>> RemoveReligion(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Company), "Religion", key);
        }
        #endregion Religion

        #region Guest
        /// <summary>
        /// Guest calls resolve their address under ClientApi.Payroll instead of ClientApi.Company,
        /// so they reach whatever API the user's client registers for that key. Switching the key
        /// would send them to the Company address instead.
        /// </summary>
        public async Task<WebApiResponse<IList<GuestModel>>> GetGuest()
        {
            return await _integrationManager.Get<IList<GuestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Payroll), "Guest");
        }

        public async Task<WebApiResponse<GuestModel>> GetGuest(object key)
        {
            // Lookup by key follows the same pattern as the Company resources, only against the
            // Payroll address.
            return await _integrationManager.Get<GuestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Payroll), "Guest", key);
        }

        public async Task<WebApiResponse<GuestModel>> AddGuest(GuestModel model)
        {
            return await _integrationManager.Post<GuestModel, GuestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Payroll), "Guest", model);
        }

        public async Task<WebApiResponse<GuestModel>> EditGuest(GuestModel model, object key)
        {
            // The Put identifier is taken from model.GuestCode, on the Payroll API.
            return await _integrationManager.Put<GuestModel, GuestModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Payroll), "Guest", model, model.GuestCode);
        }

        public async Task<WebApiResponse<bool>> RemoveGuest(object key)
        {
            // The removal result comes back as a bool from the Payroll API's Guest route.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Payroll), "Guest", key);
        }
        #endregion Guest
    }
}
