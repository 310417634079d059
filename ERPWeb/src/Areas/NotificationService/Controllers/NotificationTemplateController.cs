/*
 * MVC controller for notification templates. It lists them for a Kendo grid, serves the add/edit
 * form, saves and deletes templates, and returns the template types and the placeholder fields
 * each type offers. Each action creates its own repository from ConnectionString and
 * CurrentLanguage, so nothing is shared between requests. Save and Delete check the repository's
 * OperationResult after the call and always answer with the same JSON shape, IsSuccessful plus
 * ErrorMessage, instead of letting exceptions escape. GetDynamicFieldsByType maps a template type
 * to a fields class and uses reflection to turn its Display-annotated properties into label and
 * placeholder pairs.
 */
using BLL.NotificationService;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.NotificationService;
using Models.NotificationService.Resources;
using Models.Common.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Resources;
using System.Web.Mvc;

namespace ERPWeb.Areas.NotificationService.Controllers
{
    public class NotificationTemplateController : BaseController
    {
        /// <summary>
        /// The page needs the EmailTemplateView privilege and is audited. It renders only the
        /// shell; the grid rows come from NotificationTemplate_Read.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Models.Security.SecurityPrivilegeEnum.EmailTemplateView })]
        [Audit]
        public ActionResult Index() => View();

