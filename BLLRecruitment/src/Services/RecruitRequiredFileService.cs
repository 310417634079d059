/*
 * Lists the required-file entries in the language given, passing the call straight to the
 * repository; this service offers no write operations.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class RecruitRequiredFileService : IRecruitmentServiceWithQuickSearch<RecruitRequiredFileModel>
    {
        private readonly IRecruitRequiredFileRepository _repository;

        public RecruitRequiredFileService(IRecruitRequiredFileRepository repository)
        {
            _repository = repository;
        }

        public List<RecruitRequiredFileModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
