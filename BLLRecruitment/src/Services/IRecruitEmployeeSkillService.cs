/*
 * Contract for an applicant's skills: list by language and recruit employee, lookup by code, save,
 * remove, and an OperationResult value.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeSkillService
    {
        int OperationResult { get; }

        List<RecruitEmployeeSkillModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeSkillModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeSkillModel model);

        void Remove(int code);
    }
}
