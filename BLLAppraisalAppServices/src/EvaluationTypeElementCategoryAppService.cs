/*
 * Manages evaluation-type element categories: records that tie an evaluation type and period to a
 * set of appraisal elements, stored as detail rows. Reads either map entities to models with
 * AutoMapper or project them inside the query, and GetAll pages its results. Writes are staged
 * through the domain service or the repositories and take effect only when the shared unit of work
 * commits. Two methods skip the repositories and read the SecurityUser table with Dapper over a
 * connection string the caller supplies.
 */
using AutoMapper;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Models.Appraisal;
using Models.Base;
using Models.Common;
using DALTATOArchitectureBase.ExtensionMethods;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;

namespace BLL.Appraisal.AppServices
{
    public class EvaluationTypeElementCategoryAppService : IEvaluationTypeElementCategoryAppService
    {
        /// <summary>
        /// Unit of work that persists whatever the domain service and repositories have staged;
        /// Save and Remove return the value from its Commit.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IEvaluationTypeElementCategoryDomainService _evaluationTypeElementCategoryService;
        private readonly IRepository<EvaluationTypeElementCategory> _evaluationTypeElementCategoryRepository;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategoryRepository;
        private readonly IRepository<EvaluationTypeElementCategoryDetail> _evaluationTypeElementCategoryDetailRepository;
        private readonly IRepository<AppraisalCategory> _appraisalCategoryRepository;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<AppraisalElementCategory> _appraisalElementCategoryRepository;

        /// <summary>
        /// Dependencies are only stored here, and no query runs until a method is called.
        /// </summary>
        public EvaluationTypeElementCategoryAppService(
             IAppraisalUoW appraisalUoW,
             IEvaluationTypeElementCategoryDomainService evaluationTypeElementCategoryService,
             IRepository<EvaluationTypeElementCategory> evaluationTypeElementCategoryRepository,
            IRepository<EvaluationTypeCategory> evaluationTypeCategoryRepository,
            IRepository<EvaluationTypeElementCategoryDetail> evaluationTypeElementCategoryDetailRepository, IRepository<AppraisalCategory> appraisalCategoryRepository, IRepository<AppraisalElementCategory> appraisalElementCategoryRepository, IRepository<EmployeeEvaluation> employeeEvaluationRepository, IRepository<Employee> employeeRepository)
        {
            _appraisalUoW = appraisalUoW;
            _evaluationTypeElementCategoryService = evaluationTypeElementCategoryService;
            _evaluationTypeElementCategoryRepository = evaluationTypeElementCategoryRepository;
            _evaluationTypeElementCategoryDetailRepository = evaluationTypeElementCategoryDetailRepository;
            _appraisalCategoryRepository = appraisalCategoryRepository;
            _evaluationTypeCategoryRepository = evaluationTypeCategoryRepository;
            _appraisalElementCategoryRepository = appraisalElementCategoryRepository;
            _employeeEvaluationRepository = employeeEvaluationRepository;
            _employeeRepository = employeeRepository;
        }

        /// <summary>
        /// The header and its details are loaded separately, with details matched on the header
        /// code equal to id. They are attached before mapping so the returned model carries its
        /// detail list.
        /// </summary>
        public EvaluationTypeElementCategoryModel GetById(int id)
        {
            var entity = _evaluationTypeElementCategoryRepository.GetById(id);
            entity.EvaluationTypeElementCategoryDetails = _evaluationTypeElementCategoryDetailRepository.Get(p => p.EvaluationTypeElementCategoryCode == id).ToList();
            var model = Mapper.Map<EvaluationTypeElementCategory, EvaluationTypeElementCategoryModel>(entity);
            return model;
        }
        /// <summary>
        /// A null search returns every record. Quick search applies only when IsQuickSearch is set
        /// and the text is non-empty; otherwise the two optional code filters apply. Projection and
        /// paging both happen in the query, so only one page of rows is read.
        /// </summary>
        public PagingResult<EvaluationTypeElementCategoryModel> GetAll(Languages languageId, EvaluationTypeEmployeeSearch search, PagingRequest pagingRequest)
        {


            var query = _evaluationTypeElementCategoryRepository.GetAll();

            if (search != null)
            {
                if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                {
                    query = ApplayQuickSearch(search, query);
                }
                else
                {
                    // WhereIf adds its predicate only when the condition holds. For example, a
                    // type code of 3 with a null period code filters on type alone.
                    query = query
                        .WhereIf(search.EvaluationTypeCode != null && search.EvaluationTypeCode.HasValue, p => p.EvaluationTypeCode == search.EvaluationTypeCode)
                        .WhereIf(search.EvaluationPeriodCode != null && search.EvaluationPeriodCode.HasValue, p => p.EvaluationPeriodCode == search.EvaluationPeriodCode);


                }
            }

            var result = query
                .Select(p => new EvaluationTypeElementCategoryModel
                {
                    EvaluationTypeElementCategoryCode = p.EvaluationTypeElementCategoryCode,
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    EvaluationTypeName = (int)languageId == 1 ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                    PeriodFromDate = p.EvaluationPeriod.PeriodFromDate,
                    PeriodToDate = p.EvaluationPeriod.PeriodToDate,
                    IsSentToEmployees = p.IsSentToEmployees
                }
               )
               .ToPagingResult(pagingRequest);

            return result;
        }

