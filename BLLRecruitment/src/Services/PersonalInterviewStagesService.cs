/*
 * Stores the IPersonalInterviewStagesRepository given to its constructor in a read-only field. The
 * service interface it implements declares no members.
 */
using BLL.Recruitment.Repositories;

namespace BLL.Recruitment.Services
{
    public class PersonalInterviewStagesService : IPersonalInterviewStagesService
    {
        private readonly IPersonalInterviewStagesRepository _repository;

        public PersonalInterviewStagesService(IPersonalInterviewStagesRepository repository)
        {
            _repository = repository;
        }
    }
}
