using System;
using System.Collections.Generic;

namespace Models.Payroll
{
    public class GeneralTypeModel
    {
    }
}
