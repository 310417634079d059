/*
 * Reads and saves the appraisal categories linked to one department. Both reads filter the
 * AppraisalCategoryDepartment repository by department code: one builds a display row with the
 * category's name and grade, the other maps the whole entities with AutoMapper. Saving maps the
 * models to entities and hands them to the category domain service, then commits the appraisal
 * unit of work, so nothing is written until Commit runs.
 */
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// Application service for the appraisal categories chosen for each department.
    /// </summary>
    public class AppraisalCategoryDepartmentAppService : IAppraisalCategoryDepartmentAppService
    {
        /// <summary>
        /// The one Commit in SaveRange writes whatever the domain service staged, so every change
        /// in the list is saved in a single call.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IAppraisalCategoryDomainService _appraisalCategoryService;
        private readonly IRepository<AppraisalCategoryDepartment> _appraisalCategoryDepartmentRepository;

        public AppraisalCategoryDepartmentAppService(IAppraisalUoW appraisalUoW, IAppraisalCategoryDomainService appraisalCategoryService,
            IRepository<AppraisalCategoryDepartment> appraisalCategoryDepartmentRepository)
        {
            _appraisalUoW = appraisalUoW;
            _appraisalCategoryService = appraisalCategoryService;
            _appraisalCategoryDepartmentRepository = appraisalCategoryDepartmentRepository;
        }

        /// <summary>
        /// The department's categories with their names in the given language and their grades.
        /// </summary>
        public IList<AppraisalCategoryDepartmentModel> GetAllByDepartment(Languages languageId, string departmentCode)
        {
            // The name is picked inside the projection: Arabic for Languages.Arabic, English for
            // any other value. The grade is read from the linked category, not from the department
            // row. A department code with no rows gives an empty list, not null.
            return _appraisalCategoryDepartmentRepository.GetAll()
                .Where(p => p.DepartmentCode == departmentCode)
                .Select(p => new AppraisalCategoryDepartmentModel
                {
                    AppraisalCategoryDepartmentCode = p.AppraisalCategoryDepartmentCode,
                    DepartmentCode = p.DepartmentCode,
                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                    AppraisalGrade = p.AppraisalCategory.AppraisalGrade,
                    AppraisalCategoryName = languageId == Languages.Arabic ? p.AppraisalCategory.Arabic_Name : p.AppraisalCategory.Name
                }).ToList();
        }

        /// <summary>
        /// Loads the department's rows into memory with ToList before AutoMapper maps them, and
        /// applies no language, so callers get both names if the mapping copies them.
        /// </summary>
        public IList<AppraisalCategoryDepartmentModel> GetAppraisalCategoryDepartmentLst(string departmentCode)
        {
            return AutoMapper.Mapper.Map<List<AppraisalCategoryDepartment>, List<AppraisalCategoryDepartmentModel>>(
                _appraisalCategoryDepartmentRepository.GetAll().Where(p => p.DepartmentCode == departmentCode).ToList());
        }

        /// <summary>
        /// Replaces the categories of the department of the first item with the given list.
        /// </summary>
        public int SaveRange(List<AppraisalCategoryDepartmentModel> lstAppraisalCategoryDepartment)
        {
            // The models are mapped as a list, so the entities keep the order and count of the
            // given items.
            var entities = AutoMapper.Mapper.Map<List<AppraisalCategoryDepartmentModel>, List<AppraisalCategoryDepartment>>(lstAppraisalCategoryDepartment);
            _appraisalCategoryService.SaveRange(entities);
            // The number returned is exactly what Commit reports; unlike
            // AppraisalCategoryAppService.Save, a result of 0 is not changed to 1 here.
            return _appraisalUoW.Commit();
        }
    }
}
