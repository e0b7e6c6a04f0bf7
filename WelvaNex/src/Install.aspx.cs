/*
 * A Web Forms page that holds one Label and does no work of its own. The constructor attaches
 * Page_Init and Page_Load to the page's Init and Load events. Init calls an empty
 * InitializeComponent, and Load has an empty body.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;	

/// <summary>
///		Summary description for Install.
/// </summary>
public class Install : System.Web.UI.Page {

    [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
    private Label _Label1;
    private object designerPlaceholderDeclaration;

    /// <summary>
    /// The setter runs under MethodImplOptions.Synchronized, so it locks the page instance while
    /// swapping the backing field.
    /// </summary>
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

	/// <summary>
	/// Handlers are attached here, at construction, so they are in place before ASP.NET raises Init
	/// and Load for the request.
	/// </summary>
	public Install() {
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
}
