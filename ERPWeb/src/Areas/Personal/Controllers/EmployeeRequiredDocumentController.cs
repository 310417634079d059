/*
 * Shows employees' required-document status and emails an employee about a required document. The
 * workflow service passed to the constructor supplies the list of required document types, used
 * both by Index for the view and by SendEmail to name the document. The read action narrows the
 * search to the current user's sections and employees before querying the repository. SendEmail
 * fills an email template with the employee's details and the document type name, and sends it
 * only when the employee's email address is valid.
 */
using BLL.Base;
using BLL.Common;
using BLL.Dashboard.Personnel;
using BLL.Personal;
using global::Models.Base.Resources;
using global::Models.Dashboard;
using global::Models.Dashboard.Personnel;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeRequiredDocumentController : BaseController
    {
        /// <summary>
        /// Workflow API client shared by both actions that need the list of required document
        /// types.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public EmployeeRequiredDocumentController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        public async Task<ActionResult> Index(int requiredDocumentTypeCode)
        {
            if (!CheckAuthorization((int)PersonalPrivileges.RequiredDocumentPermanent))
                return View(UnAuthorized);

            ViewBag.RequiredDocumentTypeCode = requiredDocumentTypeCode;
            var requiredDocumentType = await _apiWorkFlowService.GetRequiredDocumentType();
            // Only the Response part of the service result reaches the view.
            ViewBag.RequiredDocumentType = requiredDocumentType.Response;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        public ActionResult EmployeeRequiredDocument_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
        {
            // Sections default to all of the user's sections only when the client sent none, while
            // the two employee code lists below always come from the current user and replace any
            // values sent by the client.
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);

            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            search.EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption);

            var data = new RequiredDocumentsRepository(ConnectionString, CurrentLanguage).GetRequiredDocumentsEmployees
                (search);

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> SendEmail(EmployeeDashboardModel model)
        {
            if (!CheckAuthorization((int)PersonalPrivileges.RequiredDocumentPermanent))
                return View(UnAuthorized);
            try
            {
                var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var employee = employeeRepository.GetEmployeeName(model.EmployeeCode);
                var requiredDocumentType = (await _apiWorkFlowService.GetRequiredDocumentType()).Response;
                // The document type is matched on LookUpCode; with no match citationType stays
                // null and both document name fields below become null.
                var citationType = requiredDocumentType.FirstOrDefault(p => p.LookUpCode == model.RequiredDocumentTypeCode);
                var emailT = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

                // The template is chosen by the SendRequiredDocuments code and the employee's
                // level, with a missing level passed as 0.
                EmailTemplateModel emailContent = emailT.GetEmailTemplate((int)EmailTemplateCodes.SendRequiredDocuments,
                    (byte?)employee.LevelCode.GetValueOrDefault(), null);
                EmployeeRequiredDocumentFields paramObj = new EmployeeRequiredDocumentFields()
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
                    RequiredDocumentName = citationType?.Name,
                    RequiredDocumentNameAR = citationType?.Arabic_Name
                };
                // The template body is parsed with Razor so its placeholders are filled from the
                // fields object above.
                emailContent.Body = emailContent.Body.RazorParse(paramObj);

                bool result = true;
                string message = string.Empty;

                // The email is built and sent only for a valid address; otherwise the response
                // carries a false result and the missing-email message.
                if (IsValidEmailAddress(employee.EMail))
                {
                    var toAddresses = new List<MailAddress>() { new MailAddress(employee.EMail, employee.Name) };

                    // Mail is sent to the employee alone, with embedded files taken from the
                    // selected branch's email folder mapped to a physical path, and tagged with
                    // "RequiredDocument" and the document type code.
                    SendMailWithEmbeddedImagesAsync(ConnectionString, toAddresses, null, null
                    , emailContent.Subject, emailContent.Body
                    , Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder + "/"),
                    "RequiredDocument",model.RequiredDocumentTypeCode, 5);
                
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.UserDoesNotHaveEmail;
                }

                // On success the message is empty and the result true.
                return Json(new G<bool, string>(result, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Send Email Error", false);
            }

            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }
    }
}
