/*
 * Exercises the common file utilities: zip packing and unpacking through CompressHelper, AES
 * encryption in Encrypt and HelperZEncypt, and the path, text, unit, thumbnail and configuration
 * helpers. Each fact works in new folders from Paths.NewFolder, so facts never share files, and
 * archive contents are checked by listing entry names with DotNetZip. The zip helpers report
 * outcomes as CompressResultEnum values, while the path splitters and the config reader are
 * expected to throw plain Exception. The config fact rewrites a file in the test output folder and
 * puts back its earlier text in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Ionic.Zip;
using TELVONIA.Common;
using TELVONIA.Common.Security;
using Xunit;

namespace TELVONIA.Tests
{
    public class CompressHelperTests
    {
        /// <summary>
        /// Makes a new folder holding one file with the given name and text and returns the folder
        /// path, giving callers a single-file source tree to compress.
        /// </summary>
        private static string Folder(string file, string text)
        {
            string dir = Paths.NewFolder();
            File.WriteAllText(Path.Combine(dir, file), text);
            return dir;
        }

        /// <summary>
        /// Lists only file entries, skipping directory entries, sorted ordinally so the assertions
        /// compare against a fixed order whatever order the archive stored them in.
        /// </summary>
        private static string[] Entries(string zip)
        {
            using (ZipFile z = ZipFile.Read(zip))
            {
                return z.Entries.Where(e => !e.IsDirectory).Select(e => e.FileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
        }

        [Fact]
        public void FolderZipRoundTripsWithAndWithoutPassword()
        {
            // Non-ASCII content checks that the file text survives the password round trip
            // unchanged.
            string source = Folder("a.txt", "合同");
            string zip = Path.Combine(Paths.NewFolder(), "a.zip");
            Assert.Equal(CompressResultEnum.Success, CompressHelper.Compress(source, zip, true, "pw", "", false));
            string target = Paths.NewFolder();
            Assert.Equal(CompressResultEnum.Success, CompressHelper.UnCompress(zip, target, "pw"));
            Assert.Equal("合同", File.ReadAllText(Path.Combine(target, "a.txt")));
            // A wrong password yields Error rather than an exception and leaves a message that
            // GetLastError returns.
            Assert.Equal(CompressResultEnum.Error, CompressHelper.UnCompress(zip, Paths.NewFolder(), "wrong"));
            Assert.False(string.IsNullOrEmpty(CompressHelper.GetLastError()));

            string plain = Path.Combine(Paths.NewFolder(), "b.zip");
            // With no password and a folder name, entries are placed under that folder inside the
            // archive, here Doc/a.txt.
            Assert.Equal(CompressResultEnum.Success, CompressHelper.Compress(source, plain, false, null, "Doc"));
            Assert.Equal(new[] { "Doc/a.txt" }, Entries(plain));
            // Once b.zip exists, passing false as the third argument returns ZipHasExist; passing
            // true replaces the archive, and with no folder name given the entry sits at the
            // archive root.
            Assert.Equal(CompressResultEnum.ZipHasExist, CompressHelper.Compress(source, plain, false, null));
            Assert.Equal(CompressResultEnum.Success, CompressHelper.Compress(source, plain, true, null));
            Assert.Equal(new[] { "a.txt" }, Entries(plain));
            // An unprotected archive unpacks with a null password, even into the folder already
            // filled by the first extraction.
            Assert.Equal(CompressResultEnum.Success, CompressHelper.UnCompress(plain, target, null));
        }

        [Fact]
        public void ListAndArrayFormsPlaceItemsInTheArchive()
        {
            string dir = Folder("sub.txt", "s");
            string file = Path.Combine(Folder("f.txt", "f"), "f.txt");
            string zip = Path.Combine(Paths.NewFolder(), "list.zip");
            // Each item names its own folder in the archive: a directory's files go under it, and
            // a single file is placed directly in it.
            List<ZipFileOrDirectoryInfo> items = new List<ZipFileOrDirectoryInfo>
            {
                new ZipFileOrDirectoryInfo { path = dir, isDirectory = true, directoryPathInArchive = "D" },
                new ZipFileOrDirectoryInfo { path = file, isDirectory = false, directoryPathInArchive = "F" }
            };
            Assert.Equal(CompressResultEnum.Success, CompressHelper.Compress(items, zip, "pw"));
            Assert.Equal(new[] { "D/sub.txt", "F/f.txt" }, Entries(zip));

            string arrayZip = Path.Combine(Paths.NewFolder(), "array.zip");
            // In the array form a path ending in a backslash is taken as a directory, and its
            // files land under Doc/Resources regardless of the source folder's own name; plain
            // files land directly under Doc.
            Assert.Equal(CompressResultEnum.Success, CompressHelper.Compress(new[] { dir + "\\", file }, arrayZip, "Doc", "pw"));
            Assert.Equal(new[] { "Doc/Resources/sub.txt", "Doc/f.txt" }, Entries(arrayZip));
            string target = Paths.NewFolder();
            Assert.Equal(CompressResultEnum.Success, CompressHelper.UnCompress(arrayZip, target, "pw"));
            Assert.Equal("s", File.ReadAllText(Path.Combine(target, "Doc", "Resources", "sub.txt")));
        }

        [Fact]
        public void BadInputsEndInTheirResults()
        {
            string dir = Paths.NewFolder();
            string zip = Path.Combine(dir, "x.zip");
            // Empty item lists and arrays, a blank zip path and an empty archive path for
            // UnCompress are all rejected as ParameterError.
            Assert.Equal(CompressResultEnum.ParameterError, CompressHelper.Compress(new List<ZipFileOrDirectoryInfo>(), zip, null));
            Assert.Equal(CompressResultEnum.ParameterError, CompressHelper.Compress(new string[0], zip, "", null));
            Assert.Equal(CompressResultEnum.ParameterError, CompressHelper.Compress(dir, " ", true, null));
            Assert.Equal(CompressResultEnum.ParameterError, CompressHelper.UnCompress("", dir, null));
            List<ZipFileOrDirectoryInfo> missing = new List<ZipFileOrDirectoryInfo> { new ZipFileOrDirectoryInfo { path = Path.Combine(dir, "none"), isDirectory = true } };
            // Missing sources give FileNotFound for both compress forms, and so does unpacking
            // x.zip, which no earlier call has created.
            Assert.Equal(CompressResultEnum.FileNotFound, CompressHelper.Compress(missing, zip, null));
            Assert.Equal(CompressResultEnum.FileNotFound, CompressHelper.Compress(new[] { Path.Combine(dir, "none.txt") }, zip, "", null));
            Assert.Equal(CompressResultEnum.FileNotFound, CompressHelper.UnCompress(zip, dir, null));
            // A file that exists but is not an archive fails while being read, which reports Error
            // rather than FileNotFound.
            File.WriteAllText(zip, "not a zip");
            Assert.Equal(CompressResultEnum.Error, CompressHelper.UnCompress(zip, dir, null));
        }

        [Fact]
        public void EntryOutsideTheTargetFolderIsRefused()
        {
            string zip = Path.Combine(Paths.NewFolder(), "evil.zip");
            // Builds an archive by hand whose second entry is renamed to climb one level above the
            // extraction folder.
            using (ZipFile z = new ZipFile())
            {
                z.AddEntry("ok.txt", "ok");
                z.AddEntry("x.txt", "evil").FileName = "../evil.txt";
                z.Save(zip);
            }
            string parent = Paths.NewFolder();
            string target = Path.Combine(parent, "out");
            // The whole extraction is refused: the error names the offending entry, nothing
            // appears in the parent folder, and the harmless ok.txt is absent from the target as
            // well.
            Assert.Equal(CompressResultEnum.Error, CompressHelper.UnCompress(zip, target, null));
            Assert.Contains("../evil.txt", CompressHelper.GetLastError());
            Assert.False(File.Exists(Path.Combine(parent, "evil.txt")));
            Assert.False(File.Exists(Path.Combine(target, "ok.txt")));
        }
    }

    public class EncryptTests
    {
        [Fact]
        public void FileAndBytesEncryptAlikeAndDecryptWithTheKey()
        {
            // 600 KiB of random data; seed 7 makes it the same on every run.
            byte[] data = new byte[600 * 1024];
            new Random(7).NextBytes(data);
            string dir = Paths.NewFolder();
            string input = Path.Combine(dir, "in.bin"), output = Path.Combine(dir, "out.bin");
            File.WriteAllBytes(input, data);
            // The output is prefilled with 2 MiB of zeros, more than the result needs, so the
            // equality check below also shows enFile truncates the file rather than leaving old
            // trailing bytes.
            File.WriteAllBytes(output, new byte[2 * 1024 * 1024]);
            // The key has 19 characters; the decryptor below uses only the first 16 as the AES
            // key.
            string key = "0123456789abcdefXYZ";
            Encrypt.enFile(input, output, key);
            byte[] encrypted = File.ReadAllBytes(output);
            Assert.Equal(encrypted, Encrypt.enByteToByte(data, key));
            using (Aes aes = Aes.Create())
            {
                // The IV is read by reflection from the private aesIv field, so decryption uses
                // the same IV as the class.
                byte[] iv = Private.Get<byte[]>(new Encrypt(), "aesIv");
                ICryptoTransform dec = aes.CreateDecryptor(Encoding.UTF8.GetBytes(key.Substring(0, 16)), iv);
                // Default Aes settings (CBC with PKCS7 padding) turn the output back into the
                // input, which pins down the mode, padding and key derivation that enFile and
                // enByteToByte use.
                Assert.Equal(data, dec.TransformFinalBlock(encrypted, 0, encrypted.Length));
            }
        }

        [Fact]
        public void AesRoundTripsWithShortAndLongKeys()
        {
            // A 2-character key and one longer than 32 characters both round-trip.
            foreach (string key in new[] { "k1", "0123456789abcdef0123456789abcdef-longer-than-32" })
            {
                string cipher = HelperZEncypt.AESEncrypt("x:合同 user", key);
                Assert.Equal("x:合同 user", HelperZEncypt.AESDecrypt(cipher, key));
            }
            // Keys sharing their first 32 characters give identical cipher text, so characters
            // past 32 are ignored; equal output for equal input also shows encryption is
            // deterministic.
            Assert.Equal(HelperZEncypt.AESEncrypt("a", new string('k', 32)), HelperZEncypt.AESEncrypt("a", new string('k', 32) + "tail"));
            // Text that is not valid Base64 makes AESDecrypt return an empty string instead of
            // throwing.
            Assert.Equal("", HelperZEncypt.AESDecrypt("not base64!", "k1"));
        }
    }

    public class FileHelperTests
    {
        [Fact]
        public void GetFileInfoSplitsDriveUncAndSlashRootedPaths()
        {
            // Both GetFileInfo implementations must agree, so each case runs against both.
            foreach (Func<string, string[]> split in new Func<string, string[]>[] { FileHelper.GetFileInfo, CommonFunc.GetFileInfo })
            {
                // The result is folder with trailing separator, name up to the last dot, and
                // extension without the dot, so a.b.docx keeps a.b as the name; UNC and
                // slash-rooted paths split the same way.
                Assert.Equal(new[] { "C:\\docs\\", "a.b", "docx" }, split("C:\\docs\\a.b.docx"));
                Assert.Equal(new[] { "\\\\srv\\share\\", "合同", "htproj" }, split("\\\\srv\\share\\合同.htproj"));
                Assert.Equal(new[] { "/home/u/", "a.b", "htproj" }, split("/home/u/a.b.htproj"));
                // Relative paths and names without an extension throw plain Exception.
                Assert.Throws<Exception>(() => split("docs\\a.docx"));
                Assert.Throws<Exception>(() => split("/home/u/noext"));
            }
        }

        [Fact]
        public void NamesFoldersAndTexts()
        {
            // Backslash, slash, colon, angle brackets, asterisk and question mark are dropped;
            // other characters, including CJK, are kept.
            Assert.Equal("ab合同c", FileHelper.RemoveIllegalCHAR("a\\b/:合<同>*?c"));
            string dir = Path.Combine(Paths.NewFolder(), "work");
            // InitProjectPath creates the folder when it does not exist.
            FileHelper.InitProjectPath(dir);
            Assert.True(Directory.Exists(dir));
            // With the default length the text is cut to 9 characters plus an ellipsis; with 2, to
            // two characters plus an ellipsis.
            Assert.Equal("012345678...", StringHelper.SubStringText("0123456789A"));
            Assert.Equal("合同...", StringHelper.SubStringText("合同协议书", 2));
            // A path counts as a directory only when it ends with a separator; an empty string
            // does not count.
            Assert.True(StringHelper.isDirectoryPath("C:\\a\\"));
            Assert.False(StringHelper.isDirectoryPath("C:\\a\\b.txt"));
            Assert.False(StringHelper.isDirectoryPath(""));
        }

        [Fact]
        public void UnitsConvertMillimetresToPixels()
        {
            // 210 mm / 25.4 = 8.2677 inches, rounded to 8.27; at 96 dpi 8.27 × 96 = 793.92, which
            // comes back as 794.
            Assert.Equal(8.27, CommonFunc.MMtoInch(210));
            Assert.Equal(794, CommonFunc.InchToPixel(CommonFunc.MMtoInch(210), 96));
        }

        [Fact]
        public void ThumbnailShrinksToTheTighterSideAsJpeg()
        {
            string dir = Paths.NewFolder();
            // Each case is source width and height, then the expected size inside an 800×600 box:
            // 1600×900 scales by 0.5 to 800×450, 1000×1200 is held by height at 0.5 to 500×600,
            // and 100×50 already fits and keeps its size.
            int[][] cases = { new[] { 1600, 900, 800, 450 }, new[] { 1000, 1200, 500, 600 }, new[] { 100, 50, 100, 50 } };
            foreach (int[] c in cases)
            {
                string from = Path.Combine(dir, c[0] + ".png"), to = Path.Combine(dir, c[0] + ".jpg");
                using (Bitmap b = new Bitmap(c[0], c[1]))
                {
                    b.Save(from, ImageFormat.Png);
                }
                // The output must be a JPEG, checked by its raw format GUID, even though the
                // source was saved as PNG.
                Assert.True(CommonFunc.GetImageThumbnail(from, to, 800, 600, 80, 96));
                using (Image image = Image.FromFile(to))
                {
                    Assert.Equal(new Size(c[2], c[3]), image.Size);
                    Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                }
            }
        }

        [Fact]
        public void DefaultWorkPathComesFromContractSoftConfig()
        {
            // The config file lives in the shared output folder, so its earlier text is saved and
            // written back in finally, or the file is deleted if it did not exist.
            string config = Path.Combine(Paths.Output, ConfigSet.ConfigFileName);
            string before = File.Exists(config) ? File.ReadAllText(config) : null;
            try
            {
                string work = Path.Combine(Paths.NewFolder(), "合同工作");
                // A WorkPath element sets DefaultWorkPath to that path, and GetDefaultWorkPath
                // creates the folder.
                File.WriteAllText(config, "<root><WorkPath>" + work + "</WorkPath></root>");
                ConfigSet.GetDefaultWorkPath();
                Assert.Equal(work, ConfigSet.DefaultWorkPath);
                Assert.True(Directory.Exists(work));
                // Without WorkPath the value falls back to the user's Documents folder with a
                // trailing backslash.
                File.WriteAllText(config, "<root/>");
                ConfigSet.GetDefaultWorkPath();
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\", ConfigSet.DefaultWorkPath);
                // With no config file at all a plain Exception is thrown, and its message must
                // contain the expected text.
                File.Delete(config);
                Assert.Contains("配置文件缺失", Assert.Throws<Exception>(() => ConfigSet.GetDefaultWorkPath()).Message);
            }
            finally
            {
                if (before != null)
                {
                    File.WriteAllText(config, before);
                }
                else
                {
                    File.Delete(config);
                }
            }
        }
    }
}
