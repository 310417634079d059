/*
 * Declares the per-user archive storage service. It has lookups by section codes or user ids, a
 * batch save, a user's total file size, and OperationResult for the outcome of the save.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Services
{
    public interface IUsersArchiveStorageService
    {
        int OperationResult { get; set; }

        List<UserArchiveStorageModel> GetEmployeesBySection(List<string> sectionCodes, Languages languageId);

        void Save(List<UserArchiveStorageModel> entityModels);

        List<UserArchiveStorageModel> GetUsersArchiveStorageForLog(List<int> usersIdz);

        decimal GetFileSizeForEachUser(int UserCode);
    }
}
