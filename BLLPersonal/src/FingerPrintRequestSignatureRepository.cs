using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.Base;

namespace BLL.Personal
{
    public class FingerPrintRequestSignatureRepository : BaseRepository
    {
        public FingerPrintRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }
    }
}
