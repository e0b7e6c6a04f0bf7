/*
 * Holds two file paths and a list of file names; the constructor creates the empty list.
 */
using System.Collections;

namespace WelvaNex.CourseBuilder
{
    public class IMSManifestDocument
    {

        private string _piffile;
        private string _contentPackageFile;
        private ArrayList _fileNames;

        public IMSManifestDocument()
        {
            _fileNames = new ArrayList();
        }
    }
}
