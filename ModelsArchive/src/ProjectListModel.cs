/*
 * A project list entry keeping its category as a code, with an active flag.
 */
namespace Models.Archive
{
    public class ProjectListModel
    {
        public int ProjectCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int CategoryCode { get; set; }
        public bool IsActive { get; set; }
    }
}
