/*
 * Reads and writes new-hire workflow requests and their child records through one Entity Framework
 * context that this repository creates and disposes. Search methods build a filtered request query
 * limited to what the searching user and users sharing their employee links created, then project
 * it to models for paging or listing. Report methods add localized lookup names, company data and
 * up to seven resized signature images. Add, Edit, Delete and CancelNewHireRequest each end in a
 * single SaveChanges whose result is stored in OperationResult. Lookup helpers merge saved
 * keeping, condition and document rows with the full option lists so the screen can show selected
 * and unselected entries.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DALTATOArchitectureBase;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The Class NewHireRequestRepository.
    /// </summary>
    public class NewHireRequestRepository : BaseRepository, IRepository<NewHireRequestModel, int>, IDisposable
    {
        /// <summary>
        /// Set on the first Dispose call, so repeated calls do not dispose the context again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The one context behind every query and save here; queryables returned by this class run
        /// against it, so they must be enumerated before the repository is disposed.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        ///To handle Dipose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call does work; later calls just set the flag again.
            if (!this._disposed)
            {
                // The context is released only on an explicit Dispose, not when called with false.
                if (disposing)
                {
                    // Disposing the context makes any unenumerated query from GetAllQueryable fail
                    // afterwards.
                    this._dbContext.Dispose();
                }
            }

            // Marked disposed in both branches, so a false call also blocks a later true call from
            // disposing the context.
            this._disposed = true;
        }

        /// <summary>
        ///To release
        /// </summary>
        public void Dispose()
        {
            // Disposes managed resources, then tells the runtime no finalizer is needed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NewHireRequestRepository"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="language">The language.</param>
        public NewHireRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // The same connection string goes to the base class and to this context, so both point
            // at one database.
            this._dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Checks the foreigner user count.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>System.Int32.</returns>
        public int CheckForeignerUserCount(NewHireRequestModel model)
        {
            // Counts requests that share the model's ForeignerUserCode and were not refused
            // (DepartmentApproval 2 is the refused state in the search filter). When the model
            // carries a request code, that request itself is left out, so editing request 40 does
            // not count request 40. A result above zero means another live request already uses
            // that foreign user.
            return this._dbContext.WF_NewHireRequest.Where(p => (model.NewHireRequestCode == null || p.NewHireRequestCode != model.NewHireRequestCode) && p.DepartmentApproval != 2 && p.ForeignerUserCode == model.ForeignerUserCode).Count();
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>System.Collections.Generic.List&lt;Models.WorkFlow.NewHireRequestModel&gt;.</returns>
        public List<NewHireRequestModel> GetAll()
        {
            // Loads every request row with no filter and maps the whole list in memory.
            return Mapper.Map<List<WF_NewHireRequest>, List<NewHireRequestModel>>(this._dbContext.WF_NewHireRequest.ToList());
        }

        /// <summary>
        /// Gets the new hire request with sig.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Models.WorkFlow.NewHireRequestModel.</returns>
        public NewHireRequestModel GetNewHireRequestWithSig(int id)
        {
            // Eager-loads the signatures so the mapped model has them; a missing id maps a null
            // entity.
            return Mapper.Map<WF_NewHireRequest, NewHireRequestModel>(this._dbContext.WF_NewHireRequest.Include(p => p.WF_NewHireRequestSignature).Where(p => p.NewHireRequestCode == id).SingleOrDefault());
        }

        /// <summary>
        /// Gets the new hire requests by their request codes.
        /// </summary>
        /// <param name="idz">The request codes.</param>
        /// <returns>System.Collections.Generic.List&lt;Models.WorkFlow.NewHireRequestModel&gt;.</returns>
        public List<NewHireRequestModel> GetNewHireRequestByRequestIdz(List<int> idz)
        {
            // An empty id list matches nothing and gives an empty list; duplicate ids return each
            // request once.
            return Mapper.Map<List<WF_NewHireRequest>, List<NewHireRequestModel>>(this._dbContext.WF_NewHireRequest.Include(p => p.WF_NewHireRequestSignature).Where(p => idz.Contains(p.NewHireRequestCode)).ToList());
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <param name="searchModel">The search model.</param>
        /// <param name="pagingRequest">The paging request.</param>
        /// <returns>DALTATOArchitectureBase.Paging.PagingResult&lt;Models.WorkFlow.NewHireRequestModel&gt;.</returns>
        public PagingResult<NewHireRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            #region paraging
            // Without a caller sort, newest requests come first.
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new[] { new SortObject { ColumnName = "CreationDate", SortDirection = SortDirection.Descending } };
            }

            // Counts with the same filters GetAllQueryable uses, so the total matches the paged
            // rows; this runs the user lookup query once here and again inside GetAllQueryable.
            int totalCount = this.GetNewHireRequestQueryable(searchModel).Count();

            // Zero matches returns an empty result without running the heavier projection.
            if (totalCount == 0)
                return new PagingResult<NewHireRequestModel>();
            #endregion
            // The projection, sort and count go to ToPagingResult, which builds the page.
            return GetAllQueryable(searchModel).ToPagingResult(pagingRequest, totalCount);
        }

        /// <summary>
        /// Same filters and projection as the paged overload, but every matching row is loaded.
        /// </summary>
        public List<NewHireRequestModel> GetAll(RequestSearch searchModel)
        {
            return GetAllQueryable(searchModel).ToList();
        }



        /// <summary>
        /// Gets all queryable.
        /// </summary>
        /// <param name="searchModel">The search model.</param>
        /// <returns>System.Linq.IQueryable&lt;Models.WorkFlow.NewHireRequestModel&gt;.</returns>
        public IQueryable<NewHireRequestModel> GetAllQueryable(RequestSearch searchModel)
        {
            // Read once before the projection so the query holds a plain value; 0 means pending
            // users show their employee name, any other value shows the security user's own name.
            var displayUserName = this._dbContext.WF_RequestType.Where(p => p.RequestTypeId == (int)RequestTypeEnum.NewHireRequest).Select(p => p.DisplayUserName).FirstOrDefault();
            // The projection is built but not run; each row's position name, cancel check and
            // pending user are subqueries in the same SQL.
            var q = this.GetNewHireRequestQueryable(searchModel)
                .Select(p => new NewHireRequestModel
                {
                    NewHireRequestCode = p.NewHireRequestCode,
                    EmployeeCode = p.EmployeeCode,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                    CreationDate = p.CreationDate,
                    CreatedBy = p.CreatedBy,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = this.LanguageId == Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
                    HRApprovalName = this.LanguageId == Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
                    HaveAnyApproval = p.WF_NewHireRequestSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                    PositionName = this._dbContext.Positions.Where(x => x.PositionCode == p.PositionCode).Select(x => (int)LanguageId == (int)Languages.Arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                    Closed = p.Closed ?? false,
                    MainType = p.MainType,
                    TrackCanceledExist = this._dbContext.WF_NewHireRequest.Any(x => x.CancelRequestNumber == p.NewHireRequestCode),
                    UserPendingName = p.DepartmentApproval != 0 ? string.Empty : p.WF_NewHireRequestSignature.Where(w => w.Turn == 0 && w.Approved == 0).Select(m => (int)LanguageId == (int)Languages.Arabic ? (displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name) : (displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name)).FirstOrDefault()
                });

            // Deferred query, so the caller must enumerate it while this repository's context is
            // alive.
            return q;
        }

        /// <summary>
        /// Gets the new hire request queryable.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns>System.Linq.IQueryable&lt;DAL.WorkFlow.WF_NewHireRequest&gt;.</returns>
        private IQueryable<WF_NewHireRequest> GetNewHireRequestQueryable(RequestSearch search)
        {
            // Materialized list of employee codes linked to the searching security user; the next
            // step uses it to find every security user tied to those employees.
            var employeeCodeLst = this._dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();//security users ids which have the same employee ids
            // Kept as a query so it becomes a subquery in the final filter; this cast assumes
            // EmployeeCode has a value.
            var securityUserLst = this._dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains((int)p.EmployeeCode)).Select(p => p.SecurityUserCode).AsQueryable();

            // Starting set when quick search has no text: all requests, limited later only by
            // creator.
            var lstNewHireRequests = this._dbContext.WF_NewHireRequest.AsQueryable();

            // The detailed search applies each WhereIf only when its field is filled.
            if (!search.IsQuickSearch)
            {
                // Rebuilt from the table, each optional filter adds one condition. The status line
                // is always applied: with DeptPending and DeptRefused set and DeptAccepted clear,
                // rows with approval 0 or 2 pass, and with all three clear no row passes.
                lstNewHireRequests = this._dbContext.WF_NewHireRequest.AsQueryable()
                     .WhereIf(search.SrchFromDate.HasValue, p => p.CreationDate >= search.SrchFromDate)
                     .WhereIf(search.SrchToDate.HasValue, p => p.CreationDate <= search.SrchToDate)
                     .WhereIf(search.SrchMainType.HasValue, p => (int)p.MainType == search.SrchMainType)
                     .WhereIf(!string.IsNullOrEmpty(search.SrchDivision), p => p.DivisionCode == search.SrchDivision)
                     .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.DepartmentCode == search.SrchDepartment)
                     .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.WF_NewHireRequestSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
                     .WhereIf(search.SrchSignatureToDate.HasValue, p => p.WF_NewHireRequestSignature.Any(x => x.SignatureDate <= search.SrchSignatureToDate))
                     .Where(p => (search.DeptPending && p.DepartmentApproval == 0) || (search.DeptAccepted && p.DepartmentApproval == 1) || (search.DeptRefused && p.DepartmentApproval == 2));

            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Quick search with empty text adds no filter, so only the creator rule below
                // narrows the set.
                lstNewHireRequests = this.ApplayQuickSearch(search, lstNewHireRequests);
            }

            // Whatever the search mode, a request shows only when created by the searching user or
            // by any security user sharing their employee link, newest first.
            lstNewHireRequests = lstNewHireRequests.Where(p => securityUserLst.Contains(p.CreatedBy) || p.CreatedBy == search.SrchUserId).OrderByDescending(x => x.CreationDate);
            return lstNewHireRequests;
        }

        /// <summary>
        /// One text box matched against several columns of the request.
        /// </summary>
        private IQueryable<WF_NewHireRequest> ApplayQuickSearch(RequestSearch search, IQueryable<WF_NewHireRequest> lstNewHireRequests)
        {
            // The text is also tried as a date so a typed date can match the creation day.
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
            // Status names and names match on containment, while the employee code must match the
            // whole text: "105" finds code 105 but not 1050. The creation date is compared at day
            // level, so a time of day does not block a match.
            lstNewHireRequests = lstNewHireRequests.Where(p =>
              p.DepartmentApprovalStatus.RequestStatusName.Contains(search.SrchQuickSearch) ||
              p.DepartmentApprovalStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch) ||
              p.EmployeeCode.ToString() == search.SrchQuickSearch ||
              p.Name.Contains(search.SrchQuickSearch) ||
              p.Arabic_Name.Contains(search.SrchQuickSearch) ||
              DbFunctions.TruncateTime(p.CreationDate) == dateNewFromat);
            // Returns the narrowed query, still unexecuted.
            return lstNewHireRequests;
        }

        /// <summary>
        /// Gets by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Models.WorkFlow.NewHireRequestModel.</returns>
        public NewHireRequestModel GetById(int id)
        {
            // Single throws when the id does not exist; the five child collections are loaded in
            // one query for mapping.
            var model = this._dbContext.WF_NewHireRequest.Include(p => p.WF_Track).Include(p => p.WF_SalaryDetail).Include(p => p.WF_NewHireRequestSignature).Include(p => p.WF_EmployeesExperiences).Include(p => p.WF_NewHireRequestFiles).Where(p => p.NewHireRequestCode == id).Single();
            // Maps the entity with the child collections loaded above.
            var result = Mapper.Map<WF_NewHireRequest, NewHireRequestModel>(model);
            // The track name is not part of the mapping, so it is picked here by the repository
            // language.
            result.TrackName = this.LanguageId == Languages.Arabic ? model.WF_Track.TrackName : model.WF_Track.TrackNameEn;
            // Returns the mapped request with its localized track name.
            return result;
        }

        /// <summary>
        /// Gets the by identifier for log.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Models.WorkFlow.NewHireRequestModel.</returns>
        public NewHireRequestModel GetByIdForLog(int id)
        {
            // Loads only the signatures, a lighter load than GetById; Single throws when the id is
            // missing.
            var model = this._dbContext.WF_NewHireRequest.Include(p => p.WF_NewHireRequestSignature).Where(p => p.NewHireRequestCode == id).Single();
            // Mapped as is, with no localized names added.
            return Mapper.Map<WF_NewHireRequest, NewHireRequestModel>(model);
        }

        /// <summary>
        /// Gets the details by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Models.WorkFlow.NewHireRequestModel.</returns>
        public NewHireRequestModel GetDetailsById(long id)
        {
            // Returns only the approval flag, creator and main type; other model fields stay at
            // defaults, and a missing id gives null.
            var result = this._dbContext.WF_NewHireRequest
                .Include(p => p.WF_NewHireRequestFiles)
                .Where(p => p.NewHireRequestCode == id)
                .Select(p => new NewHireRequestModel
                {
                    HaveAnyApproval = p.WF_NewHireRequestSignature.Any(s => s.Approved == 1 || s.Approved == 2),
                    CreatedBy = p.CreatedBy,
                    MainType = p.MainType,
                }).SingleOrDefault();

            // The null from a missing id is passed through to the caller.
            return result;
        }

        /// <summary>
        /// Gets the new hire report details.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Models.WorkFlow.ReportNewHireRequestModel.</returns>
        public ReportNewHireRequestModel GetNewHireReportDetails(int id)
        {
            // Filtered query reused by the projection below.
            var q = this._dbContext.WF_NewHireRequest.Where(p => p.NewHireRequestCode == id);

            // Each lookup name is a subquery keyed by a code on the request, chosen by language; a
            // code with no match leaves that field at its default.
            var result = q.Select(p => new ReportNewHireRequestModel
            {
                NewHireRequestCode = p.NewHireRequestCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = this.LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name,
                CreationDate = p.CreationDate,
                ContractDate = p.ContractDate,
                TrackCode = p.TrackCode,
                Closed = p.Closed,
                TotalSalary = p.TotalSalary,
                LocationCode = p.LocationCode,
                Department = this._dbContext.Departments.Where(x => x.DepartmentCode == p.DepartmentCode).Select(x => this.LanguageId == Languages.Arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                Division = this._dbContext.Divisions.Where(x => x.DivisionCode == p.DivisionCode).Select(x => this.LanguageId == Languages.Arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                Section = this._dbContext.Sections.Where(x => x.SectionCode == p.DivisionCode).Select(x => this.LanguageId == Languages.Arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                PositionName = this._dbContext.Positions.Where(x => x.PositionCode == p.PositionCode).Select(x => this.LanguageId == Languages.Arabic ? x.Arabic_Name : x.Name).FirstOrDefault(),
                MinimumSalary = this._dbContext.Positions.Where(x => x.PositionCode == p.PositionCode).Select(x => x.MinimumSalary).FirstOrDefault(),
                MaximumSalary = this._dbContext.Positions.Where(x => x.PositionCode == p.PositionCode).Select(x => x.MaximumSalary).FirstOrDefault(),
                Budjet = this._dbContext.Positions.Where(x => x.PositionCode == p.PositionCode).Select(x => x.Budget).FirstOrDefault(),
                Actual = this._dbContext.Positions.Where(x => x.PositionCode == p.PositionCode).Select(x => x.Actual).FirstOrDefault(),
                HiringDate = this._dbContext.Employees.Where(x => x.EmployeeCode == p.EmployeeCode).Select(x => x.HiringDate).FirstOrDefault(),
                EmployeeImage = p.EmployeeImage
            }).FirstOrDefault();
            // The first Company row supplies the name; with no company row the null-conditional
            // gives null instead of throwing.
            result.CompanyName = this.LanguageId == Languages.Arabic ? this._dbContext.Company.FirstOrDefault()?.CompanyArabicName : this._dbContext.Company.FirstOrDefault()?.CompanyName;

            // The flag is stored as text; Convert.ToBoolean turns a missing value into false and
            // throws on text other than true or false.
            var useSignatureReports = this._dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFUseSignatureReports").Select(a => a.ConfigValue).FirstOrDefault();
            // Signature data is only added when the flag is on.
            if (Convert.ToBoolean(useSignatureReports))
            {
                // Only signatures on department-accepted requests that have both a date and a time
                // are used. No ordering is applied, so slot order follows the order rows come
                // back.
                List<WF_NewHireRequestSignature> lstSignature = this._dbContext.WF_NewHireRequestSignature.Where(p => p.NewHireRequestCode == id && p.WF_NewHireRequest.DepartmentApproval == 1 && p.SignatureDate != null && !string.IsNullOrEmpty(p.SignatureTime)).ToList();

                // A separate repository on the same connection, always English, supplies signature
                // images, names and user types.
                SecurityUserRepository objSecurityUserRepository = new SecurityUserRepository(this.ConnectionString, Languages.English);
                // Each signature fills the slot matching its position in the list.
                for (var i = 0; i < lstSignature.Count; i++)
                {
                    // Reset every pass so one signer's image never carries over to the next.
                    byte[] profileImage = null;

                    // Every lookup below uses this signer's user code.
                    int usercode = lstSignature[i].UserCode;
                    // Stored as text that may carry a header before a comma ahead of the base64
                    // data.
                    var signatureImage = objSecurityUserRepository.GetSignatureImageById(usercode);
                    // Stored into the UserNameSig fields of the signer's slot.
                    var escapeUrl = objSecurityUserRepository.GetSignatureUserNameById(usercode);
                    // Taken from the signature row first, so the user's current type is only used
                    // when none was saved.
                    var userTypeId = lstSignature[i].UserTypeCode;
                    // A null type on the row means the signer's type was not saved with the
                    // signature.
                    if (userTypeId == null)
                    {
                        // Falls back to the signer's current user type.
                        userTypeId = objSecurityUserRepository.GetUserTypeId(usercode);
                    }
                    // Both names are filled inside the try or its fallback before use.
                    string userTypename, userTypeNameAr;
                    // Any failure in either lookup leaves both names empty instead of failing the
                    // report.
                    try
                    {
                        userTypename = objSecurityUserRepository.GetSignatureUserTypeNameById(userTypeId);
                        userTypeNameAr = objSecurityUserRepository.GetSignatureUserTypeNameArById(userTypeId);
                    }
                    catch (Exception)
                    {
                        // Cleared together so the English and Arabic names stay consistent.
                        userTypename = string.Empty;
                        userTypeNameAr = string.Empty;
                    }

                    // A signer without an image keeps a null image but still gets date, type and
                    // name.
                    if (!string.IsNullOrEmpty(signatureImage))
                    {
                        // Decodes the text after the first comma; with no comma IndexOf gives -1,
                        // so the whole string is decoded.
                        MemoryStream stream = new MemoryStream(Convert.FromBase64String(signatureImage.Substring(signatureImage.IndexOf(',') + 1)));
                        // Every signature is scaled to 130 by 100 pixels so report slots are
                        // uniform.
                        var image = new Bitmap(System.Drawing.Image.FromStream(stream), new Size(130, 100));
                        using (var pngStream = new MemoryStream())
                        {
                            image.Save(pngStream, ImageFormat.Png);
                        }
                        // The resized bitmap is turned into the byte array the report model holds.
                        profileImage = (byte[])new ImageConverter().ConvertTo(image, typeof(byte[]));
                        image.Dispose();
                        stream.Close();
                    }
                    // Slots 1 to 7 map to list positions 0 to 6; a signature past the seventh
                    // fills no slot.
                    if (i == 0)
                    {
                        // The image slot is set only when an image was found, so an earlier value
                        // is never overwritten with null.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig1 = profileImage; }
                        // Date, type names and user name are set even when the signer has no
                        // image.
                        result.SigDate1 = lstSignature[0].SignatureDate;
                        result.UserTypeNameSig1 = userTypename;
                        result.UserTypeNameArSig1 = userTypeNameAr;
                        result.UserNameSig1 = escapeUrl;


                    }
                    // Second signature in list order.
                    if (i == 1)
                    {
                        // Sig2 is left untouched when this signer has no image.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig2 = profileImage; }
                        // Filled regardless of whether an image was found.
                        result.SigDate2 = lstSignature[1].SignatureDate;
                        result.UserTypeNameSig2 = userTypename;
                        result.UserTypeNameArSig2 = userTypeNameAr;
                        result.UserNameSig2 = escapeUrl;

                    }
                    // Third signature in list order.
                    if (i == 2)
                    {
                        // Sig3 is left untouched when this signer has no image.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig3 = profileImage; }
                        // Filled regardless of whether an image was found.
                        result.SigDate3 = lstSignature[2].SignatureDate;
                        result.UserTypeNameSig3 = userTypename;
                        result.UserTypeNameArSig3 = userTypeNameAr;
                        result.UserNameSig3 = escapeUrl;

                    }
                    // Fourth signature in list order.
                    if (i == 3)
                    {
                        // Sig4 is left untouched when this signer has no image.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig4 = profileImage; }
                        // Filled regardless of whether an image was found.
                        result.SigDate4 = lstSignature[3].SignatureDate;
                        result.UserTypeNameSig4 = userTypename;
                        result.UserTypeNameArSig4 = userTypeNameAr;
                        result.UserNameSig4 = escapeUrl;

                    }
                    // Fifth signature in list order.
                    if (i == 4)
                    {
                        // Sig5 is left untouched when this signer has no image.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig5 = profileImage; }
                        // Filled regardless of whether an image was found.
                        result.SigDate5 = lstSignature[4].SignatureDate;
                        result.UserTypeNameSig5 = userTypename;
                        result.UserTypeNameArSig5 = userTypeNameAr;
                        result.UserNameSig5 = escapeUrl;

                    }
                    // Sixth signature in list order.
                    if (i == 5)
                    {
                        // Sig6 is left untouched when this signer has no image.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig6 = profileImage; }
                        // Filled regardless of whether an image was found.
                        result.SigDate6 = lstSignature[5].SignatureDate;
                        result.UserTypeNameSig6 = userTypename;
                        result.UserTypeNameArSig6 = userTypeNameAr;
                        result.UserNameSig6 = escapeUrl;

                    }
                    // Seventh and last slot in the model.
                    if (i == 6)
                    {
                        // Sig7 is left untouched when this signer has no image.
                        if (!string.IsNullOrEmpty(signatureImage))
                        { result.Sig7 = profileImage; }
                        // Filled regardless of whether an image was found.
                        result.SigDate7 = lstSignature[6].SignatureDate;
                        result.UserTypeNameSig7 = userTypename;
                        result.UserTypeNameArSig7 = userTypeNameAr;
                        result.UserNameSig7 = escapeUrl;

                    }

                }

            }


            // With the flag off, only the projected fields and company name are filled.
            return result;
        }

        /// <summary>
        /// Gets the new hire image report.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Models.WorkFlow.ReportNewHireRequestModel.</returns>
        public ReportNewHireRequestModel GetNewHireImageReport(int id)
        {
            // Loads just the code and image, avoiding the lookups of the full report; a missing id
            // gives null.
            return this._dbContext.WF_NewHireRequest.Where(p => p.NewHireRequestCode == id).Select(p => new ReportNewHireRequestModel
            {
                NewHireRequestCode = p.NewHireRequestCode,
                EmployeeImage = p.EmployeeImage
            }).FirstOrDefault();
        }

        /// <summary>
        /// Adds the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>System.Int32.</returns>
        public int Add(NewHireRequestModel model)
        {
            // Builds a new entity from the model, including whatever child collections the mapping
            // carries.
            var dbModel = Mapper.Map<NewHireRequestModel, WF_NewHireRequest>(model);
            this._dbContext.WF_NewHireRequest.Add(dbModel);
            // OperationResult holds the number of rows written, children included.
            this.OperationResult = this._dbContext.SaveChanges();
            // Read after saving, so a key the database generates is the one returned.
            return dbModel.NewHireRequestCode;
        }

        /// <summary>
        /// Edits the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        public void Edit(NewHireRequestModel model)
        {
            // Tracked entity with every child collection that is replaced below; Single throws if
            // the request is gone.
            var dbModel = this._dbContext.WF_NewHireRequest.Include(p => p.WF_SalaryDetail).Include(p => p.WF_NewHireRequestFiles)
                .Include(p => p.WF_Keeping).Include(p => p.WF_NewHireRequestCondition).Include(p => p.WF_EmployeesExperiences).Where(p => p.NewHireRequestCode == model.NewHireRequestCode).Single();

            // Call SetValues to take the current values of the model and assign to the
            // Original values of the entity. This will flag the record as updated.

            this._dbContext.Entry(dbModel).CurrentValues.SetValues(model);
            // Each child set is replaced, not merged: all saved rows are removed and the model's
            // rows added as new. The SalaryDetails, Keeping and NewHireRequestCondition lists are
            // looped without a null check, so callers must pass them, even empty.
            this._dbContext.WF_SalaryDetail.RemoveRange(dbModel.WF_SalaryDetail);
            // Each salary row from the model is mapped and added as a new child of the tracked
            // request.
            foreach (var detailModel in model.SalaryDetails)
            {
                // Every salary line from the model is inserted as a new row.
                var dbDetail = Mapper.Map<SalaryDetailModel, WF_SalaryDetail>(detailModel);
                dbModel.WF_SalaryDetail.Add(dbDetail);
            }
            // Keeping rows are cleared and rebuilt the same way.
            this._dbContext.WF_Keeping.RemoveRange(dbModel.WF_Keeping);
            foreach (var detailModel in model.Keeping)
            {
                // Each selected keeping entry becomes a new row.
                var dbDetail = Mapper.Map<KeepingModel, WF_Keeping>(detailModel);
                dbModel.WF_Keeping.Add(dbDetail);
            }
            // Condition rows are cleared and rebuilt the same way.
            this._dbContext.WF_NewHireRequestCondition.RemoveRange(dbModel.WF_NewHireRequestCondition);
            foreach (var detailModel in model.NewHireRequestCondition)
            {
                // Each condition in the model becomes a new row.
                var dbDetail = Mapper.Map<NewHireRequestConditionModel, WF_NewHireRequestCondition>(detailModel);
                dbModel.WF_NewHireRequestCondition.Add(dbDetail);
            }
            // Saved files are removed only when there are some.
            if (dbModel.WF_NewHireRequestFiles != null && dbModel.WF_NewHireRequestFiles.Count > 0)
            {
                this._dbContext.WF_NewHireRequestFiles.RemoveRange(dbModel.WF_NewHireRequestFiles);
            }
            // A null or empty file list leaves the request with no files after the removal above.
            if (model.WF_NewHireRequestFiles != null && model.WF_NewHireRequestFiles.Count > 0)
            {
                foreach (var RequestFilesModel in model.WF_NewHireRequestFiles)
                {
                    // Each file entry from the model is inserted as a new row.
                    var dbNewHireRequestFiles = Mapper.Map<NewHireRequestFilesModel, WF_NewHireRequestFiles>(RequestFilesModel);
                    dbModel.WF_NewHireRequestFiles.Add(dbNewHireRequestFiles);
                }
            }
            // Experiences are always cleared; a null model list means none are added back.
            this._dbContext.WF_EmployeesExperiences.RemoveRange(dbModel.WF_EmployeesExperiences);
            if (model.WF_EmployeesExperiences != null)
            {
                foreach (var detailModel in model.WF_EmployeesExperiences)
                {
                    // Each experience entry becomes a new row.
                    var dbDetail = Mapper.Map<EmployeesExperienceModel, WF_EmployeesExperiences>(detailModel);
                    dbModel.WF_EmployeesExperiences.Add(dbDetail);
                }
            }
            // Makes sure changes made through navigation collections are seen before saving.
            this._dbContext.ChangeTracker.DetectChanges();
            // Removals, additions and scalar updates go in one SaveChanges.
            this.OperationResult = this._dbContext.SaveChanges();
            // An edit that changed nothing saves 0 rows; it is reported as 1 so callers reading
            // OperationResult see a nonzero value.
            if (this.OperationResult == 0)
                this.OperationResult = 1;
        }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public void Delete(int id)
        {
            // All child collections are loaded so they can be removed with the request; Single
            // throws for a missing id.
            var dbModel = this._dbContext.WF_NewHireRequest.Include(p => p.WF_EmployeesExperiences).Include(p => p.WF_NewHireRequestSignature)
                          .Include(p => p.WF_Keeping).Include(p => p.WF_NewHireRequestCondition).Include(p => p.WF_SalaryDetail).Include(p => p.WF_NewHireRequestFiles).Where(p => p.NewHireRequestCode == id).Single();

            // Set HiringManger closed if track canceled successfully
            if (dbModel.MainType == 1)
            {
                // have a hiring request and closed
                var currentHiring = this._dbContext.WF_NewHireRequest.SingleOrDefault(p => p.NewHireRequestCode == dbModel.CancelRequestNumber);
                // When the request named by CancelRequestNumber exists, it is reopened; otherwise
                // the delete just goes ahead.
                if (currentHiring != null)
                {
                    // Reopens the request this MainType 1 request points to, before this one is
                    // removed.
                    currentHiring.Closed = false; //open request
                    // Marked modified so the reopened state is saved with the delete.
                    this._dbContext.Entry(currentHiring).State = EntityState.Modified;
                }
            }

            // Children are removed before the request so no child row is left pointing at it.
            if (dbModel.WF_NewHireRequestCondition != null)
                this._dbContext.WF_NewHireRequestCondition.RemoveRange(dbModel.WF_NewHireRequestCondition);
            // Keeping rows go before the parent request.
            if (dbModel.WF_Keeping != null)
                this._dbContext.WF_Keeping.RemoveRange(dbModel.WF_Keeping);
            // Salary rows go before the parent request.
            if (dbModel.WF_SalaryDetail != null)
                this._dbContext.WF_SalaryDetail.RemoveRange(dbModel.WF_SalaryDetail);
            // Signatures are removed without a null check.
            this._dbContext.WF_NewHireRequestSignature.RemoveRange(dbModel.WF_NewHireRequestSignature);
            // Experience rows go before the parent request.
            if (dbModel.WF_EmployeesExperiences != null)
                this._dbContext.WF_EmployeesExperiences.RemoveRange(dbModel.WF_EmployeesExperiences);
            // File rows go before the parent request.
            if (dbModel.WF_NewHireRequestFiles != null)
                this._dbContext.WF_NewHireRequestFiles.RemoveRange(dbModel.WF_NewHireRequestFiles);

            // Parent removal is queued last, after all its children.
            this._dbContext.WF_NewHireRequest.Remove(dbModel);

            // Applay changes on DB
            this.OperationResult = this._dbContext.SaveChanges();
        }

        /// <summary>
        /// Gets the next employee code.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int GetNextEmployeeCode()
        {
            // Highest employee code on any request plus one; with no requests DefaultIfEmpty
            // yields 0, so the result is 1. With a top code of 1050 it returns 1051. Codes in the
            // employee table itself are not checked.
            return this._dbContext.WF_NewHireRequest.Select(p => p.EmployeeCode).DefaultIfEmpty().Max() + 1;
        }

        /// <summary>
        /// Cancels the new hire request.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>System.Int32.</returns>
        public int CancelNewHireRequest(NewHireRequestModel model)
        {
            // A cancellation is stored as a new request row built from the model; the request it
            // targets is not changed here.
            var dbModel = Mapper.Map<NewHireRequestModel, WF_NewHireRequest>(model);
            this._dbContext.WF_NewHireRequest.Add(dbModel);
            // OperationResult holds the rows written.
            this.OperationResult = this._dbContext.SaveChanges();
            // Code of the new cancellation row, read after saving.
            return dbModel.NewHireRequestCode;
        }

        #region Temps

        /// <summary>
        /// Temps the update to fix issues.
        /// </summary>
        /// <param name="requestCode">The request code.</param>
        public void TempUpdateToFixIssues(int requestCode)
        {
            // Single throws if the request code does not exist.
            var dbModel = this._dbContext.WF_NewHireRequest.Where(p => p.NewHireRequestCode == requestCode).Single();


            // Clears the stored file name of this one request.
            dbModel.FileName = null;
            // Marking the whole entity modified writes every column back, not just FileName.
            this._dbContext.Entry(dbModel).State = EntityState.Modified;

            // OperationResult holds the rows written.
            this.OperationResult = this._dbContext.SaveChanges();
        }

        #endregion


        #region Documents

        /// <summary>
        /// Gets the documents files.
        /// </summary>
        /// <param name="newHireRequestCode">The new hire request code.</param>
        /// <param name="forDetail">if set to <c>true</c> [for detail].</param>
        /// <returns>List&lt;Models.WorkFlow.NewHireRequestFilesModel&gt;.</returns>
        public List<NewHireRequestFilesModel> GetDocumentsFiles(int? newHireRequestCode, bool forDetail)
        {
            // Empty list returned as is when nothing applies.
            List<NewHireRequestFilesModel> lstDocumentsFiles = new List<NewHireRequestFilesModel>();
            // Only document types flagged for new-hire requests are offered.
            var documentsTypeLst = this._dbContext.DocumentsTypes.Where(p => p.ShowInNewHireRequest).ToList();
            // Files already saved for the request.
            var requestLst = this._dbContext.WF_NewHireRequestFiles.Where(p => p.NewHireRequestCode == newHireRequestCode).ToList();

            // Detail mode lists only types that have a saved file; edit mode lists every offered
            // type.
            if (forDetail)
            {
                // With saved files, the offered types are narrowed to those that have one.
                if (requestLst.Count > 0)
                {
                    // Codes of the document types that have a saved file.
                    var documentsTypeCodez = requestLst.Select(x => x.DocumentsTypeCode).ToList();
                    // A saved file whose type is not flagged for new-hire requests is not listed.
                    documentsTypeLst = documentsTypeLst.Where(x => documentsTypeCodez.Contains(x.DocumentTypeCode)).ToList();
                }
                else
                {
                    // A request with no files shows nothing in detail mode.
                    return lstDocumentsFiles;
                }
            }

            // One entry per document type; when two files share a type, the first one supplies the
            // name and code.
            foreach (var documentsType in documentsTypeLst)
            {
                lstDocumentsFiles.Add(new NewHireRequestFilesModel
                {
                    IsSelected = (requestLst.Count > 0 && requestLst.Any(x => x.DocumentsTypeCode == documentsType.DocumentTypeCode)),
                    DocumentsTypeCode = documentsType.DocumentTypeCode,
                    DocumentsTypeName = LanguageId == Languages.Arabic ? documentsType.Arabic_Name : documentsType.Name,
                    IsMandatory = documentsType.MandatoryInNewHireRequest,
                    NewHireRequestCode = newHireRequestCode.GetValueOrDefault(),
                    FileName = (requestLst.Count > 0 && requestLst.Any(x => x.DocumentsTypeCode == documentsType.DocumentTypeCode)) ? requestLst.FirstOrDefault(x => x.DocumentsTypeCode == documentsType.DocumentTypeCode).FileName : "",
                    NewHireRequestFileCode = (requestLst.Count > 0 && requestLst.Any(x => x.DocumentsTypeCode == documentsType.DocumentTypeCode)) ? requestLst.FirstOrDefault(x => x.DocumentsTypeCode == documentsType.DocumentTypeCode).NewHireRequestFileCode : 0
                });
            }

            // Types without a file come back unselected with an empty file name and file code 0.
            return lstDocumentsFiles;
        }
        #endregion
        /// <summary>
        /// Gets the keeping hire request.
        /// </summary>
        /// <param name="newHireRequestCode">The new hire request code.</param>
        /// <returns>List&lt;Models.WorkFlow.KeepingModel&gt;.</returns>
        public List<KeepingModel> GetKeepingHireRequest(int? newHireRequestCode)
        {
            // Saved rows come first, then unused types.
            List<KeepingModel> lstKeeping = new List<KeepingModel>();

            // A null code matches keeping rows of every request, not just one.
            var w = this._dbContext.WF_Keeping.Include(p => p.WF_KeepingTypes).Where(p => newHireRequestCode == null || p.NewHireRequestCode == newHireRequestCode).ToList();

            // Saved rows are listed as selected with their saved values.
            foreach (var k in w)
            {
                lstKeeping.Add(new KeepingModel
                {
                    IsSelected = true,
                    KeepingTypeCode = k.KeepingTypeCode,
                    KeepingTypeName = LanguageId == Languages.Arabic ? k.WF_KeepingTypes.Arabic_Name : k.WF_KeepingTypes.Name,
                    FromDate = k.FromDate,
                    KeepingValue = k.KeepingValue,
                    KeepingCount = k.KeepingCount,
                    KeepingDeception = k.KeepingDeception,
                    NewHireRequestCode = k.NewHireRequestCode
                });
            }
            // Codes already used, so their types are not offered twice.
            var keepingTypeCodes = w.Select(p => p.KeepingTypeCode).ToList();

            // Every type not yet used, offered unselected.
            var p1 = this._dbContext.WF_KeepingTypes.Where(p => !keepingTypeCodes.Contains(p.KeepingTypeCode)).ToList();
            // With types A, B, C and only B saved, the list is B selected followed by A and C
            // unselected.
            foreach (var p in p1)
            {
                // Unused types default their start date to now and carry the request code, or 0
                // when it is null.
                lstKeeping.Add(new KeepingModel
                {
                    IsSelected = false,
                    KeepingTypeCode = p.KeepingTypeCode,
                    KeepingTypeName = LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name,
                    NewHireRequestCode = newHireRequestCode.GetValueOrDefault(),
                    FromDate = DateTime.Now
                });
            }
            // Saved rows first, then the unselected types.
            return lstKeeping;
        }

        /// <summary>
        /// Gets the new hire position condition.
        /// </summary>
        /// <param name="positionCode">The position code.</param>
        /// <param name="newHireRequestCode">The new hire request code.</param>
        /// <returns>List&lt;Models.WorkFlow.NewHireRequestConditionModel&gt;.</returns>
        public List<NewHireRequestConditionModel> GetNewHirePositionCondition(string positionCode, int? newHireRequestCode)
        {
            // Saved conditions first when they still apply, then the rest of the position's
            // conditions.
            List<NewHireRequestConditionModel> lstNewHireRequestCondition = new List<NewHireRequestConditionModel>();

            // Saved conditions for this request, with condition details for names and categories.
            var w = this._dbContext.WF_NewHireRequestCondition.Include(p => p.PositionCondition).Include(p => p.PositionCondition.Condition)
                .Where(p => p.NewHireRequestCode == newHireRequestCode).ToList();

            // Saved rows are shown only if the first saved condition belongs to the given
            // position; after a position change they are left out. With no saved rows this
            // compares null to positionCode.
            if (this._dbContext.WF_NewHireRequestCondition.Include(p => p.PositionCondition).Where(p => p.NewHireRequestCode == newHireRequestCode).Select(p => p.PositionCondition.PositionCode).FirstOrDefault() == positionCode)
            {
                // Each saved condition is listed as selected.
                foreach (var k in w)
                {
                    lstNewHireRequestCondition.Add(new NewHireRequestConditionModel
                    {
                        IsSelected = true,
                        PositionConditionCode = k.PositionConditionCode,
                        ConditionName = LanguageId == Languages.English ? k.PositionCondition.Condition.Name : k.PositionCondition.Condition.Arabic_Name,
                        IsMandatory = k.PositionCondition.IsMandatory,
                        NewHireRequestCode = k.NewHireRequestCode,
                        ConditionCategoryCode = k.PositionCondition.Condition.ConditioncategoryCode
                    });
                }
            }
            // Saved codes are excluded from the position's list below even when the saved rows
            // were not shown.
            var positionConditionCodes = w.Select(p => p.PositionConditionCode).ToList();

            // Remaining conditions of the given position, offered unselected.
            var p1 = this._dbContext.PositionCondition.Include(p => p.Condition).Where(p => !positionConditionCodes.Contains(p.PositionConditionCode) && p.PositionCode == positionCode).ToList();
            // Each remaining condition is added unselected with its mandatory flag.
            foreach (var p in p1)
            {
                lstNewHireRequestCondition.Add(new NewHireRequestConditionModel
                {
                    IsSelected = false,
                    PositionConditionCode = p.PositionConditionCode,
                    ConditionName = LanguageId == Languages.English ? p.Condition.Name : p.Condition.Arabic_Name,
                    IsMandatory = p.IsMandatory,
                    NewHireRequestCode = newHireRequestCode.GetValueOrDefault(),
                    ConditionCategoryCode = p.Condition.ConditioncategoryCode
                });
            }
            // Saved conditions for the same position, then the remaining ones.
            return lstNewHireRequestCondition;
        }

        /// <summary>
        /// Gets the minimum hiring date.
        /// </summary>
        /// <returns>System.DateTime.</returns>
        public DateTime GetMinHiringDate()
        {
            // Latest closed year; Max over an empty Closings table throws, so at least one row is
            // expected.
            var MaxYear = this._dbContext.Closings.Max(p => p.PYear);
            // Highest closed period within that year.
            var Maxperiod = this._dbContext.Closings.Where(p => p.PYear == MaxYear).Max(p => p.period);
            // The earliest hire date is the first day of the month after the last closed period.
            if (Maxperiod != 12)
            {
                // Period 5 closed in year Y gives the first of month 6 in year Y.
                return new DateTime(MaxYear, Maxperiod + 1, 1);
            }
            // Period 12 closed rolls over to January 1 of the next year.
            return new DateTime(MaxYear + 1, 1, 1);
        }

        /// <summary>
        /// Checks the have new hire request by track identifier.
        /// </summary>
        /// <param name="trackId">The track identifier.</param>
        /// <returns>System.Boolean.</returns>
        public bool CheckHaveNewHireRequestByTrackId(int trackId)
        {
            // True when any request on this track is still pending department approval.
            return this._dbContext.WF_NewHireRequest.Any(w => w.TrackCode == trackId && w.DepartmentApproval == 0);
        }

        /// <summary>
        /// Gets the documents type mandatory cods.
        /// </summary>
        /// <returns>System.Collections.Generic.List&lt;System.Int32&gt;.</returns>
        public List<int> GetDocumentsTypeMandatoryCods()
        {
            // Only codes of document types flagged mandatory for new-hire requests are returned.
            return this._dbContext.DocumentsTypes.Where(p => p.MandatoryInNewHireRequest).Select(p => p.DocumentTypeCode).ToList();
        }
    }
}
