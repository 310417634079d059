/*
 * Declares the asynchronous calls for the company archive: shared lookups for countries, cities,
 * user types, security groups and users, then categories, corporate document types, projects,
 * project documents, and the request and approval steps for documents. Every member returns a Task
 * of WebApiResponse. Categories, document types and projects each offer a paged _Read search over
 * ArchiveCompanyCommonSearchModel, a read by object key, add, edit, remove, an unpaged list and a
 * next serial as a string. Document types and projects also read, save and remove privilege
 * groups.
 */
using Models.Archive;
using Models.Common;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Archive
{
    public interface IApiArchiveCompanyService
    {
        #region [ArchiveCommon]
        /// <summary>
        /// Lists come back as IList, and cities are chosen by an int country code.
        /// </summary>
        Task<WebApiResponse<IList<CityModel>>> GetCityList(int countryCode);
        Task<WebApiResponse<IList<CountryModel>>> GetCountryList();
        Task<WebApiResponse<CityModel>> GetCityById(int cityCode);
        Task<WebApiResponse<IList<UserTypeModel>>> GetUserTypeAll();
        Task<WebApiResponse<IList<SecurityGroupModel>>> GetAllSecurityGroup();
        Task<WebApiResponse<IList<SecurityUserModel>>> GetSecurityUserByGroupCode(int securityGroupCode);
        /// <summary>
        /// Returns only int values, not user models.
        /// </summary>
        Task<WebApiResponse<IList<int>>> GetPrivilegeGroupUserDetail(int privilegeGroupCode);

        #endregion [ArchiveCommon]
        #region [Category]
        Task<WebApiResponse<PagingResult<CategoryGridModel>>> GetCategorys_Read(ArchiveCompanyCommonSearchModel search);
        Task<WebApiResponse<CategoryModel>> GetCategory(object key);
        Task<WebApiResponse<CategoryModel>> AddCategory(CategoryModel model);
        /// <summary>
        /// Edit takes only the model, unlike the appraisal edits that take a separate key, so any
        /// identity of the record to change has to travel inside the model.
        /// </summary>
        Task<WebApiResponse<CategoryModel>> EditCategory(CategoryModel model);
        Task<WebApiResponse<bool>> RemoveCategory(object key);
        Task<WebApiResponse<IList<CategoryListModel>>> GetCategoryList();
        /// <summary>
        /// The next serial comes back as a string, not a number.
        /// </summary>
        Task<WebApiResponse<string>> GetNextSerialCategory();
        Task<WebApiResponse<IList<CategoryCustomListModel>>> GetCategoryWithContryAndCityList();

        #endregion [Category]

        #region [ArcCorpDocumentType]
        Task<WebApiResponse<PagingResult<ArcCorpDocumentTypeGridModel>>> GetArcCorpDocumentType_Read(ArchiveCompanyCommonSearchModel search);
        Task<WebApiResponse<ArcCorpDocumentTypeModel>> GetArcCorpDocumentType(object key);
        Task<WebApiResponse<ArcCorpDocumentTypeModel>> AddArcCorpDocumentType(ArcCorpDocumentTypeModel model);
        Task<WebApiResponse<ArcCorpDocumentTypeModel>> EditArcCorpDocumentType(ArcCorpDocumentTypeModel model);
        Task<WebApiResponse<bool>> RemoveArcCorpDocumentType(object key);
        Task<WebApiResponse<IList<ArcCorpDocumentTypeListModel>>> GetArcCorpDocumentTypeList();
        Task<WebApiResponse<string>> GetNextSerialArcCorpDocumentType();
        /// <summary>
        /// Privilege groups are read by an int entity code and removed by an int id, while the save
        /// takes and returns a PrivilegeGroupAddModel.
        /// </summary>
        Task<WebApiResponse<List<PrivilegeGroupGridDto>>> GetDocumentTypePrivilegeGroup_Read(int entityCode);
        Task<WebApiResponse<PrivilegeGroupAddModel>> SaveDocumentTypePrivilegeGroup(PrivilegeGroupAddModel model);
        Task<WebApiResponse<bool>> RemoveDocumentTypePrivilegeGroup(int id);
        #endregion [ArcCorpDocumentType]

        #region [Project]
        Task<WebApiResponse<PagingResult<ProjectGridModel>>> GetProjects_Read(ArchiveCompanyCommonSearchModel search);
        Task<WebApiResponse<ProjectModel>> GetProject(object key);
        Task<WebApiResponse<ProjectModel>> AddProject(ProjectModel model);
        Task<WebApiResponse<ProjectModel>> EditProject(ProjectModel model);
        Task<WebApiResponse<bool>> RemoveProject(object key);
        Task<WebApiResponse<IList<ProjectListModel>>> GetProjectList();
        Task<WebApiResponse<string>> GetProjectNextSerial();
        Task<WebApiResponse<List<PrivilegeGroupGridDto>>> GetProjectPrivilegeGroup_Read(int entityCode);
        Task<WebApiResponse<PrivilegeGroupAddModel>> SaveProjectPrivilegeGroup(PrivilegeGroupAddModel model);
        Task<WebApiResponse<bool>> RemoveProjectPrivilegeGroup(int id);
        #endregion [Project]

        #region [ProjectDocument]
        Task<WebApiResponse<PagingResult<ProjectDocumentGridModel>>> GetProjectDocuments_Read(ArchiveCompanyCommonSearchModel search);
        Task<WebApiResponse<ProjectDocumentModel>> GetProjectDocument(object key);
        /// <summary>
        /// Unlike GetProjectDocument, this takes an int id rather than an object key and returns a
        /// separate detail model.
        /// </summary>
        Task<WebApiResponse<ProjectDocumentDetailModel>> GetProjectDocumentDetail(int id);
        Task<WebApiResponse<ProjectDocumentModel>> AddProjectDocument(ProjectDocumentModel model);
        Task<WebApiResponse<ProjectDocumentModel>> EditProjectDocument(ProjectDocumentModel model);
        Task<WebApiResponse<bool>> RemoveProjectDocument(object key);
        Task<WebApiResponse<string>> GetProjectDocumentNextSerial();
        /// <summary>
        /// These privilege-filtered lists take no user or group argument, so the caller does not
        /// choose which privileges apply.
        /// </summary>
        Task<WebApiResponse<IList<ProjectListModel>>> GetProjectListByPrivileg();
        Task<WebApiResponse<IList<ArcCorpDocumentTypeListModel>>> GetDocomentTypeListByPrivileg();
        Task<WebApiResponse<IList<CityModel>>> GetCityListByCountryAndPrivileg(int countryCode);
        Task<WebApiResponse<ProjectDocumentCustomDataModel>> GetProjectDocumentCustomData();
        /// <summary>
        /// With the city-by-country call above and the project-by-category call below, each step's
        /// selected code can be passed as the next call's int argument: country to city to category
        /// to project.
        /// </summary>
        Task<WebApiResponse<IList<CategoryModel>>> GetCategoryListByCity(int cityCode);
        /// <summary>
        /// Takes only the project document code and returns a bool, with no request details in the
        /// signature.
        /// </summary>
        Task<WebApiResponse<bool>> AddRequestProjectDocument(int projectDocumentCode);
        Task<WebApiResponse<IList<ProjectModel>>> GetProjectListByCategory(int categoryCode);
        #endregion [ProjectDocument]

        #region [RequestDocument]
        Task<WebApiResponse<PagingResult<RequestDocumentGridModel>>> GetRequestDocument_Read(ArchiveCompanyCommonSearchModel search);
        /// <summary>
        /// The request and approval custom-data calls both take a requestDocumentCode, so approval
        /// data is looked up by the request's code.
        /// </summary>
        Task<WebApiResponse<RequestDocumentCustomDataModel>> GetRequestDocumentCustomData(int requestDocumentCode);
        Task<WebApiResponse<bool>> SaveRequestDocumentFiles(RequestDocumentSaveModel model);
        #endregion [RequestDocument]
        #region [ApproveDocument]
        Task<WebApiResponse<PagingResult<ApproveDocumentGridModel>>> GetApproveDocument_Read(ArchiveCompanyCommonSearchModel search);
        Task<WebApiResponse<ApproveDocumentCustomDataModel>> GetApproveDocumentCustomData(int requestDocumentCode);
        /// <summary>
        /// Takes a whole ApproveDocumentModel and yields only a bool.
        /// </summary>
        Task<WebApiResponse<bool>> SaveApproveDocument(ApproveDocumentModel approveDocument);


        #endregion [ApproveDocument]
    }
}
