using System;

namespace TELVONIA.Common.DTO
{
    /// <summary>
    /// A file record that links a file's guid and name to a PDF guid and name, with type, status,
    /// password and signature-hash fields.
    /// </summary>
    public class ZTBFileDTO
    {
        public int id { get; set; }

        public int fid { get; set; }

        public string file_guid { get; set; }

        public string file_name { get; set; }

        public string pdf_guid { get; set; }

        public string pdf_name { get; set; }

        public int file_type { get; set; }

        public string type { get; set; }

        public int status { get; set; }

        public string password { get; set; }

        /// <summary>
        /// Nullable, so an unset change time stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? change_time { get; set; }

        public string sign_hash { get; set; }
    }
}
