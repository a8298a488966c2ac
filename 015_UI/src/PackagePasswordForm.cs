/*
 * A modal dialog for choosing, adding, editing and removing passwords from a PasswordCollection.
 * It is opened either for one source or target package version (ShowForPackage) or for a whole
 * collection (ShowForCollection), and both fill the combo box from that collection. Typing into
 * the masked combo box with no item current creates a new entry; with an item current, typing
 * edits that entry in place, and erasing all the text passes it to SetRemoveCurrentPassword. The
 * check boxes and the note write into the current entry, except while
 * ignoreALdatabaseChangesCounter is raised during programmatic updates. New and removed entries
 * are gathered in separate lists and applied to the collection only when OK is clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.UI;

/// <summary>
/// Dialog for entering the passwords of a package.
/// </summary>
internal partial class PackagePasswordForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Values stored in dialogSelection: ShowForPackage sets the first, ShowForCollection the
	/// second.
	/// </summary>
	private const int DIALOGROW_SET_PASSWORD_AS_CHOSEN = 0;
	private const int DIALOGROW_IGNORED = 1;
	/// <summary>
	/// GetWindow command that returns the first child window, here the edit box inside the combo
	/// box.
	/// </summary>
	private const uint GW_CHILD = 5;
	/// <summary>
	/// Win32 edit-control message that sets the character shown in place of typed characters.
	/// </summary>
	private const uint EM_SETPASSWORDCHAR = 0x00CC;

	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnHelp;
	private System.Windows.Forms.Label lblCaption;
	private System.Windows.Forms.Label lblDescription;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.Label lblCaption2;
	private System.Windows.Forms.PictureBox picBox;
	private System.Windows.Forms.Label lblPassword;
	private System.Windows.Forms.CheckBox chkUseAllVersions;
	private System.Windows.Forms.CheckBox chkUseAllServers;
	private System.Windows.Forms.Button btnClear;
	private System.Windows.Forms.ComboBox cboPassword;
	private System.Windows.Forms.CheckBox chkUseAllPackages;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Panel panel2;
	private System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(ComparisonApp.GetResourceName("PackagePasswordForm_Resources"), Strings.ResourceAssemblyName());
	/// <summary>
	/// The collection the dialog was opened with; OK applies the pending changes to it, and
	/// GetPasswords returns it.
	/// </summary>
	private PasswordCollection currentDialogPasswords = null;
	/// <summary>
	/// Entries currently listed in the combo box, rebuilt by PopulateCboBox from the filter of
	/// package name, container and version.
	/// </summary>
	private PasswordCollection cboxPasswords = new PasswordCollection();
	/// <summary>
	/// Pending removals, applied to currentDialogPasswords only in btnOK_Click.
	/// </summary>
	private PasswordCollection removedPasswords = new PasswordCollection();
	/// <summary>
	/// Pending additions, applied only in btnOK_Click, so closing with Cancel leaves the collection
	/// without them.
	/// </summary>
	private PasswordCollection addedPasswords = new PasswordCollection();
	/// <summary>
	/// Placeholder entry labelled with the localized "New" text; the draw handler shows that label
	/// instead of stars for it.
	/// </summary>
	private PasswordEntry newPasswordEntry;
	/// <summary>
	/// Number of upcoming combo TextChanged events to skip; each skipped event lowers it by one.
	/// </summary>
	private int ignoreChangesCounter = 0;
	/// <summary>
	/// Raised while code loads an entry into the check boxes and note, so their change handlers do
	/// not write the loaded values back into the entry.
	/// </summary>
	private int ignoreALdatabaseChangesCounter = 0;
	private int dialogSelection;
	private string currentContainerName;
	private string packageName;
	private IPackageVersion identity;
	/// <summary>
	/// Entry being edited; null means typed text starts a new entry.
	/// </summary>
	private PasswordItem currentPasswordDialogItem = null;
	private System.Windows.Forms.TextBox txtNote;
	private System.Windows.Forms.Label lblNote;
	/// <summary>
	/// The "new" entry that can be chosen in the password combo box.
	/// </summary>
	PasswordItem comboNewItem = null;
	/// <summary>
	/// The combo box's native edit child, or zero if GetWindow found none.
	/// </summary>
	IntPtr comboHandle = IntPtr.Zero;

	public PackagePasswordForm()
	{
		InitializeComponent();

		lblCaption.Font = Size6Fonts.GetHeadingFont();
		lblCaption2.Font = lblCaption.Font;
		lblDescription.Font = Size6Fonts.GetNormalFont();
		lblPassword.Font = Size6Fonts.GetNormalFont();
		cboPassword.Font = Size6Fonts.GetNormalFont();
		chkUseAllVersions.Font = Size6Fonts.GetNormalFont();
		chkUseAllServers.Font = Size6Fonts.GetNormalFont();
		ApplyResources();

		picBox.BackColor = panel1.BackColor;

		// Only the width can be resized: the height is fixed, and the width ranges from two thirds
		// to twice the initial width, e.g. 500 gives 333 to 1000 with integer division.
		this.MinimumSize = new Size(this.Size.Width *2/3, this.Size.Height);
		this.MaximumSize = new Size(this.Size.Width * 2, this.Size.Height);

		newPasswordEntry = new PasswordEntry();
		newPasswordEntry.SetPackage(resourceManager.GetString("New.Text"));
		comboNewItem = new PasswordItem(newPasswordEntry);

		// Reading Handle forces the combo's native window to exist, so GW_CHILD can find its edit
		// box.
		comboHandle = NativeMethods.GetWindow(cboPassword.Handle, GW_CHILD);
		if (comboHandle != IntPtr.Zero) {
			// mask the typed password in the edit part of the combo box
			NativeMethods.SendMessage(comboHandle, EM_SETPASSWORDCHAR, new IntPtr('*'), IntPtr.Zero);
		} else {
			// Without user32 (Mono) the combo box edits in a TextBox of its own, masked the same way.
			((TextBox)typeof(ComboBox).GetField("textbox_ctrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cboPassword)).PasswordChar = '*';
		}
	}

	private void ApplyResources()
	{
		this.Text = resourceManager.GetString("Caption");
		lblCaption.Text = resourceManager.GetString("lblCaption.Caption");
		lblCaption2.Text = resourceManager.GetString("lblCaption2.Caption");
		lblDescription.Text = resourceManager.GetString("lblDescription.Caption");
		lblPassword.Text = resourceManager.GetString("lblPassword.Caption");
		lblNote.Text = resourceManager.GetString("lblNote.Caption");
		chkUseAllVersions.Text = resourceManager.GetString("chkUseAllVersions.Caption");
		chkUseAllServers.Text = resourceManager.GetString("chkUseAllServers.Caption");
		chkUseAllPackages.Text = resourceManager.GetString("chkUseAllPackages.Caption");
		btnClear.Text = resourceManager.GetString("btnClear.Caption");
		btnOK.Text = resourceManager.GetString("btnOK.Caption");
		btnCancel.Text = resourceManager.GetString("btnCancel.Caption");
		btnHelp.Text = resourceManager.GetString("btnHelp.Caption");
	}

	/// <summary>
	/// Shows the passwords for a version of the source or target package.
	/// </summary>
	public void ShowForPackage(ComparisonItem container, IPackage package, IPackageVersion version, PasswordCollection passwords)
	{
		// A null argument returns without touching the dialog, which keeps whatever state it had
		// before.
		if (null == container || null == package)
			return;

		// The package must be the container's source or target; anything else throws before any
		// field is changed.
		if (package == container.GetSourcePackage()) {
			lblCaption.Text = Strings.SourcePackageId().ToUpper();
			lblCaption2.Text = container.SourceName;
			picBox.Image = Strings.PublishedPackage;
			// packageName filters the listed passwords and is stamped on entries created by
			// typing.
			packageName = Strings.SourceIdUpper();
		} else if (package == container.GetTargetPackage()) {
			lblCaption.Text = Strings.TargetPackageId().ToUpper();
			lblCaption2.Text = container.SourceName;
			picBox.Image = Strings.SavedPackageNoOverlay;
			packageName = Strings.TargetIdUpper();
		} else {
			throw new InvalidOperationException();
		}

		currentContainerName = container.SourceName;

		identity = version;
		dialogSelection = DIALOGROW_SET_PASSWORD_AS_CHOSEN;
		currentDialogPasswords = passwords;
		// All three filter fields must be set before this call, because PopulateCboBox reads them.
		PopulateCboBox();
		SelectPassword();
	}

	/// <summary>
	/// Shows the passwords of a whole collection.
	/// </summary>
	public void ShowForCollection(PasswordCollection passwords)
	{			
		// packageName, currentContainerName and identity stay as any earlier ShowForPackage call
		// left them, and they still filter the list.
		dialogSelection = DIALOGROW_IGNORED;
		currentDialogPasswords = passwords;
		PopulateCboBox();
		SelectPassword();
	}

	private void PopulateCboBox()
	{
		cboxPasswords = currentDialogPasswords.GetPasswordsFor(packageName, currentContainerName, identity);
		currentPasswordDialogItem = null;
		cboPassword.Items.Clear();
		// currentPasswordDialogItem is already null and the text empty, so a TextChanged raised
		// here neither creates nor removes an entry.
		cboPassword.Text = null;

		foreach (PasswordEntry password in cboxPasswords) {
			PasswordItem item = new PasswordItem(password);
			cboPassword.Items.Add(item);
		}
		currentPasswordDialogItem = null;
		UpdateClearButton();
	}

	public void UpdateClearButton()
	{
		// Clear is enabled only while an entry is current.
		btnClear.Enabled = (currentPasswordDialogItem != null);
	}

	public PasswordCollection GetPasswords()
	{
		return currentDialogPasswords;
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing ) {
			if(components != null) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.panel1 = new System.Windows.Forms.Panel();
		this.picBox = new System.Windows.Forms.PictureBox();
		this.lblCaption2 = new System.Windows.Forms.Label();
		this.lblDescription = new System.Windows.Forms.Label();
		this.lblCaption = new System.Windows.Forms.Label();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnHelp = new System.Windows.Forms.Button();
		this.lblPassword = new System.Windows.Forms.Label();
		this.chkUseAllVersions = new System.Windows.Forms.CheckBox();
		this.chkUseAllServers = new System.Windows.Forms.CheckBox();
		this.btnClear = new System.Windows.Forms.Button();
		this.cboPassword = new System.Windows.Forms.ComboBox();
		this.chkUseAllPackages = new System.Windows.Forms.CheckBox();
		this.btnCancel = new System.Windows.Forms.Button();
		this.panel2 = new System.Windows.Forms.Panel();
		this.txtNote = new System.Windows.Forms.TextBox();
		this.lblNote = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.panel2.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.panel1.BackColor = Color.White;
		this.panel1.Controls.Add(this.picBox);
		this.panel1.Controls.Add(this.lblCaption2);
		this.panel1.Controls.Add(this.lblDescription);
		this.panel1.Controls.Add(this.lblCaption);
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(480, 74);
		this.panel1.TabIndex = 0;
		// 
		// picBox
		// 
		this.picBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
		this.picBox.BackColor = System.Drawing.SystemColors.Control;
		this.picBox.Location = new System.Drawing.Point(440, 16);
		this.picBox.Name = "picBox";
		this.picBox.Size = new System.Drawing.Size(32, 32);
		this.picBox.TabIndex = 3;
		this.picBox.TabStop = false;
		// 
		// lblCaption2
		// 
		this.lblCaption2.Location = new System.Drawing.Point(8, 24);
		this.lblCaption2.Name = "lblCaption2";
		this.lblCaption2.Size = new System.Drawing.Size(424, 16);
		this.lblCaption2.TabIndex = 3;
		this.lblCaption2.Text = "lblCaption2.Caption";
		// 
		// lblDescription
		// 
		this.lblDescription.Location = new System.Drawing.Point(8, 40);
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Size = new System.Drawing.Size(424, 32);
		this.lblDescription.TabIndex = 4;
		this.lblDescription.Text = "lblDescription.Caption";
		// 
		// lblCaption
		// 
		this.lblCaption.Location = new System.Drawing.Point(8, 8);
		this.lblCaption.Name = "lblCaption";
		this.lblCaption.Size = new System.Drawing.Size(424, 16);
		this.lblCaption.TabIndex = 2;
		this.lblCaption.Text = "lblCaption.Caption";
		// 
		// btnOK
		// 
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnOK.Location = new System.Drawing.Point(288, 272);
		this.btnOK.Name = "btnOK";
		this.btnOK.TabIndex = 11;
		this.btnOK.Text = "btnOK.Caption";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnHelp
		// 
		this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
		this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnHelp.Location = new System.Drawing.Point(40, 272);
		this.btnHelp.Name = "btnHelp";
		this.btnHelp.Size = new System.Drawing.Size(72, 23);
		this.btnHelp.TabIndex = 10;
		this.btnHelp.Text = "btnHelp.Caption";
		this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
		// 
		// lblPassword
		// 
		this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.lblPassword.Location = new System.Drawing.Point(0, 8);
		this.lblPassword.Name = "lblPassword";
		this.lblPassword.Size = new System.Drawing.Size(400, 16);
		this.lblPassword.TabIndex = 5;
		this.lblPassword.Text = "lblPassword.Caption";
		// 
		// chkUseAllVersions
		// 
		this.chkUseAllVersions.Location = new System.Drawing.Point(56, 144);
		this.chkUseAllVersions.Name = "chkUseAllVersions";
		this.chkUseAllVersions.Size = new System.Drawing.Size(384, 16);
		this.chkUseAllVersions.TabIndex = 8;
		this.chkUseAllVersions.Text = "chkUseAllVersions.Caption";
		this.chkUseAllVersions.CheckedChanged += new System.EventHandler(this.UI_ChkBoxChanged);
		// 
		// chkUseAllServers
		// 
		this.chkUseAllServers.Location = new System.Drawing.Point(56, 168);
		this.chkUseAllServers.Name = "chkUseAllServers";
		this.chkUseAllServers.Size = new System.Drawing.Size(384, 16);
		this.chkUseAllServers.TabIndex = 9;
		this.chkUseAllServers.Text = "chkUseAllServers.Caption";
		this.chkUseAllServers.CheckedChanged += new System.EventHandler(this.UI_ChkBoxChangedSrv);
		// 
		// btnClear
		// 
		this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
		this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnClear.Location = new System.Drawing.Point(328, 24);
		this.btnClear.Name = "btnClear";
		this.btnClear.TabIndex = 7;
		this.btnClear.Text = "btnClear.Caption";
		this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
		// 
		// cboPassword
		// 
		this.cboPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
		this.cboPassword.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.cboPassword.Location = new System.Drawing.Point(0, 24);
		this.cboPassword.Name = "cboPassword";
		this.cboPassword.Size = new System.Drawing.Size(320, 21);
		this.cboPassword.TabIndex = 6;
		this.cboPassword.DropDown += new System.EventHandler(this.Change_CboPasswordDroppedDown);
		this.cboPassword.TextChanged += new System.EventHandler(this.cboPassword_TextChanged);
		this.cboPassword.SelectedIndexChanged += new System.EventHandler(this.cboPassword_SelectedIndexChanged);
		this.cboPassword.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboPassword_DrawItem);
		this.cboPassword.SelectionChangeCommitted += new System.EventHandler(this.cboPassword_SelectionChangeCommitted);
		// 
		// chkUseAllPackages
		// 
		this.chkUseAllPackages.Location = new System.Drawing.Point(56, 192);
		this.chkUseAllPackages.Name = "chkUseAllPackages";
		this.chkUseAllPackages.Size = new System.Drawing.Size(384, 16);
		this.chkUseAllPackages.TabIndex = 10;
		this.chkUseAllPackages.Text = "chkUseAllPackages.Caption";
		this.chkUseAllPackages.CheckedChanged += new System.EventHandler(this.UI_ChkBoxChangedPkg);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.btnCancel.Location = new System.Drawing.Point(376, 272);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.TabIndex = 12;
		this.btnCancel.Text = "btnCancel.Caption";
		// 
		// panel2
		// 
		this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.panel2.Controls.Add(this.btnClear);
		this.panel2.Controls.Add(this.lblPassword);
		this.panel2.Controls.Add(this.cboPassword);
		this.panel2.Location = new System.Drawing.Point(40, 88);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(408, 56);
		this.panel2.TabIndex = 1;
		// 
		// txtNote
		// 
		this.txtNote.Location = new System.Drawing.Point(40, 232);
		this.txtNote.Name = "txtNote";
		this.txtNote.Size = new System.Drawing.Size(320, 20);
		this.txtNote.TabIndex = 14;
		this.txtNote.Text = "";
		this.txtNote.TextChanged += new System.EventHandler(this.txtNote_TextChanged);
		// 
		// lblNote
		// 
		this.lblNote.Location = new System.Drawing.Point(40, 216);
		this.lblNote.Name = "lblNote";
		this.lblNote.Size = new System.Drawing.Size(384, 16);
		this.lblNote.TabIndex = 15;
		this.lblNote.Text = "lblNote.Caption";
		// 
		// PackagePasswordForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(480, 310);
		this.Controls.Add(this.lblNote);
		this.Controls.Add(this.txtNote);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.chkUseAllPackages);
		this.Controls.Add(this.chkUseAllServers);
		this.Controls.Add(this.chkUseAllVersions);
		this.Controls.Add(this.btnHelp);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.panel1);
		this.Name = "PackagePasswordForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "PackagePasswordForm";
		this.panel1.ResumeLayout(false);
		this.panel2.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	private void cboPassword_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		UpdateClearButton();
	}

	/// <summary>
	/// Example: with no current item, typing "a" creates an entry for "a", inserts it at index 0
	/// and makes it current; typing "b" then sets that same entry to "ab" instead of adding
	/// another.
	/// </summary>
	private void cboPassword_TextChanged(object sender, System.EventArgs e)
	{
		if (ignoreChangesCounter > 0) {
			ignoreChangesCounter -= 1;
			return;
		}
		
		if (currentPasswordDialogItem == null && cboPassword.Text != null && cboPassword.Text.Length > 0) {
			// sounds like the user actually wants to enter a new password.

			PasswordEntry p = new PasswordEntry();
			p.SetPackageName(packageName);
			p.SetPackage(currentContainerName);
			// Reads identity.VersionId, so identity has to have been set by ShowForPackage.
			p.SetIdentity(identity.VersionId);
			p.SetRowAll(chkUseAllVersions.Checked);
			p.SetServerAll(chkUseAllServers.Checked);
			p.SetPackageAll(chkUseAllPackages.Checked);
			p.SetPassword(cboPassword.Text);
			// The entry goes into both lists: addedPasswords for OK, and cboxPasswords so it
			// belongs to the shown set.
			addedPasswords.Add(p);
			cboxPasswords.Add(p);

			// It is inserted at index 0 so that the next line can pick it up as the current item.
			cboPassword.Items.Insert(0, new PasswordItem(p));

			currentPasswordDialogItem = (PasswordItem)cboPassword.Items[0];

			UpdateClearButton();

		} else if (currentPasswordDialogItem != null) {
			if (cboPassword.Text != null && cboPassword.Text.Length > 0) {
				currentPasswordDialogItem.GetPassword().SetPassword(cboPassword.Text);
			} else {
				// can't just keep this Password object in the combo boxes, if there is no text there...
				SetRemoveCurrentPassword(1);
			}
		}

		UpdateClearButton();
	}

	private PasswordEntry GetPasswordItem(int index)
	{
		return GetPasswordItem(cboPassword.Items[index]);
	}

	/// <summary>
	/// Every combo item is expected to be a PasswordItem; any other object makes the cast throw.
	/// </summary>
	private PasswordEntry GetPasswordItem(object item)
	{
		PasswordItem pwItem = (PasswordItem)item;
		return pwItem.GetPassword();
	}

	private void cboPassword_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
	{
		// The index is -1 when there is no item to draw.
		if (e.Index == ListBox.NoMatches) {
			return;
		}

		PasswordEntry password = GetPasswordItem(e.Index);
		string title = string.Empty;
		if (password == newPasswordEntry) {
			title = password.GetPackage();
		} else {
			// One star per password character, e.g. "abc" gives "***", which Note.Format then
			// combines with the note, or with Note.Default when the note is empty.
			for (int i = 0; i < password.GetPassword().Length; ++i) {
				title += "*";
			}
			string note;
			if (password.GetPasswordNote() != null && password.GetPasswordNote().Length > 0) {
				note = password.GetPasswordNote();
			} else {
				note = resourceManager.GetString("Note.Default");
			}
			title = string.Format(resourceManager.GetString("Note.Format"), title, note);
		}

		Brush textColour = SystemBrushes.WindowText;
		// The background is painted first, then the focus rectangle, then the text, so the text
		// ends up on top.
		if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
			e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
			textColour = SystemBrushes.HighlightText;
		} else {
			e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
		}

		if ((e.State & DrawItemState.Focus) == DrawItemState.Focus) {
			ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds);
		}

		e.Graphics.DrawString(title, Size6Fonts.GetNormalFont(), textColour, e.Bounds);
	}

	private void btnClear_Click(object sender, System.EventArgs e)
	{
		SetRemoveCurrentPassword(0);
	}

	private void SetCheckBoxFromPassword(PasswordEntry password)
	{
		if (password != null) {
			// These assignments still fire the check box handlers and their cascade, so a true
			// ServerAll or PackageAll also ticks the versions box; the callers raise the counter
			// to stop write-back.
			chkUseAllVersions.Checked = password.GetRowAll();
			chkUseAllServers.Checked = password.GetServerAll();
			chkUseAllPackages.Checked = password.GetPackageAll();
			txtNote.Text = password.GetPasswordNote();
		} else {
			chkUseAllVersions.Checked = false;
			chkUseAllPackages.Checked = false;
			chkUseAllServers.Checked = false;
			txtNote.Text = string.Empty;
		}
	}

	private void btnOK_Click(object sender, System.EventArgs e)
	{
		// Setting DialogResult closes the modal form with OK.
		DialogResult = DialogResult.OK;

		// This is the 'Add these' bit
		foreach (PasswordEntry password in addedPasswords) {
			currentDialogPasswords.Add(password);
		}

		// This is the 'Remove these' bit
		foreach (PasswordEntry password in removedPasswords) {
			currentDialogPasswords.Remove(password);
		}
	}

	private void cboPassword_SelectionChangeCommitted(object sender, System.EventArgs e)
	{
		if (cboPassword.SelectedItem == comboNewItem) {
			currentPasswordDialogItem = null;

			// The counter stops the handlers from writing the loaded values into the newly
			// selected entry.
			ignoreALdatabaseChangesCounter += 1;
			SetCheckBoxFromPassword(null);
			ignoreALdatabaseChangesCounter -= 1;

		} else {
			currentPasswordDialogItem = (PasswordItem)cboPassword.SelectedItem;

			ignoreALdatabaseChangesCounter += 1;
			SetCheckBoxFromPassword(GetPasswordItem(currentPasswordDialogItem));
			ignoreALdatabaseChangesCounter -= 1;
		}
	}

	private void UI_ChkBoxChanged(object sender, System.EventArgs e)
	{
		// only apply changes in the UI to the current password.
		if (currentPasswordDialogItem != null && ignoreALdatabaseChangesCounter == 0) {
			GetPasswordItem(currentPasswordDialogItem).SetRowAll(chkUseAllVersions.Checked);
		}
		// Unticking versions also unticks servers and packages; their handlers then write false
		// into the current entry when the counter is zero.
		if (!chkUseAllVersions.Checked) {
			chkUseAllServers.Checked = false;
			chkUseAllPackages.Checked = false;
		}
	}

	private void UI_ChkBoxChangedSrv(object sender, System.EventArgs e)
	{
		if (currentPasswordDialogItem != null && ignoreALdatabaseChangesCounter == 0) {
			GetPasswordItem(currentPasswordDialogItem).SetServerAll(chkUseAllServers.Checked);
		}
		// Ticking servers also ticks versions, which fires UI_ChkBoxChanged.
		if (chkUseAllServers.Checked) {
			chkUseAllVersions.Checked = true;
		}
	}

	private void UI_ChkBoxChangedPkg(object sender, System.EventArgs e)
	{
		if (currentPasswordDialogItem != null && ignoreALdatabaseChangesCounter == 0) {
			GetPasswordItem(currentPasswordDialogItem).SetPackageAll(chkUseAllPackages.Checked);
		}
		// Ticking packages also ticks versions, in the same way as the servers box.
		if (chkUseAllPackages.Checked) {
			chkUseAllVersions.Checked = true;
		}
	}

	private void txtNote_TextChanged(object sender, System.EventArgs e)
	{
		if (currentPasswordDialogItem != null && ignoreALdatabaseChangesCounter == 0) {
			GetPasswordItem(currentPasswordDialogItem).SetPasswordNote(txtNote.Text);
		}
	}

	private void Change_CboPasswordDroppedDown(object sender, System.EventArgs e)
	{
		// The current item's password is copied from the edit text, then the same object is
		// assigned back to its index so the list shows the updated entry.
		for (int i = 0; i < cboPassword.Items.Count; ++i) {
			if (cboPassword.Items[i] == currentPasswordDialogItem) {
				currentPasswordDialogItem.GetPassword().SetPassword(cboPassword.Text);
				cboPassword.Items[i] = currentPasswordDialogItem;
			}
		}
	}

	private void btnHelp_Click(object sender, System.EventArgs e)
	{
		ComparisonApp.ShowHelp(this);
	}

	/// <summary>
	/// PasswordItem wraps a password entry for the ComboBox, which takes its text from ToString().
	/// </summary>
	private class PasswordItem
	{
		private PasswordEntry password;

		public PasswordItem(PasswordEntry password)
		{
			this.password = password;
		}

		public PasswordEntry GetPassword()
		{
			return password;
		}

		/// <summary>
		/// The plain password becomes the item text; the list draws stars and the edit part masks
		/// characters.
		/// </summary>
		public override string ToString()
		{
			return password.GetPassword();
		}
	}
}
