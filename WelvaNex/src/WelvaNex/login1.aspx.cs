/*
 * Login page for ASP.NET forms authentication. The constructor subscribes to the page's Init and
 * Load events, and the control properties wrap private fields. The setters for Button1 and
 * chkPersistCookie also move an event handler onto whichever control is assigned. On a button
 * click, the entered user name and password go to UserInfo.ValidateUser, and its integer result
 * decides between signing in with a redirect and showing the error label.
 */
namespace WelvaNex
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using WelvaNex.Business;
	
	/// <summary>
	///		Summary description for Login1.
	/// </summary>
	public class Login1 : System.Web.UI.Page
	{
		private System.Web.UI.WebControls.RequiredFieldValidator _RequiredFieldValidator1;
		private System.Web.UI.HtmlControls.HtmlForm _Form1;
		private System.Web.UI.WebControls.Label _lblError;
		private System.Web.UI.WebControls.Button _Button1;
		private System.Web.UI.WebControls.TextBox _txtUserName;
		private System.Web.UI.WebControls.TextBox _txtPass;
		private System.Web.UI.WebControls.RequiredFieldValidator _RequiredFieldValidator2;
		private System.Web.UI.WebControls.CheckBox _chkPersistCookie;
		private object designerPlaceholderDeclaration;

		public Login1()
		{
			// Wiring these handlers in the constructor makes Page_Init, and so
			// InitializeComponent, run during the page's Init phase.
			Page.Init += new System.EventHandler(Page_Init);
			Page.Load += new System.EventHandler(Page_Load);
		}
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{    
		}
		
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		protected virtual System.Web.UI.WebControls.Button Button1
		{
			get
			{
				return this._Button1;
			}
			set
			{
				// Detaching from the old button first means Button1_Click fires only for the
				// button currently assigned, never twice or for a replaced control; a null value
				// leaves no handler attached.
				if ((this._Button1 != null))
				{
					this._Button1.Click -= new System.EventHandler(this.Button1_Click);
				}
				this._Button1 = value;
				if ((this._Button1 != null))
				{
					this._Button1.Click += new System.EventHandler(this.Button1_Click);
				}
			}
		}
		
		protected virtual System.Web.UI.WebControls.TextBox txtUserName
		{
			get
			{
				return this._txtUserName;
			}
			set
			{
				this._txtUserName = value;
			}
		}
		
		protected virtual System.Web.UI.WebControls.TextBox txtPass
		{
			get
			{
				return this._txtPass;
			}
			set
			{
				this._txtPass = value;
			}
		}

		protected virtual System.Web.UI.WebControls.CheckBox chkPersistCookie
		{
			get
			{
				return this._chkPersistCookie;
			}
			set
			{
				// Same detach-then-attach rule as Button1, applied to the checkbox's
				// CheckedChanged handler.
				if ((this._chkPersistCookie != null))
				{
					this._chkPersistCookie.CheckedChanged -= new System.EventHandler(this.chkPersistCookie_CheckedChanged);
				}
				this._chkPersistCookie = value;
				if ((this._chkPersistCookie != null))
				{
					this._chkPersistCookie.CheckedChanged += new System.EventHandler(this.chkPersistCookie_CheckedChanged);
				}
			}
		}
		
		protected virtual System.Web.UI.WebControls.Label lblError
		{
			get
			{
				return this._lblError;
			}
			set
			{
				this._lblError = value;
			}
		}
		
		protected virtual System.Web.UI.HtmlControls.HtmlForm Form1
		{
			get
			{
				return this._Form1;
			}
			set
			{
				this._Form1 = value;
			}
		}
		
		protected virtual System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1
		{
			get
			{
				return this._RequiredFieldValidator1;
			}
			set
			{
				this._RequiredFieldValidator1 = value;
			}
		}

		protected virtual System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2
		{
			get
			{
				return this._RequiredFieldValidator2;
			}
			set
			{
				this._RequiredFieldValidator2 = value;
			}
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			int i = UserInfo.ValidateUser(txtUserName.Text, txtPass.Text);

			// Any nonzero result counts as success, so 1 and -1 both sign the user in; only zero
			// is treated as a rejection.
			if (i != 0)
			{
				// Issues the authentication cookie under the typed user name, kept across browser
				// sessions when the checkbox is checked, then redirects away from this page.
				FormsAuthentication.RedirectFromLoginPage(txtUserName.Text, chkPersistCookie.Checked);
			}
			else
			{
				// No cookie is issued; the page renders again with the error label shown.
				lblError.Visible = true;
			}
		}

		private void chkPersistCookie_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
