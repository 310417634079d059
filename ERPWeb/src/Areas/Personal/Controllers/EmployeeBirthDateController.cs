/*
 * Serves the employee birthdays dashboard and a birthday email action. EmployeeBirthDate_Read
 * limits the search to the current user's sections and employee lists and returns Kendo grid JSON.
 * SendEmail loads the employee and picks the birthday template for the employee's level. It then
 * renders that template with the employee's details and starts sending it when the employee has a
 * valid address. The page and the email action use the same authorization check.
 */
using BLL.Dashboard.Personnel;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;

using Models.Dashboard.Personnel;
using Models.Dashboard;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
  public class EmployeeBirthDateController : BaseController
  {
    #region -- Index --
    [Audit]
    public ActionResult Index(DashboardModelSearch model)
    {
      if (!CheckAuthorization(7002))
        return View(UnAuthorized);

      if (Request.IsAjaxRequest()) return PartialView(model);
      return View(model);
    }

    /// <summary>
    /// Employee BirthDate
    /// </summary>
    /// <param name="request"></param>
    /// <param name="search"></param>
    /// <returns></returns>
    public ActionResult EmployeeBirthDate_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
    {
      if (string.IsNullOrEmpty(search.SectionCodes))
        search.SectionCodes = string.Join(",", CurrentUser.UserSections);
      // Both employee lists are overwritten from the current user on every call, so any values
      // posted for them are ignored.
      search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
      search.EmployeeCodesFullOption= string.Join(",", CurrentUser.UserEmployeesFullOption);

      EmployeeBirthDateRepository repo = new EmployeeBirthDateRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetBirthDatesEmployees(search);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion

    #region -- SendMail --
    /// <summary>
    /// Sent Email To Employee when today is his birtDate
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    [HttpPost]
    public ActionResult SendEmail(EmployeeDashboardModel model)
    {
      // When this check fails, the action returns the unauthorized view, not the JSON result, so
      // the caller gets a page instead of sendMail and MessageText.
      if (!CheckAuthorization(7002))
        return View(UnAuthorized);
      try
      {
        EmployeeModel empModel = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeName(model.EmployeeCode);
        // A null LevelCode falls back to level 0 when the template is chosen.
        EmailTemplateModel Template = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)EmailTemplateCodes.EmployeeBirthday, empModel.LevelCode ?? 0);

        EmployeeBirthDayFields emailFields = new EmployeeBirthDayFields
        {
          EmployeeCode = empModel.EmployeeCode.ToString(),
          EmployeeName = empModel.English_Name,
          EmployeeNameAr = empModel.Arabic_Name,
          DepartmentName = empModel.DepartmentName,
          DepartmentNameAr = empModel.DepartmentNameAr,
          SectionName = empModel.SectionName,
          SectionNameAr = empModel.SectionNameAr,
          DirectManagerName = empModel.DirectManagerName,
          DirectManagerNameAr = empModel.DirectManagerNameAr,
          BirthDate = empModel.BirthDate.ToString(),
        };
        // The body is rendered with emailFields as its model, so its placeholders resolve against
        // these properties. The rendered text replaces the body on this template instance.
        Template.Body = Template.Body.RazorParse(emailFields);


        bool sendMail = true;
        string MessageText = string.Empty;
        if(IsValidEmailAddress(empModel.EMail))
        {
          List<MailAddress> toEmails = new List<MailAddress>
            {
               new MailAddress(empModel.EMail, empModel.Name)
            };
          // The send task is discarded, not awaited, so the JSON returns before delivery ends. A
          // true sendMail only means sending was started, and errors inside the task never reach
          // the catch below.
          _ = SendMailWithEmbeddedImagesAsync(ConnectionString, toEmails, null, null, Template.Subject, Template.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
           nameof(EmailTemplateCodes.EmployeeBirthday), (int)EmailTemplateCodes.EmployeeBirthday, (int)DocumentTypes.EmployeeBirthday,  null);
        }
        else
        {
          // A missing or invalid address skips sending and reports the no-email message.
          sendMail = false;
          MessageText = ValidationMessageRes.UserDoesNotHaveEmail;
        }

        return Json(new { sendMail, MessageText });
      }
      catch (Exception err)
      {
        // Any exception while loading data or rendering is logged, and control falls through to
        // the general error response.
        LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Error.ToString(), "Send Email Error", false);
      }
      return Json(new
      {
        sendMail = false,
        MessageText = ValidationMessageRes.GeneralError
      });


    }
    #endregion
  }
}
