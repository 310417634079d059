/*
 * Keeps an IEvaluationParameterRepository from its constructor in a read-only field. Its service
 * interface declares no members, so nothing more is exposed.
 */
using BLL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class EvaluationParameterService : IEvaluationParameterService
    {
        private readonly IEvaluationParameterRepository _repository;

        public EvaluationParameterService(IEvaluationParameterRepository repository)
        {
            _repository = repository;
        }
    }
}
