/*
 * A flat record of twelve string properties describing one party. It has no validation or
 * defaults, so any field that is never set stays null.
 */
namespace TELVONIA.Common.DTO
{
  public  class TBRInfoDTO
    {
        public string tbrmc { get; set; }
        public string tbrjc { get; set; }
        public string frxm { get; set; }
        public string frzjlx { get; set; }
        public string frzjh { get; set; }
        public string tbrdz { get; set; }
        public string tbrcz { get; set; }
        public string tbrdzyx { get; set; }
        public string zzjg { get; set; }
        public string lxr { get; set; }
        public string lxrdh { get; set; }
        public string tbrdh { get; set; }
    }
}
