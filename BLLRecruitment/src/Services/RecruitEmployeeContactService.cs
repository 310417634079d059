using System.Collections.Generic;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The applicant's contacts: each save or removal is committed at once and OperationResult
    /// holds the rows it wrote; a saved model gets its key back.
    /// </summary>
    public class RecruitEmployeeContactService : IRecruitEmployeeContactService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitEmployeeContactRepository _repository;

        public RecruitEmployeeContactService(IRecruitmentUoW uow, IRecruitEmployeeContactRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<RecruitEmployeeContactModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return _repository.GetAll(lang, recruitEmployeeCode);
        }

        public RecruitEmployeeContactModel GetById(int code, Languages lang)
        {
            return _repository.GetById(code, lang);
        }

        /// <summary>
        /// An applicant has one default contact of each type: saving a default contact takes the
        /// flag from the one that had it, and OperationResult is then -1 (saved, default moved).
        /// </summary>
        public void Save(RecruitEmployeeContactModel model)
        {
            var defaultMoved = model.IsDefault && _repository.ClearOtherDefaults(model);
            _repository.Save(model);
            OperationResult = _uow.Commit();
            if (OperationResult > 0)
            {
                model.RecruitEmployeeContactCode = _repository.SavedCode;
                if (defaultMoved)
                    OperationResult = -1;
            }
        }

        public void Remove(int code)
        {
            _repository.Remove(code);
            OperationResult = _uow.Commit();
        }
    }
}
