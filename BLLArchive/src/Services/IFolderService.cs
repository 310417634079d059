/*
 * Declares folder service operations: the storage flag, per-user tree listing, lookups by id and
 * parent, child codes, name and code paths, subtree gathering through ref lists, reparenting,
 * rename lookup and privileges.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Services
{
    public interface IFolderService : IArchiveService<FolderModel>
    {
        /// <summary>
        /// FolderService sets this from the repository when it is constructed, and callers may
        /// overwrite it.
        /// </summary>
        bool IsAzureWorked { get; set; }

        IEnumerable<TreeViewFolderModel> GetAll(int userCode, int createdBy, int? parentID, int? sortFoldersBy, bool workByFolderPrivilege);

        FolderModel GetById(int id);

        List<FolderModel> GetByParentID(int parentID);

        List<int> GetFolderCodeChildren(int folderCode, List<int> allChildren = null);

        string GetFolderNameFullPath(int folderCode);

        string GetFolderCodeFullPath(int folderCode);

        void GetFolderWithSubFoldersAndSubFiles(int id, ref List<FolderModel> folders, ref List<FileModel> files);

        void GetFolderWithSubFolders(int id, ref List<FolderModel> folders);

        void ChangeFolderParent(int folderCode, int newParentFolderCode);

        int GetFolderCodeForRenaming(int userCode, string folderName, int? parentCode = null);

        List<FolderPrivilegeModel> GetFolderPrivilegeByFolderCode(int folderCode);


    }
}
