/*
 * Runs the training-course screens: a paged course grid, creating, editing and deleting courses
 * through IApiTrainingService, dropdown data, and editing a course's outline tree. Save (GET)
 * loads a course and seeds CourseOutLineList, a dictionary kept in TempData across requests. The
 * outline actions then read and change that dictionary, and Save (POST) sends its values to the
 * API together with the course. Tree expansion flags live in the application cache, keyed by
 * outline node. An uploaded cover photo is read from the user's temp folder and deleted once it is
 * attached to the model.
 */
#region << Directives >>

using AutoMapper;
using BLL.Base;
using BLL.Recruitment;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;
using ERPWeb.Middlewares;
using ERPWeb.WebModels.Shared;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using Models.Payroll;
using Models.PMS;
using Models.PMS.Resources;
using Models.Recruitment.Resources;
using Models.Training;
using Models.Training.Resources;
using Newtonsoft.Json;
using Portal;
using Portal.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using Kendo.Mvc.UI;
using BLL.Payroll;

#endregion

namespace ERPWeb.Areas.Training.Controllers
{
    public class CourseController : BaseController
    {
        #region << Properties >> 
        private readonly IApiTrainingService _apiService;

        /// <summary>
        /// Outline nodes of the course being edited, keyed by CourseOutLineCode. The getter uses
        /// Peek, so the entry stays in TempData for later requests. Peek returns the stored
        /// dictionary itself, so in-place changes persist when an entry exists. When none exists,
        /// the getter returns a fresh empty dictionary that is only stored if it is assigned back
        /// through the setter.
        /// </summary>
        private Dictionary<Guid, CourseOutLineModel> CourseOutLineList
        {
            get
            {
                return (Dictionary<Guid, CourseOutLineModel>)TempData.Peek("CourseOutLineList") ?? new Dictionary<Guid, CourseOutLineModel>();
            }
            set
            {
                TempData["CourseOutLineList"] = value;
            }
        }

        #endregion

        #region <<fields>>
        Guid guid = Guid.NewGuid();
        #endregion
        #region << Constructors >>

        public CourseController( IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;

        }

        #endregion

        #region << Index >>


        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region << Read >>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Course_Read([DataSourceRequest] DataSourceRequest request, SearchCourseModel search)
        {
            // Turns the Kendo grid's paging, sorting and filtering request into the API's paging
            // request before the search is sent.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiService.GetCourse_Read(search);
            if (response.IsSucceded == false)
                return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);

            // The API's paging result is converted back into the DataSourceResult shape the Kendo
            // grid expects.
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        #endregion 

        #region << Save >>

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // Empties any outline nodes left from an earlier edit, so a new or loaded course
            // starts with only its own outline.
            CourseOutLineList.Clear();
            ViewBag.ShowDataDiv = false;

