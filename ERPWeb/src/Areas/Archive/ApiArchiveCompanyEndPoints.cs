/*
 * Holds the relative route strings for the company archive API, grouped into categories, projects,
 * corporate document types, shared archive lookups, project documents, document requests and
 * approvals. Most groups build their paths by joining a prefix constant to an action segment with
 * a slash, so Category + "/GetCategoryList" becomes "Category/GetCategoryList". Because these are
 * const fields, the compiler folds each concatenation and copies the result into every assembly
 * that references it, so changing a value means rebuilding those callers.
 */
namespace ERPWeb.Areas.Archive
{
    public static class ApiArchiveCompanyEndPoints
    {
        /// <summary>
        /// Changing this prefix changes every path built from it at once; the other groups keep
        /// their own prefixes.
        /// </summary>
        public const string Category = "Category";
        public const string GetAllCategorySearch = Category + "/GetAllCategorySearch";
        public const string GetCategoryList = Category + "/GetCategoryList";
        public const string GetNextSerialCategory = Category + "/GetNextSerialCategory";
        public const string GetCategoryWithContryAndCityList = Category + "/GetCategoryWithContryAndCityList";

        public const string Project = "Project";
        public const string GetAllProjectSearch = Project + "/GetAllProjectSearch";
        public const string GetProjectList = Project + "/GetProjectList";
        public const string GetProjectNextSerial = Project + "/GetProjectNextSerial";
        /// <summary>
        /// Projects and document types each have the same get, save and remove trio for privilege
        /// groups, differing only in prefix.
        /// </summary>
        public const string GetProjectPrivilegeGroup = Project + "/GetProjectPrivilegeGroup";
        public const string SaveProjectPrivilegeGroup = Project + "/SaveProjectPrivilegeGroup";
        public const string RemoveProjectPrivilegeGroup = Project + "/RemoveProjectPrivilegeGroup";

        public const string ArcCorpDocumentType = "ArcCorpDocumentType";
        public const string GetAllArcCorpDocumentTypeSearch = ArcCorpDocumentType + "/GetAllArcCorpDocumentTypeSearch";
        public const string GetArcCorpDocumentTypeList = ArcCorpDocumentType + "/GetArcCorpDocumentTypeList";
        public const string GetArcCorpDocumentTypeNextSerial = ArcCorpDocumentType + "/GetArcCorpDocumentTypeNextSerial";
        public const string GetDocumentTypePrivilegeGroup = ArcCorpDocumentType + "/GetDocumentTypePrivilegeGroup";
        public const string SaveDocumentTypePrivilegeGroup = ArcCorpDocumentType + "/SaveDocumentTypePrivilegeGroup";
        public const string RemoveDocumentTypePrivilegeGroup = ArcCorpDocumentType + "/RemoveDocumentTypePrivilegeGroup";

        /// <summary>
        /// These shared lookups spell out the ArchiveCommon segment in each literal instead of
        /// using a prefix constant, so renaming that route means editing every line of the group.
        /// </summary>
        public const string GetCountryList = "ArchiveCommon/GetCountryList";
        public const string GetCityList = "ArchiveCommon/GetCityList";
        public const string GetCityById = "ArchiveCommon/GetCityById";
        public const string GetUserTypeAll = "ArchiveCommon/GetUserTypeAll";
        public const string GetAllSecurityGroup = "ArchiveCommon/GetAllSecurityGroup";
        public const string GetSecurityUserByGroupCode = "ArchiveCommon/GetSecurityUserByGroupCode";
        public const string GetPrivilegeGroupUserDetail = "ArchiveCommon/GetPrivilegeGroupUserDetail";



        public const string ProjectDocument = "ProjectDocument";
        public const string GetAllProjectDocumentSearch = ProjectDocument + "/GetAllProjectDocumentSearch";
        public const string GetProjectDocumentList = ProjectDocument + "/GetProjectDocumentList";
        public const string GetProjectDocumentNextSerial = ProjectDocument + "/GetProjectDocumentNextSerial";
        /// <summary>
        /// The constant's name differs from its path; the value is "ProjectDocument/GetDetail".
        /// </summary>
        public const string GetProjectDocumenGetDetail = ProjectDocument + "/GetDetail";
        public const string GetProjectListByPrivileg = ProjectDocument + "/GetProjectListByPrivileg";
        public const string GetDocomentTypeListByPrivileg = ProjectDocument + "/GetDocomentTypeListByPrivileg";
        public const string GetCityListByCountryAndPrivileg = ProjectDocument + "/GetCityListByCountryAndPrivileg";
        public const string GetCategoryListByCity = ProjectDocument + "/GetCategoryListByCity";
        public const string GetProjectListByCategory = ProjectDocument + "/GetProjectListByCategory";
        public const string GetProjectDocumentCustomData = ProjectDocument + "/GetProjectDocumentCustomData";

        /// <summary>
        /// This request path uses the ProjectDocument prefix, while the request paths below spell
        /// out a literal RequestDocument segment.
        /// </summary>
        public const string AddRequestProjectDocument = ProjectDocument + "/AddRequestProjectDocument";
        public const string GetAllRequestDocumentSearch = "RequestDocument/GetAllRequestDocumentSearch";
        public const string SaveRequestDocumentFiles = "RequestDocument/SaveRequestDocumentFiles";
        public const string GetRequestDocumentCustomData = "RequestDocument/GetRequestDocumentCustomData";



        public const string GetAllApproveDocumentSearch = "ApproveDocument/GetAllApproveDocumentSearch";
        /// <summary>
        /// The name ends in DocumentRequest, but the action segment in the value is
        /// SaveApproveRequest.
        /// </summary>
        public const string SaveApproveDocumentRequest = "ApproveDocument/SaveApproveRequest";
        public const string GetApproveDocumentCustomData = "ApproveDocument/GetApproveDocumentCustomData";


    }
}
