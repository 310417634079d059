/*
 * Manages an applicant's certificate records over a repository and a unit of work. Reads go
 * straight to the repository, with the language passed through. Save and Remove first stage the
 * change in the repository and then call Commit, whose returned count becomes OperationResult, so
 * a caller must read it right after the call it reports on.
 */
using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The applicant's certificates: each save or removal is committed at once and OperationResult
    /// holds the rows it wrote; a saved model gets its key back.
    /// </summary>
    public class RecruitEmployeeCertificateService : IRecruitEmployeeCertificateService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitEmployeeCertificateRepository _repository;

        public RecruitEmployeeCertificateService(IRecruitmentUoW uow, IRecruitEmployeeCertificateRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<RecruitEmployeeCertificateModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return _repository.GetAll(lang, recruitEmployeeCode);
        }

        public RecruitEmployeeCertificateModel GetById(int code, Languages lang)
        {
            return _repository.GetById(code, lang);
        }

        public void Save(RecruitEmployeeCertificateModel model)
        {
            _repository.Save(model);
            OperationResult = _uow.Commit();
            // The key is copied from SavedCode only after a commit that wrote rows. A commit
            // returning 0 leaves the model's RecruitEmployeeCertificateCode as the caller set it.
            if (OperationResult > 0)
                model.RecruitEmployeeCertificateCode = _repository.SavedCode;
        }

        public void Remove(int code)
        {
            _repository.Remove(code);
            OperationResult = _uow.Commit();
        }
    }
}
