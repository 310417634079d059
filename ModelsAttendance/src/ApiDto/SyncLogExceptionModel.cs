/*
 * Declares an API data class that carries no properties at all.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance.ApiDto
{
    public class SyncLogExceptionModel
    {
    }
}
