using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeContactRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeContactModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeContactModel GetById(int code, Languages lang);

        /// <summary>
        /// Clears IsDefault on the applicant's other contacts of the same type; true when one was default.
        /// </summary>
        bool ClearOtherDefaults(RecruitEmployeeContactModel model);

        void Save(RecruitEmployeeContactModel model);

        void Remove(int code);
    }
}
