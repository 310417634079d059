/*
 * Pairs a security user code with a template code.
 */
namespace Models.AdminComm
{
    public class SecurityUserTemplateModel
    {
        public int SecurityUserCode { get; set; }
        public int TemplateCode { get; set; }
    }
}
