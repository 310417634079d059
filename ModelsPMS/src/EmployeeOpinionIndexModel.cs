/*
 * Pairs an integer employee code with UserImage, which is held as a string.
 */
namespace Models.PMS
{
    public class EmployeeOpinionIndexModel
    {
        public string UserImage { get; set; }
        public int EmployeeCode { get; set; }
    }
}
