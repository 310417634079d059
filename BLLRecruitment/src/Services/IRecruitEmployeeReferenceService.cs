/*
 * Contract for an applicant's references: list by language and recruit employee, lookup by code
 * and language, save, remove, and an OperationResult value.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeReferenceService
    {
        int OperationResult { get; }

        List<RecruitEmployeeReferenceModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeReferenceModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeReferenceModel model);

        void Remove(int code);
    }
}