            CourseModel courseModel;
            try
            {
                if (id != null)
                {
                    int clientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                    int branchId = CurrentUser.SelectedBranchId;
                    string branchName = CurrentUser.SelectedBranch.Name;
                    var response = await _apiService.GetById(id.GetValueOrDefault(), clientCode, branchId, branchName);

                    // Because && binds tighter than ||, this stops early only when there is no
                    // response, or when the call failed and carried no course. A failed call that
                    // still returns a course goes on and is rejected at the IsSucceded check
                    // further down.
                    if (response == null || response?.IsSucceded != true && response.Response == null)
                    {
                        return response == null
                                        ? Json(new BooleanResultModel(false, TrainingCommonRes.CanNotContactMeAPiMsg))
                                        : Json(new BooleanResultModel<HttpStatusCode>(response.StatusCode, response.Message));
                    }

                    // Nodes whose tree names are empty get their plain names, so the tree can show
                    // them. The nodes are keyed by code, and a missing code becomes Guid.Empty.
                    // Two nodes with the same key make ToDictionary throw, and the catch below
                    // then logs the error and returns the view without a model.
                    if (response.Response.CourseOutLines.Count > 0)
                    {

                        CourseOutLineList = response.Response.CourseOutLines.Select(p =>
                         {
                             p.Arabic_NameTree = String.IsNullOrEmpty(p.Arabic_NameTree) ? p.Arabic_Name : p.Arabic_NameTree;
                             p.NameTree = String.IsNullOrEmpty(p.NameTree) ? p.Name : p.NameTree;

                             return p;
                         }).ToDictionary(p => p.CourseOutLineCode.GetValueOrDefault(), p => p);
                    }

                    if (!response.IsSucceded)
                        return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                    courseModel = response.Response;
                }
                else
                {
                    courseModel = new CourseModel();
                }
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Course Error");
                return View();

            }
            return View(courseModel);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CourseModel model)
        {
            if (!ModelState.IsValid)
            {
                // Validation errors are returned as JSON before any outline or API work is done.
                return Json(new BooleanResultModel(false, GetModelError()));
            }


            // The outline the user built through the tree actions in this session is attached to
            // the model here, so it is saved along with the course.
            model.CourseOutLines = CourseOutLineList.Values.ToList();
            try
            {
                model.ClientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                model.BranchId = CurrentUser.SelectedBranchId;
                model.BranchName = CurrentUser.SelectedBranch.Name;
                // The file named by CoverPhotoFileName is read from the temp folder and deleted as
                // it is read. A second save with the same name would then find no file and end in
                // the general-error catch.
                if (!string.IsNullOrWhiteSpace(model.CoverPhotoFileName))
                {
                    model.CoverPhotoContent = FileContent(model);
                }

                // A CourseCode marks an existing course, which is edited. A model without one is
                // added as a new course.
                if (model.CourseCode != null)
                {
                    var response = await _apiService.EditCourse(model, model.CourseCode);
                    if (response.IsSucceded)
                        return Json(new BooleanResultModel(true, ValidationMessageRes.SaveSuccess));
                    return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }

                var response2 = await _apiService.AddCourse(model);
                if (response2.IsSucceded)
                    return Json(new BooleanResultModel(true, ValidationMessageRes.SaveSuccess));
                return ResponseFailedMessage<TrainingCommonRes>(response2.Message, response2.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Course Error");
                return Json(new BooleanResultModel(false, ValidationMessageRes.GeneralError));
            }
        }

        #endregion 

        #region << Delete >>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Whether it succeeds or fails, the API result comes back as a BooleanResultModel
                // or a failure message, and exceptions are logged and reported as a general error.
                var response = await _apiService.RemoveCourse(id);
                if (response.IsSucceded)
                    return Json(new BooleanResultModel(true, ValidationMessageRes.DeleteSuccess));
                return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Delete Course Error");
                return Json(new BooleanResultModel(false, ValidationMessageRes.GeneralError));
            }
        }


        #endregion

        #region << Dropdown >>

        public JsonResult GetCourseLevel()
        {
            List<LookupModel> list = new List<LookupModel>();

            // The highest level comes from the TRNGMaximumCourseLevel configuration parameter.
            // Range(1, n) gives the levels 1 through n: a value of 3 gives the lookups 1, 2 and 3,
            // zero gives an empty list, and a negative value makes Range throw.
            int maxCourseLevel = Convert.ToInt32(Helper.CommonHelper.GetConfigParameter("TRNGMaximumCourseLevel").ConfigValue);

            var range = Enumerable.Range(1, maxCourseLevel).ToList();
            foreach (int x in range)
            {
                list.Add(new LookupModel { LookupCode = x, LookupName = x.ToString() });
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetCourses(int? courseCategoryCode)
        {
            var response = await _apiService.GetCourseList(courseCategoryCode);
            if (!response.IsSucceded)
                return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> GetCoursesById(int id)
        {
            // Uses the same client, branch and branch-name context as Save (GET), so both fetch
            // the course the same way.
            int clientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
            int branchId = CurrentUser.SelectedBranchId;
            string branchName = CurrentUser.SelectedBranch.Name;
            var response = await _apiService.GetById(id, clientCode, branchId, branchName);
            if (!response.IsSucceded)
                return ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion


        /// <summary>
        /// Resolves the cover photo inside the current user's temp archive folder and returns its
        /// bytes. Both paths are made absolute first. The file is accepted only when its full path
        /// starts with the base folder plus a trailing separator. For example, a name like
        /// "..\x.png" resolves to the parent folder, fails the prefix check and throws
        /// ArgumentException. The comparison ignores case.
        /// </summary>
        private byte[] FileContent(CourseModel courseModel)
        {
            string baseFolder = Path.GetFullPath(Server.MapPath(Helper.CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
            string fileTempPath = Path.GetFullPath(Path.Combine(baseFolder, courseModel.CoverPhotoFileName));
            string basePrefix = baseFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!fileTempPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid cover photo file name.", nameof(courseModel));
            }
            var fileContent = System.IO.File.ReadAllBytes(fileTempPath);
            // The temp file is removed once its bytes are in memory, so each uploaded file is used
            // for one save.
            System.IO.File.Delete(fileTempPath);

            return fileContent;
        }


        #region "AddingCourseOutLine"


        #region << Read >>
        /// <summary>
        /// Returns the children of node id for a lazily loaded tree. When id is null, the nodes
        /// whose ParentCode is null are returned. hasChildren tells the tree whether a node can be
        /// expanded, by checking whether any stored node names it as parent.
        /// </summary>
        public ActionResult CourseOutLineList_Read([DataSourceRequest] DataSourceRequest request, Guid? id, int? sortFoldersBy)
        {
            if (CourseOutLineList.Count == 0)
                return Json(new List<TreeViewFolderModelGuid>(), JsonRequestBehavior.AllowGet);

            var result = CourseOutLineList.Where(p => p.Value.ParentCode == id)
                                     .Select(tree => new TreeViewFolderModelGuid
                                     {
                                         FolderName = (CurrentLanguage == Languages.arabic) ? tree.Value.Arabic_NameTree : tree.Value.NameTree,
                                         ParentCode = tree.Value.ParentCode ?? null,
                                         id = tree.Value.CourseOutLineCode.Value,
                                         hasChildren = CourseOutLineList.Any(x => x.Value.ParentCode == tree.Value.CourseOutLineCode),
                                         imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                                         expanded = HttpContext.Cache.Get($"Course{tree.Value.CourseOutLineCode}") != null ? true : false
                                     }).ToList();

            // The number is cast to SortFoldersByDD. A value matching none of the four cases
            // leaves the nodes in dictionary order.
            if (sortFoldersBy != null && sortFoldersBy.HasValue)
            {
                switch ((SortFoldersByDD)sortFoldersBy)
                {
                    case SortFoldersByDD.Name:
                        result = result.OrderBy(p => p.FolderName).ToList();
                        break;
                    case SortFoldersByDD.NameDescending:
                        result = result.OrderByDescending(p => p.FolderName).ToList();
                        break;
                    case SortFoldersByDD.CreationDate:
                        result = result.OrderBy(p => p.ModificationDate).ToList();
                        break;
                    case SortFoldersByDD.CreationDateDescending:
                        result = result.OrderByDescending(p => p.ModificationDate).ToList();
                        break;
                    default:
                        break;
                }
            }
            foreach (var res in result)
            {
                // Nodes whose parent is Guid.Empty are always shown expanded, whatever the cache
                // holds. Nodes created without a parent in SaveCourseOutLine get that parent.
                if (res.ParentCode != null && res.ParentCode == Guid.Empty)
                {
                    res.expanded = true;
                }
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        /// <summary>
        /// Adds or replaces an outline node. The tree names entered in the form are copied into
        /// Name and Arabic_Name. Any entry with the same code is removed before Add, because
        /// Dictionary.Add throws on a duplicate key. A node without a code is stored under
        /// Guid.Empty.
        /// </summary>
        public JsonResult AddCourseOutLine(CourseOutLineModel courseOutLine)
        {
            var lst = CourseOutLineList;
            courseOutLine.Name = courseOutLine.NameTree;
            courseOutLine.Arabic_Name = courseOutLine.Arabic_NameTree;



            if (CourseOutLineList.ContainsKey(courseOutLine.CourseOutLineCode.GetValueOrDefault()))
            {
                CourseOutLineList.Remove(courseOutLine.CourseOutLineCode.GetValueOrDefault());
            }

            lst.Add(courseOutLine.CourseOutLineCode.GetValueOrDefault(), courseOutLine);
            // Assigning back through the setter stores the dictionary in TempData even when the
            // getter had just made a new empty one.
            CourseOutLineList = lst;

            ViewBag.ShowDataDiv = false;
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        public JsonResult RemoveCourseOutLine(Guid courseOutLineCode)
        {
            // Removes only the given node. Its child nodes stay in the dictionary with their
            // ParentCode unchanged.
            if (CourseOutLineList.ContainsKey(courseOutLineCode))
            {
                CourseOutLineList.Remove(courseOutLineCode);
            }
            return Json(new BooleanResultModel(true, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Records a node's expanded or collapsed state in HttpContext.Cache. That cache is shared
        /// across the whole application, so the key depends only on the node id, not on the user.
        /// The entry is replaced outright, with an absolute expiry one day after the current UTC
        /// time.
        /// </summary>
        public ActionResult SaveTreeViewState(Guid id, bool isExpand)
        {

            string cachKey = $"Course{id}";
            List<Guid> obj = (HttpContext.Cache.Get(cachKey) as List<Guid>) ?? new List<Guid>();

            if (isExpand)
            {
                if (!obj.Contains(id))
                {
                    obj.Add(id);
                }
            }
            else
            {
                if (obj.Contains(id))
                {
                    obj.Remove(id);
                }
            }
            HttpContext.Cache.Remove(cachKey);
            HttpContext.Cache.Insert(
              cachKey,
               obj,
               null,
               DateTime.UtcNow.AddDays(1.0),
               System.Web.Caching.Cache.NoSlidingExpiration);

            return Json(new BooleanResult<bool>(true), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the node-edit partial. With an id, it shows a copy of the stored node, or a blank
        /// model if none matches. Without an id, it shows a new node with a fresh code under
        /// parentCode, or under Guid.Empty when there is no parent. The node is added to the
        /// dictionary only when AddCourseOutLine is called. Task.FromResult lets the action keep an
        /// async signature without awaiting anything.
        /// </summary>
        public Task<ActionResult> SaveCourseOutLine(Guid? id, Guid? parentCode)
        {
            CourseOutLineModel jobDescriptionModel;
            if (id != null)
            {
                // With an id, that node itself is looked up.
                CourseOutLineModel courseOutline = CourseOutLineList.Where(p => p.Key == id)
                                                          .Select(p =>
                                                          {
                                                              return MapCourseOutLineToModel(p.Value);
                                                          }).FirstOrDefault();
                if (courseOutline == null)
                {
                    if (parentCode == null || parentCode == Guid.Empty)
                    {
                        courseOutline = CourseOutLineList.Where(p => p.Key == id)
                                                              .Select(p =>
                                                              {
                                                                  return MapCourseOutLineToModel(p.Value);
                                                              }).FirstOrDefault();
                    }


                }

                jobDescriptionModel = courseOutline ?? new CourseOutLineModel();

            }
            else
            {
                jobDescriptionModel = new CourseOutLineModel
                {
                    CourseOutLineCode = Guid.NewGuid(),
                    ParentCode = parentCode ?? Guid.Empty,

                };
            }
            // Sets ShowDataDiv to true, where Save (GET) and AddCourseOutLine set it to false.
            ViewBag.ShowDataDiv = true;

            return Task.FromResult((ActionResult)PartialView("_CourseOutLine", jobDescriptionModel));
        }
        /// <summary>
        /// Returns a new object rather than the stored node, so filling the form never changes the
        /// dictionary entry. As in Save (GET), empty tree names fall back to the plain names.
        /// </summary>
        private CourseOutLineModel MapCourseOutLineToModel(CourseOutLineModel source)
        {
            return new CourseOutLineModel
            {
                Arabic_NameTree = (String.IsNullOrEmpty(source.Arabic_NameTree)) ? source.Arabic_Name : source.Arabic_NameTree,
                NameTree = (String.IsNullOrEmpty(source.NameTree)) ? source.Name : source.NameTree,
                Arabic_Name = source.Arabic_Name,
                Name = source.Name,
                ParentCode = source.ParentCode,
                CourseOutLineCode = source.CourseOutLineCode

            };
        }


        #endregion
        #region"Get Course for List"
        /// <summary>
        /// Unlike the other read actions, this uses the overload of ResponseFailedMessage that
        /// takes no resource type.
        /// </summary>
        public async Task<ActionResult> GetAllCourseForList()
        {

            var response = await _apiService.GetAllCourseForList();
            if (!response.IsSucceded)
                return ResponseFailedMessage(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion


    }
}
