-- WelvaNex database: tables, the stored procedures that the data layer calls, and one
-- administrator account (admin / admin). Batches are split by lines "GO" with CRLF, as
-- SqlDataProvider.ExecuteScript splits them. Procedure parameters are in the order the callers pass
-- them, since SqlHelper passes values by position.
CREATE TABLE Users (
    UserID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserName nvarchar(50) NOT NULL UNIQUE,
    LastName nvarchar(50) NULL,
    FirstName nvarchar(50) NULL,
    MiddleName nvarchar(50) NULL,
    Admin bit NOT NULL DEFAULT 0,
    Password nvarchar(50) NULL,
    Email nvarchar(100) NULL,
    Active bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE Courses (
    CourseID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CourseTitle nvarchar(200) NULL,
    Active bit NULL,
    CoursePath nvarchar(255) NULL,
    CAMData nvarchar(4000) NULL,
    OrgStructure nvarchar(20) NOT NULL DEFAULT 'Tree',
    AutoSequencing bit NOT NULL DEFAULT 0,
    ContentWidth int NOT NULL DEFAULT 1000,
    ContentHeight int NOT NULL DEFAULT 700,
    TOCWidth int NOT NULL DEFAULT 220,
    TOCAlways bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE SCOData (
    SCOID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CourseID int NULL,
    Identifier nvarchar(255) NULL,
    Type nvarchar(50) NULL,
    Title nvarchar(255) NULL,
    Launch nvarchar(1000) NULL,
    ParameterString nvarchar(1000) NULL,
    DataFromLMS nvarchar(4000) NULL,
    Prerequisites nvarchar(1000) NULL,
    MasteryScore nvarchar(50) NULL,
    MaxTimeAllowed nvarchar(50) NULL,
    TimeLimitAction nvarchar(50) NULL,
    Sequence int NULL,
    TheLevel int NULL
)
GO
CREATE TABLE UserCourses (
    EventID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NULL,
    CourseID int NULL,
    Debug bit NOT NULL DEFAULT 0,
    RegistrationDate datetime NULL
)
GO
CREATE TABLE UserSCOData (
    SCOID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EventID int NULL,
    Identifier nvarchar(255) NULL,
    LessonStatus nvarchar(50) NULL,
    LessonLocation nvarchar(255) NULL,
    SCOExit nvarchar(50) NULL,
    SCOEntry nvarchar(50) NULL,
    RawScore nvarchar(50) NULL,
    SuspendData nvarchar(4000) NULL,
    TotalTime nvarchar(50) NULL,
    Credit nvarchar(50) NULL
)
GO
CREATE TABLE LMSSettings (
    SettingName nvarchar(50) NOT NULL PRIMARY KEY,
    SettingValue nvarchar(1000) NULL,
    SettingIsSecure bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE DatabaseVersion (
    Major int NOT NULL,
    Minor int NOT NULL,
    Build int NOT NULL
)
GO
INSERT INTO DatabaseVersion (Major, Minor, Build) VALUES (1, 0, 0)
GO
INSERT INTO Users (UserName, LastName, FirstName, MiddleName, Admin, Password, Email, Active) VALUES ('admin', 'Administrator', 'WelvaNex', '', 1, 'admin', 'admin@localhost', 1)
GO
CREATE PROCEDURE WelvaNex_UserLogin @UserName nvarchar(50), @Password nvarchar(50) AS
SELECT UserID FROM Users WHERE UserName = @UserName AND Password = @Password
GO
CREATE PROCEDURE WelvaNex_GetUserIDByName @UserName nvarchar(50) AS
SELECT UserID FROM Users WHERE UserName = @UserName
GO
CREATE PROCEDURE WelvaNex_isAdmin @UserName nvarchar(50) AS
SELECT Admin FROM Users WHERE UserName = @UserName
GO
CREATE PROCEDURE WelvaNex_ListUsers AS
SELECT UserID, UserName, FirstName, LastName, Email, Admin, Active FROM Users ORDER BY UserName
GO
CREATE PROCEDURE WelvaNex_UserInfoGet @UserName nvarchar(50) AS
SELECT UserID, UserName, LastName, FirstName, MiddleName, Password, Admin, Email, Active FROM Users WHERE UserName = @UserName
GO
CREATE PROCEDURE WelvaNex_UserInfoUpdate @UserName nvarchar(50), @LastName nvarchar(50), @FirstName nvarchar(50), @MiddleName nvarchar(50), @Admin bit, @Password nvarchar(50), @Email nvarchar(100), @Active bit AS
UPDATE Users SET LastName = @LastName, FirstName = @FirstName, MiddleName = @MiddleName, Admin = @Admin, Password = @Password, Email = @Email, Active = @Active WHERE UserName = @UserName
GO
CREATE PROCEDURE WelvaNex_UserInfoAdd @UserName nvarchar(50), @LastName nvarchar(50), @FirstName nvarchar(50), @MiddleName nvarchar(50), @Admin bit, @Password nvarchar(50), @Email nvarchar(100), @Active bit AS
INSERT INTO Users (UserName, LastName, FirstName, MiddleName, Admin, Password, Email, Active) VALUES (@UserName, @LastName, @FirstName, @MiddleName, @Admin, @Password, @Email, @Active);
SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE WelvaNex_CourseDataGet @CourseID int AS
SELECT * FROM Courses WHERE CourseID = @CourseID
GO
CREATE PROCEDURE WelvaNex_CourseDataList AS
SELECT * FROM Courses ORDER BY CourseID
GO
CREATE PROCEDURE WelvaNex_GetCoursesAvailable @UserID int AS
SELECT c.*, (SELECT COUNT(*) FROM UserCourses e WHERE e.CourseID = c.CourseID AND e.UserID = @UserID) AS IsRegistered FROM Courses c ORDER BY c.CourseID
GO
CREATE PROCEDURE WelvaNex_CourseDataAdd @CourseTitle nvarchar(200), @Active bit, @CoursePath nvarchar(255), @CAMData nvarchar(4000) AS
INSERT INTO Courses (CourseTitle, Active, CoursePath, CAMData) VALUES (@CourseTitle, @Active, @CoursePath, @CAMData);
SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE WelvaNex_CourseDataUpdate @CourseID int, @CourseTitle nvarchar(200), @Active bit, @CoursePath nvarchar(255), @CAMData nvarchar(4000) AS
UPDATE Courses SET CourseTitle = @CourseTitle, Active = @Active, CoursePath = @CoursePath, CAMData = @CAMData WHERE CourseID = @CourseID
GO
CREATE PROCEDURE WelvaNex_CourseDataDelete @CourseID int AS
DELETE FROM Courses WHERE CourseID = @CourseID
GO
CREATE PROCEDURE lmslite_SCODataGet @SCOID int AS
SELECT * FROM SCOData WHERE SCOID = @SCOID
GO
CREATE PROCEDURE lmslite_SCODataList AS
SELECT * FROM SCOData ORDER BY CourseID, Sequence
GO
CREATE PROCEDURE WelvaNex_SCODataGetByCourseID @CourseID int AS
SELECT * FROM SCOData WHERE CourseID = @CourseID ORDER BY Sequence
GO
CREATE PROCEDURE WelvaNex_SCODataAdd @CourseID int, @Identifier nvarchar(255), @Type nvarchar(50), @Title nvarchar(255), @Launch nvarchar(1000), @ParameterString nvarchar(1000), @DataFromLMS nvarchar(4000), @Prerequisites nvarchar(1000), @MasteryScore nvarchar(50), @MaxTimeAllowed nvarchar(50), @TimeLimitAction nvarchar(50), @Sequence int, @TheLevel int AS
INSERT INTO SCOData (CourseID, Identifier, Type, Title, Launch, ParameterString, DataFromLMS, Prerequisites, MasteryScore, MaxTimeAllowed, TimeLimitAction, Sequence, TheLevel) VALUES (@CourseID, @Identifier, @Type, @Title, @Launch, @ParameterString, @DataFromLMS, @Prerequisites, @MasteryScore, @MaxTimeAllowed, @TimeLimitAction, @Sequence, @TheLevel);
SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE lmslite_SCODataUpdate @SCOID int, @CourseID int, @Identifier nvarchar(255), @Type nvarchar(50), @Title nvarchar(255), @Launch nvarchar(1000), @ParameterString nvarchar(1000), @DataFromLMS nvarchar(4000), @Prerequisites nvarchar(1000), @MasteryScore nvarchar(50), @MaxTimeAllowed nvarchar(50), @TimeLimitAction nvarchar(50), @Sequence int, @TheLevel int AS
UPDATE SCOData SET CourseID = @CourseID, Identifier = @Identifier, Type = @Type, Title = @Title, Launch = @Launch, ParameterString = @ParameterString, DataFromLMS = @DataFromLMS, Prerequisites = @Prerequisites, MasteryScore = @MasteryScore, MaxTimeAllowed = @MaxTimeAllowed, TimeLimitAction = @TimeLimitAction, Sequence = @Sequence, TheLevel = @TheLevel WHERE SCOID = @SCOID
GO
CREATE PROCEDURE lmslite_SCODataDelete @SCOID int AS
DELETE FROM SCOData WHERE SCOID = @SCOID
GO
CREATE PROCEDURE WelvaNex_CourseisUserRegistered @CourseID int, @UserID int AS
SELECT COUNT(*) FROM UserCourses WHERE CourseID = @CourseID AND UserID = @UserID
GO
CREATE PROCEDURE WelvaNex_GetCoursesForUser @UserID int AS
SELECT e.EventID, e.UserID, e.CourseID, e.Debug, e.RegistrationDate, u.UserName, CONCAT(u.LastName, ', ', u.FirstName) AS FullName, c.CoursePath, c.CourseTitle, c.CAMData, c.OrgStructure AS ORGStructure, c.AutoSequencing, c.ContentWidth, c.ContentHeight, c.TOCWidth, c.TOCAlways
FROM UserCourses e INNER JOIN Courses c ON c.CourseID = e.CourseID INNER JOIN Users u ON u.UserID = e.UserID WHERE e.UserID = @UserID ORDER BY e.EventID
GO
CREATE PROCEDURE lmslite_UserCoursesList AS
SELECT * FROM UserCourses ORDER BY EventID
GO
CREATE PROCEDURE WelvaNex_GetEventData @EventID int AS
SELECT e.EventID, e.UserID, e.CourseID, e.Debug, e.RegistrationDate, u.UserName, CONCAT(u.LastName, ', ', u.FirstName) AS FullName, c.CoursePath, c.CourseTitle, c.CAMData, c.OrgStructure AS ORGStructure, c.AutoSequencing, c.ContentWidth, c.ContentHeight, c.TOCWidth, c.TOCAlways
FROM UserCourses e INNER JOIN Courses c ON c.CourseID = e.CourseID INNER JOIN Users u ON u.UserID = e.UserID WHERE e.EventID = @EventID
GO
CREATE PROCEDURE WelvaNex_UserCoursesAdd @UserID int, @CourseID int, @Debug bit, @RegistrationDate datetime AS
INSERT INTO UserCourses (UserID, CourseID, Debug, RegistrationDate) VALUES (@UserID, @CourseID, @Debug, @RegistrationDate);
SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE lmslite_UserCoursesUpdate @EventID int, @UserID int, @CourseID int, @Debug bit AS
UPDATE UserCourses SET UserID = @UserID, CourseID = @CourseID, Debug = @Debug WHERE EventID = @EventID
GO
CREATE PROCEDURE lmslite_UserCoursesDelete @EventID int AS
DELETE FROM UserCourses WHERE EventID = @EventID
GO
CREATE PROCEDURE WelvaNex_UserSCODataGet @EventID int, @Identifier nvarchar(255) AS
SELECT * FROM UserSCOData WHERE EventID = @EventID AND Identifier = @Identifier
GO
CREATE PROCEDURE WelvaNex_UserSCODataList AS
SELECT * FROM UserSCOData ORDER BY SCOID
GO
CREATE PROCEDURE WelvaNex_UserSCODataGetByUserCourses @EventID int AS
SELECT * FROM UserSCOData WHERE EventID = @EventID ORDER BY SCOID
GO
CREATE PROCEDURE WelvaNex_UserSCODataAdd @EventID int, @Identifier nvarchar(255), @LessonStatus nvarchar(50), @SCOExit nvarchar(50), @SCOEntry nvarchar(50), @RawScore nvarchar(50), @SuspendData nvarchar(4000) AS
INSERT INTO UserSCOData (EventID, Identifier, LessonStatus, SCOExit, SCOEntry, RawScore, SuspendData) VALUES (@EventID, @Identifier, @LessonStatus, @SCOExit, @SCOEntry, @RawScore, @SuspendData);
SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE WelvaNex_UserSCODataUpdate @EventID int, @SCOID int, @Identifier nvarchar(255), @LessonStatus nvarchar(50), @LessonLocation nvarchar(255), @SCOExit nvarchar(50), @SCOEntry nvarchar(50), @RawScore nvarchar(50), @SuspendData nvarchar(4000), @TotalTime nvarchar(50), @Credit nvarchar(50) AS
UPDATE UserSCOData SET EventID = @EventID, Identifier = @Identifier, LessonStatus = @LessonStatus, LessonLocation = @LessonLocation, SCOExit = @SCOExit, SCOEntry = @SCOEntry, RawScore = @RawScore, SuspendData = @SuspendData, TotalTime = @TotalTime, Credit = @Credit WHERE SCOID = @SCOID
GO
CREATE PROCEDURE WelvaNex_UserSCODataDelete @SCOID int AS
DELETE FROM UserSCOData WHERE SCOID = @SCOID
GO
CREATE PROCEDURE WelvaNex_UserSCOUpdateStatus @EventID int, @Identifier nvarchar(255), @LessonStatus nvarchar(50) AS
UPDATE UserSCOData SET LessonStatus = @LessonStatus WHERE EventID = @EventID AND Identifier = @Identifier
GO
CREATE PROCEDURE WelvaNex_GetLMSSettings AS
SELECT SettingName, SettingValue, SettingIsSecure FROM LMSSettings ORDER BY SettingName
GO
CREATE PROCEDURE WelvaNex_GetLMSSetting @SettingName nvarchar(50) AS
SELECT SettingName, SettingValue, SettingIsSecure FROM LMSSettings WHERE SettingName = @SettingName
GO
CREATE PROCEDURE WelvaNex_AddLMSSetting @SettingName nvarchar(50), @SettingValue nvarchar(1000), @SettingIsSecure bit AS
INSERT INTO LMSSettings (SettingName, SettingValue, SettingIsSecure) VALUES (@SettingName, @SettingValue, @SettingIsSecure)
GO
CREATE PROCEDURE WelvaNex_UpdateLMSSetting @SettingName nvarchar(50), @SettingValue nvarchar(1000), @SettingIsSecure bit AS
UPDATE LMSSettings SET SettingValue = @SettingValue, SettingIsSecure = @SettingIsSecure WHERE SettingName = @SettingName
GO
CREATE PROCEDURE WelvaNex_GetDatabaseVersion AS
SELECT Major, Minor, Build FROM DatabaseVersion
GO
CREATE PROCEDURE WelvaNex_UpdateDatabaseVersion @Major int, @Minor int, @Build int AS
UPDATE DatabaseVersion SET Major = @Major, Minor = @Minor, Build = @Build
GO
