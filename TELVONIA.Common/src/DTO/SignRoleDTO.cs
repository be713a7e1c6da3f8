/*
 * Signing-role names held as public fields, where each name has a matching _code field beside it.
 */
namespace TELVONIA.Common.DTO
{
    public class SignRoleDTO
    {
        public string zbr;
        public string zbr_code;
        public string zbdl;
        public string zbdl_code;
        public string xmjl;
        public string xmjl_code;
        public string tbr;
        public string tbr_code;
        public string fr;
        public string fr_code;
    }
}
