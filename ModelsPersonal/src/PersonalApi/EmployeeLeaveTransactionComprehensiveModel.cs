/*
 * Declares an empty class that carries no data of its own.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.PersonalApi
{
    public class EmployeeLeaveTransactionComprehensiveModel
    {
    }
}
