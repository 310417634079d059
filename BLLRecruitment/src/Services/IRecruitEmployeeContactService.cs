/*
 * Contract for an applicant's contacts: list and lookup by language, save and remove. Callers
 * reading OperationResult after Save must treat -1 as success, as well as positive counts.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeContactService
    {
        int OperationResult { get; }

        List<RecruitEmployeeContactModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeContactModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeContactModel model);

        void Remove(int code);
    }
}
