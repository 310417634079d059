/*
 * Serves the missed-required-document screen, its grid data and a reminder mail, following the
 * same request flow as the expiry-notification screen. Index always returns a partial view.
 * MissedNotifications_Read sends the user's scope and the current country to
 * GetMissedNotifications. SendEmail uses one fixed template for every category. It takes the
 * document name from the missed-category lookup that matches the model's code and places that name
 * into the mail body before sending to the employee's valid address.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;
using Models.Dashboard.Personnel;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class MissedNotificationController : BaseController
    {
        #region Views
        [Audit]
        public ActionResult Index(ExpiryNotificationSearch model)
        {
            // Authorization goes through CommonHelper here instead of the base controller's
            // method, using the same code as the expiry screen.
            if (!CommonHelper.CheckAuthorization(7002))
            {
                return View(UnAuthorized);
            }

            ViewBag.MissedNotificationsCategories = CommonHelper.GetMissedNotificationsCategories();
            // Unlike the expiry screen, the result is always partial, so a direct request gets no
            // layout.
            return PartialView(model);
        }
        #endregion

        #region Read
        public ActionResult MissedNotifications_Read([DataSourceRequest] DataSourceRequest request, ExpiryNotificationSearch search)
        {

            // An empty section filter falls back to all of the user's sections; a supplied filter
            // is passed on unchanged.
            if (string.IsNullOrEmpty(search.SectionCodes))
            {
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);
            }

            // Only UserEmployees is sent; this search leaves EmployeeCodesFullOption unset.
            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);

            // Unlike the expiry read, the current country goes to the repository along with the
            // search.
            List<ExpiryNotificationModel> lst = new ExpiryNotificationsRepository(ConnectionString, CurrentLanguage).GetMissedNotifications(search, CurrentCountry);

            return Json(lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save

        [HttpPost]
        public ActionResult SendEmail(ExpiryNotificationModel model)
        {

            if (!CommonHelper.CheckAuthorization(7002))
            {
                return View(UnAuthorized);
            }

            try
            {
                EmployeeModel employee = new EmployeeRepository(ConnectionString, CurrentLanguage)
                                         .GetEmployeeName(model.EmployeeCode);
                var repo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
                // The template code is fixed and not taken from the model; the model's
                // ExpiryNotificationCode picks the document name below and tags the send.
                EmailTemplateModel emailTemplate = repo.GetEmailTemplate(83,
                    employee.LevelCode.GetValueOrDefault(), null);
                // This finds the missed category whose LookupCode equals the model's code. With no
                // match the name is null, and the template receives null in both document-name
                // fields.
                var notificationTypeName = 
                    CommonHelper.GetMissedNotificationsCategories().FirstOrDefault(
                        p => p.LookupCode == model.ExpiryNotificationCode)?.LookupName;
                // The English and Arabic document-name fields both get the same lookup name.
                EmployeeRequiredDocumentFields emailFields = new EmployeeRequiredDocumentFields
                {
                    EmployeeCode = employee.EmployeeCode.ToString(),
                    EmployeeName = employee.English_Name,
                    EmployeeNameAr = employee.Arabic_Name,
                    DepartmentName = employee.DepartmentName,
                    DepartmentNameAr = employee.DepartmentNameAr,
                    SectionName = employee.SectionName,
                    SectionNameAr = employee.SectionNameAr,
                    DirectManagerName = employee.DirectManagerName,
                    DirectManagerNameAr = employee.DirectManagerNameAr,
                    RequiredDocumentName = notificationTypeName,
                    RequiredDocumentNameAR = notificationTypeName
                };

                emailTemplate.Body = emailTemplate.Body.RazorParse(emailFields);
                bool success = true;
                string message = String.Empty;

                // Without a valid address no mail is sent, and the reply is success false with the
                // no-email message.
                if (IsValidEmailAddress(employee.EMail))
                {
                    List<MailAddress> sendTo = new List<MailAddress> { new MailAddress(employee.EMail, employee.Name) };

                    // The send is tagged "MissedRequiredDocumentNotification" with the model's
                    // code, and its result is not checked before the success reply.
                    SendMailWithEmbeddedImagesAsync(ConnectionString, sendTo, null, null, emailTemplate.Subject, emailTemplate.Body,
                                      Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                                      "MissedRequiredDocumentNotification", model.ExpiryNotificationCode, 5, null, false, true);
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
                // Any exception is logged, and the method then returns the general-error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Send Email Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
