using System;

namespace TELVONIA.Common.DTO
{
    /// <summary>
    /// A template catalog entry: its identity, classification strings, stored file location with an
    /// md5 value, and a selection flag.
    /// </summary>
    public class ZTBTemplateDTO
    {
        public int id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string guid { get; set; }

        public string type { get; set; }

        public string project_type { get; set; }

        public string template_version { get; set; }

        public string publish_type { get; set; }

        public string md5 { get; set; }

        /// <summary>
        /// Not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime changetime { get; set; }

        public string file_guid { get; set; }

        public string file_path { get; set; }

        public string zbfs { get; set; }

        /// <summary>
        /// Stored as a float, so fractional values are kept.
        /// </summary>
        public float persent { get; set; }

        public bool is_selected { get; set; }

        public string dwmc { get; set; }
    }
}
