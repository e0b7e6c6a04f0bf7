namespace WelvaNex {
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using Scripting;

    using System.IO;
    using System.Diagnostics;


	/// <summary>
	///		Summary description for CourseUpload.
	/// </summary>
	public class CourseUpload : System.Web.UI.Page {

        [System.Runtime.CompilerServices.AccessedThroughProperty("fileUpload")]
        private HtmlInputFile _fileUpload;
        [System.Runtime.CompilerServices.AccessedThroughProperty("btnUpload")]
        private Button _btnUpload;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
        private Label _Label2;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
        private Label _Label1;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblError")]
        private Label _lblError;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Form1")]
        private HtmlForm _Form1;
        private object designerPlaceholderDeclaration;

        protected virtual Label Label1 {
            get { return _Label1; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_Label1 != null)) {
                }
                _Label1 = value;
                if ((_Label1 != null)) {
                }
            }
        }

        protected virtual Label Label2 {
            get { return _Label2; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_Label2 != null)) {
                }
                _Label2 = value;
                if ((_Label2 != null)) {
                }
            }
        }

        /// <summary>
        /// Reassigning the button moves the Click handler from the old control to the new one, so
        /// the handler is wired exactly once.
        /// </summary>
        protected virtual Button btnUpload {
            get { return _btnUpload; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_btnUpload != null)) {
                    _btnUpload.Click -= new System.EventHandler(this.btnUpload_Click);
                }
                _btnUpload = value;
                if ((_btnUpload != null)) {
                    _btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
                }
            }
        }

        protected virtual HtmlInputFile fileUpload {
            get { return _fileUpload; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_fileUpload != null)) {
                }
                _fileUpload = value;
                if ((_fileUpload != null)) {
                }
            }
        }

        protected virtual HtmlForm Form1 {
            get { return _Form1; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_Form1 != null)) {
                }
                _Form1 = value;
                if ((_Form1 != null)) {
                }
            }
        }

        protected virtual Label lblError {
            get { return _lblError; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                if ((_lblError != null)) {
                }
                _lblError = value;
                if ((_lblError != null)) {
                }
            }
        }
	
        /// <summary>
        /// Init and Load are wired here because InitializeComponent adds nothing.
        /// </summary>
        public CourseUpload() {
            this.Init += new System.EventHandler(this.Page_Init);
            this.Load += new System.EventHandler(this.Page_Load);
        }

		private void Page_Init(object sender, System.EventArgs e)
		{			
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}

		#region Web Form Designer generated code
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent() {    
        }
		#endregion

        private void Page_Load(object sender, System.EventArgs e)
        {

        }
		
		/// <summary>
		/// Handles an upload in this order: check the file, save it to the temp folder, test the
		/// zip, unpack it with the Java tool, add the course, then move the folder into the
		/// course's own place.
		/// </summary>
		private void btnUpload_Click(object sender, System.EventArgs e)
		{	
			string errorMessage = "";
			string newcontentLocation = "";
			FileSystemObject fso = new FileSystemObjectClass();
									
			//  Check to make sure a file was 		sent to the server			
			if (StringType.StrCmp(fileUpload.Value, "", false) == 0) 
            {					
				//  Display error because no 			file was specified				
				lblError.Text = "Error: you must enter a file name";				
				lblError.Visible = true;
			} else {						
				//  Determine if a file was 			sent						
				if ((fileUpload.PostedFile != 			null)) {				
				
					try {
						//  Check the content type to make sure it's a zip file
						if (StringType.StrCmp(fileUpload.PostedFile.ContentType, "application/x-zip-compressed",  false) != 0) {				
							//  Display error because this is the wrong 				file type																		
							lblError.Text = "Course Package must be type ZIP.";					
							lblError.Visible = true;					
							// Returns before anything is written to disk.
							return;				
						}
							// Every upload gets a folder of its own, which is moved away once the
							// course is added.
							newcontentLocation = Server.MapPath("Content\\temp\\" + Guid.NewGuid().ToString("N"));
							//Check for directory existance and create it 
							if(! fso.FolderExists(newcontentLocation) ) fso.CreateFolder(newcontentLocation);
							// GetFileName keeps only the name, even when the client sends a full
							// path.
							string fname = Path.GetFileName(fileUpload.Value);				
							fileUpload.PostedFile.SaveAs(newcontentLocation + "\\" + fname);

							ICSharpCode.SharpZipLib.Zip.ZipFile objZip = new ICSharpCode.SharpZipLib.Zip.ZipFile(File.OpenRead(newcontentLocation + "\\" + fname));
							bool archiveIsValid;
							bool entriesInside;
							try {
								// The true argument tests each entry's data as well as the headers.
								archiveIsValid = objZip.TestArchive(true);
								// This must run before Close, because the entries are enumerated from
								// the open archive.
								entriesInside = EntriesStayInside(objZip, newcontentLocation);
							} finally {
								// Closing releases the read handle on the saved file before the
								// external tool opens it, also when the test throws.
								objZip.Close();
							}
							objZip = null;
							// Both the archive test and the path check must pass before anything
							// is unpacked.
							if(!archiveIsValid || !entriesInside)
							{
								errorMessage =  "Upload Error: Invalid Zip File";
								throw new FileLoadException(errorMessage);
							}
							//Use decompression application
							Process objProcess = new System.Diagnostics.Process();
							objProcess.StartInfo.FileName = "java.exe"; 
							objProcess.StartInfo.WorkingDirectory = Server.MapPath(@"utility/");
							// Both paths are quoted so that spaces in them survive. The tool
							// writes its output into the same folder as the package.
							objProcess.StartInfo.Arguments = "-jar tinylms.jar \"" + newcontentLocation + "/" + fname + "\" -html \"" + newcontentLocation + "/\"";
							objProcess.StartInfo.CreateNoWindow = true;
							objProcess.Start();
							// Waits at most 100000 ms, that is 100 seconds. The file checks below
							// run whether or not the tool has finished.
							objProcess.WaitForExit(100000);
							objProcess.Dispose();
							objProcess = null;			
							
								
							
							// imsmanifest.js and course.xml must both exist before a course is
							// created.
							if( ! fso.FileExists(newcontentLocation + "/" + "imsmanifest.js"))
							{
								errorMessage =  "TinyLMS Error: No imsmanifest.js File";
								throw new FileNotFoundException(errorMessage);
							}

							if( ! fso.FileExists(newcontentLocation + "/" + "course.xml"))
							{
								errorMessage =  "TinyLMS Error: No course.xml File";
								throw new FileNotFoundException(errorMessage);
							}

							// The title is read from the temp folder, because the course id is not
							// known until Add returns it.
							string CourseTitle = TinyLMSSCODataImport.GetCourseTitle(newcontentLocation + "\\" + "course.xml");
	
							//  Add course to system as inactive				
							int courseId = WelvaNex.Business.CourseDataController.Add(CourseTitle, false, "", "");
							//  Move the temporary location to the course folder					
							String courseContentLocation = Globals.ContentMapPath + "Course" + courseId.ToString();
							// The folder is named after the new id, so id 42 gives "Course42"
							// under ContentMapPath. After the move, this upload's temp folder is
							// gone.
							fso.MoveFolder(newcontentLocation,courseContentLocation);
					
					
							//  Assign path to the course					
							WelvaNex.Business.CourseDataInfo CourseData = new WelvaNex.Business.CourseDataInfo();
							CourseData.CourseID = courseId;					
							// The course stays inactive, as it was when added.
							CourseData.Active = false;					
							// This is the web path, not the disk path, and it ends with "/", for
							// example ContentPath + "Course42/".
							CourseData.CoursePath = Globals.ContentPath + "Course" + courseId.ToString() + "/";					
							CourseData.CourseTitle = CourseTitle;					
							CourseData.CAMData = "";					
							WelvaNex.Business.CourseDataController.Update(CourseData);

							// populate database
							
							TinyLMSSCODataImport.GetCourseData(courseContentLocation + "\\" + "course.xml",courseId);

							if(fso.FolderExists(newcontentLocation))
							{
							}
					} catch (Exception ex) {					
						lblError.Text = ex.Message;
						lblError.Visible = true;
						// A failed upload leaves nothing behind in the temp folder.
						if (fso.FolderExists(newcontentLocation)) Directory.Delete(newcontentLocation, true);
					}				
				}			
			}
		}

		/// <summary>
		/// Returns false if any entry is rooted or resolves outside baseFolder. For example,
		/// "../x.txt" under an upload folder "C:\site\Content\temp\abc\" resolves to
		/// "C:\site\Content\temp\x.txt", which fails the prefix test.
		/// </summary>
		private static bool EntriesStayInside(ICSharpCode.SharpZipLib.Zip.ZipFile zip, string baseFolder)
		{
			// The trailing separator matters: without it a sibling folder such as "abc2"
			// would also pass the StartsWith test below.
			string root = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
			foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zip)
			{
				// Zip entry names use '/', so they are turned into the local separator before the
				// path is resolved.
				string name = entry.Name.Replace('/', Path.DirectorySeparatorChar);
				// A rooted name would make Path.Combine drop the root entirely, so it is rejected
				// here.
				if (Path.IsPathRooted(name)) return false;
				string full = Path.GetFullPath(Path.Combine(root, name));
				// The comparison ignores case, the same way Windows paths match.
				if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase)) return false;
			}
			return true;
		}
	}

}
