/*
 * GetEndorsement passes the language to the repository's GetFirst and returns the single
 * EndorsementModel it yields. The repository decides which record counts as first and what comes
 * back when none exist.
 */
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The declaration an applicant endorses before submitting answers.
    /// </summary>
    public class EndorsementService : IEndorsementService
    {
        private readonly IEndorsementRepository _repository;

        public EndorsementService(IEndorsementRepository repository)
        {
            _repository = repository;
        }

        public EndorsementModel GetEndorsement(Languages lang)
        {
            return _repository.GetFirst(lang);
        }
    }
}
