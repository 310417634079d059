using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiCasualRequestSignatureModel
    {
        public int Approved { get; set; }
        public int StepNumber { get; set; }
        public int CasualRequestSignatureCode { get; set; }
        public int CasualRequestCode { get; set; }
    }
}
