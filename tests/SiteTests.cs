/*
 * Drives the pages and the web service through Browser against the running site. Users, courses
 * and registrations are set up directly through the business classes, and results are read back
 * through them. Shows decides whether a label or validator visibly holds text, which the tests use
 * for error messages. UploadCourse builds a two-unit package from the Manifest template and
 * uploads it, and the upload and player tests build on it. The last test runs a node script that
 * plays a unit, then checks the record its API calls left.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using NUnit.Framework;
using WelvaNex.Business;

namespace WelvaNex.Tests
{
    /// <summary>The pages and the web service over HTTP, against the site that the test command starts.</summary>
    public class SiteTests
    {
        private static string NewLearner()
        {
            // A unique learner name with password "pw", active and not an administrator.
            string name = "learner" + Guid.NewGuid().ToString("N").Substring(0, 8);
            new UserInfo().AddUser(new UserInfo { UserName = name, FirstName = "Ann", LastName = "Lee", Password = "pw", Active = true });
            return name;
        }

        private static int NewCourse(string title, params string[] units)
        {
            int courseID = CourseDataController.Add(title, false, "", "");
            // Units get Sequence 1, 2, and so on in the order given; each is a level-1 unit
            // launching its identifier plus ".html".
            for (int i = 0; i < units.Length; i++)
                SCODataController.Add(new SCODataInfo { CourseID = courseID, Identifier = units[i], Type = "sco", Title = units[i], Launch = units[i] + ".html", Sequence = i + 1, TheLevel = 1 });
            return courseID;
        }

        internal static bool Shows(string html, string id)
        {
            // Captures the span's text up to the first '<' that follows its opening tag.
            Match element = Regex.Match(html, "<span id=\"" + id + "\"[^>]*>([^<]*)<");
            // A span counts as not shown if it is missing, if its opening tag or text contains
            // "hidden" (as in style="visibility:hidden"), or if its text is only spaces and
            // non-breaking spaces.
            return element.Success && !element.Value.Contains("hidden") && element.Groups[1].Value.Trim('\u00a0', ' ') != "";
        }

        [Test]
        public void SignIn_GoesToTheStartPageOrShowsTheErrorOrTheValidator()
        {
            var browser = new Browser();
            browser.Get("/WelvaNex/Default.aspx");
            // Default.aspx redirects a visitor who isn't signed in to the login page.
            StringAssert.Contains("login1.aspx", browser.Url);

            browser.Post("txtUserName", "admin", "txtPass", "wrong", "Button1", "Sign in");
            Assert.IsTrue(Shows(browser.Html, "lblError"));

            // An empty name shows only the first required-field validator. Browser runs no script,
            // so the check is the server's.
            browser.Post("txtUserName", "", "txtPass", "admin", "Button1", "Sign in");
            Assert.IsTrue(Shows(browser.Html, "RequiredFieldValidator1"));
            Assert.IsFalse(Shows(browser.Html, "RequiredFieldValidator2"));

            browser.Post("txtUserName", "admin", "txtPass", "admin", "Button1", "Sign in");
            StringAssert.EndsWith("/WelvaNex/Default.aspx", browser.Url);
            StringAssert.Contains("My courses", browser.Html);
        }

        [Test]
        public void LoginControl_SignsInFromTheVisitorsPage()
        {
            var browser = new Browser();
            browser.Get("/WelvaNex/Home.aspx");
            StringAssert.Contains("Welcome to WelvaNex", browser.Html);
            StringAssert.Contains("class=\"logo\"", browser.Html);

            // Controls inside LoginControl1 post under names joined with "$", while their rendered
            // ids, as passed to Shows, use "_".
            browser.Post("LoginControl1$txtUserName", "admin", "LoginControl1$txtPass", "wrong", "LoginControl1$Button1", "Sign in");
            Assert.IsTrue(Shows(browser.Html, "LoginControl1_lblError"));

            browser.Post("LoginControl1$txtUserName", "admin", "LoginControl1$txtPass", "admin", "LoginControl1$Button1", "Sign in");
            StringAssert.EndsWith("/WelvaNex/Default.aspx", browser.Url);
        }

        [Test]
        public void RegisterForACourse_ListsItOnTheStartPageAndRefusesItTwice()
        {
            string learner = NewLearner();
            int courseID = NewCourse("Register over HTTP " + learner, "r1", "r2");
            var browser = Browser.SignedIn(learner, "pw");
            // A new learner sees no course grid and no admin panel.
            StringAssert.DoesNotContain("CourseGrid", browser.Html);
            StringAssert.DoesNotContain("pnlAdmin", browser.Html);

            browser.Get("/WelvaNex/CourseRegister.aspx");
            // ">id<" matches the cell that holds exactly the course ID, so another course whose ID
            // merely contains it isn't picked.
            string register = browser.RowLink(">" + courseID + "<", "Register");
            browser.PostBack(register);
            Assert.That(browser.Url, Does.EndWith("/WelvaNex/Default.aspx").IgnoreCase);
            // Single also asserts that the learner now has exactly one event.
            int eventID = UserCoursesController.GetUserCourses(UserInfo.GetUserID(learner)).Cast<UserCoursesInfo>().Single().EventID;
            // The start page opens the player for the event by its ID.
            StringAssert.Contains("<a href=\"javascript:openBrWindow('scormPlayer/RunTimePlayer.aspx?evt=" + eventID + "'", browser.Html);
            StringAssert.Contains("Register over HTTP", browser.Html);

            // Reloading gives fresh hidden fields. Posting the same Register target again shows
            // the error label instead of registering twice.
            browser.Get("/WelvaNex/CourseRegister.aspx");
            browser.PostBack(register);
            Assert.IsTrue(Shows(browser.Html, "lblError"));
        }

        [Test]
        public void StartPage_ShowsTheAdminPanelToAdministratorsAndSignsOut()
        {
            var browser = Browser.SignedIn("admin", "admin");
            StringAssert.Contains("id=\"pnlAdmin\"", browser.Html);
            StringAssert.Contains("ManageUsers.aspx", browser.Html);

            // lnkLogout's postback ends the session, so the next request for Default.aspx is sent
            // back to login as well.
            browser.PostBack("lnkLogout");
            StringAssert.Contains("login1.aspx", browser.Url);
            browser.Get("/WelvaNex/Default.aspx");
            StringAssert.Contains("login1.aspx", browser.Url);
        }

        [Test]
        public void ManageUsers_AddsEditsAndUpdatesAUserAndDeleteAlerts()
        {
            string name = "added" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var browser = Browser.SignedIn("admin", "admin");
            browser.Get("/WelvaNex/ManageUsers.aspx");
            browser.PostBack("lnkAddUser");
            // In this first post txtPass2 differs from txtPass, so no user is added. form[11] is
            // txtPass2's value and is set to match before the second post.
            string[] form = { "txtUserName", name, "txtFirstName", "Bo", "txtLastName", "Berg", "txtEmail", "bo@example.org",
                "txtPass", "pw", "txtPass2", "other", "chkActive", "on", "btnNewUserSubmit", "Add" };
            browser.Post(form);
            Assert.AreEqual(0, UserInfo.GetUserID(name));
            form[11] = "pw";
            // The second post uses the hidden fields of the page the first post returned.
            browser.Post(form);
            Assert.AreNotEqual(0, UserInfo.ValidateUser(name, "pw"));
            StringAssert.Contains(">" + name + "<", browser.Html);

            browser.Get("/WelvaNex/ManageUsers.aspx");
            browser.PostBack(browser.RowLink(">" + name + "<", "Edit"));
            StringAssert.Contains("value=\"bo@example.org\"", browser.Html);
            // Fields only carries hidden inputs and the pairs given, so the other text boxes are
            // not posted at all here.
            browser.Post("txtEmail", "berg@example.org", "txtPass2", "pw", "btnUpdate", "Update");
            Assert.AreEqual("berg@example.org", UserInfo.load(name).Email);
            StringAssert.Contains(">berg@example.org<", browser.Html);

            browser.PostBack(browser.RowLink(">" + name + "<", "Delete"));
            // Raising the row's Delete returns a page carrying this alert script.
            StringAssert.Contains("alert('Delete does not work Yet')", browser.Html);
        }

        [Test]
        public void ManageCourses_EditShowsTheCoursesStoredValues()
        {
            int courseID = NewCourse("Edit me " + Guid.NewGuid().ToString("N"));
            var browser = Browser.SignedIn("admin", "admin");
            browser.Get("/WelvaNex/ManageCourses.aspx");
            // The edit form isn't rendered until a row's Edit is raised.
            StringAssert.DoesNotContain("txtCourseTitle", browser.Html);

            browser.PostBack(browser.RowLink(">" + courseID + "<", "Edit"));
            StringAssert.Contains("value=\"" + CourseDataController.Get(courseID).CourseTitle + "\"", browser.Html);
            StringAssert.Contains("value=\"1000\"", browser.Html);

            // Only the title box is posted. The test checks that the re-rendered form keeps the
            // course ID and shows the posted title, not what is stored.
            browser.Post("CourseListing1$EditCourse1$txtCourseTitle", "Edited title");
            StringAssert.Contains("value=\"" + courseID + "\"", browser.Html);
            StringAssert.Contains("value=\"Edited title\"", browser.Html);
        }

        [Test]
        public void InstallPageRenders()
        {
            // Install.aspx lives at the site root, outside /WelvaNex.
            StringAssert.Contains("WelvaNex is installed.", Browser.SignedIn("admin", "admin").Get("/Install.aspx"));
        }

        [Test]
        public void LMSPostBack_LoadsAndSavesTheLearnersRecordsOverHttp()
        {
            int courseID = NewCourse("Web service", "w1", "w2");
            int eventID = UserCoursesController.RegisterCourse(UserInfo.GetUserID("admin"), courseID);
            var browser = Browser.SignedIn("admin", "admin");
            // Posts form-encoded arguments to a method of the ASMX service. The reply is XML,
            // hence the ">value<" checks.
            Func<string, string, string> call = (method, form) =>
                browser.Send("/LMSPostBack.asmx/" + method, "application/x-www-form-urlencoded", System.Text.Encoding.UTF8.GetBytes(form));

            // For two new units Load returns "w1.n.w2.n". After Save with "w1.c.w2.i", the next
            // Load returns that string, so Save and Load round-trip it.
            StringAssert.Contains(">w1.n.w2.n<", call("LoadDatabaseFromWS", "EventID=" + eventID));
            StringAssert.Contains(">True<", call("SaveDatabaseToWS", "EventID=" + eventID + "&value=w1.c.w2.i"));
            StringAssert.Contains(">w1.c.w2.i<", call("LoadDatabaseFromWS", "EventID=" + eventID));

            // Saves one unit's record with exit "suspend" and an empty entry; reading it back
            // shows entry "resume".
            call("SaveSCODataToWS", "EventID=" + eventID + "&Identifier=w2&LessonStatus=passed&LessonLocation=p4&SCOExit=suspend&SCOEntry=&RawScore=90&SuspendData=s&TotalTime=0000:01:00");
            string record = call("GetSCODataFromWS", "EventId=" + eventID + "&Identifier=w2");
            StringAssert.Contains("<LessonStatus>passed</LessonStatus>", record);
            StringAssert.Contains("<LessonLocation>p4</LessonLocation>", record);
            StringAssert.Contains("<SCOEntry>resume</SCOEntry>", record);
        }
    
        /// <summary>
        /// {0} is the organization title. Unit u2 is nested inside u1, which gives it level 2, and
        /// u1 and u2 point through r1 and r2 to one.html and two.html.
        /// </summary>
        private const string Manifest = "<manifest identifier=\"m\" xmlns=\"http://www.imsproject.org/xsd/imscp_rootv1p1p2\" xmlns:adlcp=\"http://www.adlnet.org/xsd/adlcp_rootv1p2\">"
            + "<organizations default=\"o\"><organization identifier=\"o\"><title>{0}</title>"
            + "<item identifier=\"u1\" identifierref=\"r1\"><title>One</title><item identifier=\"u2\" identifierref=\"r2\"><title>Two</title></item></item>"
            + "</organization></organizations><resources>"
            + "<resource identifier=\"r1\" type=\"webcontent\" adlcp:scormtype=\"sco\" href=\"one.html\"/>"
            + "<resource identifier=\"r2\" type=\"webcontent\" adlcp:scormtype=\"sco\" href=\"two.html\"/></resources></manifest>";

        /// <summary>Uploads a two-unit package as an administrator and returns the new course.</summary>
        internal static CourseDataInfo UploadCourse(Browser browser, string firstUnitPage = "<p>one</p>")
        {
            // Each call gets a fresh title, so the course can be found by it with Single even when
            // uploads run at once.
            string title = "Uploaded " + Guid.NewGuid().ToString("N");
            string package = CourseBuilderTests.MakeZip("imsmanifest.xml", string.Format(Manifest, title), "one.html", firstUnitPage, "two.html", "<p>two</p>");
            browser.Get("/WelvaNex/CourseUpload.aspx");
            // btnUpload and its value are posted as a clicked button would send them.
            browser.Upload("fileUpload", "course.zip", "application/x-zip-compressed", System.IO.File.ReadAllBytes(package), "btnUpload", "Upload");
            Assert.IsFalse(Shows(browser.Html, "lblError"));
            // Single throws unless exactly one course has the title.
            return CourseDataController.List().Cast<CourseDataInfo>().Single(c => c.CourseTitle == title);
        }

        [Test]
        public void Upload_AddsAnInactiveCourseWithItsFolderPathTitleAndUnits()
        {
            // Two uploads at once each become a course of their own.
            var uploads = new[] { Browser.SignedIn("admin", "admin"), Browser.SignedIn("admin", "admin") }
                .Select(upload => System.Threading.Tasks.Task.Run(() => Tuple.Create(upload, UploadCourse(upload)))).ToList();
            // Result blocks until that upload's task ends and rethrows any failure wrapped in an
            // AggregateException.
            foreach (var upload in uploads)
            {
                var browser = upload.Result.Item1;
                CourseDataInfo course = upload.Result.Item2;
                Assert.IsFalse(course.Active);
                Assert.AreEqual("/WelvaNex/Content/Course" + course.CourseID + "/", course.CoursePath);
                var units = SCODataController.GetByCourseID(course.CourseID).Cast<SCODataInfo>().ToList();
                // Each unit reads as identifier:launch:level:sequence; u2, nested in u1, gives
                // "u2:two.html:2:2".
                CollectionAssert.AreEqual(new[] { "u1:one.html:1:1", "u2:two.html:2:2" }, units.Select(u => u.Identifier + ":" + u.Launch + ":" + u.TheLevel + ":" + u.Sequence).ToList());
                // The package's files are served from the course path.
                StringAssert.Contains("<p>two</p>", browser.Get(course.CoursePath + "two.html"));
                // The course is listed on the register page even though it is inactive.
                StringAssert.Contains(course.CourseTitle, browser.Get("/WelvaNex/CourseRegister.aspx"));
            }
        }

        [Test]
        public void Upload_ShowsItsMessageAndAddsNoCourseForABadPackage()
        {
            var browser = Browser.SignedIn("admin", "admin");
            int courses = CourseDataController.List().Count;
            // Each case is a file name, a content type, the bytes and a message fragment. The
            // broken zip expects "", which every page contains, so only the error label is checked
            // for it. The last zip holds an entry named "../x.txt".
            var cases = new[]
            {
                Tuple.Create("", "application/x-zip-compressed", new byte[0], "you must enter a file name"),
                Tuple.Create("notes.txt", "text/plain", new byte[] { 65 }, "must be type ZIP"),
                Tuple.Create("broken.zip", "application/x-zip-compressed", new byte[] { 80, 75, 1, 2 }, ""),
                Tuple.Create("escape.zip", "application/x-zip-compressed", System.IO.File.ReadAllBytes(CourseBuilderTests.MakeZip("../x.txt", "x")), "Invalid Zip File"),
            };
            foreach (var upload in cases)
            {
                browser.Get("/WelvaNex/CourseUpload.aspx");
                browser.Upload("fileUpload", upload.Item1, upload.Item2, upload.Item3, "btnUpload", "Upload");
                Assert.IsTrue(Shows(browser.Html, "lblError"), upload.Item1);
                StringAssert.Contains(upload.Item4, browser.Html);
            }
            // The count is the same as before, so no failed upload added a course.
            Assert.AreEqual(courses, CourseDataController.List().Count);
            // Nothing of the failed uploads is left in the temp folder.
            string temp = System.IO.Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../WelvaNex/src/WelvaNex/Content/temp");
            // The temp folder is the site's Content/temp in the source tree, reached from the test
            // directory. Any entry left there fails the test.
            CollectionAssert.IsEmpty(System.IO.Directory.GetFileSystemEntries(temp));
        }
    
        [Test]
        public void Player_ListsTheUnitsAndFramesTheFirstUnitsLaunch()
        {
            var browser = Browser.SignedIn("admin", "admin");
            CourseDataInfo course = UploadCourse(browser);
            int eventID = UserCoursesController.RegisterCourse(UserInfo.GetUserID("admin"), course.CourseID);
            browser.Get("/WelvaNex/scormPlayer/RunTimePlayer.aspx?evt=" + eventID);
            // The player lists each unit as a link with its identifier, indents u2 one level by
            // 16px, frames u1's launch page and prepares u1.
            StringAssert.Contains("data-unit=\"u1\" onclick=\"return openUnit(this)\">One</a>", browser.Html);
            StringAssert.Contains("<div style=\"padding-left:16px\"><a href=\"" + course.CoursePath + "two.html\"", browser.Html);
            StringAssert.Contains("<iframe name=\"content\" src=\"" + course.CoursePath + "one.html\"", browser.Html);
            StringAssert.Contains("prepareUnit(\"u1\")", browser.Html);
            StringAssert.Contains("Scorm12API", browser.Get("/WelvaNex/scormPlayer/scorm12.min.js"));
        }
    
        [Test]
        public void Player_TheUnitsApiCallsStoreItsRecord()
        {
            // The unit's script calls six API functions on its parent's API object and joins their
            // results with spaces into document.title.
            const string unit = "<script>onload = function () { var api = parent.API; document.title = [api.LMSInitialize(''), api.LMSGetValue('cmi.core.student_id'),"
                + " api.LMSGetValue('cmi.core.entry'), api.LMSSetValue('cmi.core.lesson_status', 'completed'), api.LMSSetValue('cmi.core.lesson_location', 'page2'), api.LMSFinish('')].join(' '); };</script>";
            CourseDataInfo course = UploadCourse(Browser.SignedIn("admin", "admin"), unit);
            int eventID = UserCoursesController.RegisterCourse(UserInfo.GetUserID("admin"), course.CourseID);

            // The arguments are the site URL, user, password and event ID, joined with spaces.
            var node = new System.Diagnostics.ProcessStartInfo("node", string.Join(" ", System.IO.Path.Combine(TestContext.CurrentContext.TestDirectory, "../../player.js"), Browser.Site, "admin", "admin", eventID))
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var player = System.Diagnostics.Process.Start(node))
            {
                // Standard output is read to its end before WaitForExit, so a full pipe can't
                // stall the script. The expected line is the six results in call order.
                Assert.AreEqual("true admin ab-initio true true true", player.StandardOutput.ReadToEnd().Trim());
                player.WaitForExit();
            }
            // The values set by LMSSetValue reached the database.
            UserSCODataInfo record = UserSCODataController.GetSCO(eventID, "u1");
            Assert.AreEqual("completed", record.LessonStatus);
            Assert.AreEqual("page2", record.LessonLocation);
        }
    }
}
