/*
 * Backs a web page whose code only wires page events and holds references to two panels, one text
 * box and the form; no handler here changes any control. The constructor attaches Page_Init and
 * Page_Load. On each request Page_Init calls the empty InitializeComponent, and Page_Load's
 * first-request branch is empty.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
namespace WelvaNex
{
	/// <summary>
	///		Summary description for ManageCourses.
	/// </summary>
	public class ManageCourses : System.Web.UI.Page
	{
		public ManageCourses()
		{
			// Subscribing in the constructor attaches both handlers to every page instance the
			// framework creates for a request.
			Load += new EventHandler(Page_Load);
			Init += new EventHandler(Page_Init);
		}
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
		{
		}
        /// <summary>
        /// The page framework assigns these control references when it builds the control tree, and
        /// the setter only stores the value.
        /// </summary>
        protected virtual Panel pnlUserAdd
		{
			get
			{
				return _pnlUserAdd;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_pnlUserAdd != null))
				{
				}
				_pnlUserAdd = value;
				if ((_pnlUserAdd != null))
				{
				}
			}
		}
		
		protected virtual Panel pnlUserDisplay
		{
			get
			{
				return _pnlUserDisplay;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_pnlUserDisplay != null))
				{
				}
				_pnlUserDisplay = value;
				if ((_pnlUserDisplay != null))
				{
				}
			}
		}
		
		protected virtual TextBox TextBox1
		{
			get
			{
				return _TextBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_TextBox1 != null))
				{
				}
				_TextBox1 = value;
				if ((_TextBox1 != null))
				{
				}
			}
		}
		
		protected virtual HtmlForm Form1
		{
			get
			{
				return _Form1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_Form1 != null))
				{
				}
				_Form1 = value;
				if ((_Form1 != null))
				{
				}
			}
		}
		/// <summary>
		/// AccessedThroughProperty marks each field as the backing store of the named property, so
		/// reflection-based tooling maps the field to that property.
		/// </summary>
		[AccessedThroughProperty("pnlUserAdd")]
		private Panel _pnlUserAdd;
		
		[AccessedThroughProperty("pnlUserDisplay")]
		private Panel _pnlUserDisplay;
		
		[AccessedThroughProperty("TextBox1")]
		private TextBox _TextBox1;
		
		[AccessedThroughProperty("Form1")]
		private HtmlForm _Form1;

        private object designerPlaceholderDeclaration;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!(IsPostBack))
			{
			}
		}
		
		private void Page_Init(System.Object sender, System.EventArgs e)
		{
			//CODEGEN: This method call is required by the Web Form Designer
			//Do not modify it using the code editor.
			InitializeComponent();
		}
	}
}
