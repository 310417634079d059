/*
 * A section's name in English and in Arabic.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiSectionModel
    {
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }
}
