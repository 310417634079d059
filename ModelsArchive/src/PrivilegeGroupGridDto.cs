/*
 * A row pairing a privilege group with its security group's code, name and all-user flag.
 */
namespace Models.Archive
{
   public class PrivilegeGroupGridDto
    {
        public int PrivilegeGroupCode { get; set; }

        public int SecurityGroupCode { get; set; }

        public string SecurityGroupName { get; set; }

        public bool AllUser { get; set; }
    }
}
