using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeSkillRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeSkillModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeSkillModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeSkillModel model);

        void Remove(int code);
    }
}
