/*
 * Declares a grid row type that adds nothing to the fields of MasterRequestGridModel.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class IntroductionletterRequestOutPutGridModel : MasterRequestGridModel
    {
    }
}
