/*
 * Contract for an applicant's trainings: list by language and recruit employee, lookup by code,
 * save, remove, and an OperationResult value.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface IRecruitEmployeeTrainingService
    {
        int OperationResult { get; }

        List<RecruitEmployeeTrainingModel> GetAll(Languages lang, int recruitEmployeeCode);

        RecruitEmployeeTrainingModel GetById(int code, Languages lang);

        void Save(RecruitEmployeeTrainingModel model);

        void Remove(int code);
    }
}
