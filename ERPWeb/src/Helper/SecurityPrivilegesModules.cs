/*
 * Builds Kendo tree-view nodes for system menus and their security privileges, and works out
 * whether a node counts as checked. Each public builder reloads the shared static SystemMenus and
 * MenuPrivilages lists under MenusLock. Within that lock, the private helpers read those lists
 * recursively to add child menus and then privilege nodes. Menu node Ids have the form
 * "menuCode-privilegeId", where the privilege is the menu's type-1 privilege. Privilege node Ids
 * are the bare privilege ID.
 */
using BLL.Common;

using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace ERPWeb.Helper
{
    public class SecurityPrivilegesModules
    {
        /// <summary>
        /// These are static and shared by every request. The recursive helpers read them, so they
        /// must only be used while MenusLock is held by a builder.
        /// </summary>
        public static List<SystemMenuModel> SystemMenus { get; set; }
        public static List<SecurityPrivilegeModel> MenuPrivilages { get; set; }
        private static readonly object MenusLock = new object();


        /// <summary>
        /// Loads only visible menus. The roots are menus with no parent whose code equals
        /// systemMenuId, which defaults to 0. The result holds menu nodes only, without type-2
        /// privilege nodes.
        /// </summary>
        public static List<TreeViewItemModel> GetSysMenuAppModuelItems(int? parentId, string imgUrl = "Content/Images/orgItemIcon.png", int? systemMenuId = 0)
        {
            List<TreeViewItemModel> lstTreeviewItems = new List<TreeViewItemModel>();
            SecurityRepository securityRepository = new SecurityRepository(CommonHelper.BranchAppConnection, Languages.English);

            lock (MenusLock)
            {
            SystemMenus = securityRepository.GetAllSystemMenusVIsible();
            MenuPrivilages = securityRepository.GetAllSecurityPrivileges();

            var rootMenus = SystemMenus.Where(c => !c.ParentID.HasValue && c.SystemMenuCode == systemMenuId);

            foreach (var rootMenu in rootMenus)
            {
                var pvilag = MenuPrivilages.FirstOrDefault(c => c.SystemMenuCode == rootMenu.SystemMenuCode && c.PrivilegeType == 1);

                // For example, menu 12 with type-1 privilege 40 gets Id "12-40". Without one it
                // gets "12-". The Arabic name is used when the current culture is "ar". Roots
                // never have a parent, so they always start expanded.
                var sysMenuPrilag = new TreeViewItemModel()
                {
                    Id = pvilag != null ? rootMenu.SystemMenuCode.ToString() + "-" + pvilag.ID.ToString() : rootMenu.SystemMenuCode.ToString()+"-",
                    Text = CultureHelper.GetCurrentCulture() != "ar" ? rootMenu.Name : rootMenu.Arabic_Name,
                    ImageUrl = imgUrl,
                    Expanded = !rootMenu.ParentID.HasValue
                };
                InsertMenuNodeChilds(ref sysMenuPrilag, SystemMenus.Where(c => c.ParentID == rootMenu.SystemMenuCode).ToList(), imgUrl);

                lstTreeviewItems.Add(sysMenuPrilag);
            }
            return lstTreeviewItems;
            }
        }
        
        /// <summary>
        /// This builds the same tree from all menus, not only the visible ones, and then attaches
        /// type-2 privilege nodes.
        /// </summary>
        public static List<TreeViewItemModel> GetSysMenuPrivilagesItems(int? parentId, string imgUrl = "Content/Images/orgItemIcon.png", int? systemMenuId = 0)
        {
            List<TreeViewItemModel> items = new List<TreeViewItemModel>();
            SecurityRepository securityRepository = new SecurityRepository(CommonHelper.BranchAppConnection, Languages.English);

            lock (MenusLock)
            {
            SystemMenus = securityRepository.GetAllSystemMenus();
            MenuPrivilages = securityRepository.GetAllSecurityPrivileges();
            var rootMenus = SystemMenus.Where(c => !c.ParentID.HasValue && c.SystemMenuCode == systemMenuId);

            foreach (var rootMenu in rootMenus)
            {
                var pvilag = MenuPrivilages.FirstOrDefault(c => c.SystemMenuCode == rootMenu.SystemMenuCode && c.PrivilegeType == 1);

                var sysMenuPrilag = new TreeViewItemModel()
                {
                    Id = pvilag != null ? rootMenu.SystemMenuCode.ToString() + "-" + pvilag.ID.ToString() : rootMenu.SystemMenuCode.ToString()+"-",
                    Text = CultureHelper.GetCurrentCulture() != "ar" ? rootMenu.Name : rootMenu.Arabic_Name,
                    ImageUrl = imgUrl,
                    Expanded = !rootMenu.ParentID.HasValue
                };
                InsertMenuNodeChilds(ref sysMenuPrilag, SystemMenus.Where(c => c.ParentID == rootMenu.SystemMenuCode).ToList(), imgUrl);

                items.Add(sysMenuPrilag);
            }
            // This must run after the whole menu tree exists, because it attaches privileges to
            // the nodes gathered from it.
            InsertLeafNodesPrivilages(ref items, imgUrl);
            return items;
            }
        }

        /// <summary>
        /// Adds children depth first. Each child is found by ParentID, so child nodes are created
        /// collapsed. The recursion stops at a menu that has no children.
        /// </summary>
        private static void InsertMenuNodeChilds(ref TreeViewItemModel rootNode, List<SystemMenuModel> childsInDespth, string imgUrl)
        {
            if (childsInDespth.Count == 0) return;

            foreach (var child in childsInDespth)
            {
                var pvilag = MenuPrivilages.FirstOrDefault(c => c.SystemMenuCode == child.SystemMenuCode && c.PrivilegeType == 1);

                var childMenuItem = new TreeViewItemModel()
                {
                    Id = pvilag != null ? child.SystemMenuCode.ToString() + "-" + pvilag.ID.ToString() : child.SystemMenuCode.ToString()+"-",
                    Text = CultureHelper.GetCurrentCulture() != "ar" ? child.Name : child.Arabic_Name,
                    ImageUrl = imgUrl,
                    Expanded = !child.ParentID.HasValue
                };
                rootNode.Items.Add(childMenuItem);
                InsertMenuNodeChilds(ref childMenuItem, SystemMenus.Where(c => c.ParentID == child.SystemMenuCode).ToList(), imgUrl);
            }
        }


        public static bool IsChecked(TreeViewItem item, List<SecurityPrivilegeModel> privileges)
        {
            // A childless node is checked when some privilege ID equals its whole Id. That works
            // for bare privilege Ids, but a composite Id such as "12-40" never matches. A node
            // with children is checked only when all of them are.
            if (!item.Items.Any()) return privileges.Any(m => m.ID.ToString() == item.Id);
            return item.Items.All(children => IsChecked(children, privileges));
        }
        /// <summary>
        /// Like IsChecked, but a childless node compares the part after '-' of its composite Id, so
        /// "12-" matches nothing. Children are tested the same way.
        /// </summary>
        public static bool IsModuelChecked(TreeViewItem item, List<SecurityPrivilegeModel> privileges)
        {
            if (!item.Items.Any()) return privileges.Any(m => m.ID.ToString() == item.Id.Split('-').Last());
            return item.Items.All(children => IsModuelChecked(children, privileges));
        }

        /// <summary>
        /// The node list is gathered before any privilege nodes are added, so new privilege nodes
        /// are never visited again in this loop.
        /// </summary>
        private static void InsertLeafNodesPrivilages(ref List<TreeViewItemModel> nodesList, string imgUrl)
        {
            List<TreeViewItemModel> leaves = new List<TreeViewItemModel>();

            GetLeafNodes(nodesList, ref leaves);

            foreach (var leaf in leaves)
            {
                // The menu code is the part before '-'. For example, "12-40" gives 12, and "12-"
                // also gives 12.
                string  nodePrivilage = leaf.Id.Split('-')[0];

                foreach (var privilage in MenuPrivilages.Where(c => c.SystemMenuCode == Convert.ToInt32(nodePrivilage)&&c.PrivilegeType==2).ToList())
                {
                    //Exclude same tree node
                    if (leaf.Text == (CultureHelper.GetCurrentCulture() != "ar" ? privilage.DescriptionEN : privilage.DescriptionAR)) continue;

                    var privilegeNode = new TreeViewItemModel()
                    {
                        Id = privilage.ID.ToString(),
                        Text = CultureHelper.GetCurrentCulture() != "ar" ? privilage.DescriptionEN : privilage.DescriptionAR,
                        ImageUrl = imgUrl,

                    };
                    leaf.Items.Add(privilegeNode);
                }
            }
        }

        /// <summary>
        /// Adds every node, not only childless ones. Descendants come before their parent, so
        /// type-2 privileges get attached to every menu node in the tree.
        /// </summary>
        private static void GetLeafNodes(List<TreeViewItemModel> nodes, ref List<TreeViewItemModel> leaves)
        {
            foreach (var node in nodes)
            {
                var childs = node.Items.ToList();
                if (childs.Any())
                {
                    GetLeafNodes(childs, ref leaves);
                }
                leaves.Add(node);
            }
        }
    }
}
