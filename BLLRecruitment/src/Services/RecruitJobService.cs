using System.Collections.Generic;
using System.Web.Mvc;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The jobs published for applicants.
    /// </summary>
    public class RecruitJobService : IRecruitJobService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitJobRepository _repository;

        /// <summary>
        /// Takes its unit of work and repository from the web's dependency resolver (the request's
        /// container), for callers that create the service themselves.
        /// </summary>
        public RecruitJobService()
            : this(DependencyResolver.Current.GetService<IRecruitmentUoW>(), DependencyResolver.Current.GetService<IRecruitJobRepository>())
        {
        }

        public RecruitJobService(IRecruitmentUoW uow, IRecruitJobRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public RecruitJobModel GetById(int recruitJobCode, Languages lang)
        {
            return _repository.GetById(recruitJobCode, lang);
        }

        public string GetJobName(int recruitJobCode, Languages lang)
        {
            return _repository.GetById(recruitJobCode, lang)?.Name;
        }

        public List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode, Languages lang)
        {
            return _repository.GetJobOfferParameters(recruitJobCode);
        }

        /// <summary>
        /// What counts against the applicant's limit of applications: the published jobs applied
        /// for and the unpublished positions asked for.
        /// </summary>
        public int GetTotalApplicationsByForeigner(int foreignerUserCode)
        {
            return _repository.CountApplications(foreignerUserCode) + _repository.CountUndeclaredPositions(foreignerUserCode);
        }

        /// <summary>
        /// Removes every published job with what hangs on it (questions, applications, answers and
        /// offers); OperationResult holds the rows removed.
        /// </summary>
        public void DeleteAllRecruitJobs()
        {
            _repository.RemoveAll();
            OperationResult = _uow.Commit();
        }
    }
}
