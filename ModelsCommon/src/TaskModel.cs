/*
 * A task with its date, a nullable code, its Base64 files and a flag that bars editing and
 * deleting it.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TaskModel
    {
        public bool CanNotEditAndDelete { get; set; }
        public DateTime Date { get; set; }
        public int? TaskCode { get; set; }
        public List<TaskFileModel> TaskFiles { get; set; }
    }
}
