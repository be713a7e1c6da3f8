/*
 * Stand-in for the ThoughtWorks.QRCode library's QRCodeEncoder (not served here): the members that
 * RichTextCommon calls, handing the encoding and drawing on to QRCoder.
 */
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            M,
            H
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        /// <summary>
        /// Pixels per module.
        /// </summary>
        public int QRCodeScale { get; set; } = 4;

        /// <summary>
        /// Symbol version 1-40; 0 picks the smallest that holds the text.
        /// </summary>
        public int QRCodeVersion { get; set; } = 0;

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        public Color QRCodeBackgroundColor { get; set; } = Color.White;

        public Color QRCodeForegroundColor { get; set; } = Color.Black;

        public Bitmap Encode(string content)
        {
            return Encode(content, Encoding.UTF8);
        }

        /// <summary>
        /// Byte mode; the text is written as UTF-8 unless another encoding is given.
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            QRCodeGenerator.ECCLevel level = QRCodeErrorCorrect == ERROR_CORRECTION.H ? QRCodeGenerator.ECCLevel.H : QRCodeGenerator.ECCLevel.M;
            bool utf8 = encoding == null || encoding.WebName == "utf-8";
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content ?? string.Empty, level, utf8, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale, QRCodeForegroundColor, QRCodeBackgroundColor, true);
            }
        }
    }
}
