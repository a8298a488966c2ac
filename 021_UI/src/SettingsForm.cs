/*
 * Lets the user edit the current project's schema and data comparison option flags in a dialog.
 * The constructor copies both flag sets from CurrentProject into working fields, and each list
 * shows every available option as a checked or unchecked item depending on whether its bits are
 * set there. The Default button resets only the tab being shown, then refills that list from the
 * working field. OK rebuilds both flag sets from the checked items, adds fixed flags, and writes
 * them back to CurrentProject only when they differ, which OptionsChanged then reports. Hovering
 * over a list item shows that option's help text as the tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ActiproSoftware.TabStripPanel;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLPackager.UI;

/// <summary>
/// Lets the user choose the schema and data comparison options
/// </summary>
internal class SettingsForm : Form
{
    /// <summary>
    /// Holds one option of either kind as a boxed value, so the same class can fill both lists;
    /// ToString supplies the text the list shows, and each cast property is meant only for the kind
    /// of option the item was built with.
    /// </summary>
    private class OptionItem
    {
        private object option;
        private string description;
        private string helpText;

        public OptionItem(Options option, string description, string helpText)
        {
            this.option = option;
            this.description = description;
            this.helpText = helpText;             
        }

        public OptionItem(SqlOptions option, string description, string helpText)
        {
            this.option = option;
            this.description = description;
            this.helpText = helpText;  
        }

        public string HelpText
        {
            get { return this.helpText; }
        }

        public override string ToString()
        {
            return description;
        }

        public Options CompareOption
        {
            get { return (Options) option; }
        }

        public SqlOptions DataCompareOption
        {
            get { return (SqlOptions)option; }
        }
    }

    /// <summary>
    /// Values that buttonDefault_Click loads into the working copies; they reach CurrentProject
    /// only if OK is then pressed.
    /// </summary>
    private const Options DefaultCompareOptions = (Options)343598039050L;
    private const SqlOptions DefaultDataCompareOptions = (SqlOptions)14;

    private Button buttonOk;
    private Button buttonCancel;
    private IContainer components;
    private ToolTip toolTip;
    private CheckedListBox checkedListBoxSchema;
    private Button buttonDefault;
    private FitTabStripPanel fitTabStripPanelOptions;
    private CheckedListBox checkedListBoxData;
    private ImageList imageList1;

    /// <summary>
    /// Set only by buttonOk_Click and read through OptionsChanged.
    /// </summary>
    private bool optionsChanged = false;
    private Options compareOptions;
    private SqlOptions dataCompareOptions;
    /// <summary>
    /// Index of the item whose help text is in the tooltip, or -1 for none; the MouseMove handlers
    /// compare against it so the tooltip is only reset when the pointer reaches a different item.
    /// </summary>
    private int toolTipOldItem;
    private int toolTipOldItemDataCompare;

    public SettingsForm()
    {
        InitializeComponent();
        optionsChanged = false;
        // The working copies must be set before the lists are filled, because the populate methods
        // read them to decide which boxes start checked.
        compareOptions = CurrentProject.SchemaOptions;
        dataCompareOptions = CurrentProject.DataOptions;
        toolTipOldItem = -1;
        PopulateSchemaCheckBoxList();
        toolTipOldItemDataCompare = -1;
        PopulateDataCheckBoxList();
        // Index 0 is the Schema tab and 1 the Data tab, matching the order of the items added in
        // InitializeComponent and the indices tested in buttonDefault_Click.
        fitTabStripPanelOptions.SelectedIndex = 0;
    }
    
    protected override void Dispose(bool disposing)
    {
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
        // Returning true marks F1 as handled so it goes no further.
        if (keyData == Keys.F1)
        {
            HelpUtilities.ShowHelpTopic(HelpTopic.Options);
            return (true);
        }

        return (base.ProcessDialogKey(keyData));
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ResourceManager resources = new ResourceManager(typeof(SettingsForm));
        this.buttonOk = new Button();
        this.buttonCancel = new Button();
        this.toolTip = new ToolTip(this.components);
        this.checkedListBoxSchema = new CheckedListBox();
        this.checkedListBoxData = new CheckedListBox();
        this.buttonDefault = new Button();
        this.fitTabStripPanelOptions = new FitTabStripPanel();
        this.imageList1 = new ImageList(this.components);
        this.SuspendLayout();
        // 
        // buttonOk
        // 
        this.buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
        this.buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
        this.buttonOk.Anchor = (AnchorStyles)resources.GetObject("buttonOk.Anchor");
        this.buttonOk.BackgroundImage = (Image)resources.GetObject("buttonOk.BackgroundImage");
        this.buttonOk.Dock = (DockStyle)resources.GetObject("buttonOk.Dock");
        this.buttonOk.Enabled = (bool)resources.GetObject("buttonOk.Enabled");
        this.buttonOk.FlatStyle = (FlatStyle)resources.GetObject("buttonOk.FlatStyle");
        this.buttonOk.Font = (Font)resources.GetObject("buttonOk.Font");
        this.buttonOk.Image = (Image)resources.GetObject("buttonOk.Image");
        this.buttonOk.ImageAlign = (ContentAlignment)resources.GetObject("buttonOk.ImageAlign");
        this.buttonOk.ImageIndex = (int)resources.GetObject("buttonOk.ImageIndex");
        this.buttonOk.ImeMode = (ImeMode)resources.GetObject("buttonOk.ImeMode");
        this.buttonOk.Location = (Point)resources.GetObject("buttonOk.Location");
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.RightToLeft = (RightToLeft)resources.GetObject("buttonOk.RightToLeft");
        this.buttonOk.Size = (Size)resources.GetObject("buttonOk.Size");
        this.buttonOk.TabIndex = (int)resources.GetObject("buttonOk.TabIndex");
        this.buttonOk.Text = resources.GetString("buttonOk.Text");
        this.buttonOk.TextAlign = (ContentAlignment)resources.GetObject("buttonOk.TextAlign");
        this.toolTip.SetToolTip(this.buttonOk, resources.GetString("buttonOk.ToolTip"));
        this.buttonOk.Visible = (bool)resources.GetObject("buttonOk.Visible");
        this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
        this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
        this.buttonCancel.Anchor = (AnchorStyles)resources.GetObject("buttonCancel.Anchor");
        this.buttonCancel.BackgroundImage = (Image)resources.GetObject("buttonCancel.BackgroundImage");
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Dock = (DockStyle)resources.GetObject("buttonCancel.Dock");
        this.buttonCancel.Enabled = (bool)resources.GetObject("buttonCancel.Enabled");
        this.buttonCancel.FlatStyle = (FlatStyle)resources.GetObject("buttonCancel.FlatStyle");
        this.buttonCancel.Font = (Font)resources.GetObject("buttonCancel.Font");
        this.buttonCancel.Image = (Image)resources.GetObject("buttonCancel.Image");
        this.buttonCancel.ImageAlign = (ContentAlignment)resources.GetObject("buttonCancel.ImageAlign");
        this.buttonCancel.ImageIndex = (int)resources.GetObject("buttonCancel.ImageIndex");
        this.buttonCancel.ImeMode = (ImeMode)resources.GetObject("buttonCancel.ImeMode");
        this.buttonCancel.Location = (Point)resources.GetObject("buttonCancel.Location");
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.RightToLeft = (RightToLeft)resources.GetObject("buttonCancel.RightToLeft");
        this.buttonCancel.Size = (Size)resources.GetObject("buttonCancel.Size");
        this.buttonCancel.TabIndex = (int)resources.GetObject("buttonCancel.TabIndex");
        this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
        this.buttonCancel.TextAlign = (ContentAlignment)resources.GetObject("buttonCancel.TextAlign");
        this.toolTip.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
        this.buttonCancel.Visible = (bool)resources.GetObject("buttonCancel.Visible");
        // 
        // checkedListBoxSchema
        // 
        this.checkedListBoxSchema.AccessibleDescription = resources.GetString("checkedListBoxSchema.AccessibleDescription");
        this.checkedListBoxSchema.AccessibleName = resources.GetString("checkedListBoxSchema.AccessibleName");
        this.checkedListBoxSchema.Anchor = (AnchorStyles)resources.GetObject("checkedListBoxSchema.Anchor");
        this.checkedListBoxSchema.BackgroundImage = (Image)resources.GetObject("checkedListBoxSchema.BackgroundImage");
        this.checkedListBoxSchema.CheckOnClick = true;
        this.checkedListBoxSchema.ColumnWidth = (int)resources.GetObject("checkedListBoxSchema.ColumnWidth");
        this.checkedListBoxSchema.Dock = (DockStyle)resources.GetObject("checkedListBoxSchema.Dock");
        this.checkedListBoxSchema.Enabled = (bool)resources.GetObject("checkedListBoxSchema.Enabled");
        this.checkedListBoxSchema.Font = (Font)resources.GetObject("checkedListBoxSchema.Font");
        this.checkedListBoxSchema.HorizontalExtent = (int)resources.GetObject("checkedListBoxSchema.HorizontalExtent");
        this.checkedListBoxSchema.HorizontalScrollbar = (bool)resources.GetObject("checkedListBoxSchema.HorizontalScrollbar");
        this.checkedListBoxSchema.ImeMode = (ImeMode)resources.GetObject("checkedListBoxSchema.ImeMode");
        this.checkedListBoxSchema.IntegralHeight = (bool)resources.GetObject("checkedListBoxSchema.IntegralHeight");
        this.checkedListBoxSchema.Location = (Point)resources.GetObject("checkedListBoxSchema.Location");
        this.checkedListBoxSchema.Name = "checkedListBoxSchema";
        this.checkedListBoxSchema.RightToLeft = (RightToLeft)resources.GetObject("checkedListBoxSchema.RightToLeft");
        this.checkedListBoxSchema.ScrollAlwaysVisible = (bool)resources.GetObject("checkedListBoxSchema.ScrollAlwaysVisible");
        this.checkedListBoxSchema.Size = (Size)resources.GetObject("checkedListBoxSchema.Size");
        this.checkedListBoxSchema.TabIndex = (int)resources.GetObject("checkedListBoxSchema.TabIndex");
        this.checkedListBoxSchema.ThreeDCheckBoxes = true;
        this.toolTip.SetToolTip(this.checkedListBoxSchema, resources.GetString("checkedListBoxSchema.ToolTip"));
        this.checkedListBoxSchema.Visible = (bool)resources.GetObject("checkedListBoxSchema.Visible");
        this.checkedListBoxSchema.MouseMove += new MouseEventHandler(this.checkedListBoxSchema_MouseMove);
        // 
        // checkedListBoxData
        // 
        this.checkedListBoxData.AccessibleDescription = resources.GetString("checkedListBoxData.AccessibleDescription");
        this.checkedListBoxData.AccessibleName = resources.GetString("checkedListBoxData.AccessibleName");
        this.checkedListBoxData.Anchor = (AnchorStyles)resources.GetObject("checkedListBoxData.Anchor");
        this.checkedListBoxData.BackgroundImage = (Image)resources.GetObject("checkedListBoxData.BackgroundImage");
        this.checkedListBoxData.CheckOnClick = true;
        this.checkedListBoxData.ColumnWidth = (int)resources.GetObject("checkedListBoxData.ColumnWidth");
        this.checkedListBoxData.Dock = (DockStyle)resources.GetObject("checkedListBoxData.Dock");
        this.checkedListBoxData.Enabled = (bool)resources.GetObject("checkedListBoxData.Enabled");
        this.checkedListBoxData.Font = (Font)resources.GetObject("checkedListBoxData.Font");
        this.checkedListBoxData.HorizontalExtent = (int)resources.GetObject("checkedListBoxData.HorizontalExtent");
        this.checkedListBoxData.HorizontalScrollbar = (bool)resources.GetObject("checkedListBoxData.HorizontalScrollbar");
        this.checkedListBoxData.ImeMode = (ImeMode)resources.GetObject("checkedListBoxData.ImeMode");
        this.checkedListBoxData.IntegralHeight = (bool)resources.GetObject("checkedListBoxData.IntegralHeight");
        this.checkedListBoxData.Location = (Point)resources.GetObject("checkedListBoxData.Location");
        this.checkedListBoxData.Name = "checkedListBoxData";
        this.checkedListBoxData.RightToLeft = (RightToLeft)resources.GetObject("checkedListBoxData.RightToLeft");
        this.checkedListBoxData.ScrollAlwaysVisible = (bool)resources.GetObject("checkedListBoxData.ScrollAlwaysVisible");
        this.checkedListBoxData.Size = (Size)resources.GetObject("checkedListBoxData.Size");
        this.checkedListBoxData.TabIndex = (int)resources.GetObject("checkedListBoxData.TabIndex");
        this.checkedListBoxData.ThreeDCheckBoxes = true;
        this.toolTip.SetToolTip(this.checkedListBoxData, resources.GetString("checkedListBoxData.ToolTip"));
        this.checkedListBoxData.Visible = (bool)resources.GetObject("checkedListBoxData.Visible");
        this.checkedListBoxData.MouseMove += new MouseEventHandler(this.checkedListBoxData_MouseMove);
        // 
        // buttonDefault
        // 
        this.buttonDefault.AccessibleDescription = resources.GetString("buttonDefault.AccessibleDescription");
        this.buttonDefault.AccessibleName = resources.GetString("buttonDefault.AccessibleName");
        this.buttonDefault.Anchor = (AnchorStyles)resources.GetObject("buttonDefault.Anchor");
        this.buttonDefault.BackgroundImage = (Image)resources.GetObject("buttonDefault.BackgroundImage");
        this.buttonDefault.Dock = (DockStyle)resources.GetObject("buttonDefault.Dock");
        this.buttonDefault.Enabled = (bool)resources.GetObject("buttonDefault.Enabled");
        this.buttonDefault.FlatStyle = (FlatStyle)resources.GetObject("buttonDefault.FlatStyle");
        this.buttonDefault.Font = (Font)resources.GetObject("buttonDefault.Font");
        this.buttonDefault.Image = (Image)resources.GetObject("buttonDefault.Image");
        this.buttonDefault.ImageAlign = (ContentAlignment)resources.GetObject("buttonDefault.ImageAlign");
        this.buttonDefault.ImageIndex = (int)resources.GetObject("buttonDefault.ImageIndex");
        this.buttonDefault.ImeMode = (ImeMode)resources.GetObject("buttonDefault.ImeMode");
        this.buttonDefault.Location = (Point)resources.GetObject("buttonDefault.Location");
        this.buttonDefault.Name = "buttonDefault";
        this.buttonDefault.RightToLeft = (RightToLeft)resources.GetObject("buttonDefault.RightToLeft");
        this.buttonDefault.Size = (Size)resources.GetObject("buttonDefault.Size");
        this.buttonDefault.TabIndex = (int)resources.GetObject("buttonDefault.TabIndex");
        this.buttonDefault.Text = resources.GetString("buttonDefault.Text");
        this.buttonDefault.TextAlign = (ContentAlignment)resources.GetObject("buttonDefault.TextAlign");
        this.toolTip.SetToolTip(this.buttonDefault, resources.GetString("buttonDefault.ToolTip"));
        this.buttonDefault.Visible = (bool)resources.GetObject("buttonDefault.Visible");
        this.buttonDefault.Click += new EventHandler(this.buttonDefault_Click);
        // 
        // fitTabStripPanelOptions
        // 
        this.fitTabStripPanelOptions.AccessibleDescription = resources.GetString("fitTabStripPanelOptions.AccessibleDescription");
        this.fitTabStripPanelOptions.AccessibleName = resources.GetString("fitTabStripPanelOptions.AccessibleName");
        this.fitTabStripPanelOptions.Anchor = (AnchorStyles)resources.GetObject("fitTabStripPanelOptions.Anchor");
        this.fitTabStripPanelOptions.BackgroundImage = (Image)resources.GetObject("fitTabStripPanelOptions.BackgroundImage");
        this.fitTabStripPanelOptions.Dock = (DockStyle)resources.GetObject("fitTabStripPanelOptions.Dock");
        this.fitTabStripPanelOptions.Enabled = (bool)resources.GetObject("fitTabStripPanelOptions.Enabled");
        this.fitTabStripPanelOptions.Font = (Font)resources.GetObject("fitTabStripPanelOptions.Font");
        this.fitTabStripPanelOptions.ImageList = this.imageList1;
        this.fitTabStripPanelOptions.ImeMode = (ImeMode)resources.GetObject("fitTabStripPanelOptions.ImeMode");
        this.fitTabStripPanelOptions.Items.AddRange(new TabStripPanelItem[] {
            new TabStripPanelItem("Schema", 3, null, this.checkedListBoxSchema),
            new TabStripPanelItem("Data", 4, null, this.checkedListBoxData)});
        this.fitTabStripPanelOptions.Location = (Point)resources.GetObject("fitTabStripPanelOptions.Location");
        this.fitTabStripPanelOptions.Name = "fitTabStripPanelOptions";
        this.fitTabStripPanelOptions.RightToLeft = (RightToLeft)resources.GetObject("fitTabStripPanelOptions.RightToLeft");
        this.fitTabStripPanelOptions.Size = (Size)resources.GetObject("fitTabStripPanelOptions.Size");
        this.fitTabStripPanelOptions.TabBorderDarkColor = SystemColors.ControlDarkDark;
        this.fitTabStripPanelOptions.TabIndex = (int)resources.GetObject("fitTabStripPanelOptions.TabIndex");
        this.fitTabStripPanelOptions.TabStop = false;
        this.toolTip.SetToolTip(this.fitTabStripPanelOptions, resources.GetString("fitTabStripPanelOptions.ToolTip"));
        this.fitTabStripPanelOptions.Visible = (bool)resources.GetObject("fitTabStripPanelOptions.Visible");
        // 
        // imageList1
        // 
        this.imageList1.ImageSize = (Size)resources.GetObject("imageList1.ImageSize");
        this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
        this.imageList1.TransparentColor = Color.Transparent;
        // 
        // SettingsForm
        // 
        this.AcceptButton = this.buttonOk;
        this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        this.AccessibleName = resources.GetString("$this.AccessibleName");
        this.AutoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
        this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
        this.AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
        this.AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
        this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
        this.CancelButton = this.buttonCancel;
        this.ClientSize = (Size)resources.GetObject("$this.ClientSize");
        this.Controls.Add(this.checkedListBoxData);
        this.Controls.Add(this.checkedListBoxSchema);
        this.Controls.Add(this.fitTabStripPanelOptions);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.buttonDefault);
        this.Enabled = (bool)resources.GetObject("$this.Enabled");
        this.Font = (Font)resources.GetObject("$this.Font");
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Icon = (Icon)resources.GetObject("$this.Icon");
        this.ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
        this.Location = (Point)resources.GetObject("$this.Location");
        this.MaximizeBox = false;
        this.MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
        this.MinimizeBox = false;
        this.MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
        this.Name = "OptionsForm";
        this.RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
        this.ShowInTaskbar = false;
        this.StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
        this.Text = resources.GetString("$this.Text");
        this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Populate the check box control with options available to set for compare
    /// </summary>
    private void PopulateSchemaCheckBoxList()
    {
        // Cleared first so that refilling after Default replaces the items instead of adding
        // duplicates.
        checkedListBoxSchema.Items.Clear();
        foreach (Options option in Database.GetAvailableOptions())
        {
            string description = OptionInfo.GetOptionDescription(option);
            string helpText = OptionInfo.GetOptionHelpText(option);
            // An item starts checked when any of its bits are set in compareOptions.
            bool check = ((compareOptions & option) != 0);
            OptionItem ow = new OptionItem(option, description, helpText);
            checkedListBoxSchema.Items.Add(ow, check);
        }
    }

    /// <summary>
    /// Populate the checkbox control with options available to set for data compare
    /// </summary>
    private void PopulateDataCheckBoxList()
    {
        // Filled between BeginUpdate and EndUpdate, so that the list is drawn again whole: Mono
        // leaves the last item's old box on screen when it is cleared and filled again.
        checkedListBoxData.BeginUpdate();
        checkedListBoxData.Items.Clear();
        foreach (SqlOptions option in SqlProvider.GetAvailableOptions())
        {
            string description = OptionInfo.GetOptionDescription(option);
            string helpText = OptionInfo.GetOptionHelpText(option);
            bool check = ((dataCompareOptions & option) != 0);
            OptionItem ow = new OptionItem(option, description, helpText);
            checkedListBoxData.Items.Add(ow, check);
        }
        checkedListBoxData.EndUpdate();
    }

    /// <summary>
    /// switch back to defaults
    /// </summary>
    private void buttonDefault_Click(object sender, System.EventArgs e)
    {
        // Only the tab on view is reset; the other tab's boxes and working field keep the user's
        // edits.
        if (fitTabStripPanelOptions.SelectedIndex == 0)
        {
            compareOptions = DefaultCompareOptions;
            PopulateSchemaCheckBoxList();
        } else if (fitTabStripPanelOptions.SelectedIndex == 1) {
            dataCompareOptions = DefaultDataCompareOptions;
            PopulateDataCheckBoxList();
        }
    }

    /// <summary>
    /// Starts from zero and ORs in the flag of each checked item, so with nothing checked it
    /// returns zero and bits not offered in the list are dropped.
    /// </summary>
    private Options ReadSchemaCheckBoxes() {
        Options newCompareOptions = (Options)0;
        for (int i = 0; i < checkedListBoxSchema.Items.Count; i++) {
            bool check = checkedListBoxSchema.GetItemChecked(i);
            if (check) {
                OptionItem ow = (OptionItem) checkedListBoxSchema.Items[i];
                Options option = (Options) ow.CompareOption;
                newCompareOptions = newCompareOptions | option;
            }
        }
        return newCompareOptions;
    }

    /// <summary>
    /// Same approach as ReadSchemaCheckBoxes, but over the data list.
    /// </summary>
    private SqlOptions ReadDataCheckBoxes() {
        SqlOptions newSqlOptions = (SqlOptions)0;
        for (int i = 0; i < checkedListBoxData.Items.Count; i++)
        {
            bool check = checkedListBoxData.GetItemChecked(i);
            if (check)
            {
                OptionItem ow = (OptionItem)checkedListBoxData.Items[i];
                SqlOptions option = (SqlOptions)ow.DataCompareOption;
                newSqlOptions = newSqlOptions | option;
            } 
        }

        //Ignore differences in IDENTITY seed/increment.
        newSqlOptions = newSqlOptions | SqlOptions.IgnoreIdentitySeedIncrementDifferences;
        return newSqlOptions;                            
    }

    /// <summary>
    /// OK, write back the options if changed
    /// </summary>
    private void buttonOk_Click(object sender, System.EventArgs e)
    {
        // DontPrompt and RunAtClientSide are added whatever the user checked, so the values
        // compared with the project always carry them.
        compareOptions = this.ReadSchemaCheckBoxes() | Options.DontPrompt;
        dataCompareOptions = this.ReadDataCheckBoxes() | SqlOptions.RunAtClientSide;
        // The project is written only when a set differs; otherwise, and on Cancel, which never
        // reaches this handler, optionsChanged stays false.
        if (CurrentProject.SchemaOptions != compareOptions || 
            CurrentProject.DataOptions !=dataCompareOptions)
        {
            optionsChanged = true;
            CurrentProject.SchemaOptions = compareOptions;
            CurrentProject.DataOptions = dataCompareOptions;
        }
        // DialogResult is set before Close so that the caller of ShowDialog receives OK.
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// compute and set the current toolTip text.
    /// </summary>
    private void checkedListBoxSchema_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // IndexFromPoint gives -1 when the pointer is over no item, which takes the else branch
        // and clears the tooltip.
        int newItem = checkedListBoxSchema.IndexFromPoint(e.X, e.Y);
        if (newItem != toolTipOldItem)
        {
            toolTipOldItem = newItem;
            if (newItem >= 0)
            {
                OptionItem ow = (OptionItem)checkedListBoxSchema.Items[toolTipOldItem];
                toolTip.SetToolTip(checkedListBoxSchema, ow.HelpText);
            }
            else
            {
                toolTip.SetToolTip(checkedListBoxSchema, null);
            }
        }		
    }

    /// <summary>
    /// compute and set the current toolTip text for data compare
    /// </summary>
    private void checkedListBoxData_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Uses its own tracker, so moving between the two lists does not leave a stale index
        // behind.
        int newItem = checkedListBoxData.IndexFromPoint(e.X, e.Y);
        if (newItem != toolTipOldItemDataCompare)
        {
            toolTipOldItemDataCompare = newItem;
            if (newItem >= 0)
            {
                OptionItem ow = (OptionItem)checkedListBoxData.Items[toolTipOldItemDataCompare];
                toolTip.SetToolTip(checkedListBoxData, ow.HelpText);
            }
            else
            {
                toolTip.SetToolTip(checkedListBoxData, null);
            }
        }		
    }

    /// <summary>
    /// True if the options were changed when the dialog was confirmed.
    /// </summary>
    public bool OptionsChanged {
        // True only after OK changed at least one of the two flag sets in CurrentProject.
        get {
            return optionsChanged;
        }
    }
}
