using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        RecruitEmployeeModel GetByForeignerUser(int foreignerUserCode, Languages lang);

        RecruitEmployeeModel GetById(int recruitEmployeeCode, Languages lang);

        /// <summary>
        /// Adds the applicant, or changes the one whose RecruitEmployeeCode the model holds.
        /// </summary>
        void Save(RecruitEmployeeModel model);
    }
}
