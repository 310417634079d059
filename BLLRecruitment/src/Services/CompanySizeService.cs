/*
 * Lists company sizes. GetAllDetial hands the language to the repository's GetAll and returns that
 * list unchanged, so nothing is filtered, reordered or cached in this layer.
 */
using System.Collections.Generic;
using DAL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class CompanySizeService : ICompanySizeService
    {
        private readonly ICompanySizeRepository _repository;

        public CompanySizeService(ICompanySizeRepository repository)
        {
            _repository = repository;
        }

        public List<CompanySizeModel> GetAllDetial(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
