using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CompensationRequestFinalDayRestSignatureModel : IAuditModel
    {
    }
}
