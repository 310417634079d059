/*
 * Contract for an applicant's education records: list and lookup by language, save and remove.
 * RecruitEmployeeEducationService fills OperationResult from each commit.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeEducationService
    {
        int OperationResult { get; }

        List<RecruitEmployeeEducationModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeEducationModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeEducationModel model);

        void Remove(int code);
    }
}
