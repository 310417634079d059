/*
 * Serves the screens for maintaining configuration parameters: a Kendo grid read that lists all
 * parameters or those of one category, GET and POST Save, Delete, and JSON lookups for categories
 * and next order numbers. Saving decides between insert and edit by looking for an existing row
 * with the same ConfigKey. After a successful write it appends a matching SQL statement to a
 * script file under the application base directory. When data auditing is enabled, the row is read
 * before and after the change, and the pair is written to the audit log on a background thread.
 * Index, POST Save and Delete check permission 1176 first; the write actions answer with a JSON
 * result flag and message.
 */
#region uses

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.IO;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using BLL.Common;
using global::Models.Common;
using global::Models.Base.Resources;

using BLL.Base;
using System.Threading;
using global::Models.Base;
using ERPWeb.Helper;

#endregion

namespace ERPWeb.Controllers
{   
	public class AddWorkSettingController : BaseController
    {
        #region Methods

        #region Index

        [Audit]
        public ActionResult Index()
        {
            // Without permission 1176, the same code that POST Save and Delete check, the
            // UnAuthorized view is rendered instead of the page.
            if (!CheckAuthorization(1176))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        #endregion
        #region Prapration
        /// <summary>
        /// Returns grid data in Kendo DataSourceResult form; only isSearch equal to true filters by
        /// ConfigCategoryCode, while null or false returns every parameter.
        /// </summary>
        public ActionResult AddWorkSetting_Read([DataSourceRequest] DataSourceRequest request, int? requestTypeId,int? ConfigCategoryCode , bool? isSearch)
        {
            ConfigParameterRepository repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);

            if (isSearch == true)
                return Json(repository.GeConfigParameterSearch(ConfigCategoryCode).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            else
                return Json(repository.GetAllConfigParameters().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Save

        /// <summary>
        /// A non-empty id loads the existing parameter by its key for editing, otherwise an empty
        /// model is shown; ViewBag.Edit passes that choice to the view, and AJAX requests get a
        /// partial view instead of a full page.
        /// </summary>
        public ActionResult Save(string id)
        {
            bool isUpdate = !string.IsNullOrEmpty(id);
            ViewBag.Edit = isUpdate;
            ConfigParameterModel model;
          

            ConfigParameterRepository repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);

            if (isUpdate)
            {

                model = repository.GetById(id);


            }
            else
            {
                model = new ConfigParameterModel();
            }

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);

        }

        [HttpPost]
        public ActionResult Save(ConfigParameterModel model)
        {
            if (!CheckAuthorization(1176))
                return Json(new { result = false, msg = ValidationMessageRes.SaveFailed });

            if (!ModelState.IsValid)
                return Json(new { result = false, msg = GetModelError() });

            bool resualt;
            string msg;
            ConfigParameterRepository repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            bool insertRecord = true;
            // Insert versus edit is decided by scanning every parameter for an equal ConfigKey
            // (ordinal string equality), not by which form posted; posting key X when X already
            // exists edits that row.
            foreach (ConfigParameterModel cp in repository.GetAllConfigParameters())
            {

                if (cp.ConfigKey == model.ConfigKey)
                    insertRecord = false;
            }

            ConfigParameterModel oldModel = null;
            // The old row has to be read before Edit runs, because afterwards only the new values
            // remain; on insert oldModel stays null, which later marks the audit entry as an
            // insert.
            if (!insertRecord && AppSettings.AuditingDataEnabled)
                oldModel = repository.GetById(model.ConfigKey);

            try
            {
                if (!insertRecord)
                {
                    repository.Edit(model);
                }
                else
                {
                    // Add returns the key stored for the new row, which replaces the posted one so
                    // the script and the audit re-read use the stored key.
                    model.ConfigKey = repository.Add(model);
                }

                // Only a positive OperationResult from the last repository call counts as a
                // successful save.
                if (repository.OperationResult > 0)
                {
                    resualt = true;
                    msg = ValidationMessageRes.SaveSuccess;
                    // Script writing has its own try so a file error is only logged and does not
                    // turn an already saved record into a failed response.
                    try
                    {
                        CreateAndUpdateScriptText(model, insertRecord);
                    }
                    catch (Exception scriptEx)
                    {
                        LogInterface.WriteLog(scriptEx.ToString(), LogInterface.LogCategory.Error, "Save Add Work Setting Script Error");
                    }
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The row is re-read after saving so the audit records the values as the
                        // database now holds them.
                        var newModel = repository.GetById(model.ConfigKey);
                        LogDataSave(newModel, oldModel);
                    }
                }
                else
                {
                    resualt = false;
                    msg = ValidationMessageRes.SaveFailed;
                }
                
            }
                
            catch (Exception ex)
            {
                resualt = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Add Work Setting Error");
            }


            return Json(new { result = resualt, msg = msg });

        }
        private void LogDataSave(ConfigParameterModel newEntity, ConfigParameterModel oldEntity)

