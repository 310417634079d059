/*
 * Folder business logic over a folder repository and a shared unit of work. The constructor reads
 * the repository's storage flag once into IsAzureWorked. Save validates first, then either edits
 * and commits an existing folder or calls AddWithIdentity for a new one. Remove and
 * ChangeFolderParent commit and record the commit result in OperationResult. Reads, tree listings,
 * paths and subtree gathering are forwarded to the repository unchanged.
 */
using System;
using System.Collections.Generic;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;

namespace BLL.Archive.Services
{
    public class FolderService : IFolderService
    {
        private readonly IArchiveUoW _unitOfWork;
        private readonly IFolderRepository _repository;

        public int OperationResult { get; set; }

        public bool IsAzureWorked { get; set; }

        public FolderService(IArchiveUoW unitOfWork, IFolderRepository repository)
        {
            _unitOfWork = unitOfWork;
            _repository = repository;
            // The flag is read only here, so later repository changes are not seen unless the
            // property is set again.
            IsAzureWorked = _repository.GetIsAzureWorked();
        }

        #region IArchiveService

        public FolderModel GetById(int id, Languages languageId)
        {
            // The cast selects the two-argument GetById from the generic repository contract, as
            // distinct from the one-argument GetById overload below.
            return ((IArchiveRepository<FolderModel, int>)_repository).GetById(id, languageId);
        }

        public FolderModel GetById(int id)
        {
            return _repository.GetById(id);
        }

        public List<FolderModel> GetByParentID(int parentID)
        {
            return _repository.GetByParentID(parentID);
        }

        public IEnumerable<FolderModel> GetAll(Languages languageId)
        {
            // Listing all folders by language is not supported; callers use the tree GetAll
            // overload with user and parent arguments.
            throw new NotSupportedException();
        }

        public void Save(FolderModel entity)
        {
            OperationResult = _repository.ValidateModel(entity);

            // Only a positive validation result leads to a write. Otherwise that result stays in
            // OperationResult, for example 0 leaves 0 and nothing is saved.
            if (OperationResult > 0)
            {
                // An existing folder is edited and committed, so OperationResult holds the commit
                // result. A new folder goes through AddWithIdentity without a commit here, and its
                // int result becomes OperationResult.
                if (entity.FolderCode.HasValue)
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

        #region IFolderService

        public IEnumerable<TreeViewFolderModel> GetAll(int userCode, int createdBy, int? parentID, int? sortFoldersBy,bool workByFolderPrivilege)
        {
            return _repository.GetAll(userCode, createdBy, parentID, sortFoldersBy, workByFolderPrivilege);
        }

        public string GetFolderNameFullPath(int folderCode)
        {
            return _repository.GetFolderNameFullPath(folderCode);
        }

        public string GetFolderCodeFullPath(int folderCode)
        {
            return _repository.GetFolderCodeFullPath(folderCode);
        }

        public List<int> GetFolderCodeChildren(int folderCode, List<int> allChildren = null)
        {
            return _repository.GetFolderCodeChildren(folderCode);
        }

        /// <summary>
        /// The ref lists are passed straight through, so whatever the repository puts in them
        /// reaches the caller.
        /// </summary>
        public void GetFolderWithSubFoldersAndSubFiles(int id, ref List<FolderModel> folders, ref List<FileModel> files)
        {
            _repository.GetFolderWithSubFoldersAndSubFiles(id, ref folders, ref files);
        }

        public void GetFolderWithSubFolders(int id, ref List<FolderModel> folders)
        {
            _repository.GetFolderWithSubFolders(id, ref folders);
        }

        public void ChangeFolderParent(int folderCode, int newParentFolderCode)
        {
            // The int from the repository is not used; the outcome recorded is the commit result
            // on the next line.
            _repository.ChangeFolderParent(folderCode, newParentFolderCode);

            OperationResult = _unitOfWork.Commit();
        }

        public List<FolderPrivilegeModel> GetFolderPrivilegeByFolderCode(int folderCode)
        {
            return _repository.GetFolderPrivilegeByFolderCode(folderCode);
        }


        public int GetFolderCodeForRenaming(int userCode, string folderName, int? parentCode = null)
        {
            return _repository.GetFolderCodeForRenaming(userCode, folderName, parentCode);
        }



        #endregion
    }
}
