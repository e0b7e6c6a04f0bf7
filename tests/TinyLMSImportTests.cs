/*
 * Writes a one-course XML to a temporary file and expects GetCourseTitle to return the root
 * element's title attribute.
 */
using System.IO;
using NUnit.Framework;

namespace WelvaNex.Tests
{
    public class TinyLMSImportTests
    {
        [Test]
        public void GetCourseTitle_ReadsTheTitleOfCourseXml()
        {
            string path = Path.GetTempFileName();
            // The nested item element must not change the expected title.
            File.WriteAllText(path, "<course title=\"First Aid\"><item identifier=\"i1\" depth=\"1\"/></course>");
            Assert.AreEqual("First Aid", TinyLMSSCODataImport.GetCourseTitle(path));
        }
    }
}
