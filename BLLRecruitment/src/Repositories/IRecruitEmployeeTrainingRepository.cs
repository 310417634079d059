using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeTrainingRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeTrainingModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeTrainingModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeTrainingModel model);

        void Remove(int code);
    }
}
