/*
 * Declares a type with no members, so it carries no data.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ProcessDALTATO
{
    public class NewSectionDepartRequestPutPutGridModel
    {
    }
}
