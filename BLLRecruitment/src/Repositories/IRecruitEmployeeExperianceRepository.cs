using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeExperianceRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeExperianceModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeExperianceModel GetById(int code, Languages lang);

        RecruitEmployeeExperianceModel GetByRecruitJobCode(int recruitJobCode, int recruitEmployeeCode);

        void Save(RecruitEmployeeExperianceModel model);

        void Remove(int code);
    }
}
