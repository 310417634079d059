/*
 * Passes reads of an applicant's experience rows straight to the repository. Save and Remove first
 * stage the change on the repository and then call Commit on the unit of work, so nothing is
 * written until that call. Each Save or Remove overwrites OperationResult with the value Commit
 * returns.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The applicant's past jobs: each save or removal is committed at once and OperationResult
    /// holds the rows it wrote; a saved model gets its key back.
    /// </summary>
    public class RecruitEmployeeExperianceService : IRecruitEmployeeExperianceService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitEmployeeExperianceRepository _repository;

        public RecruitEmployeeExperianceService(IRecruitmentUoW uow, IRecruitEmployeeExperianceRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<RecruitEmployeeExperianceModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return _repository.GetAll(lang, recruitEmployeeCode);
        }

        public RecruitEmployeeExperianceModel GetById(int code, Languages lang)
        {
            return _repository.GetById(code, lang);
        }

        /// <summary>
        /// Selects by the pair of recruit job code and applicant code rather than by the row's own
        /// key.
        /// </summary>
        public RecruitEmployeeExperianceModel GetByRecruitJobCode(int recruitJobCode, int recruitEmployeeCode)
        {
            return _repository.GetByRecruitJobCode(recruitJobCode, recruitEmployeeCode);
        }

        public void Save(RecruitEmployeeExperianceModel model)
        {
            _repository.Save(model);
            OperationResult = _uow.Commit();
            // SavedCode is read only after a positive commit, so a save whose Commit returns 0 or
            // less leaves RecruitEmployeeExperianceCode as the caller set it.
            if (OperationResult > 0)
                model.RecruitEmployeeExperianceCode = _repository.SavedCode;
        }

        public void Remove(int code)
        {
            _repository.Remove(code);
            OperationResult = _uow.Commit();
        }
    }
}
