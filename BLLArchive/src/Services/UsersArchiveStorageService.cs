/*
 * Per-user archive storage logic over a repository and a shared unit of work. Reads are forwarded
 * unchanged. Save hands the whole list to the repository, then commits and stores the commit
 * result in OperationResult.
 */
using System;
using System.Collections.Generic;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Services
{
    public class UsersArchiveStorageService : IUsersArchiveStorageService
    {
        private readonly IArchiveUoW _unitOfWork;
        private readonly IUsersArchiveStorageRepository _repository;

        public int OperationResult { get; set; }

        public UsersArchiveStorageService(IArchiveUoW unitOfWork, IUsersArchiveStorageRepository repository)
        {
            _unitOfWork = unitOfWork;
            _repository = repository;
        }

        #region IUsersArchiveStorageService

        public List<UserArchiveStorageModel> GetEmployeesBySection(List<string> sectionCodes, Languages languageId)
        {
            return _repository.GetEmployeesBySection(sectionCodes, languageId);
        }

        public void Save(List<UserArchiveStorageModel> entityModels)
        {

            // The repository only stages the batch; nothing is persisted until the commit below,
            // whose result callers read from OperationResult.
            _repository.Save(entityModels);
            OperationResult = _unitOfWork.Commit();
        }

        public List<UserArchiveStorageModel> GetUsersArchiveStorageForLog(List<int> usersIdz)
        {
            return _repository.GetUsersArchiveStorageForLog(usersIdz);
        }

        public Decimal GetFileSizeForEachUser(int UserCode)
        {
            return _repository.GetFileSizeForEachUser(UserCode);
        }

        #endregion
    }
}
