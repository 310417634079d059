/*
 * Manages an applicant's education records over a repository and a unit of work. Reads go straight
 * to the repository, with the language passed through. Save and Remove first stage the change in
 * the repository and then call Commit, whose returned count becomes OperationResult, so a caller
 * must read it right after the call it reports on.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The applicant's qualifications: each save or removal is committed at once and OperationResult
    /// holds the rows it wrote; a saved model gets its key back.
    /// </summary>
    public class RecruitEmployeeEducationService : IRecruitEmployeeEducationService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitEmployeeEducationRepository _repository;

        public RecruitEmployeeEducationService(IRecruitmentUoW uow, IRecruitEmployeeEducationRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<RecruitEmployeeEducationModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return _repository.GetAll(lang, recruitEmployeeCode);
        }

        public RecruitEmployeeEducationModel GetById(int code, Languages lang)
        {
            return _repository.GetById(code, lang);
        }

        public void Save(RecruitEmployeeEducationModel model)
        {
            _repository.Save(model);
            OperationResult = _uow.Commit();
            // The key is copied from SavedCode only after a commit that wrote rows. A commit
            // returning 0 leaves the model's RecruitEmployeeEducationCode as the caller set it.
            if (OperationResult > 0)
                model.RecruitEmployeeEducationCode = _repository.SavedCode;
        }

        public void Remove(int code)
        {
            _repository.Remove(code);
            OperationResult = _uow.Commit();
        }
    }
}
