/*
 * Stores the details that one evaluator attaches to an employee within an evaluation category: a
 * comment, a promotion status and courses. It also offers plain add, edit and remove for
 * evaluation items. A comment or promotion-status row is keyed by the evaluator, category and
 * employee codes together. Saving deletes the matching row and then inserts the new one, so each
 * save acts as a replace, and an empty value turns it into a clear. Course rows also include the
 * course code in the key, so several courses can sit under one such triple.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using System.Linq;

namespace Domain.Appraisal.Services
{
    public class EmployeeEvaluationItemDomainService : IEmployeeEvaluationItemDomainService
    {
        private readonly IRepository<EmployeeEvaluationItem> _repository;
        private readonly IRepository<EvaluationItemComment> _repositoryEvaluationComment;
        private readonly IRepository<EvaluationItemCourse> _repositoryEvaluationCourse;
        private readonly IRepository<EvaluationItemPromotionStatus> _repositoryEvaluationPromotionStatus;

        public EmployeeEvaluationItemDomainService(IRepository<EmployeeEvaluationItem> repository,
            IRepository<EvaluationItemComment> repositoryEvaluationComment,
            IRepository<EvaluationItemCourse> repositoryEvaluationCourse,
            IRepository<EvaluationItemPromotionStatus> repositoryEvaluationPromotionStatus)
        {
            _repository = repository;
            _repositoryEvaluationComment = repositoryEvaluationComment;
            _repositoryEvaluationCourse = repositoryEvaluationCourse;
            _repositoryEvaluationPromotionStatus = repositoryEvaluationPromotionStatus;
        }

        public void Add(EmployeeEvaluationItem entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(EmployeeEvaluationItem entity)
        {
            _repository.Update(entity);
        }

        public void EditComment(EvaluationItemComment entity)
        {
            _repositoryEvaluationComment.Update(entity);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }

        /// <summary>
        /// Replaces the comment for the evaluator, category and employee triple. Example: a stored
        /// row (5, 12, 40) with text, saved again as (5, 12, 40) with both Comment and TrainingNote
        /// empty, is deleted and nothing is inserted.
        /// </summary>
        public void SaveComment(EvaluationItemComment entity)
        {
            if (_repositoryEvaluationComment.Any(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                   && p.EmployeeCode == entity.EmployeeCode))
            {
                // Only the first matching row is looked up and deleted, so one call removes at
                // most one existing comment.
                var id = _repositoryEvaluationComment.FirstOrDefault(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                   && p.EmployeeCode == entity.EmployeeCode).EvaluationItemCommentCode;
                _repositoryEvaluationComment.Delete(id);
            }

            // The insert happens only if at least one of the two text fields has content.
            // Otherwise the delete above leaves the triple with no comment row.
            if(!string.IsNullOrEmpty(entity.Comment) || !string.IsNullOrEmpty(entity.TrainingNote))
            {
                _repositoryEvaluationComment.Insert(entity);
            }
           
        }

        /// <summary>
        /// Works like SaveComment, but for the promotion status of the same triple.
        /// </summary>
        public void SavePromotionStatus(EvaluationItemPromotionStatus entity)
        {
            if (_repositoryEvaluationPromotionStatus.Any(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                   && p.EmployeeCode == entity.EmployeeCode))
            {
                var id = _repositoryEvaluationPromotionStatus.FirstOrDefault(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                   && p.EmployeeCode == entity.EmployeeCode).EvaluationItemPromotionStatusCode;
                _repositoryEvaluationPromotionStatus.Delete(id);
            }

            // A PromotionStatusCode of zero or below is never stored, so passing it clears the
            // status set by the delete above.
            if(entity.PromotionStatusCode > 0)
            {
                _repositoryEvaluationPromotionStatus.Insert(entity);
            }
           
        }

        /// <summary>
        /// A CourseCode of -1 removes every course the evaluator holds for this employee and
        /// category, and inserts nothing. Any other code replaces only that one course.
        /// </summary>
        public void SaveCourse(EvaluationItemCourse entity)
        {
            if (entity.CourseCode == -1)
            {
                foreach (var item in _repositoryEvaluationCourse.GetAllList(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                     && p.EmployeeCode == entity.EmployeeCode))
                {
                    _repositoryEvaluationCourse.Delete(item.EvaluationItemCourseCode);
                }
            }
            else
            {
                // This match includes CourseCode, so other courses under the same triple are kept.
                // Example: courses 3 and 8 are stored and course 3 is saved again; row 3 is
                // deleted and reinserted, and row 8 is left as it is.
                if (_repositoryEvaluationCourse.Any(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                    && p.EmployeeCode == entity.EmployeeCode && p.CourseCode == entity.CourseCode))
                {
                    var id = _repositoryEvaluationCourse.FirstOrDefault(p => p.EvaluatedByEmpCode == entity.EvaluatedByEmpCode && p.EmployeeEvaluationCategoryCode == entity.EmployeeEvaluationCategoryCode
                       && p.EmployeeCode == entity.EmployeeCode && p.CourseCode == entity.CourseCode).EvaluationItemCourseCode;
                    _repositoryEvaluationCourse.Delete(id);
                }


                // The insert runs whether or not a row was deleted, so a new course code is simply
                // added.
                _repositoryEvaluationCourse.Insert(entity);
            }

        }
    }
}
