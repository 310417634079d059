/*
 * Stores the ICandidateApplyingStagesRepository handed to its constructor in a read-only field.
 * The service interface it implements declares no members.
 */
using BLL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class CandidateApplyingStagesService : ICandidateApplyingStagesService
    {
        private readonly ICandidateApplyingStagesRepository _repository;

        public CandidateApplyingStagesService(ICandidateApplyingStagesRepository repository)
        {
            _repository = repository;
        }
    }
}
