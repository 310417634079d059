/*
 * Serves the organization structure tree screen: an index view, a tree read that returns one level
 * of child nodes per request, an edit form, and save, move, delete and full-list actions.
 * Structure and group data come from the injected basic-data API service, whose responses carry
 * IsSucceded, Message, StatusCode and Response. Failures are either passed to
 * ResponseFailedMessage or returned as JSON tuples of a success flag and a localized message. Node
 * expansion state is kept in the application-wide HttpContext cache under keys built from the node
 * id; SaveTreeViewState writes it and the tree read reads it back.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;
using Models.Personal;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Service;
using DALTATOWebClients.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Caching;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class OrganizationStructureController : BaseController
    {
        #region Fields
        /// <summary>
        /// API client used for every structure, group and code lookup; it is set once in the
        /// constructor and shared by all actions.
        /// </summary>
        private readonly IApiBasicDataService _apiBasicDataService;
        public OrganizationStructureController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            // Runs on every construction, so each request routed to this controller stores the
            // menu code in session before its action runs.
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = 248.ToString();
        }
        #endregion
        #region index

        [Audit]
        public ActionResult Index()
        {
            // When the permission check fails, the shared unauthorized view is rendered instead of
            // the tree.
            if (!CheckAuthorization(1199))/*الشاشات الرئيسية- الهيكل الإداري للكيان*/
            {
                return View(UnAuthorized);
            }
            // The data panel starts hidden; the Save GET action later returns the partial view
            // with ShowDataDiv set to true.
            ViewBag.ShowDataDiv = false;
            ViewBag.AddOrganizationStructure = true;
            return View();
        }

        /// <summary>
        /// Moves a node under a new parent: it loads the node, stamps the modification audit
        /// fields, sets ParentId and saves. If the API rejects the edit with the code-exists
        /// message, it fetches the next free code under the new parent, assigns it and retries
        /// once. Any other failure, or a failed retry, returns false with the localized message.
        /// </summary>
        public async Task<ActionResult> ChangeFolderParent(int organizationStructureId, int newParentCode)
        {
            #region Validation Start
            if (!CheckAuthorization(1199))/*الشاشات الرئيسية- الهيكل الإداري للكيان*/
            {
                return View(UnAuthorized);
            }
            // A node cannot become its own parent; for example, moving node 7 under 7 is rejected
            // before any API call.
            if (organizationStructureId == newParentCode)
            {
                return Json(Tuple.Create(false, OrganizationStructureRes.MsgParentProblem), JsonRequestBehavior.AllowGet);
            }
            #endregion
            #region model

            // Client-local time is used for both the Gregorian and the Hijri modification stamps
            // below.
            var ClientDateTime = GetClientDateTime(DateTime.UtcNow);

            var response = await _apiBasicDataService.GetOrganizationStructure(organizationStructureId);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<OrganizationStructureRes>(response.Message, response.StatusCode);
            }

            var model = response.Response;

            model.Audit.ModificationDate = ClientDateTime;
            model.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(ClientDateTime, 0);
            model.Audit.ModifiedBy = CurrentUser.UserCode;
            model.ParentId = newParentCode;
            #endregion

            var result = await _apiBasicDataService.EditOrganizationStructure(model, organizationStructureId);
            if (!result.IsSucceded)
            {
                // This is an exact match on the API's message key; any other message falls to the
                // else branch.
                if (result.Message == "OrganizationStructureCodeExist")
                {
                    var response1 = await _apiBasicDataService.GetNextCodeByParent(newParentCode);
                    if (!response1.IsSucceded)
                    {
                        return Json(Tuple.Create(false, ResourceMessage<OrganizationStructureRes>(response1.Message)), JsonRequestBehavior.AllowGet);
                    }

                    // Only the code changes here; the parent and audit values set above are sent
                    // again unchanged.
                    model.OrganizationStructureCode = response1.Response;
                    var result2 = await _apiBasicDataService.EditOrganizationStructure(model, organizationStructureId);
                    if (!result2.IsSucceded)
                    {
                        return Json(Tuple.Create(false, ResourceMessage<OrganizationStructureRes>(result2.Message)), JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    return Json(Tuple.Create(false, ResourceMessage<OrganizationStructureRes>(result.Message)), JsonRequestBehavior.AllowGet);
                }
            }
            return Json(Tuple.Create(true, ValidationMessageRes.SaveSuccess), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Records whether a node is expanded. The cache key includes the node id, so each entry
        /// holds at most that one id: expanding node 5 stores [5] under Organization5, and
        /// collapsing it stores an empty list under the same key.
        /// </summary>
        public ActionResult SaveTreeViewState(int id, bool isExpand)
        {
            var cacheName = String.Format("Organization{0}", id);
            var expandIds = HttpContext.Cache.Get(cacheName) as List<int> ?? new List<int>();
            if (isExpand)
            {
                if (!expandIds.Contains(id))
                    expandIds.Add(id);
            }
            else
            {
                if (expandIds.Contains(id))
                    expandIds.Remove(id);
            }
            // Removing before inserting replaces the entry and resets its absolute one-day expiry,
            // counted from the current UTC time.
            HttpContext.Cache.Remove(cacheName);
            HttpContext.Cache.Insert(cacheName, expandIds, null, DateTime.UtcNow.AddDays(1), Cache.NoSlidingExpiration);
            return Json(Tuple.Create(true), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns only the direct children of the requested node, so the tree loads one level per
        /// expand. The whole structure is fetched from the API on every call and filtered in
        /// memory.
        /// </summary>
        public async Task<ActionResult> OrganizationStructure_Read([DataSourceRequest] DataSourceRequest request, int? id, int? sortFoldersBy)
        {
            var response = await _apiBasicDataService.GetOrganizationStructure();
            var folders = new List<TreeViewFolderModel>();
            // A null payload yields an empty array rather than an error, whatever the API status.
            if (response.Response == null)
                return Json(folders, JsonRequestBehavior.AllowGet);
            // No id means the first request, for the roots, which are the nodes stored with
            // ParentId 0.
            if (!id.HasValue)
            {
                id = 0;
            }
            // hasChildren scans the full list for any node that names this one as its parent.
            // expanded is true whenever a cache entry exists under the node's key.
            // ModificationDate falls back to CreationDate, so nodes that were never edited still
            // sort by date.
            folders = response.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
            {
                CreationDate = tree.Audit.CreationDate,
                CreationDateHijri = tree.Audit.CreationDateHijri,
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                FolderName = CurrentLanguage == Languages.Arabic ? tree.Arabic_Name : tree.Name,
                ModificationDateHijri = tree.Audit.ModificationDateHijri,
                ParentID = tree.ParentId,
                id = tree.OrganizationStructureId,
                hasChildren = response.Response.Any(x => x.ParentId == tree.OrganizationStructureId),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get(String.Format("Organization{0}", tree.OrganizationStructureId)) != null)
            }).ToList();

            // No sort code, or a value outside the four SortByEnum cases, keeps the API's order.
            if (sortFoldersBy.HasValue)
            {
                if (sortFoldersBy.Value == (int)SortByEnum.Ascending)
                    folders = folders.OrderBy(p => p.FolderName).ToList();
                if (sortFoldersBy.Value == (int)SortByEnum.Descending)
                    folders = folders.OrderByDescending(p => p.FolderName).ToList();
                if (sortFoldersBy.Value == (int)SortByEnum.ModificationAscending)
                    folders = folders.OrderBy(p => p.ModificationDate).ToList();
                if (sortFoldersBy.Value == (int)SortByEnum.ModificationDescending)
                    folders = folders.OrderByDescending(p => p.ModificationDate).ToList();
            }

            // Nodes whose parent is 0 are always sent expanded, whatever their cached state.
            foreach (var item in folders)
            {
                if (item.ParentID == 0)
                    item.expanded = true;
            }

            return Json(folders, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save OrganizationStructure

        /// <summary>
        /// Builds the edit form. It loads organization groups and employees for the dropdowns, then
        /// either loads an existing node and stamps its modification audit fields, or creates a new
        /// node with creation audit fields under parentId. In the second case parentId is 0 when
        /// absent, and the API is asked for the category that a child of that parent gets.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> Save(int? id, int? parentId)
        {
            var ClientDateTime = GetClientDateTime(DateTime.UtcNow);
            #region ViewBag
            var response1 = await _apiBasicDataService.GetOrganizationGroup();

            // Missing group codes become 0 in the dropdown data.
            ViewBag.OrganizationGroupData = response1.Response.Select(p => new OrganizationGroupModel
            {
                OrganizationGroupCode = p.OrganizationGroupCode ?? 0,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name
            }).ToList();
            #endregion

            #region Managers
            // The manager list is read straight from the employee repository, filtered only by the
            // current country, not through the API.
            var employees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByLocation(null,CurrentCountry);
            ViewBag.Managers = employees;
            #endregion

            OrganizationStructureModel model;
            if (id != null)
            {
                var response = await _apiBasicDataService.GetOrganizationStructure(id.Value);
                ViewBag.OrganizationStructureAndGroups = response.Response?.OrganizationStructureAndGroups;

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<OrganizationStructureRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
                model.Audit.ModificationDate = ClientDateTime;
                model.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(ClientDateTime, 0);
                model.Audit.ModifiedBy = CurrentUser.UserCode;

                // HideForNodeBase is set only when the caller passes parentId 0; a null parentId
                // leaves it unset.
                if (parentId == 0)
                    ViewBag.HideForNodeBase = true;

                ViewBag.AddOrganizationStructure = true;

            }
            else
            {
                model = new OrganizationStructureModel()
                {
                    Audit =
                    {
                        CreationDate = ClientDateTime,
                        CreationDateHijri = DateUtilities.ConvertDateToHijri(ClientDateTime, 0),
                        CreatedBy = CurrentUser.UserCode
                    },
                };

                var response = await _apiBasicDataService.GetCategoryToNextStructure(parentId ?? 0);

                // Only this message turns AddOrganizationStructure off. Any other outcome,
                // including other failures, leaves it on and still uses response.Response as the
                // category code.
                if (response.IsSucceded == false && response.Message == "ValidateOrganizationStructureAdd")
                {
                    ViewBag.AddOrganizationStructure = false;
                }
                else
                {
                    ViewBag.AddOrganizationStructure = true;
                }

                model.ParentId = parentId ?? 0;
                model.OrganizationCategoryCode = response.Response;
                ViewBag.ShowDataDiv = false;
            }
            ViewBag.ShowDataDiv = true;
            return PartialView("_OrganizationStructureData", model);
        }

        /// <summary>
        /// Creates or updates a node: a model with an OrganizationStructureId is edited, and one
        /// without is added.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Save(OrganizationStructureModel model)
        {
            try
            {
                #region Validation Start 
                if (!CheckAuthorization(1199))/*الشاشات الرئيسية- الهيكل الإداري للكيان*/
                {
                    return View(UnAuthorized);
                }

                // A null parent marks a top-level node. It is stored as 0, and the parent and
                // category validation errors are dropped so those two fields cannot fail
                // validation for a root.
                if (model.ParentId == null)
                {
                    model.ParentId = 0;
                    ModelState.Remove("ParentId");
                    ModelState.Remove("OrganizationCategoryCode");
                }
                else
                {
                    // Duplicates are checked in two steps. A count of distinct manager codes comes
                    // first, then a pair check that fails only when two rows share both manager
                    // and group. For example, rows (M1,G1),(M1,G2) pass, while (M1,G1),(M1,G1)
                    // return the error.
                    var organizationGroupValues = model.OrganizationStructureAndGroups.Select(p => p.ManagerCode).ToList();
                    var distinctOrganizationGroup = organizationGroupValues.Distinct();
                    //Not Equal means the list contains some duplicate
                    if (organizationGroupValues.Count != distinctOrganizationGroup.Count())
                    {
                        foreach(var item in model.OrganizationStructureAndGroups)
                        {
                            if (model.OrganizationStructureAndGroups.Where(p => p.ManagerCode == item.ManagerCode && p.OrganizationGroupCode == item.OrganizationGroupCode).Count() > 1)
                            {
                                return Json(Tuple.Create(false, OrganizationStructureRes.MsgOrganizationGroupAndMangerRequired), JsonRequestBehavior.AllowGet);
                            }
                        }
                    }
                }

                #endregion

                // Runs after the root adjustment above, so root posts are not rejected for a
                // missing parent or category.
                if (!ModelState.IsValid)
                {
                    return Json(Tuple.Create(false, GetModelError()));
                }

                WebApiResponse<OrganizationStructureModel> result;

                if (model.OrganizationStructureId.HasValue)
                {
                    result = await _apiBasicDataService.EditOrganizationStructure(model, model.OrganizationStructureId);
                }
                else
                {
                    result = await _apiBasicDataService.AddOrganizationStructure(model);
                }
                // The add-limit message is mapped to its localized text here; other failures go
                // through ResponseFailedMessage with the API status code.
                if (!result.IsSucceded && result.Message == "ValidateOrganizationStructureAdd")
                {
                    return Json(Tuple.Create(false, ResourceMessage<OrganizationStructureRes>(result.Message)), JsonRequestBehavior.AllowGet);
                }
                return result.IsSucceded
                   ? Json(Tuple.Create(true, ValidationMessageRes.SaveSuccess))
                   : ResponseFailedMessage<OrganizationStructureRes>(result.Message, result.StatusCode);

            }
            catch (Exception e)
            {
                // The exception is logged and falls through to the general error reply below.
                LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Organization Structure Error", false);
            }

            return Json(Tuple.Create(false, ValidationMessageRes.GeneralError));
        }

        #endregion

        #region Delete OrganizationStructure
        /// <summary>
        /// Deletes a node under a separate permission from the tree screen's. The API's boolean
        /// Response alone decides success, and the API's Message is not shown.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            #region Validation Start
            if (!CheckAuthorization(1202))/*الهيكل الإداري للكيان- حذف*/
            {
                return View(UnAuthorized);
            }
            #endregion
            try
            {
                var status = false;
                string messageText;
                var response = await _apiBasicDataService.RemoveOrganizationStructure(id);
                if (response.Response)/*true*/
                {
                    status = true;
                    messageText = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    messageText = ValidationMessageRes.DeleteFailed;
                }

                return Json(Tuple.Create(status, messageText));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Organization Structure", false);
            }

            return Json(Tuple.Create(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        #region ReadOrgStructure
        /// <summary>
        /// Returns the full flat list of nodes as JSON, unlike the tree read, which returns a
        /// single level.
        /// </summary>
        public async Task<ActionResult> GetOrganizationStructure()
        {
            var response = await _apiBasicDataService.GetOrganizationStructure();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<OrganizationStructureRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
