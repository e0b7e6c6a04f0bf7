/*
 * Calls the business and data classes directly against the database named by the configured
 * connection string, then reads back what each call stored. Tests make their own courses, units,
 * users and settings, and rely on an existing "admin" account with password "admin". Rows they add
 * are mostly left in place, so names that must be unique come from Unique. Learner-unit rows exist
 * only after RegisterCourse, which creates one row per unit of the course.
 */
using System;
using System.Data;
using System.Linq;
using NUnit.Framework;
using WelvaNex.Business;
using WelvaNex.DAL;

namespace WelvaNex.Tests
{
    /// <summary>The business and data layer against the SQL Server stand-in that the test command starts.</summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Appends eight hex digits of a new GUID, so "learner" becomes, for example,
        /// "learner3f2a9c1b". Reruns therefore don't collide with earlier rows.
        /// </summary>
        private static string Unique(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// A level-1 unit whose launch page is its identifier plus ".html", so "u1" launches
        /// "u1.html".
        /// </summary>
        private static SCODataInfo Unit(int courseID, string identifier, int sequence)
        {
            return new SCODataInfo { CourseID = courseID, Identifier = identifier, Type = "sco", Title = "Unit " + identifier, Launch = identifier + ".html", Sequence = sequence, TheLevel = 1 };
        }

        [Test]
        public void Courses_AddGetListUpdateDelete()
        {
            int id = CourseDataController.Add("Safety", false, "", "");
            CourseDataInfo course = CourseDataController.Get(id);
            Assert.AreEqual("Safety", course.CourseTitle);
            Assert.IsFalse(course.Active);
            // Add is given no sizes, yet Get reports positive content and table-of-contents sizes.
            Assert.Greater(course.ContentWidth, 0);
            Assert.Greater(course.ContentHeight, 0);
            Assert.Greater(course.TOCWidth, 0);

            course.CourseTitle = "Safety 2";
            course.CoursePath = "/WelvaNex/Content/Course" + id + "/";
            CourseDataController.Update(course);
            Assert.AreEqual("Safety 2", CourseDataController.Get(id).CourseTitle);
            Assert.IsTrue(CourseDataController.List().Cast<CourseDataInfo>().Any(c => c.CourseID == id && c.CoursePath == course.CoursePath));
            // A course the admin hasn't registered for is listed as available, with IsRegistered
            // false.
            Assert.IsTrue(CourseDataController.ListAvailable(UserInfo.GetUserID("admin")).Cast<CourseDataInfo>().Any(c => c.CourseID == id && !c.IsRegistered));

            // Delete is an instance method here. Afterwards Get returns null rather than throwing.
            new CourseDataController().Delete(id);
            Assert.IsNull(CourseDataController.Get(id));
        }

        [Test]
        public void Units_AddGetByCourseInSequenceUpdateDelete()
        {
            int courseID = CourseDataController.Add("Units", false, "", "");
            // The units are added in reverse order, so the assertion below shows that
            // GetByCourseID sorts by Sequence, not by insertion.
            SCODataController.Add(Unit(courseID, "second", 2));
            int first = SCODataController.Add(Unit(courseID, "first", 1));
            var units = SCODataController.GetByCourseID(courseID).Cast<SCODataInfo>().ToList();
            CollectionAssert.AreEqual(new[] { "first", "second" }, units.Select(u => u.Identifier).ToList());

            var controller = new SCODataController();
            SCODataInfo unit = controller.Get(first);
            Assert.AreEqual("first.html", unit.Launch);
            unit.Title = "Renamed";
            controller.Update(unit);
            Assert.AreEqual("Renamed", controller.Get(first).Title);
            Assert.IsTrue(controller.List().Cast<SCODataInfo>().Any(u => u.SCOID == first));
            controller.Delete(first);
            Assert.IsNull(controller.Get(first));
        }

        [Test]
        public void LearningEvents_AddGetListUpdateDelete()
        {
            int userID = UserInfo.GetUserID("admin");
            int courseID = CourseDataController.Add("Events", false, "", "");
            var controller = new UserCoursesController();
            // The ID passed in is 0; Add returns the ID the new event gets.
            int eventID = controller.Add(new UserCoursesInfo(0, userID, courseID, false));

            UserCoursesInfo learningEvent = controller.GetLearningEvent(eventID);
            Assert.AreEqual("Events", learningEvent.CourseTitle);
            Assert.AreEqual("admin", learningEvent.UserName);
            // RegistrationDate holds the current date from the time of Add.
            Assert.AreEqual(DateTime.Now.Date, learningEvent.RegistrationDate.Date);
            Assert.IsTrue(UserCoursesController.GetUserCourses(userID).Cast<UserCoursesInfo>().Any(e => e.EventID == eventID));

            learningEvent.Debug = true;
            controller.Update(learningEvent);
            Assert.IsTrue(controller.GetLearningEvent(eventID).Debug);
            Assert.IsTrue(controller.List().Cast<UserCoursesInfo>().Any(e => e.EventID == eventID));
            controller.Delete(eventID);
            Assert.IsNull(controller.GetLearningEvent(eventID));
        }

        [Test]
        public void RegisterCourse_AddsOneNotAttemptedRowPerUnitAndGivesZeroTheSecondTime()
        {
            int userID = UserInfo.GetUserID("admin");
            int courseID = CourseDataController.Add("Register", false, "", "");
            SCODataController.Add(Unit(courseID, "a", 1));
            SCODataController.Add(Unit(courseID, "b", 2));

            int eventID = UserCoursesController.RegisterCourse(userID, courseID);
            Assert.Greater(eventID, 0);
            var rows = new UserSCODataController().GetEventSCOs(eventID).Cast<UserSCODataInfo>().ToList();
            CollectionAssert.AreEqual(new[] { "a", "b" }, rows.Select(r => r.Identifier).ToList());
            // Each unit gets a learner row that starts as "not attempted" with entry "ab-initio",
            // in unit sequence order.
            Assert.IsTrue(rows.All(r => r.LessonStatus == "not attempted" && r.SCOEntry == "ab-initio"));
            Assert.AreNotEqual(0, UserCoursesController.IsRegistered(courseID, userID));

            // Registering again returns 0 instead of creating a second event.
            Assert.AreEqual(0, UserCoursesController.RegisterCourse(userID, courseID));
        }

        [Test]
        public void LearnerUnitData_GetUpdateStatusAndDelete()
        {
            int courseID = CourseDataController.Add("Progress", false, "", "");
            SCODataController.Add(Unit(courseID, "u1", 1));
            int eventID = UserCoursesController.RegisterCourse(UserInfo.GetUserID("admin"), courseID);

            UserSCODataInfo record = UserSCODataController.GetSCO(eventID, "u1");
            record.LessonStatus = "incomplete";
            record.LessonLocation = "page3";
            // 4100 characters is more than 4096, so a store that cut suspend data at that size
            // would fail the length check below.
            record.SuspendData = new string('x', 4100);
            UserSCODataController.Update(record);
            record = UserSCODataController.GetSCO(eventID, "u1");
            Assert.AreEqual("incomplete", record.LessonStatus);
            Assert.AreEqual("page3", record.LessonLocation);
            Assert.AreEqual(4100, record.SuspendData.Length);

            // UpdateStatus changes only the status of the row found by event and unit identifier.
            UserSCODataController.UpdateStatus(eventID, "u1", "passed");
            Assert.AreEqual("passed", UserSCODataController.GetSCO(eventID, "u1").LessonStatus);
            var controller = new UserSCODataController();
            Assert.AreEqual(1, controller.GetByUserCourses(eventID).Count);
            Assert.IsTrue(controller.List().Cast<UserSCODataInfo>().Any(r => r.SCOID == record.SCOID));
            // Deleting by SCOID removes the row, so GetSCO then returns null.
            controller.Delete(record.SCOID);
            Assert.IsNull(UserSCODataController.GetSCO(eventID, "u1"));
        }

        [Test]
        public void Users_ValidateAddLoadUpdateList()
        {
            // ValidateUser returns a nonzero user ID for a right password and 0 for a wrong one.
            Assert.AreNotEqual(0, UserInfo.ValidateUser("admin", "admin"));
            Assert.AreEqual(0, UserInfo.ValidateUser("admin", "wrong"));

            string name = Unique("learner");
            int userID = new UserInfo().AddUser(new UserInfo { UserName = name, FirstName = "Ann", LastName = "Lee", MiddleName = "", Password = "pw", Email = "ann@example.org", Active = true });
            UserInfo user = UserInfo.load(name);
            Assert.AreEqual(UserInfo.GetUserID(name), userID);
            Assert.AreEqual(userID, user.UserID);
            Assert.AreEqual("Ann", user.FirstName);
            // Admin was not set at AddUser, so the new user is not an administrator.
            Assert.IsFalse(user.Admin);

            user.Email = "lee@example.org";
            user.Admin = true;
            UserInfo.UpdateUser(user);
            Assert.AreEqual("lee@example.org", UserInfo.load(name).Email);
            Assert.IsTrue(UserInfo.load(name).Admin);
            // Updating the other fields leaves the password working.
            Assert.AreNotEqual(0, UserInfo.ValidateUser(name, "pw"));

            using (IDataReader users = UserInfo.ListUsers())
            {
                bool found = false;
                // The reader is read to its end, and |= keeps found true once the name has
                // appeared.
                while (users.Read())
                    found |= (string)users["UserName"] == name;
                Assert.IsTrue(found);
            }
        }

        [Test]
        public void SettingsAndDatabaseVersion()
        {
            string name = Unique("setting");
            SqlDataProvider.AddLMSSetting(name, "one", false);
            // The update overwrites both the value and the secure flag that Add set.
            SqlDataProvider.UpdateLMSSetting(name, "two", true);
            using (IDataReader setting = SqlDataProvider.GetLMSSetting(name))
            {
                Assert.IsTrue(setting.Read());
                Assert.AreEqual("two", setting["SettingValue"]);
                Assert.AreEqual(true, setting["SettingIsSecure"]);
            }
            using (IDataReader settings = SqlDataProvider.GetLMSSettings())
                Assert.IsTrue(settings.Read());

            // The three numbers are read back as Major, Minor and Build, and the comparison below
            // needs them to come back as ints.
            SqlDataProvider.UpdateDatabaseVersion(1, 2, 3);
            using (IDataReader version = SqlDataProvider.GetDatabaseVersion())
            {
                Assert.IsTrue(version.Read());
                Assert.AreEqual(new object[] { 1, 2, 3 }, new[] { version["Major"], version["Minor"], version["Build"] });
            }
        }

        /// <summary>
        /// Counts rows through a connection of its own, with the table name pasted into the SQL. A
        /// table that doesn't exist makes ExecuteScalar throw SqlException, which the script test
        /// relies on.
        /// </summary>
        private static int Count(string table)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(WelvaNex.Configuration.GetConnnectionString()))
            {
                connection.Open();
                return Convert.ToInt32(new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM " + table, connection).ExecuteScalar());
            }
        }

