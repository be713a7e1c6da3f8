/*
 * Provides unit conversions, path splitting and JPEG thumbnail creation. MMtoInch and InchToPixel
 * chain together to turn a size in millimetres into pixels at a given DPI. GetImageThumbnail asks
 * WidthOrHeight which side limits the scale. It then redraws the image on a white bitmap and saves
 * it with a chosen quality.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using log4net;

namespace TELVONIA.Common
{
    public class CommonFunc
    {
        /// <summary>
        /// MMtoInch
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static double MMtoInch(double mm)
        {
            // Divides by 25.4 mm per inch and rounds to two places. Example: 210 mm gives 8.2677,
            // returned as 8.27.
            return Math.Round(mm / 25.4, 2);
        }
        /// <summary>
        /// Inch To Pixel
        /// </summary>
        /// <param name="inch"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public static double InchToPixel(double inch, double dpi)
        {
            // Convert.ToInt32 rounds to the nearest integer (ties go to even), and the result is
            // widened back to double. Example: 8.27 inches at 96 dpi is 793.92, returned as 794.
            return Convert.ToInt32(inch * dpi);
        }

        /// <summary>
        /// Returns {folder with trailing separator, name without extension, extension}, splitting
        /// at the last dot and the last backslash or slash. Example: C:\docs\a.b.docx gives
        /// C:\docs\, a.b and docx; /home/a.b.docx gives /home/, a.b and docx. A path that does not
        /// start with a drive root, \\ or /, or that has no extension, throws.
        /// </summary>
        public static string[] GetFileInfo(string projectFilePath)
        {
            Regex regex = new Regex("^(?<fpath>([a-zA-Z]:\\\\|\\\\\\\\|/)([\\s\\S\\.\\-\\w]+[\\\\/])*)(?<fname>[\\w\\s\\S]+\\.[\\w]+)$");

            try
            {
                if (!regex.Match(projectFilePath).Success) { throw new Exception("文件路径不合法:" + projectFilePath); }
            }
            catch (Exception e) { throw e; }
            string[] projectInformation = new string[3];
            int lastPoint = projectFilePath.LastIndexOf(".");
            int lastSeparator = projectFilePath.LastIndexOfAny(new char[] { '\\', '/' });
            projectInformation[2] = projectFilePath.Substring(lastPoint + 1, projectFilePath.Length - lastPoint - 1);
            projectInformation[1] = projectFilePath.Substring(lastSeparator + 1, lastPoint - lastSeparator - 1);
            projectInformation[0] = projectFilePath.Substring(0, lastSeparator + 1);
            return projectInformation;
        }

        /// <summary>
        ///选择是按照宽度还是高度
        /// </summary>
        /// <returns></returns>
        private static int WidthOrHeight(double printWidth, double printHeight, double oWidth, double oHeight)
        {
            // Returns 0 when the width ratio is the smaller one, meaning width is the tighter
            // limit. Example: an 800x600 box and a 1600x900 image give pw 0.5 and ph 0.67, so the
            // result is 0 and scaling is width-bound.
            double pw = printWidth / oWidth;
            double ph = printHeight / oHeight;
            //比较哪个最接近
            if (pw >= ph)
            {
                return 1;
            }
            else { return 0; }
        }
        /// <summary>
        /// 图像的压缩
        /// </summary>
        /// <param name="fromFile">原文件</param>
        /// <param name="zipFile">生成的压缩文件</param>
        /// <param name="printWidth">压缩的图像宽</param>
        /// <param name="printHeight">压缩的图像高</param>
        /// <param name="flag">压缩质量</param>
        /// <param name="dpi">压缩的图像的分辨率</param>
        /// <returns></returns>
        public static bool GetImageThumbnail(string fromFile, string zipFile, int printWidth, int printHeight, int flag, int dpi)
        {
            System.Drawing.Image image = System.Drawing.Image.FromFile(fromFile);
            System.Drawing.Imaging.ImageFormat thisFormat = image.RawFormat;
            int towidth = 0;    //图片要压缩的宽 
            int toheight = 0;   //图片要压缩的高 
            // The method only shrinks. An image that already fits keeps its size and uses its own
            // horizontal resolution (96 when the file stores none), capped at 150, ignoring the dpi
            // argument.
            if (image.Height > printHeight || image.Width > printWidth)
            {
                if (WidthOrHeight(printWidth, printHeight, image.Width, image.Height) == 0) //按照宽度压缩
                {
                    towidth = printWidth;
                    // Integer division truncates, to no less than 1 pixel. Example: 800*900/1600 =
                    // 450, so 1600x900 becomes 800x450.
                    toheight = Math.Max(1, printWidth * image.Height / image.Width);
                }
                else
                {
                    toheight = printHeight;
                    // Example: a 1000x1200 image in an 800x600 box gives height 600 and width
                    // 1000*600/1200 = 500.
                    towidth = Math.Max(1, image.Width * printHeight / image.Height);
                }
            }
            else
            {
                towidth = image.Width;
                toheight = image.Height;
                dpi = image.HorizontalResolution > 0 ? (int)image.HorizontalResolution : 96;
                if (dpi > 150) { dpi = 150; }
            }
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(towidth, toheight);//新建位图，包括宽和高
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);//声明画布
            bitmap.SetResolution(dpi, dpi);
            // Filling with white first makes transparent areas of the source come out white
            // instead of the new bitmap's initial transparent black.
            graphics.Clear(System.Drawing.Color.White);//画布背景为白色
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, towidth, toheight), 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);//压缩图像
            graphics.Dispose();
            //设置压缩质量
            System.Drawing.Imaging.EncoderParameters encoderParams = new System.Drawing.Imaging.EncoderParameters();
            // flag is the JPEG quality handed to the encoder, on its 0 to 100 scale.
            long[] quality = new long[] { flag };
            System.Drawing.Imaging.EncoderParameter encoderParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            encoderParams.Param[0] = encoderParam;
            try
            {
                //获得包含有关内置图像编码解码器的信息的ImageCodecInfo 对象。
                System.Drawing.Imaging.ImageCodecInfo[] arrayICI = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                System.Drawing.Imaging.ImageCodecInfo jpegICIinfo = null;
                for (int i = 0; i < arrayICI.Length; i++)
                {
                    // The encoder is found by its FormatDescription, so the output is JPEG
                    // whenever that encoder exists, whatever the source format or zipFile's
                    // extension. The source's own format is only a fallback.
                    if (arrayICI[i].FormatDescription.Equals("JPEG"))
                    {
                        jpegICIinfo = arrayICI[i];
                        break;
                    }
                }
                if (jpegICIinfo != null)
                {
                    bitmap.Save(zipFile, jpegICIinfo, encoderParams);//zipFile是压缩后的新路径
                }
                else
                {
                    bitmap.Save(zipFile, thisFormat);//zipFile是压缩后的新路径
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                image?.Dispose();
                bitmap?.Dispose();
            }
        }

    }
}
