/*
 * Wraps the archive back-end's HTTP API for the web layer. Each method turns its arguments into a
 * request body, a key or a name-value dictionary, then hands it to the injected
 * IIntegrationManager as a Get, Post, Put or Delete against a resource path such as
 * ArcEmpDocumentType, ArcTage, ArcDelegation, ArcFile or ArcFolder. The base address is looked up
 * on every call from CommonHelper.CurrentUser.Client under ClientApi.AdminComm, so a current user
 * with a configured client must be available when a call runs. Every call asks for logging and a
 * bearer token, and the WebApiResponse from the integration manager is returned as it is.
 */
using ERPWeb.Helper;
using Models.Archive;
using Models.Base;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Archive
{
    /// <summary>
    /// Archive services
    /// </summary>
    public class ApiArchiveService : IApiArchiveService
    {
        /// <summary>
        /// Shared by every method below; it is set once in the constructor and, being readonly,
        /// never reassigned.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Constructor
        /// </summary>
        public ApiArchiveService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }
        #region EmpDocumentType
        /// <summary>
        /// Returns the whole document-type list. It differs from the keyed overload below only in
        /// that no key is passed, so the bare ArcEmpDocumentType path is requested.
        /// </summary>
        public async Task<WebApiResponse<IList<EmpDocumentTypeModel>>> GetArcEmpDocumentType()
        {
            return await _integrationManager.Get<IList<EmpDocumentTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocumentType", isLog: true, useBearerToken: true);
        }
        
        /// <summary>
        /// Paged search: the QuickSearchModel is posted as the body to the search action, and the
        /// reply is read as a PagingResult page rather than a full list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmpDocumentTypeModel>>> GetArcEmpDocumentType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EmpDocumentTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocumentType/GetArcEmpDocumentTypeSearch", search, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Fetches one document type by passing key to the integration manager, with the same
        /// resource path the list overload uses.
        /// </summary>
        public async Task<WebApiResponse<EmpDocumentTypeModel>> GetArcEmpDocumentType(object key)
        {
            return await _integrationManager.Get<EmpDocumentTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocumentType", key, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<EmpDocumentTypeModel>> AddArcEmpDocumentType(EmpDocumentTypeModel model)
        {
            return await _integrationManager.Post<EmpDocumentTypeModel, EmpDocumentTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocumentType", model, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// The record key sent with the Put is read from model.DocumentTypeCode, so the model must
        /// carry its code before this is called.
        /// </summary>
        public async Task<WebApiResponse<EmpDocumentTypeModel>> EditArcEmpDocumentType(EmpDocumentTypeModel model, object key)
        {
            return await _integrationManager.Put<EmpDocumentTypeModel, EmpDocumentTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocumentType", model, model.DocumentTypeCode, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Deletes by key and returns the server's boolean result inside the response wrapper.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveArcEmpDocumentType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocumentType", key, isLog: true, useBearerToken: true);
        }
        #endregion

        #region EmpRequest
        /// <summary>
        /// The search model is posted in the body, and the reply is read as one page of request
        /// rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ArcEmpRequestModel>>> GetArcEmpRequest(ArcEmpRequestSearch searchModel)
        {
            return await _integrationManager.Post<ArcEmpRequestSearch, PagingResult<ArcEmpRequestModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpRequest/GetArcEmpRequest", searchModel, isLog: true, useBearerToken: true);
        }
        #endregion

        #region EmpDocument
        /// <summary>
        /// Posted rather than fetched because the search model travels in the body; the reply is a
        /// paged grid model, not the full EmpDocumentModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ArcEmpDocumentGridModel>>> GetEmpDocument(ArcEmpDocumentSearch searchModel)
        {
            return await _integrationManager.Post<ArcEmpDocumentSearch, PagingResult<ArcEmpDocumentGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument/GetArcEmpDocument", searchModel, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Null filters become 0 before sending. For example, srchEmployeeId null and
        /// srchDocumentTypeCode 5 give employeeCode=0 and documentTypeCode=5, while
        /// showDocumentNotAvailable is sent as it is. The dictionary keys are the parameter names
        /// the server receives, so employeeCode carries the employee id argument.
        /// </summary>
        public async Task<WebApiResponse<List<EmpDocumentModel>>> GetArcEmpDocument(int? srchEmployeeId, int? srchDocumentTypeCode, bool showDocumentNotAvailable)
        {
            var data = new Dictionary<string, dynamic> { { "employeeCode", srchEmployeeId ?? 0 },{ "documentTypeCode", srchDocumentTypeCode ?? 0 }, {"showDocumentNotAvailable",showDocumentNotAvailable } };
            return await _integrationManager.Get<List<EmpDocumentModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument", data, isLog: true, useBearerToken: true);
        }
        /// <summary>
        /// Builds the same three parameters as GetArcEmpDocument above, with the same null-to-0
        /// mapping, but targets the GetForEmployeeProfile action.
        /// </summary>
        public async Task<WebApiResponse<List<EmpDocumentModel>>> GetForEmployeeProfile(int? srchEmployeeId, int? srchDocumentTypeCode , bool showDocumentNotAvailable)
        {
            var data = new Dictionary<string, dynamic> { { "employeeCode", srchEmployeeId ?? 0 }, { "documentTypeCode", srchDocumentTypeCode ?? 0 }, { "showDocumentNotAvailable", showDocumentNotAvailable } };
            return await _integrationManager.Get<List<EmpDocumentModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument/GetForEmployeeProfile", data, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Unlike the document-type lookup, the key is wrapped in a dictionary under "id" and sent
        /// to the GetById action rather than passed directly.
        /// </summary>
        public async Task<WebApiResponse<EmpDocumentModel>> GetArcEmpDocument(object key)
        {
            var data = new Dictionary<string, dynamic> { { "id", key } };
            return await _integrationManager.Get<EmpDocumentModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument/GetById", data, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Posts the new document to the bare ArcEmpDocument path and reads the reply back as an
        /// EmpDocumentModel.
        /// </summary>
        public async Task<WebApiResponse<EmpDocumentModel>> AddArcEmpDocument(EmpDocumentModel model)
        {
            return await _integrationManager.Post<EmpDocumentModel, EmpDocumentModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument", model, isLog: true, useBearerToken: true);
        }


        /// <summary>
        /// Posts the whole list in one request to PostList; the reply is read as a single
        /// EmpDocumentModel, not as a list.
        /// </summary>
        public async Task<WebApiResponse<EmpDocumentModel>> AddArcEmpDocumentList(List<EmpDocumentModel> empDocumentList)
        {
            return await _integrationManager.Post<List<EmpDocumentModel>, EmpDocumentModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument/PostList", empDocumentList, isLog: true, useBearerToken: true);
        }


        /// <summary>
        /// The route key for the Put comes from model.DocumentCode.
        /// </summary>
        public async Task<WebApiResponse<EmpDocumentModel>> EditArcEmpDocument(EmpDocumentModel model, object key)
        {
            return await _integrationManager.Put<EmpDocumentModel, EmpDocumentModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument", model,model.DocumentCode, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// The key is sent inside an "id" dictionary, as in the GetById lookup, rather than passed
        /// directly as the other Remove methods do.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveArcEmpDocument(object key)
        {
            var data = new Dictionary<string, dynamic> { { "id", key } };
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcEmpDocument",data, isLog: true, useBearerToken: true);
        }

        #endregion

        #region ArcTag

        /// <summary>
        /// Posts the quick-search model to the tag search action and reads back one page of grid
        /// rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ArcTageGridModel>>> ArcTage_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<ArcTageGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage/GetAllArcTageSearch", search, isLog: true, useBearerToken: true);
        }
        /// <summary>
        /// Fetches one tag by passing key to the integration manager with the bare ArcTage path.
        /// </summary>
        public async Task<WebApiResponse<ArcTageOutModel>> GetArcTage(object key)
        {
            return await _integrationManager.Get<ArcTageOutModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage", key, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<ArcTageOutModel>> AddArcTage(ArcTageOutModel model)
        {
            return await _integrationManager.Post<ArcTageOutModel, ArcTageOutModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage", model, isLog: true, useBearerToken: true);
        }
        /// <summary>
        /// Unlike EditArcEmpDocument, this takes no key parameter; the route key is read from
        /// model.TageCode.
        /// </summary>
        public async Task<WebApiResponse<ArcTageOutModel>> EditArcTage(ArcTageOutModel model)
        {
            return await _integrationManager.Put<ArcTageOutModel, ArcTageOutModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage", model,model.TageCode, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<bool>> RemoveArcTage(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage", key, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Takes no arguments and reads the GetArcTageList action's reply as a list of
        /// ArcTageListDto.
        /// </summary>
        public async Task<WebApiResponse<IList<ArcTageListDto>>> GetArcTageList()
        {
            return await _integrationManager.Get<IList<ArcTageListDto>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage/GetArcTageList", isLog: true, useBearerToken: true);
        }
        /// <summary>
        /// Returns only the tag names as plain strings, from a separate action.
        /// </summary>
        public async Task<WebApiResponse<List<string>>> GetAllTagsName()
        {
            return await _integrationManager.Get<List<string>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage/GetAllTagsName", isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Sends the whole model as the argument of a Get on the ArcTage path and reads the reply
        /// as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> ValidateNameIsExist(ArcTageOutModel model)
        {
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcTage", model, isLog: true, useBearerToken: true);
        }
        #endregion

        #region ArcDelegation

        /// <summary>
        /// Unlike the tag search, this posts a dedicated ArcDelegationSearch model rather than a
        /// QuickSearchModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ArcDelegationGridModel>>> ArcDelegation_Read(ArcDelegationSearch search)
        {
            return await _integrationManager.Post<ArcDelegationSearch, PagingResult<ArcDelegationGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation/GetAllArcDelegationSearch", search, isLog: true, useBearerToken: true);
        }
        public async Task<WebApiResponse<ArcDelegationOutModel>> GetArcDelegation(object key)
        {
            return await _integrationManager.Get<ArcDelegationOutModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation", key, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Posts all delegations in one request to AddList and, unlike AddArcEmpDocumentList, reads
        /// back a list.
        /// </summary>
        public async Task<WebApiResponse<List<ArcDelegationOutModel>>> AddArcDelegationList(List<ArcDelegationOutModel> model)
        {
            return await _integrationManager.Post<List<ArcDelegationOutModel>, List<ArcDelegationOutModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation/AddList", model, isLog: true, useBearerToken: true);
        }
        public async Task<WebApiResponse<ArcDelegationOutModel>> AddArcDelegation(ArcDelegationOutModel model)
        {
            return await _integrationManager.Post<ArcDelegationOutModel, ArcDelegationOutModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation", model, isLog: true, useBearerToken: true);
        }
        /// <summary>
        /// The route key for the Put is read from model.DelegationId.
        /// </summary>
        public async Task<WebApiResponse<ArcDelegationOutModel>> EditArcDelegation(ArcDelegationOutModel model)
        {
            return await _integrationManager.Put<ArcDelegationOutModel, ArcDelegationOutModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation", model,model.DelegationId, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<bool>> RemoveArcDelegation(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation", key, isLog: true, useBearerToken: true);
        }
        public async Task<WebApiResponse<bool>> CheckIsDelegator(int userCode, int delegatorUserCode)
        {
            // Both codes are non-nullable parameters, so no 0 substitution is needed here.
            var request = new Dictionary<string, dynamic> { { "userCode", userCode }, { "delegatorUserCode", delegatorUserCode } };
            // The request is sent to the ArcDelegation CheckIsDelegator action, with userCode and
            // delegatorUserCode as parameters.
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcDelegation/CheckIsDelegator", request, isLog: true, useBearerToken: true);
        }
        #endregion

        #region UserArchiveStorage

        public async Task<WebApiResponse<List<UserArchiveStorageModel>>> UsersArchiveStorage_Read(string sectionCode)
        {
            // sectionCode is forwarded as it is, null included, with no default applied.
            var request = new Dictionary<string, dynamic> { { "sectionCode", sectionCode } };
            return await _integrationManager.Get<List<UserArchiveStorageModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"UsersArchiveStorage/GetUserArchiveStorageSearch", request, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Posts the whole user list in one request and reads back the list from the reply.
        /// </summary>
        public async Task<WebApiResponse<List<UserArchiveStorageModel>>> UsersArchiveStorageSave(List<UserArchiveStorageModel> users)
        {
            return await _integrationManager.Post<List<UserArchiveStorageModel>, List<UserArchiveStorageModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"UsersArchiveStorage", users, isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// No parameters are sent; the decimal comes only from the server action's reply.
        /// </summary>
        public async Task<WebApiResponse<decimal>> GetMaxStorageForUser()
        {
            return await _integrationManager.Get<decimal>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFile/GetMaxStorageForUser", isLog: true, useBearerToken: true);
        }

        /// <summary>
        /// Also parameterless; it reads a single decimal from a different ArcFile action.
        /// </summary>
        public async Task<WebApiResponse<decimal>> GetFileSizeForEachUser()
        {
            return await _integrationManager.Get<decimal>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFile/GetFileSizeForEachUser", isLog: true, useBearerToken: true);
        }

        #endregion

        #region

        public async Task<WebApiResponse<FileAPIModel>> GetArcFileById(int? id)
        {
            // A null id is sent as 0, for example GetArcFileById(null) requests id=0.
            var request = new Dictionary<string, dynamic> { { "id", id ?? 0 } };
            return await _integrationManager.Get<FileAPIModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFile/GetById", request, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<FileSaveModel>> SaveFile(FileSaveModel model)
        {
            // Posts the file model to SaveFile and reads a FileSaveModel back from the reply.
            return await _integrationManager.Post<FileSaveModel, FileSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFile/SaveFile", model, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<bool>> DeleteFile(object key)
        {
            // Deletes by passing key directly, without wrapping it in a dictionary.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFile", key, isLog: true, useBearerToken: true);
        }


        #endregion

        #region ArcFolder

        public async Task<WebApiResponse<List<TreeViewFolderModel>>> GetAllUserFolders(int? userCode, int? createdBy, int? parentId, int? sortFoldersBy)
        {
            // userCode and createdBy default to 0 when null, but parentId and sortFoldersBy are
            // sent as they are. For example, (null, 7, null, 2) gives userCode=0, createdBy=7,
            // parentId=null and sortFoldersBy=2.
            var request = new Dictionary<string, dynamic> { { "userCode", userCode ?? 0 }, { "createdBy", createdBy ?? 0 }, { "parentId", parentId }, { "sortFoldersBy", sortFoldersBy } };
            return await _integrationManager.Get<List<TreeViewFolderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/GetAllUserFolders", request, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<FolderModel>> GetById(int? id)
        {
            // A null id is mapped to 0 before the lookup, as in GetArcFileById.
            var request = new Dictionary<string, dynamic> { { "id", id??0 } };
            return await _integrationManager.Get<FolderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/GetById", request, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<FolderModel>> SaveFolder(FolderModel model)
        {
            // The same SaveFolder action is used for whatever the FolderModel carries; there is no
            // separate Put here.
            return await _integrationManager.Post<FolderModel, FolderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/SaveFolder", model, isLog: true, useBearerToken: true);
        }
        public async Task<WebApiResponse<bool>> DeleteArcFolder(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder", key, isLog: true, useBearerToken: true);
        }


        public async Task<WebApiResponse<List<FileAPIModel>>> GetFolderFiles_Read(FileSearch search)
        {
            // Posted so the FileSearch model can travel in the body; the reply is a plain list,
            // not a paged result.
            return await _integrationManager.Post<FileSearch, List<FileAPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/GetFolderFiles", search, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<string>> GetFolderNameFullPath(int? folderCode)
        {
            // A null folderCode is sent as 0; the reply is read as a single string.
            var request = new Dictionary<string, dynamic> { { "folderCode", folderCode ?? 0 } };
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/GetFolderNameFullPath", request, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<bool>> ChangeFolderParent(int folderCode, int newParentCode)
        {
            var request = new Dictionary<string, dynamic> { { "folderCode", folderCode }, { "newParentCode", newParentCode } };
            // Uses the Post overload with one type argument, sending a dictionary of both codes as
            // the payload and reading the reply as a bool.
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/ChangeFolderParent", request, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<List<ArcFolderPrivilegeAPIModel>>> FolderPrivilegeGroup_Read(int? folderCode)
        {
            // A null folderCode becomes 0 before sending.
            var request = new Dictionary<string, dynamic> { { "folderCode", folderCode??0} };
            return await _integrationManager.Get<List<ArcFolderPrivilegeAPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/GetFolderPrivilegeGroup", request, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<List<ArcFolderPrivilegeDetailAPIModel>>> FolderPrivilegeUser_Read(List<int> groupCodeLst, int? folderCode)
        {

            // The group list and folder code are wrapped into one FolderPrivilegeRequestSearch
            // posted as the body. Here folderCode stays nullable instead of being mapped to 0 as
            // in FolderPrivilegeGroup_Read.
            var search = new FolderPrivilegeRequestSearch()
            {
                GroupCodeList = groupCodeLst,
                FolderCode = folderCode
            };
            return await _integrationManager.Post<FolderPrivilegeRequestSearch, List<ArcFolderPrivilegeDetailAPIModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/GetFolderPrivilegeUser", search, isLog: true, useBearerToken: true);
        }

        public async Task<WebApiResponse<string>> CompressDirectory(int folderCode)
        {
            // folderCode is non-nullable, so no default is applied; the action's reply is returned
            // as a string.
            var request = new Dictionary<string, dynamic> { { "folderCode", folderCode } };
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.AdminComm), $"ArcFolder/CompressDirectory", request, isLog: true, useBearerToken: true);
        }

        #endregion

    }
}
