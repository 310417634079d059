/*
 * A menu entry: its names and image, the controller, action and HTTP method it opens, its parent
 * and sequence, its visibility and kind flags, and the modules it is linked to.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SystemMenuModel
    {
        public string ActionName { get; set; }
        public bool AddDALTATOAuthorizationActionFilterBefore { get; set; }
        public bool AddEndPointAndEndPointDetail { get; set; }
        public bool AddSecurityPrivilege { get; set; }
        public string Arabic_Name { get; set; }
        public string ControllerName { get; set; }
        public string HTTPMethod { get; set; }
        public string ImageURL { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsRequestMenu { get; set; }
        public bool IsSignatureMenu { get; set; }
        public bool IsVisible { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ParentID and Sequence are nullable, so an entry may have no parent or no set order.
        /// </summary>
        public int? ParentID { get; set; }
        public int RequestTypeGroupCode { get; set; }
        public int? Sequence { get; set; }
        public bool ShowInPrivilegePage { get; set; }
        public int? SystemMenuCode { get; set; }
        /// <summary>
        /// Each element pairs this menu's code with one app module code.
        /// </summary>
        public List<SystemMenuModuleModel> SystemMenuModules { get; set; }
    }
}
