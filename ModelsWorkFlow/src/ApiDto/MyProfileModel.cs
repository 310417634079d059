/*
 * Holds what a profile shows: the user image as a string, sex as a nullable bool, and the employee
 * code, name and department.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class MyProfileModel
    {
        public string UserImage { get; set; }
        public bool? Sex { get; set; }
        public int? EmpCode { get; set; }
        public string Name { get; set; }
        public string DepartmentName { get; set; }
    }
}
