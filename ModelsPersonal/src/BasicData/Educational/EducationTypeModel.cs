/*
 * Plain carrier for an education type: a nullable code, a name and an Arabic name, with no
 * validation.
 */
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.Personal.Resources;

namespace Models.Personal.BasicData.Educational
{
    public class EducationTypeModel
    {
        public int? EducationTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
