/*
 * Lists users in a data grid and adds or edits one through a form panel, handing all data work to
 * Business.UserInfo (load, list, add, update). The page switches between pnlUserDisplay, which
 * holds the grid, and pnlUserAdd, which holds the entry fields. Inside the form it shows either
 * btnUpdate or btnNewUserSubmit, so one set of fields serves both the add and the edit mode. The
 * grid is bound on the first request and bound again after each save; on other postbacks it is
 * restored from view state. Grid, link and button events are attached in the property setters as
 * the framework assigns the controls, while page events are attached in the constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Web.Security;
namespace WelvaNex
{
	/// <summary>
	///		Summary description for ManageUsers.
	/// </summary>
	public class ManageUsers : System.Web.UI.Page
	{
		public ManageUsers()
		{
			// Explicit subscription here is what makes Page_Init and Page_Load run for each page
			// instance.
			Init += new EventHandler(Page_Init);
			Load += new EventHandler(Page_Load);
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
		}
        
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
		
		/// <summary>
		/// The setter moves the SelectedIndexChanged and ItemCommand handlers from the old grid to
		/// the new one. Reassigning the property therefore never leaves handlers on a replaced
		/// grid, and assigning the same grid again still ends with one subscription.
		/// </summary>
		protected virtual DataGrid dgCurrentUSers
		{
			get
			{
				return _dgCurrentUSers;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_dgCurrentUSers != null))
				{
					_dgCurrentUSers.SelectedIndexChanged -= new System.EventHandler(dgCurrentUSers_SelectedIndexChanged);
					_dgCurrentUSers.ItemCommand -= new System.Web.UI.WebControls.DataGridCommandEventHandler(dgCurrentUSers_ItemCommand);
				}
				_dgCurrentUSers = value;
				if ((_dgCurrentUSers != null))
				{
					_dgCurrentUSers.SelectedIndexChanged += new System.EventHandler(dgCurrentUSers_SelectedIndexChanged);
					_dgCurrentUSers.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(dgCurrentUSers_ItemCommand);
				}
			}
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
				if ((_txtUserName != null))
				{
				}
				_txtUserName = value;
				if ((_txtUserName != null))
				{
				}
			}
		}
		
		protected virtual TextBox txtFirstName
		{
			get
			{
				return _txtFirstName;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_txtFirstName != null))
				{
				}
				_txtFirstName = value;
				if ((_txtFirstName != null))
				{
				}
			}
		}
		
		protected virtual TextBox txtLastName
		{
			get
			{
				return _txtLastName;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_txtLastName != null))
				{
				}
				_txtLastName = value;
				if ((_txtLastName != null))
				{
				}
			}
		}
		
		protected virtual TextBox txtMiddleName
		{
			get
			{
				return _txtMiddleName;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_txtMiddleName != null))
				{
				}
				_txtMiddleName = value;
				if ((_txtMiddleName != null))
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
				if ((_txtPass != null))
				{
				}
				_txtPass = value;
				if ((_txtPass != null))
				{
				}
			}
		}
		
		protected virtual TextBox txtEmail
		{
			get
			{
				return _txtEmail;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_txtEmail != null))
				{
				}
				_txtEmail = value;
				if ((_txtEmail != null))
				{
				}
			}
		}
		
		protected virtual CheckBox chkAdmin
		{
			get
			{
				return _chkAdmin;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_chkAdmin != null))
				{
				}
				_chkAdmin = value;
				if ((_chkAdmin != null))
				{
				}
			}
		}
		
		/// <summary>
		/// Holds the id of the user being edited, filled by the Edit command. btnUpdate_Click
		/// parses it with Convert.ToInt32, which throws a FormatException on empty or non-numeric
		/// text.
		/// </summary>
		protected virtual TextBox txtUserID
		{
			get
			{
				return _txtUserID;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_txtUserID != null))
				{
				}
				_txtUserID = value;
				if ((_txtUserID != null))
				{
				}
			}
		}
		
		/// <summary>
		/// Same remove-then-add pattern as the grid, so the Click handler follows whichever
		/// LinkButton the property currently holds.
		/// </summary>
		protected virtual LinkButton lnkAddUser
		{
			get
			{
				return _lnkAddUser;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_lnkAddUser != null))
					_lnkAddUser.Click -= new System.EventHandler(lnkAddUser_Click);
				_lnkAddUser = value;
				if ((_lnkAddUser != null))
					_lnkAddUser.Click += new System.EventHandler(lnkAddUser_Click);
			}
		}
		
		/// <summary>
		/// Each button property below wires its Click event to the matching handler in the same
		/// way.
		/// </summary>
		protected virtual Button btnNewUserSubmit
		{
			get
			{
				return _btnNewUserSubmit;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_btnNewUserSubmit != null))
					_btnNewUserSubmit.Click -= new System.EventHandler(btnNewUserSubmit_Click);
				_btnNewUserSubmit = value;
				if ((_btnNewUserSubmit != null))
					_btnNewUserSubmit.Click += new System.EventHandler(btnNewUserSubmit_Click);
			}
		}
		
		protected virtual Button btnUpdate
		{
			get
			{
				return _btnUpdate;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_btnUpdate != null))
					_btnUpdate.Click -= new System.EventHandler(btnUpdate_Click);
				_btnUpdate = value;
				if ((_btnUpdate != null))
					_btnUpdate.Click += new System.EventHandler(btnUpdate_Click);
			}
		}
		
		protected virtual Button btnCancel
		{
			get
			{
				return _btnCancel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_btnCancel != null))
					_btnCancel.Click -= new System.EventHandler(btnCancel_Click);
				_btnCancel = value;
				if ((_btnCancel != null))
					_btnCancel.Click += new System.EventHandler(btnCancel_Click);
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
		
		protected virtual CheckBox chkActive
		{
			get
			{
				return _chkActive;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_chkActive != null))
				{
				}
				_chkActive = value;
				if ((_chkActive != null))
				{
				}
			}
		}
		
		/// <summary>
		/// Page.IsValid combines the results of all validators on the page, and both save handlers
		/// stop before saving when any of them fails.
		/// </summary>
		protected virtual RequiredFieldValidator RequiredFieldValidator1
		{
			get
			{
				return _RequiredFieldValidator1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_RequiredFieldValidator1 != null))
				{
				}
				_RequiredFieldValidator1 = value;
				if ((_RequiredFieldValidator1 != null))
				{
				}
			}
		}
		
		protected virtual ValidationSummary ValidationSummary1
		{
			get
			{
				return _ValidationSummary1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_ValidationSummary1 != null))
				{
				}
				_ValidationSummary1 = value;
				if ((_ValidationSummary1 != null))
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
				if ((_RequiredFieldValidator2 != null))
				{
				}
				_RequiredFieldValidator2 = value;
				if ((_RequiredFieldValidator2 != null))
				{
				}
			}
		}
		
		protected virtual RequiredFieldValidator RequiredFieldValidator3
		{
			get
			{
				return _RequiredFieldValidator3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_RequiredFieldValidator3 != null))
				{
				}
				_RequiredFieldValidator3 = value;
				if ((_RequiredFieldValidator3 != null))
				{
				}
			}
		}
		
		protected virtual TextBox txtPass2
		{
			get
			{
				return _txtPass2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_txtPass2 != null))
				{
				}
				_txtPass2 = value;
				if ((_txtPass2 != null))
				{
				}
			}
		}
		
		protected virtual RequiredFieldValidator RequiredFieldValidator4
		{
			get
			{
				return _RequiredFieldValidator4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_RequiredFieldValidator4 != null))
				{
				}
				_RequiredFieldValidator4 = value;
				if ((_RequiredFieldValidator4 != null))
				{
				}
			}
		}
		
		protected virtual RequiredFieldValidator RequiredFieldValidator5
		{
			get
			{
				return _RequiredFieldValidator5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_RequiredFieldValidator5 != null))
				{
				}
				_RequiredFieldValidator5 = value;
				if ((_RequiredFieldValidator5 != null))
				{
				}
			}
		}
		
		protected virtual RequiredFieldValidator RequiredFieldValidator6
		{
			get
			{
				return _RequiredFieldValidator6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_RequiredFieldValidator6 != null))
				{
				}
				_RequiredFieldValidator6 = value;
				if ((_RequiredFieldValidator6 != null))
				{
				}
			}
		}
		
		protected virtual CompareValidator CompareValidator1
		{
			get
			{
				return _CompareValidator1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if ((_CompareValidator1 != null))
				{
				}
				_CompareValidator1 = value;
				if ((_CompareValidator1 != null))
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
		/// Backing fields for the control properties above; code reads and writes them only through
		/// those properties, so the event wiring in the setters stays in effect.
		/// </summary>
		[AccessedThroughProperty("CompareValidator1")]
		private CompareValidator _CompareValidator1;
		
		[AccessedThroughProperty("RequiredFieldValidator2")]
		private RequiredFieldValidator _RequiredFieldValidator2;
		
		[AccessedThroughProperty("RequiredFieldValidator6")]
		private RequiredFieldValidator _RequiredFieldValidator6;
		
		[AccessedThroughProperty("RequiredFieldValidator1")]
		private RequiredFieldValidator _RequiredFieldValidator1;
		
		[AccessedThroughProperty("Form1")]
		private HtmlForm _Form1;
		
        [AccessedThroughProperty("RequiredFieldValidator5")]
        private RequiredFieldValidator _RequiredFieldValidator5;

        [AccessedThroughProperty("RequiredFieldValidator4")]
        private RequiredFieldValidator _RequiredFieldValidator4;

        [AccessedThroughProperty("txtPass2")]
        private TextBox _txtPass2;

        [AccessedThroughProperty("RequiredFieldValidator3")]
        private RequiredFieldValidator _RequiredFieldValidator3;

        [AccessedThroughProperty("txtPass")]
        private TextBox _txtPass;

        [AccessedThroughProperty("ValidationSummary1")]
        private ValidationSummary _ValidationSummary1;

        [AccessedThroughProperty("txtUserName")]
        private TextBox _txtUserName;

        [AccessedThroughProperty("chkActive")]
        private CheckBox _chkActive;

        [AccessedThroughProperty("btnCancel")]
        private Button _btnCancel;

        [AccessedThroughProperty("btnUpdate")]
        private Button _btnUpdate;

        [AccessedThroughProperty("btnNewUserSubmit")]
        private Button _btnNewUserSubmit;

        [AccessedThroughProperty("lnkAddUser")]
        private LinkButton _lnkAddUser;

        [AccessedThroughProperty("txtUserID")]
        private TextBox _txtUserID;

        [AccessedThroughProperty("chkAdmin")]
        private CheckBox _chkAdmin;

        [AccessedThroughProperty("dgCurrentUSers")]
        private DataGrid _dgCurrentUSers;

        [AccessedThroughProperty("pnlUserAdd")]
        private Panel _pnlUserAdd;

        [AccessedThroughProperty("txtFirstName")]
        private TextBox _txtFirstName;

        [AccessedThroughProperty("pnlUserDisplay")]
        private Panel _pnlUserDisplay;

        [AccessedThroughProperty("txtLastName")]
        private TextBox _txtLastName;

        [AccessedThroughProperty("txtMiddleName")]
        private TextBox _txtMiddleName;

        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;

        [AccessedThroughProperty("txtEmail")]
        private TextBox _txtEmail;

        private object designerPlaceholderDeclaration;
		
	
		/// <summary>
		/// Runs before Page_Load because the framework raises Init before Load, whatever the order
		/// in which the constructor subscribes.
		/// </summary>
		private void Page_Init(System.Object sender, System.EventArgs e)
		{
			//CODEGEN: This method call is required by the Web Form Designer
			//Do not modify it using the code editor.
			InitializeComponent();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            // On postbacks the grid comes back from view state; a save binds it again.
            if (!IsPostBack)
            {
                // The ListUsers result goes straight to DataSource. DataBind then builds the rows,
                // whose second cell ItemCommand later reads as the user id.
                dgCurrentUSers.DataSource = Business.UserInfo.ListUsers();
                dgCurrentUSers.DataBind();
            }
        }

        /// <summary>
        /// Enters add mode: hides the grid panel, shows the form, and shows only the new-user
        /// submit button so the form's fields feed btnNewUserSubmit_Click.
        /// </summary>
        private void lnkAddUser_Click(object sender, System.EventArgs e)
        {
            pnlUserDisplay.Visible = false;
            pnlUserAdd.Visible = true;
            btnUpdate.Visible = false;
            btnNewUserSubmit.Visible = true;
        }

        /// <summary>
        /// Returns to the grid without saving. Button visibility is left unchanged, since both
        /// lnkAddUser_Click and the Edit command set it again before the form is next shown.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            pnlUserDisplay.Visible = true;
            pnlUserAdd.Visible = false;
        }

        private void dgCurrentUSers_ItemCommand(object s, DataGridCommandEventArgs e)
        {
            string sName;
            // The id is the text of the clicked row's second cell, so the grid's column layout
            // must keep the user id at index 1. CommandName then picks the action.
            string id = e.Item.Cells[1].Text;
            sName = e.CommandName;

            // Edit loads the user by that id and copies each property into its field. The numeric
            // UserID is kept as text in txtUserID so btnUpdate_Click can parse it back and update
            // the same record.
            if (sName == "Edit")
            {

                // set vars user info vars
                Business.UserInfo oUser = Business.UserInfo.load(id);
                // show correct entry fields
                pnlUserDisplay.Visible = false;
                pnlUserAdd.Visible = true;
                // set fields based on contents
                txtUserID.Text = oUser.UserID.ToString();
                txtUserName.Text = oUser.UserName;
                txtFirstName.Text = oUser.FirstName;
                txtLastName.Text = oUser.LastName;
                txtMiddleName.Text = oUser.MiddleName;
                txtEmail.Text = oUser.Email;
                txtPass.Text = oUser.Password;
                chkAdmin.Checked = oUser.Admin;
                chkActive.Checked = oUser.Active;
                // hide/show buttons
                btnUpdate.Visible = true;
                // With only Update visible, submitting the form goes through btnUpdate_Click,
                // which carries the loaded UserID, rather than creating a new user.
                btnNewUserSubmit.Visible = false;

            }

            if (sName == "Delete")
                Response.Write("<script language='JavaScript' type='text/JavaScript'>alert('Delete does not work Yet')</script>");
        }

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // On an invalid page nothing is saved and the panels stay as they are, so the user
            // remains on the form.
            if (!Page.IsValid)
                return;
            // set vars
            Business.UserInfo ui = new Business.UserInfo();
            // Convert.ToInt32 turns the text set by the Edit command back into the id, for example
            // "42" becomes 42. Empty or non-numeric text throws here, before anything is saved.
            ui.UserID = Convert.ToInt32(txtUserID.Text);
            ui.UserName = txtUserName.Text;
            ui.FirstName = txtFirstName.Text;
            ui.LastName = txtLastName.Text;
            ui.MiddleName = txtMiddleName.Text;
            ui.Email = txtEmail.Text;
            ui.Password = txtPass.Text;
            ui.Admin = chkAdmin.Checked;
            ui.Active = chkActive.Checked;
            // call update function
            Business.UserInfo.UpdateUser(ui);
            // hide active panel,
            pnlUserDisplay.Visible = true;
            pnlUserAdd.Visible = false;
            // Binding again is needed because Page_Load binds only on the first request. Without
            // it, the grid would show the rows restored from view state, which predate the update.
            dgCurrentUSers.DataSource = Business.UserInfo.ListUsers();
            dgCurrentUSers.DataBind();
        }

        /// <summary>
        /// Mirrors btnUpdate_Click but leaves UserID unassigned, since the record does not exist
        /// yet. AddUser is called on a separate new UserInfo instance, with the filled-in one
        /// passed as its argument.
        /// </summary>
        private void btnNewUserSubmit_Click(object sender, System.EventArgs e)
        {
            if (!Page.IsValid)
                return;
            // set vars
            Business.UserInfo ui = new Business.UserInfo();
            ui.UserName = txtUserName.Text;
            ui.FirstName = txtFirstName.Text;
            ui.LastName = txtLastName.Text;
            ui.MiddleName = txtMiddleName.Text;
            ui.Email = txtEmail.Text;
            ui.Password = txtPass.Text;
            ui.Admin = chkAdmin.Checked;
            ui.Active = chkActive.Checked;
            // call add function
            new Business.UserInfo().AddUser(ui);
            // hide active panel,
            pnlUserDisplay.Visible = true;
            pnlUserAdd.Visible = false;
            // Same re-query and rebind as after an update, so the newly added user appears in the
            // grid.
            dgCurrentUSers.DataSource = Business.UserInfo.ListUsers();
            dgCurrentUSers.DataBind();
        }

        private void dgCurrentUSers_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
	}
}
