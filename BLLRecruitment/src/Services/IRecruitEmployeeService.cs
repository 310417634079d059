/*
 * Contract for the applicant record: lookup by foreigner user, or by code with a language, and a
 * save that returns an int, plus OperationResult.
 */
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeService
    {
        int OperationResult { get; }

        RecruitEmployeeModel GetRecruitEmployeeByForeignerUser(int foreignerUserCode);

        RecruitEmployeeModel GetById(int recruitEmployeeCode, Languages lang);

        int SaveAndGetId(RecruitEmployeeModel model);
    }
}
