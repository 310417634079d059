using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeEducationRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeEducationModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeEducationModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeEducationModel model);

        void Remove(int code);
    }
}
