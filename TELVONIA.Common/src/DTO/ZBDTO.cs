/*
 * A flat data record with no behavior: every member is an auto-property, so unset strings stay
 * null and ints and bools start at 0 and false. Contact fields come in two groups, prefixed xm_
 * and dj_. Each group covers zbr and zbdl through lxr, dh, fax and email fields; the xm_ group
 * also has jgdmz and dz. Because isSelected sits on the record itself, the same object can back a
 * selectable list.
 */
namespace TELVONIA.Common.DTO
{
    public class ZBDTO
    {
        public bool isSelected { get; set; }

        public int xmid { get; set; }

        public string xmbh { get; set; }

        public string nbbh { get; set; }

        public string bjbh { get; set; }

        public string xmmc { get; set; }

        public string xzqy { get; set; }

        public string hyfl { get; set; }

        public string zbfs { get; set; }

        /// <summary>
        /// This status and status_zbdj further down are independent integers, so changing one never
        /// updates the other.
        /// </summary>
        public int status { get; set; }

        public string jsdd { get; set; }

        public string zbr { get; set; }

        public string zbdljg { get; set; }

        public int zbdjid { get; set; }

        public string bdbh { get; set; }

        public string bdh { get; set; }

        public string bdlx { get; set; }

        public string bdmc { get; set; }

        public int status_zbdj { get; set; }

        public string project_node { get; set; }

        public string xmgm { get; set; }

        public string xm_zbr_jgdmz { get; set; }

        public string xm_zbr_lxr { get; set; }

        public string xm_zbr_dz { get; set; }

        public string xm_zbr_fax { get; set; }

        public string xm_zbr_email { get; set; }

        public string xm_zbr_dh { get; set; }

        public string xm_zbdl_jgdmz { get; set; }

        public string xm_zbdl_lxr { get; set; }

        public string xm_zbdl_dz { get; set; }

        public string xm_zbdl_dh { get; set; }

        public string xm_zbdl_fax { get; set; }

        public string xm_zbdl_email { get; set; }

        /// <summary>
        /// These four is_ flags are all false on a new instance until they are set.
        /// </summary>
        public bool is_allow_lht { get; set; }

        public bool is_allow_no_cert { get; set; }

        public bool is_need_zgys { get; set; }

        public bool is_allow_pay_online { get; set; }

        public string dj_zbdl_lxr { get; set; }

        public string dj_zbdl_dh { get; set; }

        public string dj_zbdl_email { get; set; }

        public string dj_zbdl_fax { get; set; }

        public string dj_zbr_lxr { get; set; }

        public string dj_zbr_fax { get; set; }

        public string dj_zbr_dh { get; set; }

        public string dj_zbr_email { get; set; }

        public int xmdw { get; set; }

        public string hb_guid { get; set; }

        public int pbbf { get; set; }

        public int rwfs { get; set; }

        public int pbsx { get; set; }

        public int kbms { get; set; }

        public string xmjl { get; set; }


        /// <summary>
        /// Name and code pairs are kept side by side: jdbm with jdbm_code, shbm with shbm_code, and
        /// xmjl with xmjl_code, which sits further down.
        /// </summary>
        public string jdbm { get; set; }

        public string jdbm_code { get; set; }

        public string shbm { get; set; }

        public string shbm_code { get; set; }

        public string xmfr { get; set; }

        public string zzxs { get; set; }

        public string zjly { get; set; }

        /// <summary>
        /// ztz is the only nullable property, so a missing value (null) can be told apart from 0.
        /// </summary>
        public decimal? ztz { get; set; }

        public string nrfw { get; set; }

        public string bdnr { get; set; }

        public string xmjl_code { get; set; }

        public string zgtj { get; set; }

        public bool is_trans_fgw { get; set; }

        public string yqfs { get; set; }

        public string bjhbdw { get; set; }

        /// <summary>
        /// The three has_ flags are independent booleans and are false on a new instance.
        /// </summary>
        public bool has_kb { get; set; }
        public bool has_gs { get; set; }
        public bool has_pb { get; set; }


    }
}
