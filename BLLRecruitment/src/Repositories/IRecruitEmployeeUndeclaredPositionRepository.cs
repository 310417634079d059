using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Repositories
{
    public interface IRecruitEmployeeUndeclaredPositionRepository
    {
        /// <summary>
        /// The key of the row the last Save added or changed, once committed.
        /// </summary>
        int SavedCode { get; }

        List<RecruitEmployeeUndeclaredPositionModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeUndeclaredPositionModel GetById(int code, Languages lang);

        RecruitEmployeeUndeclaredPositionModel GetAllRecruitEmployeeUndeclare(string positionCode, int recruitEmployeeCode);

        void Save(RecruitEmployeeUndeclaredPositionModel model);

        void Remove(int code);
    }
}
