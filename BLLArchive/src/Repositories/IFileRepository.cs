/*
 * Extends the archive repository for files with lookups by folder, search or id list, serial
 * numbering, per-user storage figures, and folder privilege groups and users by language.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Repositories
{
    public interface IFileRepository : IArchiveRepository<FileModel>
    {
        List<FileModel> GetFolderFiles(FileSearch fileSearch);

        List<FileModel> GetByFolderCode(int folderCode);

        /// <summary>
        /// Returns an int; FileService.Save writes the file only when it is greater than zero,
        /// otherwise the value is left as the operation result.
        /// </summary>
        int ValidateModel(FileModel model);

        /// <summary>
        /// FileService.Save calls this only when a file's serial is still zero.
        /// </summary>
        int GetNextFileSerial();

        List<FileModel> GetFiles(List<int?> filesIds);

        int AddWithIdentity(FileModel entityModel);

        decimal GetMaxStorageForUser(int UserCode);

        decimal GetFileSizeForEachUser(int UserCode);

        List<FolderPrivilegeModel> GetFolderPrivilegeGroup(int? folderCode, Languages languageId);

        List<FolderPrivilegeDetailModel> GetFolderPrivilegeUser(List<int> groupCodeLst, int? folderCode, Languages languageId);



    }
}