        [Test]
        public void ExecuteScript_RollsBackOnAFailingBatchIgnoresMarkedErrorsAndKeepsEarlierBatchesWithoutATransaction()
        {
            string table = Unique("T");
            // Three batches separated by GO lines: create the table, insert one row, then select
            // from a table named Missing. That table doesn't exist, so the last batch fails.
            string failing = "CREATE TABLE " + table + " (A int)\r\nGO\r\nINSERT INTO " + table + " VALUES (1)\r\nGO\r\nSELECT A FROM Missing\r\nGO\r\n";

            // With true, the script runs in one transaction, so the failing batch rolls back the
            // create as well and the table is gone.
            string message = SqlDataProvider.ExecuteScript(failing, true);
            StringAssert.Contains("Database was rolled back", message);
            Assert.Throws<System.Data.SqlClient.SqlException>(() => Count(table));

            // {IgnoreError} in front of the failing batch lets its error pass. The result is
            // empty, and both earlier batches commit, leaving one row.
            Assert.AreEqual("", SqlDataProvider.ExecuteScript(failing.Replace("SELECT A", "{IgnoreError}SELECT A"), true));
            Assert.AreEqual(1, Count(table));

            string other = Unique("T");
            // This run uses a fresh table name, and false runs the batches without a transaction.
            // The message names the missing table, yet the earlier batches keep their table and
            // row.
            message = SqlDataProvider.ExecuteScript(failing.Replace(table, other), false);
            StringAssert.Contains("Missing", message);
            Assert.AreEqual(1, Count(other));
        }
    }
}
