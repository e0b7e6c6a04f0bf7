// Stand-in for the Windows Script Runtime's COM class Scripting.FileSystemObject: only the members
// that CourseUpload calls, doing the work with System.IO.
using System.IO;

namespace Scripting
{
    public interface FileSystemObject
    {
        bool FolderExists(string FolderSpec);
        void CreateFolder(string Path);
        bool FileExists(string FileSpec);
        void MoveFolder(string Source, string Destination);
    }

    public class FileSystemObjectClass : FileSystemObject
    {
        public bool FolderExists(string FolderSpec) { return Directory.Exists(FolderSpec); }
        public void CreateFolder(string Path) { Directory.CreateDirectory(Path); }
        public bool FileExists(string FileSpec) { return File.Exists(FileSpec); }
        public void MoveFolder(string Source, string Destination) { Directory.Move(Source, Destination); }
    }
}
