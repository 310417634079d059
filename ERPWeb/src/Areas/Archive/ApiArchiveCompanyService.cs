/*
 * Forwards the archive module's requests to a remote archive web API and returns the API's
 * responses. Each public method resolves the archive base address from the current user's client
 * settings, calls the injected integration manager with a fixed route, and returns the manager's
 * response object without changing it. Lookups use Get, often with a small dictionary of named
 * arguments. Paged grid searches send the search model through Post. Creates, updates and deletes
 * for one entity share a single route and differ only in whether Post, Put or Delete is called.
 * The only state is the injected manager, so the methods need no call order, but every call
 * depends on a current user whose client can resolve the ErpArchive address.
 */
using ERPWeb.Helper;
using Models.Archive;
using Models.Common;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Archive
{
    /// <summary>
    /// Groups the archive-area calls into sections: security groups, categories, common lookups,
    /// projects, document types, project documents, request documents and approvals. Every method
    /// awaits exactly one integration manager call, so an exception from that call reaches the
    /// caller through the returned task, and no method retries or catches.
    /// </summary>
    public class ApiArchiveCompanyService : IApiArchiveCompanyService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method. Route strings and argument
        /// dictionaries are built per call, so concurrent calls on one instance share nothing else.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Takes the integration manager from the caller, usually dependency injection. The
        /// instance is stored as given and the service never replaces it.
        /// </summary>
        public ApiArchiveCompanyService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        //--------------User Privilege Group-----------------------------
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<SecurityGroupModel>>> GetAllSecurityGroup()
        {
            // The base address is looked up on every call rather than cached. A change in the
            // current user or client therefore takes effect on the next request without rebuilding
            // this service.
            var response = await _integrationManager.Get<IList<SecurityGroupModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ArchiveCommon/GetAllSecurityGroup");
            // No checks or mapping are applied here, so success handling and reading the payload
            // are left to the caller; the same holds for every method below.
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<SecurityUserModel>>> GetSecurityUserByGroupCode(int securityGroupCode)
        {
            // Arguments travel as a name-to-object dictionary, so the key text must match the name
            // the remote endpoint reads. The int is boxed into the dictionary value.
            var data = new Dictionary<string, object>();
            data["securityGroupCode"] = securityGroupCode;

            var response = await _integrationManager.Get<IList<SecurityUserModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArchiveCommon/GetSecurityUserByGroupCode", data);

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<int>>> GetPrivilegeGroupUserDetail(int privilegeGroupCode)
        {
            var data = new Dictionary<string, object>();
            data["privilegeGroupCode"] = privilegeGroupCode;

            // The payload is a bare list of integers for the given privilege group, not user
            // models. Callers that need user details must resolve them separately, for example
            // through GetSecurityUserByGroupCode.
            var response = await _integrationManager.Get<IList<int>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArchiveCommon/GetPrivilegeGroupUserDetail", data);

            return response;
        }

        //----------------- Categories------------------//
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CategoryGridModel>>> GetCategorys_Read(ArchiveCompanyCommonSearchModel search)
        {
            // Grid reads pass the whole search model to Post rather than as dictionary arguments,
            // and they expect a PagingResult wrapper. Paging and filtering are therefore carried
            // by the search model and applied remotely, not in this service.
            var response = await _integrationManager.Post<ArchiveCompanyCommonSearchModel, DALTATOArchitectureBase.Paging.PagingResult<CategoryGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category/GetAllCategorySearch",
                search);

            return response;
        }
        /// <summary>
        /// The key is typed object and passed through without any check, so whatever the caller
        /// supplies reaches the manager as it is.
        /// </summary>
        public async Task<DALTATO.Integration.Dto.WebApiResponse<CategoryModel>> GetCategory(object key)
        {
            var response = await _integrationManager.Get<CategoryModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category",
                key
            );

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<CategoryModel>> AddCategory(CategoryModel model)
        {
            // Get, Post, Put and Delete for categories all target the same "Category" route. Only
            // the manager method chosen decides whether the call reads, creates, updates or
            // removes.
            var response = await _integrationManager.Post<CategoryModel, CategoryModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<CategoryModel>> EditCategory(CategoryModel model)
        {
            // Uses the same route and model type as AddCategory. The model itself must carry
            // whatever identifies the record to update, because no separate key is passed.
            var response = await _integrationManager.Put<CategoryModel, CategoryModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveCategory(object key)
        {
            // The removal result comes back as a bool inside the response wrapper. That flag is
            // separate from whatever status the wrapper itself carries.
            var response = await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category",
                key
            );

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<CategoryListModel>>> GetCategoryList()
        {
            // Returns the lighter list model rather than the full CategoryModel, in contrast to
            // GetCategoryListByCity further down.
            var response = await _integrationManager.Get<IList<CategoryListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category/GetCategoryList");

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<CategoryCustomListModel>>> GetCategoryWithContryAndCityList()
        {
            // Takes no arguments, so the same list is requested for any caller. The route name is
            // passed exactly as spelled, and a change on either side must be matched on the other.
            var response = await _integrationManager.Get<IList<CategoryCustomListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Category/GetCategoryWithContryAndCityList");

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialCategory()
        {
            // The next serial is produced by the remote API and returned as a string. Nothing here
            // reserves or increments it.
            var response = await _integrationManager.Get<string>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"Category/GetNextSerialCategory"
            );
            return response;
        }
        //----------------- Common ------------------//
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<CityModel>>> GetCityList(int countryCode)
        {
            // The country code is the only filter sent. It is not checked against zero or negative
            // values before the call.
            var data = new Dictionary<string, object>();
            data["countryCode"] = countryCode;

            var response = await _integrationManager.Get<IList<CityModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArchiveCommon/GetCityList", data);
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<CityModel>> GetCityById(int cityCode)
        {
            var data = new Dictionary<string, object>();
            data["cityCode"] = cityCode;

            // Returns a single CityModel, not a list. The argument key "cityCode" is the same name
            // GetCategoryListByCity sends to a different route.
            var response = await _integrationManager.Get<CityModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArchiveCommon/GetCityById", data);
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<CountryModel>>> GetCountryList()
        {
            // The country list takes no arguments. Its codes are the values GetCityList and
            // GetCityListByCountryAndPrivileg expect.
            var response = await _integrationManager.Get<IList<CountryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArchiveCommon/GetCountryList");
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<UserTypeModel>>> GetUserTypeAll()
        {
            // A parameterless common lookup under the ArchiveCommon route, like the country list.
            var response = await _integrationManager.Get<IList<UserTypeModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArchiveCommon/GetUserTypeAll");
            return response;
        }
        //-----------------Project------------------//
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ProjectGridModel>>> GetProjects_Read(ArchiveCompanyCommonSearchModel search)
        {
            // Same shape as the category search: the shared ArchiveCompanyCommonSearchModel is
            // posted and a paged result of project grid rows comes back.
            var response = await _integrationManager.Post<ArchiveCompanyCommonSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ProjectGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Project/GetAllProjectSearch",
                search);

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectModel>> GetProject(object key)
        {
            // The project key is passed positionally as object, unlike the int-keyed
            // privilege-group calls that wrap their argument in a dictionary.
            var response = await _integrationManager.Get<ProjectModel>(
                 CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                 "Project",
                 key
             );

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectModel>> AddProject(ProjectModel model)
        {
            // Add, edit, get and remove for projects share the "Project" route, in the same
            // pattern as categories.
            var response = await _integrationManager.Post<ProjectModel, ProjectModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Project",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectModel>> EditProject(ProjectModel model)
        {
            // Update through Put with the full model. As with categories, the record's identity
            // travels inside the model.
            var response = await _integrationManager.Put<ProjectModel, ProjectModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Project",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveProject(object key)
        {
            // Returns a bool flag wrapped in the response, in the same way as RemoveCategory.
            var response = await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Project",
                key
            );

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<ProjectListModel>>> GetProjectList()
        {
            // Unfiltered project list. The privilege-filtered variant is GetProjectListByPrivileg
            // under the ProjectDocument route.
            var response = await _integrationManager.Get<IList<ProjectListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "Project/GetProjectList");

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetProjectNextSerial()
        {
            // The project serial comes from its own endpoint, separate from the category, document
            // type and project document serials.
            var response = await _integrationManager.Get<string>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"Project/GetProjectNextSerial"
            );
            return response;
        }
        //-----------------Project Privilege Group------------------//
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<PrivilegeGroupGridDto>>> GetProjectPrivilegeGroup_Read(int projectCode)
        {
            var data = new Dictionary<string, object>();
            // The project code is sent under the generic key "entityCode", not "projectCode". The
            // document-type privilege read uses the same key, so renaming it here alone would
            // break the argument the endpoint expects.
            data["entityCode"] = projectCode;

            // This call and the document-type privilege read return a concrete List rather than
            // IList, unlike the other list calls in this service.
            var response = await _integrationManager.Get<List<PrivilegeGroupGridDto>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"Project/GetProjectPrivilegeGroup", data);

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<PrivilegeGroupAddModel>> SaveProjectPrivilegeGroup(PrivilegeGroupAddModel model)
        {
            // The privilege-group model is posted and the same model type is expected back. Which
            // project it belongs to must be carried inside the model, because no project code is
            // passed separately.
            var response = await _integrationManager.Post<PrivilegeGroupAddModel, PrivilegeGroupAddModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"Project/SaveProjectPrivilegeGroup",
                model);

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveProjectPrivilegeGroup(int id)
        {
            // Removal is by an int id in a dictionary under "id", not by the object key used by
            // RemoveProject. The id therefore refers to the privilege-group entry, not the
            // project.
            var data = new Dictionary<string, object>();
            data["id"] = id;

            var response = await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"Project/RemoveProjectPrivilegeGroup"
                , data);

            return response;
        }
        //-----------------ArcCorpDocumentType------------------//
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ArcCorpDocumentTypeGridModel>>> GetArcCorpDocumentType_Read(ArchiveCompanyCommonSearchModel search)
        {
            // Same paged-search pattern, applied to corporate document types.
            var response = await _integrationManager.Post<ArchiveCompanyCommonSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ArcCorpDocumentTypeGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ArcCorpDocumentType/GetAllArcCorpDocumentTypeSearch",
                search);

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ArcCorpDocumentTypeModel>> GetArcCorpDocumentType(object key)
        {
            // The single document type is fetched from the base "ArcCorpDocumentType" route with
            // an untyped key, matching the other entity getters.
            var response = await _integrationManager.Get<ArcCorpDocumentTypeModel>(
                 CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                 "ArcCorpDocumentType",
                 key
             );

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ArcCorpDocumentTypeModel>> AddArcCorpDocumentType(ArcCorpDocumentTypeModel model)
        {
            // Add, edit and remove all use the base "ArcCorpDocumentType" route. The interpolated
            // string has no placeholders, so it is a constant route.
            var response = await _integrationManager.Post<ArcCorpDocumentTypeModel, ArcCorpDocumentTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ArcCorpDocumentTypeModel>> EditArcCorpDocumentType(ArcCorpDocumentTypeModel model)
        {
            // Updates through Put with the full model, mirroring EditCategory and EditProject.
            var response = await _integrationManager.Put<ArcCorpDocumentTypeModel, ArcCorpDocumentTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveArcCorpDocumentType(object key)
        {
            // Deletes by the object key on the shared route and returns a bool flag in the
            // response.
            var response = await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType",
                key
            );

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<ArcCorpDocumentTypeListModel>>> GetArcCorpDocumentTypeList()
        {
            // Unfiltered document-type list. GetDocomentTypeListByPrivileg returns the same model
            // type under the ProjectDocument route.
            var response = await _integrationManager.Get<IList<ArcCorpDocumentTypeListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ArcCorpDocumentType/GetArcCorpDocumentTypeList");

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetNextSerialArcCorpDocumentType()
        {
            // The method name puts "NextSerial" before the entity, but the route puts it after;
            // the route string is what the remote side matches.
            var response = await _integrationManager.Get<string>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType/GetArcCorpDocumentTypeNextSerial");

            return response;
        }

        //-----------------Document Type Privilege Group------------------//
        public async Task<DALTATO.Integration.Dto.WebApiResponse<List<PrivilegeGroupGridDto>>> GetDocumentTypePrivilegeGroup_Read(int documentTypeCode)
        {
            var data = new Dictionary<string, object>();
            // Again the generic "entityCode" key, this time holding a document type code. The
            // endpoint, not the key, tells the remote side which kind of entity the code refers
            // to.
            data["entityCode"] = documentTypeCode;

            var response = await _integrationManager.Get<List<PrivilegeGroupGridDto>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType/GetDocumentTypePrivilegeGroup", data);

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<PrivilegeGroupAddModel>> SaveDocumentTypePrivilegeGroup(PrivilegeGroupAddModel model)
        {
            // The document-type counterpart of SaveProjectPrivilegeGroup, sending the same
            // PrivilegeGroupAddModel to a different route.
            var response = await _integrationManager.Post<PrivilegeGroupAddModel, PrivilegeGroupAddModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType/SaveDocumentTypePrivilegeGroup",
                model);

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveDocumentTypePrivilegeGroup(int id)
        {
            // Removal by privilege-group entry id under "id", parallel to
            // RemoveProjectPrivilegeGroup.
            var data = new Dictionary<string, object>();
            data["id"] = id;

            var response = await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ArcCorpDocumentType/RemoveDocumentTypePrivilegeGroup"
                , data);

            return response;
        }

        //-----------------Project Documents------------------
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ProjectDocumentGridModel>>> GetProjectDocuments_Read(ArchiveCompanyCommonSearchModel search)
        {
            // Paged search over project documents, using the same search model as the other grids.
            var response = await _integrationManager.Post<ArchiveCompanyCommonSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ProjectDocumentGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetAllProjectDocumentSearch",
                search);

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectDocumentModel>> GetProjectDocument(object key)
        {
            // Fetches the editable ProjectDocumentModel by untyped key. For the read-only detail
            // shape, see GetProjectDocumentDetail.
            var response = await _integrationManager.Get<ProjectDocumentModel>(
                 CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                 "ProjectDocument",
                 key
             );

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectDocumentDetailModel>> GetProjectDocumentDetail(int id)
        {
            // Uses an int id in a dictionary and a separate "GetDetail" route, and returns
            // ProjectDocumentDetailModel rather than the model used for add and edit.
            var data = new Dictionary<string, object>();
            data["id"] = id;

            var response = await _integrationManager.Get<ProjectDocumentDetailModel>(
                 CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetDetail", data
            );

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectDocumentModel>> AddProjectDocument(ProjectDocumentModel model)
        {
            // Create and update both send the full ProjectDocumentModel to the base
            // "ProjectDocument" route and expect the same type back.
            var response = await _integrationManager.Post<ProjectDocumentModel, ProjectDocumentModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument",
                model
            );
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectDocumentModel>> EditProjectDocument(ProjectDocumentModel model)
        {
            // Put on the same route as AddProjectDocument. Identity comes from inside the model.
            var response = await _integrationManager.Put<ProjectDocumentModel, ProjectDocumentModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument",
                model
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> RemoveProjectDocument(object key)
        {
            // Deletes by the object key on the shared route, returning a bool flag in the
            // response.
            var response = await _integrationManager.Delete<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument",
                key
            );
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<string>> GetProjectDocumentNextSerial()
        {
            // Project-document serial, fetched remotely like the other serial endpoints.
            var response = await _integrationManager.Get<string>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ProjectDocument/GetProjectDocumentNextSerial"
            );
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<ProjectListModel>>> GetProjectListByPrivileg()
        {
            // The "ByPrivileg" lookups send no user argument. Any filtering by the current user
            // can only happen on the remote side, in the request context the integration manager
            // sends.
            var response = await _integrationManager.Get<IList<ProjectListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetProjectListByPrivileg");

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<ArcCorpDocumentTypeListModel>>> GetDocomentTypeListByPrivileg()
        {
            // Returns document types through the ProjectDocument route, which is separate from
            // GetArcCorpDocumentTypeList. The route spelling must stay exactly as written.
            var response = await _integrationManager.Get<IList<ArcCorpDocumentTypeListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetDocomentTypeListByPrivileg");

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<CityModel>>> GetCityListByCountryAndPrivileg(int countryCode)
        {
            // The first step of a chain of lookups whose parameters link up: a country code gives
            // cities, a city code gives categories (GetCategoryListByCity), and a category code
            // gives projects (GetProjectListByCategory).
            var data = new Dictionary<string, object>();
            data["countryCode"] = countryCode;

            var response = await _integrationManager.Get<IList<CityModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetCityListByCountryAndPrivileg", data);
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<CategoryModel>>> GetCategoryListByCity(int cityCode)
        {
            var data = new Dictionary<string, object>();
            data["cityCode"] = cityCode;

            // Unlike GetCategoryList, this returns full CategoryModel items, filtered by the city
            // code sent under "cityCode".
            var response = await _integrationManager.Get<IList<CategoryModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetCategoryListByCity", data);
            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<IList<ProjectModel>>> GetProjectListByCategory(int categoryCode)
        {
            var data = new Dictionary<string, object>();
            data["categoryCode"] = categoryCode;

            // Returns full ProjectModel items for the given category code, which completes the
            // country, city, category, project chain.
            var response = await _integrationManager.Get<IList<ProjectModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetProjectListByCategory", data);
            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<ProjectDocumentCustomDataModel>> GetProjectDocumentCustomData()
        {
            // Takes no arguments and returns one aggregate model for the project-document screen.
            // What it contains is defined by the remote endpoint.
            var response = await _integrationManager.Get<ProjectDocumentCustomDataModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ProjectDocument/GetProjectDocumentCustomData");

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> AddRequestProjectDocument(int projectDocumentCode)
        {
            var data = new Dictionary<string, object>();
            data["projectDocumentCode"] = projectDocumentCode;

            // Posts only the document code in a dictionary, not a model, and expects a bool flag
            // back. The resulting request then shows up in the RequestDocument grid and
            // custom-data calls below.
            var response = await _integrationManager.Post<bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"ProjectDocument/AddRequestProjectDocument"
                , data);

            return response;
        }

        //-----------------Request Document------------------
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<RequestDocumentGridModel>>> GetRequestDocument_Read(ArchiveCompanyCommonSearchModel search)
        {
            // Paged search over requests raised for project documents, using the shared search
            // model.
            var response = await _integrationManager.Post<ArchiveCompanyCommonSearchModel, DALTATOArchitectureBase.Paging.PagingResult<RequestDocumentGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "RequestDocument/GetAllRequestDocumentSearch",
                search);

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<RequestDocumentCustomDataModel>> GetRequestDocumentCustomData(int requestDocumentCode)
        {
            var data = new Dictionary<string, object>();
            data["requestDocumentCode"] = requestDocumentCode;

            // Loads the per-request data by its code. The same "requestDocumentCode" key is also
            // sent by GetApproveDocumentCustomData, to a different route.
            var response = await _integrationManager.Get<RequestDocumentCustomDataModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "RequestDocument/GetRequestDocumentCustomData",
                data);

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> SaveRequestDocumentFiles(RequestDocumentSaveModel model)
        {
            // Posts the save model and receives only a bool, so the caller gets no updated model
            // back and must reload if it needs fresh data.
            var response = await _integrationManager.Post<RequestDocumentSaveModel, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                $"RequestDocument/SaveRequestDocumentFiles",
                model);

            return response;
        }

        //-----------------Approve Document------------------
        public async Task<DALTATO.Integration.Dto.WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ApproveDocumentGridModel>>> GetApproveDocument_Read(ArchiveCompanyCommonSearchModel search)
        {
            // Paged search over requests waiting for approval, in the same pattern as the other
            // grids.
            var response = await _integrationManager.Post<ArchiveCompanyCommonSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ApproveDocumentGridModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ApproveDocument/GetAllApproveDocumentSearch",
                search);

            return response;
        }

        public async Task<DALTATO.Integration.Dto.WebApiResponse<ApproveDocumentCustomDataModel>> GetApproveDocumentCustomData(int requestDocumentCode)
        {
            var data = new Dictionary<string, object>();
            data["requestDocumentCode"] = requestDocumentCode;

            // Approval data is keyed by the request document code, not by an approval id, so one
            // request code serves both the request and approval screens.
            var response = await _integrationManager.Get<ApproveDocumentCustomDataModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ApproveDocument/GetApproveDocumentCustomData",
                data);

            return response;
        }
        public async Task<DALTATO.Integration.Dto.WebApiResponse<bool>> SaveApproveDocument(ApproveDocumentModel approveDocument)
        {
            // The route is "SaveApproveRequest", which differs from the method name. The full
            // ApproveDocumentModel is posted and only a bool result comes back.
            var response = await _integrationManager.Post<ApproveDocumentModel, bool>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ErpArchive),
                "ApproveDocument/SaveApproveRequest",
                approveDocument);

            return response;
        }
    }
}
