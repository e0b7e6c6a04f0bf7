/*
 * Exposes an event's SCO tracking records as ASMX web methods. LoadDatabaseFromWS packs every
 * SCO's identifier and a one-letter lesson status into a single dot-separated string.
 * SaveDatabaseToWS parses that same format back into full status words and writes each one through
 * UserSCODataController. GetSCODataFromWS and SaveSCODataToWS read and write one SCO record,
 * looked up by event and identifier. Event IDs mostly arrive as strings and are converted to
 * integers with the Visual Basic conversion helpers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;


using System.Net.Mail;
using System.Net.Mime;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

using WelvaNex.Business;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using Vb = Microsoft.VisualBasic;

/// <summary>
/// /LMSPostBack 的摘要描述
/// </summary>
[WebService(Namespace = "http://tempuri.org//LMSPostBack")]
public class LMSPostBack : System.Web.Services.WebService
{
    /// <summary>
    /// The container is created by InitializeComponent and released in Dispose; nothing is added to
    /// it in this class.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public LMSPostBack () {
        InitializeComponent();
    }

    /// <summary> 
    /// 設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改。
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }

    protected override void Dispose( bool disposing )
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    [WebMethod]
    public string LoadDatabaseFromWS(string EventID)
    {
        // 建立一個 UserSCODataController 的物件..
        UserSCODataController objSCO = new UserSCODataController();
        int i = 0;
        string strResult = "";
        // A non-numeric EventID makes ToInteger throw before any lookup is made.
        System.Collections.ArrayList objSCOs = objSCO.GetEventSCOs(Vb.CompilerServices.Conversions.ToInteger(EventID));
        string strStatus = null;

        if (objSCOs == null) {
            // A null list gives the literal "Null", while an empty list falls through the loop and
            // returns "".
            return "Null";
        } else {
            int lastIndex = objSCOs.Count - 1;
            for (i = 0; i <= lastIndex; i++) {
                UserSCODataInfo objCurrSCO = (UserSCODataInfo)objSCOs[i];

                strStatus = null;
                // A status not in this table leaves strStatus null, so the pair is written with an
                // empty code, as in "A.".
                switch (objCurrSCO.LessonStatus) {
                    case "passed":
                        strStatus = "p";
                        break;
                    case "completed":
                        strStatus = "c";
                        break;
                    case "failed":
                        strStatus = "f";
                        break;
                    case "incomplete":
                        strStatus = "i";
                        break;
                    case "browsed":
                        strStatus = "b";
                        break;
                    case "not attempted":
                        strStatus = "n";
                        break;
                }

                // A dot is written before every pair except the first. For example, SCO A passed
                // and SCO B failed give "A.p.B.f".
                if (strResult != "")
                    strResult += ".";
                strResult = strResult + objCurrSCO.Identifier + "." + strStatus;
            }
            return strResult;
        }
    }

    [WebMethod]
    public string SaveDatabaseToWS(string EventID, string value)
    {
        string strResult = null;

        if (string.IsNullOrEmpty(value)) {
            strResult = "True";
        } else {

            // Even-indexed tokens are identifiers and the token after each is its status code, so
            // "A.p.B.f" yields (A,p) and (B,f). This pairing relies on identifiers that contain no
            // dots.
            string[] values = value.Split('.');
            string currSCO = null;
            string currStatus = null;
            for (int i = 0; i <= values.Length - 1; i = i + 2) {

                currSCO = values[i];
                currStatus = values[i + 1];

                // A code not in this table is passed to UpdateStatus unchanged.
                switch (currStatus) {
                    case "p":
                        currStatus = "passed";
                        break;
                    case "c":
                        currStatus = "completed";
                        break;
                    case "f":
                        currStatus = "failed";
                        break;
                    case "i":
                        currStatus = "incomplete";
                        break;
                    case "b":
                        currStatus = "browsed";
                        break;
                    case "n":
                        currStatus = "not attempted";
                        break;
                }

                UserSCODataController.UpdateStatus(Vb.CompilerServices.Conversions.ToInteger(EventID), currSCO, currStatus);

            }
            // "True" is returned once every pair has been sent to UpdateStatus.
            strResult = "True";
        }

        return strResult;
    }

    [WebMethod]
    public UserSCODataInfo GetSCODataFromWS(int EventId, string Identifier)
    {
        return UserSCODataController.GetSCO(EventId, Identifier);
    }

    [WebMethod]
    public object SaveSCODataToWS(string EventID, string Identifier, string LessonStatus, string LessonLocation, string SCOExit, string SCOEntry, string RawScore, string SuspendData, string TotalTime)
    {

        // The stored record is fetched first, so any fields not assigned below keep their saved
        // values when Update writes it back.
        UserSCODataInfo objSCODataInfo = UserSCODataController.GetSCO(Vb.CompilerServices.Conversions.ToInteger(EventID), Identifier);
        objSCODataInfo.LessonLocation = LessonLocation;
        objSCODataInfo.LessonStatus = LessonStatus;
        objSCODataInfo.RawScore = RawScore;
        objSCODataInfo.SCOEntry = "resume";
        objSCODataInfo.SCOExit = SCOExit;
        objSCODataInfo.SuspendData = SuspendData;
        objSCODataInfo.TotalTime = TotalTime;

        UserSCODataController.Update(objSCODataInfo);

        // This method returns lower-case "true", while SaveDatabaseToWS returns "True".
        return "true";
    }

}
