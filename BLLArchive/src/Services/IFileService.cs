/*
 * Declares file service operations beyond the base archive service: file lookups by search, id
 * list or folder, per-user storage figures, and folder privilege groups and users.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Services
{
    public interface IFileService : IArchiveService<FileModel>
    {
        List<FileModel> GetFolderFiles(FileSearch fileSearch);

        List<FileModel> GetFiles(List<int?> filesIds);

        List<FileModel> GetByFolderCode(int folderCode);

        decimal GetMaxStorageForUser(int UserCode);

        decimal GetFileSizeForEachUser(int UserCode);

        List<FolderPrivilegeModel> GetFolderPrivilegeGroup(int? fileCode, Languages languageId);

        List<FolderPrivilegeDetailModel> GetFolderPrivilegeUser(List<int> groupCodeLst, int? folderCode, Languages languageId);

    }
}
