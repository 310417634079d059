/*
 * Entity-framework row for one menu entry: its English and Arabic names, the area, controller and
 * action it points to, its image, HTTP method, parent entry, sequence number and visibility flags.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A page or menu entry of the application, in a tree through ParentID.
    /// </summary>
    public partial class SystemMenu
    {
        /// <summary>
        /// The database does not generate this code, so the code inserting a row must set it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SystemMenuCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Nullable<int> ParentID { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public string ImageURL { get; set; }
        public string HTTPMethod { get; set; }
        public int Sequence { get; set; }
        public bool IsVisible { get; set; }
        public bool ShowInPrivilegePage { get; set; }
    }
}
