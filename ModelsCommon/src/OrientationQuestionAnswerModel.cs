/*
 * One employee's answer to one question template within an orientation. The answer may be text, a
 * nullable grade or a nullable true or false value.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class OrientationQuestionAnswerModel
    {

        public int OrientationCode { get; set; }
        public int EmployeeCode { get; set; }
        public int QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public string AnswerText { get; set; }
        public int? AnswerGrade { get; set; }
        public bool? IsTrue { get; set; }
    }
}
