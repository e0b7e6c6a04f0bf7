using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using NUnit.Framework;
using WelvaNex.CourseBuilder;

namespace WelvaNex.Tests
{
    public class CourseBuilderTests
    {
        /// <summary>Writes a zip with the given entries (each holding its own name) and returns its path.</summary>
        public static string MakeZip(params string[] entries)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            using (var zip = new ZipOutputStream(File.Create(path)))
            {
                foreach (string entry in entries)
                {
                    zip.PutNextEntry(new ZipEntry(entry));
                    byte[] data = System.Text.Encoding.UTF8.GetBytes(entry);
                    zip.Write(data, 0, data.Length);
                }
            }
            return path;
        }

        [Test]
        public void ImportPIF_IsValidOnlyForAZipHoldingJustTheManifest()
        {
            var course = new CourseModel();
            Assert.IsNull(course.importPIF(MakeZip("imsmanifest.xml")));
            Assert.IsTrue(course.isValid);

            course.importPIF(MakeZip("imsmanifest.xml", "index.html"));
            Assert.IsFalse(course.isValid);

            course.importPIF(MakeZip("content/imsmanifest.xml"));
            Assert.IsFalse(course.isValid);
        }
    }
}
