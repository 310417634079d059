using Models.Archive;
using Models.Base;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Archive
{
        public interface IApiArchiveService
        {
            #region EmpDocumentType


            /// <summary>
            /// Gets the Arc_EmpDocumentType list.
            /// </summary>
            /// <returns>Task&lt;WebApiResponse&lt;IList&lt;EmpDocumentTypeModel&gt;&gt;&gt;.</returns>
            Task<WebApiResponse<IList<EmpDocumentTypeModel>>> GetArcEmpDocumentType();


            /// <summary>
            /// Gets the Arc_EmpDocumentType list.
            /// </summary>
            /// <returns>Task&lt;WebApiResponse&lt;PagingResult&lt;EmpDocumentTypeModel&gt;&gt;&gt;.</returns>
            Task<WebApiResponse<PagingResult<EmpDocumentTypeModel>>> GetArcEmpDocumentType_Read(QuickSearchModel search);


            /// <summary>
            /// Gets the Arc_EmpDocumentType based on Arc_EmpDocumentType identifier.
            /// </summary>
            /// <param name="key">The Arc_EmpDocumentType identifier.</param>
            /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentTypeModel&gt;&gt;.</returns>
            Task<WebApiResponse<EmpDocumentTypeModel>> GetArcEmpDocumentType(object key);

            /// <summary>
            /// Adds the Arc_EmpDocumentType.
            /// </summary>
            /// <param name="model"> The Arc_EmpDocumentType model</param>
            /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentTypeModel&gt;&gt;.</returns>
            Task<WebApiResponse<EmpDocumentTypeModel>> AddArcEmpDocumentType(EmpDocumentTypeModel model);

            /// <summary>
            /// Edits the Arc_EmpDocumentType.
            /// </summary>
            /// <param name="model"> The Arc_EmpDocumentType model</param>
            /// <param name="key"> The Arc_EmpDocumentType identifier key</param>
            /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentTypeModel&gt;&gt;.</returns>
            Task<WebApiResponse<EmpDocumentTypeModel>> EditArcEmpDocumentType(EmpDocumentTypeModel model, object key);

            /// <summary>
            /// Removes the Arc_EmpDocumentType based on Arc_EmpDocumentType identifier.
            /// </summary>
            /// <param name="key">The Arc_EmpDocumentType identifier key.</param>
            /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
            Task<WebApiResponse<bool>> RemoveArcEmpDocumentType(object key);
        

        #endregion

        #region EmpRequest

        /// <summary>
        /// Get Arc employee requests grid
        /// </summary>
        /// <param name="searchModel">The search model.</param>
        /// <returns></returns>
        Task<WebApiResponse<PagingResult<ArcEmpRequestModel>>> GetArcEmpRequest(ArcEmpRequestSearch searchModel);
        #endregion

        #region EmpDocument

        /// <summary>
        /// Get Arc employee documents grid
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<PagingResult<ArcEmpDocumentGridModel>>> GetEmpDocument(ArcEmpDocumentSearch search);

        /// <summary>
        /// Get Employee Document
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<List<EmpDocumentModel>>> GetArcEmpDocument(int? srchEmployeeId, int? srchDocumentTypeCode, bool showDocumentNotAvailable);

        /// <summary>
        /// Get Employee Document for employee profile
        /// </summary>
        /// <returns></returns>
        Task<WebApiResponse<List<EmpDocumentModel>>> GetForEmployeeProfile(int? srchEmployeeId, int? srchDocumentTypeCode, bool showDocumentNotAvailable);


        /// <summary>
        /// Gets the Arc_EmpDocument based on Arc_EmpDocument identifier.
        /// </summary>
        /// <param name="key">The employee document identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentModel&gt;&gt;.</returns>
        Task<WebApiResponse<EmpDocumentModel>> GetArcEmpDocument(object key);

        /// <summary>
        /// Adds the Arc_EmpDocument.
        /// </summary>
        /// <param name="model"> The Arc_EmpDocument model</param>
        /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentModel&gt;&gt;.</returns>
        Task<WebApiResponse<EmpDocumentModel>> AddArcEmpDocument(EmpDocumentModel model);

        /// <summary>
        /// Edits the Arc_EmpDocument.
        /// </summary>
        /// <param name="model"> The Arc_EmpDocument model</param>
        /// <param name="key"> The Arc_EmpDocument identifier key</param>
        /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentModel&gt;&gt;.</returns>
        Task<WebApiResponse<EmpDocumentModel>> EditArcEmpDocument(EmpDocumentModel model, object key);

        /// <summary>
        /// Removes the Arc_EmpDocument based on Arc_EmpDocument identifier.
        /// </summary>
        /// <param name="key">The Arc_EmpDocument identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemoveArcEmpDocument(object key);
        /// <summary>
        /// Add Arc_EmpDocument List.
        /// </summary>
        /// <param name="empDocumentList">The Arc_EmpDocument model</param>
        /// <returns>Task&lt;WebApiResponse&lt;EmpDocumentModel&gt;&gt;.</returns>
        Task<WebApiResponse<EmpDocumentModel>> AddArcEmpDocumentList(List<EmpDocumentModel> empDocumentList);
        #endregion

        #region Archive tages

        /// <summary>
        /// Gets the Arc_Tage list.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;PagingResult&lt;ArcTageGridModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<PagingResult<ArcTageGridModel>>> ArcTage_Read(QuickSearchModel search);

        /// <summary>
        /// Gets the Arc_Tage based on Arc_Tage identifier.
        /// </summary>
        /// <param name="key">The Arc_Tage identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcTageOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<ArcTageOutModel>> GetArcTage(object key);

        /// <summary>
        /// Adds the Arc_Tage.
        /// </summary>
        /// <param name="model"> The Arc_Tage model</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcTageOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<ArcTageOutModel>> AddArcTage(ArcTageOutModel model);

        /// <summary>
        /// Edits the Arc_Tage.
        /// </summary>
        /// <param name="model"> The Arc_Tage model</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcTageOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<ArcTageOutModel>> EditArcTage(ArcTageOutModel model);

        /// <summary>
        /// Removes the Arc_Tage based on Arc_Tage identifier.
        /// </summary>
        /// <param name="key">The Arc_Tage identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemoveArcTage(object key);

        /// <summary>
        /// Get all arc tage function list.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;ArcTageListDto&gt;&gt;.</returns>
        Task<WebApiResponse<IList<ArcTageListDto>>> GetArcTageList();

        /// <summary>
        /// Get all Tags name function list.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;string&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<string>>> GetAllTagsName();

        /// <summary>
        /// Check tag name exist or not.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<WebApiResponse<bool>> ValidateNameIsExist(ArcTageOutModel model);

        #endregion

        #region ArcDelegation

        /// <summary>
        /// Get Arc Delegation Grid.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;ArcDelegationGridModel&gt;&gt;.</returns>
        Task<WebApiResponse<PagingResult<ArcDelegationGridModel>>> ArcDelegation_Read(ArcDelegationSearch search);

        /// <summary>Gets the Arc Delegation based on Arc Delegation identifier.
        /// </summary>
        /// <param name="key">The Arc Delegation identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcDelegationOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<ArcDelegationOutModel>> GetArcDelegation(object key);

        /// <summary>
        /// Adds the Arc Delegation.
        /// </summary>
        /// <param name="model"> The Arc Delegation model</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcDelegationOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<ArcDelegationOutModel>> AddArcDelegation(ArcDelegationOutModel model);

        /// <summary>
        /// Edits the Arc Delegation.
        /// </summary>
        /// <param name="model"> The Arc Delegation model</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcDelegationOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<ArcDelegationOutModel>> EditArcDelegation(ArcDelegationOutModel model);

        /// <summary>
        /// Add list of Arc Delegation.
        /// </summary>
        /// <param name="model"> The list of Arc DelegationModel</param>
        /// <returns>Task&lt;WebApiResponse&lt;ArcDelegationOutModel&gt;&gt;.</returns>
        Task<WebApiResponse<List<ArcDelegationOutModel>>> AddArcDelegationList(List<ArcDelegationOutModel> model);

        /// <summary>
        /// Removes the Arc Delegation based on Arc Delegation identifier.
        /// </summary>
        /// <param name="key">The Arc Delegation identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> RemoveArcDelegation(object key);

        /// <summary>
        /// Check Is Delegator.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> CheckIsDelegator(int userCode, int delegatorUserCode);

        #endregion
        #region FileManager


        /// <summary>
        /// Gets the Arc_UsersArchiveStorage.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;UserArchiveStorageModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<UserArchiveStorageModel>>> UsersArchiveStorage_Read(string sectionCode);

        /// <summary>
        /// Saves the Arc_UsersArchiveStorage.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;UserArchiveStorageModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<UserArchiveStorageModel>>> UsersArchiveStorageSave(List<UserArchiveStorageModel> users);

        /// <summary>
        /// Gets the Max storage for user.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;decimal&gt;&gt;.</returns>
        Task<WebApiResponse<decimal>> GetMaxStorageForUser();

        /// <summary>
        /// Gets the file size for each user.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;decimal&gt;&gt;.</returns>
        Task<WebApiResponse<decimal>> GetFileSizeForEachUser();


        /// <summary>
        /// Gets the Arc_File based on Arc_File identifier.
        /// </summary>
        /// <param name="id">The file identifier.</param>
        /// <returns>Task&lt;WebApiResponse&lt;FileAPIModel&gt;&gt;.</returns>
        Task<WebApiResponse<FileAPIModel>> GetArcFileById(int? id);

        /// <summary>
        /// Adds the Arc_File.
        /// </summary>
        /// <param name="model"> The Arc_File model</param>
        /// <returns>Task&lt;WebApiResponse&lt;FileSaveModel&gt;&gt;.</returns>
        Task<WebApiResponse<FileSaveModel>> SaveFile(FileSaveModel model);

        /// <summary>
        /// Removes the Arc_File based on Arc_File identifier.
        /// </summary>
        /// <param name="key">The Arc_File identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> DeleteFile(object key);



        /// <summary>
        /// Gets all user folders.
        /// </summary>
        /// <param name="userCode">The user code.</param>
        /// <param name="createdBy">The created by.</param>
        /// <param name="parentId">The parent code.</param>
        /// <param name="sortFoldersBy">The order by.</param>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;TreeViewFolderModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<TreeViewFolderModel>>> GetAllUserFolders(int? userCode, int? createdBy, int? parentId, int? sortFoldersBy);


        /// <summary>
        /// Gets the Arc_Folder.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;FolderModel&gt;&gt;.</returns>
        Task<WebApiResponse<FolderModel>> GetById(int? id);

        /// <summary>
        /// Adds or update the Arc_Folder.
        /// </summary>
        /// <param name="model"> The Arc_Folder model</param>
        /// <returns>Task&lt;WebApiResponse&lt;FolderModel&gt;&gt;.</returns>
        Task<WebApiResponse<FolderModel>> SaveFolder(FolderModel model);
        /// <summary>
        /// Removes the Arc_Folder based on Arc_Folder identifier.
        /// </summary>
        /// <param name="key">The Arc_Folder identifier key.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> DeleteArcFolder(object key);


        /// <summary>
        /// Gets the Arc_Folder files.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;FileAPIModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<FileAPIModel>>> GetFolderFiles_Read(FileSearch search);


        /// <summary>
        /// Gets the folder full path name.
        /// </summary>
        /// <returns>Task&lt;WebApiResponse&lt;string&gt;&gt;.</returns>
        Task<WebApiResponse<string>> GetFolderNameFullPath(int? folderCode);


        /// <summary>
        /// Changes the folder parent.
        /// </summary>
        /// <param name="folderCode">The folder code.</param>
        /// <param name="newParentCode">The new parent code.</param>
        /// <returns>Task&lt;WebApiResponse&lt;System.Boolean&gt;&gt;.</returns>
        Task<WebApiResponse<bool>> ChangeFolderParent(int folderCode, int newParentCode);

        /// <summary>
        /// Gets the Arc folder privilege group list.
        /// </summary>
        /// <param name="folderCode">The folder code.</param>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;ArcFolderPrivilegeAPIModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<ArcFolderPrivilegeAPIModel>>> FolderPrivilegeGroup_Read(int? folderCode);

        /// <summary>
        /// Gets the Arc folder privilege users list.
        /// </summary>
        /// <param name="groupCodeLst">The group codes.</param>
        /// <param name="folderCode">The folder code.</param>
        /// <returns>Task&lt;WebApiResponse&lt;List&lt;ArcFolderPrivilegeDetailAPIModel&gt;&gt;&gt;.</returns>
        Task<WebApiResponse<List<ArcFolderPrivilegeDetailAPIModel>>> FolderPrivilegeUser_Read(List<int> groupCodeLst, int? folderCode);

        /// <summary>
        /// Compress Directory's Files.
        /// </summary>
        /// <param name="folderCode">The folder code.</param>
        /// <returns></returns>
        Task<WebApiResponse<string>> CompressDirectory(int folderCode);

        #endregion
    }
}
