/*
 * Tag business logic that forwards reads and searches to the tag repository. Save chooses edit or
 * add by whether TageCode is set and commits with no prior validation, storing the commit result.
 * Remove commits the same way. AddRangeTages adds a batch, commits, and returns the codes from the
 * repository.
 */
using System.Collections.Generic;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive.Services
{
    public class TageService : ITageService
    {
        private readonly IArchiveUoW _unitOfWork;
        private readonly ITageRepository _repository;

        public int OperationResult { get; set; }

        public TageService(IArchiveUoW unitOfWork, ITageRepository repository)
        {
            _unitOfWork = unitOfWork;
            _repository = repository;
        }

        #region IArchiveService


        public TageModel GetById(int id, Languages languageId)
        {
            return _repository.GetById(id, languageId);
        }

        public IEnumerable<TageModel> GetAll(Languages languageId)
        {
            return _repository.GetAll(languageId);
        }

        public void Save(TageModel entity)
        {
            // A set TageCode marks an existing tag to edit, and a null one marks a new tag to add.
            // ValidateNameIsExist is a separate call and is not run here.
            if (entity.TageCode.HasValue)
                _repository.Edit(entity);
            else
                _repository.Add(entity);

            OperationResult = _unitOfWork.Commit();
        }

        public void Remove(int id)
        {
            _repository.Remove(id);
            OperationResult = _unitOfWork.Commit();
        }

        #endregion

        #region ITageService

        public PagingResult<ArcTageGridModel> GetTages(Languages languageId, QuickSearchModel search)
        {
            return _repository.GetTage(languageId, search);
        }

        public bool ValidateNameIsExist(TageModel model)
        {
            return _repository.ValidateNameIsExist(model);
        }

        public List<int> AddRangeTages(List<TageModel> tageList)
        {
            // The codes are taken from the repository before the commit and returned afterwards.
            // The commit's result is not stored in OperationResult, so that property keeps its
            // earlier value.
            var codes = _repository.AddRange(tageList);
            _unitOfWork.Commit();

            return codes;
        }

        public List<string> GetAllTagsName()
        {
            return _repository.GetAllTagsName();
        }


        #endregion
    }
}
