/*
 * Declares the asynchronous contract for reading and changing basic reference data: organization
 * structures, countries, cities, condition categories and conditions, locations, positions,
 * organization categories, religions, guests, organization groups and per-user
 * organization-structure privileges. Every method returns a Task of WebApiResponse. Callers await
 * the call and then read the wrapped value, which may be a list, a single model, a bool, an int or
 * a string. Most regions repeat one pattern of list, get by key, add, edit and remove, with extra
 * lookups alongside. Implementations supply all behavior, and the interface itself holds no state
 * and needs no call order.
 */
using Models.BasicData;
using ReligionModel = Models.BasicData.ReligionModel;
using PositionModel = Models.BasicData.PositionModel;
using Models.Personal;
using Models.WorkFlow.ApiDto;
using Models.Common;
using Models.Base;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.BasicData
{
    /// <summary>
    /// Method names are overloaded by parameter list: the parameterless form returns the whole list
    /// and the form taking object key returns one model, so GetCountry() and GetCountry(5) reach
    /// different members.
    /// </summary>
    public interface IApiBasicDataService
    {
        #region * OrganizationStructure *
        Task<WebApiResponse<IList<OrganizationStructureModel>>> GetOrganizationStructure();
        /// <summary>
        /// The key is typed object, so the compiler accepts any value here, from an int to a
        /// string; matching the type the implementation expects is left to the caller.
        /// </summary>
        Task<WebApiResponse<OrganizationStructureModel>> GetOrganizationStructure(object key);
        Task<WebApiResponse<OrganizationStructureModel>> AddOrganizationStructure(OrganizationStructureModel model);
        /// <summary>
        /// Edit methods take the key separately from the model rather than reading it from the
        /// model, and remove methods report their outcome only as a bool inside the response.
        /// </summary>
        Task<WebApiResponse<OrganizationStructureModel>> EditOrganizationStructure(OrganizationStructureModel model, object key);
        Task<WebApiResponse<bool>> RemoveOrganizationStructure(object key);
        Task<WebApiResponse<int>> GetNextCodeByParent(int parentId);
        /// <summary>
        /// Both arguments are object, so swapping the structure id and the new parent code still
        /// compiles; keep the order shown.
        /// </summary>
        Task<WebApiResponse<int>> ChangeParentOrganizationStructure(object organizationStructureId, object newParentCode);
        /// <summary>
        /// groupId is nullable while organizationStructureId is not, so a chart request can be made
        /// with a null group but always needs a structure id.
        /// </summary>
        Task<WebApiResponse<IList<OrganizationStructureModel>>> GetOrganizationStructureChart(int organizationStructureId, int? groupId);
        Task<WebApiResponse<int>> GetCategoryToNextStructure(int parentId);
        Task<WebApiResponse<IList<OrganizationStructureModel>>> GetOrganizationStructureWithGroups(int groupId);
        #endregion

        #region * Country *
        Task<WebApiResponse<IList<CountryModel>>> GetCountry();
        Task<WebApiResponse<CountryModel>> GetCountry(object key);
        Task<WebApiResponse<CountryModel>> AddCountry(CountryModel model);
        Task<WebApiResponse<CountryModel>> EditCountry(CountryModel model, object key);
        Task<WebApiResponse<bool>> RemoveCountry(object key);
        #endregion

        #region * City *
        Task<WebApiResponse<IList<CityModel>>> GetCity();
        Task<WebApiResponse<CityModel>> GetCity(object key);
        Task<WebApiResponse<CityModel>> AddCity(CityModel model);
        Task<WebApiResponse<CityModel>> EditCity(CityModel model, object key);
        Task<WebApiResponse<bool>> RemoveCity(object key);
        /// <summary>
        /// These two country-scoped city lookups share the same int parameter and the same return
        /// type, so the compiler cannot catch one called in place of the other; pick by name with
        /// care.
        /// </summary>
        Task<WebApiResponse<IList<CityModel>>> GetCitiesByCountry(int countryCode);
        Task<WebApiResponse<IList<CityModel>>> GetAllCitiesByCountryCode(int countryCode);
        #endregion

        #region * Condition *
        Task<WebApiResponse<IList<ConditionCategoryModel>>> GetConditionCategory();
        Task<WebApiResponse<ConditionCategoryModel>> GetConditionCategory(object key);
        Task<WebApiResponse<ConditionCategoryModel>> AddConditionCategory(ConditionCategoryModel model);
        Task<WebApiResponse<ConditionCategoryModel>> EditConditionCategory(ConditionCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveConditionCategory(object key);
        #endregion

        #region * Condition Attributes *
        Task<WebApiResponse<IList<ConditionModel>>> GetCondition();
        Task<WebApiResponse<ConditionModel>> GetCondition(object key);
        Task<WebApiResponse<ConditionModel>> AddCondition(ConditionModel model);
        Task<WebApiResponse<ConditionModel>> EditCondition(ConditionModel model, object key);
        Task<WebApiResponse<bool>> RemoveCondition(object key);
        Task<WebApiResponse<IList<ConditionModel>>> GetAllConditionsByCategoryCode(int categoryCode);
        #endregion

        #region * Location *
        /// <summary>
        /// Location offers no add or remove here, only listing, single get and edit; Position below
        /// has the same reduced set plus its own lookups.
        /// </summary>
        Task<WebApiResponse<IList<LocationModel>>> GetLocation();
        Task<WebApiResponse<LocationModel>> GetLocation(object key);
        Task<WebApiResponse<LocationModel>> EditLocation(LocationModel model, object key);
        /// <summary>
        /// Several location codes travel in one string, and this signature does not fix their
        /// separator or format.
        /// </summary>
        Task<WebApiResponse<IList<LocationModel>>> GetLocationsAccess(string locationCodes);
        #endregion

        #region * Position *
        Task<WebApiResponse<IList<PositionModel>>> GetPosition();
        Task<WebApiResponse<PositionModel>> GetPosition(object key);
        Task<WebApiResponse<PositionModel>> EditPosition(PositionModel model, object key);
        Task<WebApiResponse<IList<PositionModel>>> GetJobsByCategory(int jobCategoryCode);
        /// <summary>
        /// Condition category ids arrive as one string. SavePositionCondition takes the same kind
        /// of string next to the list of rows and returns a string rather than the saved models.
        /// </summary>
        Task<WebApiResponse<IList<PositionConditionModel>>> GetPositionCondition(string positionCode, string conditionCategoryIdz);
        Task<WebApiResponse<IList<ConditionCategoryModel>>> GetAllConditionCategoryByPositionCode(string positionCode);
        Task<WebApiResponse<string>> SavePositionCondition(List<PositionConditionModel> lstPositionCondition, string strConditionCategoryIdz);
        #endregion

        #region * OrganizationCategory *
        Task<WebApiResponse<IList<OrganizationCategoryModel>>> GetOrganizationCategory();
        /// <summary>
        /// PagingResult is written with its full namespace because this file has no using for the
        /// paging namespace, and global:: makes the QuickSearchModel lookup start at the root
        /// namespace rather than inside ERPWeb.
        /// </summary>
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<OrganizationCategoryModel>>> SearchOrganizationCategory(global::Models.Base.QuickSearchModel searchModel);
        Task<WebApiResponse<OrganizationCategoryModel>> GetOrganizationCategory(object key);
        Task<WebApiResponse<OrganizationCategoryModel>> AddOrganizationCategory(OrganizationCategoryModel model);
        Task<WebApiResponse<OrganizationCategoryModel>> EditOrganizationCategory(OrganizationCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveOrganizationCategory(object key);
        #endregion

        #region * Religion *
        Task<WebApiResponse<IList<ReligionModel>>> GetReligion();
        Task<WebApiResponse<ReligionModel>> GetReligion(object key);
        Task<WebApiResponse<ReligionModel>> AddReligion(ReligionModel model);
        Task<WebApiResponse<ReligionModel>> EditReligion(ReligionModel model, object key);
        Task<WebApiResponse<bool>> RemoveReligion(object key);
        #endregion

        #region * Guest *
        Task<WebApiResponse<IList<GuestModel>>> GetGuest();
        Task<WebApiResponse<GuestModel>> GetGuest(object key);
        Task<WebApiResponse<GuestModel>> AddGuest(GuestModel model);
        Task<WebApiResponse<GuestModel>> EditGuest(GuestModel model, object key);
        Task<WebApiResponse<bool>> RemoveGuest(object key);
        #endregion

        #region * OrganizationGroup *
        Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<OrganizationGroupModel>>> SearchOrganizationGroup(global::Models.Base.QuickSearchModel searchModel);
        Task<WebApiResponse<IList<OrganizationGroupModel>>> GetOrganizationGroup();
        Task<WebApiResponse<OrganizationGroupModel>> GetOrganizationGroup(object key);
        Task<WebApiResponse<OrganizationGroupModel>> AddOrganizationGroup(OrganizationGroupModel model);
        Task<WebApiResponse<OrganizationGroupModel>> EditOrganizationGroup(OrganizationGroupModel model, object key);
        Task<WebApiResponse<bool>> RemoveOrganizationGroup(object key);
        #endregion

        #region * OrgStructureUserPrivilege *
        /// <summary>
        /// Privilege methods are keyed by the int user id. GetOrganizationStructureIdz returns only
        /// ids, while GetOrganizationStructureUserEmployees takes ids back as one string together
        /// with a country string.
        /// </summary>
        Task<WebApiResponse<IList<OrgStructureUserEmployeeModel>>> GetOrganizationStructureUserEmployees(int userId, string organizationStructureIdz, string country);
        Task<WebApiResponse<IList<int>>> GetOrganizationStructureIdz(int userId);
        Task<WebApiResponse<OrgStructureUserEmployeeModel>> SaveOrganizationStructureUserPrivilege(OrgStructureUserEmployeeModel model);
        /// <summary>
        /// Takes a date twice, as the string dateHij and as a DateTime, plus a bool flag and a
        /// TimeSpan wait. The string date gets no type checking, so its format must match what the
        /// implementation expects.
        /// </summary>
        Task<WebApiResponse<bool>> SaveAddOrgStructure(int userCode, string dateHij, System.DateTime date, bool isLocationManadatory, System.TimeSpan waitTime);
        #endregion
    }
}
