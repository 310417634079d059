/*
 * Passes reads of an applicant's unpublished-position rows straight to the repository, including a
 * lookup by position code. Save and Remove stage the change on the repository and then call Commit
 * on the unit of work, which replaces OperationResult each time.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The applicant's unpublished positions asked for: each save or removal is committed at once and OperationResult
    /// holds the rows it wrote; a saved model gets its key back.
    /// </summary>
    public class RecruitEmployeeUndeclaredPositionService : IRecruitEmployeeUndeclaredPositionService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitEmployeeUndeclaredPositionRepository _repository;

        public RecruitEmployeeUndeclaredPositionService(IRecruitmentUoW uow, IRecruitEmployeeUndeclaredPositionRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<RecruitEmployeeUndeclaredPositionModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return _repository.GetAll(lang, recruitEmployeeCode);
        }

        public RecruitEmployeeUndeclaredPositionModel GetById(int code, Languages lang)
        {
            return _repository.GetById(code, lang);
        }

        /// <summary>
        /// Despite its name, this returns a single model: the row for the position code, given as a
        /// string, and the applicant code together.
        /// </summary>
        public RecruitEmployeeUndeclaredPositionModel GetAllRecruitEmployeeUndeclare(string positionCode, int recruitEmployeeCode)
        {
            return _repository.GetAllRecruitEmployeeUndeclare(positionCode, recruitEmployeeCode);
        }

        public void Save(RecruitEmployeeUndeclaredPositionModel model)
        {
            _repository.Save(model);
            OperationResult = _uow.Commit();
            // SavedCode is read only after a positive commit, so a save that wrote nothing leaves
            // RecruitEmployeeUndeclaredPositionCode as the caller set it.
            if (OperationResult > 0)
                model.RecruitEmployeeUndeclaredPositionCode = _repository.SavedCode;
        }

        public void Remove(int code)
        {
            _repository.Remove(code);
            // Remove reports only through OperationResult, which the caller reads afterwards.
            OperationResult = _uow.Commit();
        }
    }
}