        /// <summary>
        /// Loads every template, then ToDataSourceResult applies the grid's paging, sorting and
        /// filtering in memory. The cast to IEnumerable selects the non-generic Kendo overload.
        /// AllowGet is needed because the grid reads with GET.
        /// </summary>
        public ActionResult NotificationTemplate_Read([DataSourceRequest] DataSourceRequest request) {
           
            NotificationTemplateRepository repository = new NotificationTemplateRepository(ConnectionString, CurrentLanguage);
            return Json(((IEnumerable)repository.GetAll()).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// One GET action serves both the add and the edit form, so either the Add or the Edit
        /// privilege is enough to open it.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Models.Security.SecurityPrivilegeEnum.EmailTemplateAdd, (int)Models.Security.SecurityPrivilegeEnum.EmailTemplateEdit })]
        public ActionResult Save(int? id)
        {
            NotificationTemplateModel dbModel;
            NotificationTemplateRepository repository = new NotificationTemplateRepository(ConnectionString, CurrentLanguage);
            // With an id, the stored template is loaded for editing. Without one, a blank model is
            // built with IsDefault explicitly false.
            if (id.HasValue)
                dbModel = repository.GetById(id.Value);
            else
            {
                dbModel = new NotificationTemplateModel();
                dbModel.IsDefault = false;
            }
            // AJAX callers get the form as a partial view, without layout, so it can be inserted
            // into an already loaded page. Direct requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(dbModel);
            return View(dbModel);
        }
        /// <summary>
        /// Only EmailTemplateEdit is listed here, so posting a new template also requires that
        /// privilege.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Models.Security.SecurityPrivilegeEnum.EmailTemplateEdit })]
        public ActionResult Save(NotificationTemplateModel model)
        {
            // Validation errors return the same JSON shape as the other outcomes, so the client
            // handles a single response format.
            if (!ModelState.IsValid)
                return Json(new { IsSuccessful = false, ErrorMessage = GetModelError() });
            bool isSuccessful;
            string message;
            try
            {
                NotificationTemplateRepository repository = new NotificationTemplateRepository(ConnectionString, CurrentLanguage);
                // The presence of NotificationTemplateCode chooses between update and insert. A
                // posted model without a code is always added as a new template.
                if (model.NotificationTemplateCode.HasValue)
                    repository.Edit(model);
                else
                    repository.Add(model);
                // Success is read from OperationResult after the call, not from a return value.
                // Any value of zero or below is reported as SaveFailed.
                if (repository.OperationResult > 0)
                {
                    isSuccessful = true;
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSuccessful = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception)
            {
                isSuccessful = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
            }
            return Json(new { IsSuccessful = isSuccessful, ErrorMessage = message });
        }

        /// <summary>
        /// Deletion also requires EmailTemplateEdit and reports its outcome in the same JSON shape
        /// as Save.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Models.Security.SecurityPrivilegeEnum.EmailTemplateEdit })]
        public ActionResult Delete(int id)
        {
            bool isSuccessful;
            string message;
            try
            {
                NotificationTemplateRepository repository = new NotificationTemplateRepository(ConnectionString, CurrentLanguage);
                repository.Delete(id);
                if (repository.OperationResult > 0)
                {
                    isSuccessful = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSuccessful = false;
                    // A result of -1 has its own message, saying the template is related to a
                    // level. For example, -1 gives MsgEmailTemplateRelatedToLevel, while 0 or -2
                    // give the generic DeleteFailed.
                    if (repository.OperationResult == -1)
                        message = EmailTemplateRes.MsgEmailTemplateRelatedToLevel;
                    else
                        message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception)
            {
                isSuccessful = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
            }
            return Json(new { IsSuccessful = isSuccessful, ErrorMessage = message });
        }

        /// <summary>
        /// Returns the available template types as JSON. AllowGet lets a GET request, such as a
        /// dropdown load, call it.
        /// </summary>
        public JsonResult GetEmailTemplateTypes() {
            NotificationTemplateRepository repository = new NotificationTemplateRepository(ConnectionString, CurrentLanguage);
            List<NotificationTemplateTypeModel> objTemplateTypes = repository.GetNotificationTemplateTypes();
            return Json(objTemplateTypes, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Several types share one fields class. NotScannedIn and NotScannedOut both use
        /// MissingInOutFields, and the eleven document, ID, permit, card and bank expiration types
        /// all use ExpireDateFields. An unknown type falls to the default case, a plain object with
        /// no public properties, so the result is an empty list.
        /// </summary>
        public JsonResult GetDynamicFieldsByType(int templateType)
        {
            object model;
            switch (templateType)
            {
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.NotScannedIn:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.NotScannedOut:
                    model = new MissingInOutFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.LateArrival:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EarlyDeparture:
                    model = new LateShortTimeFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.TimePermissionRequestNotification:
                    model = new TimePermissionFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.NewHiringEmployees:
                    model = new NewHireFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.AnniversaryHiringEmployees:
                    model = new AnniversaryHiringEmployeeFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.ProbationEmployees:
                    model = new ProbationPeriodFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.Resignation:
                    model = new ResignationFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.DepartmentChanges:
                    model = new DepartmentalChangeFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesBirthDays:
                    model = new BirthDayFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.VacationTransactionNotification:
                    model = new VacationFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesContractExpiration:
                    model = new ContractExpirationFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.MonthlyPayslip:
                    model = new PaySlipFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesDocumentExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesEmiratesIDExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesPassportExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesVisaExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesInsuranceExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesCertificateExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesWorkPermitExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesMedicalLicenseExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesLabourCardExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesWomenCardExpiration:
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesBankDetailsExpiration:
                    model = new ExpireDateFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesRetirement:
                    model = new RetirementFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.EmployeesReachingVacationDay:
                    model = new VactionDueFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.ApprovalSalary:
                    model = new SalaryApprovalFields();
                    break;
                case (int)Models.NotificationService.NotificationTemplateTypeEnum.LeaveRequestRejection:
                    model = new LeaveRequestRejectionFields();
                    break;
                default:
                    model = new object();
                    break;
            }
            List<object> properties = new List<object>();

            // Only public properties are listed. Any property without a DisplayAttribute is
            // skipped and never offered as a placeholder.
            foreach (var prp in model.GetType().GetProperties())
            {
                DisplayAttribute displayAttribute = (DisplayAttribute)(prp.GetCustomAttribute(typeof(DisplayAttribute)));
                if (displayAttribute != null)
                {

                    // The attribute's ResourceType provides the resource set and its Name is the
                    // lookup key, so the label is resolved in the current UI culture.
                    ResourceManager resourceManager = new ResourceManager(displayAttribute.ResourceType);
                    // A property named X produces the value "<span
                    // contenteditable='false'>@Model.X</span>". The span is non-editable, so the
                    // token is inserted into the template as one unit that refers to the property
                    // by its exact name. Renaming a property therefore changes the token that
                    // stored templates rely on.
                    properties.Add(new
                    {
                        DynamicField = resourceManager.GetString(displayAttribute.Name),
                        DynamicFieldValue = "<span contenteditable='false'>@Model." + prp.Name + "</span>"
                    });
                }

            }
            // The list keeps the order returned by GetProperties and is served with AllowGet so it
            // can be fetched with GET.
            return Json(properties, JsonRequestBehavior.AllowGet);
        }
    }
}
