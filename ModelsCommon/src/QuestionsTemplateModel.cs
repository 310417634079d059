/*
 * A question template with a required type code, an optional code, its type name and the question
 * text in English and Arabic.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class QuestionsTemplateModel
    {

        public int? QuestionTemplateCode { get; set; }
        public int QuestionTypeCode { get; set; }
        public string QuestionDescription { get; set; }
        public string QuestionDescription_Arabic { get; set; }
        public string QuestionTypeName { get; set; }
    }
}
