/*
 * Manages workflow requests for new jobs. Each request is a WF_MasterRequests row, plus a
 * WF_NewJobRequest row and its condition rows stored under the same MasterRequestCode. Read
 * methods project rows into MasterRequestsModel and pick Arabic or English names from LanguageId.
 * When MainType is nonzero, the job data is taken from the parent request instead of the request
 * itself. Write methods call the matching base method first, stage the job row and condition rows
 * on the shared WF_Context, and commit with one SaveChanges whose count is kept in
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using BLL.Base;
using DAL.WorkFlow;
using DALTATOArchitectureBase.Paging;
using Models.WorkFlow;
using Models.Personal;
using BLL.Personal;
using DALTATOWeb.Helper;
using Models.Base;
using System.Linq.Expressions;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Inherits WF_Context, LanguageId, OperationResult and the base master-request operations.
    /// Each public write method here wraps one of those base operations with the job-specific rows.
    /// </summary>
    public class NewJobRequestRepository : MasterRequestsSignatureRepository
    {
        #region constructors

        /// <summary>
        /// Creates the repository for the given connection and language.
        /// </summary>
        public NewJobRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {

        }
        #endregion
        /// <summary>
        /// Builds one page of request rows for a list view, using two chained projections that stay
        /// IQueryable until paging runs.
        /// </summary>
        public PagingResult<MasterRequestsModel> GetAll(RequestSearch search)
        {
            // Sets the sort column and direction on the search before the base query is built from
            // it.
            search.SetSortByCustomColumn("CreationDate", SortDirection.DESC);

            // Read once from the request type chosen in the search, so the projection below
            // compares against a plain value. A value of 0 makes pending signer names come from
            // the linked employee record; any other value uses the security user's own name.
            var displayUserName = WF_Context.WF_RequestType
                                .Where(p => p.RequestTypeId == search.SrchRequestType)
                                .Select(p => p.DisplayUserName)
                                .FirstOrDefault();

            // For MainType 0 the job name comes from the request's own job row, otherwise from the
            // parent request's job row. HaveAnyApproval is true when any signature has Approved 1
            // or 2. UserPendingName is empty once DepartmentApproval is nonzero; otherwise it is
            // the first signature with Turn 0 and Approved 0. For example, with DepartmentApproval
            // 0 and signatures (Turn 1, Approved 1) and (Turn 0, Approved 0), the second signer's
            // name is shown.
            var q = GetAll(search, Getpredicate(search), false)
                    .Include(p => p.WF_NewJobRequest)
                     .Include(p => p.ParentRequestNavigation)
                     .Include(p => p.ParentRequestNavigation.WF_NewJobRequest)
                    .Select(p => new MasterRequestsModel()
                    {
                        WF_NewJobRequest = p.MainType == 0 ?
                        new NewJobRequestModel()
                        {
                            JobName = (LanguageId == Languages.Arabic) ? p.WF_NewJobRequest.Arabic_Name : p.WF_NewJobRequest.Name
                        } :
                        new NewJobRequestModel()
                        {
                            JobName = (LanguageId == Languages.Arabic) ? p.ParentRequestNavigation.WF_NewJobRequest.Arabic_Name : p.ParentRequestNavigation.WF_NewJobRequest.Name
                        },
                        HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                        DepartmentApprovalName = (LanguageId == Languages.Arabic) ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                        UserPendingName = p.DepartmentApproval != 0 ?
                                            string.Empty :
                                            p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == 0)
                            .Select(m => (LanguageId == Languages.Arabic) ?
                                                    displayUserName == 0 ?
                                                        m.SecurityUser.Employee.Arabic_Name
                                                    : m.SecurityUser.Arabic_Name
                                                : displayUserName == 0 ?
                                                    m.SecurityUser.Employee.Name
                                                : m.SecurityUser.Name).FirstOrDefault(),
                        RequestDate = p.RequestDate,
                        RequestDateHijri = p.RequestDateHijri,
                        MasterRequestCode = p.MasterRequestCode,
                        TrackCode = p.TrackCode,
                        CreationDate = p.CreationDate,
                        CreationDateHijri = p.CreationDateHijri,
                        Notes = p.Notes,
                        DepartmentApproval = p.DepartmentApproval,
                        Canceled = p.Canceled ?? false,
                        MainType = p.MainType,
                        CreatedBy = p.CreatedBy,
                        CreatedByUser = (LanguageId == Languages.Arabic) ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                        TrackName = (LanguageId == Languages.Arabic) ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                        FileName = p.FileName,
                        RequestTypeCode = p.RequestTypeCode
                    });

            // Copied into a local so the query below compares TrackCode against a captured value
            // rather than an enum conversion.
            byte canceled = (byte)TrackStatus.Canceled;
            // Wraps each row with a flag that is true when another master request names this row's
            // code in CancelRequestNumber and has the canceled TrackCode. Every field is then
            // copied back unchanged, and the flag is set into TrackCanceledExist.
            q = q.Select(m => new
            {
                master = m,
                subCanceled = WF_Context.WF_MasterRequests.Any(x => x.CancelRequestNumber == m.MasterRequestCode && x.TrackCode == canceled)
            }).Select(m => new MasterRequestsModel
            {
                WF_NewJobRequest = m.master.WF_NewJobRequest,
                HaveAnyApproval = m.master.HaveAnyApproval,
                DepartmentApprovalName = m.master.DepartmentApprovalName,
                UserPendingName = m.master.UserPendingName,
                RequestDate = m.master.RequestDate,
                RequestDateHijri = m.master.RequestDateHijri,
                MasterRequestCode = m.master.MasterRequestCode,
                TrackCode = m.master.TrackCode,
                CreationDate = m.master.CreationDate,
                CreationDateHijri = m.master.CreationDateHijri,
                Notes = m.master.Notes,
                DepartmentApproval = m.master.DepartmentApproval,
                Canceled = m.master.Canceled,
                MainType = m.master.MainType,
                CreatedBy = m.master.CreatedBy,
                CreatedByUser = m.master.CreatedByUser,
                TrackName = m.master.TrackName,
                FileName = m.master.FileName,
                RequestTypeCode = m.master.RequestTypeCode,
                TrackCanceledExist = m.subCanceled
            });

            // Paging is applied last, to the fully composed query, using the search's paging
            // request.
            return q.ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// Builds the quick-search filter for GetAll, or returns null when no quick search was
        /// asked for.
        /// </summary>
        private Expression<Func<WF_MasterRequests, bool>> Getpredicate(RequestSearch search)
        {
            // Both conditions are needed: IsQuickSearch must be true and the search text must be
            // non-empty.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Matches the text as a substring of the grade, level, section and job names in
                // both languages. Only the request's own job row is searched, not the parent
                // request's.
                return p => p.WF_NewJobRequest.EmployeeGrades.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.EmployeeGrades.Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Levels.Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Levels.Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Levels.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Section.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Section.Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Name.Contains(search.SrchQuickSearch) ||
                p.WF_NewJobRequest.Arabic_Name.Contains(search.SrchQuickSearch);
            }

            // Null is passed to the base GetAll unchanged when there is no quick search.
            return null;
        }

        /// <summary>
        /// Adds NewJobRequestModel object.
        /// </summary>
        /// <param name="model">NewJobRequestModel object.</param>
        public bool Add(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // Mapping the whole model also yields the nested job entity in item.WF_NewJobRequest,
            // which is staged separately below.
            var item = AutoMapper.Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);

            //Save Work Flow Data
            var provideWorkflowAtAnyTime = model.ProvideWorkflowAtAnyTime;

            // Legal status and approval are passed as false, and the department-any-signature flag
            // comes from the model. If the base add fails, nothing job-specific is staged and
            // false is returned.
            if (base.Add(item, ref errorMessage, legalStatus: false, deptAnySignature: provideWorkflowAtAnyTime, isApproved: false))
            {
                // Only staged here; nothing is written until SaveChanges below.
                WF_Context.WF_NewJobRequest.Add(item.WF_NewJobRequest);

                // add conditions
                var list = AutoMapper.Mapper.Map<List<NewJobRequestConditionModel>, List<WF_NewJobRequestCondition>>(model.WF_NewJobRequest.NewJobRequestConditions);
                // The condition rows come from the model's NewJobRequestConditions list and are
                // staged alongside the job row.
                WF_Context.WF_NewJobRequestCondition.AddRange(list);

                // true selects the add path (Edit passes false). It also fills the mailing list
                // and user ids passed in by ref.
                var result = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);

                // The single SaveChanges commits the master row, job row, conditions and
                // signatures together, but only when signatures succeeded. Otherwise
                // OperationResult keeps its earlier value.
                if (result)
                    OperationResult = WF_Context.SaveChanges();

                // Copies the request code back to the caller's model, even when result is false.
                model.MasterRequestCode = item.MasterRequestCode;

                // The return value reflects signature saving only, not the SaveChanges count.
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes NewJobRequest identified by the passed id.
        /// </summary>
        /// <param name="id">Unique identifier of NewJobRequest object.</param>
        public new void Delete(int id)
        {
            // Single throws when no job row, or more than one, has this code. Include loads the
            // conditions so they can be removed in the same save.
            var item = WF_Context.WF_NewJobRequest
                     .Include(x => x.WF_NewJobRequestCondition)
                     .Single(p => p.MasterRequestCode == id);

            // remove conditions
            WF_Context.WF_NewJobRequestCondition.RemoveRange(item.WF_NewJobRequestCondition);

            // The children are removed before their job row, and the job row before the master row
            // removed by base.Delete.
            WF_Context.WF_NewJobRequest.Remove(item);
            // Runs before SaveChanges, so the base removal commits together with the job rows
            // below.
            base.Delete(id);
            // Commits all removals at once and stores the affected row count.
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Saves changes made on new Job.
        /// </summary>
        /// <param name="model">Modified model containing updated or new information.</param>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // The master part is edited first. On failure nothing job-specific is touched and
            // false is returned.
            if (base.Edit(model, ref errorMessage))
            {
                // Single throws if the job row is missing. Conditions are loaded so they can all
                // be replaced.
                var dbItem = WF_Context.WF_NewJobRequest
                    .Include(x => x.WF_NewJobRequestCondition)
                    .Single(p => p.MasterRequestCode == model.MasterRequestCode);

                // Copies the values of the model's job properties onto the tracked entity wherever
                // the property names match.
                WF_Context.Entry(dbItem).CurrentValues.SetValues(model.WF_NewJobRequest);

                // delete children
                WF_Context.WF_NewJobRequestCondition.RemoveRange(dbItem.WF_NewJobRequestCondition);

                // add conditions
                var list = AutoMapper.Mapper.Map<List<NewJobRequestConditionModel>, List<WF_NewJobRequestCondition>>(model.WF_NewJobRequest.NewJobRequestConditions);
                // All existing conditions were removed above and the full list from the model is
                // added. The model must therefore carry every condition to keep, not just changes.
                WF_Context.WF_NewJobRequestCondition.AddRange(list);

                // false selects the edit path of signature saving, which also fills the mailing
                // list and user ids.
                var result = SaveRequestSignatures(model, false, ref errorMessage, ref lstMailAddresses, ref userIdz);

                if (result)
                {
                    // Change detection runs explicitly before saving, so the SetValues and
                    // collection changes are picked up.
                    WF_Context.ChangeTracker.DetectChanges();
                    OperationResult = WF_Context.SaveChanges();
                }

                // If OperationResult is still zero here, whether because nothing changed or
                // because the save was skipped, it is reported as 1.
                if (OperationResult == 0)
                {
                    OperationResult = 1;
                }
                return result;
            }
            else
                return false;
        }

        /// <summary>
        /// Gets NewJobRequest data identified by the passed id.
        /// </summary>
        /// <param name="id">Unique identifier of NewJobRequest object.</param>
        /// <returns>NewJobRequestModel object.</returns>
        public MasterRequestsModel GetById(int id)
        {
            // Single throws when the id matches no request. The job rows of the request and of its
            // parent are included for GetModelFromEntity.
            var q = GetMasterRequestById(id)
                       .Include(p => p.WF_NewJobRequest)
                       .Include(p => p.ParentRequestNavigation)
                       .Include(p => p.ParentRequestNavigation.WF_NewJobRequest)
                       .Single();

            return GetModelFromEntity(q);
        }

        /// <summary>
        /// Gets newJobRequest entity based on the provided id to store data in log.
        /// </summary>
        /// <param name="id">Unique identifier of NewJobRequestModel object</param>
        /// <returns>NewJobRequestModel object</returns>
        public MasterRequestsModel GetByIdForLogData(int id)
        {
            // Loads the request through the log-data query, including its own and its parent's job
            // rows.
            var q = GetMasterRequestByIdForLogData(id)
                       .Include(p => p.WF_NewJobRequest)
                       .Include(p => p.ParentRequestNavigation)
                       .Include(p => p.ParentRequestNavigation.WF_NewJobRequest)
                       .Single();
            var model = AutoMapper.Mapper.Map<WF_MasterRequests, MasterRequestsModel>(q);

            // For MainType above 0 the job data lives on the parent request. It is moved into
            // WF_NewJobRequest and the parent is cleared, so the model carries the job data in one
            // place only.
            if (model.MainType > 0)
            {
                model.WF_NewJobRequest = model.ParentRequestNavigation.WF_NewJobRequest;
                model.ParentRequestNavigation = null;
            }

            return model;
        }


        /// <summary>
        /// Gets newJobRequest entity without its signatures based on the provided id.
        /// </summary>
        /// <param name="id">Unique identifier of NewJobRequestModel object</param>
        /// <returns>NewJobRequestModel object</returns>
        public MasterRequestsModel GetWithOutSigById(int id)
        {
            // Only the request's own job row is included, not the parent's. Single throws when the
            // id matches no request.
            var q = GetMasterRequestWithOutSigById(id)
                       .Include(p => p.WF_NewJobRequest)
                       .Single();
            return MapMasterRequestEntityToModel(q);
        }

        /// <summary>
        /// Gets details for an item using its unique identifier.
        /// </summary>
        /// <param name="id">Unique identifier to identify the item.</param>
        /// <returns>Requested item.</returns>
        public new MasterRequestsModel GetDetails(int id)
        {
            // Detail projection with the same MainType split as GetAll, plus responsibilities,
            // codes, and level, grade and general-type names. LevelName is null when LevelCode is
            // missing, while GradeName and GeneralTypeName fall back to an empty string. Unlike
            // GetAll, the pending signer name always comes from the employee record.
            var q = base.GetDetails(id)
                        .Include(p => p.WF_NewJobRequest)
                        .Include(p => p.WF_NewJobRequest.Levels)
                         .Include(p => p.WF_NewJobRequest.EmployeeGrades)
                         .Include(p => p.ParentRequestNavigation)
                         .Include(p => p.ParentRequestNavigation.WF_NewJobRequest)
                         .Include(p => p.ParentRequestNavigation.WF_NewJobRequest.Levels)
                         .Include(p => p.ParentRequestNavigation.WF_NewJobRequest.EmployeeGrades)
                          .Select(p => new MasterRequestsModel()
                          {
                              WF_NewJobRequest = p.MainType == 0 ?
                              new NewJobRequestModel()
                              {
                                  JobName = (LanguageId == Languages.Arabic) ? p.WF_NewJobRequest.Arabic_Name : p.WF_NewJobRequest.Name,
                                  Responsibilitie = p.WF_NewJobRequest.Responsibilitie,
                                  LevelCode = p.WF_NewJobRequest.LevelCode,
                                  SectionCode = p.WF_NewJobRequest.SectionCode,
                                  EmployeeGradeCode = p.WF_NewJobRequest.EmployeeGradeCode,
                                  GeneralTypeCode = p.WF_NewJobRequest.GeneralTypeCode,
                                  LevelName = p.WF_NewJobRequest.LevelCode.HasValue ?
                                          LanguageId == Languages.Arabic ?
                                          p.WF_NewJobRequest.Levels.Arabic_Name
                                          : p.WF_NewJobRequest.Levels.Name
                                      : null,
                                  GradeName = p.WF_NewJobRequest.EmployeeGradeCode.HasValue ?
                                          LanguageId == Languages.Arabic ?
                                          p.WF_NewJobRequest.EmployeeGrades.Arabic_Name
                                          : p.WF_NewJobRequest.EmployeeGrades.Name
                                      : string.Empty,
                                  GeneralTypeName = p.WF_NewJobRequest.GeneralTypeCode.HasValue ?
                                          LanguageId == Languages.Arabic ?
                                          p.WF_NewJobRequest.GeneralTypes.Arabic_Name
                                          : p.WF_NewJobRequest.GeneralTypes.Name
                                      : string.Empty
                              }
                              : new NewJobRequestModel()
                              {
                                  JobName = (LanguageId == Languages.Arabic) ? p.ParentRequestNavigation.WF_NewJobRequest.Arabic_Name : p.ParentRequestNavigation.WF_NewJobRequest.Name,
                                  Responsibilitie = p.ParentRequestNavigation.WF_NewJobRequest.Responsibilitie,
                                  LevelCode = p.ParentRequestNavigation.WF_NewJobRequest.LevelCode,
                                  SectionCode = p.ParentRequestNavigation.WF_NewJobRequest.SectionCode,
                                  EmployeeGradeCode = p.ParentRequestNavigation.WF_NewJobRequest.EmployeeGradeCode,
                                  GeneralTypeCode = p.ParentRequestNavigation.WF_NewJobRequest.GeneralTypeCode,
                                  LevelName = p.ParentRequestNavigation.WF_NewJobRequest.LevelCode.HasValue ?
                                          LanguageId == Languages.Arabic ?
                                          p.ParentRequestNavigation.WF_NewJobRequest.Levels.Arabic_Name
                                          : p.ParentRequestNavigation.WF_NewJobRequest.Levels.Name
                                      : null,
                                  GradeName = p.ParentRequestNavigation.WF_NewJobRequest.EmployeeGradeCode.HasValue ?
                                          LanguageId == Languages.Arabic ?
                                          p.ParentRequestNavigation.WF_NewJobRequest.EmployeeGrades.Arabic_Name
                                          : p.ParentRequestNavigation.WF_NewJobRequest.EmployeeGrades.Name
                                      : string.Empty,
                                  GeneralTypeName = p.ParentRequestNavigation.WF_NewJobRequest.GeneralTypeCode.HasValue ?
                                          LanguageId == Languages.Arabic ?
                                          p.ParentRequestNavigation.WF_NewJobRequest.GeneralTypes.Arabic_Name
                                          : p.ParentRequestNavigation.WF_NewJobRequest.GeneralTypes.Name
                                      : string.Empty
                              },
                              HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                              DepartmentApprovalName = (LanguageId == Languages.Arabic) ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                              UserPendingName = p.DepartmentApproval != 0 ?
                                                 string.Empty :
                                                  p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == 0)
                                .Select(m => (LanguageId == Languages.Arabic) ?
                                                        m.SecurityUser.Employee.Arabic_Name
                                                    : m.SecurityUser.Employee.Name).FirstOrDefault(),
                              RequestDate = p.RequestDate,
                              RequestDateHijri = p.RequestDateHijri,
                              MasterRequestCode = p.MasterRequestCode,
                              TrackCode = p.TrackCode,
                              CreationDate = p.CreationDate,
                              CreationDateHijri = p.CreationDateHijri,
                              Notes = p.Notes,
                              DepartmentApproval = p.DepartmentApproval,
                              Canceled = p.Canceled ?? false,
                              MainType = p.MainType,
                              CreatedBy = p.CreatedBy,
                              CreatedByUser = (LanguageId == Languages.Arabic) ? p.CreationSecurityUser.Arabic_Name : p.CreationSecurityUser.Name,
                              TrackName = (LanguageId == Languages.Arabic) ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                              FileName = p.FileName,
                              RequestTypeCode = p.RequestTypeCode
                          }).FirstOrDefault();
            // FirstOrDefault makes this null when the id matches no row.
            return q;
        }

        /// <summary>
        /// Gets signature to request by user.
        /// </summary>
        /// <returns>NewJobRequestModel object</returns>
        public List<MasterRequestsModel> GetRequestSignaturesByUser(RequestSearch searchModel)
        {
            // Each row is a signature joined to its master request, not a request. The job name
            // follows the same MainType split as GetAll. Rows are ordered by descending signature
            // code and fully loaded into a list, with no paging.
            return GetMasterRequestSignaturesByUser(searchModel, GetSignaturepredicate(searchModel))
               .Include(p => p.WF_MasterRequests.WF_NewJobRequest)
                .Include(p => p.WF_MasterRequests.ParentRequestNavigation.WF_NewJobRequest)
                .Select(p => new MasterRequestsModel()
                {
                    WF_NewJobRequest = p.WF_MasterRequests.MainType == 0 ?
                            new NewJobRequestModel()
                            {
                                JobName = (LanguageId == Languages.Arabic) ? p.WF_MasterRequests.WF_NewJobRequest.Arabic_Name : p.WF_MasterRequests.WF_NewJobRequest.Name
                            }
                            : new NewJobRequestModel()
                            {
                                JobName = (LanguageId == Languages.Arabic) ? p.WF_MasterRequests.ParentRequestNavigation.WF_NewJobRequest.Arabic_Name : p.WF_MasterRequests.ParentRequestNavigation.WF_NewJobRequest.Name
                            },
                    MasterRequestCode = p.MasterRequestCode,
                    MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                    SignatureApprove = p.Approved,
                    CreatedByUser = (LanguageId == Languages.Arabic) ? p.WF_MasterRequests.CreationSecurityUser.Arabic_Name : p.WF_MasterRequests.CreationSecurityUser.Name,
                    RequestDate = p.WF_MasterRequests.RequestDate,
                    RequestDateHijri = p.WF_MasterRequests.RequestDateHijri,
                    Notes = p.WF_MasterRequests.Notes,
                    CreationDate = p.WF_MasterRequests.CreationDate,
                    DepartmentApprovalName = (LanguageId == Languages.Arabic) ? p.WF_MasterRequests.WF_RequestStatus.RequestStatusName : p.WF_MasterRequests.WF_RequestStatus.RequestStatusNameEn,
                    SignatureComment = p.SignatureComment,
                    MainType = p.WF_MasterRequests.MainType,
                    DepartmentApproval = p.WF_MasterRequests.DepartmentApproval,
                    EmployeeCode = p.WF_MasterRequests.EmployeeCode,
                    EmployeeName = (LanguageId == Languages.Arabic) ? p.WF_MasterRequests.Employee.Arabic_Name : p.WF_MasterRequests.Employee.Name,
                    CancelRequestNumber = p.WF_MasterRequests.CancelRequestNumber,
                    RequestTypeCode = p.WF_MasterRequests.RequestTypeCode
                }).OrderByDescending(p => p.MasterRequestSignatureCode).ToList();
        }

        /// <summary>
        /// Signature-side copy of Getpredicate, reaching the job row through WF_MasterRequests. It
        /// returns null unless a non-empty quick search is requested.
        /// </summary>
        private Expression<Func<WF_MasterRequestsSignature, bool>> GetSignaturepredicate(RequestSearch search)
        {
            // Both IsQuickSearch and a non-empty search text are required before a filter is
            // built.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Searches the grade, level, section and job names in both languages of the master
                // request's own job row.
                return p => p.WF_MasterRequests.WF_NewJobRequest.EmployeeGrades.Arabic_Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.EmployeeGrades.Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Levels.Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Levels.Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Levels.Arabic_Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Section.Arabic_Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Section.Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Name.Contains(search.SrchQuickSearch) ||
               p.WF_MasterRequests.WF_NewJobRequest.Arabic_Name.Contains(search.SrchQuickSearch);
            }

            // Null is handed to GetMasterRequestSignaturesByUser unchanged when there is no quick
            // search.
            return null;
        }

        /// <summary>
        /// Changes only the section of an existing job request and saves at once. Single throws if
        /// the request code has no job row.
        /// </summary>
        public int UpdateSectionInRequest(int masterRequestCode, string sectionCode)
        {
            var NewJobRequest = WF_Context.WF_NewJobRequest.Single(p => p.MasterRequestCode == masterRequestCode);
            NewJobRequest.SectionCode = sectionCode;
            // Setting the state to Modified marks every column of the row as changed, so the whole
            // row is written, not just SectionCode.
            WF_Context.Entry(NewJobRequest).State = System.Data.Entity.EntityState.Modified;
            // Any other changes pending on WF_Context are saved in the same call. The returned
            // count covers all of them.
            OperationResult = base.WF_Context.SaveChanges();
            return OperationResult;
        }

        /// <summary>
        /// Returns every condition: those linked to the request first, marked selected, then all
        /// the rest, marked unselected.
        /// </summary>
        public List<NewJobRequestConditionModel> GetNewJobCondition(int masterRequestCode)
        {
            // Names use English only when LanguageId is English, and Arabic for any other
            // language.
            var prevList = WF_Context.WF_NewJobRequestCondition
                .Include(p => p.Condition)
                .Where(p => p.MasterRequestCode == masterRequestCode)
                .Select(p => new NewJobRequestConditionModel()
                {
                    IsSelected = true,
                    ConditionCode = p.ConditionCode,
                    ConditionName = LanguageId == Languages.English ? p.Condition.Name : p.Condition.Arabic_Name,
                    MasterRequestCode = p.MasterRequestCode,
                    ConditionCategoryCode = p.Condition.ConditioncategoryCode
                }).ToList();

            // Materialised into a list so the Contains below can filter conditions by their codes
            // inside the query.
            var conditionCodes = prevList.Select(p => p.ConditionCode).ToList();

            // Unselected entries still carry the requested masterRequestCode, so any of them can
            // be saved against this request.
            var availableList = WF_Context.Condition
                                    .Where(p => !conditionCodes.Contains(p.ConditionCode))
                               .Select(p => new NewJobRequestConditionModel()
                               {
                                   IsSelected = false,
                                   ConditionCode = p.ConditionCode,
                                   ConditionName = LanguageId == Languages.English ? p.Name : p.Arabic_Name,
                                   MasterRequestCode = masterRequestCode,
                                   ConditionCategoryCode = p.ConditioncategoryCode
                               }).ToList();

            // Example: with conditions A, B and C, where the request has only B, the result is B
            // (selected), then A and C (unselected).
            prevList.AddRange(availableList);

            return prevList;
        }

        /// <summary>
        /// Loads the request without signatures and hands the cancellation to the base class.
        /// </summary>
        public bool CancelRequest(int masterRequestCode, int userCode,
                                   DateTime clientDateTime, string clientHijriDateTime, ref string message, ref List<EmployeeModel> toMailingList, ref List<int> userIdz)
        {
            // Single throws when the code matches no request.
            var entity = GetMasterRequestWithOutSigById(masterRequestCode).Single();
            var model = MapMasterRequestEntityToModel(entity);
            // The job part is cleared, so the base cancellation receives only the master request
            // data.
            model.WF_NewJobRequest = null;
            // The message, mailing list and user ids are passed through by ref for the base method
            // to fill.
            return base.CancelRequest(model, userCode, clientDateTime, clientHijriDateTime, ref message, ref toMailingList, ref userIdz);
        }
    }
}