        /// <summary>
        /// Text matches when it appears in either evaluation type name, or when it parses as a date
        /// equal to either period boundary. TruncateTime drops the stored time part in the
        /// database, so a date-only string can match a stored datetime on that day.
        /// </summary>
        private IQueryable<EvaluationTypeElementCategory> ApplayQuickSearch(QuickSearchModel search, IQueryable<EvaluationTypeElementCategory> query)
        {
            var dateNewFromat = BLL.Base.CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
            query = query.Where(p => p.EvaluationType.Name.Contains(search.SrchQuickSearch) || p.EvaluationType.Arabic_Name.Contains(search.SrchQuickSearch)
                      || DbFunctions.TruncateTime(p.EvaluationPeriod.PeriodFromDate) == dateNewFromat || DbFunctions.TruncateTime(p.EvaluationPeriod.PeriodToDate) == dateNewFromat);
            return query;
        }

        /// <summary>
        /// Returns true when a different record already uses the same type and period pair.
        /// Excluding the model's own code lets an edited record keep its own pair without being
        /// counted as a duplicate.
        /// </summary>
        public bool CheckEvaluationTypeExistWithPeriod(EvaluationTypeElementCategoryModel model)
        {
            bool result = _evaluationTypeElementCategoryRepository.GetAll().Where(p => p.EvaluationTypeCode == model.EvaluationTypeCode && p.EvaluationPeriodCode == model.EvaluationPeriodCode).Where(p => p.EvaluationTypeElementCategoryCode != model.EvaluationTypeElementCategoryCode)
                .Any();

            return result;
        }
        /// <summary>
        /// Returns true if any detail row, under any category, references the element.
        /// </summary>
        public bool CheckAppraisalElementExist(int appraisalElementCode)
        {
            bool result = _evaluationTypeElementCategoryDetailRepository.GetAll().Any(p => p.AppraisalElementCode == appraisalElementCode);
            return result;
        }
        /// <summary>
        /// A null code means a new record, which goes through Add; otherwise the record goes
        /// through Edit. Either way the changes are saved in one commit.
        /// </summary>
        public int Save(EvaluationTypeElementCategoryModel model)
        {
            if (model.EvaluationTypeElementCategoryCode != null)
            {
                // Each detail is stamped with the header code before mapping, so the edited
                // details stay tied to their header.
                model.EvaluationTypeElementCategoryDetails.ForEach(p =>
                p.EvaluationTypeElementCategoryCode = model.EvaluationTypeElementCategoryCode.GetValueOrDefault());
            }
            var entity = Mapper.Map<EvaluationTypeElementCategoryModel, EvaluationTypeElementCategory>(model);

            int result = 0;


            if (model.EvaluationTypeElementCategoryCode != null)
            {
                _evaluationTypeElementCategoryService.Edit(entity);
                result = _appraisalUoW.Commit();

                if (result == 0)//there are no items changed but there are items are removed
                    result = 1;

            }
            else
            {
                _evaluationTypeElementCategoryService.Add(entity);
                result = _appraisalUoW.Commit();

            }
            // The entity's key is copied back to the model, so after an add the caller sees the
            // newly assigned code.
            model.EvaluationTypeElementCategoryCode = entity.EvaluationTypeElementCategoryCode;
            return result;
        }

