using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// An applicant's applications for published jobs.
    /// </summary>
    public class ApplyForJobService : IApplyForJobService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IApplyForJobRepository _repository;

        public ApplyForJobService(IRecruitmentUoW uow, IApplyForJobRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<ApplyForJobModel> GetAppliedJobsByForeignerUser(Languages lang, int foreignerUserCode)
        {
            return _repository.GetByForeignerUser(lang, foreignerUserCode);
        }

        public ApplyForJobModel GetByAppliedJob(int foreignerUserCode, int recruitJobCode)
        {
            return _repository.GetByAppliedJob(foreignerUserCode, recruitJobCode);
        }

        /// <summary>
        /// Records the submission of the applicant's application for the job (its date, grade and
        /// killer-question status); OperationResult is 0 when the applicant has no such application.
        /// </summary>
        public void Edit(ApplyForJobModel model)
        {
            OperationResult = _repository.Edit(model) ? _uow.Commit() : 0;
        }
    }
}
