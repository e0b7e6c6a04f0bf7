<%@ Page Language="C#" AutoEventWireup="false" Inherits="WelvaNex.RunTimePlayer" %>
<html style="height:100%">
<head>
  <title><%= HttpUtility.HtmlEncode(LearningEvent.CourseTitle) %></title>
  <script type="text/javascript" src="scorm12.min.js"></script>
  <script type="text/javascript">
    var eventID = <%= LearningEvent.EventID %>;

    function callService(method, values) {
      var request = new XMLHttpRequest(), body = [];
      for (var name in values) body.push(name + "=" + encodeURIComponent(values[name] == null ? "" : values[name]));
      request.open("POST", "../../LMSPostBack.asmx/" + method, false);
      request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
      request.send(body.join("&"));
      return request.responseXML;
    }

    // Gives the unit a new API object that holds its record, and saves the record back on
    // LMSCommit and LMSFinish (cmi.core.exit is write-only, so its value is kept as it is set).
    function prepareUnit(identifier) {
      var record = callService("GetSCODataFromWS", { EventId: eventID, Identifier: identifier });
      var field = function (name) {
        var element = record && record.getElementsByTagName(name)[0];
        return element ? element.textContent : "";
      };
      var api = new Scorm12API({ autocommit: false, lmsCommitUrl: false });
      api.loadFromJSON({
        cmi: {
          core: {
            student_id: <%= Script(LearningEvent.UserName) %>,
            student_name: <%= Script(LearningEvent.FullName) %>,
            lesson_status: field("LessonStatus") || "not attempted",
            lesson_location: field("LessonLocation"),
            entry: field("SCOEntry"),
            credit: field("Credit") == "false" ? "no-credit" : "credit",
            total_time: field("TotalTime") || "0000:00:00",
            score: { raw: field("RawScore") }
          },
          suspend_data: field("SuspendData")
        }
      });
      var exit = "";
      api.on("LMSSetValue.cmi.core.exit", function (element, value) { exit = value; });
      var save = function () {
        var core = api.cmi.core;
        callService("SaveSCODataToWS", {
          EventID: eventID, Identifier: identifier, LessonStatus: core.lesson_status,
          LessonLocation: core.lesson_location, SCOExit: exit, SCOEntry: core.entry,
          RawScore: core.score.raw, SuspendData: api.cmi.suspend_data, TotalTime: api.cmi.getCurrentTotalTime()
        });
      };
      api.on("LMSCommit", save);
      api.on("LMSFinish", save);
      window.API = api;
    }

    function openUnit(link) {
      prepareUnit(link.getAttribute("data-unit"));
      return true;
    }
  </script>
</head>
<body style="margin:0;height:100%">
  <div style="float:left;width:<%= LearningEvent.TOCWidth %>px;height:100%;overflow:auto">
    <asp:Repeater ID="rptUnits" runat="server">
      <ItemTemplate><%# Entry(Container.DataItem) %></ItemTemplate>
    </asp:Repeater>
  </div>
  <% if (FirstUnit != null) { %>
  <script type="text/javascript">prepareUnit(<%= Script(FirstUnit.Identifier) %>);</script>
  <iframe name="content" src="<%= HttpUtility.HtmlAttributeEncode(LaunchUrl(FirstUnit)) %>" style="border:0;height:100%;width:calc(100% - <%= LearningEvent.TOCWidth + 4 %>px)"></iframe>
  <% } %>
</body>
</html>
