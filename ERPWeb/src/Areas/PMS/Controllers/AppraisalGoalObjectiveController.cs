/*
 * Serves the appraisal goal objective screens and their JSON endpoints, and sends every data read
 * and write through the injected performance-system API service. Grid reads take the service's
 * list and page, sort and filter it with Kendo's ToDataSourceResult. The GET form actions load or
 * prepare a model, put objective and measure-tool lists into ViewBag, and return a partial view
 * for AJAX calls or a full view otherwise. The POST actions call the service and answer with JSON
 * carrying success and responseText. They log any exception and then fall back to a general error
 * message. The only state the actions share is the service field.
 */
namespace ERPWeb.Areas.PMS.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using BLL.Base;
    using ERPWeb.Areas.PMS.IServices;
    using ERPWeb.Controllers;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.PMS.PerformanceSystem;
    using Models.PMS.Resources;
    using DALTATO.Integration.Dto;
    using Models.Base.Resources;

    /// <summary>
    /// ResponseFailedMessage, GetModelError and the GetDecryptedParam helpers are not declared in
    /// this class, so they come from BaseController.
    /// </summary>
    public class AppraisalGoalObjectiveController : BaseController
    {
        /// <summary>
        /// The controller's one dependency; it is assigned once by the constructor and never
        /// replaced.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public AppraisalGoalObjectiveController(IApiPerformanceSystemService apiPMSService)
        {
            // The instance is supplied through constructor injection, so the controller never
            // creates its own service.
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.ManageAppraisalGoalObjective })]
        [Audit]
        public ActionResult Index()
        {
            // Returns the default view for this action with no model attached.
            return this.View();
        }

        /// <summary>
        /// Gets From the database AppraisalGoalObjective for read
        /// </summary>
        /// <param name="request">The parameter contains hold kendo request</param>
        /// <param name="search">CommonSearch model </param>
        /// <returns>Returns List of AppraisalGoalObjective </returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.ManageAppraisalGoalObjective })]
        public async Task<ActionResult> AppraisalGoalObjective_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // Only the search filter goes to the service; the Kendo request's paging, sorting and
            // filtering are applied afterwards, in memory, to the returned list.
            var AppraisalGoalObjective = await _apiService.AppraisalGoalObjective_Read(search);
            // IsSucceded is not checked here, so a failed call and a null response both give the
            // grid an empty result instead of an error.
            var result = AppraisalGoalObjective.Response ?? new List<AppraisalGoalObjectiveModel>();
            // AllowGet is needed because ASP.NET MVC refuses to return JSON to a GET request
            // unless it is set explicitly.
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save AppraisalGoalObjective with add & Edit
        /// </summary>
        /// <param name="id">The parameter  object id for add or edit appraisal goal objective</param>
        /// <returns>Returns the model for accessing the add or edit view</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.AddEditAppraisalGoalObjective })]
        public async Task<ActionResult> Save(int? id, int appraisalGoalSettingDetailCode, string departmentCode)
        {
            AppraisalGoalObjectiveModel model;

            // A null id means a new record, whose defaults come from GetDataForAdd; otherwise the
            // stored record is loaded by id.
            if (id != null)
            {
                var result = await _apiService.GetAppraisalGoalObjective(id);
                if (!result.IsSucceded)
                {
                    // Any service failure stops the action here and passes the service's message
                    // and status code through to the caller.
                    return this.ResponseFailedMessage(result.Message,result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                var result = await _apiService.GetDataForAdd(appraisalGoalSettingDetailCode, departmentCode);
                if (!result.IsSucceded)
                {
                    return this.ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            // The codes from the query string overwrite whatever the loaded or default model held,
            // in both the add and the edit path, so the form always carries the caller's setting
            // detail and department.
            model.AppraisalGoalSettingDetailCode = appraisalGoalSettingDetailCode;
            model.DepartmentCode = departmentCode;
            // Objectives are looked up by the department code just assigned from the request, not
            // by one stored on the record.
            var objectiveResult = await _apiService.GetObjectiveListByDepartmentCode(model.DepartmentCode);

            // Both a null result and a null Response leave the view an empty list rather than
            // null.
            if (objectiveResult == null || objectiveResult.Response == null)
            {
                ViewBag.Objectives = new List<ObjectiveModel>();
            }
            else
            {
                ViewBag.Objectives = objectiveResult.Response;
            }

            // Unlike the objectives, the measure-tool result is not null-checked; a null Response
            // is put into ViewBag as it is.
            var measureToolResult = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTools = measureToolResult.Response;

            // AJAX callers get the partial view without a layout, for dialogs; direct navigation
            // gets the full page.
            if (Request.IsAjaxRequest())
            {
                return this.PartialView(model);
            }
            else
            {
                return this.View(model);
            }
        }

        /// <summary>
        /// Add or Edit AppraisalGoalObjective 
        /// </summary>
        /// <param name="model">AppraisalGoalObjectiveModel</param>
        /// <returns>returns Success for correct save</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.SettingAppraisalGoalObjective, (int)Operations.EditAppraisalGoalObjective })]
        [HttpPost]
        public async Task<ActionResult> Save(AppraisalGoalObjectiveModel model)
        {
            // Validation errors are returned as JSON text from GetModelError instead of
            // redisplaying the form.
            if (!this.ModelState.IsValid)
            {
                return this.Json(new { success = false, responseText = GetModelError() });
            }

            try
            {
                // Whether AppraisalGoalObjectiveCode is present decides the operation: a value
                // means edit, null means add.
                if (model.AppraisalGoalObjectiveCode != null)
                {
                    var result = await _apiService.EditAppraisalGoalObjective(model);
                    return result.IsSucceded ? this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message,result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddAppraisalGoalObjective(model);
                    return result.IsSucceded ? this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : this.ResponseFailedMessage(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Appraisal Goal Objective Error", false);
            }

            // This line is reached only after an exception, because both branches of the try block
            // return.
            return this.Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        ///  Delete AppraisalGoalObjective Record 
        /// </summary>
        /// <param name="id">The parameter object id for deleting appraisal goal objective</param>
        /// <returns>returns Confirm for successfully deleting record</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.DeleteAppraisalGoalObjective })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service reports the outcome of the removal; a failure returns the service's
                // message and status instead of DeleteSuccess.
                var result = await _apiService.RemoveAppraisalGoalObjective(id);
                return result.IsSucceded ?  this.Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess }) : this.ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete  Appraisal Goal Objective Error", false);
            }

            return this.Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Details Of AppraisalGoalObjective records
        /// </summary>
        /// <param name="strId">The parameter contains hold record id </param>
        /// <returns>Returns the model in order to  access for Details view</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.ManageAppraisalGoalObjective })]
        public async Task<ActionResult> Details(string strId)
        {
            // Starting at 0 makes an empty strId and a decrypted value of 0 end up the same, since
            // both become null on the normalization line below.
            int? id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }

            // Turns 0 into null before the service call; for example, strId = "" leaves id = 0,
            // which then becomes null.
            id = id == 0 ? null : id;
            var apiResult = await _apiService.GetAppraisalGoalObjectiveDetails(id);
            if (!apiResult.IsSucceded)
            {
                return this.ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            var model = apiResult.Response;
            // A successful call that carries no model is also treated as a failure and reuses the
            // call's message and status code.
            if (model == null)
            {
                return this.ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }

            // Here the department code is taken from the loaded record, whereas the Save GET
            // action uses the one from the request.
            var objectiveResult = await _apiService.GetObjectiveListByDepartmentCode(model.DepartmentCode);

            if (objectiveResult == null || objectiveResult.Response == null)
            {
                ViewBag.Objectives = new List<ObjectiveModel>();
            }
            else
            {
                ViewBag.Objectives = objectiveResult.Response;
            }

            var measureToolResult = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTools = measureToolResult.Response;

            if (Request.IsAjaxRequest())
            {
                return this.PartialView(model);
            }
            else
            {
                return this.View(model);
            }
        }

        /// <summary>
        /// Setting AppraisalGoalObjective with Details
        /// </summary>
        /// <param name="strId">The parameter  encrypted object id for Setting  appraisal goal objective</param>
        /// <param name="strAppraisalGoalSettingDetailCode">The parameter  encrypted AppraisalGoalSettingDetailCode value</param>
        /// <param name="strDepartmentCode">The parameter  encrypted DepartmentCode value</param>
        /// <param name="strIsSent">The parameter  encrypted IsSent value</param>
        /// <returns>Returns the model for accessing the Setting view</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.SettingAppraisalGoalObjective, (int)Operations.EditAppraisalGoalObjective })]
        public async Task<ActionResult> SettingAppraisalGoalObjective(string strId, string strAppraisalGoalSettingDetailCode, string strDepartmentCode, string strIsSent)
        {
            // Defaults used when the matching encrypted parameter is missing: no id, no sent flag,
            // and an empty department.
            int? id = null;
            int appraisalGoalSettingDetailCode = 0;
            bool isSent = false;
            string departmentCode = string.Empty;

            if (!string.IsNullOrEmpty(strId))
            {
                // strId is decoded only when present; the setting detail and department parameters
                // below are decoded without that check.
                id = GetDecryptedParam(strId);
            }

            if (!string.IsNullOrEmpty(strIsSent))
            {
                // isSent is both passed by ref and assigned from the return value; the assignment
                // runs after the call, so the returned value is what isSent keeps.
                isSent = GetDecryptedBoolParam(strIsSent, ref isSent);
            }

            appraisalGoalSettingDetailCode = GetDecryptedParam(strAppraisalGoalSettingDetailCode);
            // The decrypted department value is turned into a string with ToString before use.
            departmentCode = GetDecryptedParamstring(strDepartmentCode).ToString();

            // The same rule as in Details: a decrypted id of 0 is sent to the service as null.
            id = id == 0 ? null : id;
            
            var result = await _apiService.GetAppraisalGoalObjective(id);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage(result.Message, result.StatusCode);
            }
            // A null response becomes a new model with an empty detail list, so the loop below and
            // the view always have a list to work on.
            var model = result.Response ?? new AppraisalGoalObjectiveModel { AppraisalGoalObjectiveDetails = new List<AppraisalGoalObjectiveDetailModel>() };

            if (model != null)
            {
                if (model.AppraisalGoalObjectiveDetails.Count > 0 )
                {
                    // Every detail row gets the one decrypted sent flag, so all rows show the same
                    // sent state whatever was stored for them.
                    for(var i = 0; i < model.AppraisalGoalObjectiveDetails.Count; i++)
                    {
                        model.AppraisalGoalObjectiveDetails[i].IsSent = isSent;

                    }

                }

            }
            // As in Save, the decrypted request codes replace the model's codes before the view is
            // built.
            model.AppraisalGoalSettingDetailCode = appraisalGoalSettingDetailCode;
            model.DepartmentCode = departmentCode;
            var objectiveResult = await _apiService.GetObjectiveListByDepartmentCode(departmentCode);
            // The null-conditional operator and ?? together turn a null result or a null Response
            // into an empty objective list.
            ViewBag.Objectives = objectiveResult?.Response ?? new List<ObjectiveModel>();

            var measureToolResult = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTools = measureToolResult.Response;

            if (Request.IsAjaxRequest())
            {
                return this.PartialView(model);
            }
            else
            {
                return this.View(model);
            }
        }

        /// <summary>
        /// SendGoalObjectiveMail
        /// </summary>
        /// <param name="id">The parameter contains hold AppraisalGoalObjective id</param>
        /// <returns>returns the email sent message if send</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.SettingAppraisalGoalObjective })]
        public async Task<ActionResult> SendGoalObjectiveMail(int id)
        {
            try
            {
                var result = await _apiService.SendGoalObjectiveMail(id);
                // On failure the user sees the fixed FailedSendEmailMSg resource text rather than
                // the service's message, but the service's status code is kept.
                return result.IsSucceded ? this.Json(new { success = true, responseText = AppraisalGoalSettingRes.EmailSentSuccessfullyMSg }) : ResponseFailedMessage(AppraisalGoalSettingRes.FailedSendEmailMSg, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Send Goal Objective Mail Error", false);
                // Unlike the other POST actions, the error JSON is returned from inside the catch
                // block.
                return this.Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        ///  SaveKPIElement field with add & Edit
        /// </summary>
        /// <param name="id">The parameter  appraisalGoalObjectiveDetailCode value</param>
        /// <param name="objectiveCode">The parameter  objectiveCode value</param>
        /// <returns>Returns the view for accessing the add or edit view</returns>
        public async Task<ActionResult> SaveKPIElement(int id,int objectiveCode)
        {
            // No model is built; the detail code and objective code reach the view only through
            // ViewBag.
            ViewBag.AppraisalGoalObjectiveDetailCode = id;
            ViewBag.ObjectiveCode = objectiveCode;

            var KPIElementResult = await _apiService.GetKPIElementList();
            // The KPI element list is put into ViewBag without a null check on the result or its
            // Response.
            ViewBag.KPIElement = KPIElementResult.Response;

            var measureToolResult = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTools = measureToolResult.Response;

            if (Request.IsAjaxRequest())
            {
                return this.PartialView();
            }
            else
            {
                return this.View();
            }
        }


        /// <summary>
        /// DetailsKPIElement field for view
        /// </summary>
        /// <param name="id">The parameter  appraisalGoalObjectiveDetailCode value</param>
        /// <param name="objectiveCode">The parameter  objectiveCode value</param>
        /// <returns>Returns the view for accessing the details view</returns>
        public async Task<ActionResult> DetailsKPIElement(int id, int objectiveCode)
        {
            // Sets the same ViewBag entries as SaveKPIElement; the two actions differ only in the
            // view chosen, which MVC resolves from the action name.
            ViewBag.AppraisalGoalObjectiveDetailCode = id;
            ViewBag.ObjectiveCode = objectiveCode;


            var KPIElementResult = await _apiService.GetKPIElementList();
            ViewBag.KPIElement = KPIElementResult.Response;

            var measureToolResult = await _apiService.GetMeasureToolList();
            ViewBag.MeasureTools = measureToolResult.Response;

            if (Request.IsAjaxRequest())
            {
                return this.PartialView();
            }
            else
            {
                return this.View();
            }
        }

        /// <summary>
        /// Save AppraisalGoalObjectiveKPI with add & Edit
        /// </summary>
        /// <param name="appraisalGoalObjectiveKPIList">The list of AppraisalGoalObjectiveKPIModel</param>
        /// <returns>returns the save success message if save is ok</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.SettingAppraisalGoalObjective })]
        [JsonFilter(Param = "appraisalGoalObjectiveKPIList", JsonDataType = typeof(List<AppraisalGoalObjectiveKPIModel>))]
        [HttpPost]
        public async Task<ActionResult> SaveAppraisalGoalObjectiveKPI(List<AppraisalGoalObjectiveKPIModel> appraisalGoalObjectiveKPIList)
        {

            try
            {
                // The JsonFilter attribute binds the whole list from the posted JSON, and the list
                // goes to the service in one call, so every row is saved or rejected in the same
                // request.
                var result = await _apiService.SaveAppraisalGoalObjectiveKPI(appraisalGoalObjectiveKPIList);
                return result.IsSucceded ? this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : this.ResponseFailedMessage(result.Message,result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save appraisal Goal Objective KPI Error", false);
            }

            return this.Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        ///  Read Appraisal Goal Objective KPI record from the database
        /// </summary>
        /// <param name="request">The parameter is hold the dataSourceRequest value</param>
        /// <param name="appraisalGoalObjectiveDetailCode">The parameter contain the appraisalGoalObjectiveDetailCode for reading KPI record according to appraisal goal object</param>
        /// <returns>Returns the list of appraisal goal objective KPI records</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.EditAppraisalGoalObjective })]
        public async Task<ActionResult> GetAppraisalGoalObjectiveKPI([DataSourceRequest] DataSourceRequest request, int appraisalGoalObjectiveDetailCode)
        {
            // Reads the KPI rows of one objective detail; as in the main grid read, IsSucceded is
            // ignored and a null Response becomes an empty list.
            var result = await _apiService.GetAppraisalGoalObjectiveKPI(appraisalGoalObjectiveDetailCode);
            var appraisalGoalObjectiveKPI = result.Response ?? new List<AppraisalGoalObjectiveKPIModel>();
            return Json(appraisalGoalObjectiveKPI.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save Forward Goal Objective
        /// </summary>
        /// <param name="appraisalGoalObjectiveCode">The parameter  object id for add or edit forward goal objective personnel</param>    
        /// <returns>Returns the model for accessing the add forward personnel view</returns>
        public async Task<ActionResult> SaveForwardGoalObjective(int? appraisalGoalObjectiveCode, int appraisalGoalSettingDetailCode, string departmentCode, bool canEdit, bool isDelegatorDetails = false)
        {
            // The model is built only from query values; no service call is needed to show a blank
            // forward form.
            var model = new AppraisalGoalObjectiveForwardModel();
            model.DepartmentCode = departmentCode;
            model.AppraisalGoalSettingDetailCode = appraisalGoalSettingDetailCode;
            model.AppraisalGoalObjectiveCode = appraisalGoalObjectiveCode;
            model.CanEdit = canEdit;
            model.IsDelegatorDetails = isDelegatorDetails;


            // When an objective code is given, its current forward user is fetched to fill the
            // form, and a failed fetch ends the action.
            if (appraisalGoalObjectiveCode != null)
            {
                // The cast to int is safe because the null case was ruled out just above.
                var result = await _apiService.GetForwardUserId((int)appraisalGoalObjectiveCode);
                if (!result.IsSucceded)
                {
                    return this.ResponseFailedMessage(result.Message,result.StatusCode);
                }
                model.ForwardToUserId = result.Response;
            }

            if (Request.IsAjaxRequest())
            {
                return this.PartialView(model);
            }
            else
            {
                return this.View(model);
            }
        }

        /// <summary>
        /// Forward Goal Objective
        /// </summary>
        /// <param name="model">AppraisalGoalObjectiveForwardModel</param>
        /// <returns>return this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) if success</returns>

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.SettingAppraisalGoalObjective })]
        [HttpPost]
        public async Task<ActionResult> SaveForwardGoalObjective(AppraisalGoalObjectiveForwardModel model)
        {
            if (!this.ModelState.IsValid)
            {
               return this.Json(new { success = false, responseText = GetModelError() });
            }

            try
            {
                // A positive code updates only the forward user of an existing objective. Null or
                // non-positive codes fall through to SaveForwardGoalObjective; for example, code 0
                // takes the second path.
                if (model.AppraisalGoalObjectiveCode != null && model.AppraisalGoalObjectiveCode > 0)
                {
                    var result = await _apiService.UpdateForwardUser((int)model.AppraisalGoalObjectiveCode, model.ForwardToUserId);
                    return result.IsSucceded ? this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message,result.StatusCode);
                }

                // The full forward model, with its department and setting detail codes, goes to
                // the service when there is no objective code yet.
                var forwardResult = await _apiService.SaveForwardGoalObjective(model);
                return forwardResult.IsSucceded ? this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(forwardResult.Message, forwardResult.StatusCode);
            }
            catch (Exception ex)
            {
                // After logging, execution continues to the general error response at the end of
                // the method.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Forward Goal Objective", false);
            }

            return this.Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Save Forward Status
        /// </summary>
        /// <param name="id">The parameter contains hold AppraisalGoalObjective id</param>
        /// <returns>return this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) if success</returns>

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Operations.SettingAppraisalGoalObjective })]
        [HttpPost]
        public async Task<ActionResult> SaveForwardStatus(int id)
        {
            try
            {
                // Only the objective id is sent; the service decides the new forward status.
                var result = await _apiService.SaveForwardStatus(id);
                return result.IsSucceded ? this.Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message,result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Forward Status", false);
            }

            // Reached only when the try block threw, since its single statement always returns.
            return this.Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
    }
}
