/*
 * Reads and saves the applicant record. When the model comes in without a key, SaveAndGetId looks
 * up the user's existing record, with English names, and takes its key. It then saves, commits and
 * returns the saved key, or 0.
 */
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    /// <summary>
    /// The applicant's personal data. A foreigner user has one applicant record: saving for a user
    /// who already has one changes that record.
    /// </summary>
    public class RecruitEmployeeService : IRecruitEmployeeService
    {
        private readonly IRecruitmentUoW _uow;
        private readonly IRecruitEmployeeRepository _repository;

        public RecruitEmployeeService(IRecruitmentUoW uow, IRecruitEmployeeRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public RecruitEmployeeModel GetRecruitEmployeeByForeignerUser(int foreignerUserCode)
        {
            return _repository.GetByForeignerUser(foreignerUserCode, Languages.English);
        }

        public RecruitEmployeeModel GetById(int recruitEmployeeCode, Languages lang)
        {
            return _repository.GetById(recruitEmployeeCode, lang);
        }

        public int SaveAndGetId(RecruitEmployeeModel model)
        {
            // With a code of 0 or below, the user's existing record code is taken, or 0 when the
            // user has none; for example, code 0 for a user whose record is 17 becomes 17.
            if (model.RecruitEmployeeCode <= 0)
                model.RecruitEmployeeCode = _repository.GetByForeignerUser(model.ForeignerUserCode, Languages.English)?.RecruitEmployeeCode ?? 0;
            _repository.Save(model);
            OperationResult = _uow.Commit();
            // A return of 0 tells the caller the commit wrote no rows, and SavedCode is then not
            // read.
            return OperationResult > 0 ? _repository.SavedCode : 0;
        }
    }
}
