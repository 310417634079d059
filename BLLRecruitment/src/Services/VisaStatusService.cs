/*
 * Lists the visa statuses in the language given straight from the repository, through the generic
 * quick-search service interface; nothing here writes.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class VisaStatusService : IRecruitmentServiceWithQuickSearch<VisaStatusModel>
    {
        private readonly IVisaStatusRepository _repository;

        public VisaStatusService(IVisaStatusRepository repository)
        {
            _repository = repository;
        }

        public List<VisaStatusModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
