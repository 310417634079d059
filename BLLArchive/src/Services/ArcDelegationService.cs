/*
 * Delegation business logic that mostly forwards reads to the repository. Saving runs the
 * repository's model check first, then chooses edit or add by whether DelegationId is set. Save
 * and Remove then commit through the shared unit of work and store its result in OperationResult.
 * Callers read OperationResult after Save or Remove to learn the outcome.
 */
using System.Collections.Generic;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive.Services
{
    public class ArcDelegationService : IArcDelegationService
    {
        private readonly IArchiveUoW _unitOfWork;
        private readonly IArcDelegationRepository _repository;

        public int OperationResult { get; set; }

        public ArcDelegationService(IArchiveUoW unitOfWork, IArcDelegationRepository repository)
        {
            _unitOfWork = unitOfWork;
            _repository = repository;
        }

        #region IArchiveService

        public Arc_DelegationModel GetById(int id, Languages languageId)
        {
            return _repository.GetById(id, languageId);
        }

        public IEnumerable<Arc_DelegationModel> GetAll(Languages languageId)
        {
            return _repository.GetAll(languageId);
        }

        public void Save(Arc_DelegationModel entity)
        {
            // A true result from the model check stops the save. OperationResult becomes -1 and
            // nothing is edited, added or committed.
            if (_repository.ValidateModel(entity))
            {
                OperationResult = -1;
                return;
            }

            // A set DelegationId marks an existing record to edit, and a null one marks a new
            // record to add.
            if (entity.DelegationId.HasValue)
                _repository.Edit(entity);
            else
                _repository.Add(entity);

            // Edit and Add only stage the change; this commit is what writes it, and its int
            // result becomes the outcome.
            OperationResult = _unitOfWork.Commit();
        }

        public void Remove(int id)
        {
            _repository.Remove(id);
            OperationResult = _unitOfWork.Commit();
        }

        #endregion

        #region IArcDelegationService

        public PagingResult<Arc_DelegationModel> GetArcDelegation(Languages languageId, ArcDelegationSearch search)
        {
            return _repository.GetArcDelegation(languageId, search);
        }

        public bool checkIsDelegator(int userCode, int delegatorUserCode)
        {
            return _repository.checkIsDelegator(userCode, delegatorUserCode);
        }

        #endregion
    }
}
