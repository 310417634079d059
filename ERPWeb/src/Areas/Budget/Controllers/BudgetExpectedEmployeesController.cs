/*
 * Manages the expected employees planned under a numeric budget line: listing them per line,
 * opening an add/edit form, saving and deleting. GetPositionSectionData fetches budget data for a
 * budget head, section and position and stores the head's MonthsCount in TempData.
 * TempDataMonthsCount later peeks at that value so the form opened by GET Save carries the same
 * month count, falling back to 1 when nothing was stored; the form therefore shows the intended
 * count only when GetPositionSectionData has been called beforehand. POST Save builds a fresh
 * audit object for add or edit before calling the service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using BLL.Base;
using MODELS = Models.Budget;
using Models.Budget;
using Models.Base;
using Models.Base.Resources;
using Models.Budget.Resources;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using Models.Recruitment.Resources;
using Kendo.Mvc.Extensions;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class BudgetExpectedEmployeesController : BaseController
    {
        private readonly IApiBudgetService _apiBudgetService;
        /// <summary>
        /// Peek reads the entry without marking it for removal, so the value stays available to
        /// later requests until it is replaced; with no stored value the count is 1.
        /// </summary>
        public int TempDataMonthsCount
        {
            get
            {
                return TempData.Peek("MonthsCount") == null ? 1 : (int)TempData.Peek("MonthsCount");
            }
        }
        public BudgetExpectedEmployeesController(IApiBudgetService apiBudgetService)
        {
            this._apiBudgetService = apiBudgetService;
        }

        #region Views
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetExpectedEmployeesSearch })]
        [Audit]
        public ActionResult Index(int? budgetHeadCode)
        {
            // A missing budget head code reaches the view as 0.
            ViewBag.BudgetHeadCode = budgetHeadCode ?? 0;
            return View();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Unlike the paged grids, the whole list for the line is fetched and Kendo's
        /// ToDataSourceResult applies the grid's paging, sorting and filtering in memory. Without a
        /// line code the grid receives a JSON null and no service call is made.
        /// </summary>
        public async Task<ActionResult> BudgetExpectedEmployeeDetails_Read([DataSourceRequest] DataSourceRequest request, int? budgetNumericBudgetCode)
        {
            if (budgetNumericBudgetCode is null)
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            IList<BudgetExpectedEmployeeModel> result;

            WebApiResponse<IList<BudgetExpectedEmployeeModel>> response;

            response = await _apiBudgetService.GetBudgetExpectedEmployeesByBudgetNumericBudgetCode(budgetNumericBudgetCode.Value);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
            }

            result = response.Response;

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetExpectedEmployeesModify, (int)SecurityPrivilege.BudgetExpectedEmployeesView })]
        public async Task<ActionResult> Save(int? id)
        {
            // Both branches render the shared _Item partial and take MonthsCount from TempData.
            if (id is null)
            {
                MODELS.BudgetExpectedEmployeeModel result = new()
                {
                    MonthsCount = TempDataMonthsCount
                };

                return PartialView("_Item", result);
            }
            else
            {
                WebApiResponse<MODELS.BudgetExpectedEmployeeModel> response;
                response = await _apiBudgetService.GetBudgetExpectedEmployee(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
                }

                MODELS.BudgetExpectedEmployeeModel result = response.Response;
                // Overrides whatever month count the fetched record carried with the value from
                // TempData.
                result.MonthsCount = TempDataMonthsCount;
                return PartialView("_Item", result);
            }
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetExpectedEmployeesModify })]
        public async Task<ActionResult> Save(MODELS.BudgetExpectedEmployeeModel model)
        {

            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                // Client-local equivalent of the current UTC time, used for the Gregorian and
                // Hijri audit stamps.
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<MODELS.BudgetExpectedEmployeeModel> response;

                // On edit Audit is a new CreateModifyModel holding only the modification fields,
                // on add only the creation fields; any audit values posted with the form are
                // replaced.
                if (model.BudgetExpectedEmployeeCode != null)
                {
                    // Edit
                    model.Audit = new CreateModifyModel()
                    {
                        ModificationDate = clientDateTime,
                        ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                        ModifiedBy = CurrentUser.UserCode
                    };

                    response = await _apiBudgetService.EditBudgetExpectedEmployee(model, model.BudgetExpectedEmployeeCode);
                }
                else
                {
                    // Add
                    model.Audit = new CreateModifyModel()
                    {
                        CreationDate = clientDateTime,
                        CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                        CreatedBy = CurrentUser.UserCode
                    };

                    response = await _apiBudgetService.AddBudgetExpectedEmployee(model);

                }

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
                }


            }
            catch (Exception ex)
            {
                // Exceptions are logged in full, and the client receives only the generic error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Save Budget Expected Employee Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetExpectedEmployeesDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response;

                // Only IsSucceded is checked; the bool payload of the response is not read.
                response = await _apiBudgetService.RemoveBudgetExpectedEmployee(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetHeadRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Delete Budget Expected Employee Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return Json(new
            {
                success =
                    true,
                message = ValidationMessageRes.SaveSuccess
            });
        }

        public async Task<ActionResult> GetPositionSectionData(int budgetHeadCode, string sectionCode, string positionCode)
        {
            Dictionary<string, object> param = new()
            {
                { "budgetHeadCode", budgetHeadCode },
                { "sectionCode", sectionCode },
                { "positionCode", positionCode }
            };


            // On success the payload is returned as JSON and also supplies the budget head's month
            // count stored below.
            WebApiResponse<BudgetNumericBudgetModel> result;

            result = await _apiBudgetService.GetPositionSectionData(param);

            if (result.IsSucceded)
            {
                // Stored for TempDataMonthsCount, which a later GET Save reads with Peek to size
                // the form.
                TempData["MonthsCount"] = result.Response.BudgetHead.MonthsCount;
                return Json(result.Response, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }
        }

        #endregion
    }
}
