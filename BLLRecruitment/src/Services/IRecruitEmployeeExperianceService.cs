/*
 * Contract for an applicant's RecruitEmployeeExperianceModel records: list by language and recruit
 * employee, lookup by code or by recruit job code for one recruit employee, save and remove, plus
 * OperationResult.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeExperianceService
    {
        int OperationResult { get; }

        List<RecruitEmployeeExperianceModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeExperianceModel GetById(int code, Languages lang);

        RecruitEmployeeExperianceModel GetByRecruitJobCode(int recruitJobCode, int recruitEmployeeCode);

        void Save(RecruitEmployeeExperianceModel model);

        void Remove(int code);
    }
}
