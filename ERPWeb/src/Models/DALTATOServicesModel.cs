/*
 * Holds the form fields for one service run. The constructor sets a fixed executable path, which
 * the controller reads from a new instance.
 */
using System;
using System.Web;

namespace ERPWeb.WebModels
{
    public class DALTATOServicesModel
    {
        public DALTATOServicesModel()
        {
            FilePath = @"D:\Soluation\Data\DALTATOPayroll\DALTATOServices.exe";
        }
        public string FilePath { get; set; }
        public int Serial { get; set; }
        public string Action { get; set; }
        public int Code { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }

    }
}
