/*
 * Declares no members, so instances carry no data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class CreationModel
    {

    }
}