        {
            // Request, user code and connection strings are copied into locals on the request
            // thread and captured by the worker, so the thread never reads controller or
            // HttpContext state itself.
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread thread = new Thread(delegate (object t)
            {
                // A null oldEntity selects the insert remarks and AuditTypes.Insert; any old row
                // selects the update remarks and AuditTypes.Update.
                LoggingModel logModel = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Work Setting " : "Updating Work Setting",
                    RemarksAr = oldEntity == null ? "إضافة اعداد عمل " : "تعديل اعداد عمل",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(request, userCode, SystemMenus.ConfigParameter, new List<LoggingModel>() { logModel }, connectionString, loggingConnectionString);
            });
            // A background thread does not keep the process alive, and the request returns without
            // waiting for the audit write.
            thread.IsBackground = true;
            thread.Start();
        }

        #endregion
        #region Delete
        [HttpPost]
        public ActionResult Delete(string id)
        {
            if (!CheckAuthorization(1176))
                return Json(new { result = false, msg = ValidationMessageRes.DeleteFailed });
            ConfigParameterRepository repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            ConfigParameterModel oldModel = null;
            // The row is captured before deletion because it cannot be read afterwards; it is only
            // needed for the audit entry.
            if (AppSettings.AuditingDataEnabled)
                oldModel = repository.GetById(id);

            try
            {
                repository.Delete(id);
                bool resualt;
                string msg;
                if (repository.OperationResult > 0)
                {
                    resualt = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                   
                }

                else
                {
                    resualt = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }

                // Audit entries are written only for deletions the repository reported as
                // successful.
                if (resualt && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldModel);

                return Json(new { result = resualt, msg = msg });
            }


            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Work Setting Error");
            }
            // Reached only after an exception was caught and logged inside the try.
            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Same background-thread pattern as LogDataSave, with a single Delete entry that holds
        /// only the removed row.
        /// </summary>
        private void LogDataDelete(ConfigParameterModel oldEntity)

        {
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread thread = new Thread(delegate (object t)
            {
                string Remarks = "Removing  Work Setting";
                string RemarksAr = "حذف  اعداد العمل ";

                LoggingModel logModel = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = Remarks,
                    RemarksAr = RemarksAr,
                    AuditType = AuditTypes.Delete
                };


                List<LoggingModel> objList = new List<LoggingModel>();
                objList.Add(logModel);


                LogAsync(request, userCode, SystemMenus.ConfigParameter, objList, connectionString, loggingConnectionString);
            });
            thread.IsBackground = true;
            thread.Start();
        }
        #endregion

       
      
