namespace ERPWeb.Areas.BasicData
{
    /// <summary>
    /// The api endpoints.
    /// </summary>
    public static class ApiEndPoints
    {
        #region OrganizationStructure

        /// <summary>
        /// The api end point OrganizationStructure.
        /// </summary>
        public const string OrganizationStructure = "OrganizationStructure";

        /// <summary>
        /// The api end point GetNextLevelByParent.
        /// </summary>
        public const string GetNextLevelByParent = "OrganizationStructure/GetNextLevelByParent";

        /// <summary>
        /// The api end point GetNextCodeByParent.
        /// </summary>
        public const string GetNextCodeByParent = "OrganizationStructure/GetNextCodeByParent";

        /// <summary>
        /// The change parent Organization Structure.
        /// </summary>
        public const string ChangeParentOrganizationStructure = "OrganizationStructure/ChangeParentOrganizationStructure";

        /// <summary>
        /// The get organization structure chart.
        /// </summary>
        public const string GetOrganizationStructureChart = "OrganizationStructure/GetOrganizationStructureChart";

        /// <summary>
        /// The get category to next structure.
        /// </summary>
        public const string GetCategoryToNextStructure = "OrganizationStructure/GetCategoryToNextStructure";

        /// <summary>
        /// The get organization structure with groups.
        /// </summary>
        public const string GetOrganizationStructureWithGroups = "OrganizationStructure/GetOrganizationStructureWithGroups";

        #endregion

        #region Country

        /// <summary>
        /// The api end point country.
        /// </summary>
        public const string Country = "Country";

        #endregion

        #region City

        /// <summary>
        /// The api end point City.
        /// </summary>
        public const string City = "City";

        /// <summary>
        /// The api end point GetCitiesByCountryCode.
        /// </summary>
        public const string CityByCountryCode = "City/GetAllCitiesByCountryCode";

        #endregion

        #region Condition Category

        /// <summary>
        /// The api end point ConditionCategory.
        /// </summary>
        public const string ConditionCategory = "ConditionCategory";

        #endregion

        #region Condition

        /// <summary>
        /// The api end point Condition.
        /// </summary>
        public const string Condition = "Condition";

        /// <summary>
        /// The api end point GetAllConditionsByCategoryCode.
        /// </summary>
        public const string ConditionsByCategoryCode = "Condition/GetAllConditionsByCategoryCode";

        #endregion

        #region Location

        /// <summary>
        /// The api end point Location.
        /// </summary>
        public const string Location = "Location";

        /// <summary>
        /// The api end point GetLocationsAccess.
        /// </summary>
        public const string GetLocationsAccess = "Location/GetLocationsAccess";

        #endregion

        #region Position

        /// <summary>
        /// The api end point Position.
        /// </summary>
        public const string Position = "Position";

        /// <summary>
        /// The Get Jobs By Category.
        /// </summary>
        public const string GetJobsByCategory = "Position/GetJobsByCategory";

        #endregion

        #region Position Condition

        /// <summary>
        /// The api end point Position Condition.
        /// </summary>
        public const string PositionCondition = "PositionCondition";

        /// <summary>
        /// The api end point GetPositionCondition.
        /// </summary>
        public const string GetPositionCondition = "PositionCondition/GetPositionCondition";

        /// <summary>
        /// The api end point GetAllConditionCategoryByPositionCode.
        /// </summary>
        public const string GetAllConditionCategoryByPositionCode = "PositionCondition/GetAllConditionCategoryByPositionCode";

        #endregion

        #region Organization Category

        /// <summary>
        /// The api end point OrganizationCategory.
        /// </summary>
        public const string OrganizationCategory = "OrganizationCategory";

        /// <summary>
        /// The Api Endpoints Search Organization Category.
        /// </summary>
        public const string SearchOrganizationCategory = "OrganizationCategory/SearchOrganizationCategory";
        #endregion

        #region Organization Group

        /// <summary>
        /// The api end point Organization group.
        /// </summary>
        public const string OrganizationGroup = "OrganizationGroup";

        /// <summary>
        /// The Api Endpoints Search Organization Group.
        /// </summary>
        public const string SearchOrganizationGroup = "OrganizationGroup/SearchOrganizationGroup";

        #endregion

        #region OrganizationStructureUserPrivilege

        /// <summary>
        /// The api end point Get Organization Structure User Employees
        /// </summary>
        public const string GetOrganizationStructureUserEmployees = "OrganizationStructureUserPrivilege/GetOrganizationStructureUserEmployees";

        /// <summary>
        /// The api end point Get Organization Structure Idz
        /// </summary>
        public const string GetOrganizationStructureIdz = "OrganizationStructureUserPrivilege/GetOrganizationStructureIdz";

        /// <summary>
        /// The api end point User Organization Structure Idz
        /// </summary>
        public const string OrganizationStructureUserPrivilege = "OrganizationStructureUserPrivilege";

        #endregion

        /// <summary>
        /// The api end point AddOrgStructure
        /// </summary>
        public const string AddOrganizationStructure = "AddOrgStructure/AddOrganizationStructure";

        #region Religion

        /// <summary>
        /// The api end point religion.
        /// </summary>
        public const string Religion = "Religion";

        #endregion


        #region Guest

        /// <summary>
        /// The api end point guest.
        /// </summary>
        public const string Guest = "Guest";

        #endregion
    }
}
