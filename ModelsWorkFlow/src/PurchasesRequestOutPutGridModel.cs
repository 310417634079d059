/*
 * Adds no members, so all of its data comes from ApiDto.MasterRequestGridModel.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PurchasesRequestOutPutGridModel : ApiDto.MasterRequestGridModel
    {
    }
}
