/*
 * Declares per-user archive storage access: employees by section codes and language, a batch save,
 * records for a list of user ids, and a user's total file size.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Repositories
{
    public interface IUsersArchiveStorageRepository
    {
        List<UserArchiveStorageModel> GetEmployeesBySection(List<string> sectionCodes, Languages languageId);

        void Save(List<UserArchiveStorageModel> entityModels);

        List<UserArchiveStorageModel> GetUsersArchiveStorageForLog(List<int> usersIdz);

        decimal GetFileSizeForEachUser(int UserCode);
    }
}
