using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    public class PermissionRequestSignatureRepository : BaseRepository
    {
        public PermissionRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }
    }
}
