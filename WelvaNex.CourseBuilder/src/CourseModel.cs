/*
 * Holds a course's title, ID and folder paths, and checks a PIF zip archive through importPIF,
 * which records its verdict in isValid for callers to read afterwards. The isValid setter lets
 * callers overwrite that verdict. CreateCourse and WriteIMSManifestJS return null.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace WelvaNex.CourseBuilder
{
    public class CourseModel
    {
        /// <summary>
        /// Starts false; each importPIF call that gets past reading the first entry rewrites it.
        /// </summary>
        private bool _isValid = false;
        private string _courseTitle;
        private int _courseID;
        private string _pifFolder;
        private string _courseFolder;

        public CourseModel() { }

        public bool isValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public string CourseTitle
        {
            get { return _courseTitle; }
            set { _courseTitle = value; }
        }

        public int CourseID
        {
            get { return _courseID; }
            set { _courseID = value; }
        }

        public string PIFFolder
        {
            set { _pifFolder = value; }
            get { return _pifFolder; }
        }

        public string CourseFolder
        {
            get { return _courseFolder; }
            set { _courseFolder = value; }
        }

        /// <summary>
        /// Walks every zip entry and sets isValid, then closes the file; the result is always null
        /// and manifestFound is never returned.
        /// </summary>
        public object importPIF(string pifFile)
        {
            object returnValue = null;
            bool manifestFound = false;

            // Errors from opening the file or reading the first entry are outside the try, so they
            // reach the caller and leave _isValid unchanged; disposing the stream closes the file.
            using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(pifFile)))
            {
                ZipEntry zipEntry = zipInputStream.GetNextEntry();
                _isValid = true; //assume valid until proven otherwise

                try
                {
                    while (zipEntry != null)
                    {

                        // Ordinal, case-sensitive match on the full entry path, so only a
                        // root-level "imsmanifest.xml" keeps the archive valid; one entry such as
                        // "images/a.png" makes it invalid, while an archive with no entries stays
                        // valid.
                        if (String.CompareOrdinal(zipEntry.Name, "imsmanifest.xml") == 0)
                        {
                            manifestFound = true;
                        }
                        else
                        {
                            _isValid = false;
                        }

                        zipEntry = zipInputStream.GetNextEntry();
                    }
                }
                catch (Exception ex)
                {
                    // A read error after the first entry marks the archive invalid instead of
                    // propagating.
                    _isValid = false;
                }
            }

            return returnValue;
        }

        public object CreateCourse()
        {
            object returnValue = null;

            return returnValue;

        }

        private object WriteIMSManifestJS()
        {
            object returnValue = null;
            return returnValue;
        }
    }
}
