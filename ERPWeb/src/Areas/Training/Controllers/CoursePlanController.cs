/*
 * Serves the training course plan screens: a paged plan list, a create/edit form, and the grids
 * and outline tree inside that form. The plan being edited and its outline tree are kept in
 * TempData between requests. Save (GET) resets that state and fills it from the API or from an
 * encrypted course code. The grid and tree read actions then mark rows as selected from it, and
 * the tree actions add, replace or remove outline nodes in it. Save (POST) merges the stored
 * outline nodes into the posted plan and calls the API to add or edit it, and the status, delete
 * and notification actions call the training API directly.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;
using ERPWeb.Hubs;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.Training;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Payroll;
using Models.ERP;
using Models.BasicData;
using Models.AdminComm;
using ERPWeb.Helper;
using System.Net;
using DALTATOArchitectureBase.Paging;
using System.Web;

namespace ERPWeb.Areas.Training.Controllers
{
    /// <summary>
    /// MVC controller for course plans, built on BaseController for the current user, language,
    /// connection string and the shared paging and error-response helpers.
    /// </summary>
    public class CoursePlanController : BaseController
    {
        #region Members

        /// <summary>
        /// Training API client injected through the constructor; every remote read and write in
        /// this controller goes through it.
        /// </summary>
        private readonly IApiTrainingService _apiService;

        /// <summary>
        /// Outline nodes of the plan being edited, keyed by node Guid. Peek reads TempData without
        /// marking the entry for removal, so it survives later requests. When nothing is stored,
        /// the getter returns a new empty dictionary that is not saved, so changes only persist
        /// after the setter assigns it.
        /// </summary>
        private Dictionary<Guid, CoursePlanOutLineModel> CoursePlanOutLineList
        {
            get { return (Dictionary<Guid, CoursePlanOutLineModel>)TempData.Peek("CoursePlanOutLineList") ?? new Dictionary<Guid, CoursePlanOutLineModel>(); }
            set { TempData["CoursePlanOutLineList"] = value; }
        }
        /// <summary>
        /// Course plan being edited, kept across requests through TempData. It supplies the
        /// selected sections, positions, employees, levels and media that the grid read actions
        /// mark as selected. When nothing is stored, the getter returns a new unsaved model.
        /// </summary>
        private CoursePlanModel CoursePlan
        {
            get { return (CoursePlanModel)TempData.Peek("CoursePlan") ?? new CoursePlanModel(); }
            set { TempData["CoursePlan"] = value; }
        }

        /// <summary>
        /// Guid created when the controller instance is constructed; SaveCoursePlanOutLine uses it
        /// as the code of a new outline node.
        /// </summary>
        private Guid guid = Guid.NewGuid();
        #endregion

        #region Constructor
        public CoursePlanController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;

        }
        #endregion


        #region Actions

        /// <summary>
        /// Renders the course plan list page; the grid on it loads rows through CoursePlan_Read.
        /// </summary>
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Turns the Kendo grid request into a paging request, then replaces any sort the grid sent
        /// with CoursePlanNumber descending, so the newest numbers always come first. On API
        /// failure it returns the failure message with the API's status code.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CoursePlan_Read([DataSourceRequest] DataSourceRequest request, SearchCoursePlanModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            search.PagingRequest.Sort = new SortObject[] {
                                                                         new SortObject() { ColumnName = "CoursePlanNumber", SortDirection= SortDirection.Descending}
                                                                        };
            var response = await _apiService.CoursePlan_Read(search);
            if (!response.IsSucceded)
                return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the create/edit form. With an id it loads the plan from the API, stores it and
        /// its outline nodes in TempData, and marks its media as selected. Without an id it builds
        /// a new plan from the next plan number and today's date. It can also prefill the plan from
        /// a course given by an encrypted, URL-encoded code.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id, string strCourceCode)
        {
            var model = new CoursePlanModel();

            //Clear Data
            CoursePlanOutLineList.Clear();
            CoursePlan = new CoursePlanModel();

            ViewBag.ShowDataDiv = false;
            if (id.HasValue)
            {
                var response = await _apiService.GetCoursePlanById(id.Value, CurrentUser.Client.ClientCode.GetValueOrDefault(), CurrentUser.SelectedBranchId, CurrentUser.SelectedBranch.Name);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
                var InternalTrainerCode = response.Response.InternalTrainerCode;
                // A trainer code of null or zero or less counts as no internal trainer.
                if (InternalTrainerCode > 0 && InternalTrainerCode != null)
                {
                    response.Response.IsTrainer = 1; // Yes
                }
                else
                {
                    response.Response.IsTrainer = 2; // No
                }
                if (response.IsSucceded)
                {
                    model = response.Response;
                    CoursePlan = model;
                    // The outline nodes are keyed by code, and a null code becomes Guid.Empty.
                    // ToDictionary throws on two nodes with the same key.
                    if (response.Response.CoursePlanOutLines.Count > 0)
                        CoursePlanOutLineList = response.Response.CoursePlanOutLines.ToDictionary(p => p.CoursePlanOutLineCode.GetValueOrDefault(), p => p as CoursePlanOutLineModel);

                    if (model.CoursePlanMedias.Count > 0)
                    {
                        foreach (var item in model.CoursePlanMedias)
                        {
                            item.IsSelected = true;
                        }
                    }


                }

                if (!response.IsSucceded)
                    return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
            }
            else
            {
                var responseNo = await _apiService.GetNextCoursePlanNumber();

                model.CoursePlanNumber = responseNo.Response;
                model.FromDate = DateTime.Now;
                model.ToDate = DateTime.Now;

                if (!string.IsNullOrEmpty(strCourceCode))
                {
                    // The query value is URL-decoded, decrypted and parsed as an int;
                    // Convert.ToInt32 throws if the decrypted text is not a number.
                    int courseCode = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strCourceCode)));

                    var responseItem = await _apiService.GetEmployeeDataByCourseCode(courseCode);
                    if (!responseItem.IsSucceded)
                        return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(responseItem.Message, (HttpStatusCode)responseItem.StatusCode);

                    var item = responseItem.Response;

                    model.CourseCategoryCode = item.CourseCategoryCode;
                    model.CourseCode = item.CourseCode;

                    // Empty codes are dropped and duplicates removed before each code becomes a
                    // selected row; for example section codes "A", "", "A", "B" give two selected
                    // sections, A and B. Employee codes of zero or less are dropped.
                    model.CoursePlanSections = item.SectionCodes.Where(x => !string.IsNullOrEmpty(x)).Distinct().Select(x => new CoursePlanSectionModel() { SectionCode = x, IsSelected = true, IsForAllPositions = false }).ToList();
                    model.CoursePlanPositions = item.PositionCodes.Where(x => !string.IsNullOrEmpty(x)).Distinct().Select(x => new CoursePlanPositionModel() { PositionCode = x, IsSelected = true }).ToList();
                    model.CoursePlanEmployees = item.EmployeeCodes.Where(x => x > 0).Distinct().Select(x => new CoursePlanEmployeeModel() { EmployeeCode = x, IsSelected = true }).ToList();

                    // These set properties on the plan instance stored at the start of this
                    // action, so the section, position and employee grids show the course's
                    // selections as checked.
                    CoursePlan.CoursePlanSections = model.CoursePlanSections;
                    CoursePlan.CoursePlanPositions = model.CoursePlanPositions;
                    CoursePlan.CoursePlanEmployees = model.CoursePlanEmployees;

                    model.IsDependOnEmployee = true;

                    model.IsRequiredPositionCourse = true;

                }

            }
            return View(model);
        }

        /// <summary>
        /// Attaches the outline nodes held in TempData to the posted plan, then edits it when
        /// CoursePlanCode is set and adds it otherwise. Any exception is logged and the client gets
        /// the general error message with success false.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CoursePlanModel model)
        {
            try
            {
                model.CoursePlanOutLines = CoursePlanOutLineList.Values.ToList();
                if (model.CoursePlanCode != null)
                {
                    var response = await _apiService.EditCoursePlan(model, model.CoursePlanCode);
                    if (response.IsSucceded)
                        return Json(new { success = true, responseText = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddCoursePlan(model);
                    if (response.IsSucceded)
                        return Json(new { success = true, responseText = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
                }


            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save CoursePlan Error", false);

            }

            return Json(new { success = false, responseText = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Deletes a plan through the API; exceptions are logged and reported as a general error.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.RemoveCoursePlan(id);
                if (response.IsSucceded)
                    return Json(new { success = true, responseText = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete CoursePlan Error", false);

            }

            return Json(new { success = false, responseText = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Returns all course plans from the API as JSON for GET callers; the POST overload further
        /// down filters by a search model.
        /// </summary>
        public async Task<ActionResult> GetCoursePlans()
        {

            var response = await _apiService.GetCoursePlans();
            if (!response.IsSucceded)
                return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sends the new status to the API and picks the success message from it: 0 gives the
        /// on-hold message, 1 the published message, and any other value the closed message. Only a
        /// successful change to 1 also triggers the training notification hub.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> ChangeCoursePlanStatus(int coursePlanCode, int coursePlanStatus)
        {
            try
            {
                var coursePlan = new CoursePlanModel();
                string message = "";
                coursePlan.Status = coursePlanStatus;
                coursePlan.CoursePlanCode = coursePlanCode;
                var response = await _apiService.ChangeCoursePlanStatus(coursePlan);
                if (response.IsSucceded)
                {

                    if (coursePlanStatus == 0)
                    {
                        message = global::Models.Training.Resources.CoursePlanRes.TheCourseStatusHasBeenChangedTheTrainingCourseplanisonHoldMsg;
                    }
                    else if (coursePlanStatus == 1)
                    {
                        message = global::Models.Training.Resources.CoursePlanRes.TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoPublishedMsg;
                        StartWorkFlowHub();
                    }
                    else
                    {
                        message = global::Models.Training.Resources.CoursePlanRes.TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoClosedMsg;
                    }
                }


                if (response.IsSucceded)
                    return Json(new { success = true, responseText = message });
                else
                    return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Change Course Plan Status Error", false);

            }

            return Json(new { success = false, responseText = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the course plan status list as JSON; OutputCache lets the browser reuse the
        /// response for 30 seconds.
        /// </summary>
        [OutputCache(Duration = 30, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetStatusCoursePlan()
        {
            var lookupRepo = new LookupRepository(ConnectionString, CurrentLanguage);
            var lst = CommonHelper.GetStatusCoursePlan();
            return Json(lst, JsonRequestBehavior.AllowGet);
        }


        #region CourseOutLine
        /// <summary>
        /// Returns the children of one tree node from the stored outline nodes, or those with a
        /// null ParentCode when id is null. hasChildren is found by scanning every stored node for
        /// one whose parent is this node. A node is expanded when SaveTreeViewState has left a
        /// cache entry for it, and nodes whose parent is Guid.Empty are always expanded.
        /// </summary>
        public ActionResult CoursePlanOutLineList_Read([DataSourceRequest] DataSourceRequest request, Guid? id, int? sortFoldersBy)
        {
            if (CoursePlanOutLineList.Count == 0)
            {
                // An empty tree returns an empty JSON array rather than running the query.
                return Json(new List<TreeViewFolderModelGuid>(), JsonRequestBehavior.AllowGet);
            }
            var nodes = (from p in CoursePlanOutLineList.Where(p => p.Value.ParentCode == id)
                         select new TreeViewFolderModelGuid
                         {
                             FolderName = (CurrentLanguage == Languages.Arabic) ? p.Value.Arabic_Name : p.Value.Name,
                             ParentCode = p.Value.ParentCode == null ? null : p.Value.ParentCode,
                             id = (Guid)p.Value.CoursePlanOutLineCode,
                             hasChildren = CoursePlanOutLineList.Any(x => x.Value.ParentCode == p.Value.CoursePlanOutLineCode),
                             imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                             expanded = HttpContext.Cache.Get(string.Format("CoursePlan{0}", p.Value.CoursePlanOutLineCode)) != null,
                         }).ToList();

            // Sorting is optional; a value that matches none of the SortFoldersBy cases leaves the
            // nodes in dictionary order.
            if (sortFoldersBy != null)
            {
                switch (sortFoldersBy)
                {
                    case (int)SortFoldersBy.Name:
                        nodes = nodes.OrderBy(p => p.FolderName).ToList();
                        break;
                    case (int)SortFoldersBy.ReverseName:
                        nodes = nodes.OrderByDescending(p => p.FolderName).ToList();
                        break;
                    case (int)SortFoldersBy.NewestFirst:
                        nodes = nodes.OrderBy(p => p.ModificationDate).ToList();
                        break;
                    case (int)SortFoldersBy.OldestFirst:
                        nodes = nodes.OrderByDescending(p => p.ModificationDate).ToList();
                        break;

                }
            }

            foreach (var item in nodes)
            {
                if (item.ParentCode == Guid.Empty)
                    item.expanded = true;
            }

            return Json(nodes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds or replaces an outline node under its code, with a null code stored as Guid.Empty.
        /// Assigning the dictionary back through the setter is what saves it when the getter had
        /// returned a new one.
        /// </summary>
        public JsonResult AddCoursePlanOutLine(CoursePlanOutLineModel coursePlanOutLine)
        {

            var CoursePlanOutLineTemp = CoursePlanOutLineList;
            if (CoursePlanOutLineList.ContainsKey(coursePlanOutLine.CoursePlanOutLineCode.GetValueOrDefault()))
            {
                CoursePlanOutLineList.Remove(coursePlanOutLine.CoursePlanOutLineCode.GetValueOrDefault());
            }
            CoursePlanOutLineTemp.Add(coursePlanOutLine.CoursePlanOutLineCode.GetValueOrDefault(), coursePlanOutLine);

            CoursePlanOutLineList = CoursePlanOutLineTemp;
            ViewBag.ShowDataDiv = false;

            return Json(true, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Replaces all stored outline nodes with the course's outline items. It copies each item's
        /// names, parent and code into a plan outline node, saves the dictionary, and returns the
        /// tree partial view. It runs synchronously and wraps the result in a completed Task.
        /// </summary>
        public Task<ActionResult> AddCoursePlanOutLineWithCourse(List<CourseOutLineModel> CourseOutLineList)
        {
            CoursePlanOutLineList.Clear();
            var CoursePlanOutLineTemp = CoursePlanOutLineList;
            foreach (var item in CourseOutLineList)
            {
                CoursePlanOutLineModel model = new CoursePlanOutLineModel();
                model.Arabic_Name = item.Arabic_Name;
                model.Name = item.Name;
                model.ParentCode = item.ParentCode;
                model.CoursePlanOutLineCode = item.CourseOutLineCode;
                if (CoursePlanOutLineList.ContainsKey(model.CoursePlanOutLineCode.GetValueOrDefault()))
                {
                    CoursePlanOutLineList.Remove(model.CoursePlanOutLineCode.GetValueOrDefault());
                }
                CoursePlanOutLineTemp.Add(model.CoursePlanOutLineCode.GetValueOrDefault(), model);
            }


            CoursePlanOutLineList = CoursePlanOutLineTemp;
            ViewBag.ShowDataDiv = false;

            return Task.FromResult<ActionResult>(PartialView("_CoursePlanOutLineTree", CoursePlanOutLineList));

        }
        /// <summary>
        /// Loads a course by id for the current client and branch. When the course has an outline,
        /// the plan's stored outline tree is replaced with it. The course itself is returned as
        /// JSON.
        /// </summary>
        public async Task<ActionResult> GetCoursesById(int id)
        {
            CoursePlanOutLineList.Clear();

            int? clientCode = CurrentUser.Client.ClientCode;
            var selectedBranchId = CurrentUser.SelectedBranchId;
            string selectedBranchName = CurrentUser.SelectedBranch.Name;
            var response = await _apiService.GetById(id, clientCode.GetValueOrDefault(), selectedBranchId, selectedBranchName);


            if (!response.IsSucceded)
                return ResponseFailedMessage<global::Models.PMS.Resources.PMSCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
            if (response.Response.CourseOutLines != null)
                await AddCoursePlanOutLineWithCourse(response.Response.CourseOutLines);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Removes the node from the dictionary the getter returns. Child nodes that point to it as
        /// parent are not removed, and an unknown code is ignored.
        /// </summary>
        public JsonResult RemoveCoursePlanOutLine(Guid coursePlanOutLineCode)
        {
            if (CoursePlanOutLineList.ContainsKey(coursePlanOutLineCode))
            {
                CoursePlanOutLineList.Remove(coursePlanOutLineCode);
            }

            return Json(true, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Stores a tree node's expanded state in HttpContext.Cache under "CoursePlan" plus the
        /// node id. Expanding adds the id to the list stored under that key and collapsing removes
        /// it. The entry is re-inserted with an absolute expiry one day ahead. HttpContext.Cache is
        /// shared by the whole application, so this state is keyed by node id alone and not by
        /// user.
        /// </summary>
        public ActionResult SaveTreeViewState(Guid id, bool isExpand)
        {
            string key = string.Format("CoursePlan{0}", id);
            List<Guid> list = (HttpContext.Cache.Get(key) as List<Guid>) ?? new List<Guid>();

            if (isExpand)
            {
                if (!list.Contains(id)) list.Add(id);
            }
            else
            {
                if (list.Contains(id)) list.Remove(id);
            }

            HttpContext.Cache.Remove(key);
            HttpContext.Cache.Insert(key, list, null, DateTime.UtcNow.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration);

            return Json(new { id = true }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the model for the outline node form partial view. For an existing id it is a new
        /// copy of the stored node, so the form does not change the stored entry until
        /// AddCoursePlanOutLine saves it. The copy is null when the id is not stored. Without an id
        /// it is a new node that uses the controller's guid field and the given parent, or
        /// Guid.Empty when no parent is given.
        /// </summary>
        public Task<ActionResult> SaveCoursePlanOutLine(Guid? id, Guid? parentCode)
        {
            CoursePlanOutLineModel coursePlanOutLine;
            if (id != null)
            {
                var data = CoursePlanOutLineList.Where(p => p.Value.CoursePlanOutLineCode == id)
               .Select(item => new CoursePlanOutLineModel()
               {
                   Arabic_Name = item.Value.Arabic_Name,
                   Name = item.Value.Name,
                   ParentCode = item.Value.ParentCode,
                   CoursePlanOutLineCode = item.Value.CoursePlanOutLineCode

               }).FirstOrDefault();


                if (id != null && (parentCode == Guid.Empty || parentCode == null))
                {
                    data = CoursePlanOutLineList.Where(p => p.Value.CoursePlanOutLineCode == id)
                  .Select(item => new CoursePlanOutLineModel()
                  {
                      Arabic_Name = item.Value.Arabic_Name,
                      Name = item.Value.Name,
                      ParentCode = item.Value.ParentCode,
                      CoursePlanOutLineCode = item.Value.CoursePlanOutLineCode

                  }).FirstOrDefault();
                }

                coursePlanOutLine = data;
            }
            else
            {
                coursePlanOutLine = new CoursePlanOutLineModel();
                coursePlanOutLine.CoursePlanOutLineCode = guid;
                coursePlanOutLine.ParentCode = parentCode.GetValueOrDefault();
            }
            // Set to true here, while the add and replace actions set it to false, to tell the
            // view whether to show the node data area.
            ViewBag.ShowDataDiv = true;
            return Task.FromResult<ActionResult>(PartialView("_CoursePlanOutLine", coursePlanOutLine));


        }
        #endregion
        #region CoursePlanSections

        /// <summary>
        /// Lists every section from the repository for the sections grid. Sections found in the
        /// stored plan are marked selected and keep their IsForAllPositions value, while the others
        /// are unselected with IsForAllPositions false. Names follow the current language.
        /// </summary>
        public ActionResult CoursePlanSections_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode)
        {
            var sectionRepo = new SectionRepository(ConnectionString, CurrentLanguage);

            var sections = sectionRepo.GetAllSections();

            var selectedCoursePlanSections = new List<CoursePlanSectionModel>();
            if (CoursePlan.CoursePlanSections != null)
            {
                foreach (var item in CoursePlan.CoursePlanSections.ToList())
                {
                    selectedCoursePlanSections.Add(item);
                }
            }

            var result = new List<CoursePlanSectionModel>();


            foreach (var section in sections)
            {
                result.Add(new CoursePlanSectionModel()
                {
                    SectionCode = section.SectionCode,
                    CoursePlanCode = coursePlanCode.GetValueOrDefault(),
                    SectionName = CurrentLanguage == Languages.Arabic ? section.Arabic_Name : section.Name,
                    IsSelected = selectedCoursePlanSections.Any(p => p.SectionCode == section.SectionCode),
                    IsForAllPositions = selectedCoursePlanSections.Any(p => p.SectionCode == section.SectionCode) ? selectedCoursePlanSections.FirstOrDefault(p => p.SectionCode == section.SectionCode).IsForAllPositions : false
                });
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region CoursePlanPositions
        /// <summary>
        /// Lists the positions of the sections posted from the grid, marking those already in the
        /// stored plan as selected. With no sections posted it returns an empty grid without
        /// querying the repository.
        /// </summary>
        public ActionResult CoursePlanPositions_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode, List<CoursePlanSectionModel> lstSections)
        {
            var result = new List<CoursePlanPositionModel>();

            if (lstSections != null && lstSections.Any())
            {
                var sectionList = lstSections.Select(p => p.SectionCode).ToList();
                var positionRepo = new PositionRepository(ConnectionString, CurrentLanguage);

                var positions = positionRepo.GetPositionsBySections(sectionList);

                List<string> coursePlanPositionsList = new List<string>();
                if (CoursePlan.CoursePlanPositions != null)
                {
                    foreach (var item in CoursePlan.CoursePlanPositions.ToList())
                    {
                        coursePlanPositionsList.Add(item.PositionCode);
                    }
                }

                foreach (var position in positions)
                {
                    result.Add(new CoursePlanPositionModel()
                    {
                        PositionCode = position.PositionCode,
                        CoursePlanCode = coursePlanCode.GetValueOrDefault(),
                        PositionName = CurrentLanguage == Languages.Arabic ? position.Arabic_Name : position.Name,
                        IsSelected = coursePlanPositionsList.Any(p => p == position.PositionCode),
                    });
                }
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region CoursePlanPositionEmployees

        /// <summary>
        /// Lists the employees of the posted sections, optionally narrowed by positions and levels,
        /// for the current country. Missing position or level lists are passed as empty lists and
        /// sections are required. Each employee shows as code, dash and name, for example
        /// "15-Name". Employees already in the stored plan are marked selected.
        /// </summary>
        public ActionResult CoursePlanEmployees_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode, List<CoursePlanSectionModel> lstSections, List<CoursePlanPositionModel> lstPositions, List<CoursePlanLevelModel> lstLevels)
        {
            var result = new List<CoursePlanEmployeeModel>();
            List<byte> levelList = new List<byte>();
            var positionList = new List<string>();

            if (lstSections != null && lstSections.Any())
            {
                var sectionList = lstSections.Select(p => p.SectionCode).ToList();
                if (lstPositions != null && lstPositions.Any())
                {
                    positionList = lstPositions.Select(p => p.PositionCode).ToList();
                }

                if (lstLevels != null && lstLevels.Any())
                {
                    levelList = lstLevels.Select(p => p.LevelCode).ToList();
                }
                var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);


                var employees = employeeRepo.GetEmployeesByPositionsAndLevel(sectionList, positionList, levelList, CurrentCountry);

                var coursePlanEmployeesList = CoursePlan.CoursePlanEmployees != null ? CoursePlan.CoursePlanEmployees.Select(item => item.EmployeeCode).ToList() : new List<int>();

                result = employees.Select(employee => new CoursePlanEmployeeModel()
                {
                    EmployeeCode = employee.EmployeeCode,
                    CoursePlanCode = coursePlanCode.GetValueOrDefault(),
                    EmployeeName = employee.EmployeeCode + "-" + (CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name),
                    IsSelected = coursePlanEmployeesList.Any(p => p == employee.EmployeeCode)
                }).ToList();
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region CoursePlanLevel

        /// <summary>
        /// Lists every level for the levels grid. Levels in the stored plan are marked selected and
        /// keep their Arabic and English descriptions, while the others get empty descriptions. The
        /// level code is cast to byte to match CoursePlanLevelModel, so codes above 255 would not
        /// keep their value.
        /// </summary>
        public ActionResult CoursePlanLevels_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode)
        {
            var levelRepo = new LookupRepository(ConnectionString, CurrentLanguage);

            var levels = levelRepo.GetLevels(CurrentLanguage);

            var selectedCoursePlanLevels = new List<CoursePlanLevelModel>();
            if (CoursePlan.CoursePlanLevels != null)
            {
                foreach (var item in CoursePlan.CoursePlanLevels.ToList())
                {
                    selectedCoursePlanLevels.Add(item);
                }
            }

            var result = new List<CoursePlanLevelModel>();


            foreach (var level in levels)
            {
                result.Add(new CoursePlanLevelModel()
                {
                    LevelCode = (byte)level.LevelCode,
                    CoursePlanCode = coursePlanCode.GetValueOrDefault(),
                    LevelName = CurrentLanguage == Languages.Arabic ? level.Arabic_Name : level.Name,
                    IsSelected = selectedCoursePlanLevels.Any(p => p.LevelCode == level.LevelCode),
                    DescriptionAr = selectedCoursePlanLevels.Any(p => p.LevelCode == level.LevelCode) ? selectedCoursePlanLevels.FirstOrDefault(p => p.LevelCode == level.LevelCode).DescriptionAr : string.Empty,
                    DescriptionEn = selectedCoursePlanLevels.Any(p => p.LevelCode == level.LevelCode) ? selectedCoursePlanLevels.FirstOrDefault(p => p.LevelCode == level.LevelCode).DescriptionEn : string.Empty,


                });
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        #endregion


        #region CourseMedia
        /// <summary>
        /// Reads one page of the course's media through the API, filtered by the given course code
        /// with quick search turned off. Each row is marked selected when its code matches a media
        /// code in the stored plan, and null codes are skipped.
        /// </summary>
        public async Task<ActionResult> gridCourseMedias_Read([DataSourceRequest] DataSourceRequest request, int? courseCode, SearchCourseMediaModel search)
        {
            search.CourseCode = courseCode;
            search.IsQuickSearch = false;
            var result = new List<CourseMediaModel>();

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiService.CourseMedia_Read(search);
            var selectedCourseMediaCodes = new List<int?>();
            List<int> courseMedisList = new List<int>();
            if (CoursePlan.CoursePlanMedias != null)
            {
                selectedCourseMediaCodes = CoursePlan.CoursePlanMedias.Select(x => x.CourseMediaCode).ToList();
                foreach (var item in selectedCourseMediaCodes)
                {
                    if (item != null)
                        courseMedisList.Add((int)item);
                }
                foreach (var courseMedia in response.Response.Items)
                {
                    result.Add(new CourseMediaModel()
                    {
                        CourseMediaCode = courseMedia.CourseMediaCode,
                        Title = courseMedia.Title,
                        Description = courseMedia.Description,
                        Link = courseMedia.Link,
                        IsSelected = courseMedisList.Any(p => p == courseMedia.CourseMediaCode)
                    });
                }
            }
            // When the stored plan has no media list, the grid gets an empty result with no paging
            // totals. Otherwise the API's paging totals are kept and the rows are replaced by the
            // ones built above.
            var dataSourceResult = CoursePlan.CoursePlanMedias != null ? ConvertPagingResultToDataSourceResult(response.Response) : new DataSourceResult();
            dataSourceResult.Data = result;
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }
        #endregion

        /// <summary>
        /// POST overload that returns the course plans matching the given search model, with the
        /// same failure handling as the GET version.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> GetCoursePlans(SearchCoursePlanModel search)
        {

            var response = await _apiService.GetCoursePlanList(search);
            if (!response.IsSucceded)
                return ResponseFailedMessage<global::Models.Training.Resources.TrainingCommonRes>(response.Message, (HttpStatusCode)response.StatusCode);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #region Notification
        /// <summary>
        /// Returns the API response with the number of course plans the current employee is allowed
        /// to register in, which the training notification display uses. When the user has no
        /// employee code the action returns null.
        /// </summary>
        public async Task<ActionResult> GetTrainingNotifications()
        {

            if (CurrentUser.EmployeeCode != null || CurrentUser.EmployeeCode > 0)
            {

                var response = await _apiService.GetCoursePlanAllowedToRegisterEmployeesCount(CurrentUser.EmployeeCode.Value);
                return Json(response, JsonRequestBehavior.AllowGet);

            }
            return null;

        }
        #endregion
        #endregion

        /// <summary>
        /// Calls TrainingHub.GetTrainingNotifications; ChangeCoursePlanStatus runs it after a plan
        /// is published.
        /// </summary>
        protected void StartWorkFlowHub()
        {
            TrainingHub.GetTrainingNotifications();

        }
    }
}
