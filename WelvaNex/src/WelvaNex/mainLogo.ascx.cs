using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WelvaNex {
/// <summary>
/// User control with no behaviour of its own. It only wires the Load and Init handlers in its
/// constructor.
/// </summary>
public class mainLogo : System.Web.UI.UserControl {
	#region Web Form Designer generated code
	private object designerPlaceholderDeclaration;

	public mainLogo() {
		// The handlers are attached in the constructor so they are in place before the page raises
		// Init.
		this.Load += new System.EventHandler(this.Page_Load);
		this.Init += new System.EventHandler(this.Page_Init);
	}

	/// <summary>
	///		Required method for Designer support - do not modify
	///		the contents of this method with the code editor.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	private void InitializeComponent() {
	}
	#endregion
	
	private void Page_Init(object sender, System.EventArgs e)
	{
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		InitializeComponent();
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
	}
}
}
