/*
 * Gives a medical insurance request status its Name and Arabic_Name, with no code of its own.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class MedicalInsuranceRequestStatusModel
    {
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
