using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLCompare.UI;

[Serializable]
internal class WindowSettings
{
	#region Fields
	private Point location = Point.Empty;
	private Size size = Size.Empty;
	private FormWindowState windowState = FormWindowState.Maximized;

	private ToolbarSettings objectToolbar = new ToolbarSettings();
	private ToolbarSettings statusToolbar = new ToolbarSettings();
	private ToolbarSettings sql2005ObjectToolbar = new ToolbarSettings();
	#endregion

	#region constructor
	/// <summary>
	/// Status, object and SQL 2005 object toolbars take dock columns 0, 1 and 2, so a fresh layout
	/// places them side by side in that order.
	/// </summary>
	public WindowSettings()
	{
		this.statusToolbar.DockColumn = 0;
		this.objectToolbar.DockColumn = 1;
		this.sql2005ObjectToolbar.DockColumn = 2;
	}
	#endregion

	#region Instance Methods
	public void Save(string registryKey)
	{
		RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKey);
		key.SetValue("Width",  size.Width);
		key.SetValue("Height", size.Height);
		key.SetValue("X",      location.X);
		key.SetValue("Y",      location.Y);
		key.SetValue("State",  (int)this.windowState);
		key.Close();

		// Each toolbar gets its own subkey under the window key, and Load reads back from these
		// same names.
		this.statusToolbar.Save(registryKey + "\\StatusToolbar");
		this.objectToolbar.Save(registryKey + "\\ObjectToolbar");
		this.sql2005ObjectToolbar.Save(registryKey + "\\SQL2005ObjectToobar");
	}
	#endregion

	#region Static Methods
	public static WindowSettings Load(string registryKey)
	{
		WindowSettings position = new WindowSettings();

		RegistryKey rKey = Registry.CurrentUser.OpenSubKey(registryKey);
		// When nothing has been saved yet, the window opens maximized with empty size and
		// location, and the toolbars use their constructor defaults.
		if(rKey == null)
		{
			return position;
		}
		// Size and location are only set once all four numbers have been read. So a missing
		// coordinate leaves both at their empty defaults, while a bad "State" still keeps the size
		// and location.
		try
		{
			int Width  = (int)rKey.GetValue("Width");
			int Height = (int)rKey.GetValue("Height");	
			int X      = (int)rKey.GetValue("X");	
			int Y      = (int)rKey.GetValue("Y");
			position.WindowSize = new Size(Width, Height);
			position.WindowLocation = new Point(X, Y);
			position.WindowState = (FormWindowState)(rKey.GetValue("State"));
		}
		catch {}
		rKey.Close();
		// The toolbar subkey names must match the ones written in Save character for character, or
		// saved layouts are never found again.
		position.objectToolbar = ToolbarSettings.Load(registryKey + "\\ObjectToolbar");
		position.statusToolbar = ToolbarSettings.Load(registryKey + "\\StatusToolbar");
		position.sql2005ObjectToolbar = ToolbarSettings.Load(registryKey + "\\SQL2005ObjectToobar");

		return position;
	}
	#endregion

	#region Properties
	public Point WindowLocation
	{
		get {return this.location;}
		set{this.location = value;}
	}

	public Size WindowSize
	{
		get {return this.size;}
		set{this.size = value;}
	}

	public FormWindowState WindowState
	{
		get {return this.windowState;}
		set{this.windowState = value;}
	}

	public ToolbarSettings ObjectToolbar
	{
		get{return this.objectToolbar;}
		set{this.objectToolbar = value;}
	}

	public ToolbarSettings StatusToolbar
	{
		get{return this.statusToolbar;}
		set{this.statusToolbar = value;}
	}

	public ToolbarSettings Sql2005ObjectToolbar
	{
		get {return this.sql2005ObjectToolbar;}
		set{this.sql2005ObjectToolbar = value;}
	}
	#endregion
}

[Serializable]
internal class ToolbarSettings
{
	/// <summary>
	/// These defaults apply whenever no saved value can be read: visible, dock style 2, row 2.
	/// </summary>
	public bool Visible = true;
	public int DockStyle = 2;
	public int DockColumn = 0;
	public int DockRow = 2;

