/*
 * Stores and reads penalty requests in the workflow database through one WorkFlowEntities context,
 * which the constructor creates and Dispose releases. For listing, GetPenaltyRequestQueryable
 * applies either the advanced filters or the quick search, then keeps only employees the searching
 * security user may see; GetAllQueryable projects those rows into language-dependent models, and
 * the GetAll overloads count, page or materialise them. Add, Edit, SolvePenaltyRepeatRequest and
 * GetPenaltyRepeat set a repeat number by counting approved requests for the same penalty and
 * employee inside a configured month window. GetDetails and GetReportDetails fill missing
 * discounts from the penalty list defaults, and the report also adds position, location, city and
 * up to seven signatures. The monthly-cap methods split a day discount between the current
 * transaction period and the next one, and every write stores its SaveChanges result in
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using AutoMapper;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System.Drawing;
using BLL.Common;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;

namespace BLL.WorkFlow
{
	/// <summary>
	/// The repository class of penaltyRequest
	/// </summary>
	public class PenaltyRequestRepository : Base.BaseRepository, Base.IRepository<PenaltyRequestModel, int>, IDisposable
	{
		#region - Ctors -

		/// <summary>
		/// Initializes a new instance of the <see cref="PenaltyRequestRepository" /> class.
		/// </summary>
		public PenaltyRequestRepository(string connectionString, Languages language)
			: base(connectionString, language)
		{
			// The context is created once per repository instance and every method below shares
			// it, so entities that one call loads as tracked stay attached for later calls on the
			// same instance until Dispose runs.
			_dbContext = new WorkFlowEntities(connectionString);
		}
		#endregion

		#region - Dispose -

		/// <summary>
		/// Becomes true after the first Dispose call, so any later call skips releasing the context
		/// a second time.
		/// </summary>
		private bool _disposed;
		/// <summary>
		/// Owned by this repository. Dispose(true) is the only place that releases it.
		/// </summary>
		private readonly WorkFlowEntities _dbContext;

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Releasing is guarded by the flag, so repeated Dispose calls release the context only
			// once.
			if (!_disposed)
			{
				// Only the explicit path, where disposing is true, releases the context. With
				// false, nothing is released here.
				if (disposing)
				{
					_dbContext.Dispose();
				}
			}
			// Set on both paths, so a Dispose(false) call also marks the instance as disposed and
			// blocks a later release of the context.
			_disposed = true;
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{
			// Releases the context first, then tells the garbage collector not to finalize this
			// object.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Gets all Penalties Request.
		/// </summary>
		/// <returns></returns>
		public PagingResult<PenaltyRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
		{
			// Without a sort from the caller, results are ordered newest CreationDate first. The
			// default is written into the caller's PagingRequest, so the caller sees it
			// afterwards.
			if (pagingRequest.Sort == null)
			{
				pagingRequest.Sort = new[] { new SortObject() { ColumnName = "CreationDate", SortDirection = SortDirection.Descending } };
			}

			// The count runs on the entity query before projection. A count of zero returns an
			// empty PagingResult without building the projected query or paging it.
			var resultCount = GetPenaltyRequestQueryable(searchModel).Count();
			if (resultCount == 0) return new PagingResult<PenaltyRequestModel>();

			// The count already taken is passed to ToPagingResult together with the paging request
			// and its sort.
			return GetAllQueryable(searchModel).ToPagingResult(pagingRequest, resultCount);
		}
		/// <summary>
		/// Gets all Penalties Request with out Paging.
		/// </summary>
		/// <returns></returns>
		public List<PenaltyRequestModel> GetAll(RequestSearch searchModel)
		{
			// Runs the same projection as the paged overload but returns every matching row, in
			// the CreationDate-descending order set by GetPenaltyRequestQueryable.
			return GetAllQueryable(searchModel).ToList();
		}

		/// <summary>
		/// Builds a query without running it; nothing reaches the database until the caller
		/// enumerates or counts the result. Each LanguageId test becomes part of the SQL: a
		/// LanguageId of 1 picks the Arabic columns, and any other value picks the English ones.
		/// </summary>
		public IQueryable<PenaltyRequestModel> GetAllQueryable(RequestSearch searchModel)
		{
			// Reads the DisplayUserName flag of request type 13 once, before the query. A value of
			// 0 takes the pending signer's name from the signer's employee record; any other value
			// takes it from the security user record. If the type row is missing, FirstOrDefault
			// gives 0.
			byte displayUserName = this._dbContext.WF_RequestType.Where(p => p.RequestTypeId == 13).Select(p => p.DisplayUserName).FirstOrDefault();
			// Starts from the filtered, visibility-limited and ordered entity query, so the
			// projection below only shapes the rows.
			var lstPenaltyRequests = GetPenaltyRequestQueryable(searchModel);
			// HaveAnyApproval is true when any signature is Approved or Refused. A null Closed
			// becomes false. PendingUserName stays empty unless DepartmentApproval is 0; it then
			// takes the first signature with Turn 0 and Approved 0. TrackCanceledExist is true
			// when another penalty request names this one in its CancelRequestNumber.
			var requests = lstPenaltyRequests.Select(p => new PenaltyRequestModel()
			{
				PenaltyRequestCode = p.PenaltyRequestCode,
				EmployeeCode = p.EmployeeCode,
				EmployeeName = (int)LanguageId == 1 ? p.Employees.Arabic_Name : p.Employees.Name,
				PenaltyDate = p.PenaltyDate,
				CreationDate = p.CreationDate,
				CreatedBy = p.CreatedBy,
				PenaltyName = (int)LanguageId == 1 ? p.PenaltiesList.Arabic_Name : p.PenaltiesList.Name,
				Comment = p.Comment,
				InvestigationRequired = p.InvestigationRequired,
				DepartmentApproval = p.DepartmentApproval,
				DepartmentApprovalName = (int)LanguageId == 1 ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
				HRApprovalName = (int)LanguageId == 1 ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
				HaveAnyApproval = p.WF_PenaltyRequestSignature.Any(s => s.Approved == (byte?)Request_Status.Approved || s.Approved == (byte?)Request_Status.Refused),
				Closed = p.Closed ?? false,
				MainType = p.MainType,
				PendingUserName = p.DepartmentApproval != 0 ? string.Empty : p.WF_PenaltyRequestSignature.Where(w => w.Turn == 0 && w.Approved == 0).Select(m =>
						(int)LanguageId == 1 ? (displayUserName == 0 ? m.SecurityUser.Employee.Arabic_Name : m.SecurityUser.Arabic_Name) : (displayUserName == 0 ? m.SecurityUser.Employee.Name : m.SecurityUser.Name)).FirstOrDefault(),
				TrackCanceledExist = this._dbContext.WF_PenaltyRequest.Any(x => x.CancelRequestNumber == (int)p.PenaltyRequestCode)
			}
			);
			return requests;
		}

		/// <summary>
		/// Every path ends with the same visibility filter. A request is kept only when its
		/// employee is the searching user's own employee code or a code linked to that user in
		/// SecurityUserEmployees.
		/// </summary>
		private IQueryable<WF_PenaltyRequest> GetPenaltyRequestQueryable(RequestSearch search)
		{
			// Both subqueries stay IQueryable, so the Contains checks below are translated into
			// subqueries in the same SQL statement instead of first loading the codes into memory.
			var secUser = _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == search.SrchUserId).
								   Select(p => p.EmployeeCode).AsQueryable();
			var secUserEmployees = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).
								   Select(p => p.EmployeeCode).AsQueryable();
			// The result gets no filter of its own when IsQuickSearch is true but the quick-search
			// text is empty. Only the visibility filter and the ordering are then applied.
			var lstPenaltyRequests = _dbContext.WF_PenaltyRequest.AsQueryable();

			// Advanced search passes each optional filter to WhereIf together with the HasValue or
			// non-empty test on its search field. The department-status Where is unconditional:
			// when DeptPending, DeptAccepted and DeptRefused are all false, no row passes. Setting
			// only DeptPending keeps rows whose DepartmentApproval is 0.
			if (!search.IsQuickSearch)
			{
				// The two signature-date filters are separate Any checks. A request matches when
				// one signature is on or after the from date and another, possibly different,
				// signature is on or before the to date.
				lstPenaltyRequests = lstPenaltyRequests.WhereIf(search.SrchFromDate.HasValue, p => p.CreationDate >= search.SrchFromDate)
												   .WhereIf(search.SrchToDate.HasValue, p => p.CreationDate <= search.SrchToDate)
												   .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
												   .Where(p => secUserEmployees.Contains(p.EmployeeCode) || secUser.Contains(p.EmployeeCode))
												   .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeCode == search.SrchEmployeeId)
												   .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.Employees.SectionCode == search.SrchSection)
												   .WhereIf(!string.IsNullOrEmpty(search.SrchDivision), p => p.Employees.DivisionCode == search.SrchDivision)
												   .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.Employees.DepartmentCode == search.SrchDepartment)
												   .Where(p => (search.DeptPending && p.DepartmentApproval == 0)
												   || (search.DeptAccepted && p.DepartmentApproval == 1)
												   || (search.DeptRefused && p.DepartmentApproval == 2))
												   .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.WF_PenaltyRequestSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
												   .WhereIf(search.SrchSignatureToDate.HasValue, p => p.WF_PenaltyRequestSignature.Any(x => x.SignatureDate <= search.SrchSignatureToDate));

			}
			else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
			{
				// Quick search replaces every advanced filter. It runs only when the text is
				// non-empty.
				lstPenaltyRequests = ApplayQuickSearch(search, lstPenaltyRequests);

			}
			// The ordering is applied last, so both GetAll overloads and the paging get
			// newest-created requests first unless ToPagingResult applies its own sort.
			lstPenaltyRequests = lstPenaltyRequests
											.Where(p => secUserEmployees.Contains(p.EmployeeCode) || secUser.Contains(p.EmployeeCode))
											.OrderByDescending(x => x.CreationDate);

			return lstPenaltyRequests;
		}

		/// <summary>
		/// Matches one free-text value against employee, section, status and penalty fields, and
		/// against the penalty and creation days.
		/// </summary>
		private IQueryable<WF_PenaltyRequest> ApplayQuickSearch(RequestSearch search, IQueryable<WF_PenaltyRequest> lstPenaltyRequests)
		{

			// The same text is also tried as a date. The two day comparisons below use the parsed
			// value, and DbFunctions.TruncateTime drops the time, so a request created at any hour
			// of that day matches.
			DateTime? DateNewFromat = Base.CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
			// One matching field is enough. Names and status texts use substring matching, but
			// employee code, section code and penalty code must equal the whole text. For example,
			// "12" finds employee 12 but not employee 123.
			lstPenaltyRequests = lstPenaltyRequests.Where(p => p.Employees.Arabic_Name.Contains(search.SrchQuickSearch)
				|| p.Employees.Name.Contains(search.SrchQuickSearch)
				|| p.EmployeeCode.ToString() == search.SrchQuickSearch
				|| p.Employees.SectionCode == search.SrchQuickSearch
				|| p.Employees.Section.Name.Contains(search.SrchQuickSearch)
				|| p.Employees.Section.Arabic_Name.Contains(search.SrchQuickSearch)
				|| p.DepartmentApprovalStatus.RequestStatusName.Contains(search.SrchQuickSearch)
				|| p.DepartmentApprovalStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch)
				|| p.PenaltiesList.Name.Contains(search.SrchQuickSearch)
				|| p.PenaltiesList.Arabic_Name.Contains(search.SrchQuickSearch)
				|| p.PenaltiesList.PenaltyCode.ToString() == search.SrchQuickSearch
				|| DbFunctions.TruncateTime(p.PenaltyDate) == DateNewFromat
				|| DbFunctions.TruncateTime(p.CreationDate) == DateNewFromat).AsQueryable();
			return lstPenaltyRequests;
		}

		/// <summary>
		/// Gets the by IDZ.
		/// </summary>
		/// <param name="idz">The idz.</param>
		/// <returns></returns>
		public List<PenaltyRequestModel> GetByIdz(List<int> idz)
		{
			// Loads all requests whose codes are in the list and maps them with AutoMapper. Codes
			// with no request are skipped, a repeated code yields its row once, and an empty list
			// gives an empty result.
			return
				Mapper.Map<List<WF_PenaltyRequest>, List<PenaltyRequestModel>>
				(_dbContext.WF_PenaltyRequest.Where(p => idz.Contains(p.PenaltyRequestCode)).ToList());
		}

		/// <summary>
		/// Gets the by id.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public PenaltyRequestModel GetById(int id)
		{
			// Single throws when no request has this id. WF_Track is loaded eagerly because its
			// name is read below, and signatures are included for the mapping.
			var penaltyRequest = _dbContext.WF_PenaltyRequest.Include(p => p.WF_Track)
													   .Include(p => p.WF_PenaltyRequestSignature)
													   .Single(p => p.PenaltyRequestCode == id);
			var model = Mapper.Map<WF_PenaltyRequest, PenaltyRequestModel>(penaltyRequest); 

			// Files are looked up by request id and type code 13, the same filter Edit and Delete
			// use. Only the four listed file fields are copied.
			model.RequestsFiles = _dbContext.WF_RequestsFile.Where(w => w.RequestId == model.PenaltyRequestCode && w.RequestTypeCode == 13)
												   .Select(s => new RequestsFileModel
												   {
													   RequestFileCode = s.RequestFileCode,
													   RequestId = s.RequestId,
													   FileName = s.FileName,
													   RequestTypeCode = s.RequestTypeCode
												   }).ToList();
			
			// Requires the request to have a track. LanguageId Arabic gives the Arabic track name;
			// any other language gives the English one.
			model.TrackName = LanguageId == Languages.Arabic ? penaltyRequest.WF_Track.TrackName : penaltyRequest.WF_Track.TrackNameEn;

			return model;
		}

		/// <summary>
		/// Loads the request with its signatures and maps it, without the track name or file list
		/// that GetById adds.
		/// </summary>
		public PenaltyRequestModel GetByIdForLogData(int id)
		{
			var penaltyRequest = _dbContext.WF_PenaltyRequest
				.Include(p => p.WF_PenaltyRequestSignature)
				.Single(p => p.PenaltyRequestCode == id);
			var model = Mapper.Map<WF_PenaltyRequest, PenaltyRequestModel>(penaltyRequest);
			return model;
		}

		public int GetByEmployeeCodeByRequest(int id)
		{
			// Returns 0, the default int, when no request has this id.
			return _dbContext.WF_PenaltyRequest.Where(p => p.PenaltyRequestCode == id).Select(p => p.EmployeeCode).FirstOrDefault();

		}

		/// <summary>
		/// Adds the specified penaltyRequest.
		/// </summary>
		/// <param name="model">The penaltyRequest.</param>
		/// <returns></returns>
		public int Add(PenaltyRequestModel model)
		{
			#region - Save Penalty Request -
			// The new entity comes from the model through AutoMapper, so any PenaltyRepeat sent by
			// the caller is overwritten below.
			WF_PenaltyRequest penaltyRequest = Mapper.Map<PenaltyRequestModel, WF_PenaltyRequest>(model);
			// Single throws when the WFPenaltyRepeatDuration key is missing or duplicated, and
			// Convert.ToInt32 throws when its value is not a whole number.
			string penaltyRepeatDuration = _dbContext.ConfigParameters.Single(p => p.ConfigKey == "WFPenaltyRepeatDuration").ConfigValue;
			// The window runs back from the penalty date by the configured number of months. With
			// 6, it covers the six months before the penalty date up to that date, both ends
			// included.
			var fromDate = penaltyRequest.PenaltyDate.AddMonths(Convert.ToInt32(penaltyRepeatDuration) * -1);
			// The repeat number is one more than the approved requests for the same penalty and
			// employee in the window. Two such requests give 3. The new request is not saved yet,
			// so it cannot count itself.
			penaltyRequest.PenaltyRepeat = (_dbContext.WF_PenaltyRequest
											  .Where(p => p.DepartmentApproval == (byte)Request_Status.Approved)
											  .Where(p => p.PenaltyDate >= fromDate && p.PenaltyDate <= penaltyRequest.PenaltyDate)
											  .Where(p => p.PenaltyCode == penaltyRequest.PenaltyCode)
											  .Where(p => p.EmployeeCode == penaltyRequest.EmployeeCode)
											  .Count()) + 1;

			_dbContext.WF_PenaltyRequest.Add(penaltyRequest);
			// The request is saved before its files so that its stored PenaltyRequestCode is
			// available to set as RequestId on each file.
			OperationResult = _dbContext.SaveChanges();
			#endregion

			#region - Save Request Files -
			// With no files, the second save is skipped and OperationResult keeps the result of
			// the request save.
			if (model.RequestsFiles != null && model.RequestsFiles.Count > 0)
			{
				var penaltyfile = Mapper.Map<List<RequestsFileModel>, List<WF_RequestsFile>>(model.RequestsFiles);
				// Links every mapped file to the saved request before adding them all in one
				// second save.
				penaltyfile.ForEach(p => p.RequestId = penaltyRequest.PenaltyRequestCode);
				_dbContext.WF_RequestsFile.AddRange(penaltyfile);
				OperationResult = _dbContext.SaveChanges();
			}
			#endregion

			return penaltyRequest.PenaltyRequestCode;
		}

		/// <summary>
		/// Edits the specified penaltyRequest.
		/// </summary>
		/// <param name="model">The penaltyRequest.</param>
		public void Edit(PenaltyRequestModel model)
		{
			// Uses the same window and count as Add but leaves out the edited request itself, so
			// its own approved row does not raise its repeat number.
			string penaltyRepeatDuration = _dbContext.ConfigParameters.Single(p => p.ConfigKey == "WFPenaltyRepeatDuration").ConfigValue;
			var fromDate = model.PenaltyDate.AddMonths(Convert.ToInt32(penaltyRepeatDuration) * -1);
			model.PenaltyRepeat = _dbContext.WF_PenaltyRequest
											  .Where(p => p.DepartmentApproval == (byte)Request_Status.Approved)
											  .Where(p => p.PenaltyRequestCode != model.PenaltyRequestCode)//Don't Include Self
											  .Where(p => p.PenaltyDate >= fromDate && p.PenaltyDate <= model.PenaltyDate)
											  .Where(p => p.PenaltyCode == model.PenaltyCode)
											  .Where(p => p.EmployeeCode == model.EmployeeCode)
											  .Count() + 1;

			#region - Update Penalty Request -
			// Single throws when the edited request does not exist.
			WF_PenaltyRequest penaltyRequestModel = _dbContext.WF_PenaltyRequest.Single(p => p.PenaltyRequestCode == model.PenaltyRequestCode);
			// SetValues copies every model property whose name matches an entity property onto the
			// tracked entity, including the PenaltyRepeat just computed.
			_dbContext.Entry(penaltyRequestModel).CurrentValues.SetValues(model);
			#endregion

			#region - Update Penalties File -
			// Existing type-13 files are removed and the model's list is added again, so
			// afterwards the stored files match the model. A null or empty model list removes them
			// all.
			var requestsFiles = _dbContext.WF_RequestsFile.Where(p => p.RequestId == model.PenaltyRequestCode && p.RequestTypeCode == 13).ToList();
			if (requestsFiles != null && requestsFiles.Count > 0)
			{
				_dbContext.WF_RequestsFile.RemoveRange(requestsFiles);
			}

			if (model.RequestsFiles != null && model.RequestsFiles.Count > 0)
			{
				var PenaltyRequest = Mapper.Map<List<RequestsFileModel>, List<WF_RequestsFile>>(model.RequestsFiles);
				PenaltyRequest.ForEach(p => p.RequestId = penaltyRequestModel.PenaltyRequestCode);
				_dbContext.WF_RequestsFile.AddRange(PenaltyRequest);
			}
			#endregion

			// Change detection runs over all tracked entries before one SaveChanges writes the
			// update, the removals and the additions together.
			_dbContext.ChangeTracker.DetectChanges();
			OperationResult = _dbContext.SaveChanges();
			// SaveChanges returns 0 when nothing changed. OperationResult is raised to 1 so that
			// an edit changing nothing does not leave 0.
			if (OperationResult == 0) OperationResult = 1;
		}

		/// <summary>
		/// Deletes the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		public void Delete(int id)
		{
			//Delete Penalty Request
			var penaltyRequest = _dbContext.WF_PenaltyRequest
										  .Include(p => p.WF_PenaltyRequestSignature)
										  .Single(p => p.PenaltyRequestCode == id);
			// When MainType is 1, the request named by this one's CancelRequestNumber is reopened
			// by setting its Closed to false. If no such request exists, nothing is reopened.
			if (penaltyRequest.MainType == 1)
			{
				var oldTrack = _dbContext.WF_PenaltyRequest.SingleOrDefault(p => p.PenaltyRequestCode == penaltyRequest.CancelRequestNumber);
				if (oldTrack != null)
				{
					oldTrack.Closed = false;
					_dbContext.Entry(oldTrack).State = EntityState.Modified;
				}
			}
			// Signatures and type-13 files are removed along with the request. Single above throws
			// when the id does not exist.
			_dbContext.WF_PenaltyRequestSignature.RemoveRange(penaltyRequest.WF_PenaltyRequestSignature);

			List<WF_RequestsFile> requestsFile = _dbContext.WF_RequestsFile.Where(p => p.RequestId == id && p.RequestTypeCode == 13).ToList();
			if (requestsFile != null && requestsFile.Count > 0)
			{
				_dbContext.WF_RequestsFile.RemoveRange(requestsFile);
			}

			_dbContext.WF_PenaltyRequest.Remove(penaltyRequest);

			// One SaveChanges applies the reopening and all removals together.
			OperationResult = _dbContext.SaveChanges();
		}

		public int CancelPenaltyRequest(PenaltyRequestModel model)
		{
			// Stores the cancellation as a new request row mapped from the model. Unlike Add, it
			// does not compute a repeat number or save files.
			var penaltyRequest = Mapper.Map<PenaltyRequestModel, WF_PenaltyRequest>(model);
			_dbContext.WF_PenaltyRequest.Add(penaltyRequest);
			OperationResult = _dbContext.SaveChanges();
			return penaltyRequest.PenaltyRequestCode;
		}

		public PenaltyRequestModel GetDetails(int id)
		{
			// Builds the whole detail model, including its file list, in one projected query.
			// SingleOrDefault gives null for an unknown id, and UpdateDiscount then reads the
			// result directly, so callers are expected to pass an existing id.
			var request = _dbContext.WF_PenaltyRequest.Where(p => p.PenaltyRequestCode == id)
				.Select(p => new PenaltyRequestModel
				{
					EmployeeCode = p.EmployeeCode,
					PenaltyRequestCode = p.PenaltyRequestCode,
					EmployeeName = (int)LanguageId == 1 ? p.Employees.Arabic_Name : p.Employees.Name,
					EmployeeDepartment = p.Employees.DepartmentCode,
					PenaltyDate = p.PenaltyDate,
					PenaltyDateHijri = p.PenaltyDateHijri,
					PenaltyName = (int)LanguageId == 1 ? p.PenaltiesList.Arabic_Name : p.PenaltiesList.Name,
					Comment = p.Comment,
					CreatorName = (int)LanguageId == 1 ? p.CreatorUser.Arabic_Name : p.CreatorUser.Name,
					CreationDate = p.CreationDate,
					CreationDateHijri = p.CreationDateHijri,
					CreatedBy = p.CreatedBy,
					MainType = p.MainType,
					DepartmentApprovalName = (int)LanguageId == 1 ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
					HRApprovalName = (int)LanguageId == 1 ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
					HRApprovalUserName = (int)LanguageId == 1 ? p.HRApprovalUser.Arabic_Name : p.HRApprovalUser.Name,
					HRApprovalDate = p.HRApprovalDate,
					HRApprovalDateHijri = p.HRApprovalDateHijri,
					HRApprovalComment = p.HRApprovalComment,
					HaveAnyApproval = p.WF_PenaltyRequestSignature.Any(s => s.Approved == (byte)Request_Status.Approved || s.Approved == (byte)Request_Status.Refused),
					PenaltyCode = p.PenaltyCode,
					PenaltyRepeat = p.PenaltyRepeat,
					DiscountByDay = p.DiscountByDay,
					DiscountByValue = p.DiscountByValue,
					MovePenaltyToNextMonth = p.MovePenaltyToNextMonth,
					DiscountByDayNextMonth = p.DiscountByDayNextMonth,
					DiscountByValueNextMonth = p.DiscountByValueNextMonth,
					TrackIsOrdered = p.WF_Track.IsOrdered,
					RequestsFiles = _dbContext.WF_RequestsFile.Where(w => w.RequestId == p.PenaltyRequestCode && w.RequestTypeCode == 13)
						.Select(s => new RequestsFileModel
						{
							RequestFileCode = s.RequestFileCode,
							RequestId = s.RequestId,
							FileName = s.FileName,
							RequestTypeCode = s.RequestTypeCode
						}).ToList(),
				}).SingleOrDefault();
			UpdateDiscount(request);
			return request;
		}

		/// <summary>
		/// Changes only the returned model and never saves. It acts only when both discounts are
		/// null. A fixed AmountValue above 0 becomes DiscountByValue. Otherwise the day discount
		/// comes from the penalty defaults by repeat: 1 uses Amount1, 2 uses Amount2, 3 uses
		/// Amount3, and any other repeat, such as 5, or a null repeat uses Amount4.
		/// </summary>
		private void UpdateDiscount(PenaltyRequestModel request)
		{
			if (!request.DiscountByDay.HasValue)
			{
				if (!request.DiscountByValue.HasValue)
				{
					// Single throws unless exactly one penalty list row has the request's penalty
					// code.
					var getDefaultValue = _dbContext.PenaltiesList.Single(p => p.PenaltyCode == request.PenaltyCode);
					if (getDefaultValue.AmountValue.HasValue && getDefaultValue.AmountValue > 0)
					{
						request.DiscountByValue = (decimal?)getDefaultValue.AmountValue;
						request.DiscountByDay = null;
					}
					else
					{
						request.DiscountByValue = null;
						if (request.PenaltyRepeat.HasValue)
						{
							switch (request.PenaltyRepeat)
							{
								case 1: request.DiscountByDay = getDefaultValue.Amount1 == null ? (decimal?)null : (decimal)getDefaultValue.Amount1; break;
								case 2: request.DiscountByDay = getDefaultValue.Amount2 == null ? (decimal?)null : (decimal)getDefaultValue.Amount2; break;
								case 3: request.DiscountByDay = getDefaultValue.Amount3 == null ? (decimal?)null : (decimal)getDefaultValue.Amount3; break;
								default: request.DiscountByDay = getDefaultValue.Amount4 == null ? (decimal?)null : (decimal)getDefaultValue.Amount4; break;
							}
						}
						else
						{
							request.DiscountByDay = getDefaultValue.Amount4 == null ? (decimal?)null : (decimal)getDefaultValue.Amount4;
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the written discount against the default amounts of the penalty.
		/// </summary>
		/// <returns></returns>
		/// <summary>
		/// CheckDiscount for a penalty code held as an int.
		/// </summary>
		public bool CheckDiscount(decimal? DiscountByDay, decimal? DiscountByValue, int? PenaltyCode, int? PenaltyRepeatType, ref string msg, ref double AmountValue)
		{
			// Converts the int penalty code to short? and delegates. A null code stays null.
			return CheckDiscount(DiscountByDay, DiscountByValue, (short?)PenaltyCode, PenaltyRepeatType, ref msg, ref AmountValue);
		}

		/// <summary>
		/// Returns false and fills msg when a written discount exceeds the penalty's default.
		/// AmountValue is set to the default that was compared, whether the check passes or fails.
		/// </summary>
		public bool CheckDiscount(decimal? DiscountByDay, decimal? DiscountByValue, short? PenaltyCode, int? PenaltyRepeatType, ref string msg, ref double AmountValue)
		{

			// Single throws unless exactly one penalty list row has this code.
			var getDefaultValue = _dbContext.PenaltiesList.Single(p => p.PenaltyCode == PenaltyCode);

			// The value check runs first, with null on either side counting as 0. A
			// DiscountByValue of 150 against an AmountValue of 100 fails; 100 against 100 passes.
			if (Convert.ToDouble(DiscountByValue.GetValueOrDefault()) > getDefaultValue.AmountValue.GetValueOrDefault())
			{
				msg = string.Format(PenaltyRequestRes.ValueOfTheWrittenPenaltyIsGreate, DiscountByValue, getDefaultValue.AmountValue);
				AmountValue = getDefaultValue.AmountValue.GetValueOrDefault();
				return false;
			}
			else
			{
				AmountValue = getDefaultValue.AmountValue.GetValueOrDefault();
			}


			// The day check runs only when DiscountByDay has a value. Repeat types 1 to 4 pick
			// Amount1 to Amount4. Any other or null type skips the check and returns true, with
			// AmountValue left at the fixed amount.
			if (DiscountByDay.HasValue)
			{
				if (PenaltyRepeatType.GetValueOrDefault() == 1)
				{
					// A lifted comparison with a null default amount is false, so a missing
					// Amount1 never fails the check. The same holds for the three branches below.
					if (DiscountByDay > (decimal?)getDefaultValue.Amount1)
					{
						msg = string.Format(PenaltyRequestRes.ValueOfTheWrittenPenaltyIsGreate, DiscountByDay, getDefaultValue.Amount1);
						AmountValue = getDefaultValue.Amount1.GetValueOrDefault();
						return false;
					}
					else
					{
						AmountValue = getDefaultValue.Amount1.GetValueOrDefault();
					}
				}
				else if (PenaltyRepeatType.GetValueOrDefault() == 2)
				{
					if (DiscountByDay > (decimal?)getDefaultValue.Amount2)
					{
						msg = string.Format(PenaltyRequestRes.ValueOfTheWrittenPenaltyIsGreate, DiscountByDay, getDefaultValue.Amount2);
						AmountValue = getDefaultValue.Amount2.GetValueOrDefault();
						return false;
					}
					else
					{
						AmountValue = getDefaultValue.Amount2.GetValueOrDefault();
					}

				}
				else if (PenaltyRepeatType.GetValueOrDefault() == 3)
				{
					if (DiscountByDay > (decimal?)getDefaultValue.Amount3)
					{
						msg = string.Format(PenaltyRequestRes.ValueOfTheWrittenPenaltyIsGreate, DiscountByDay, getDefaultValue.Amount3);
						AmountValue = getDefaultValue.Amount3.GetValueOrDefault();
						return false;
					}
					else
					{
						AmountValue = getDefaultValue.Amount3.GetValueOrDefault();
					}
				}
				else if (PenaltyRepeatType.GetValueOrDefault() == 4)
				{
					if (DiscountByDay > (decimal?)getDefaultValue.Amount4)
					{
						msg = string.Format(PenaltyRequestRes.ValueOfTheWrittenPenaltyIsGreate, DiscountByDay, getDefaultValue.Amount4);
						AmountValue = getDefaultValue.Amount4.GetValueOrDefault();
						return false;
					}
					else
					{
						AmountValue = getDefaultValue.Amount4.GetValueOrDefault();
					}
				}


			}
			return true;
		}

		

		/// <summary>
		/// Gets the penaltyRequest details.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public PenaltyRequestReportModel GetReportDetails(int id)
		{
			// Single throws when no request has this id. The discount, location, signature and
			// name fields are filled in afterwards on the projected model.
			PenaltyRequestReportModel request = _dbContext.WF_PenaltyRequest
		   .Include(p => p.Employees)
		   .Where(p => p.PenaltyRequestCode == id)
		   .Select(p => new PenaltyRequestReportModel
		   {
			   EmployeeCode = p.EmployeeCode,
			   EmployeeName = LanguageId == Languages.Arabic ? p.Employees.Arabic_Name : p.Employees.Name ,
			   LocationCode = p.Employees.LocationCode,
			   EmployeeDepartment = p.Employees.DepartmentCode,
			   PenaltyDate = p.PenaltyDate,
			   PenaltyDateHijri = p.PenaltyDateHijri,
			   PenaltyName = LanguageId == Languages.Arabic ? p.PenaltiesList.Arabic_Name : p.PenaltiesList.Name , 
			   Comment = p.Comment,
			   Closed = p.Closed,
			   TrackCode = p.TrackCode,
			   CreatorName = LanguageId == Languages.Arabic ? p.CreatorUser.Arabic_Name : p.CreatorUser.Name ,
			   CreationDate = p.CreationDate,
			   CreationDateHijri = p.CreationDateHijri,
			   DepartmentApprovalName = LanguageId == Languages.Arabic ? p.DepartmentApprovalStatus.RequestStatusName : p.DepartmentApprovalStatus.RequestStatusNameEn,
			   HRApprovalName = LanguageId == Languages.Arabic ? p.HRApprovalStatus.RequestStatusName : p.HRApprovalStatus.RequestStatusNameEn,
			   HRApprovalUserName = LanguageId == Languages.Arabic ? p.HRApprovalUser.Arabic_Name : p.HRApprovalUser.Name ,
			   HRApprovalDate = p.HRApprovalDate,
			   HRApprovalDateHijri = p.HRApprovalDateHijri,
			   HRApprovalComment = p.HRApprovalComment,
			   PenaltyCode = p.PenaltyCode,
			   PenaltyRepeat = p.PenaltyRepeat,
			   DiscountByDay = p.DiscountByDay,
			   DiscountByValue = p.DiscountByValue,
			   MovePenaltyToNextMonth = p.MovePenaltyToNextMonth,
			   DiscountByDayNextMonth = p.DiscountByDayNextMonth,
			   DiscountByValueNextMonth = p.DiscountByValueNextMonth,
		   }).Single();
			
			
			#region - Get Employee Position/ Location/ Citiy -

			// The employee row is read again to reach the position, location and city codes. Each
			// lookup below uses ?. on its result, so a missing position, location or city leaves
			// both language fields null.
			var employeeRequest = _dbContext.Employees.FirstOrDefault(p => p.EmployeeCode == request.EmployeeCode);

			var Postions = _dbContext.Positions.Where(p => p.PositionCode == employeeRequest.PositionCode);
			var employeePostion = Postions.Select(p => new { Arabic_Name = p.Arabic_Name, Name = p.Name }).FirstOrDefault();
			request.Position = employeePostion?.Name;
			request.PositionAR = employeePostion?.Arabic_Name;

			var employeeLocation = _dbContext.Locations.Where(p => p.LocationCode == employeeRequest.LocationCode)
				.Select(p => new { Arabic_Name = p.Arabic_Name, Name = p.Name }).FirstOrDefault();
			request.locationEn = employeeLocation?.Name;
			request.locationAr = employeeLocation?.Arabic_Name;

			var employeeCitiy = _dbContext.Cities.Where(p => p.CityCode == employeeRequest.CityCode)
				.Select(p => new { Arabic_Name = p.Arabic_Name, Name = p.Name }).FirstOrDefault();
			request.Citiy = employeeCitiy?.Name;
			request.CitiyAR = employeeCitiy?.Arabic_Name;
			#endregion


			#region - Get Penalty Discount By Penalty Repeat -

			// Fills missing discounts with the same rules as UpdateDiscount: both must be null, a
			// positive fixed amount wins, and otherwise Amount1 to Amount4 are picked by repeat,
			// with Amount4 for other or null repeats. As there, nothing is saved.
			if (!request.DiscountByDay.HasValue)
			{
				if (!request.DiscountByValue.HasValue)
				{
					var getDefaultValue = _dbContext.PenaltiesList.Single(p => p.PenaltyCode == request.PenaltyCode);
					if (getDefaultValue.AmountValue.HasValue && getDefaultValue.AmountValue > 0)
					{
						request.DiscountByValue = (decimal?)getDefaultValue.AmountValue;
						request.DiscountByDay = null;
					}
					else
					{
						request.DiscountByValue = null;
						if (request.PenaltyRepeat.HasValue)
						{
							switch (request.PenaltyRepeat)
							{
								case 1: request.DiscountByDay = getDefaultValue.Amount1 == null ? (decimal?)null : (decimal)getDefaultValue.Amount1; break;
								case 2: request.DiscountByDay = getDefaultValue.Amount2 == null ? (decimal?)null : (decimal)getDefaultValue.Amount2; break;
								case 3: request.DiscountByDay = getDefaultValue.Amount3 == null ? (decimal?)null : (decimal)getDefaultValue.Amount3; break;
								default: request.DiscountByDay = getDefaultValue.Amount4 == null ? (decimal?)null : (decimal)getDefaultValue.Amount4; break;
							}
						}
						else
						{
							request.DiscountByDay = getDefaultValue.Amount4 == null ? (decimal?)null : (decimal)getDefaultValue.Amount4;
						}
					}

				}
			}


			#endregion


			#region - Get Signatures - 

			// Convert.ToBoolean gives false for a null string, so a missing WFUseSignatureReports
			// key turns signatures off. Text other than true or false throws.
			bool useSignatureReports = Convert.ToBoolean(_dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFUseSignatureReports").Select(a => a.ConfigValue).FirstOrDefault());

			if (useSignatureReports)
			{
				// Signatures are loaded only when the request's DepartmentApproval is 1; otherwise
				// the list is empty and every signature slot stays unset. No ordering is applied,
				// so each signature's slot follows the order the database returns.
				var leaveRequestSignature = _dbContext.WF_PenaltyRequestSignature.Where(p => p.PenaltyRequestCode == id && p.WF_PenaltyRequest.DepartmentApproval == 1).ToList();
				// A second repository on the same connection string and language supplies the
				// signer's image, names and user type.
				SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, LanguageId);

				for (int i = 0; i < leaveRequestSignature.Count; i++)
				{
					byte[] SignatureImageData = null;
					int UserCode = leaveRequestSignature[i].UserCode;
					var SignatureImage = securityUserRepository.GetSignatureImageById(UserCode);
					var SignatureUserName = securityUserRepository.GetSignatureUserNameById(UserCode);

					var UserTypeCode = leaveRequestSignature[i].UserTypeCode;
					// When the signature row has no user type, the signer's type comes from the
					// security user repository.
					if (!UserTypeCode.HasValue)
					{
						UserTypeCode = securityUserRepository.GetUserTypeId(UserCode);
					}
					string SignatureUserTypeName;
					string SignatureUserTypeNameAr;
					string SignatureUserEn, SignatureUserAr;

					// If any of the four lookups throws, all four names become empty.
					// SignatureUserName, read before the try, keeps its value.
					try
					{
						SignatureUserTypeName = securityUserRepository.GetSignatureUserTypeNameById(UserTypeCode);
						SignatureUserTypeNameAr = securityUserRepository.GetSignatureUserTypeNameArById(UserTypeCode);
						SignatureUserEn = securityUserRepository.GetSignatureUserNameEnById(UserCode);
						SignatureUserAr = securityUserRepository.GetSignatureUserNameArById(UserCode);
					}
					catch (Exception)
					{
						SignatureUserTypeName = string.Empty;
						SignatureUserTypeNameAr = string.Empty;
						SignatureUserEn = string.Empty;
						SignatureUserAr = string.Empty;
					}

					// Only the text after the first comma is decoded as Base64, so a prefix such
					// as "data:image/png;base64," is dropped. Without a comma, IndexOf gives -1
					// and decoding starts at 0. The image is scaled to 130 by 100 pixels and
					// turned into bytes by ImageConverter.
					if (!string.IsNullOrEmpty(SignatureImage))
					{
						MemoryStream ms = new MemoryStream(Convert.FromBase64String(SignatureImage.Substring(SignatureImage.IndexOf(',') + 1)));
						Bitmap sigImage = new Bitmap(Image.FromStream(ms), new Size(130, 100));
						sigImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
						SignatureImageData = (byte[])new ImageConverter().ConvertTo(sigImage, typeof(byte[]));
						sigImage.Dispose();
						ms.Close();
					}

					// Signature i fills slot i + 1, so at most seven slots, Sig1 to Sig7, are
					// filled and any further signatures are ignored. The image is set only when
					// one exists, but the date and names are set for every filled slot.
					switch (i)
					{
						case 0:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig1 = SignatureImageData;
							request.SigDate1 = leaveRequestSignature[0].SignatureDate;
							request.UserTypeNameSig1 = SignatureUserTypeName;
							request.UserTypeNameArSig1 = SignatureUserTypeNameAr;
							request.UserNameSig1 = SignatureUserName;
							request.UserNameArSig1 = SignatureUserAr;
							request.UserNameEnSig1 = SignatureUserEn;
							break;
						case 1:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig2 = SignatureImageData;
							request.SigDate2 = leaveRequestSignature[1].SignatureDate;
							request.UserTypeNameSig2 = SignatureUserTypeName;
							request.UserTypeNameArSig2 = SignatureUserTypeNameAr;
							request.UserNameSig2 = SignatureUserName;
							request.UserNameArSig2 = SignatureUserAr;
							request.UserNameEnSig2 = SignatureUserEn;
							break;
						case 2:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig3 = SignatureImageData;
							request.SigDate3 = leaveRequestSignature[2].SignatureDate;
							request.UserTypeNameSig3 = SignatureUserTypeName;
							request.UserTypeNameArSig3 = SignatureUserTypeNameAr;
							request.UserNameSig3 = SignatureUserName;
							request.UserNameArSig3 = SignatureUserAr;
							request.UserNameEnSig3 = SignatureUserEn;
							break;
						case 3:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig4 = SignatureImageData;
							request.SigDate4 = leaveRequestSignature[3].SignatureDate;
							request.UserTypeNameSig4 = SignatureUserTypeName;
							request.UserTypeNameArSig4 = SignatureUserTypeNameAr;
							request.UserNameSig4 = SignatureUserName;
							request.UserNameArSig4 = SignatureUserAr;
							request.UserNameEnSig4 = SignatureUserEn;
							break;
						case 4:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig5 = SignatureImageData;
							request.SigDate5 = leaveRequestSignature[4].SignatureDate;
							request.UserTypeNameSig5 = SignatureUserTypeName;
							request.UserTypeNameArSig5 = SignatureUserTypeNameAr;
							request.UserNameSig5 = SignatureUserName;
							request.UserNameArSig5 = SignatureUserAr;
							request.UserNameEnSig5 = SignatureUserEn;
							break;
						case 5:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig6 = SignatureImageData;
							request.SigDate6 = leaveRequestSignature[5].SignatureDate;
							request.UserTypeNameSig6 = SignatureUserTypeName;
							request.UserTypeNameArSig6 = SignatureUserTypeNameAr;
							request.UserNameSig6 = SignatureUserName;
							request.UserNameArSig6 = SignatureUserAr;
							request.UserNameEnSig6 = SignatureUserEn;
							break;
						case 6:
							if (!string.IsNullOrEmpty(SignatureImage))
								request.Sig7 = SignatureImageData;
							request.SigDate7 = leaveRequestSignature[6].SignatureDate;
							request.UserTypeNameSig7 = SignatureUserTypeName;
							request.UserTypeNameArSig7 = SignatureUserTypeNameAr;
							request.UserNameSig7 = SignatureUserName;
							request.UserNameArSig7 = SignatureUserAr;
							request.UserNameEnSig7 = SignatureUserEn;
							break;
					}
				}
			}
			#endregion
			return request;
		}

		public string GetDepartmentName(string departmentCode)
		{
			// Returns the Arabic name whatever LanguageId is, or null when no department has the
			// code.
			return _dbContext.Departments.Where(p => p.DepartmentCode == departmentCode)
				.Select(p => p.Arabic_Name).FirstOrDefault();
		}

		/// <summary>
		/// Returns -1 when another open request exists for the same employee and penalty date,
		/// otherwise 1. Open means HR approval pending, main type Add, not closed and not refused
		/// by the department. When the model has a code, that request is left out, so an edit does
		/// not clash with itself.
		/// </summary>
		public int ValidatePenaltyRequest(PenaltyRequestModel model)
		{
			var countOpenPenalty = _dbContext.WF_PenaltyRequest
				.Where(p => p.EmployeeCode == model.EmployeeCode 
				&& p.PenaltyDate == model.PenaltyDate 
				&& p.HRApproval == (byte)Request_Status.Pending 
				&& p.MainType == (byte)DAL.WorkFlow.RequestMainType.Add 
				&& p.Closed != true 
				&& p.DepartmentApproval != (byte)Request_Status.Refused)
				.Where(p => !model.PenaltyRequestCode.HasValue || p.PenaltyRequestCode != model.PenaltyRequestCode)
				.Count();
			if (countOpenPenalty > 0)
			{
				return -1;
			}

			return 1;
		}

		/// <summary>
		/// Finds the current transaction period from the configured start day. With a start day of
		/// 20, a current day of 10 gives the 20th of last month to the 20th of this month, and a
		/// current day of 25 gives this month's 20th to next month's 20th. The start day must exist
		/// in the current month, because new DateTime throws otherwise.
		/// </summary>
		private DateTime DtBeginDate(out DateTime dtEndDate)
		{
			ConfigParameterRepository configParameterRepository = new ConfigParameterRepository(ConnectionString, this.LanguageId);
			int startPeriodDate = Convert.ToInt32(configParameterRepository.GetById("WFStartPeriodTransaction").ConfigValue);
			int dd = Convert.ToInt32(DateTime.Now.Day);
			DateTime startPeriodeDate;

			if (startPeriodDate > dd)
			{
				startPeriodeDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, startPeriodDate).AddMonths(-1);
				dtEndDate = startPeriodeDate.AddMonths(1);
			}
			else
			{
				startPeriodeDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, startPeriodDate);
				dtEndDate = startPeriodeDate.AddMonths(1);
			}
			return startPeriodeDate;
		}

		/// <summary>
		/// Sums DiscountByDay for the employee's requests that are not closed and whose penalty
		/// date lies in the current period, both ends included. With no rows, or only null
		/// discounts, the sum is null and 0 is returned.
		/// </summary>
		public decimal GetDaysCountPerMonth(int employeeCode)
		{
			DateTime endDateByStartPeriod;
			DateTime startDateByStartPeriod = DtBeginDate(out endDateByStartPeriod);
			DateTime beginDate = startDateByStartPeriod.Date;
			DateTime endDate = endDateByStartPeriod.Date;

			var getDaysCountPerMonth = _dbContext.WF_PenaltyRequest
					 .Where(p => p.EmployeeCode == employeeCode
					   && p.PenaltyDate >= beginDate
					   && p.PenaltyDate <= endDate
					   && p.Closed != true)
					 .Select(p => p.DiscountByDay).Sum();
			return getDaysCountPerMonth.GetValueOrDefault();
		}

		/// <summary>
		/// Same sum as GetDaysCountPerMonth but without the given request, so that request's
		/// current discount is not counted when its new value is added by the caller.
		/// </summary>
		public decimal GetPenalitesDaysCountPerMonth(int employeeCode, int penaltyRequestCode)
		{
			DateTime endDateByStartPeriod;
			DateTime startDateByStartPeriod = DtBeginDate(out endDateByStartPeriod);
			DateTime beginDate = startDateByStartPeriod.Date;
			DateTime endDate = endDateByStartPeriod.Date;

			var getDaysCountPerMonth = _dbContext.WF_PenaltyRequest
					 .Where(p => p.PenaltyRequestCode != penaltyRequestCode
					   && p.EmployeeCode == employeeCode
					   && p.PenaltyDate >= beginDate
					   && p.PenaltyDate <= endDate
					   && p.Closed != true)
					 .Select(p => p.DiscountByDay).Sum();
			return getDaysCountPerMonth.GetValueOrDefault();
		}

		/// <summary>
		/// Adds the new day discount to the employee's other days this period and compares the
		/// total with WFMaximumPenaltiesPerMonth. With a cap of 10, other days 7 and a discount of
		/// 5, the total is 12: 2 days go to next month, 3 stay, and it returns true. A total of
		/// exactly 10 returns false, with 0 for next month and 5 for this month. Below the cap,
		/// both outputs stay 0.
		/// </summary>
		public bool CheckExceedMaximumPenaltiesPerMonth(int penaltyRequestCode, decimal discountByDay, out decimal discountByDayMonth, out decimal discountByDayNextMonth)
		{
			discountByDayMonth = 0;
			discountByDayNextMonth = 0;
			ConfigParameterRepository configParameterRepository = new ConfigParameterRepository(ConnectionString, this.LanguageId);
			int MaximumPenaltiesPerMonth = Convert.ToInt32(configParameterRepository.GetById("WFMaximumPenaltiesPerMonth").ConfigValue);
			// An unknown request code gives employee code 0, and the sum then runs for that code.
			int EmployeeCode = GetByEmployeeCodeByRequest(penaltyRequestCode);
			decimal DaysCountPerMonth = GetPenalitesDaysCountPerMonth(EmployeeCode, penaltyRequestCode) + discountByDay;
			if (MaximumPenaltiesPerMonth > DaysCountPerMonth)
			{
				return false;
			}
			else
			{
				discountByDayNextMonth = DaysCountPerMonth - MaximumPenaltiesPerMonth;
				discountByDayMonth = discountByDay - discountByDayNextMonth;
				return DaysCountPerMonth > MaximumPenaltiesPerMonth;
			}
		}

		public void UpdatePenaltyRequestDiscountInfo(PenaltyRequestSignatureModel model)
		{
			// The split from CheckExceedMaximumPenaltiesPerMonth decides which discount values are
			// stored.
			bool bl = CheckExceedMaximumPenaltiesPerMonth(model.PenaltyRequestCode, model.DiscountByDay.GetValueOrDefault(), out decimal discountByDayMonth, out decimal discountByDayNextMonth);

			var PenaltyRequest = _dbContext.WF_PenaltyRequest.Single(p => p.PenaltyRequestCode == model.PenaltyRequestCode);

			// Over the cap, the request keeps this period's share and the excess is moved to next
			// month with MovePenaltyToNextMonth set. Otherwise the model's day discount is stored
			// and next-month days are 0. Repeat and both value discounts are copied from the model
			// in both cases.
			if (bl)
			{
				PenaltyRequest.PenaltyRepeat = model.PenaltyRepeat;
				PenaltyRequest.DiscountByDay = discountByDayMonth;
				PenaltyRequest.DiscountByValue = model.DiscountByValue;
				PenaltyRequest.MovePenaltyToNextMonth = true;
				PenaltyRequest.DiscountByDayNextMonth = discountByDayNextMonth;
				PenaltyRequest.DiscountByValueNextMonth = model.DiscountByValueNextMonth;
			}
			else
			{
				PenaltyRequest.PenaltyRepeat = model.PenaltyRepeat;
				PenaltyRequest.DiscountByDay = model.DiscountByDay;
				PenaltyRequest.DiscountByValue = model.DiscountByValue;
				PenaltyRequest.MovePenaltyToNextMonth = false;
				PenaltyRequest.DiscountByDayNextMonth = 0;
				PenaltyRequest.DiscountByValueNextMonth = model.DiscountByValueNextMonth;
			}
			_dbContext.Entry(PenaltyRequest).State = EntityState.Modified;
			OperationResult = _dbContext.SaveChanges();
			// An unchanged row saves 0 rows; OperationResult is raised to 1 so it does not stay 0.
			if (OperationResult == 0) OperationResult = 1;
		}
		public void UpdatePenaltyCode(PenaltyRequestSignatureModel model)
		{
			var PenaltyRequest = _dbContext.WF_PenaltyRequest.Single(p => p.PenaltyRequestCode == model.PenaltyRequestCode);
			// A null penalty code in the model is stored as 0.
			PenaltyRequest.PenaltyCode = model.PenaltyCode.GetValueOrDefault();
			_dbContext.Entry(PenaltyRequest).State = EntityState.Modified;
			OperationResult = _dbContext.SaveChanges();
			if (OperationResult == 0) OperationResult = 1;
		}

		/// <summary>
		/// Recomputes the repeat number of every stored request, with the window and count used by
		/// Edit. All requests are loaded into memory first, the duration is read once, and each
		/// request is saved on its own.
		/// </summary>
		public void SolvePenaltyRepeatRequest()
		{
			string penaltyRepeatDuration = _dbContext.ConfigParameters.Single(p => p.ConfigKey == "WFPenaltyRepeatDuration").ConfigValue;
			foreach (var request in _dbContext.WF_PenaltyRequest.ToList())
			{
				var model = Mapper.Map<WF_PenaltyRequest, PenaltyRequestModel>(request);
				var fromDate = request.PenaltyDate.AddMonths(Convert.ToInt32(penaltyRepeatDuration) * -1);
				model.PenaltyRepeat = (_dbContext.WF_PenaltyRequest
												  .Where(p => p.DepartmentApproval == (byte)Request_Status.Approved)
												  .Where(p => p.PenaltyRequestCode != model.PenaltyRequestCode)//Don't Include Self
												  .Where(p => p.PenaltyDate >= fromDate && p.PenaltyDate <= request.PenaltyDate)
												  .Where(p => p.PenaltyCode == request.PenaltyCode)
												  .Where(p => p.EmployeeCode == request.EmployeeCode)
												  .Count()) + 1;
				// The model mapped from the same entity, plus its new repeat number, is copied
				// back onto the tracked entity before each save.
				_dbContext.Entry(request).CurrentValues.SetValues(model);
				OperationResult = _dbContext.SaveChanges();
				if (OperationResult == 0) OperationResult = 1;
			}

		}
		public bool CheckHavePenaltyRequestByTrackId(int trackId)
		{
			// True when any request on the given track is still pending department approval.
			return _dbContext.WF_PenaltyRequest.Where(w => w.TrackCode == trackId && w.DepartmentApproval == (byte)Request_Status.Pending).Any();
		}

		public int GetPenaltyRepeat(int PenaltyRequestCode, DateTime PenaltyDate, short PenaltyCode, int EmployeeCode)
		{
			// Same window and count as Edit, taking plain values instead of a model. The given
			// request code is left out of the count, and the result is the count plus one.
			string penaltyRepeatDuration = _dbContext.ConfigParameters.Single(p => p.ConfigKey == "WFPenaltyRepeatDuration").ConfigValue;
			var fromDate = PenaltyDate.AddMonths(Convert.ToInt32(penaltyRepeatDuration) * -1);
			return (_dbContext.WF_PenaltyRequest
											  .Where(p => p.DepartmentApproval == (byte)Request_Status.Approved)
											  .Where(p => p.PenaltyRequestCode != PenaltyRequestCode)//Don't Include Self
											  .Where(p => p.PenaltyDate >= fromDate && p.PenaltyDate <= PenaltyDate)
											  .Where(p => p.PenaltyCode == PenaltyCode)
											  .Where(p => p.EmployeeCode == EmployeeCode)
											  .Count()) + 1;
		}
	}
}
