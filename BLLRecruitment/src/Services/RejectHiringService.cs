/*
 * Lists the reject-hiring entries in the language given straight from the repository, through the
 * generic quick-search service interface; nothing here writes.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class RejectHiringService : IRecruitmentServiceWithQuickSearch<RejectHiringModel>
    {
        private readonly IRejectHiringRepository _repository;

        public RejectHiringService(IRejectHiringRepository repository)
        {
            _repository = repository;
        }

        public List<RejectHiringModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
