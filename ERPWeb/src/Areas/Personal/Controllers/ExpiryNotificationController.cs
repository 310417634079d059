/*
 * Serves the expiry-notification screen, its grid data and a per-employee reminder mail. Index
 * checks permission 7002 and returns a partial view for Ajax calls or the full page otherwise.
 * ExpiryNotifications_Read fills the search with the current user's section and employee scope,
 * then passes it to ExpiryNotificationsRepository, whose rows a Kendo grid pages and sorts.
 * SendEmail looks up the employee and picks a template by notification code and employee level. It
 * fills the template placeholders through RazorParse and hands the mail to
 * SendMailWithEmbeddedImagesAsync only when the address is valid, reporting each outcome as JSON
 * with success and message.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;
using Models.Dashboard.Personnel;
using Models.Personal;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.Mvc;
using BLL.Common;
using Models.Base.Resources;
using Models.Base;
using BLL.Base;
using BLL.Dashboard.Personnel;
using BLL.Personal;
using ERPWeb.Controllers;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ExpiryNotificationController : BaseController
    {
        #region Views
        [Audit]
        public ActionResult Index(ExpiryNotificationSearch model)
        {
            // SendEmail is guarded by the same permission code; a user without it gets the
            // UnAuthorized view.
            if (!CheckAuthorization(7002))
            {
                return View(UnAuthorized);
            }

            // The category list is set on every call, so the Ajax partial and the full page both
            // have it.
            ViewBag.ExpiryNotificationsCategories = CommonHelper.GetExpiryNotificationsCategories();

            // Ajax calls get only the partial markup to place into an existing page; direct
            // navigation gets the full layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }
        #endregion

        #region Read
        public ActionResult ExpiryNotifications_Read([DataSourceRequest] DataSourceRequest request, ExpiryNotificationSearch search)
        {

            // An empty section filter falls back to every section of the user, joined as a comma
            // list such as "3,7,12"; a non-empty filter is passed on as the client sent it.
            if (string.IsNullOrEmpty(search.SectionCodes))
            {
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);
            }

            // The employee scope always comes from the current user and replaces whatever the
            // client sent in these two fields.
            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            search.EmployeeCodesFullOption = string.Join(",",CurrentUser.UserEmployeesFullOption);

            List<ExpiryNotificationModel> lst = new ExpiryNotificationsRepository(ConnectionString, CurrentLanguage).GetExpiryNotifications(search);

            // ToDataSourceResult applies the grid's paging, sorting and filtering to the full list
            // the repository returned; AllowGet lets the grid read with GET.
            return Json(lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save

        [HttpPost]
        public ActionResult SendEmail(ExpiryNotificationModel model)
        {
            if (!CheckAuthorization(7002))
            {
                return View(UnAuthorized);
            }

            try
            {
                EmployeeModel employee = new EmployeeRepository(ConnectionString, CurrentLanguage)
                                         .GetEmployeeName(model.EmployeeCode);
                var repo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
                // The template depends on the notification code and the employee's level, and a
                // null LevelCode is sent as 0.
                EmailTemplateModel emailTemplate = repo.GetEmailTemplate(model.ExpiryNotificationCode, employee.LevelCode.GetValueOrDefault(), null);

                ExpiryNotificationFields emailFields = new ExpiryNotificationFields();

                emailFields.EmployeeCode = employee.EmployeeCode.ToString();
                emailFields.EmployeeName = employee.English_Name;
                emailFields.EmployeeNameAr = employee.Arabic_Name;
                emailFields.DepartmentName = employee.DepartmentName;
                emailFields.DepartmentNameAr = employee.DepartmentNameAr;
                emailFields.SectionName = employee.SectionName;
                emailFields.SectionNameAr = employee.SectionNameAr;
                emailFields.DirectManagerName = employee.DirectManagerName;
                emailFields.DirectManagerNameAr = employee.DirectManagerNameAr;
                // The date is written as zero-padded year-month-day text before it goes into the
                // template.
                emailFields.ExpireDate = model.ExpireDate.ToString("yyyy-MM-dd");

                // Only the body is run through RazorParse with these fields; the subject is sent
                // as stored in the template.
                emailTemplate.Body = emailTemplate.Body.RazorParse(emailFields);
                bool success = true;
                string message = String.Empty;

                // Without a valid address nothing is sent, and the client gets success false with
                // the no-email message rather than the general error.
                if (IsValidEmailAddress(employee.EMail))
                {
                    var sendTo = new List<MailAddress> { new MailAddress(employee.EMail, employee.Name) };

                    // The returned value is not checked, so success stays true once this call
                    // returns. The branch's email folder, or an empty path when unset, is mapped
                    // to a physical folder for embedded images.
                    SendMailWithEmbeddedImagesAsync(ConnectionString, sendTo, null, null, emailTemplate.Subject, emailTemplate.Body,
                                      Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                                      "ExpiryNotification", model.ExpiryNotificationCode, 5, null, false, true);
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.UserDoesNotHaveEmail;
                }

                return Json(new { success, message });
            }
            catch (Exception ex)
            {
                // Any exception thrown above ends here, for example a null employee or template
                // when its members are read. The exception is logged and falls through to the
                // general-error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Send Email Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