        /// <summary>
        /// Details are staged for deletion before the header, and a single commit applies both. The
        /// returned count covers the detail rows and the header row together.
        /// </summary>
        public int Remove(int id)
        {
            _evaluationTypeElementCategoryDetailRepository.Delete(p => p.EvaluationTypeElementCategoryCode == id);
            _evaluationTypeElementCategoryRepository.Delete(id);
            var result = _appraisalUoW.Commit();
            return result;
        }
        /// <summary>
        /// Returns details whose parent record has the search's type and period. The
        /// navigation-property filters run in the database query, and the results are mapped to
        /// models afterwards.
        /// </summary>
        public List<EvaluationTypeElementCategoryDetailModel> GetElementCategoryDetail(EvaluationTypeEmployeeSearch search)
        {
            var model = Mapper.Map<List<EvaluationTypeElementCategoryDetail>, List<EvaluationTypeElementCategoryDetailModel>>(_evaluationTypeElementCategoryDetailRepository.GetAll().Where(p => p.EvaluationTypeElementCategory.EvaluationTypeCode == search.EvaluationTypeCode)
                                                                                                                       .Where(p => p.EvaluationTypeElementCategory.EvaluationPeriodCode == search.EvaluationPeriodCode).ToList());

            return model;

        }
        /// <summary>
        /// Builds an element pick list. It lists every element in the manager categories of the
        /// evaluation type and sets IsSelected on those already stored for the given category
        /// record. A null or non-positive record code leaves the stored list empty, so no element
        /// is selected.
        /// </summary>
        public List<EvaluationTypeElementCategoryDetailModel> GetEvaluationTypeElementCategoryDetail(Languages languageId, int? evaluationType, int? evaluationTypeElementCategoryCode)
        {
            var evaluationTypeElementCategoryDetails = new List<int>();
            if (evaluationTypeElementCategoryCode != null)
            {
                if (evaluationTypeElementCategoryCode > 0)
                {
                    evaluationTypeElementCategoryDetails = _evaluationTypeElementCategoryDetailRepository.GetAll().Where(p => p.EvaluationTypeElementCategoryCode == evaluationTypeElementCategoryCode).Select(p => p.AppraisalElementCode).ToList();

                }
            }

            // The codes are loaded into a list first so that Contains in the next query becomes an
            // IN filter on those category codes.
            var appCategoryForManagerByEvType = _evaluationTypeCategoryRepository.GetAllIncluding(p => p.AppraisalCategory).Where(p => p.EvaluationTypeCode == evaluationType && p.AppraisalCategory.ForManagers).Select(p => p.AppraisalCategoryCode).ToList();


            var model = _appraisalElementCategoryRepository.GetAll()
                 .Where(p => appCategoryForManagerByEvType.Contains(p.AppraisalCategoryCode))
                 .Select(p => new EvaluationTypeElementCategoryDetailModel
                 {
                     AppraisalElementCode = p.AppraisalElementCode,
                     AppraisalCategoryCode = p.AppraisalCategoryCode,
                     ElementName = (int)languageId == 1 ? p.AppraisalElement.Arabic_Name : p.AppraisalElement.Name,
                     CategoryName = (int)languageId == 1 ? p.AppraisalCategory.Arabic_Name : p.AppraisalCategory.Name,
                     ElementDescription = (int)languageId == 1 ? p.AppraisalElement.DescriptionAr : p.AppraisalElement.Name,
                     TargetValue = p.AppraisalElement.TargetValue,
                     EmployeeCode = p.AppraisalElement.AppraisalElementEmployees.Count == 1 ? p.AppraisalElement.AppraisalElementEmployees.FirstOrDefault().EmployeeCode : 0,
                     IsSelected = evaluationTypeElementCategoryDetails.Contains(p.AppraisalElementCode)
                 }).ToList();
            // Names are filled in after the query with one GetById call per row that has an
            // employee. For example, three such elements cause three lookups.
            model.Where(x => x.EmployeeCode != 0).ToList().ForEach(x =>
            {
                var employee = _employeeRepository.GetById(x.EmployeeCode);
                x.EmployeeName = languageId == Languages.Arabic ? employee.Arabic_Name : employee.Name;
            });

            return model;

        }
        /// <summary>
        /// Collects the employee codes that have an evaluation for this type and period not marked
        /// NotEvaluated. It then reads the SecurityUser rows linked to those employees. If an
        /// exception occurs, it is written to the console and the method returns whatever result
        /// holds at that point.
        /// </summary>
        public List<SecurityUserModel> GetNotifiedUsers(string connection, int evaluationTypeCode, int evaluationPeriodCode)
        {
            var result = new List<SecurityUserModel>();
            try
            {
               var employeeEvalautionList= _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode)
                                                                                  .Where(p => p.EvaluationPeriodCode == evaluationPeriodCode && p.NotEvaluated==false)
                                                                                  .Select(p=>p.EmployeeCode).ToList();
                using (IDbConnection conn = new SqlConnection(connection))

                {
                    // The joined string is used only to test for emptiness. The query takes the
                    // list itself, which Dapper expands into an IN list, and an empty list skips
                    // the query entirely.
                    var managerCodes = string.Join(",", employeeEvalautionList.ToList());
                    if (!string.IsNullOrEmpty(managerCodes))
                    {
                        result = conn.Query<SecurityUserModel>("select SecurityUserCode, Name ,Arabic_Name,Email,RecieveEmailNotifications from SecurityUser where EmployeeCode in @EmployeeCodes", new { EmployeeCodes = employeeEvalautionList }).ToList();
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return result;
        }

        /// <summary>
        /// Looks up the security user recorded as CreatedBy on the first record matching the type
        /// and period. When no record matches, FirstOrDefault yields 0 and the lookup runs with
        /// that value.
        /// </summary>
        public List<SecurityUserModel> GetManger(string connection, int evaluationTypeCode, int evaluationPeriodCode)
        {
            var result = new List<SecurityUserModel>();
            int userId = _evaluationTypeElementCategoryRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode)
                                                                         .Where(p => p.EvaluationPeriodCode == evaluationPeriodCode).Select(p => p.CreatedBy).FirstOrDefault();

            // The using block disposes the connection once the query has finished.
            using (IDbConnection conn = new SqlConnection(connection))
            {
                result = conn.Query<SecurityUserModel>("select SecurityUserCode, Name ,Arabic_Name,Email,RecieveEmailNotifications from SecurityUser where SecurityUserCode =@UserId", new { UserId = userId }).ToList();
            }
            return result;
        }

    }

}
