/*
 * File business logic over a file repository and a shared unit of work. Save assigns a serial when
 * none is set, then runs the repository's int-valued validation. It writes only when validation is
 * positive, editing and committing for existing files or calling AddWithIdentity for new ones.
 * OperationResult ends up holding the validation value, the commit result or the AddWithIdentity
 * result, depending on the path taken. The other members forward file searches, storage figures
 * and folder privilege lookups to the repository.
 */
using System;
using System.Collections.Generic;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Services
{
    public class FileService : IFileService
    {
        private readonly IArchiveUoW _unitOfWork;
        private readonly IFileRepository _repository;

        public int OperationResult { get; set; }

        public FileService(IArchiveUoW unitOfWork, IFileRepository repository)
        {
            _unitOfWork = unitOfWork;
            _repository = repository;
        }

        #region IArchiveService

        public FileModel GetById(int id, Languages languageId)
        {
            return _repository.GetById(id, languageId);
        }

        public IEnumerable<FileModel> GetAll(Languages languageId)
        {
            // Listing all files is not supported here, so callers must use the folder or search
            // methods instead.
            throw new NotSupportedException();
        }

        public void Save(FileModel entity)
        {
            // A serial of zero counts as unassigned. The next serial is fetched before validation
            // so the check sees the final value.
            if (entity.FileSerial == 0)
                entity.FileSerial = _repository.GetNextFileSerial();

            OperationResult = _repository.ValidateModel(entity);

            // A validation result of zero or less is kept as OperationResult and nothing is
            // written. For example, a result of -2 leaves OperationResult at -2.
            if (OperationResult > 0)
            {
                // An existing file is edited and committed, so OperationResult holds the commit
                // result. A new file goes through AddWithIdentity with no commit here, and
                // OperationResult holds that call's int result.
                if (entity.FileCode.HasValue)
                {
                    _repository.Edit(entity);
                    OperationResult = _unitOfWork.Commit();
                }
                else
                    OperationResult = _repository.AddWithIdentity(entity);
            }
        }

        public void Remove(int id)
        {
            _repository.Remove(id);
            OperationResult = _unitOfWork.Commit();
        }

        #endregion

        #region IFileService

        public List<FileModel> GetFolderFiles(FileSearch fileSearch)
        {
            return _repository.GetFolderFiles(fileSearch);
        }

        public List<FileModel> GetFiles(List<int?> filesIds)
        {
            return _repository.GetFiles(filesIds);
        }


        public List<FileModel> GetByFolderCode(int folderCode)
        {
            return _repository.GetByFolderCode(folderCode);
        }

        public decimal GetMaxStorageForUser(int UserCode)
        {
            return _repository.GetMaxStorageForUser(UserCode);
        }

        public decimal GetFileSizeForEachUser(int UserCode)
        {
            return _repository.GetFileSizeForEachUser(UserCode);
        }

        #endregion



        #region FolderPrivilege

        public List<FolderPrivilegeModel> GetFolderPrivilegeGroup(int? fileCode, Languages languageId)
        {
            return _repository.GetFolderPrivilegeGroup(fileCode, languageId);
        }

        public List<FolderPrivilegeDetailModel> GetFolderPrivilegeUser(List<int> groupCodeLst, int? folderCode, Languages languageId)
        {
            return _repository.GetFolderPrivilegeUser(groupCodeLst, folderCode, languageId);
        }


        #endregion


    }
}
