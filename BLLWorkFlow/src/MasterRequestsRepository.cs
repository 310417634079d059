/*
 * Holds the shared data access and validation for workflow master requests, working on a
 * WorkFlowEntities context that each repository instance owns. Search methods build IQueryable
 * filters from a RequestSearch, either field by field or as one free-text quick search, then limit
 * rows to what the searching user may see before projecting them to models. Add, Edit and Delete
 * first check for duplicate requests and the allowed request-date window, then queue entity
 * changes on WF_Context without calling SaveChanges. UpdateFileName and CancelRequest do save.
 * SaveRequestSignatures walks a track's steps to build the approval signature rows and the mail
 * recipients, and CancelRequest reuses it inside a transaction to reopen a request as a new Return
 * request.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using DALTATOArchitectureBase.ExtensionMethods;
using Models.WorkFlow;
using DALTATO.Utilities;
using System.Transactions;
using DAL.WorkFlow;
using System.Linq.Expressions;
using Models.WorkFlow.Resources;
using Models.WorkFlow.Enums;
using Models.Base;
using System.Data;
using Models.Personal;
using Models.Base.Resources;

namespace BLL.WorkFlow
{
 
    /// <summary>
    /// Repository base for master requests. Derived repositories reach the real queries and writes
    /// through its protected members, because the public IRepository members GetAll, Add(model) and
    /// Edit(model) throw NotSupportedException.
    /// </summary>
    public class MasterRequestsRepository : BaseRepository, IRepository<MasterRequestsModel, int>
    {
        /// <summary>
        /// Makes Dispose(bool) a one-time operation, so the context is released at most once
        /// however often Dispose is called.
        /// </summary>
        bool _disposed;

        /// <summary>
        /// One workflow context per repository instance. Every query, Add, Remove and SaveChanges
        /// in this class goes through it, so changes queued by one method are saved by any later
        /// SaveChanges on the same instance.
        /// </summary>
        protected readonly WorkFlowEntities WF_Context;

        /// <summary>
        /// The workflow context is opened on the same connection string the base repository
        /// receives, so both work against the same database.
        /// </summary>
        protected MasterRequestsRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            WF_Context = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Standard dispose pattern: the context is disposed only on the explicit path (disposing
        /// true) and only the first time, and the flag is then set either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
                if (disposing)
                    WF_Context.Dispose();
            this._disposed = true;
        }

        public void Dispose()
        {
            // Disposes the context, then tells the garbage collector that no finalization is
            // needed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Common Methods

        /// <summary>
        /// Listing every request is not supported. Use the protected GetAll overloads that take a
        /// RequestSearch, which always filter by request type and user visibility.
        /// </summary>
        public List<MasterRequestsModel> GetAll()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Get the serial no. Create this function to solve the scenario of deleted record (when do MAX)
        /// </summary>
        /// <param name="requestTypeCode"></param>
        /// <returns></returns>
        public int GetSerialNo(int requestTypeCode)
        {

            // Next serial number per request type, found as the highest stored MasterRequestNo
            // plus one, with a null number counted as 0. For example, stored numbers 3, 5 and null
            // give 6. Any() is checked first because Max over an empty set throws, so the first
            // request of a type gets 1.
            var requests = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == requestTypeCode);
            var maxNo = 0;

            if (requests.Any())
            {
                maxNo = requests.Max(p => p.MasterRequestNo ?? 0);
            }

            // The number is computed, not reserved, so two adds of the same type that run before
            // either is saved both receive the same value.
            return maxNo + 1;

        }


        #region Search Board

        /// <summary>
        /// Free-text search over status names, notes, request and creation dates and, only for
        /// requests that have an employee, the employee's names, code, section and general type. A
        /// request is kept if any one of these matches.
        /// </summary>
        public IQueryable<WF_MasterRequests> ApplayQuickSearch(RequestSearch search, IQueryable<WF_MasterRequests> lstMasterRequest)
        {
            // Kept as a query, not loaded, so the general-type lookups below become subqueries
            // inside the same SQL statement.
            IQueryable<GeneralTypes> secGeneralTypes = WF_Context.GeneralTypes.AsQueryable();
            // The search text is also tried as a date. The two date tests compare only the day
            // part of RequestDate and CreationDate against it.
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);

            // Contains on a string column is a substring match, but Contains on the selected
            // general-type names tests set membership, so those names must equal the search text
            // exactly. EmployeeCode and SectionCode also need exact equality.
            lstMasterRequest = lstMasterRequest.Where(p => (
                   p.WF_RequestStatus.RequestStatusName.Contains(search.SrchQuickSearch) ||
                   p.WF_RequestStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch) ||
                (System.Data.Entity.DbFunctions.TruncateTime(p.RequestDate) == dateNewFromat) ||
                (System.Data.Entity.DbFunctions.TruncateTime(p.CreationDate) == dateNewFromat) ||
                    (p.Notes.Contains(search.SrchQuickSearch))
                 ) ||
                    (p.EmployeeCode.HasValue && (
                    p.Employee.Arabic_Name.Contains(search.SrchQuickSearch) ||
                    p.Employee.Name.Contains(search.SrchQuickSearch) ||
                    p.EmployeeCode.ToString() == search.SrchQuickSearch ||
                    p.Employee.SectionCode == search.SrchQuickSearch || 
                    p.Employee.Section.Name.Contains(search.SrchQuickSearch) || 
                    p.Employee.Section.Arabic_Name.Contains(search.SrchQuickSearch) ||
                    secGeneralTypes.Where(x => x.GeneralTypeCode == (int?)p.Employee.GeneralTypeCode).Select(x => x.Arabic_Name).Contains(search.SrchQuickSearch) ||
                    secGeneralTypes.Where(x => x.GeneralTypeCode == (int?)p.Employee.GeneralTypeCode).Select(x => x.Name).Contains(search.SrchQuickSearch)
                ))
                );  

            return lstMasterRequest;
        }

        /// <summary>
        /// Builds the same quick-search condition as ApplayQuickSearch, but as a standalone
        /// expression so that it can be combined with another predicate.
        /// </summary>
        private Expression<Func<WF_MasterRequests, bool>> GetMasterpredicate(RequestSearch search)
        {
            IQueryable<GeneralTypes> secGeneralTypes = WF_Context.GeneralTypes.AsQueryable();
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);

            // A predicate is produced only when quick search is switched on and there is text to
            // search for.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The conditions match the first ApplayQuickSearch overload: substring matches on
                // names and notes, day-level date matches, and exact matches on employee code,
                // section code and general-type names, with the employee checks gated on
                // EmployeeCode having a value.
                return (p =>
                    p.WF_RequestStatus.RequestStatusName.Contains(search.SrchQuickSearch) ||
                    p.WF_RequestStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch) ||
                    (System.Data.Entity.DbFunctions.TruncateTime(p.RequestDate) == dateNewFromat) ||
                    (System.Data.Entity.DbFunctions.TruncateTime(p.CreationDate) == dateNewFromat) ||
                    (p.Notes.Contains(search.SrchQuickSearch)) ||
                    (p.EmployeeCode.HasValue && (
                        p.Employee.Arabic_Name.Contains(search.SrchQuickSearch) ||
                        p.Employee.Name.Contains(search.SrchQuickSearch) ||
                        p.EmployeeCode.ToString() == search.SrchQuickSearch ||
                        p.Employee.SectionCode == search.SrchQuickSearch ||
                        p.Employee.Section.Name.Contains(search.SrchQuickSearch) ||
                        p.Employee.Section.Arabic_Name.Contains(search.SrchQuickSearch) ||
                        secGeneralTypes.Where(x => x.GeneralTypeCode == (int?)p.Employee.GeneralTypeCode).Select(x => x.Arabic_Name).Contains(search.SrchQuickSearch) ||
                        secGeneralTypes.Where(x => x.GeneralTypeCode == (int?)p.Employee.GeneralTypeCode).Select(x => x.Name).Contains(search.SrchQuickSearch)
                    ))
                 );
            }
            else
            {
                // Returned when quick search is off or the text is empty.
                return null;
            }

        }

        /// <summary>
        /// Quick-search variant that also accepts a caller-supplied predicate, so a caller can add
        /// request-specific fields to the free-text search.
        /// </summary>
        public IQueryable<WF_MasterRequests> ApplayQuickSearch(RequestSearch search, IQueryable<WF_MasterRequests> lstMasterRequest, Expression<Func<WF_MasterRequests, bool>> predicate)
        {
            Expression<Func<WF_MasterRequests, bool>> quickSearchExpression = GetMasterpredicate(search);
            // Joins the quick-search expression with the caller's predicate through the Or
            // extension from the imported extension methods.
            quickSearchExpression = quickSearchExpression.Or(predicate);

            // Adding the combined expression to the IQueryable keeps the filter in SQL. Nothing
            // runs until the query is enumerated.
            lstMasterRequest = lstMasterRequest.Where(quickSearchExpression);

            return lstMasterRequest;


        }



        /// <summary>
        /// Field-based search for one request type, limited to the requests the user in
        /// search.SrchUserId may see. It returns an unexecuted query.
        /// </summary>
        protected IQueryable<WF_MasterRequests> GetAll(RequestSearch search, bool canViewAllRequests = false)
        {
            // The employee code linked to the searching security user, kept as a query so the
            // visibility test becomes a SQL subquery.
            var secUser = WF_Context.SecurityUsers.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            // The employees this security user is assigned to in SecurityUserEmployees, which
            // grants the user visibility of their requests.
            var secUserEmployees = WF_Context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            // Creation dates are cut to the day, so ToCreationDate covers that whole day.
            // RequestDate bounds compare the stored value as it is. The department-approval filter
            // is always applied: a row passes only if its DepartmentApproval value, 0, 1 or 2, has
            // its matching flag set, so with all three flags false nothing is returned.
            return WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType)
                 .WhereIf(search.FromCreationDate.HasValue, p => DbFunctions.TruncateTime(p.CreationDate) >= search.FromCreationDate)
                 .WhereIf(search.ToCreationDate.HasValue, p => DbFunctions.TruncateTime(p.CreationDate) <= search.ToCreationDate)
                 .WhereIf(search.FromRequestDate.HasValue, p => p.RequestDate >= search.FromRequestDate)
                 .WhereIf(search.ToRequestDate.HasValue, p => p.RequestDate <= search.ToRequestDate)
                 .WhereIf(search.SrchMainType.HasValue, p => (int)p.MainType == search.SrchMainType)
                 .Where(p => search.DeptPending && p.DepartmentApproval == 0 || search.DeptAccepted && p.DepartmentApproval == 1 || search.DeptRefused && p.DepartmentApproval == 2)
                 .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeCode == search.SrchEmployeeId)
                 .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.Employee.SectionCode == search.SrchSection)
                 .WhereIf(p => p.EmployeeCode.HasValue, p => secUserEmployees.Contains(p.EmployeeCode.Value) /* Data Visibility */ || secUser.Contains(p.EmployeeCode))
                 .WhereIf(p => !p.EmployeeCode.HasValue && !canViewAllRequests, p => p.CreatedBy == search.SrchUserId);

        }

        /// <summary>
        /// Search used by request screens. A plain search applies the field filters, a quick search
        /// applies the free text plus the caller's predicate, and in every case the visibility
        /// rules are applied at the end.
        /// </summary>
        protected IQueryable<WF_MasterRequests> GetAll(RequestSearch search, Expression<Func<WF_MasterRequests, bool>> predicate, bool canViewAllRequests = false)
        {
            var secUser = WF_Context.SecurityUsers.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            var secUserEmployees = WF_Context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            // Loaded into memory on purpose, so that the Contains below turns into a fixed list of
            // values in the SQL query.
            var employeeCodeLst = WF_Context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            // Security users whose employee is one of the assigned employees. Requests without an
            // employee that one of these users created stay visible.
            var securityUserLst = WF_Context.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode).AsQueryable();

            // Each branch below starts from the same request-type filter, so a quick search never
            // crosses request types.
            IQueryable<WF_MasterRequests> lstMasterRequest;
            // Data Visibility checking is after this if scenario as there is some cases will happen like employee requested to himselve
            if (!search.IsQuickSearch)
            {
                // Besides the filters in the simpler GetAll, this path can filter by division and
                // department. The two signature-date bounds each need only one signature in range,
                // so the from and to bounds may be met by different signatures of the same
                // request.
                lstMasterRequest = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType)
              .WhereIf(search.FromCreationDate.HasValue, p => DbFunctions.TruncateTime(p.CreationDate) >= search.FromCreationDate)
         .WhereIf(search.ToCreationDate.HasValue, p => DbFunctions.TruncateTime(p.CreationDate) <= search.ToCreationDate)
         .WhereIf(search.FromRequestDate.HasValue, p => p.RequestDate >= search.FromRequestDate)
         .WhereIf(search.ToRequestDate.HasValue, p => p.RequestDate <= search.ToRequestDate)
         .WhereIf(!string.IsNullOrEmpty(search.SrchDivision), p => p.Employee.DivisionCode == search.SrchDivision)
         .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.Employee.DepartmentCode == search.SrchDepartment)
         .WhereIf(search.SrchMainType.HasValue, p => (int)p.MainType == search.SrchMainType)
         .Where(p => search.DeptPending && p.DepartmentApproval == 0 || search.DeptAccepted && p.DepartmentApproval == 1 || search.DeptRefused && p.DepartmentApproval == 2)
         .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeCode == search.SrchEmployeeId)
         .WhereIf(!string.IsNullOrEmpty(search.SrchDivision), p => p.Employee.DivisionCode == search.SrchDivision)
         .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.Employee.DepartmentCode == search.SrchDepartment)
         .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.Employee.SectionCode == search.SrchSection)

         .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.WF_MasterRequestsSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
         .WhereIf(search.SrchSignatureToDate.HasValue, p => p.WF_MasterRequestsSignature.Any(x => x.SignatureDate <= search.SrchSignatureToDate));
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Quick search with text: only the request type is fixed here, and the free text
                // together with the caller's predicate does the rest.
                lstMasterRequest = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType);
                lstMasterRequest = ApplayQuickSearch(search, lstMasterRequest, predicate);
            }
            else
            {
                // Quick search switched on with empty text lists every request of the type, still
                // subject to the visibility step below.
                lstMasterRequest = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType);
            }

            // Visibility is applied after the branch so that all three paths share it. Requests
            // that have an employee must belong to an assigned employee or to the user's own
            // employee. Requests without an employee, unless canViewAllRequests is set, must have
            // been created by the user or by a security user linked to an assigned employee.
            lstMasterRequest = lstMasterRequest.WhereIf(p => p.EmployeeCode.HasValue, p => secUserEmployees.Contains(p.EmployeeCode.Value) || secUser.Contains(p.EmployeeCode))
            .WhereIf(p => !p.EmployeeCode.HasValue && !canViewAllRequests, p => p.CreatedBy == search.SrchUserId || securityUserLst.Contains(p.CreatedBy));


            return lstMasterRequest;
        }

        /// <summary>
        /// Get list of Master Request by Employee role that I'm as a employee when get my request list
        /// </summary>
        /// <param name="search"></param>
        /// <param name="predicate"></param>
        /// <param name="canViewAllRequests"></param>
        /// <returns></returns>
        protected IQueryable<WF_MasterRequests> GetAllByEmployee(RequestSearch search, Expression<Func<WF_MasterRequests, bool>> predicate, bool canViewAllRequests = false)
        {
            // Same visibility inputs as GetAll: the user's own employee code and the assigned
            // employees as subqueries, then the security users of those employees as a loaded
            // list.
            var secUser = WF_Context.SecurityUsers.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            var secUserEmployees = WF_Context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).AsQueryable();

            var employeeCodeLst = WF_Context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = WF_Context.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode).AsQueryable();

            IQueryable<WF_MasterRequests> lstMasterRequest;
            // Data Visibility checking is after this if scenario as there is some cases will happen like employee requested to himselve
            if (!search.IsQuickSearch)
            {
                // Unlike GetAll, this plain path has no division, department or signature-date
                // filters, and it applies the employee visibility test directly as a Where before
                // the shared step below.
                lstMasterRequest = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType)
              .WhereIf(search.FromCreationDate.HasValue, p => DbFunctions.TruncateTime(p.CreationDate) >= search.FromCreationDate)
         .WhereIf(search.ToCreationDate.HasValue, p => DbFunctions.TruncateTime(p.CreationDate) <= search.ToCreationDate)
         .WhereIf(search.FromRequestDate.HasValue, p => p.RequestDate >= search.FromRequestDate)
         .WhereIf(search.ToRequestDate.HasValue, p => p.RequestDate <= search.ToRequestDate)
         .WhereIf(search.SrchMainType.HasValue, p => (int)p.MainType == search.SrchMainType)
         .Where(p => search.DeptPending && p.DepartmentApproval == 0 || search.DeptAccepted && p.DepartmentApproval == 1 || search.DeptRefused && p.DepartmentApproval == 2)
         .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeCode == search.SrchEmployeeId)
         .Where(p => secUserEmployees.Contains(p.EmployeeCode.Value) || secUser.Contains(p.EmployeeCode))
         .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.Employee.SectionCode == search.SrchSection);
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Quick search with text behaves as in GetAll: request type, free text and the
                // caller's predicate.
                lstMasterRequest = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType);
                lstMasterRequest = ApplayQuickSearch(search, lstMasterRequest, predicate);
            }
            else
            {
                lstMasterRequest = WF_Context.WF_MasterRequests.Where(p => p.RequestTypeCode == search.SrchRequestType);
            }

            // The same visibility step as GetAll, so quick searches and empty searches are limited
            // to visible requests too.
            lstMasterRequest = lstMasterRequest.WhereIf(p => p.EmployeeCode.HasValue, p => secUserEmployees.Contains(p.EmployeeCode.Value) || secUser.Contains(p.EmployeeCode))
            .WhereIf(p => !p.EmployeeCode.HasValue && !canViewAllRequests, p => p.CreatedBy == search.SrchUserId || securityUserLst.Contains(p.CreatedBy));


            return lstMasterRequest;
        }
        #endregion


        /// <summary>
        /// Runs the simpler GetAll search and projects each request into a list row in one SQL
        /// query, which executes at ToList.
        /// </summary>
        public List<MasterRequestsModel> GetMasterDetails(RequestSearch search)
        {
            // Read once before the projection. Its value picks whether pending signers are shown
            // by employee name (0) or by security-user name. If the request type is missing,
            // FirstOrDefault gives the type's default value.
            var displayUserName = WF_Context.WF_RequestType.Where(p => p.RequestTypeId == search.SrchRequestType).Select(p => p.DisplayUserName).FirstOrDefault();
            // Get the list of master requests and approved any
            var lstMasterRequest = GetAll(search);
            // A LanguageId whose numeric value is 1 selects the Arabic_Name and RequestStatusName
            // columns; any other value selects the English ones. UserPendingName stays empty
            // unless the department approval is still 0, and then shows the pending signer of turn
            // 0. HaveAnyApproval is true once any signature is approved or rejected.
            // TrackCanceledExist is true when another request names this one in
            // CancelRequestNumber.
            return lstMasterRequest.Select(p => new MasterRequestsModel()
            {
                MasterRequestCode = p.MasterRequestCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = (int)LanguageId == 1 ? p.Employee.Arabic_Name : p.Employee.Name,
                DepartmentApprovalName = (int)LanguageId == 1 ? p.WF_RequestStatus.RequestStatusName : p.WF_RequestStatus.RequestStatusNameEn,
                UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_MasterRequestsSignature.Where(w => w.Turn == 0 && w.Approved == (byte)WFRequestStatus.Pending).Select(m => (int)LanguageId == 1 ?(displayUserName == 0? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name )  : (displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name)).FirstOrDefault(),
                HaveAnyApproval = p.WF_MasterRequestsSignature.Any(s => s.Approved == (byte)WFRequestStatus.Approved || s.Approved == (byte)WFRequestStatus.Rejected),
                RequestDate = p.RequestDate,
                TrackCode = p.TrackCode,
                CreationDate = p.CreationDate,
                Notes = p.Notes,
                DepartmentApproval = p.DepartmentApproval,
                Canceled = p.Canceled ?? false,
                MainType = p.MainType,
                CreatedBy= p.CreatedBy,
                // Check any request realted to another request 
                TrackCanceledExist = WF_Context.WF_MasterRequests.Any(x => x.CancelRequestNumber == p.MasterRequestCode)
            }).ToList();
        }

        #endregion

        /// <summary>
        /// Loads one request with its track, signatures and conditions. Single throws if the id
        /// matches no row.
        /// </summary>
        public MasterRequestsModel GetById(int id)
        {
            var request = WF_Context.WF_MasterRequests.Include(p => p.WF_Track).Include(p => p.WF_MasterRequestsSignature).Include(p => p.WF_MasterRequestsCondition).Single(p => p.MasterRequestCode == id);
            var model = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(request);
            // TrackName is not mapped from the entity, so it is filled here from the track in the
            // current language.
            model.TrackName = (int)LanguageId == 1 ? request.WF_Track.TrackName : request.WF_Track.TrackNameEn;
            return model;
        }

        /// <summary>
        /// Same includes as GetById plus files, returned as an unexecuted query so callers can
        /// still shape or project it.
        /// </summary>
        protected IQueryable<WF_MasterRequests> GetMasterRequestById(int id)
        {
            return WF_Context.WF_MasterRequests.Include(p => p.WF_Track).Include(p => p.WF_MasterRequestsSignature).Include(p => p.WF_MasterRequestsCondition).Include(p => p.WF_MasterRequestsFiles).Where(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// Lighter query for logging, which needs only the request and its signatures.
        /// </summary>
        protected IQueryable<WF_MasterRequests> GetMasterRequestByIdForLogData(int id)
        {
            return WF_Context.WF_MasterRequests.Include(p => p.WF_MasterRequestsSignature).Where(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// Query for the request row alone, with no related collections included.
        /// </summary>
        protected IQueryable<WF_MasterRequests> GetMasterRequestWithOutSigById(int id)
        {
            return WF_Context.WF_MasterRequests.Where(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// Get the model from entity if there is additional change we can change it only in one function
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected MasterRequestsModel GetModelFromEntity(WF_MasterRequests request)
        {
            // Needs request.WF_Track to be loaded or loadable, because TrackName is read from it
            // right after mapping.
            var rModel = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(request);
            // The language rule matches GetById, so models built here and there carry the same
            // track name.
            rModel.TrackName = (int)LanguageId == 1 ? request.WF_Track.TrackName : request.WF_Track.TrackNameEn;
            return rModel;
        }

        /// <summary>
        /// Get the model from entity if there is additional change we can change it only in one function
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected MasterRequestsModel MapMasterRequestEntityToModel(WF_MasterRequests request)
        {
            // Plain mapping with no track name, for callers that do not need it or have not loaded
            // the track.
            return Mapper.Map<WF_MasterRequests, MasterRequestsModel>(request);
        }

        public int Add(MasterRequestsModel model)
        {
            // Not supported. Requests are added through the protected overload that takes the
            // entity and validation flags.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Validates, numbers and queues a new request with its conditions and files. It returns
        /// false with errorMessage set when a check fails, and it does not call SaveChanges.
        /// </summary>
        protected bool Add(WF_MasterRequests masterRequest, ref string errorMessage, bool isApplyDuplicate, bool provideWorkflowAtAnyTime, bool cantAddOtherReqWhenHavePending = false)
        {
            // #Call it before RecalculateEmployeePermissions
            if (isApplyDuplicate)
            {
                // Duplicate checks apply only to requests that have an employee, because both
                // validators filter by EmployeeCode.
                if (masterRequest.EmployeeCode != null)
                {
                    // The validators work on the model, so the entity is mapped first. A new
                    // entity has no MasterRequestCode, so no existing row is excluded from the
                    // check.
                    var model = Mapper.Map<WF_MasterRequests, MasterRequestsModel>(masterRequest);
                    var havePendingErrors = true;

                    // The flag picks between two rules: block any pending request of the same
                    // type, or block an active request of the same type on the same date.
                    if(cantAddOtherReqWhenHavePending)
                    {
                       havePendingErrors = !ValidateDuplicateIfHavePendingRequest(model, ref errorMessage);

                    }
                    else
                    {
                        havePendingErrors = !ValidateDuplicateRequest(model, ref errorMessage);  
                    }

                    // Each validator sets errorMessage when it fails, so this method only has to
                    // return.
                    if (havePendingErrors == true  )
                    {   
                        return false;
                    }
                }
            }


            // Call it before save the entity
            if (!provideWorkflowAtAnyTime &&
                !ValidateBeforeAndAfterRequestDate(masterRequest.RequestDate, masterRequest.RequestTypeCode, ref errorMessage))
            {
                return false;
            }

            // The serial number is assigned only after every check has passed, so rejected
            // requests do not take a number.
            masterRequest.MasterRequestNo = GetSerialNo(masterRequest.RequestTypeCode);
            // The conditions and files are added explicitly as well, so each child row is queued
            // on its own set alongside the new master.
            WF_Context.WF_MasterRequests.Add(masterRequest);

            // I need create this because fiels is mandatory and the code not generate automatically 
            WF_Context.WF_MasterRequestsCondition.AddRange(masterRequest.WF_MasterRequestsCondition);


            //*******Save Files
            WF_Context.WF_MasterRequestsFiles.AddRange(masterRequest.WF_MasterRequestsFiles);


            // True means the rows are queued. They are written only when a later SaveChanges runs
            // on this context.
            return true;
        }

        /// <summary>
        /// Not supported. Edits go through the overload that returns a result and an error message.
        /// </summary>
        public void Edit(MasterRequestsModel model)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Edit the master request
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isApplyDuplicate"> 
        /// Apply the validation to ensure the current employee don't have any request 
        /// have same request type and in same date
        /// Request type have allowed single or more time request
        ///  </param>
        /// <returns></returns>
        public bool Edit(MasterRequestsModel model, ref string errorMessage, bool isApplyDuplicate, bool cantAddOtherReqWhenHavePending = false)
        {
            // #Call it before RecalculateEmployeePermissions

            if (isApplyDuplicate)
            {
                // Same duplicate rules as Add, checked against the model. Because the model
                // carries its own MasterRequestCode, the request being edited is not counted as a
                // duplicate of itself.
                if (model.EmployeeCode != null)
                {

                    if(cantAddOtherReqWhenHavePending)
                    {
                        if (!ValidateDuplicateIfHavePendingRequest(model, ref errorMessage))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        
                        if (!ValidateDuplicateRequest(model, ref errorMessage))
                        {
                            return false;
                        }
                    }   
                } 
            }

            // Call it before save the entity
            if (!model.ProvideWorkflowAtAnyTime)
            {
                // A missing RequestTypeCode becomes 0 here, and GetRequestTypeById then throws
                // unless a request type with id 0 exists.
                if (!ValidateBeforeAndAfterRequestDate(model.RequestDate, model.RequestTypeCode.GetValueOrDefault(), ref errorMessage))
                {
                    return false;
                }
            }

            // The stored request is loaded with its children so they can be replaced. Single
            // throws if the code is missing.
            var master = WF_Context.WF_MasterRequests.Include(p => p.WF_MasterRequestsSignature)
                                                      .Include(p => p.WF_MasterRequestsCondition)
                                                      .Include(p => p.WF_MasterRequestsFiles)
                                                      .Single(p => p.MasterRequestCode == model.MasterRequestCode);

            // Update the master data
            WF_Context.Entry(master).CurrentValues.SetValues(model);

            // Delete the data of condtions
            WF_Context.WF_MasterRequestsCondition.RemoveRange(master.WF_MasterRequestsCondition);

            // Add the new details data.
            var lstRequestsCondition = Mapper.Map<List<MasterRequestsConditionModel>, List<WF_MasterRequestsCondition>>(model.WF_MasterRequestsCondition);
            // Conditions are replaced, not merged: all old rows are removed above and the model's
            // list is added as new rows.
            WF_Context.WF_MasterRequestsCondition.AddRange(lstRequestsCondition);

            //************save file

            WF_Context.WF_MasterRequestsFiles.RemoveRange(master.WF_MasterRequestsFiles);

            // Files are replaced the same way. Each new file row gets the request's code; a
            // missing code becomes 0.
            var lstRequestFile = Mapper.Map<List<MasterRequestsFileModel>, List<WF_MasterRequestsFiles>>(model.WF_MasterRequestsFiles);
            if (lstRequestFile.Any())
            {
                lstRequestFile.ForEach(p => p.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault());
            }
            WF_Context.WF_MasterRequestsFiles.AddRange(lstRequestFile);

            // As with Add, nothing is saved here. The replacements stay queued until SaveChanges.
            return true;

        }

        /// <summary>
        /// Removes a request and its child rows from the context. Single throws if the id does not
        /// exist, and SaveChanges is not called here.
        /// </summary>
        public void Delete(int id)
        {
            var master = WF_Context.WF_MasterRequests.Include(p => p.WF_MasterRequestsSignature)
                                                     .Include(p => p.WF_MasterRequestsFiles)
                                                     .Include(p => p.WF_MasterRequestsCondition)
                                                     .Single(p => p.MasterRequestCode == id);

            // Files, conditions and signatures are removed before the master, so that all
            // dependent rows are queued for deletion together with it.
            WF_Context.WF_MasterRequestsFiles.RemoveRange(master.WF_MasterRequestsFiles);
            WF_Context.WF_MasterRequestsCondition.RemoveRange(master.WF_MasterRequestsCondition);
            WF_Context.WF_MasterRequestsSignature.RemoveRange(master.WF_MasterRequestsSignature);
            WF_Context.WF_MasterRequests.Remove(master);
        }

        /// <summary>
        /// Get the conditions of positionCode and MasterRequestCode
        /// </summary>
        /// <param name="positionCode"></param>
        /// <param name="masterRequestCode"></param>
        /// <returns></returns>
        public List<MasterRequestsConditionModel> GetPositionCondition(string positionCode, int masterRequestCode)
        {
            // Returns the conditions already stored for the request, marked selected, followed by
            // the position's remaining conditions, marked unselected. An empty positionCode keeps
            // every stored condition of the request, whatever its position.
            var positionConditions = WF_Context.WF_MasterRequestsCondition.Include(x => x.PositionCondition).Include(x => x.PositionCondition.Condition).Where(p => p.MasterRequestCode == masterRequestCode)
                .Where(p => string.IsNullOrEmpty(positionCode) || p.PositionCondition.PositionCode == positionCode).Select(p =>
                        new MasterRequestsConditionModel()
                        {
                            IsSelected = true,
                            PositionConditionCode = p.PositionConditionCode, // this is a workaround because some condtion don't have value in table (tabel wf_physicialCorrectnes)
                            ConditionName = LanguageId == Languages.English ? p.PositionCondition.Condition.Name : p.PositionCondition.Condition.Arabic_Name,
                            IsMandatory = p.PositionCondition.IsMandatory,
                            MasterRequestCode = p.MasterRequestCode,
                            ConditionCategoryCode = p.PositionCondition.Condition.ConditioncategoryCode
                        }).ToList();

            // Get all not checked
            var positionConditionCodes = positionConditions.Select(p => p.PositionConditionCode).ToList();
            // Conditions of this position that are not already on the request. Their
            // MasterRequestCode is set from the argument, since no row links them yet.
            var conditions = WF_Context.PositionCondition.Where(p => !positionConditionCodes.Contains(p.PositionConditionCode) && p.PositionCode == positionCode).Include(x => x.Condition)
                .Select(p =>
                        new MasterRequestsConditionModel()
                        {
                            IsSelected = false,
                            PositionConditionCode = p.PositionConditionCode, // this is a workaround because some condtion don't have value in table (tabel wf_physicialCorrectnes)
                            ConditionName = LanguageId == Languages.English ? p.Condition.Name : p.Condition.Arabic_Name,
                            IsMandatory = p.IsMandatory,
                            MasterRequestCode = masterRequestCode,
                            ConditionCategoryCode = p.Condition.ConditioncategoryCode
                        }).ToList();

            // The selected conditions come first in the returned list and the unselected ones
            // after them.
            positionConditions.AddRange(conditions);
            return positionConditions;
        }

        /// <summary>
        /// Return username from SectionityUser table
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private string GetUserName(int userId)
        {
            // Used only to name the user in inactive-user error messages.
            return WF_Context.SecurityUsers.FirstOrDefault(x => x.SecurityUserCode == userId).UserName;
        }

        /// <summary>
        /// Save Request Signatures used with re-use mechanisem.
        /// 1- if there request level 1
        /// 2- if there request level 2 and append the first level 
        /// 3- if master request modified.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isAdd"></param>
        /// <param name="errorMessage"></param>
        /// <param name="newSectionCode">use when want to hard new section code to get employee hierarcy</param>
        /// <returns></returns>
        protected bool SaveRequestSignatures(MasterRequestsModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz, string newSectionCode = "" , string hirarchyCode = "")
        {
            // The try block catches any failure in the track and employee lookups, logs it, and
            // turns it into a general error result.
            try
            {
                // Based on defination we need delete the email approved but some customers don't need this so we set flag to check as well.  WFDeleteSignatureAndAddInRequestModified
                bool isDefinedToDeleteAndInsertAllSignatures = Convert.ToBoolean(new ConfigParameterRepository(ConnectionString, LanguageId).GetById("WFDeleteSignatureAndAddInRequestModified").ConfigValue);

                // The original employee code is kept, which can be null, because the delegation
                // lookups below receive it even after model.EmployeeCode has been filled in.
                var employeeCode = model.EmployeeCode;
                if (model.EmployeeCode == null)
                {
                    var securityUserRepository = new SecurityUserRepository(ConnectionString, LanguageId);
                    // A request without an employee takes the employee of the user who modified it
                    // on edit, or of the user who created it on add, so that the track hierarchy
                    // can still be resolved.
                    model.EmployeeCode = securityUserRepository.GetEmployeeCodeByUserCode(!isAdd ? model.ModifiedBy.GetValueOrDefault() : model.CreatedBy);
                }

                var trackRepository = new TrackRepository(ConnectionString, LanguageId);
                var track = trackRepository.GetById(model.TrackCode);
                var employeerepositry = new EmployeeRepository(ConnectionString, LanguageId);
                var emplyeedelegationrepositry = new EmployeeDelegationRepositry(ConnectionString, LanguageId);
                // Collected in memory and saved to the context in one AddRange at the end, so a
                // failure partway through adds no signature rows.
                var masterRequestSignatureModels = new List<MasterRequestsSignatureModel>();
                // Counts skippable steps that found no usable user. Later steps subtract it, which
                // closes the gaps. For example, if step 2 is skippable and empty, step 3 is stored
                // as 2 and step 4 as 3.
                var skippedUsersCount = 0;
                // An ordered track gets one starting signer, and the later steps wait their turn.
                // An unordered track starts every step at once.
                if (track.IsOrdered)
                {
                    // The signatures start from the first step that is not the employee user type.
                    var trackDetail = track.WF_TrackDetail.Where(p => p.UserTypeId != (int)UserTypes.Employee).OrderBy(p => p.StepNumber).First();

                    // Get employee signature records
                    var employeeSignature = new EmployeeModel();

                    // Hire-candidate requests have no employee yet, so the signer is found from
                    // the candidate's section instead of the employee's hierarchy.
                    if (model.RequestTypeCode == (int)RequestType.HireCandidateRequest)
                    {
                        employeeSignature = employeerepositry.GetEmployeeTypeBySection(model.WF_HireCandidateRequest.SectionCode, trackDetail.UserTypeId, trackDetail.UserId);
                    } else
                    {
                        employeeSignature = employeerepositry.GetEmployeeByUserType(model.EmployeeCode.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId, newSectionCode, hirarchyCode);
                    }

                    // The first signer can never be skipped. A missing user or a user id of 0
                    // stops the save with the step's user-type name in the message.
                    if (employeeSignature == null || employeeSignature.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }
                    // Get first turn approved by
                    var delegatator = emplyeedelegationrepositry.GetDelegatorId(model.CreationDate, employeeSignature.EmployeeCode, (RequestType)model.RequestTypeCode.GetValueOrDefault(), employeeCode);

                    // A delegation found without a user is treated the same as a missing signer.
                    if (delegatator != null && delegatator.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }



                    // An inactive delegator blocks the request, and the message names the
                    // delegator.
                    if (delegatator != null && delegatator.Active == (int)StatusType.Inactive)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName((int)delegatator.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // The signer's own active status is also checked when a delegator exists, so
                    // an inactive signer fails even though the delegator would sign.
                    if (employeeSignature.Active == (int)StatusType.Inactive)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName((int)employeeSignature.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // The delegator, if any, receives the mail instead of the signer.
                    lstMailAddresses.Add(delegatator ?? employeeSignature);

                    // Recipients are gathered on every call, but signature rows only on add or
                    // when the config switch asks for a full rebuild.
                    if (isAdd || isDefinedToDeleteAndInsertAllSignatures)
                    {
                        // The first signature keeps its track step number and turn StartRound.
                        // Only this step is ever replaced by a delegator.
                        masterRequestSignatureModels.Add(new MasterRequestsSignatureModel() { UserCode = delegatator?.UserId ?? employeeSignature.UserId, StepNumber = trackDetail.StepNumber, Turn = (int)Turn.StartRound, Approved = (byte)WFRequestStatus.Created, MasterRequestCode = model.MasterRequestCode.GetValueOrDefault(), UserTypeCode = trackDetail.UserTypeId });


                        // Get the signatures in this track.
                        foreach (var detail in track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber && p.UserTypeId != (int)UserTypes.Employee))
                        {
                            // Get the employee
                            var otherUser = new EmployeeModel();

                            // Later steps resolve their users the same way as the first step but
                            // without a delegation lookup.
                            if (model.RequestTypeCode == (int)RequestType.HireCandidateRequest)
                            {
                                otherUser = employeerepositry.GetEmployeeTypeBySection(model.WF_HireCandidateRequest.SectionCode, detail.UserTypeId, detail.UserId);

                            }
                            else
                            {
                                otherUser = employeerepositry.GetEmployeeByUserType(model.EmployeeCode.GetValueOrDefault(), detail.UserTypeId, detail.UserId, newSectionCode, hirarchyCode);
                            }

                            // A missing user on a skippable step is skipped and counted. On any
                            // other step the save fails.
                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                if (detail.Skippable)
                                {
                                    skippedUsersCount++;
                                    continue;
                                }

                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                                return false;
                            }

                            // An inactive user is skipped on a skippable step, again counted, and
                            // otherwise fails the save with the user's name.
                            if (otherUser != null && otherUser.Active == (int)StatusType.Inactive)
                            {
                                if (detail.Skippable)
                                {
                                    skippedUsersCount++;
                                    continue;
                                }

                                errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName((int)otherUser.UserId), detail.UserTypeName);
                                return false;
                            }


                            // To avoid recursive with the same user which cause the system to down.
                            if (otherUser != null && (!track.IgnoreDuplicateUser || !masterRequestSignatureModels.Any(x => x.UserCode == otherUser.UserId)))
                            {
                                // Find other requests employee
                                masterRequestSignatureModels.Add(new MasterRequestsSignatureModel() { UserCode = otherUser.UserId, StepNumber = detail.StepNumber - skippedUsersCount, Approved = (byte)WFRequestStatus.Created, Turn = (int)Turn.WaitEmployee, MasterRequestCode = model.MasterRequestCode.GetValueOrDefault(), UserTypeCode = detail.UserTypeId });
                            }
                        }
                    }
                }
                else
                {
                    // 1- loop thrugh all turns in track
                    // 2- get only the specific user code (let's came)
                    // 3- send sending for all matched user codes.
                    foreach (var detail in track.WF_TrackDetail.Where(p => p.UserTypeId != (int)UserTypes.Employee))
                    {
                        // Get the employee
                        var approvedBy = new EmployeeModel();
                        // Unordered track: every non-employee step is resolved, and each one gets
                        // a signature with turn StartRound.
                        if (model.RequestTypeCode == (int)RequestType.HireCandidateRequest)
                        {
                            approvedBy = employeerepositry.GetEmployeeTypeBySection(model.WF_HireCandidateRequest.SectionCode, detail.UserTypeId, detail.UserId);

                        }
                        else
                        {
                            // This call does not pass newSectionCode or hirarchyCode, unlike the
                            // ordered path.
                            approvedBy = employeerepositry.GetEmployeeByUserType(model.EmployeeCode.GetValueOrDefault(), detail.UserTypeId, detail.UserId);
                        }


                        // We need this condition if employee not found to apply update when the employee not found and the skippable because 
                        // by default we calculate the position by employee we should apply this condition only when request originally not come from employee
                        // also not apply to role position
                        if (approvedBy == null || approvedBy.UserId == 0)
                        {
                            // Only a missing user can be skipped here. Inactive users are not
                            // checked in the unordered path.
                            if (detail.Skippable)
                            {
                                skippedUsersCount++;
                                continue;
                            }

                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                            return false;
                        }

                        // Get approved by
                        var delegatator = emplyeedelegationrepositry.GetDelegatorId(model.CreationDate, approvedBy.EmployeeCode, (RequestType)model.RequestTypeCode.GetValueOrDefault(), employeeCode);
                        // A delegation without a user counts as a missing signer, and skippable
                        // steps are skipped.
                        if (delegatator != null && delegatator.UserId == 0)
                        {
                            if (detail.Skippable)
                            {
                                skippedUsersCount++;
                                continue;
                            }

                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                            return false;
                        }

                        // The delegator, if any, receives the mail instead of the approver.
                        lstMailAddresses.Add(delegatator ?? approvedBy);

                        if (isAdd || isDefinedToDeleteAndInsertAllSignatures)
                        {
                            // Step numbers are shifted down by the skipped count so they stay
                            // consecutive.
                            masterRequestSignatureModels.Add(new MasterRequestsSignatureModel() { UserCode = delegatator?.UserId ?? approvedBy.UserId, StepNumber = detail.StepNumber - skippedUsersCount, Approved = (byte)WFRequestStatus.Created, Turn = (int)Turn.StartRound, MasterRequestCode = model.MasterRequestCode.GetValueOrDefault(), UserTypeCode = detail.UserTypeId });
                        }
                    }
                }

                // When no signature rows were built, for example on an edit with the config switch
                // off, nothing is added or removed and userIdz keeps the value it came in with.
                if (masterRequestSignatureModels.Any())
                {
                    // The signatures are mapped from the models and queued on the context.
                    var reqSignatureEntity = Mapper.Map<List<MasterRequestsSignatureModel>, List<WF_MasterRequestsSignature>>(masterRequestSignatureModels);
                    WF_Context.WF_MasterRequestsSignature.AddRange(reqSignatureEntity);

                    // Based on definition we need delete  all signatures if request modifed before any approve that's what we agree - Relate to isDefinedToDeleteAndInsertAllSignatures definition
                    if (!isAdd && isDefinedToDeleteAndInsertAllSignatures)
                    {
                        // On a full rebuild the stored signatures are removed. The query reads
                        // saved rows, so the new signatures queued just above are not among them.
                        WF_Context.WF_MasterRequestsSignature.RemoveRange(WF_Context.WF_MasterRequestsSignature.Where(x => x.MasterRequestCode == model.MasterRequestCode).ToList());
                    }

                    // Users to notify now: in an ordered track only those whose StepNumber is 1,
                    // in an unordered track every signer. Duplicates are removed.
                    userIdz = masterRequestSignatureModels.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserCode).Distinct().ToList();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Write log in logs file
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Request Signatures Error", false);
                // The detailed exception goes only to the log, and the caller gets the general
                // error message.
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Cancel request will done for both Employee and Applayable user wether it start or not.
        /// This scenario happens when user want to revert back the request as new request 
        /// it come with new request signature tracking according to Track for new status requests,
        /// In other word it's the same as recalculat the position.
        /// </summary>
        /// <param name="model">Current request</param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        protected bool CancelRequest(MasterRequestsModel model, int userCode, DateTime clientDateTime, string clientHijriDateTime, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // Turns the model into a new request: the old code moves to CancelRequestNumber, which
            // GetMasterDetails reads for TrackCanceledExist, and a null MasterRequestCode makes
            // the save insert a new row.
            model.CancelRequestNumber = model.MasterRequestCode;
            model.MasterRequestCode = null;
            // The reopened request is of type Return, with Canceled false and status Created.
            model.MainType = (byte)MasterRequestMainType.Return;
            model.Canceled = false;
            // The new request's creator and creation times are those of the cancelling user and
            // the client clock, not those of the old request.
            model.CreatedBy = userCode;
            model.CreationDate = clientDateTime;
            model.CreationDateHijri = clientHijriDateTime;
            model.DepartmentApproval = (byte)WFRequestStatus.Created;
            // The rest of the work is the public overload, which saves the new request and its
            // signatures together.
            return CancelRequest(model, ref errorMessage, ref lstMailAddresses, ref userIdz);
        }

        /// <summary>
        /// Cancel request will done for both Employee and Applayable user wether it start or not.
        /// This scenario happens when user want to revert back the request as new request 
        /// it come with new request signature tracking according to Track for new status requests,
        /// In other word it's the same as recalculat the position.
        /// </summary>
        /// <param name="model">Current request</param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool CancelRequest(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // Inserts the request and builds its signatures inside one transaction, with isAdd
            // true, so a full signature set is created.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                // The model becomes a new entity, which is added to the context.
                var master = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(model);
                WF_Context.WF_MasterRequests.Add(master);

                // OperationResult must be non-negative before the signatures are built.
                var result = OperationResult >= 0;
                if (result)
                {
                    // The signature builder may fill lstMailAddresses and userIdz for the caller
                    // even when it then fails.
                    result = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);
                }


                if (result)
                {
                    // SaveChanges runs only after every step has succeeded. Without Complete,
                    // disposing the scope ends the transaction without committing it.
                    WF_Context.SaveChanges();
                    scope.Complete();
                    // After the save, the new request's code is copied back onto the model for the
                    // caller.
                    model.MasterRequestCode = master.MasterRequestCode;
                    return true;
                }
                else { return false; }

            }
        }

        protected IQueryable<WF_MasterRequests> GetDetails(int id)
        {
            // Loads a request with its signatures, each signer's security user and employee,
            // conditions, files, status, and creating and modifying users. The string includes
            // reach the nested navigation properties.
            return WF_Context.WF_MasterRequests
                .Include(p => p.WF_MasterRequestsSignature)
                .Include(p => p.WF_MasterRequestsCondition)
                .Include(p => p.WF_MasterRequestsFiles)
                .Include(p => p.WF_RequestStatus)
                .Include(p => p.CreationSecurityUser)
                .Include(p => p.ModificationSecurityUser)
                .Include("WF_MasterRequestsSignature.SecurityUser")
                .Include("WF_MasterRequestsSignature.SecurityUser.Employee").Where(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// Gets the Master request stepwise kanowledge requirement.
        /// </summary>
        /// <param name="masterRequestCode"></param>
        /// <returns></returns>
        public List<MasterRequestsConditionModel> GetRequestsConditionById(int masterRequestCode)
        {
            // Only the condition name, in the current language, and the mandatory flag are
            // returned. Selection state and codes are left at their defaults.
            return WF_Context.WF_MasterRequestsCondition
                .Include(x => x.PositionCondition)
                .Include(x => x.PositionCondition.Condition)
                .Where(p => p.MasterRequestCode == masterRequestCode)
                .Select(p =>
                        new MasterRequestsConditionModel()
                        {
                            ConditionName = LanguageId == Languages.English? p.PositionCondition.Condition.Name : p.PositionCondition.Condition.Arabic_Name,
                            IsMandatory = p.PositionCondition.IsMandatory
                        }).ToList();
        }

        /// <summary>
        /// Validate the duplicate request confiditions:
        /// Other requests have same time and running
        /// </summary>
        public bool ValidateDuplicateRequest(MasterRequestsModel model, ref string errorMessage)
        {
            // Fails when the same employee has another active Add request of the same type, one
            // that is not canceled and not rejected. When the model has a RequestDate, only
            // requests on that exact date count; without one, any date counts. The request being
            // edited is left out by its code.
            if (WF_Context.WF_MasterRequests.Where(p => p.EmployeeCode == model.EmployeeCode)
                                                       .Where(p => p.MainType == (int)MasterRequestMainType.Add && p.Canceled != true && p.DepartmentApproval != (byte)WFRequestStatus.Rejected)
                                                       .Where(p => !model.MasterRequestCode.HasValue || p.MasterRequestCode != model.MasterRequestCode)
                                                       .Where(p => p.RequestTypeCode == model.RequestTypeCode)
                                                       .Where(p => !model.RequestDate.HasValue || p.RequestDate == model.RequestDate).Count() > 0)
            {
                // Count() > 0 only signals a conflict. The message is the same however many
                // requests overlap.
                errorMessage = WFCommonRes.MsgEmployeeHaveOverlappedRequests;
                return false;
            }

            return true;
        }


        public bool ValidateDuplicateIfHavePendingRequest(MasterRequestsModel model, ref string errorMessage)
        {
            // Stricter rule: any still pending Add request of the same type, whatever its date,
            // blocks the new one. Canceled requests and the request itself are ignored.
            if (WF_Context.WF_MasterRequests.Where(p => p.EmployeeCode == model.EmployeeCode)
                                                       .Where(p => p.MainType == (int)MasterRequestMainType.Add && p.Canceled != true && p.DepartmentApproval == (byte)WFRequestStatus.Pending)
                                                       .Where(p => !model.MasterRequestCode.HasValue || p.MasterRequestCode != model.MasterRequestCode)
                                                       .Where(p => p.RequestTypeCode == model.RequestTypeCode).Count() > 0)
            {
                errorMessage = WFCommonRes.MsgEmployeeHavePendingRequests;
                return false;
            }

            return true;
        }
        protected IQueryable<WF_MasterRequests> BaseValidateDuplicateRequest(MasterRequestsModel model)
        {
            // The shared base of ValidateDuplicateRequest, without the date test, returned as a
            // query so derived repositories can add their own overlap conditions.
            return WF_Context.WF_MasterRequests.Where(p => p.EmployeeCode == model.EmployeeCode)
                                               .Where(p => p.MainType == (int)MasterRequestMainType.Add && p.Canceled != true && p.DepartmentApproval != (byte)WFRequestStatus.Rejected)
                                               .Where(p => !model.MasterRequestCode.HasValue || p.MasterRequestCode != model.MasterRequestCode)
                                               .Where(p => p.RequestTypeCode == model.RequestTypeCode);
        }

        /// <summary>
        /// Validate the request date according to:
        /// SubmitBeforeRequestDate
        /// SubmitAfterRequestDate
        /// </summary>
        /// <returns></returns>
        public bool ValidateBeforeAndAfterRequestDate(DateTime? requestDateTime, int requestTypeCode, ref string errorMessage)
        {
            // A missing request date becomes the minimum date, so it fails the past-date rule
            // whenever that rule is on. Only the day parts are compared, against the server's
            // local date.
            var requestDate = requestDateTime.GetValueOrDefault().Date;
            var requestSystemDate = DateTime.Now.Date;

            // GetRequestTypeById throws if the type does not exist, so an unknown type fails with
            // an exception and not with false.
            var requestType = GetRequestTypeById(requestTypeCode);

            // Validate Submited Request in the past.
            // Determines the maximum time period the request date may lie before the day the request is submitted.
            // Example, to allow requesting for days up to a week before the submitting date, specify a value of 007.
            // Specify a value of zero (0000) or blank to always allow it.
            if (requestType.SubmitBeforRequestDate > 0 && requestDate.AddDays((int)requestType.SubmitBeforRequestDate) < requestSystemDate)
            {
                // With a limit of 7, a request dated ten days ago plus 7 days is still before
                // today, so it fails. A request dated exactly seven days ago lands on today and
                // passes.
                errorMessage = WFCommonRes.MsgRequestDateNotValid;
                return false;
            }

            // Validate Submited Request in the future.
            // Determines the maximum time period the request date may lie after the day the request is submitted.
            // Example, to allow requesting for days up to a week after the submitting date, specify a value of 007.
            // Specify a value of zero (0000) or blank to always allow it.
            if (requestType.SubmitAfterRequestDate > 0 && requestSystemDate.AddDays((int)requestType.SubmitAfterRequestDate) < requestDate)
            {
                // With a limit of 3, a request dated five days from today is later than today plus
                // 3, so it fails. A request dated three days from today passes.
                errorMessage = WFCommonRes.MsgRequestDateNotValid;
                return false;
            }

            // A limit of 0 or less turns off its check, so both checks pass.
            return true;
        }

        public RequestTypeModel GetRequestTypeById(int id)
        {
            // Single throws when no request type has this id.
            return Mapper.Map<WF_RequestType, RequestTypeModel>(WF_Context.WF_RequestType.Single(p => p.RequestTypeId == id));
        }

        /// <summary>
        /// Update file name in master request table
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="id"></param>
        public void UpdateFileName(int id, string fileName)
        {
            // Unlike Add and Edit, this saves at once. It loads the row, marks it modified and
            // writes only this change together with anything else pending on the context.
            var dbRecord = WF_Context.WF_MasterRequests.Single(p => p.MasterRequestCode == id);
            dbRecord.FileName = fileName;
            WF_Context.Entry(dbRecord).State = EntityState.Modified;
            // The number of affected rows from SaveChanges is stored in OperationResult for
            // callers to inspect.
            OperationResult = WF_Context.SaveChanges();
        }

        /// <summary>
        /// Check if exist master request have same this trackId and requestTypeCode and pending yet
        /// </summary>
        /// <param name="trackId"></param>
        /// <param name="requestTypeCode"></param>
        /// <returns></returns>
        public bool CheckHavePendingRequestByTrackId(int trackId, int requestTypeCode)
        {
            // True when any pending request of this request type still uses the track.
            return WF_Context.WF_MasterRequests.Where(w => w.TrackCode == trackId && w.DepartmentApproval == (byte)WFRequestStatus.Pending).Where(w => w.RequestTypeCode == requestTypeCode).Any();
        }
    }
}
