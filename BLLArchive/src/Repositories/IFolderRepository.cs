/*
 * Extends the archive repository for folders with tree listings per user, parent and child
 * navigation, and full paths built from folder names or codes. It also covers moving a folder
 * under a new parent and gathering a folder with its subfolders and files. It adds a storage flag
 * read by FolderService and privilege and rename lookups.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Repositories
{
    public interface IFolderRepository : IArchiveRepository<FolderModel>
    {
        bool GetIsAzureWorked();

        IEnumerable<TreeViewFolderModel> GetAll(int userCode, int createdBy, int? parentID, int? sortFoldersBy, bool workByFolderPrivilege);

        FolderModel GetById(int id);

        List<FolderModel> GetByParentID(int parentID);

        /// <summary>
        /// Returns an int; FolderService.Save persists the folder only when it is greater than
        /// zero.
        /// </summary>
        int ValidateModel(FolderModel model);

        List<int> GetFolderCodeChildren(int folderCode, List<int> allChildren = null);

        string GetFolderNameFullPath(int folderCode);

        string GetFolderCodeFullPath(int folderCode);

        int AddWithIdentity(FolderModel entityModel);

        /// <summary>
        /// Results come back through the ref lists, so the callee may fill or replace the caller's
        /// lists.
        /// </summary>
        void GetFolderWithSubFoldersAndSubFiles(int id, ref List<FolderModel> folders, ref List<FileModel> files);

        void GetFolderWithSubFolders(int id, ref List<FolderModel> folders);

        int ChangeFolderParent(int folderCode, int newParentFolderCode);

        List<FolderPrivilegeModel> GetFolderPrivilegeByFolderCode(int folderCode);

        int GetFolderCodeForRenaming(int userCode, string folderName, int? parentCode = null);


    }
}
