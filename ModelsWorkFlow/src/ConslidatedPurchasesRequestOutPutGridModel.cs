/*
 * Declares an empty class with no members, so it carries no data.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ConslidatedPurchasesRequestOutPutGridModel
    {
    }
}
