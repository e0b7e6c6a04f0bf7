/*
 * A login form control: clicking Button1 passes the typed user name and password to
 * Business.UserInfo.ValidateUser, and the result decides whether the user is signed in by forms
 * authentication or lblError is shown. Each child control is exposed through a property over a
 * private field. The Button1 and chkPersistCookie setters move their event handlers to whichever
 * control instance is assigned. The constructor hooks the Init and Load events.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Web.Security;
using System.Web.UI.WebControls;

namespace WelvaNex
{
public class LoginControl : System.Web.UI.UserControl
{

	
	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		
	}
	
	protected virtual TextBox txtUserName
	{
		get
		{
			return _txtUserName;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			if (_txtUserName != null)
			{
			}
			_txtUserName = value;
			if (_txtUserName != null)
			{
			}
		}
	}
	
	protected virtual RequiredFieldValidator RequiredFieldValidator1
	{
		get
		{
			return _RequiredFieldValidator1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			if (_RequiredFieldValidator1 != null)
			{
			}
			_RequiredFieldValidator1 = value;
			if (_RequiredFieldValidator1 != null)
			{
			}
		}
	}
	
	protected virtual TextBox txtPass
	{
		get
		{
			return _txtPass;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			if (_txtPass != null)
			{
			}
			_txtPass = value;
			if (_txtPass != null)
			{
			}
		}
	}
	
	protected virtual RequiredFieldValidator RequiredFieldValidator2
	{
		get
		{
			return _RequiredFieldValidator2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			if (_RequiredFieldValidator2 != null)
			{
			}
			_RequiredFieldValidator2 = value;
			if (_RequiredFieldValidator2 != null)
			{
			}
		}
	}
	
	protected virtual CheckBox chkPersistCookie
	{
		get
		{
			return _chkPersistCookie;
		}
		// The setter is synchronized, so the instance is locked while the handler is moved from
		// the old checkbox to the new one.
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Unhooking first stops a replaced checkbox from still calling this control; assigning
			// null only detaches.
			if (_chkPersistCookie != null)
			{
				_chkPersistCookie.CheckedChanged -= new EventHandler(this.chkPersistCookie_CheckedChanged);
			}
			_chkPersistCookie = value;
			if (_chkPersistCookie != null)
			{
				_chkPersistCookie.CheckedChanged += new EventHandler(this.chkPersistCookie_CheckedChanged);
			}
		}
	}
	
	protected virtual Label lblError
	{
		get
		{
			return _lblError;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			if (_lblError != null)
			{
			}
			_lblError = value;
			if (_lblError != null)
			{
			}
		}
	}
	
	protected virtual Button Button1
	{
		get
		{
			return _Button1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Button1_Click runs only while a button is attached through this setter, so the field
			// must not be assigned directly.
			if (_Button1 != null)
			{
				_Button1.Click -= new EventHandler(this.Button1_Click);
			}
			_Button1 = value;
			if (_Button1 != null)
			{
				_Button1.Click += new EventHandler(this.Button1_Click);
			}
		}
	}
	
	/// <summary>
	/// Page_Init calls InitializeComponent, which is empty, so Page_Init currently does nothing.
	/// </summary>
	public LoginControl() : base()
	{
		this.Init += new EventHandler(this.Page_Init);
		this.Load += new EventHandler(this.Page_Load);
	}
	
	
	private void Page_Init(object sender, EventArgs e)
	{
		//CODEGEN: This method call is required by the Web Form Designer
		//Do not modify it using the code editor.
		InitializeComponent();
	}
	
	private void Page_Load(object sender, EventArgs e)
	{
	}
	
	
	private void Button1_Click(object sender, EventArgs e)
	{
		//Check the users credentials
		int iRet;
		
		// Any nonzero return counts as valid; for example, both 1 and -1 let the user in, and only
		// 0 fails.
		iRet = Business.UserInfo.ValidateUser(txtUserName.Text, txtPass.Text);
		
		//If the credentials are valid, let them enter the site
		if (iRet != 0)
		{
			
			// Issues the forms authentication ticket for the typed name; the checkbox decides
			// whether the cookie persists beyond the browser session, then redirects.
			FormsAuthentication.RedirectFromLoginPage(txtUserName.Text, chkPersistCookie.Checked);
		}
		//If not, display the error label
		else
		{
			// No code in this class sets the label back to hidden.
			lblError.Visible = true;
		}
	}
	
	private void chkPersistCookie_CheckedChanged(object sender, EventArgs e)
	{
		
	}
	
	/// <summary>
	/// Marks each field as the backing store of the named property.
	/// </summary>
	[AccessedThroughProperty("RequiredFieldValidator1")]
	private RequiredFieldValidator _RequiredFieldValidator1;
	
	[AccessedThroughProperty("Button1")]
	private Button _Button1;
	
	[AccessedThroughProperty("txtUserName")]
	private TextBox _txtUserName;
	
	[AccessedThroughProperty("txtPass")]
	private TextBox _txtPass;
	
	[AccessedThroughProperty("chkPersistCookie")]
	private CheckBox _chkPersistCookie;
	
	[AccessedThroughProperty("lblError")]
	private Label _lblError;
	
	[AccessedThroughProperty("RequiredFieldValidator2")]
	private RequiredFieldValidator _RequiredFieldValidator2;
	
	private object designerPlaceholderDeclaration;
}
}