	public void Save(string registryKey)
	{
		RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKey);
		key.SetValue("Visible", Visible);
		key.SetValue("DockStyle", DockStyle);
		key.SetValue("DockColumn", DockColumn);
		key.SetValue("DockRow", DockRow);
		key.Close();
	}

	public static ToolbarSettings Load(string registryKey)
	{
		ToolbarSettings toolbarStatus = new ToolbarSettings();
		toolbarStatus.Visible = true;

		RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKey);
		if(key != null)
		{
			// Any missing or mistyped value stops the reads at that point. Fields read before it
			// keep the loaded values and the rest keep their defaults.
			try
			{
				// Registry.SetValue stores a bool as its text form ("True" or "False"), so it is
				// converted here rather than cast. The int values come back as DWORDs and can be
				// cast directly.
				toolbarStatus.Visible = Convert.ToBoolean(key.GetValue("Visible"));
				toolbarStatus.DockStyle = (int)key.GetValue("DockStyle");
				toolbarStatus.DockColumn = (int)key.GetValue("DockColumn");
				toolbarStatus.DockRow = (int)key.GetValue("DockRow");
			}
			catch {}
			key.Close();
		}
		return toolbarStatus;
	}
}

internal class UiHelper
{		
	private const int HH_HELP_CONTEXT = 0x0F;

	#region shlwapi Win32 DLL Imports (for shortening paths)
	[DllImport("shlwapi")]
	public static extern bool PathCompactPathEx(StringBuilder strOut, string strIn, int maxLength, int dwFlags);
	#endregion
	#region hhctrl Win32 Dll Imports
	[DllImport("hhctrl.ocx")]
	private static extern int HtmlHelp (int hwndCaller, string pszFile, int uCommand, int dwData);
	[DllImport("hhctrl.ocx")]
	private static extern int HtmlHelp	(int hwndCaller, string pszFile, int uCommand, string pszData);
	#endregion
	#region user32.dll
	[DllImport("user32.dll")]
	private static extern int GetDesktopWindow(	);

	#endregion
	public static void ShowDefaultHelp() 
	{
		ShowHelp((HelpTopic)60);
	}

	// get helpfile location
	private static string HelpFile
	{
		get
		{
			// A culture such as "de-DE" is reduced to "de", and the help file is then looked for
			// in the "de" folder under the startup path. If it is not there, the copy in the
			// startup folder is used.
			string currentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			int hyphenIndex = currentCulture.IndexOf("-");
			if(hyphenIndex >= 0)
			{
				currentCulture = currentCulture.Substring(0, hyphenIndex);
			}
			string localisedHelpFolder = Application.StartupPath + "\\" + currentCulture + "\\SQLBundle.chm";
			if(File.Exists(localisedHelpFolder))
			{
				return localisedHelpFolder;
			}
			else
			{
				return Application.StartupPath + "\\SQLBundle.chm";
			}
		}
	} 
		
	// Use Html Workshop API to show a help topic
	public static void ShowHelp(HelpTopic helpTopic)
	{
		int HelpTopicId = (int)helpTopic;
		// The desktop window owns the help window, so it does not close or minimise along with any
		// application form.
		UiHelper.HtmlHelp (GetDesktopWindow(), HelpFile, HH_HELP_CONTEXT, HelpTopicId);
	}

