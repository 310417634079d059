/*
 * Keeps an IJobOfferParameterRepository from its constructor in a read-only field. Its service
 * interface declares no members.
 */
using BLL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class JobOfferParameterService : IJobOfferParameterService
    {
        private readonly IJobOfferParameterRepository _repository;

        public JobOfferParameterService(IJobOfferParameterRepository repository)
        {
            _repository = repository;
        }
    }
}
