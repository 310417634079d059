/*
 * Holds an optional privilege group code, entity and security group codes, and user codes as plain
 * ints.
 */
using System.Collections.Generic;

namespace Models.Archive
{
    public class PrivilegeGroupAddModel
    {
        public int? PrivilegeGroupCode { get; set; }
        public int EntityCode { get; set; }

        public int SecurityGroupCode { get; set; }

        public List<int> PrivilegeGroupUserDetails { get; set; }

    }
}
