/*
 * Serves a Kendo grid of label names and an edit form for a single label; the index page and the
 * post both require permission 1398. The grid reads every label through LabelsNameRepository. The
 * GET Save loads a label by key, or builds an empty model when no key is given, and returns it as
 * a partial view to Ajax callers. The POST Save checks permission and model state, takes a
 * snapshot of the stored row when data auditing is on, edits the row, and turns the repository's
 * OperationResult into a JSON Result/Message pair. After a successful save, LogDataSave reloads
 * the row and writes the audit record on a background thread.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Resources = Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class LabelsNameController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            // Permission code 1398 is the same one the POST Save checks; a failed check renders
            // the UnAuthorized view instead of the grid page.
            if (!CommonHelper.CheckAuthorization(1398))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        public ActionResult LabelsName_Read([DataSourceRequest] DataSourceRequest request)
        {
            LabelsNameRepository LabelsNameService = new LabelsNameRepository(ConnectionString, CurrentLanguage);
            // All labels are loaded first, then ToDataSourceResult applies the grid's paging,
            // sorting and filtering to that list; AllowGet is needed because the grid reads with
            // GET.
            return Json(LabelsNameService.GetAllLabelsNames().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(string id)
        {
            LabelsNameRepository repo = new LabelsNameRepository(ConnectionString, CurrentLanguage);
            LabelsNameModel model;

            // A null or empty id gives a blank form; otherwise the existing label is loaded by its
            // key.
            if (!string.IsNullOrEmpty(id))
            {
                model = repo.GetById(id);
            }
            else
            {
                model = new LabelsNameModel();
            }

            // Ajax callers get the view without the layout, for example to fill a popup editor.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(LabelsNameModel model)
        {
            if (!CommonHelper.CheckAuthorization(1398))
            {
                return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
            }

            if (!ModelState.IsValid)
            {
                return Json(new { Result = false, Message = GetModelError() });
            }

            // An empty LabelKey marks the model as new, which decides whether an old snapshot is
            // taken and whether the audit record is an Add or an Edit.
            bool isCreated = string.IsNullOrEmpty(model.LabelKey);
            LabelsNameModel oldLabelName = null;

            LabelsNameRepository repo = new LabelsNameRepository(ConnectionString, CurrentLanguage);

            // The old row has to be read before Edit runs, otherwise the audit log would hold the
            // new values on both sides.
            if (!isCreated && AppSettings.AuditingDataEnabled)
            {
                oldLabelName = repo.GetById(model.LabelKey);
            }

            try
            {
                if (!string.IsNullOrEmpty(model.LabelKey))
                {
                    // update
                    repo.Edit(model);
                }

                bool result;
                string message;

                // A positive OperationResult counts as success; zero or below returns SaveFailed.
                if (repo.OperationResult > 0)
                {
                    result = true;
                    message = Resources.ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        LogDataSave(model.LabelKey, (isCreated) ? null : oldLabelName);
                    }
                }
                else
                {
                    result = false;
                    message = Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new { Result = result, Message = message });
            }
            catch (Exception ex)
            {
                // The exception is logged under the DAL category and control falls through to the
                // GeneralError reply, so the client still receives JSON.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DAL, "Save Labels Name Error");
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(string labelKey, LabelsNameModel oldEntity)
        {
            // Request, user code and connection strings are copied into locals on the request
            // thread so the thread's lambda uses these copies rather than reading controller
            // properties later.
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            LabelsNameRepository CompanyTranslationService =
                    new LabelsNameRepository(connectionString, CurrentLanguage);
            // The new state is read synchronously before the thread starts, so the log records the
            // row as it stood right after the save.
            LabelsNameModel newEntity = CompanyTranslationService.GetById(labelKey);

            Thread thread = new Thread((object t) =>
            {
                // A null oldEntity is logged as an insert with Add remarks and type; otherwise the
                // record is an Edit.
                LoggingModel log =
                    new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        NewEntity = newEntity,
                        Remarks = (oldEntity == null) ? "Inserting Labels Name  " : "Updating Labels Name",
                        RemarksAr = (oldEntity == null) ? " اضافة ترجمة عناصر الشاشات " : "تعديل ترجمة عناصر الشاشات",
                        AuditType = (oldEntity == null) ? AuditTypes.Add : AuditTypes.Edit
                    };
                LogAsync(request, userCode, SystemMenus.CompanyTranslation, new List<LoggingModel>() { log }, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
    }
}
