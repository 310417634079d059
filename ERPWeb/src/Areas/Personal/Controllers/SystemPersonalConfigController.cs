/*
 * Lets authorized users view and edit the visible configuration parameters of category 15. Index
 * loads them for display. Save writes the posted key/value pairs. When data auditing is on, Save
 * reads the same keys before and after the save and passes both lists to LogDataSave, which writes
 * update audit entries on a background thread. Each action needs its own permission plus the
 * current user's IsDALTATO flag.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
  public class SystemPersonalConfigController : BaseController
  {
    #region -- Index --  
    [Audit]
    public ActionResult Index()
    {
      if (!CheckAuthorization(1295) || !CurrentUser.IsDALTATO)
        return View(UnAuthorized);

      // If the repository returns null, the null-conditional operator makes the model null instead
      // of throwing.
      var model = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetByCategory(15)?
        .Where(p => p.IsVisible)
        .ToList();

      if (Request.IsAjaxRequest()) return PartialView(model);
      return View(model);
    }
    #endregion

    #region -- Save --
    /// <summary>
    /// Save new entity.
    /// </summary>
    /// <param name="model">Config keys and values.</param>
    /// <returns></returns>
    [HttpPost]
    public ActionResult Save(Dictionary<string, string> model)
    {
      #region -- Check if can save --
      if (!CheckAuthorization(1296) || !CurrentUser.IsDALTATO)
        return View(UnAuthorized);
      #endregion

      #region -- Save --
      using (ConfigParameterRepository repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
      {
        var keys = model.Keys.ToList();
        // Current values are read before the save so the audit log can show what each key held
        // earlier.
        var oldArray = repo.GetByIdz(keys);
        repo.Save(model, CurrentUser.UserCode, GetClientDateTime(DateTime.UtcNow));
        // A value above zero sends the success message; any other value sends the save-failed
        // message.
        if (repo.OperationResult > 0)
        {
          bool success = true;
          string message = ValidationMessageRes.SaveSuccess;
          if (AppSettings.AuditingDataEnabled)
          {
            var newArray = repo.GetByIdz(keys);
            LogDataSave(newArray, oldArray);
          }

          return Json(new { success = success, message = message });
        }

        bool failure = false;
        string failureMsg = ValidationMessageRes.SaveFailed;
        return Json(new { success = failure, message = failureMsg });
      }
      #endregion

    }
    private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
    {
      // Request, user and connection strings are copied into locals so the background work does
      // not read them from the controller after the action returns.
      var request = HttpContext.Request;
      var userCode = CurrentUser.UserCode;
      var connectionString = ConnectionString;
      var loggingConnectionString = LoggingConnectionString;

      List<LoggingModel> logs = new List<LoggingModel>();
      // A background thread does not keep the process alive, so logging may stop if the
      // application shuts down first.
      Thread thdSave = new Thread(new ParameterizedThreadStart((object t) =>
      {
        foreach (var newEntity in newEntityLst)
        {
          // New and old entries are paired by ConfigKey; a key with no earlier row gets a null old
          // entity.
          var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
          logs.Add(new LoggingModel()
          {
            NewEntity = newEntity,
            OldEntity = oldEntity,
            Remarks = "Updating employee settings",
            RemarksAr = "تعديل إعدادات الموظفين",
            AuditType = AuditTypes.Update
          });
        }

        LogAsync(request, userCode, SystemMenus.EmployeeSettings, logs, connectionString, loggingConnectionString);
      }))
      { IsBackground = true };
      thdSave.Start();
    }
    #endregion
  }
}
