/*
 * Contract for the positions an applicant asks to be considered for without an open job: list,
 * lookup by code, lookup by string position code and recruit employee, save, remove, and
 * OperationResult.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeUndeclaredPositionService
    {
        int OperationResult { get; }

        List<RecruitEmployeeUndeclaredPositionModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeUndeclaredPositionModel GetById(int code, Languages lang);

        RecruitEmployeeUndeclaredPositionModel GetAllRecruitEmployeeUndeclare(string positionCode, int recruitEmployeeCode);

        void Save(RecruitEmployeeUndeclaredPositionModel model);

        void Remove(int code);
    }
}
