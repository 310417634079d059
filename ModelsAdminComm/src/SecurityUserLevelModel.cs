/*
 * Pairs a security user code with a level code.
 */
namespace Models.AdminComm
{
    public class SecurityUserLevelModel
    {
        public int SecurityUserCode { get; set; }
        public int LevelCode { get; set; }
    }
}
