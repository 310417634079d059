/*
 * Runs the vacation type setup screen through a VacationTypeRepository that each action builds
 * from the ConnectionString and CurrentLanguage it inherits from BaseController. Index and the two
 * save actions first check ViewVacationType through CommonHelper and return the UnAuthorized view
 * when it fails. A save counts as successful only when the repository's OperationResult is above
 * zero, and an exception is logged and reported as a general error. Index and GetVacationType fill
 * the same three ViewBag lookups that the vacation type form needs.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class VacationTypeController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            // A failed check returns the UnAuthorized view before any lookup or repository work is
            // done.
            if (!CommonHelper.CheckAuthorization((int)WorkFlowPrivileges.ViewVacationType))
                return View(UnAuthorized);

            // The view reads these three lists from ViewBag. GetVacationType fills them again
            // because its partial renders the same fields.
            ViewBag.Gender = CommonHelper.GetGender();
            ViewBag.RepeatVacationType = CommonHelper.GetRepeatVacationType();
            ViewBag.CalcVacationYearlyFrom = CommonHelper.GetCalcVacationYearlyFrom();

            return View();
        }
        /// <summary>
        /// No privilege check is made here. All rows are loaded, and ToDataSourceResult then
        /// applies the grid's paging, sorting and filtering in memory.
        /// </summary>
        public ActionResult VacationType_Read([DataSourceRequest]DataSourceRequest request)
        {
            var lstData = new VacationTypeRepository(ConnectionString, CurrentLanguage).GetAll();
            return Json(lstData.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter binds the JSON list under the name VacationTypeList, so the client must post
        /// under that exact name.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "VacationTypeList", JsonDataType = typeof(List<VacationTypeModel>))]
        public ActionResult Edit(List<VacationTypeModel> VacationTypeList)
        {
            // Both save actions check ViewVacationType, the same privilege as Index, so any user
            // who can open the screen can also save.
            if (!CommonHelper.CheckAuthorization((int)WorkFlowPrivileges.ViewVacationType))
                return View(UnAuthorized);

            bool operationResult;
            string message;

            VacationTypeRepository repository = new VacationTypeRepository(ConnectionString, CurrentLanguage);
            try
            {
                repository.Edit(VacationTypeList);
                // OperationResult is read after Edit returns. Zero or any negative value is
                // reported as SaveFailed.
                if (repository.OperationResult > 0)
                {
                    operationResult = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else //Failed
                {
                    operationResult = false;
                    message = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                operationResult = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Vacation Type Error");
            }


            // The message goes under the key Msg, not responseText as in
            // ResignationReasonController, so the client script for this screen must read Msg.
            return Json(new { success = operationResult, Msg = message });
        }

        /// <summary>
        /// Saves one VacationTypeSettingModel bound by the default MVC model binder, using the same
        /// privilege check, result test and error handling as the list Edit.
        /// </summary>
        [HttpPost]
        public ActionResult EditSingle(VacationTypeSettingModel vacationType)
        {
            if (!CommonHelper.CheckAuthorization((int)WorkFlowPrivileges.ViewVacationType))
                return View(UnAuthorized);

            bool operationResult;
            string message;

            VacationTypeRepository repository = new VacationTypeRepository(ConnectionString, CurrentLanguage);
            try
            {
                repository.EditSingle(vacationType);
                if (repository.OperationResult > 0)
                {
                    operationResult = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else //Failed
                {
                    operationResult = false;
                    message = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                operationResult = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Vacation Type Error");
            }


            return Json(new { success = operationResult, Msg = message });
        }
        public JsonResult GetVacationTypeInfo(int vacationTypeId)
        {
            // Returns the model as JSON with GET allowed. No privilege check is made.
            VacationTypeModel model = new VacationTypeRepository(ConnectionString, CurrentLanguage).GetById(vacationTypeId);

            return Json(model, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetVacationType(int vacationTypeId)
        {
            ViewBag.Gender = CommonHelper.GetGender();
            ViewBag.RepeatVacationType = CommonHelper.GetRepeatVacationType();
            ViewBag.CalcVacationYearlyFrom = CommonHelper.GetCalcVacationYearlyFrom();
            VacationTypeModel model = new VacationTypeRepository(ConnectionString, CurrentLanguage).GetById(vacationTypeId);

            // Renders the _VacationType partial with the same model that GetVacationTypeInfo
            // returns as JSON.
            return PartialView("_VacationType", model);
        }

        /// <summary>
        /// The browser may cache these names for 60 seconds, so a renamed type can show its old
        /// name in this list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllVacationTypesName()
        {
            var model = new VacationTypeRepository(ConnectionString, CurrentLanguage).GetAllVacationTypesName();

            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }
}