	// Show a MessageBox
	public static void ShowError(string strError)
	{
		MessageBox.Show(strError, ProductInfo.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
	}	

	/// <summary>
	/// Produces text such as "Table - Customers" from the singular type name and the object name.
	/// </summary>
	public static string DescribeDifference(Difference difference)
	{
		return string.Format("{0} - {1}", UiHelper.GetObjectTypeName(difference.DatabaseObjectType), difference.Name);
	}

	public static string DescribeDatabase(Database database)
	{
		return string.Format("{0}.{1}", database.ConnectionProperties.ServerName, database.ConnectionProperties.DatabaseName);
	}

	/// <summary>
	/// Differences keep the order of the source collection. An empty result means nothing passed
	/// the filter.
	/// </summary>
	public static ArrayList GetFilteredDifferences(Differences differences)
	{
		ArrayList arrayList =new ArrayList();
		foreach (Difference difference in differences)
		{
			if  (UiHelper.MatchesFilter(difference))
			{
				arrayList.Add(difference);
			}
		}
		return arrayList;		
	}

	public static bool MatchesFilter(Difference difference)
	{
		// The non-short-circuit '&' means both IsShown checks always run. A difference passes only
		// when both its object type and its difference kind are shown.
		if (CompareSession.Instance.IsShown(difference.DatabaseObjectType) & CompareSession.Instance.IsShown(difference.Type))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Returns null when no difference passes the filter, including when the collection is empty.
	/// </summary>
	public static Difference FindFirstMatchingDifference(Differences Differences)
	{
		foreach (Difference difference in Differences)
		{
			if  (UiHelper.MatchesFilter(difference))
			{
				return difference;
			}
		}
		return null;	
	}

	/// <summary>
	/// The array is a snapshot and lines up index for index with DifferenceCollection. It does not
	/// follow later changes to the selection.
	/// </summary>
	public static bool[] GetSelectionStates()
	{			
		bool[] Data = new bool[CompareSession.Instance.Differences.Count];
		for(int i=0; i<CompareSession.Instance.Differences.Count; i++)
		{
			Data[i] = CompareSession.Instance.Differences[i].Selected;
		}
		return Data;
	}

	/// <summary>
	/// New ConnectionProperties objects are built so that editing the clone's connections leaves
	/// the original project alone. Only the fields copied here carry over.
	/// </summary>
	public static Project CloneProject(Project project)
	{
		Project projectClone = new Project();
		
		//Setup connection details for both databases		
		ConnectionProperties cp1 = new ConnectionProperties();
		cp1.DatabaseName      = project.ConnectionProperties1.DatabaseName;
		cp1.UserName          = project.ConnectionProperties1.UserName;
		cp1.ServerName        = project.ConnectionProperties1.ServerName;
		cp1.IntegratedSecurity = project.ConnectionProperties1.IntegratedSecurity;
		cp1.Password          = project.ConnectionProperties1.Password;

		ConnectionProperties cp2 = new ConnectionProperties();
		cp2.DatabaseName      = project.ConnectionProperties2.DatabaseName;
		cp2.UserName          = project.ConnectionProperties2.UserName;
		cp2.ServerName        = project.ConnectionProperties2.ServerName;
		cp2.IntegratedSecurity = project.ConnectionProperties2.IntegratedSecurity;
		cp2.Password          = project.ConnectionProperties2.Password;

		projectClone.ConnectionProperties1 = cp1;
		projectClone.ConnectionProperties2 = cp2;
		projectClone.Database1FileName = project.Database1FileName;
		projectClone.Database2FileName = project.Database2FileName;
		projectClone.FileName = project.FileName;

		return projectClone;
	}

	/// <summary>
	/// Shows the success notice, which closes itself after the timeout. The user's choice to hide
	/// it in future is stored back on the session.
	/// </summary>
	public static void ShowComparisonResult()
	{
		if(CompareSession.Instance.ShowComparedSuccesfullyDialog)
		{
			string sMessage = ResourceStrings.Get(RESOURCES.COMPARED_SUCCESSFULLY,
				CompareSession.Instance.NameA,
				CompareSession.Instance.NameB);
			MessageDialog frmDialogSynchronize= new MessageDialog();
			frmDialogSynchronize.MessageToDisplay = sMessage;
			frmDialogSynchronize.AutoCloseTimeout = 30;
			frmDialogSynchronize.ShowDialog(CompareSession.Instance);

			// user can turn this on/off
			CompareSession.Instance.ShowComparedSuccesfullyDialog = !frmDialogSynchronize.DoNotShowAgain;
			frmDialogSynchronize.Dispose();
			// EndStep runs only when the dialog was actually shown.
			CompareSession.Instance.EndStep();
		}
	}

	/// <summary>
	/// Works like ShowComparisonResult but with a longer timeout before the dialog closes itself.
	/// </summary>
	public static void ShowOptionsChanged()
	{
		if(CompareSession.Instance.ShowOptionsChangedDialog)
		{

			string sMessage = ResourceStrings.Get(RESOURCES.OPTIONS_CHANGED);
			MessageDialog dialog = new MessageDialog();
			dialog.MessageToDisplay = sMessage;
			dialog.AutoCloseTimeout = 70;
			dialog.ShowDialog(CompareSession.Instance);

			// user can turn this on/off
			CompareSession.Instance.ShowOptionsChangedDialog = !dialog.DoNotShowAgain;
			dialog.Dispose();
			CompareSession.Instance.EndStep();
		}
	}

	/// <summary>
	/// Numbers start at 1, so 0 never stands for a difference type.
	/// </summary>
	public static int GetDifferenceTypeIndex(DifferenceType diffType)
	{
		switch(diffType)
		{
			case DifferenceType.Different:
				return 1;
			case DifferenceType.OnlyIn1:
				return 2;
			case DifferenceType.OnlyIn2:
				return 3;
			case DifferenceType.Equal:
				return 4;
			default:
				throw new ArgumentException("Unknown DifferenceType", diffType.ToString());
		}
	}

	public static string GetDifferenceTypeLabel(DifferenceType diffType)
	{
		switch(diffType)
		{
			case DifferenceType.Different:
				return ResourceStrings.Get(RESOURCES.TYPE_DIFFERENT);
			case DifferenceType.OnlyIn1:
				return ResourceStrings.Get(RESOURCES.TYPE_MISSING);
			case DifferenceType.OnlyIn2:
				return ResourceStrings.Get(RESOURCES.TYPE_ADDITIONAL);
			case DifferenceType.Equal:
				return ResourceStrings.Get(RESOURCES.TYPE_IDENTICAL);
			default:
				throw new ArgumentException("Unknown DifferenceType", diffType.ToString());
		}
	}

	/// <summary>
	/// The returned numbers follow no order of the enum. Together they cover 1 to 28 with each
	/// number used once, so changing one means moving the type that already has that number.
	/// </summary>
	public static int GetObjectTypeIndex(ObjectType objectType)
	{
		switch(objectType)
		{
			case ObjectType.Table:
				return 1;
			case ObjectType.View:
				return 2;
			case ObjectType.StoredProcedure:
				return 3;
			case ObjectType.Trigger:
				return 23;
			case ObjectType.User:
				return 5;
			case ObjectType.Role:
				return 6;
			case ObjectType.Schema:
				return 7;
			case ObjectType.Rule:
				return 13;
			case ObjectType.Default:
				return 8;
			case ObjectType.UDT:
				return 9;
			case ObjectType.Function:
				return 4;
			case ObjectType.Catalog:
				return 27;
			case ObjectType.Assembly:
				return 10;
			case ObjectType.Synonym:
				return 28;
			case ObjectType.XmlSchemaCollection:
				return 19;
			case ObjectType.MessageType:
				return 14;
			case ObjectType.Contract:
				return 11;
			case ObjectType.Queue:
				return 15;
			case ObjectType.Service:
				return 17;
			case ObjectType.Route:
				return 16;
			case ObjectType.EventNotification:
				return 12;
			case ObjectType.PartitionScheme:
				return 25;
			case ObjectType.PartitionFunction:
				return 24;
			case ObjectType.Index:
				return 26;
			case ObjectType.Certificate:
				return 22;
			case ObjectType.SymmetricKey:
				return 21;
			case ObjectType.AsymmetricKey:
				return 20;
			case ObjectType.ServiceBinding:
				return 18;
			default:
				throw new ArgumentException("Unknown object type", objectType.ToString());
		}
	}

	public static string GetObjectTypePluralName(ObjectType objectType)
	{
		switch(objectType)
		{
			case ObjectType.Table:
				return ResourceStrings.Get(RESOURCES.TYPE_TABLES);
			case ObjectType.View:
				return ResourceStrings.Get(RESOURCES.TYPE_VIEWS);
			case ObjectType.StoredProcedure:
				return ResourceStrings.Get(RESOURCES.TYPE_STORED_PROCEDURES);
			case ObjectType.Trigger:
				return ResourceStrings.Get(RESOURCES.TYPE_DDL_TRIGGERS);
			case ObjectType.User:
				return ResourceStrings.Get(RESOURCES.TYPE_USERS);
			case ObjectType.Role:
				return ResourceStrings.Get(RESOURCES.TYPE_ROLES);
			case ObjectType.Schema:
				return ResourceStrings.Get(RESOURCES.TYPE_SCHEMAS);
			case ObjectType.Rule:
				return ResourceStrings.Get(RESOURCES.TYPE_RULES);
			case ObjectType.Default:
				return ResourceStrings.Get(RESOURCES.TYPE_DEFAULTS);
			case ObjectType.UDT:
				return ResourceStrings.Get(RESOURCES.TYPE_UDTS);
			case ObjectType.Function:
				return ResourceStrings.Get(RESOURCES.TYPE_FUNCTIONS);
			case ObjectType.Catalog:
				return ResourceStrings.Get(RESOURCES.TYPE_CATALOGS);
			case ObjectType.Assembly:
				return ResourceStrings.Get(RESOURCES.TYPE_ASSEMBLIES);
			case ObjectType.Synonym:
				return ResourceStrings.Get(RESOURCES.TYPE_SYNONYMS);
			case ObjectType.XmlSchemaCollection:
				return ResourceStrings.Get(RESOURCES.TYPE_XML_SCHEMA_COLLECTIONS);
			case ObjectType.MessageType:
				return ResourceStrings.Get(RESOURCES.TYPE_MESSAGE_TYPES);
			case ObjectType.Contract:
				return ResourceStrings.Get(RESOURCES.TYPE_CONTRACTS);
			case ObjectType.Queue:
				return ResourceStrings.Get(RESOURCES.TYPE_QUEUES);
			case ObjectType.Service:
				return ResourceStrings.Get(RESOURCES.TYPE_SERVICES);
			case ObjectType.Route:
				return ResourceStrings.Get(RESOURCES.TYPE_ROUTES);
			case ObjectType.EventNotification:
				return ResourceStrings.Get(RESOURCES.TYPE_EVENT_NOTIFICATIONS);
			case ObjectType.PartitionScheme:
				return ResourceStrings.Get(RESOURCES.TYPE_PARTITION_SCHEMES);
			case ObjectType.PartitionFunction:
				return ResourceStrings.Get(RESOURCES.TYPE_PARTITION_FUNCTIONS);
			case ObjectType.Index:
				return ResourceStrings.Get(RESOURCES.TYPE_INDEXES);
			case ObjectType.Certificate:
				return ResourceStrings.Get(RESOURCES.TYPE_CERTIFICATES);
			case ObjectType.SymmetricKey:
				return ResourceStrings.Get(RESOURCES.TYPE_SYMMETRIC_KEYS);
			case ObjectType.AsymmetricKey:
				return ResourceStrings.Get(RESOURCES.TYPE_ASYMMETRIC_KEYS);
			case ObjectType.ServiceBinding:
				return ResourceStrings.Get(RESOURCES.TYPE_SERVICE_BINDINGS);
			default:
				throw new ArgumentException("Unknown object type", objectType.ToString());
		}
	}

	public static string GetObjectTypeDisplayName(ObjectType objectType)
	{
		string typeText = GetObjectTypePluralName(objectType);
		// Capacity and maximum capacity both equal the source length. Removing characters only
		// shrinks the text, so the builder never needs to grow past its limit.
		StringBuilder sb = new StringBuilder(typeText.Length, typeText.Length);
		for (int i = 0; i < typeText.Length; i++)
		{
			// '&' marks a mnemonic in Windows Forms captions. Removing every one turns "&Tables"
			// into "Tables" for plain display. A doubled "&&" loses both characters.
			if (typeText[i] != '&')
			{
				sb.Append(typeText[i]);
			}
		}
		return sb.ToString();
	}

	public static string GetObjectTypeName(ObjectType objectType)
	{
		switch(objectType)
		{
			case ObjectType.Table:
				return ResourceStrings.Get(RESOURCES.TYPE_TABLE);
			case ObjectType.View:
				return ResourceStrings.Get(RESOURCES.TYPE_VIEW);
			case ObjectType.StoredProcedure:
				return ResourceStrings.Get(RESOURCES.TYPE_STORED_PROCEDURE);
			case ObjectType.Trigger:
				return ResourceStrings.Get(RESOURCES.TYPE_DDL_TRIGGER);
			case ObjectType.User:
				return ResourceStrings.Get(RESOURCES.TYPE_USER);
			case ObjectType.Role:
				return ResourceStrings.Get(RESOURCES.TYPE_ROLE);
			case ObjectType.Schema:
				return ResourceStrings.Get(RESOURCES.TYPE_SCHEMA);
			case ObjectType.Rule:
				return ResourceStrings.Get(RESOURCES.TYPE_RULE);
			case ObjectType.Default:
				return ResourceStrings.Get(RESOURCES.TYPE_DEFAULT);
			case ObjectType.UDT:
				return ResourceStrings.Get(RESOURCES.TYPE_UDT);
			case ObjectType.Function:
				return ResourceStrings.Get(RESOURCES.TYPE_FUNCTION);
			case ObjectType.Catalog:
				return ResourceStrings.Get(RESOURCES.TYPE_CATALOG);
			case ObjectType.Assembly:
				return ResourceStrings.Get(RESOURCES.TYPE_ASSEMBLY);
			case ObjectType.Synonym:
				return ResourceStrings.Get(RESOURCES.TYPE_SYNONYM);
			case ObjectType.XmlSchemaCollection:
				return ResourceStrings.Get(RESOURCES.TYPE_XML_SCHEMA_COLLECTION);
			case ObjectType.MessageType:
				return ResourceStrings.Get(RESOURCES.TYPE_MESSAGE_TYPE);
			case ObjectType.Contract:
				return ResourceStrings.Get(RESOURCES.TYPE_CONTRACT);
			case ObjectType.Queue:
				return ResourceStrings.Get(RESOURCES.TYPE_QUEUE);
			case ObjectType.Service:
				return ResourceStrings.Get(RESOURCES.TYPE_SERVICE);
			case ObjectType.Route:
				return ResourceStrings.Get(RESOURCES.TYPE_ROUTE);
			case ObjectType.EventNotification:
				return ResourceStrings.Get(RESOURCES.TYPE_EVENT_NOTIFICATION);
			case ObjectType.PartitionScheme:
				return ResourceStrings.Get(RESOURCES.TYPE_PARTITION_SCHEME);
			case ObjectType.PartitionFunction:
				return ResourceStrings.Get(RESOURCES.TYPE_PARTITION_FUNCTION);
			case ObjectType.Index:
				return ResourceStrings.Get(RESOURCES.TYPE_INDEX);
			case ObjectType.Certificate:
				return ResourceStrings.Get(RESOURCES.TYPE_CERTIFICATE);
			case ObjectType.SymmetricKey:
				return ResourceStrings.Get(RESOURCES.TYPE_SYMMETRIC_KEY);
			case ObjectType.AsymmetricKey:
				return ResourceStrings.Get(RESOURCES.TYPE_ASYMMETRIC_KEY);
			case ObjectType.ServiceBinding:
				return ResourceStrings.Get(RESOURCES.TYPE_SERVICE_BINDING);
			default:
				throw new ArgumentException("Unknown object type", objectType.ToString());
		}
	}

	/// <summary>
	/// Every object type needs a matching embedded png. A new enum member without a case here
	/// throws ArgumentException.
	/// </summary>
	public static Image GetObjectTypeImage(ObjectType objectType)
	{
		switch(objectType)
		{
			case ObjectType.Table:
				return LoadImage("Tables");
			case ObjectType.View:
				return LoadImage("Views");
			case ObjectType.StoredProcedure:
				return LoadImage("StoredProcedures");
			case ObjectType.User:
				return LoadImage("Users");
			case ObjectType.Role:
				return LoadImage("Roles");
			case ObjectType.Rule:
				return LoadImage("Rules");
			case ObjectType.Default:
				return LoadImage("Defaults");
			case ObjectType.UDT:
				return LoadImage("UserDefinedTypes");
			case ObjectType.Function:
				return LoadImage("Functions");
			case ObjectType.Catalog:
				return LoadImage("FullTextCatalogs");
			case ObjectType.Assembly:
				return LoadImage("Assemblies");
            case ObjectType.AsymmetricKey:
                return LoadImage("AsymmetricKeys");
            case ObjectType.Certificate:
                return LoadImage("Certificates");
            case ObjectType.Contract:
                return LoadImage("Contracts");
            case ObjectType.Trigger:
                return LoadImage("DdlTriggers");    
            case ObjectType.EventNotification:
                return LoadImage("EventNotifications");
            case ObjectType.Index:
                return LoadImage("Indexes");
            case ObjectType.MessageType:
                return LoadImage("MessageTypes");
            case ObjectType.PartitionFunction:
                return LoadImage("PartitionFunctions");
            case ObjectType.PartitionScheme:
                return LoadImage("PartitionSchemes");
            case ObjectType.Queue:
                return LoadImage("Queues");
            case ObjectType.Route:
                return LoadImage("Routes");
            case ObjectType.Schema:
                return LoadImage("Schemas");
            case ObjectType.Service:
                return LoadImage("Services");
            case ObjectType.ServiceBinding:
                return LoadImage("ServiceBindings");
            case ObjectType.SymmetricKey:
                return LoadImage("SymmetricKeys");
            case ObjectType.Synonym:
                return LoadImage("Synonyms");
            case ObjectType.XmlSchemaCollection:
                return LoadImage("XmlSchemaCollections");
			default:
				throw new ArgumentException("Unknown object type", objectType.ToString());
		}
	}

	public static Image GetDifferenceTypeImage(DifferenceType diffType)
	{
		switch( diffType )
		{
			case DifferenceType.Different:
				return LoadImage("NotEquals");
			case DifferenceType.OnlyIn1:
				return LoadImage("RightArrow");
			case DifferenceType.OnlyIn2:
				return LoadImage("LeftArrow");
			case DifferenceType.Equal:
				return LoadImage("Equals");
			default:
				throw new ArgumentException("Unknown DifferenceType", diffType.ToString());
		}
	}

	/// <summary>
	/// The name becomes an embedded resource path, so "Tables" resolves to
	/// ZalriLio.SQLCompare.UI.Images.Tables.png in this assembly.
	/// </summary>
	public static Image LoadImage(string imageName)
	{
		string resName = string.Format("ZalriLio.SQLCompare.UI.Images.{0}.png", imageName);
		return ResourceImageCache.ForExecutingAssembly().GetImage(resName);
	}

	public static void WriteEventLog(string source, string eventText, System.Diagnostics.EventLogEntryType eventLogType)
	{
		// Failures to write, for example when the event source cannot be used, are swallowed, so
		// logging never interrupts the caller.
		try
		{
			EventLog.WriteEntry(source, eventText, eventLogType);
		}
		catch
		{
			// If we don't have permissions to write to the event log, just ignore
		}
	}
}

internal class ImageTextCell : GridCell
{
	private Image image;
	private string text;
	/// <summary>
	/// The text is passed to the base cell as well. Paint draws DisplayText, while Caption returns
	/// the text given here.
	/// </summary>
	public ImageTextCell(Image image, string text) : base(text)
	{
		this.image = image;
		this.text = text;
	}

	//Paint the contents of a cell
	public override void Paint(Graphics graphics, System.Drawing.Rectangle rect)
	{
		// Figure out the x of the text
		int textx = this.image.Width + 12;

		// Draw the image
		graphics.DrawImage(this.Image, rect.X + 4, rect.Y + 2);
		// The text rectangle keeps the full cell height so that centring it vertically lines it up
		// with the middle of the row.
		RectangleF textRectF = new RectangleF(rect.X + textx, rect.Y, rect.Width - textx, rect.Height);
		
		StringFormat stringFormat = new StringFormat();
		stringFormat.LineAlignment = StringAlignment.Center;
		// Text that does not fit stays on one line and ends in an ellipsis, so it never wraps into
		// the next row.
		stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
		stringFormat.Trimming = StringTrimming.EllipsisCharacter;
		graphics.DrawString(this.DisplayText, this.Font, this.TextBrush, textRectF, stringFormat);
	}

	#region Properties
	public Image Image
	{
		get{return this.image;}
	}

	public string Caption
	{
		get{return this.text;}
	}

	#endregion
}
