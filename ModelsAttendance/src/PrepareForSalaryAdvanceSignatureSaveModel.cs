using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    public class PrepareForSalaryAdvanceSignatureSaveModel
    {
    }
}
