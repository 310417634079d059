/*
 * Serves the band salary configuration screen: the page, a grid read filtered by systemEffect, and
 * a bulk save of band entries. Each action first checks a privilege and returns the UnAuthorized
 * view when the user lacks it. When data auditing is on, Save reads every band before the edit and
 * again after a successful edit. It then hands both lists to LogDataSave, which pairs them by
 * BandCode and writes the audit entries on a background thread.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using BasisModel = Models.Payroll.BasicData.BasisModel;
using Resources = Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class BandSalaryConfigurationController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization(1382))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        /// <summary>
        /// Uses the same privilege as Index. GetAll filters by systemEffect, and ToDataSourceResult
        /// then applies the grid's paging, sorting and filters to that list.
        /// </summary>
        public ActionResult BandSalaryConfiguration_Read([DataSourceRequest] DataSourceRequest request, int? systemEffect)
        {
            if (!CommonHelper.CheckAuthorization(1382))
            {
                return View(UnAuthorized);
            }

            BandSalaryConfigurationRepository bands = new BandSalaryConfigurationRepository(ConnectionString, CurrentLanguage);
            return Json(bands.GetAll(systemEffect).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost, JsonFilter(Param = "bandCodeList", JsonDataType = typeof(List<BasisModel>))]
        public ActionResult Save(List<BasisModel> bandCodeList)
        {
            if (!CommonHelper.CheckAuthorization(1383))
            {
                return View(UnAuthorized);
            }

            BandSalaryConfigurationRepository repository = new BandSalaryConfigurationRepository(ConnectionString, CurrentLanguage);
            List<BasisModel> newEntityLst = new List<BasisModel>();

            // The snapshot must be taken before Edit, or the earlier values are lost. With
            // auditing off the list stays empty and is never logged.
            if (AppSettings.AuditingDataEnabled)
            {
                newEntityLst = repository.GetAll();
            }

            try
            {
                bool result;
                string message;

                if (repository.Edit(bandCodeList))
                {
                    result = true;
                    message = Resources.ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The post-edit list is passed first and the pre-edit list second.
                        // LogDataSave names its parameters the other way round, so the list read
                        // before Edit ends up as each log's OldEntity.
                        List<BasisModel> oldEntityLst = repository.GetAll();
                        LogDataSave(oldEntityLst, newEntityLst);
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
                // After logging, control falls through to the GeneralError response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DAL, "Save Bands Code Error");
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(List<BasisModel> newEntityLst, List<BasisModel> oldEntityLst)
        {
            // These values are read on the request thread before the thread starts, so the lambda
            // uses only these locals and not the controller's request state.
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();

            // IsBackground keeps this thread from holding the process open once the request ends.
            Thread thread = new Thread((object t) =>
            {
                foreach (BasisModel newEntity in newEntityLst)
                {
                    // OldEntity is the pre-edit band with the same BandCode. A band that had no
                    // earlier row is logged with a null OldEntity.
                    logs.Add(new LoggingModel()
                    {
                        OldEntity = oldEntityLst.Where(p => p.BandCode == newEntity.BandCode).FirstOrDefault(),
                        NewEntity = newEntity,
                        Remarks = "Updating Band Salary",
                        RemarksAr = "تعديل بند المرتب",
                        AuditType = AuditTypes.Edit
                    });
                }

                LogAsync(request, userCode, SystemMenus.BandSalaryConfiguration, logs, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
    }
}
