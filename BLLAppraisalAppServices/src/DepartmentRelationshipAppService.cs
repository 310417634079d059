/*
 * Stores and queries links between pairs of departments, and the section links nested under them.
 * Each link is treated as undirected: a code may sit on either the DepartmentCode or the
 * RelatedDepartmentCode side. Because of that, every lookup and delete tests both orientations.
 * Writes replace existing links by deleting the pair's rows and inserting the new ones, then call
 * one Commit on the shared unit of work.
 */
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Models.Appraisal;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal.AppServices
{
    public class DepartmentRelationshipAppService : IDepartmentRelationshipAppService
    {
        #region Fields
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IRepository<DepartmentRelationship> _repository;
        private readonly IRepository<SectionRelationship> _repositorySectionRelationship;
        #endregion

        #region Constructors
        public DepartmentRelationshipAppService(IAppraisalUoW appraisalUoW, IRepository<DepartmentRelationship> repository, IRepository<SectionRelationship> repositorySectionRelationship)
        {
            _appraisalUoW = appraisalUoW;
            _repository = repository;
            _repositorySectionRelationship = repositorySectionRelationship;
        }
        #endregion

        #region GetMethods

        public DepartmentRelationshipModel GetByDepartment(string departmentCode, string relatedDepartmentCode)
        {
            // Matches the pair in either order, so (A, B) also finds a stored (B, A). If more than
            // one row matches, only the first is used.
            return AutoMapper.Mapper.Map<DepartmentRelationship, DepartmentRelationshipModel>(_repository.GetAllIncluding(p => p.SectionRelationships)
                .Where(p => p.DepartmentCode == departmentCode || p.RelatedDepartmentCode == departmentCode)
                .Where(p => p.DepartmentCode == relatedDepartmentCode || p.RelatedDepartmentCode == relatedDepartmentCode).FirstOrDefault());
        }

        public IList<DepartmentRelationshipModel> GetDepartmentRelationships(string departmentCode)
        {
            // Returns every link that touches the department on either side.
            return AutoMapper.Mapper.Map<IList<DepartmentRelationship>, IList<DepartmentRelationshipModel>>(_repository.GetAllIncluding(p => p.SectionRelationships).Where(p => p.DepartmentCode == departmentCode || p.RelatedDepartmentCode == departmentCode).ToList());
        }
        #endregion
        #region Mutations
        public int SaveDepartmentRelationships(IList<DepartmentRelationshipModel> lstRelatedDepartments)
        {
            // The department code is read from the first entry only, so an empty list fails here,
            // and all entries are assumed to share that code.
            string departmentCode = lstRelatedDepartments[0].DepartmentCode;
            var model = AutoMapper.Mapper.Map<IList<DepartmentRelationshipModel>, IList<DepartmentRelationship>>(lstRelatedDepartments);
            // Every link touching the department, in either direction, is removed before the new
            // list is inserted. Both steps land in the same Commit, so the list fully replaces the
            // old set.
            _repository.Delete(p => p.DepartmentCode == departmentCode || p.RelatedDepartmentCode == departmentCode);
            _repository.Insert(model);
            return _appraisalUoW.Commit();
        }

        public DepartmentRelationshipModel GetById(int id)
        {
            return AutoMapper.Mapper.Map<DepartmentRelationship, DepartmentRelationshipModel>(_repository.GetAllIncluding(p => p.SectionRelationships).Single(p => p.DepartmentRelationshipCode == id));
        }

        public int Save(DepartmentRelationshipModel model)
        {
            // Clears the existing pair and its section links first, so that re-saving a pair
            // replaces it rather than duplicating it.
            DeleteDepartmentRelation(model.DepartmentCode, model.RelatedDepartmentCode);
            DepartmentRelationship departmentRelationship = AutoMapper.Mapper.Map<DepartmentRelationshipModel, DepartmentRelationship>(model);
            _repository.Insert(departmentRelationship);
            return _appraisalUoW.Commit();
        }

        private void DeleteDepartmentRelation(string departmentCode, string relatedDepartmentCode)
        {
            var departmentRelationModel = GetByDepartment(departmentCode, relatedDepartmentCode);
            if (departmentRelationModel != null)
            {
                if (departmentRelationModel.SectionRelationships != null)
                {
                    foreach (var sectionRelationship in departmentRelationModel.SectionRelationships)
                    {
                        // The predicate uses only the two section codes, in either order. It
                        // therefore removes matching section links under any department pair, not
                        // just this one.
                        _repositorySectionRelationship.Delete(p => (p.SectionCode == sectionRelationship.SectionCode || p.RelatedSectionCode == sectionRelationship.SectionCode)
                        && (p.SectionCode == sectionRelationship.RelatedSectionCode || p.RelatedSectionCode == sectionRelationship.RelatedSectionCode));
                    }

                }
                // Deletes the department pair in both orientations, using the codes as loaded
                // rather than as passed in.
                _repository.Delete(p => (p.DepartmentCode == departmentRelationModel.DepartmentCode || p.RelatedDepartmentCode == departmentRelationModel.DepartmentCode)
                && (p.DepartmentCode == departmentRelationModel.RelatedDepartmentCode || p.RelatedDepartmentCode == departmentRelationModel.RelatedDepartmentCode));
            }
        }

        #endregion

        #region GetSectionsRelated_or_DepartmentsRelated

        public List<string> GetRelatedSectionLst(string sectionCode)
        {
            // Union merges both directions and drops duplicates. For example, rows (S1, S2) and
            // (S3, S1) give S2 and S3 for S1.
            List<string> secRelatedLst = _repositorySectionRelationship.GetAll()
                                    .Where(p => p.SectionCode == sectionCode)
                                    .Select(p => p.RelatedSectionCode)
                      .Union(_repositorySectionRelationship.GetAll()
                                    .Where(p => p.RelatedSectionCode == sectionCode)
                                    .Select(p => p.SectionCode)).ToList();

            return secRelatedLst;
        }

        public List<string> GetRelatedDepartmentLst(string departmentCode)
        {
            List<string> depRelatedLst = _repository.GetAll()
                                   .Where(p => p.DepartmentCode == departmentCode)
                                   .Select(p => p.RelatedDepartmentCode)
                     .Union(_repository.GetAll()
                                   .Where(p => p.RelatedDepartmentCode == departmentCode)
                                   .Select(p => p.DepartmentCode)).ToList();

            return depRelatedLst;
        }

        /// <summary>
        /// Scoped to one department pair. The section matching runs in memory over that pair's
        /// loaded section links, and the method returns an empty list when the pair is missing or
        /// has no section links.
        /// </summary>
        public List<string> GetRelatedSectionByDepartment(string departmentCode, string relatedDepartmentCode, string sectionCode)
        {
            List<string> secRelatedLst = new List<string>();
            var departmentRelationship = _repository.GetAllIncluding(p => p.SectionRelationships)
                .Where(p => p.DepartmentCode == departmentCode || p.RelatedDepartmentCode == departmentCode)
                .Where(p => p.DepartmentCode == relatedDepartmentCode || p.RelatedDepartmentCode == relatedDepartmentCode).FirstOrDefault();
            if (departmentRelationship?.SectionRelationships != null)
            {
                secRelatedLst = departmentRelationship.SectionRelationships.Where(p => p.SectionCode == sectionCode).Select(p => p.RelatedSectionCode)
                      .Union(departmentRelationship.SectionRelationships.Where(p => p.RelatedSectionCode == sectionCode).Select(p => p.SectionCode)).ToList();
            }
            return secRelatedLst;
        }
        #endregion
    }
}