        #region Load ConfigCategory Data
        public JsonResult GetConfigCategory()
        {
           ConfigParameterRepository repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            List<ConfigCategoryModel> list = repo.GetConfigCategory();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        #endregion
        
        #region Load Order NO
        /// <summary>
        /// Suggests the next order number as the repository's value plus one, e.g. 4 gives 5; any
        /// exception falls back to 1 so the caller always receives a number.
        /// </summary>
        public JsonResult GetOrderNoByRequestType(int RequestTypeId)
        {
            ConfigParameterRepository repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            try
            {
                int orderNO = repo.GetOrderNoByRequestType(RequestTypeId) + 1;
                return Json(orderNO, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                int orderNO = 1;
                return Json(orderNO, JsonRequestBehavior.AllowGet);

            }
        }
        /// <summary>
        /// Same rule as GetOrderNoByRequestType, keyed by category instead of request type.
        /// </summary>
        public JsonResult GetOrderNoByCategory(int categoryId)
        {
            ConfigParameterRepository repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            try
            {
                int orderNO = repo.GetOrderNoByCategory(categoryId) + 1;
                return Json(orderNO, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                int orderNO = 1;
                return Json(orderNO, JsonRequestBehavior.AllowGet);

            }
        }

        #endregion

        #region CeateOrEditFile
        /// <summary>
        /// Appends a SQL statement reproducing the saved row to a script file under the application
        /// base directory, creating the file if it is absent. A true flag (Save passes
        /// insertRecord) writes an INSERT, false writes an UPDATE matched on ConfigKey; each ends
        /// with a GO line so the file can be split into batches.
        /// </summary>
        void CreateAndUpdateScriptText(ConfigParameterModel model, bool isupdate)
        {
            ConfigParameterRepository rep = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            StreamWriter file_Writer;
            string newFile = @"\DBScript\CreatAndUpdataScript_ConfigParameter.txt";
            if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + newFile))
            {
                file_Writer = System.IO.File.CreateText(AppDomain.CurrentDomain.BaseDirectory + newFile);
            }
            else
            {
                // The second argument true opens the file in append mode, so statements accumulate
                // across saves.
                file_Writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + newFile, true);
            }
            // IsVisible is written as a 0 or 1 literal for the SQL statement.
            int visable = 0;
            if (model.IsVisible)
            {
                visable = 1;
            }
            else
            {
                visable = 0;
            }
            // A missing RequestTypeId becomes the unquoted SQL literal Null instead of a number.
            string requestId = model.RequestTypeId.HasValue ? model.RequestTypeId.GetValueOrDefault().ToString() : "Null";
          
            if (isupdate)
            {
                
                // Text values go inside N'...' after their single quotes are doubled, numbers are
                // written unquoted, and ModifiedBy and ModificationDate are written as Null in
                // both statements.
                file_Writer.Write(@"
 INSERT[dbo].[ConfigParameter]  ([ConfigKey], [Name], [Arabic_Name], [ConfigValue], [ConfigCategoryCode], [OrderNo], [ConfigType], [IsVisible], [ModifiedBy], [ModificationDate], [RequestTypeId],[ConfigDescription])
VALUES(N'" + EscapeSqlText(model.ConfigKey) + "',N'" + EscapeSqlText(model.Name) + "',N'" + EscapeSqlText(model.Arabic_Name) + "',N'" + EscapeSqlText(model.ConfigValue) + "'," + model.ConfigCategoryCode.ToString() + "," + model.OrderNo.ToString() + "," + model.ConfigType.ToString() + "," + visable.ToString() + ",Null,Null," + requestId + ",N'" + EscapeSqlText(model.ConfigDescription) + @"')
Go

");
                file_Writer.Close();
            }
            else
            {
                file_Writer.Write(@"
Update [dbo].[ConfigParameter] Set Name=N'" + EscapeSqlText(model.Name) + "',Arabic_Name=N'" + EscapeSqlText(model.Arabic_Name) + "',ConfigValue=N'" + EscapeSqlText(model.ConfigValue) + "',ConfigCategoryCode=" + model.ConfigCategoryCode.ToString() + ",OrderNo=" + model.OrderNo.ToString() + ",ConfigType=" + model.ConfigType.ToString() + ",IsVisible=" + visable.ToString() + ",ModifiedBy=Null,ModificationDate=Null,RequestTypeId=" + requestId + ",[ConfigDescription]=N'" + EscapeSqlText(model.ConfigDescription) + @"' Where  ConfigKey= N'" + EscapeSqlText(model.ConfigKey) + @"'
Go
");
                file_Writer.Close();
            }
        }

        /// <summary>
        /// Doubles each single quote so it''s can sit inside an N'...' literal; null stays null,
        /// and concatenating null yields an empty string, giving N''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value?.Replace("'", "''");
        }
        #endregion


        #endregion
    }
}
