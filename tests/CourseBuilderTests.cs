using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using NUnit.Framework;
using WelvaNex.CourseBuilder;

namespace WelvaNex.Tests
{
    public class CourseBuilderTests
    {
        /// <summary>Writes a zip of the given entry names and contents, in pairs, and returns its path.</summary>
        public static string MakeZip(params string[] namesAndContents)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            using (var zip = new ZipOutputStream(File.Create(path)))
            {
                for (int i = 0; i < namesAndContents.Length; i += 2)
                {
                    zip.PutNextEntry(new ZipEntry(namesAndContents[i]));
                    byte[] data = System.Text.Encoding.UTF8.GetBytes(namesAndContents[i + 1]);
                    zip.Write(data, 0, data.Length);
                }
            }
            return path;
        }

        [Test]
        public void ImportPIF_IsValidOnlyForAZipHoldingJustTheManifest()
        {
            var course = new CourseModel();
            Assert.IsNull(course.importPIF(MakeZip("imsmanifest.xml", "<manifest/>")));
            Assert.IsTrue(course.isValid);

            course.importPIF(MakeZip("imsmanifest.xml", "<manifest/>", "index.html", "<p/>"));
            Assert.IsFalse(course.isValid);

            course.importPIF(MakeZip("content/imsmanifest.xml", "<manifest/>"));
            Assert.IsFalse(course.isValid);

            // A file that is no zip throws, and is closed again: Mono refuses an exclusive open
            // while any handle on the file is open.
            string notAZip = Path.GetTempFileName();
            File.WriteAllText(notAZip, "not a zip file");
            Assert.Catch(() => course.importPIF(notAZip));
            File.Open(notAZip, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }
    }
}
