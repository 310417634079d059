/*
 * Handles the web side of employee loan requests in the workflow area: it lists, shows, edits,
 * validates, saves, deletes and cancels them, and returns views for page loads and JSON for grid
 * and AJAX callers. Saving happens in two posts. ValidateLoanRequest applies the loan-type rules
 * and writes nothing. Save then writes the request, its attachments and its approval signatures
 * inside one TransactionScope, and sends email, mobile notifications and audit entries after that
 * scope ends. Signature rows come from the request's workflow track, resolved step by step in
 * SaveRequestSignatures or behind a guarantor step in SaveGuarantorEmployee. Audit and
 * notification work runs on background threads that are given the HTTP request, user code and
 * connection strings before they start.
 */
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;
using RequestStatus = BLL.WorkFlow.RequestStatus;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Holds no instance fields, only two constants. Each action builds its own repositories from
    /// ConnectionString and CurrentLanguage, so actions share nothing beyond what the base
    /// controller provides.
    /// </summary>
    public class LoanRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Request type of this controller. It is used to look up the request-type settings that
        /// gate notifications after Save, and as the type part of the attachment folder in
        /// DeleteAttachments.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.LoanRequest;
        /// <summary>
        /// Integer form of the same request type. SaveListAttachment casts it back to RequestType
        /// when it saves attachments.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        #region Index

        /// <summary>
        /// Audit marks the list page as an audited action.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            // Only the view privilege is needed for the list page. Users without it get the shared
            // UnAuthorized view, not an HTTP error code.
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestView))
                return View(UnAuthorized);


            return View();
        }

        #endregion

        #region Read Requests

        public ActionResult LoanRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever user id the client put in the search model is overwritten with the
            // signed-in user's code, so the grid list is always scoped to that user.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Kendo's paging, sorting and filtering settings are converted into the repository's
            // paging request. The repository returns one page in Items together with a Count.
            var result = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage)
                .GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));
            // Count becomes the grid's Total, which the Kendo pager uses to work out the number of
            // pages while Data holds only the current page.
            var dsResult = new DataSourceResult
            {
                Data = result.Items,
                Total = result.Count
            };

            // AllowGet lets this action answer GET reads. Without it, MVC refuses to return JSON
            // to a GET request.
            return Json(dsResult, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Details

        public ActionResult Details(long id)
        {
            // Either the loan view privilege or privilege code 3130 is enough to open the details
            // of a request.
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestView) && !CheckAuthorization(3130))
                return View(UnAuthorized);

            // The detailed model is loaded by id, and its EmployeeId drives the employee
            // information that the view shows below.
            var loanRequest = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(id);

            // Lookup lists for the details view. The years list comes from GetNextYears(1), while
            // the Save form asks for GetNextYears(2).
            ViewBag.CalculationNumbers = ERPWeb.Helper.CommonHelper.GetCalculationNumber();
            ViewBag.Months = ERPWeb.Helper.CommonHelper.GetMonths();
            ViewBag.Years = ERPWeb.Helper.CommonHelper.GetNextYears(1);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
            // Employee information is for the request's own employee, not for the signed-in user,
            // because HR users may view other employees' requests.
            ViewBag.EmployeeModel = employeeRepository.GetEmployeeInfo(loanRequest.EmployeeId);

            // AJAX callers get the partial view without the layout, and direct navigation gets the
            // full page. Every GET action in this controller follows the same split.
            if (Request.IsAjaxRequest())
            {
                return PartialView(loanRequest);
            }

            return View(loanRequest);
        }

        #endregion

        #region LoanRequestSignatures

        /// <summary>
        /// Lists the approval signature rows of one loan request. It uses the same privilege rule
        /// as Details: the view privilege or code 3130.
        /// </summary>
        public ActionResult LoanRequestSignatures(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestView) && !CheckAuthorization(3130))
                return View(UnAuthorized);

            // Rows are read by loan request id, and the list is handed to the view unchanged.
            List<LoanRequestSignatureModel> result = new BLL.WorkFlow.LoanRequestSignatureRepository(ConnectionString, CurrentLanguage)
                .GetAllByLoanRequest(id);

            if (Request.IsAjaxRequest())
            {
                return PartialView(result);
            }

            return View(result);
        }

        #endregion

        #region Report

        /// <summary>
        /// Passes the request id and loan category code to the shared Report view through ViewBag.
        /// It runs no privilege check and loads no data itself.
        /// </summary>
        public ActionResult LoanRequestReportDetails(long id, int loanCategoryCode)
        {
            ViewBag.LoanRequestId = id;
            ViewBag.LoanCategoryCode = loanCategoryCode;

            if (Request.IsAjaxRequest())
            {
                return PartialView("Report");
            }

            return View("Report");
        }

        #endregion

        #region Save

        /// <summary>
        /// Opens the create form when id is null and the edit form otherwise. fromSig skips the
        /// edit-lock check below and is stored in DisplayFromSig, which the Save post reads to skip
        /// its own lock check and the attachment and signature steps.
        /// </summary>
        public ActionResult Save(long? id, bool fromSig = false)
        {
            // A new request needs the New privilege and an existing one needs the Edit privilege.
            WorkFlowPrivileges authCode = id == null ? WorkFlowPrivileges.LoanRequestNew : WorkFlowPrivileges.LoanRequestEdit;
            if (!CheckAuthorization((int)authCode))
                return View(UnAuthorized);

            BLL.WorkFlow.LoanTypeRepository loanTypeRepository = new BLL.WorkFlow.LoanTypeRepository(ConnectionString, CurrentLanguage);

            // Client local time derived from UTC. Its date becomes the default request date, and
            // the full value feeds both Hijri dates of a new request.
            var currentDate = GetClientDateTime(DateTime.UtcNow);

            LoanRequestModel loanRequest;
            BLL.WorkFlow.LoanRequestRepository loanRequestRep = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                // GetById supplies the form model, while the approval state, main type and creator
                // used for the lock are read from the separately loaded details model.
                loanRequest = loanRequestRep.GetById((long)id);
                if (!fromSig)
                {
                    LoanRequestModel loanReqDB = loanRequestRep.GetDetailsById((long)id);
                    // The form becomes read-only (CantEdit) once anyone has approved, when the
                    // request is not of the Add main type (a cancel request, for example), or when
                    // the current user did not create it. ValidateLoanRequest and the Save post
                    // enforce the same three-part rule again on the server.
                    if (loanReqDB.HaveAnyApproval || loanReqDB.MainType != (byte)RequestMainType.Add || loanReqDB.RecordAddBy != CurrentUser.UserCode)
                        loanRequest.CantEdit = true;
                }
            }
            else
            {
                // Defaults for a new request: today's date, the Add main type, both approvals not
                // approved, the current user as creator, the current user's employee as applicant
                // (0 when the user has no employee code), zero installments and loan type code 1.
                loanRequest = new LoanRequestModel
                {
                    RequestDate = currentDate.Date,
                    MainType = (byte)RequestMainType.Add,
                    RequestDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentDate, (int)DateCalendarTypes.Picker),
                    DepartmentApproval = (byte)RequestApprovalTypes.NotApproved,
                    HRApproval = (byte)RequestApprovalTypes.NotApproved,
                    RecordAddBy = CurrentUser.UserCode,
                    RecordAddDate = currentDate,
                    AddDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentDate, (int)DateCalendarTypes.Picker),
                    EmployeeId = CurrentUser.EmployeeCode ?? default,
                    NumberOfInstallments = 0,
                    LoanTypeCode = 1,

                };

                // Only users linked to an employee get a workflow track here. The track decides
                // who must sign when the request is saved.
                if (CurrentUser.EmployeeCode != null)
                {
                    var track = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack
                            (CurrentUser.EmployeeCode ?? 0, (int)RequestType.LoanRequest, false);
                    loanRequest.TrackName = track.TrackName;
                    // A track without an id leaves TrackCode at 0.
                    loanRequest.TrackCode = track.TrackId ?? 0;
                }
            }

            BLL.WorkFlow.CommonRepository commonRepository = new BLL.WorkFlow.CommonRepository(ConnectionString, CurrentLanguage);
            // Latest closed payroll year and period. The months that can be chosen for the start
            // of deduction, and the default year of a new request, are derived from them below.
            ClosingModel closingModel = commonRepository.GetMaxClosingYearMonthByConfig(false);

            int PYear = closingModel.PYear;
            byte closingMonth = closingModel.Period;
            // This UTC value supplies only the month and day used to build a date inside the
            // closing year for the Hijri conversion.
            DateTime currntDate = DateTime.UtcNow;
            // Builds a date in the closing year with today's month and day, clamping the day to
            // that month's length, so Feb 29 in a non-leap PYear becomes Feb 28. It converts the
            // date to Hijri and parses the first four characters as an integer, used as the Hijri
            // closing year.
            int PYearHijri = Convert.ToInt32(ERPWeb.Helper.DateUtilities.ConvertDateToHijri(new DateTime(PYear, currntDate.Month, Math.Min(currntDate.Day, DateTime.DaysInMonth(PYear, currntDate.Month)))).Substring(0, 4));
            // When December is the closed period, new requests default to the year after the
            // closing year and only months whose code is at most February's are offered. Existing
            // requests keep their stored PYear.
            if (closingMonth == 12)
            {
                if (id == null)
                {
                    // IsHijri chooses between the Hijri and the Gregorian form of the year.
                    loanRequest.PYear = DALTATOWeb.Helper.AppBranchProperties.IsHijri
                        ? PYearHijri + 1
                        : PYear + 1;
                }

                ViewData["Months"] = ERPWeb.Helper.CommonHelper.GetMonths().Where(p => p.LookupCode <= ((byte)SystemMonths.February));
            }
            else if (closingMonth == 11)
            {
                if (id == null)
                {
                    loanRequest.PYear = DALTATOWeb.Helper.AppBranchProperties.IsHijri ? PYearHijri : PYear;
                }

                // With November closed, only months whose code is above 11 (December) or equal to
                // January's remain, ordered by descending code so December is listed first.
                ViewData["Months"] = ERPWeb.Helper.CommonHelper.GetMonths().Where(p => p.LookupCode > closingMonth || p.LookupCode == (byte)SystemMonths.January)
                      .OrderByDescending(p => p.LookupCode);
            }
            else
            {
                if (id == null)
                {
                    loanRequest.PYear = DALTATOWeb.Helper.AppBranchProperties.IsHijri ? PYearHijri : PYear;
                }
                // In every other case the two months after the closed period are offered. For
                // example, closing period 5 gives codes 6 and 7, and closing period 0 gives codes
                // 1 and 2.
                ViewData["Months"] = ERPWeb.Helper.CommonHelper.GetMonths().Where(p => p.LookupCode > closingMonth && p.LookupCode <= closingMonth + 2);
            }
            // Carries fromSig into the posted model, so the Save post knows this form was opened
            // with it.
            loanRequest.DisplayFromSig = fromSig;

            ViewBag.CalculationNumbers = ERPWeb.Helper.CommonHelper.GetCalculationNumber();
            ViewBag.SplitMonths = ERPWeb.Helper.CommonHelper.GetMonths();
            // Years list for the split grid, reaching two years ahead here against one in Details.
            ViewBag.Years = ERPWeb.Helper.CommonHelper.GetNextYears(2);

            if (Request.IsAjaxRequest())
            {
                return PartialView(loanRequest);
            }

            return View(loanRequest);
        }
        #endregion

        #region Read Loan Type Split
        /// <summary>
        /// Feeds the split-details grid. With no loan type it returns nothing. For an existing
        /// request it returns that request's saved split rows if there are any. Otherwise it builds
        /// default rows from the loan type's split setup.
        /// </summary>
        public ActionResult LoanTypeSplit_Read([DataSourceRequest] DataSourceRequest request, int? loanTypeCode, int? loanRequestId)
        {
            if (loanTypeCode == null)
            {
                // An empty Kendo result keeps the grid in a valid state while no loan type is
                // selected yet.
                return Json(new List<LoanRequestSplitDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            if (loanRequestId != null && loanRequestId > 0)
            {
                var loanRequestSplitDetail = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage)
                    .GetLoanRequestSplitDetail((long)loanRequestId);
                // Saved rows win over the loan type's defaults only when at least one exists. A
                // request with no saved rows falls through to the defaults.
                if (loanRequestSplitDetail != null && loanRequestSplitDetail.Count > 0)
                {
                    return Json(loanRequestSplitDetail.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
            }

            // An installment split starts with zero installments and no year or period, so the
            // user has to fill them in. A non-installment split is a single payment: its maximum
            // and its count are both 1, and it is dated to the server's current year and month.
            List<LoanRequestSplitDetailModel> lstSplitLoans = new BLL.WorkFlow.LoanTypeRepository(ConnectionString, CurrentLanguage)
                .GetLoanTypeSplit((int)loanTypeCode)
                .Select(x => new LoanRequestSplitDetailModel
                {
                    LoanPercentage = x.LoanPercentage,
                    CalculateNumber = x.CalculateNumber,
                    IsInstallment = x.IsInstallment,
                    MaxInstallmentsCount = x.IsInstallment ? x.MaxInstallmentsCount : 1,
                    InstallmentsCount = x.IsInstallment ? 0 : 1,
                    PYear = x.IsInstallment ? 0 : DateTime.Now.Year,
                    Period = x.IsInstallment ? 0 : DateTime.Now.Month,
                }).ToList();
            // Default rows have no stored code. Each one gets a distinct code 1, 2, 3 and so on in
            // list order, counted by the closure over splitDetailCode.
            int splitDetailCode = 0;
            lstSplitLoans.ForEach(x => { splitDetailCode++; x.LoanRequestSplitDetailCode = splitDetailCode; });
            return Json(lstSplitLoans.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region ValidateLoanRequest

        /// <summary>
        /// Applies every business rule to the posted request and returns the first failure as
        /// OperationOutput(false, message), or OperationOutput(true) when all pass. It saves
        /// nothing. The checks run in this order: edit lock, model state, start month, request day
        /// or date, overlap, seniority, category limits, contract end, split start months. The Save
        /// post does not repeat these checks.
        /// </summary>
        [HttpPost]
        public ActionResult ValidateLoanRequest(LoanRequestModel loanRequest)
        {
            // Uses the Save privilege. An unauthorised caller gets a view back instead of the JSON
            // that the other outcomes return.
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestSave))
                return View(UnAuthorized);

            // Same edit lock as the Save form, checked against the stored request so that a posted
            // CantEdit flag plays no part.
            if (loanRequest.LoanRequestId != null)
            {
                BLL.WorkFlow.LoanRequestRepository loanRequestRepository = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage);
                LoanRequestModel loanReqDB = loanRequestRepository.GetDetailsById((long)loanRequest.LoanRequestId);
                if (loanReqDB.HaveAnyApproval || loanReqDB.MainType != (byte)RequestMainType.Add || loanReqDB.RecordAddBy != CurrentUser.UserCode)
                    return Json(new OperationOutput<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
            }

            // Model-binding errors are reported only after the lock check has passed, as a single
            // message built by GetModelError.
            if (!ModelState.IsValid)
                return Json(new OperationOutput<bool, string>(false, GetModelError()));

            BLL.WorkFlow.LoanTypeRepository loanTypeRepository = new BLL.WorkFlow.LoanTypeRepository(ConnectionString, CurrentLanguage);
            // A missing loan type code becomes 0 through GetValueOrDefault. Both the type and its
            // detail settings are loaded with that code.
            var loanTypeModel = loanTypeRepository.GetByLoanTypeById(loanRequest.LoanTypeCode.GetValueOrDefault());
            var loanTypeDetialsModel = loanTypeRepository.GetLoanTypeDetials(loanRequest.LoanTypeCode.GetValueOrDefault());

            // validate month to start loan deduct
            if (loanRequest.Period == null
                && loanTypeModel.LoanCategoryCode == (byte)LoanCategories.Annuale
                && loanTypeDetialsModel.DisplayMonthToStartLoanDeduct)
            {
                // An annual loan whose type displays the start-month field must carry a Period.
                // Other categories, or types that hide the field, pass without one.
                return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MonthToStartLoanDeductRequired));
            }

            // validate year to start loan deduct
            if (loanTypeModel.LoanCategoryCode != (byte)LoanCategories.Annuale)
            {
                // Non-annual loans carry no year. Clearing it changes only this posted model,
                // because nothing in this action is saved.
                loanRequest.PYear = null;
            }


            // validate loan day
            bool loanRequestDayConfig = Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFSelectLoanRequestDay").ConfigValue);
            // Config WFSelectLoanRequestDay switches between a fixed allowed day of the month and
            // the request type's own date-validity rule.
            if (loanRequestDayConfig)
            {
                DateTime loanRequestDate = loanRequest.RequestDate.Date;

                int loanAllowedRequestDay = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFLoanRequestDay").ConfigValue);
                int loanRequestDay = loanRequestDate.Day;
                int loanRequestMonth = loanRequestDate.Month;
                string requestDayErrorMessage = string.Format(LoanRequestRes.MsgLoanRequestDayNotValid, loanAllowedRequestDay);
                // The request day must be on or after the allowed day, and the request month must
                // equal the server's current month. With allowed day 20, the 15th fails, the 22nd
                // of this month passes and the 22nd of another month fails. Both failures use the
                // same message.
                if (loanRequestDay < loanAllowedRequestDay)
                {
                    return Json(new OperationOutput<bool, string>(false, requestDayErrorMessage));
                }
                else if (loanRequestDay >= loanAllowedRequestDay && loanRequestMonth != DateTime.Now.Month)
                {
                    return Json(new OperationOutput<bool, string>(false, requestDayErrorMessage));
                }
            }
            else
            {
                //validate request date
                // if not have authoraization ignore
                if (!CheckAuthorization((int)WorkFlowPrivileges.RequestSetDate))
                {
                    // Users holding RequestSetDate skip the date check completely. Everyone else
                    // must pass the request type's validity rule, which compares the request date
                    // with today's server date.
                    DateTime loanRequestDate = loanRequest.RequestDate.Date;
                    DateTime currentDate = DateTime.Now.Date;
                    int requestTypeCode = (int)RequestType.LoanRequest;
                    if (!new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage).RequestDateIsValid(loanRequestDate,
                            currentDate, requestTypeCode))
                    {
                        string requestDateErrorMessage = WFCommonRes.MsgRequestDateNotValid;
                        return Json(new OperationOutput<bool, string>(false, requestDateErrorMessage));
                    }
                }
            }

            //validate duplicate loan request
            BLL.WorkFlow.LoanRequestRepository loanDuplRep = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage);
            // All of the employee's loan requests are loaded once and passed to the duplicate
            // check, which compares the posted request against them.
            var lstEmployeeLoanRequests = loanDuplRep.GetEmployeeLoanRequests(loanRequest.EmployeeId);
            if (loanDuplRep.CheckDuplicateLoanRequest(loanRequest, lstEmployeeLoanRequests))//check Duplicate
            {
                // A request that overlaps one of the employee's existing requests is refused
                // before any salary-based rule runs.
                return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgEmployeeHaveOverlappedRequests));

            }

            // validate loan type
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
            // The employee record supplies the hiring date, salary figures and contract end used
            // by the rules below.
            var employee = employeeRepository.GetById(loanRequest.EmployeeId);
            // A null HiringFromMonthCount turns the seniority rule off for this loan type.
            int? hiringFromMonthCount = loanTypeDetialsModel.HiringFromMonthCount;
            if (hiringFromMonthCount != null)
            {
                // Months served from the hiring date until now. A missing hiring date is passed as
                // DateTime's default value.
                var monthsBetween = ERPWeb.Controllers.BaseController.GetMonthsBetween(employee.HiringDate.GetValueOrDefault(), DateTime.Now);
                hiringFromMonthCount = loanTypeDetialsModel.HiringFromMonthCount;
                // For example, a type requiring 12 months rejects an employee who has served 8,
                // and the message shows the required 12.
                if ((int)hiringFromMonthCount > monthsBetween)
                {
                    //هذا النوع من القروض يسمح به فقط للموظفين الذين يعملون قبل أكثر من
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgEmployeeHiringFromMonthCountNotValid, (int)loanTypeDetialsModel.HiringFromMonthCount)));
                }
            }


            // Rules for monthly installment loans.
            if (loanTypeModel.LoanCategoryCode == (int)LoanCategories.Installment)
            {
                // The salary base depends on the type's LoanDependOn setting: total salary,
                // standard net, or otherwise the sum of the listed salary band items.
                double? totalSalary;

                if (loanTypeDetialsModel.LoanDependOnCode == (int)LoanDependOn.TotalSalary)
                {
                    totalSalary = employee.TotalSalary;
                }
                else if (loanTypeDetialsModel.LoanDependOnCode == (int)LoanDependOn.Net)
                {
                    totalSalary = employee.StandardNet;
                }
                else
                {
                    // SalaryItems is a comma-separated list of band codes, matched as text against
                    // each salary detail's BandCode. For example, "1,5" sums the values of bands 1
                    // and 5.
                    string[] bandCodes = loanTypeDetialsModel.SalaryItems.Split(',');
                    totalSalary = employeeRepository.GetEmployeeSalaryDetails(loanRequest.EmployeeId).Where(s => bandCodes.Contains(s.BandCode.ToString())).Sum(s => s.ItemValue);
                }

                // Missing limits become 0. A 0 starting day never rejects. A 0 count limit rejects
                // whenever the repository count is 0 or more. A 0 percentage makes the cap 0, so
                // any positive amount fails.
                int loanMonthlyStartingFrom = loanTypeDetialsModel.LoanMonthlyStartingFrom ?? 0;
                int loanMonthlyNumberPerMonth = loanTypeDetialsModel.LoanMonthlyNumberPerMonth ?? 0;
                int maxLoanMonthlyNumberPerYear = loanTypeDetialsModel.MaxLoanMonthlyNumberPerYear ?? 0;
                int maxNumberForInstallmentsCount = loanTypeDetialsModel.MaxNumberForInstallmentsCount ?? 0;
                int loanMonthlyPercentageFromSalary = loanTypeDetialsModel.LoanMonthlyPercentageFromSalary ?? 0;

                //validate loan date from month
                if (loanRequest.RequestDate.Day < loanMonthlyStartingFrom)
                {
                    // A request dated before the type's starting day of the month is refused. With
                    // a starting day of 10, a request on the 5th fails.
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansMonthlyStartingFrom, loanMonthlyStartingFrom)));
                }

                //validate loan monthly number of request per Month
                if (loanDuplRep.GetEmployeeLoanMonthlyRequestPerMonth(loanRequest.EmployeeId, loanRequest.RequestDate, loanRequest.LoanRequestId) >= loanMonthlyNumberPerMonth)
                {
                    // The limit counts as reached when the existing count already equals it, so a
                    // limit of 1 allows exactly one monthly loan request per month. The request's
                    // own id is passed to the count along with the employee and date.
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansMonthlyNumberPerMonth, loanMonthlyNumberPerMonth)));
                }

                //validate loan monthly number of request per Year
                if (loanDuplRep.GetEmployeeLoanMonthlyRequestPerYear(loanRequest.EmployeeId, loanRequest.RequestDate) >= maxLoanMonthlyNumberPerYear)
                {
                    // Same reached-or-exceeded rule for the yearly count. Here only the employee
                    // and the request date are passed.
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansMonthlyNumberPerYear, maxLoanMonthlyNumberPerYear)));
                }
                // Split loans are exempt from this cap. Their rows carry a per-split
                // MaxInstallmentsCount from LoanTypeSplit_Read.
                if (!loanTypeModel.IsSplitLoan && loanRequest.NumberOfInstallments > maxNumberForInstallmentsCount)
                {
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgNumberForInstallmentsCount, maxNumberForInstallmentsCount)));
                }

                //validate maximum roan percentage
                double? loanMonthlyMaximumPercentage = (totalSalary * loanMonthlyPercentageFromSalary) / 100;
                // Cap = salary base × percent / 100, so a base of 10,000 at 30 percent gives
                // 3,000. A null base makes the cap null, and the lifted comparison against null is
                // false, so the check passes.
                if (loanRequest.LoanAmount > loanMonthlyMaximumPercentage)
                {
                    // Users with the full option on this employee see the cap amount in the
                    // message. Other users get a generic message that does not reveal the
                    // salary-derived figure.
                    if (CurrentUser.UserEmployeesFullOption.Contains(loanRequest.EmployeeId))
                    {
                        //message for HR
                        return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansMonthlyPercentageFromSalary, loanMonthlyMaximumPercentage)));
                    }
                    else
                    {
                        //message for employee
                        return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgOvertakeLoansMonthlyPercentageFromSalary));
                    }

                }
            }
            else if (loanTypeModel.LoanCategoryCode == (byte)LoanCategories.Annuale)
            {
                // Rules for annual loans. The salary base starts at 0 and stays 0 when the type
                // depends on neither total nor net salary and lists no salary items.
                double? totalSalary = 0;

                if (loanTypeDetialsModel.LoanDependOnCode == (int)LoanDependOn.TotalSalary)
                {
                    totalSalary = employee.TotalSalary;
                }
                else if (loanTypeDetialsModel.LoanDependOnCode == (int)LoanDependOn.Net)
                {
                    totalSalary = employee.StandardNet;
                }
                else if (loanTypeDetialsModel.SalaryItems != null)
                {
                    string[] bandCodes = loanTypeDetialsModel.SalaryItems.Split(',');
                    totalSalary = employeeRepository.GetEmployeeSalaryDetails(loanRequest.EmployeeId).Where(s => bandCodes.Contains(s.BandCode.ToString())).Sum(s => s.ItemValue);
                }
                // Missing limits again become 0. A 0 yearly count rejects every request, and a 0
                // salary multiple makes the salary cap 0.
                int loanAnnualNumberPerYear = loanTypeDetialsModel.LoanAnnualNumberPerYear ?? 0;
                int loanAnnuaNumberInstallments = loanTypeDetialsModel.LoanAnnuaNumberInstallments ?? 0;
                int loansAnnuaMaximumExceedSalary = loanTypeDetialsModel.LoansAnnuaMaximumExceedSalary ?? 0;
                double loansAnnuaMaximumExceedAmount = Convert.ToDouble(loanTypeDetialsModel.LoansAnnuaMaximumExceedAmount);
                bool HasGuarantor = loanTypeDetialsModel.HasGuarantor;
                int? loanPercentFromSalaryTypeCode = loanTypeDetialsModel.LoanPercentFromSalaryTypeCode;
                int? maximumLoanpercent = loanTypeDetialsModel.MaximumLoanpercent;

                //validate loan annual number of request per year
                if (loanDuplRep.GetEmployeeLoanAnnualRequestPerYear(loanRequest) >= loanAnnualNumberPerYear)
                {
                    // The whole request is passed to the yearly count. The limit is reached when
                    // the count equals it, as in the monthly rules.
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansAnnualNumberPerYear, loanAnnualNumberPerYear)));
                }

                //validate loan annual installment count
                if (loanRequest.NumberOfInstallments > loanAnnuaNumberInstallments)
                {
                    // For example, a maximum of 12 installments rejects a request with 13.
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgloansAnnuaNumberOfInstallments, loanAnnuaNumberInstallments)));
                }

                //validate loan annual maximum exceed salary for current employee salary
                double? loanAnnualMaximum = (totalSalary * loansAnnuaMaximumExceedSalary);
                // Salary-multiple cap = salary base × LoansAnnuaMaximumExceedSalary. For example,
                // 8,000 × 3 = 24,000, so 25,000 fails.
                if (loanRequest.LoanAmount > loanAnnualMaximum)
                {
                    // As in the monthly rule, only users with the full option on the employee see
                    // the computed cap.
                    if (CurrentUser.UserEmployeesFullOption.Contains(loanRequest.EmployeeId))
                    {
                        //message for HR
                        return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansAnnuaMaximumExceedSalary, loanAnnualMaximum)));
                    }
                    else
                    {
                        //message for employee
                        return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgLoansOvertakeAnnuaMaximumExceedSalary));
                    }

                }

                //validate loan annual maximum exceed amount for all employee
                if (loanRequest.LoanAmount > loansAnnuaMaximumExceedAmount)
                {
                    // A flat cap that applies to every employee. Its amount is shown to all users,
                    // because it comes from the loan type and not from the salary.
                    return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansAnnuaMaximumExceedSalary, loansAnnuaMaximumExceedAmount)));
                }

                //validate percentage from salary type...
                double? LoanMaximumPercentage;
                // The percentage base is twelve months of salary (MonthGross), the salary over the
                // contract's remaining months, or a single month's salary. For example, MonthGross
                // with 5,000 at 50 percent gives 5,000 × 12 × 50 / 100 = 30,000.
                if (loanPercentFromSalaryTypeCode == (int)LoanPercentFromSalaryTypes.MonthGross)
                {
                    LoanMaximumPercentage = ((totalSalary) * 12) * maximumLoanpercent / 100;
                }
                else if (loanPercentFromSalaryTypeCode == (int)LoanPercentFromSalaryTypes.ContractRemainingMonths)
                {
                    int remainingMonths = 0;
                    if (employee.ContractExpireDate != null)
                    {
                        // Months between now and the contract's expiry date. Without an expiry
                        // date, the salary multiple LoansAnnuaMaximumExceedSalary is used as the
                        // month count.
                        remainingMonths = ERPWeb.Controllers.BaseController.GetMonthsBetween((DateTime)employee.ContractExpireDate, DateTime.Now);
                    }
                    else
                    {
                        remainingMonths = loansAnnuaMaximumExceedSalary;
                    }

                    LoanMaximumPercentage = (totalSalary * remainingMonths) * maximumLoanpercent / 100;
                }
                else
                {
                    // Any other percentage type takes the percent of a single month's salary base.
                    LoanMaximumPercentage = (totalSalary * maximumLoanpercent) / 100;
                }

                // A cap of 0 or null turns this rule off, unlike the monthly cap. For example, a
                // type without MaximumLoanpercent gives a null cap and skips the check.
                if (loanRequest.LoanAmount > LoanMaximumPercentage && LoanMaximumPercentage > 0)
                {
                    if (CurrentUser.UserEmployeesFullOption.Contains(loanRequest.EmployeeId))
                    {
                        //message for HR
                        return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgLoansMonthlyPercentageFromSalary, LoanMaximumPercentage)));
                    }
                    else
                    {
                        //message for employee
                        return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgOvertakeLoansMonthlyPercentageFromSalary));
                    }
                }

                //validate guarantor exist
                if (loanRequest.GuarantorCode == null && HasGuarantor)
                {
                    // A type that has a guarantor refuses a request without a GuarantorCode.
                    return Json(new OperationOutput<bool, string>(false, LoanRequestRes.GuarantorRequired));
                }

                //validate guarantor employee
                if (loanRequest.GuarantorCode != null)
                {
                    // The guarantor's seniority uses its own month count,
                    // HiringGuarantorFromMonthCount. Null skips this check.
                    hiringFromMonthCount = loanTypeDetialsModel.HiringGuarantorFromMonthCount;
                    if (hiringFromMonthCount != null)
                    {
                        var employeeGuarantor = employeeRepository.GetById((int)loanRequest.GuarantorCode);
                        var monthsBetween = ERPWeb.Controllers.BaseController.GetMonthsBetween(employeeGuarantor.HiringDate.GetValueOrDefault(), DateTime.Now);
                        hiringFromMonthCount = loanTypeDetialsModel.HiringGuarantorFromMonthCount;
                        // Works like the employee seniority rule, but counts the guarantor's
                        // months since hiring.
                        if ((int)hiringFromMonthCount > monthsBetween)
                        {
                            //هذا النوع من القروض يسمح به فقط للموظفين الذين يعملون قبل أكثر من
                            return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgGuarantorHiringFromMonthCountNotValid, (int)loanTypeDetialsModel.HiringGuarantorFromMonthCount)));
                        }
                    }
                }

                if (loanRequest.GuarantorCode != null)
                {
                    if (loanTypeDetialsModel.GuaranteeEmployeeCountYear != null)
                    {
                        // The guarantor is refused when their count of guarantees this year
                        // already equals GuaranteeEmployeeCountYear. With a limit of 2, a
                        // guarantor with two guarantees fails.
                        if (loanDuplRep.GetGuaranteeLoanAnnualCountPerYear((int)loanRequest.GuarantorCode) >= (int)loanTypeDetialsModel.GuaranteeEmployeeCountYear)
                        {
                            return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgGuaranteeEmployeeCountYear, (int)loanTypeDetialsModel.GuaranteeEmployeeCountYear)));
                        }
                    }
                }

                //validate guarantor employee have loan in this periods
                if (loanTypeDetialsModel.NoLoanDuringGuaranteeEmployee)
                {
                    // When the type forbids loans while guaranteeing, the request fails if the
                    // repository reports the employee as a guarantor for the request date. The
                    // request's own id is passed along.
                    if (loanDuplRep.EmployeeIsGuarantee(loanRequest.LoanRequestId, loanRequest.EmployeeId, loanRequest.RequestDate))
                    {
                        return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgEmployeeCantLoanInPeriodGuarantee));
                    }
                }

                //validate repeat loan
                if (loanTypeDetialsModel.RepeatLoan != null)
                {
                    DateTime? loanDate;
                    // The repository fills loanDate through the out parameter. The Disable repeat
                    // type gets a plain refusal. Every other repeat type shows that date,
                    // formatted dd-MM-yyyy, in the before-date message.
                    if (loanDuplRep.CheckEmployeeHaveRepeatLoan((int)loanTypeDetialsModel.RepeatLoan, loanTypeDetialsModel.RepeatNumber, loanRequest,
                            out loanDate))
                    {
                        if (((int?)loanTypeDetialsModel.RepeatLoan) == (int)LoanRepeatTypes.Disable)
                        {
                            return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgCantRepeatThisLoan));
                        }

                        return Json(new OperationOutput<bool, string>(false, string.Format(LoanRequestRes.MsgCantRepeatThisLoanBeforDate, loanDate.GetValueOrDefault().ToString("dd-MM-yyyy"))));
                    }
                }
            }

            // Applies to every category. Unless the type allows installments past the contract
            // end, the month of the last installment must not come after the contract's expiry
            // month. The last month is the request date plus installments − 1 months. A March
            // request with 12 installments ends the next February, so a contract expiring that
            // January fails. A missing expiry date means no limit.
            if ((int)loanRequest.NumberOfInstallments > 1 && !loanTypeDetialsModel.LoanInstallmentsExceedEmployeeContractEnd)
            {
                DateTime contractExpireDate = employee.ContractExpireDate != null
                    ? new DateTime(((DateTime)employee.ContractExpireDate).Year, ((DateTime)employee.ContractExpireDate).Month, 1)
                    : DateTime.MaxValue;
                DateTime loanEndDate = loanRequest.RequestDate.AddMonths((int)loanRequest.NumberOfInstallments - 1);
                if (contractExpireDate
                    < new DateTime(loanEndDate.Year, loanEndDate.Month, 1))
                {
                    return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MsgLoanInstallmentsExceedContractEndDate));
                }
            }

            // validat start month
            if (loanTypeModel.LoanCategoryCode != (int)LoanCategories.OneTimeSalary
                && loanTypeModel.IsSplitLoan)
            {
                // For split loans that are not one-time-salary loans, any split row whose Period
                // falls before the current month of the current server year is refused. Rows in
                // later years pass whatever their month.
                foreach (LoanRequestSplitDetailModel loanRequestSplitDetailModel in loanRequest.LoanRequestSplitDetail)
                {
                    if (loanRequestSplitDetailModel.Period < DateTime.Now.Month && loanRequestSplitDetailModel.PYear == DateTime.Now.Year)
                    {
                        return Json(new OperationOutput<bool, string>(false, LoanRequestRes.MonthStartLoanShoudBeEqualOrMoreThanCurrentMonth));
                    }
                }
            }
            // Every rule passed. Success carries a bool payload instead of a message.
            return Json(new OperationOutput<bool, bool>(true));
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes the request and, unless DisplayFromSig is set, its attachments and signatures
        /// inside one TransactionScope. Complete is called only when every step succeeded, so on
        /// any failure the work enlisted in the scope rolls back when the scope is disposed. Email,
        /// audit logging, the mobile notification and the hub refresh all happen after the scope.
        /// </summary>
        [HttpPost]
        public ActionResult Save(LoanRequestModel loanRequest)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestSave))
                return View(UnAuthorized);

            // Posts carrying DisplayFromSig skip the edit lock, matching the Save form opened with
            // fromSig.
            if (loanRequest.LoanRequestId != null && !loanRequest.DisplayFromSig)
            {
                LoanRequestModel loanReqDB = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById((long)loanRequest.LoanRequestId);
                if (loanReqDB.HaveAnyApproval || loanReqDB.MainType != (byte)RequestMainType.Add || loanReqDB.RecordAddBy != CurrentUser.UserCode)
                    return Json(new OperationOutput<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
            }

            bool isValid;
            string errorMessage = string.Empty;
            List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
            // Captured before SaveLoanRequest writes the new id into the model, which would
            // otherwise make every request look like an edit.
            bool isAdd = loanRequest.LoanRequestId == null;
            LoanRequestModel oldEntity = null;
            List<int> userIdz = new List<int>();
            // A missing type code loads type 0. The first detail row holds the type's settings,
            // such as CanEditLoanDate and GuarantorApprovalRequired.
            var loanType = new BLL.WorkFlow.LoanTypeRepository(ConnectionString, CurrentLanguage).GetById(loanRequest.LoanTypeCode ?? 0);
            var loanDetail = loanType.LoanTypeDetialsNavigation.FirstOrDefault();

            // For the two-month-salary type whose date cannot be edited, the Hijri date is
            // recomputed from RequestDate and the posted Hijri value is ignored.
            if (loanRequest.LoanTypeCode == (int)LoanTypes.TwoMonthSalary && !loanDetail.CanEditLoanDate)
            {
                loanRequest.RequestDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(loanRequest.RequestDate);
            }
            if (loanRequest.RequestsFiles != null && loanRequest.RequestsFiles.Count > 0)
            {
                // Attachments are tagged with the loan request type before they are stored.
                loanRequest.RequestsFiles.ForEach(p => { p.RequestTypeCode = (int)RequestType.LoanRequest; });
            }

            // The band code is always copied from the loan type, so a posted value has no effect.
            loanRequest.LoanBandCode = loanType.LoanBandCode;

            //FUN Log Data
            if (!isAdd && AppSettings.AuditingDataEnabled)
            {
                // Before-state snapshot for the audit log, read before anything is written.
                oldEntity = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage).GetByIdForlogData((long)loanRequest.LoanRequestId);
            }

            RequestTypeModel requestTypeModel;
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                // Every save, including an edit, puts the request back into Draft status.
                loanRequest.RequesStatus = (byte)RequestStatus.Draft;
                isValid = SaveLoanRequest(loanRequest, ref errorMessage);

                if (isValid && !loanRequest.DisplayFromSig)
                {
                    // Returning early inside the using block disposes the scope without Complete,
                    // so the request write above is rolled back when attachments fail.
                    if (!SaveListAttachment(loanRequest))
                    {
                        return Json(new OperationOutput<bool, string>(false, ValidationMessageRes.FileNotSaved));
                    }
                    // An edit deletes the existing signatures and then sets isAdd to true so that
                    // the signature builders recreate them as for a new request. isAdd stays true
                    // for the rest of the action, so the mobile notification and hub refresh below
                    // also run for edits.
                    if (!isAdd)
                    {
                        //we delete  LoanRequestSignature just if we editing the loanRequest if it add it is inserted new
                        new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage).DeleteRequestSig((long)loanRequest.LoanRequestId);
                        isAdd = true; // set to true to add request sig

                    }
                    // The guarantor route is used only when a guarantor is named and the type
                    // requires the guarantor's approval. Otherwise the plain track signatures are
                    // built.
                    if (loanRequest.GuarantorCode != null && loanDetail.GuarantorApprovalRequired)
                    {
                        isValid = SaveGuarantorEmployee(loanRequest, isAdd, ref errorMessage, ref lstMailAddresses, ref userIdz);
                    }
                    else
                    {
                        isValid = SaveRequestSignatures(loanRequest, isAdd, ref errorMessage, ref lstMailAddresses, ref userIdz);
                    }

                }

                if (isValid)
                {
                    // Completes only on full success, committing the request, attachments and
                    // signatures together.
                    scope.Complete();
                }
            }
            // Request-type settings decide whether an email and a mobile notification are sent.
            requestTypeModel = new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestTypeEnum);
            if (isValid && !loanRequest.DisplayFromSig)
            {
                if (requestTypeModel.SendEmailNotification)
                {
                    // lstMailAddresses was filled by the signature builder, so the email reaches
                    // the signers it resolved.
                    EmailTemplateModel emailTemlateModel = GetEmailTemplateForRequest(loanRequest, EmailTemplateCodes.LoanWaitingApproval, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.LoanRequest, loanRequest.TrackCode, lstMailAddresses, null, null,
                        emailTemlateModel.Subject, emailTemlateModel.Body, (long)loanRequest.LoanRequestId);
                }
                // The success message is set even when the request type has email notifications
                // turned off.
                errorMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;
                if (AppSettings.AuditingDataEnabled)
                {
                    //LOG FUN Log Data
                    LogDataSave((long)loanRequest.LoanRequestId, oldEntity);
                }
            }

            // Runs for new requests and for edits, because isAdd was set above. A DisplayFromSig
            // edit never sets isAdd, so it skips this block.
            if (isValid && isAdd)
            {
                if (requestTypeModel.IsMobile)
                {
                    // Looks up the signature of the first signing step so that the notification
                    // data can point to it. StepNumber is fixed at 1 to match.
                    long signatureId = new BLL.WorkFlow.LoanRequestSignatureRepository(ConnectionString, CurrentLanguage)
                        .GetSignatureIdForNotificationFirstSign((long)loanRequest.LoanRequestId);
                    FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel
                    {
                        UserIdz = userIdz,
                        RequestType = (int)RequestType.LoanRequest,
                        TrackCode = loanRequest.TrackCode,
                        MailingList = lstMailAddresses,
                        NotificationTemplateCode = (int)MobileNotificationTemplateCodes.LoanWaitingApproval,
                        SignatureLink = GetSignatureLink((int)RequestType.LoanRequest, (double)loanRequest.LoanRequestId),
                        FirebaseRequestDataModel = new FirebaseRequestDataModel
                        {
                            RequestId = (long)loanRequest.LoanRequestId,
                            SignatureId = signatureId,
                            RequestType = (int)RequestType.LoanRequest,
                            StepNumber = 1
                        }
                    };
                    // Template rendering and sending happen on a background thread, so the
                    // response does not wait for the push.
                    SendFirebaseNotification(loanRequest, firebaseNotification);
                }
                // Notifies connected workflow clients that loan requests changed.
                StartWorkFlowHub(RequestType.LoanRequest);
            }

            if (loanRequest.DisplayFromSig)
            {
                errorMessage = ValidationMessageRes.SaveSuccess;
            }
            return Json(new OperationOutput<bool, string>(isValid, errorMessage));
        }


        /// <summary>
        /// Turns any exception from SaveRequestsAttachments into false. Save then reports
        /// FileNotSaved and leaves the transaction uncompleted.
        /// </summary>
        private bool SaveListAttachment(LoanRequestModel model)
        {
            try
            {
                SaveRequestsAttachments(model.RequestsFiles, (long)model.LoanRequestId, (RequestType)RequestTypeInt, false);

            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }
        #region LogData

        /// <summary>
        /// Writes the insert or update audit entry on a background thread. The HTTP request, user
        /// code and connection strings are read into locals first. The new state is reloaded from
        /// the database on the thread, and a null oldEntity means the entry is logged as an insert.
        /// </summary>
        private void LogDataSave(long loanRequestId, LoanRequestModel oldEntity)
        {
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var autoBinding = new System.Threading.Thread(delegate (object t)
            {
                LoanRequestModel loanRequest = new BLL.WorkFlow.LoanRequestRepository(connectionString, CurrentLanguage).GetByIdForlogData(loanRequestId);
                LoggingModel loggingModel = new LoggingModel();


                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = loanRequest;
                loggingModel.Remarks = oldEntity == null ? $"Inserting Loan request for Employee {loanRequest.EmployeeId}" :
                             $"Updating Loan request for Employee {loanRequest.EmployeeId}";
                loggingModel.RemarksAr = oldEntity == null ? $"إضافة طلب سلفة للموظف {loanRequest.EmployeeId}" :
                                            $"تعديل طلب سلفة للموظف {loanRequest.EmployeeId}";
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.update;

                LogAsync(request, userCode, SystemMenus.LoanRequest, new List<LoggingModel>() { loggingModel }, connectionString, loggingConnectionString);
            });
            // A background thread does not keep the process alive while the log is still being
            // written.
            autoBinding.IsBackground = true;
            autoBinding.Start();
        }
        #endregion
        /// <summary>
        /// Fills the amount-in-words fields, calling CurrencyNumbering with argument 1 for the
        /// Arabic text and 2 for the English text. It then adds or edits the request, and on add
        /// writes the new id back into the model, which the attachment and signature steps need.
        /// Any exception is logged and reported as GeneralError.
        /// </summary>
        private bool SaveLoanRequest(LoanRequestModel loanRequest, ref string errorMessage)
        {
            try
            {
                string country = CurrentCountry;

                // The cast to decimal needs LoanAmount to have a value.
                loanRequest.LoanArabicAmount = DALTATO.Utilities.CurrencyNumbering.Convert((decimal)loanRequest.LoanAmount,
                    1, country);
                loanRequest.LoanEnglishAmount = DALTATO.Utilities.CurrencyNumbering.Convert((decimal)loanRequest.LoanAmount,
                    2, country);

                using (BLL.WorkFlow.LoanRequestRepository loanRequestRepository = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage))
                {
                    if (loanRequest.LoanRequestId != null)
                    {
                        loanRequestRepository.Edit(loanRequest);
                    }
                    else
                    {
                        //HR
                        loanRequest.LoanRequestId = loanRequestRepository.Add(loanRequest);
                    }

                    // An OperationResult at or below 0 from either Add or Edit counts as a failed
                    // save.
                    if (loanRequestRepository.OperationResult <= 0)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        return false;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Loan Request Error", false);
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }


        }

        /// <summary>
        /// Looks up the security user's login name, used only in the inactive-user messages.
        /// </summary>
        private string GetUserName(int userId)
        {
            var securityUserRepository = new BLL.Common.SecurityUserRepository(ConnectionString, CurrentLanguage);
            var securityUser = securityUserRepository.GetById(userId);
            var username = securityUser.UserName;
            return username;
        }

        /// <summary>
        /// Builds the signature rows for the request's track and adds them in one AddRange.
        /// Resolution stops with a message at the first step that cannot be resolved and is not
        /// skippable. Skipped steps shift later step numbers down: with steps 1, 2 and 3 and step 2
        /// skipped, step 3 is stored as 2. Resolved recipients are added to lstMailAddresses, and
        /// userIdz receives the users to push to.
        /// </summary>
        private bool SaveRequestSignatures(LoanRequestModel loanRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                // Config WFDeleteSignatureAndAddInRequestModified: when true, rows are built even
                // when isAdd is false. Mail recipients are collected in either case.
                bool deleteSignatureAndAddInRequestModified = Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);


                var track = new BLL.WorkFlow.TrackRepository(ConnectionString, CurrentLanguage).GetById(loanRequest.TrackCode);
                BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
                BLL.Personal.EmployeeDelegationRepositry delegationRepositry = new BLL.Personal.EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                List<LoanRequestSignatureModel> lstSignatures = new List<LoanRequestSignatureModel>();
                int skipChecker = 0;
                // Ordered track: only the lowest-numbered step is an Actual turn and may be
                // delegated. The later steps are Additional turns and are not delegated.
                if (track.IsOrdered)
                {
                    var trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    // The signer is resolved relative to the requesting employee from the step's
                    // user type and user id.
                    var user = employeeRepository.GetEmployeeByUserType(loanRequest.EmployeeId, trackDetail.UserTypeId,
                        trackDetail.UserId, "", "");

                    // The first step of an ordered track is never skipped, even if it is marked
                    // Skippable.
                    if (user == null || user.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    // Delegation is looked up at the request's add date for loan requests. A
                    // delegate record with UserId 0 counts as not found.
                    var delegateUser = delegationRepositry.GetDelegatorId(loanRequest.RecordAddDate,
                        user.EmployeeCode, (int)RequestType.LoanRequest, loanRequest.EmployeeId);
                    if (delegateUser != null && delegateUser.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    // An inactive delegate is checked before the user's own active flag, and both
                    // produce a message naming the user.
                    if (delegateUser != null && delegateUser.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegateUser.UserId),
                                    trackDetail.UserTypeName);
                        return false;
                    }
                    if (user.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(user.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // When a delegate exists, it replaces the user both as mail recipient and as
                    // signer. In an ordered track only this first signer is mailed.
                    lstMailAddresses.Add(delegateUser ?? user);

                    if (isAdd || deleteSignatureAndAddInRequestModified)
                    {
                        int newUserId1 = delegateUser?.UserId ?? user.UserId;

                        lstSignatures.Add(new LoanRequestSignatureModel
                        {
                            UserId = newUserId1,
                            StepNumber = trackDetail.StepNumber,
                            Turn = (int)RequestSignatureTurnTypes.Actual,
                            Approved = (byte)RequestApprovalTypes.NotApproved,
                            LoanRequestId = (long)loanRequest.LoanRequestId,
                            UserTypeCode = trackDetail.UserTypeId
                        });

                        // The later steps are resolved in the order the track detail list gives
                        // them.
                        foreach (var item in track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            var otherUser = employeeRepository.GetEmployeeByUserType(loanRequest.EmployeeId, item.UserTypeId,
                                item.UserId, "", "");

                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                if (item.Skippable)
                                {
                                    skipChecker++;
                                    continue;
                                }
                                else
                                {
                                    errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, item.UserTypeName);
                                    return false;
                                }
                            }

                            // An inactive later signer is skipped when the step is skippable and
                            // fails otherwise, and a skip lowers the numbers of the steps after
                            // it.
                            if (otherUser != null && otherUser.Active == 0)
                            {
                                if (!item.Skippable)
                                {
                                    errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), item.UserTypeName);
                                    return false;
                                }
                                else
                                {
                                    skipChecker++;
                                    continue;
                                }
                            }
                            if (otherUser != null)
                            {
                                // With IgnoreDuplicateUser, a user who already has a row is not
                                // added again. skipChecker is not raised for that case, so the
                                // step number is left unused.
                                if (!track.IgnoreDuplicateUser ||
                                    !lstSignatures.Any(x => x.UserId == otherUser.UserId))
                                {
                                    lstSignatures.Add(new LoanRequestSignatureModel
                                    {
                                        UserId = otherUser.UserId,
                                        StepNumber = item.StepNumber - skipChecker,
                                        Approved = (byte)RequestApprovalTypes.NotApproved,
                                        Turn = (byte)RequestSignatureTurnTypes.Additional,
                                        LoanRequestId = (long)loanRequest.LoanRequestId,
                                        UserTypeCode = item.UserTypeId

                                    });
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Unordered track: every step is resolved and may be delegated on its own, and
                    // each one becomes an Actual turn.
                    foreach (var item in track.WF_TrackDetail)
                    {
                        var user = employeeRepository.GetEmployeeByUserType(loanRequest.EmployeeId, item.UserTypeId, item.UserId, "", "");

                        if (user == null || user.UserId == 0)
                        {
                            if (item.Skippable)
                            {
                                skipChecker++;
                                continue;
                            }
                            else
                            {
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, item.UserTypeName);
                                return false;
                            }
                        }

                        var delegateUser = delegationRepositry.GetDelegatorId(loanRequest.RecordAddDate,
                            user.EmployeeCode, (int)RequestType.LoanRequest, loanRequest.EmployeeId);
                        // In this branch a delegate with UserId 0 is treated like a missing user,
                        // so the step is skipped if skippable and fails otherwise.
                        if (delegateUser != null && delegateUser.UserId == 0)
                        {
                            if (item.Skippable)
                            {
                                skipChecker++;
                                continue;
                            }
                            else
                            {
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, item.UserTypeName);
                                return false;
                            }
                        }

                        // Recipients are collected even when no rows are built because isAdd and
                        // the config flag are both false.
                        lstMailAddresses.Add(delegateUser ?? user);
                        if (isAdd || deleteSignatureAndAddInRequestModified)
                        {
                            int newUserId = delegateUser?.UserId ?? user.UserId;

                            lstSignatures.Add(new LoanRequestSignatureModel
                            {
                                UserId = newUserId,
                                StepNumber = item.StepNumber - skipChecker,
                                Approved = (byte)RequestApprovalTypes.NotApproved,
                                Turn = (byte)RequestSignatureTurnTypes.Actual,
                                LoanRequestId = (long)loanRequest.LoanRequestId,
                                UserTypeCode = item.UserTypeId
                            });
                        }
                    }

                }
                if (lstSignatures.Any())
                {
                    var loanRequestSignatureRepository = new BLL.WorkFlow.LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    loanRequestSignatureRepository.AddRange(lstSignatures);
                    // userIdz is taken from the rows just built, using WhereIf keyed on
                    // track.IsOrdered with the step-1 condition, and is de-duplicated.
                    userIdz = lstSignatures.WhereIf(track.IsOrdered, p => p.StepNumber == 1)
                        .Select(x => x.UserId).Distinct().ToList();
                    // Success depends on the repository having written the batch.
                    return loanRequestSignatureRepository.OperationResult > 0;
                }
                else
                {
                    // Having nothing to add, for example an edit with the config flag off, still
                    // counts as success.
                    return true;
                }
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Request Signatures Error", false);
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }

        }

        /// <summary>
        /// Puts the guarantor first as step 0, resolved with the Employee user type for the
        /// guarantor and possibly delegated. Every track step follows as an Additional turn without
        /// delegation. Skipped steps keep their original numbers here. Every signer that is added
        /// also goes into lstMailAddresses.
        /// </summary>
        private bool SaveGuarantorEmployee(LoanRequestModel loanRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                bool deleteSignatureAndAddInRequestModified = Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);

                BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
                BLL.Personal.EmployeeDelegationRepositry delegationRepositry = new BLL.Personal.EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);

                var user = employeeRepository.GetEmployeeByUserType((int)loanRequest.GuarantorCode, (int)TrackUserTypes.Employee,
                       0, "", "");
                int skipChecker = 0;
                if (user == null || user.UserId == 0)
                {
                    // When no user was found, user?.Name yields null, which string.Format renders
                    // as empty text in the message.
                    errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, user?.Name);
                    return false;
                }

                var delegateUser = delegationRepositry.GetDelegatorId(loanRequest.RecordAddDate,
                    user.EmployeeCode, (int)RequestType.LoanRequest, loanRequest.EmployeeId);
                if (delegateUser != null && delegateUser.UserId == 0)
                {
                    errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, user.Name);
                    return false;
                }

                lstMailAddresses.Add(delegateUser ?? user);

                // Rows are built only for a new request or when the config flag is on. Otherwise
                // only the guarantor is collected as a mail recipient.
                if (isAdd || deleteSignatureAndAddInRequestModified)
                {
                    List<LoanRequestSignatureModel> lstSignatures = new List<LoanRequestSignatureModel>();
                    int newUserId1 = delegateUser?.UserId ?? user.UserId;

                    lstSignatures.Add(new LoanRequestSignatureModel
                    {
                        UserId = newUserId1,
                        StepNumber = 0,
                        Turn = (int)RequestSignatureTurnTypes.Actual,
                        Approved = (byte)RequestApprovalTypes.NotApproved,
                        LoanRequestId = (long)loanRequest.LoanRequestId
                    });

                    var track = new BLL.WorkFlow.TrackRepository(ConnectionString, CurrentLanguage).GetById(loanRequest.TrackCode);
                    foreach (var item in track.WF_TrackDetail)
                    {
                        var otherUser = employeeRepository.GetEmployeeByUserType(loanRequest.EmployeeId, item.UserTypeId,
                            item.UserId, "", "");
                        if (otherUser == null || otherUser.UserId == 0)
                        {
                            if (item.Skippable)
                            {
                                skipChecker++;
                                continue;
                            }
                            else
                            {
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, item.UserTypeName);
                                return false;
                            }
                        }

                        if (otherUser != null)
                        {
                            // Duplicate users are dropped under IgnoreDuplicateUser, as in
                            // SaveRequestSignatures, so a track step matching the guarantor is not
                            // added twice.
                            if (!track.IgnoreDuplicateUser ||
                                !lstSignatures.Any(x => x.UserId == otherUser.UserId))
                            {
                                lstSignatures.Add(new LoanRequestSignatureModel
                                {
                                    UserId = otherUser.UserId,
                                    StepNumber = item.StepNumber,
                                    Approved = (byte)RequestApprovalTypes.NotApproved,
                                    Turn = (byte)RequestSignatureTurnTypes.Additional,
                                    LoanRequestId = (long)loanRequest.LoanRequestId,
                                    UserTypeCode = item.UserTypeId

                                });
                                lstMailAddresses.Add(otherUser);
                            }
                        }

                    }
                    if (lstSignatures.Any())
                    {
                        var loanRequestSignatureRepository = new BLL.WorkFlow.LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
                        loanRequestSignatureRepository.AddRange(lstSignatures);
                        // Same userIdz derivation as in SaveRequestSignatures. The guarantor's
                        // step 0 does not match step 1.
                        userIdz = lstSignatures.WhereIf(track.IsOrdered, p => p.StepNumber == 1)
                            .Select(x => x.UserId).Distinct().ToList();
                        return loanRequestSignatureRepository.OperationResult > 0;
                    }
                }

                // Reached when no rows were built, which counts as success.
                return true;



            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Guarantor Employee Error", false);
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }



        /// <summary>
        /// Loads the template for the given code and the employee's level (0 when the level is
        /// missing) and renders its Body with Razor against LoanRequestFields. When
        /// SubjectAppendCode asks for it, the employee's Arabic or English name is appended to the
        /// subject. Any other code appends only a space followed by empty text.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(LoanRequestModel loanRequest, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {

            // The signature link points to the request by type and id. Save and Cancel call this
            // method only after the id has been set.
            string signatureLink = GetSignatureLink((double)RequestType.LoanRequest, (double)loanRequest.LoanRequestId);

            var employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepository.GetEmpInfoForEmailTemplate(loanRequest.EmployeeId);
            // The signed-in user's employee name fills the signatory fields. A user without an
            // employee code is looked up as 0.
            var currentEmployee = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());
            var emailTemplateRepository = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode ?? 0, null);
            LoanRequestFields loanRequestFields = GetTemplateFields(signatureLink, loanRequest, lstMailAddresses, employee, currentEmployee);
            emailTemplate.Body = ERPWeb.Helper.ExtentionMethods.RazorParse(emailTemplate.Body, loanRequestFields);
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.Arabic:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.English:
                        subjectAppend = employee.English_Name;
                        break;

                }

                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppend;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Builds the Razor model shared by the email and mobile templates. With several recipients
        /// the receiver name is "All" (and its Arabic counterpart), with one recipient it is that
        /// recipient's names, and with none it is empty.
        /// </summary>
        private LoanRequestFields GetTemplateFields(string signatureLink, LoanRequestModel loanRequest,
            List<EmployeeModel> lstMailAddresses, EmployeeModel employee, EmployeeModel currentEmployee)
        {
            string receiverUserArName;
            string receiverUserEnName;
            if (lstMailAddresses.Count > 1)
            {
                receiverUserArName = "جميعاً";
                receiverUserEnName = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                receiverUserArName = lstMailAddresses[0].Arabic_Name;
                receiverUserEnName = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverUserArName = string.Empty;
                receiverUserEnName = string.Empty;
            }

            // The request date is written as yyyy-MM-dd. A null loan amount leaves Amount null,
            // and a missing current employee leaves the signatory names empty.
            LoanRequestFields loanRequestFields = new LoanRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = loanRequest.RequestDate.ToString("yyyy-MM-dd"),
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = receiverUserArName,
                ReceiverUserNameEn = receiverUserEnName,
                Amount = loanRequest.LoanAmount != null ? ((double)loanRequest.LoanAmount).ToString() : null,
                NumberOfInstallment = loanRequest.NumberOfInstallments.ToString(),
                Notes = loanRequest.RequestReason,
                SignatureLink = signatureLink
            };
            return loanRequestFields;
        }

        /// <summary>
        /// Returns the salary base for the loan type only for employees on whom the user has the
        /// full option. For anyone else it returns Data 0 with IsDataFound false.
        /// </summary>
        public JsonResult GetTotalSalary(int loanTypeCode, int employeeId)
        {
            if (CurrentUser.UserEmployeesFullOption.Contains(employeeId))
            {

                var salary = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage).GetTotalSalaryForEmployee(employeeId, loanTypeCode);
                return Json(new
                {
                    Data = salary,
                    IsDataFound = true
                }, JsonRequestBehavior.AllowGet);
            }
            return Json(new
            {
                Data = 0,
                IsDataFound = false
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Delete

        /// <summary>
        /// Deletes only when nobody has approved and the current user created the request. The main
        /// type is not checked here, so a cancel request can also be deleted, which LogDataDelete
        /// reflects.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestDelete))
                return View(UnAuthorized);

            bool isValid = false;
            string errorMessage;
            try
            {
                // The details model is loaded before the delete so that its attachment list is
                // still available afterwards.
                LoanRequestModel loanRequestModel = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(id);
                if (loanRequestModel.HaveAnyApproval || loanRequestModel.RecordAddBy != CurrentUser.UserCode)
                {
                    return Json(new OperationOutput<bool, string>(false, WFCommonRes.MsgCantDeleteRequestHaveAction));
                }

                BLL.WorkFlow.LoanRequestRepository loanRequestRepository = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage);
                //FUN Log Data
                LoanRequestModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // Snapshot for the audit log, read before the row is removed.
                    oldEntity = loanRequestRepository.GetByIdForlogData(id);
                }
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    loanRequestRepository.Delete(id);
                    if (loanRequestRepository.OperationResult > 0)
                    {
                        // Attachment files are removed only after the database delete has reported
                        // success.
                        if (loanRequestModel.RequestsFiles != null && loanRequestModel.RequestsFiles.Count > 0)
                        {
                            DeleteAttachments(loanRequestModel);
                        }
                        isValid = true;
                        errorMessage = ValidationMessageRes.DeleteSuccess;
                    }
                    else
                    {
                        isValid = false;
                        errorMessage = ValidationMessageRes.DeleteFailed;
                    }
                    if (isValid)
                    {
                        // The scope is completed only on success, so a failed delete leaves
                        // nothing committed.
                        scope.Complete();
                    }

                }
                // Auditing runs after the scope has been disposed, and only for a successful
                // delete.
                if (isValid && AppSettings.AuditingDataEnabled)
                {
                    //LOG FUN Log Data
                    LogDataDelete(oldEntity);
                }
            }
            catch (Exception ex)
            {
                isValid = false;
                errorMessage = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Loan Request Error", false);
            }
            if (isValid)
            {
                // Connected workflow clients are refreshed only after a successful delete.
                StartWorkFlowHub(RequestType.LoanRequest);
            }
            return Json(new OperationOutput<bool, string>(isValid, errorMessage));
        }
        /// <summary>
        /// Folder path parts are the workflow module, the request type padded to three digits and
        /// the request id padded to seven. For example, a type value of 5 and id 42 give "005" and
        /// "0000042".
        /// </summary>
        private void DeleteAttachments(LoanRequestModel model)
        {
            DeleteRequestFile(ERPWeb.Helper.CommonHelper.WorkFlowModuel, ((int)RequestTypeEnum).ToString("000"), ((long)model.LoanRequestId).ToString("0000000"));

        }
        #region LogData

        /// <summary>
        /// Logs the delete on a background thread. For a cancel request it also logs the original
        /// request's Closed flag going from true back to false.
        /// </summary>
        private void LogDataDelete(LoanRequestModel oldEntity)
        {
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var autoBinding = new System.Threading.Thread(delegate (object t)
            {
                string remarks = $"Removing Loan request for Employee {oldEntity.EmployeeId}";
                string remarksAr = $"حذف طلب سلفة للموظف {oldEntity.EmployeeId}";
                var loggingModel = new List<LoggingModel>();
                loggingModel.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete,
                });
                if (oldEntity.CancelRequestNumber != null)
                {
                    loggingModel.Add(new LoggingModel()
                    {
                        OldEntity = new LoanRequestModel() { LoanRequestId = oldEntity.CancelRequestNumber, Closed = true },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.update,
                        NewEntity = new LoanRequestModel() { LoanRequestId = oldEntity.CancelRequestNumber, Closed = false },
                    });
                }
                LogAsync(request, userCode, SystemMenus.LoanRequest, loggingModel, connectionString, loggingConnectionString);
            });
            autoBinding.IsBackground = true;
            autoBinding.Start();
        }
        #endregion
        #endregion
        #region Cancel Request

        /// <summary>
        /// Creates a cancel request by copying the original, clearing its id, setting the Cancel
        /// main type with CancelRequestNumber pointing to the original, and resetting the date,
        /// creator and approvals. CancelLoan inserts the copy, and signatures are built as new. The
        /// email uses the cancel template and is sent without checking the request type's email
        /// setting.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.LoanRequestCancel))
                return View(UnAuthorized);

            bool isValid;
            string errorMessage = string.Empty;
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            List<int> userIdz = new List<int>();
            try
            {
                BLL.WorkFlow.LoanRequestRepository loanRequestRepository = new BLL.WorkFlow.LoanRequestRepository(ConnectionString, CurrentLanguage);
                // The original is loaded by id and then changed in place to become the new cancel
                // record.
                LoanRequestModel model = loanRequestRepository.GetById(id);

                #region Fill Field

                // A null id makes the copy a new record instead of an update of the original.
                model.LoanRequestId = null;

                model.MainType = (byte)RequestMainType.Cancel;             // 1 إلغاء     
                model.Closed = false;
                // Links the new record to the request being cancelled. LogDataCancel and
                // LogDataDelete rely on this link.
                model.CancelRequestNumber = id;
                model.RecordAddDate = currentDate;
                model.AddDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentDate, (int)DateCalendarTypes.Picker);
                model.RecordAddBy = CurrentUser.UserCode;
                model.DepartmentApproval = (int)RequestApprovalTypes.NotApproved;
                model.HRApproval = (int)RequestApprovalTypes.NotApproved;
                List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The new id is written back, because the signature rows, the email link and
                    // the audit entry all need it.
                    model.LoanRequestId = loanRequestRepository.CancelLoan(model);

                    if (loanRequestRepository.OperationResult > 0)
                    {
                        // Cancellations always go through the track signatures with isAdd true and
                        // never through the guarantor route.
                        isValid = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses,ref userIdz);
                    }
                    else
                    {
                        isValid = false;
                        errorMessage = LoanRequestRes.CancelLoanFailed;
                    }

                    if (isValid)
                    {
                        scope.Complete();
                    }
                }

                if (isValid)
                {
                    EmailTemplateModel emailTemlateModel = GetEmailTemplateForRequest(model, EmailTemplateCodes.WFLoanRequestCancel, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.LoanRequest, model.TrackCode, lstMailAddresses, null, null,
                        emailTemlateModel.Subject, emailTemlateModel.Body, (long)model.LoanRequestId);
                    // Cancel-specific success message, set only when the whole operation
                    // succeeded.
                    errorMessage = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        //LOG FUN Log Data
                        LogDataCancel(id, (long)model.LoanRequestId);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                isValid = false;
                errorMessage = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Loan Request Error", false);
            }

            if (isValid)
            {
                // Refreshes connected workflow clients after a successful cancel.
                StartWorkFlowHub(RequestType.LoanRequest);
                
            }

            return Json(new OperationOutput<bool, string>(isValid, errorMessage));
        }
        #region LogData

        /// <summary>
        /// Logs two entries on a background thread: the original request's Closed flag going from
        /// false to true, and the insert of the new cancel request, which is reloaded from the
        /// database on the thread.
        /// </summary>
        private void LogDataCancel(long loanRequestId, long loanRequestIdCancelled)
        {
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var autoBinding = new System.Threading.Thread(delegate (object t)
            {
                LoanRequestModel cancelLoanRequest = new BLL.WorkFlow.LoanRequestRepository(connectionString, CurrentLanguage).GetByIdForlogData(loanRequestIdCancelled);
                string remarks = $"Cancelling Loan request for Employee {cancelLoanRequest.EmployeeId}";
                string remarksAr = $"إلغاء طلب سلفة للموظف {cancelLoanRequest.EmployeeId}";


                var logModel = new List<LoggingModel>();
                logModel.Add(new LoggingModel()
                {
                    OldEntity = new LoanRequestModel() { LoanRequestId = loanRequestId, Closed = false },
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.update,
                    NewEntity = new LoanRequestModel() { LoanRequestId = loanRequestId, Closed = true }
                });
                logModel.Add(new LoggingModel()
                {
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Insert,
                    NewEntity = cancelLoanRequest,

                });




                LogAsync(request, userCode, SystemMenus.LoanRequest, logModel, connectionString, loggingConnectionString);
            });
            autoBinding.IsBackground = true;
            autoBinding.Start();
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the loan type list as JSON, with no privilege check.
        /// </summary>
        public JsonResult GetLoanType()
        {
            var loanType = new BLL.WorkFlow.LoanTypeRepository(ConnectionString, CurrentLanguage);
            return Json(loanType.GetLoanTypes(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Copies the connection string, language and employee code into the notification model on
        /// the request thread. It then renders the template and sends on a background thread, where
        /// data access uses only the values copied into the model.
        /// </summary>
        private void SendFirebaseNotification(LoanRequestModel loanRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;

            var autoBinding = new System.Threading.Thread(delegate (object t)
            {
                firebaseNotification.MobileNotificationTemplateModel =
                    GetNotificationFieldForRequest(loanRequest, firebaseNotification);
                SendFirebaseNotification(firebaseNotification);
            });
            autoBinding.IsBackground = true;
            autoBinding.Start();
        }

        /// <summary>
        /// Renders both the English and the Arabic body with the same fields. Receiver names come
        /// from the notification's MailingList.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(LoanRequestModel loanRequest,
            FirebaseNotificationCommenModel firebaseNotification)
        {

            var employeeRepository = new BLL.Personal.EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = employeeRepository.GetEmpInfoForEmailTemplate(loanRequest.EmployeeId);



            var mobileNotificationTemplateRepository = new BLL.Common.MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            // The template is chosen by notification template code and request type.
            MobileNotificationTemplateModel mobileNotificationTemplateModel = mobileNotificationTemplateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            var currentEmployee = employeeRepository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());
            LoanRequestFields loanRequestFields = GetTemplateFields(firebaseNotification.SignatureLink, loanRequest, firebaseNotification.MailingList, employee, currentEmployee);
            mobileNotificationTemplateModel.Body = ERPWeb.Helper.ExtentionMethods.RazorParse(mobileNotificationTemplateModel.Body, loanRequestFields);
            mobileNotificationTemplateModel.Arabic_Body = ERPWeb.Helper.ExtentionMethods.RazorParse(mobileNotificationTemplateModel.Arabic_Body, loanRequestFields);

            return mobileNotificationTemplateModel;

        }

        /// <summary>
        /// Returns the type's category and split flag together with settings read from its first
        /// detail row only.
        /// </summary>
        public JsonResult GetLoanTypeDetails(int loanTypeCode)
        {
            var loanType = new BLL.WorkFlow.LoanTypeRepository(ConnectionString, CurrentLanguage).GetById(loanTypeCode);
            return Json(new
            {
                LoanCategoryCode = loanType.LoanCategoryCode,
                CanEditLoanDate = loanType.LoanTypeDetials[0].CanEditLoanDate,
                DisplayMonthToStartLoanDeduct = loanType.LoanTypeDetials[0].DisplayMonthToStartLoanDeduct,
                HasGuarantor = loanType.LoanTypeDetials[0].HasGuarantor,
                HasSplitLoan = loanType.IsSplitLoan,
                IsAttachmentRequired = loanType.LoanTypeDetials[0].IsAttachmentRequired
            }, JsonRequestBehavior.AllowGet);
        }
    }
}
