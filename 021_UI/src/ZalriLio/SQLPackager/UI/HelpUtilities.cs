/*
 * Static helpers for the packager's Windows Forms screens. They open the compiled HTML help
 * through hhctrl and report exceptions in message boxes, with the icon chosen by exception type;
 * plain errors also go to the Windows event log. They save text files after asking before
 * overwriting, run a script save inside the shared progress dialog, and map difference and object
 * types to sort ranks, localized names and embedded PNG images. Help requests go through
 * HelpFilePath to pick a language folder, ShowError calls LogException only for error-level
 * exceptions, and object images are loaded through LoadImage into the per-assembly
 * ImageResourceCache.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using ZalriLio.SQLPackager.Common;
using System.Diagnostics;
using ZalriLio.SQLCompare.Engine;
using System.Drawing;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using DifferenceType = ZalriLio.SQLPackager.Common.DifferenceType;

namespace ZalriLio.SQLPackager.UI
{
	internal partial class HelpUtilities
	{
		#region [ Functions ]
		/// <summary>
		/// Shlwapi call that writes into pszOut a copy of pszSrc shortened with an ellipsis to fit
		/// cchMax characters, so pszOut needs a capacity of at least cchMax including the
		/// terminator.
		/// </summary>
		[DllImport("shlwapi", EntryPoint = "PathCompactPathEx")]
		public static extern bool PathCompactPathEx(StringBuilder pszOut, string pszSrc, int cchMax, int dwFlags);

		/// <summary>
		/// Overload for HtmlHelp commands whose last argument is a string.
		/// </summary>
		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelp")]
		private static extern int HtmlHelp(int hwndCaller, string pszFile, int uCommand, string dwData);

		/// <summary>
		/// Overload for commands whose last argument is a number; ShowHelpTopic uses it to pass a
		/// context id.
		/// </summary>
		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelp")]
		private static extern int HtmlHelp(int hwndCaller, string pszFile, int uCommand, int dwData);

		/// <summary>
		/// Its handle is passed to HtmlHelp as the owner of the help window.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
		private static extern int GetDesktopWindow();

		/// <summary>
		/// Wraps one save of an execution block so it can be passed to ProgressDialog.Run as the
		/// running operation; progress reaches listeners only through the Status handler.
		/// </summary>
		public class ScriptSaveOperation : ICancellable
		{
			private ZalriLio.SQL.Shared.ExecutionBlock executionBlock;
			private string fileName;
			private ZalriLio.SQL.Shared.EncodingType encodingType;
			private StatusEventHandler status;

			/// <summary>
			/// Only stores its arguments; nothing is written to disk until RunWithProgress runs.
			/// </summary>
			public ScriptSaveOperation(ZalriLio.SQL.Shared.ExecutionBlock executionBlock, string fileName, ZalriLio.SQL.Shared.EncodingType encType)
			{
				this.executionBlock = executionBlock;
				this.fileName = fileName;
				encodingType = encType;
			}

			/// <summary>
			/// With no handler attached, status updates are dropped silently.
			/// </summary>
			private void OnStatus(StatusEventArgs e)
			{
				if (status != null)
				{
					status(this, e);
				}
			}

			public void CancelOperation()
			{
			}

			/// <summary>
			/// The setter assigns rather than combines, so setting it replaces any earlier handler.
			/// </summary>
			public StatusEventHandler Status
			{
				get
				{
					return status;
				}
				set
				{
					status = value;
				}
			}

			/// <summary>
			/// Uses the project's shared progress dialog. A cancellation is rethrown as
			/// PackagerExceptionInformation, so ShowError shows it with the information icon and
			/// does not log it; any other exception propagates unchanged.
			/// </summary>
			public void RunWithProgress()
			{
				ProgressDialog oProgressDialog = CurrentProject.MyProgDlg;
				try
				{
					// The four texts are set before Run so the dialog has its wording for every
					// state it may show.
					oProgressDialog.StartedText = Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.SAVING_SCRIPT);
					oProgressDialog.ProgressText = Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.PERCENTAGE_SAVED);
					oProgressDialog.CancellingText = Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.CANCELLING_SAVE);
					oProgressDialog.CanceledText = Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.SAVE_CANCELLED);

					oProgressDialog.Run(this, delegate()
						{
							// Progress is only reported as 0 before the save and 100 after it, so
							// the percentage jumps straight from start to finish.
							OnStatus(new StatusEventArgs(Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.SAVING_SCRIPT_2), 0));
							executionBlock.SaveToFile(fileName, encodingType);
							OnStatus(new StatusEventArgs(Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.SCRIPT_SAVED_2), 100));
						});
				}
				catch (ZalriLio.SQL.Shared.OperationCancelledException ex)
				{
					throw new PackagerExceptionInformation(oProgressDialog.CanceledText, ex);
				}
				finally
				{
					// In the finally block, so the shared dialog is hidden after success,
					// cancellation or failure alike.
					oProgressDialog.HideNow();
				}
			}
		}

		public static void ShowHelp()
		{
			HelpUtilities.ShowHelpTopic(HelpTopic.Contents);
		}

		public static void ShowHelpTopic(HelpTopic topic)
		{
			try
			{
				// The HelpTopic value is passed as the numeric context id, so each enum member's
				// value must match a map id in the help file. The HtmlHelp return value is
				// ignored.
				HelpUtilities.HtmlHelp(HelpUtilities.GetDesktopWindow(), HelpUtilities.HelpFilePath, 15, (int)topic);	// HH_HELP_CONTEXT = 15
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				// The help viewer is part of Windows; elsewhere F1 says so instead of ending the program.
				HelpUtilities.ShowError(new PackagerExceptionInformation(Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.HELP_MISSING), ex));
			}
		}

		/// <summary>
		/// Picks a help file by UI language. For example, with culture "de-DE" it looks for
		/// StartupPath\de\SQLBundle.chm first.
		/// </summary>
		private static string HelpFilePath
		{
			get
			{
				string strCultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

				// Get the primary language name (e.g. 'en-GB' becomes 'en')
				int i = strCultureName.IndexOf("-");
				// A name without a dash, such as "fr", is kept whole.
				if (i >= 0)
					strCultureName = strCultureName.Substring(0, i);

				// Build up the path to the help file, based on the language name
				string strHelpFile = Application.StartupPath + @"\" + strCultureName + @"\SQLBundle.chm";
				// The fallback path is returned without checking that it exists.
				if (!System.IO.File.Exists(strHelpFile))
					// If the help file doesnt exist, then just use the default one in the current directory
					strHelpFile = Application.StartupPath + @"\SQLBundle.chm";

				// Return the help file, ready for use
				return strHelpFile;
			}
		}

		/// <summary>
		/// A null title makes the message box use the product name.
		/// </summary>
		public static void ShowError(System.Exception ex)
		{
			HelpUtilities.ShowError(ex, null);
		}

		/// <summary>
		/// Nothing is shown for a null exception or a PackagerExceptionInvisible. The type checks
		/// use "is", so subclasses of the warning or information exceptions get the same icon as
		/// their base.
		/// </summary>
		public static void ShowError(System.Exception ex, string title)
		{
			if ((ex != null) && !(ex is PackagerExceptionInvisible))
			{

				// If they havent supplied a message title, then just get the default one
				string strMessageTitle;

				if (title == null)
					strMessageTitle = AppInfo.ProductName;
				else
					strMessageTitle = title;

				// Check the exception type.  If its just a warning, show it as a warning, information show it
				// as such and everything exception else show it as an error
				MessageBoxIcon messageIcon;
				if (ex is PackagerExceptionWarning)
					messageIcon = MessageBoxIcon.Warning;
				else if (ex is PackagerExceptionInformation)
					messageIcon = MessageBoxIcon.Information;
				else
				{
					messageIcon = MessageBoxIcon.Error;
					// Only error-level exceptions reach the event log; warnings and information
					// messages are just shown.
					HelpUtilities.LogException(ex);
				}

				// And display in a simple message box
				MessageBox.Show(ex.Message, strMessageTitle, MessageBoxButtons.OK, messageIcon);
			}
		}

		public static string TemplatesPath
		{
			get
			{
				// Gives <program folder>\SQL Packager Code Templates\C#\ with a trailing separator, so
				// callers can add file names straight on. The templates ship beside this assembly, as
				// beside the command line's; the process may have been started by another program.
				return Path.Combine(Path.GetDirectoryName(typeof(HelpUtilities).Assembly.Location), Path.Combine("SQL Packager Code Templates\\", "C#\\"));
			}
		}

		/// <summary>
		/// If the file exists, the user is asked first. Any answer but Yes returns without writing,
		/// and the caller is not told. Otherwise the old file is deleted and the text is written
		/// through File.CreateText, which uses UTF-8.
		/// </summary>
		public static void SaveTextFile(string path, string text)
		{
			if (File.Exists(path))
			{
				string lsMessage;
				DialogResult ldrMessageResponse;


				// Warn the user that this file already exists and ask them to confirm if they want
				// to overwrite it. This is also what happens when the save dialog is set to
				// prompt for overwrite when saving.
				lsMessage = Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.FILE_EXISTS);
				ldrMessageResponse = MessageBox.Show(lsMessage, AppInfo.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				// Any answer other than Yes, including closing the box, counts as a refusal.
				if ((ldrMessageResponse != DialogResult.Yes))
				{
					return;
				}

				// And remove the file that is already there
				System.IO.File.Delete(path);
			}

			var o = System.IO.File.CreateText(path);
			try
			{
				o.Write(text);
			}
			finally
			{
				// Closing in finally releases the file handle even when Write throws.
				o.Close();
			}
		}

		/// <summary>
		/// Creates a new ResourceManager on every access and reads the form icon from
		/// PackageWizardForm's resources, so each call loads it afresh rather than from a cache.
		/// </summary>
		public static Icon WizardIcon
		{
			get
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PackageWizardForm));
				return (Icon)resources.GetObject("$this.Icon");
			}
		}

		public static Image WizardHeaderImage
		{
			get
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PackageWizardForm));
				// GetObject returns null for a missing entry, and the cast lets that null through
				// to the caller.
				return (Image)resources.GetObject("Wizard.HeaderImage");
			}
		}

		/// <summary>
		/// Skipped for a null exception and on platforms other than Win32NT; the entry holds the
		/// message, a CRLF, then the stack trace.
		/// </summary>
		public static void LogException(System.Exception ex)
		{
			if ((ex != null) && (Environment.OSVersion.Platform == PlatformID.Win32NT))
			{
				HelpUtilities.WriteEventLog(AppInfo.ProductName, ex.Message + "\r\n" + ex.StackTrace, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Any failure, such as a missing event source or lacking rights, is swallowed, so logging
		/// never throws back into ShowError.
		/// </summary>
		public static void WriteEventLog(string ApplicationName, string ErrorMessage, EventLogEntryType EventType)
		{
			try
			{
				EventLog.WriteEntry(ApplicationName, ErrorMessage, EventType);
			}
			catch
			{
			}
		}

		/// <summary>
		/// It checks no key code: whatever key event it is attached to marks the event handled and
		/// opens the Contents topic.
		/// </summary>
		public static void HandleHelpKey(object sender, KeyEventArgs e)
		{
			if ((e != null))
			{
				e.Handled = true;
				HelpUtilities.ShowHelp();
			}
		}

		/// <summary>
		/// Ascending rank puts Alter before Create, then Drop, with Equal last. Any other value
		/// throws, and the value's text becomes the exception's ParamName because that is
		/// ArgumentException's second argument.
		/// </summary>
		public static int GetDifferenceSortOrder(DifferenceType differenceType)
		{
			switch (differenceType)
			{
				case DifferenceType.Alter: 
					return 1;
				case DifferenceType.Create: 
					return 2;
				case DifferenceType.Drop: 
					return 3;
				case DifferenceType.Equal: 
					return 4;
				default:
					throw new ArgumentException("Unknown DifferenceType", differenceType.ToString());
			}
		}

		/// <summary>
		/// Covers the same four values as GetDifferenceSortOrder, so a new DifferenceType needs a
		/// case in both.
		/// </summary>
		public static string GetDifferenceTypeName(DifferenceType differenceType)
		{
			switch (differenceType)
			{
				case DifferenceType.Alter: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_ALTER);
				case DifferenceType.Create: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_CREATE);
				case DifferenceType.Drop: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_DROP);
				case DifferenceType.Equal: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_EQUAL);
				default:
					throw new ArgumentException("Unknown DifferenceType", differenceType.ToString());
			}
		}

		/// <summary>
		/// Ranks run from 1 for Table to 28 for XmlSchemaCollection. A new ObjectType member needs
		/// a case here, in GetObjectTypeName and in GetObjectTypeImage, or all three throw
		/// ArgumentException for it.
		/// </summary>
		public static int GetObjectTypeSortOrder(ObjectType objectType)
		{
			switch (objectType)
			{
				case ObjectType.Table: 
					return 1;
				case ObjectType.View: 
					return 2;
				case ObjectType.StoredProcedure: 
					return 3;
				case ObjectType.User: 
					return 4;
				case ObjectType.Role: 
					return 5;
				case ObjectType.Rule: 
					return 6;
				case ObjectType.Default: 
					return 7;
				case ObjectType.UDT: 
					return 8;
				case ObjectType.Function: 
					return 9;
				case ObjectType.Catalog: 
					return 10;
				case ObjectType.Assembly: 
					return 11;
				case ObjectType.AsymmetricKey: 
					return 12;
				case ObjectType.Certificate: 
					return 13;
				case ObjectType.Contract: 
					return 14;
				case ObjectType.Trigger: 
					return 15;
				case ObjectType.EventNotification: 
					return 16;
				case ObjectType.Index: 
					return 17;
				case ObjectType.MessageType: 
					return 18;
				case ObjectType.PartitionFunction: 
					return 19;
				case ObjectType.PartitionScheme: 
					return 20;
				case ObjectType.Queue: 
					return 21;
				case ObjectType.Route: 
					return 22;
				case ObjectType.Schema: 
					return 23;
				case ObjectType.Service: 
					return 24;
				case ObjectType.ServiceBinding: 
					return 25;
				case ObjectType.SymmetricKey: 
					return 26;
				case ObjectType.Synonym: 
					return 27;
				case ObjectType.XmlSchemaCollection: 
					return 28;
				default:
					throw new ArgumentException("Unknown object type", objectType.ToString());
			}
		}

		public static string GetObjectTypeName(ObjectType objectType)
		{
			switch (objectType)
			{
				case ObjectType.Table: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_TABLE);
				case ObjectType.View: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_VIEW);
				case ObjectType.StoredProcedure: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_STORED_PROCEDURE);
				case ObjectType.User: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_USER);
				case ObjectType.Role: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_ROLE);
				case ObjectType.Rule: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_RULE);
				case ObjectType.Default: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_DEFAULT);
				case ObjectType.UDT: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_UDT);
				case ObjectType.Function: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_FUNCTION);
				case ObjectType.Catalog: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_CATALOG);
				case ObjectType.Assembly: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_ASSEMBLY);
				case ObjectType.AsymmetricKey: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_ASYMMETRIC_KEY);
				case ObjectType.Certificate: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_CERTIFICATE);
				case ObjectType.Contract: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_CONTRACT);
				case ObjectType.Trigger: 
					// Trigger is named as a DDL trigger, matching the DdlTriggers image below.
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_DDL_TRIGGER);
				case ObjectType.EventNotification: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_EVENT_NOTIFICATION);
				case ObjectType.Index: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_INDEX);
				case ObjectType.MessageType: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_MESSAGE_TYPE);
				case ObjectType.PartitionFunction: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_PARTITION_FUNCTION);
				case ObjectType.PartitionScheme: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_PARTITION_SCHEME);
				case ObjectType.Queue: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_QUEUE);
				case ObjectType.Route: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_ROUTE);
				case ObjectType.Schema: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_SCHEMA);
				case ObjectType.Service: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_SERVICE);
				case ObjectType.ServiceBinding: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_SERVICE_BINDING);
				case ObjectType.SymmetricKey: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_SYMMETRIC_KEY);
				case ObjectType.Synonym: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_SYNONYM);
				case ObjectType.XmlSchemaCollection: 
					return Localizer.GetString(ZalriLio.SQLPackager.UI.RESOURCES.TYPE_XML_SCHEMA_COLLECTION);
				default:
					throw new ArgumentException("Unknown object type", objectType.ToString());
			}
		}

		/// <summary>
		/// Each image name is turned into an embedded resource
		/// "ZalriLio.SQLPackager.UI.Images.&lt;name&gt;.png", so the file and its build action must
		/// match it exactly.
		/// </summary>
		public static Image GetObjectTypeImage(ObjectType objectType)
		{
			switch (objectType)
			{
				case ObjectType.Table: 
					return HelpUtilities.LoadImage("Tables");
				case ObjectType.View: 
					return HelpUtilities.LoadImage("Views");
				case ObjectType.StoredProcedure: 
					return HelpUtilities.LoadImage("StoredProcedures");
				case ObjectType.User: 
					return HelpUtilities.LoadImage("Users");
				case ObjectType.Role: 
					return HelpUtilities.LoadImage("Roles");
				case ObjectType.Rule: 
					return HelpUtilities.LoadImage("Rules");
				case ObjectType.Default: 
					return HelpUtilities.LoadImage("Defaults");
				case ObjectType.UDT: 
					return HelpUtilities.LoadImage("UserDefinedTypes");
				case ObjectType.Function: 
					return HelpUtilities.LoadImage("Functions");
				case ObjectType.Catalog: 
					return HelpUtilities.LoadImage("FullTextCatalogs");
				case ObjectType.Assembly: 
					return HelpUtilities.LoadImage("Assemblies");
				case ObjectType.AsymmetricKey: 
					return HelpUtilities.LoadImage("AsymmetricKeys");
				case ObjectType.Certificate: 
					return HelpUtilities.LoadImage("Certificates");
				case ObjectType.Contract: 
					return HelpUtilities.LoadImage("Contracts");
				case ObjectType.Trigger: 
					return HelpUtilities.LoadImage("DdlTriggers");
				case ObjectType.EventNotification: 
					return HelpUtilities.LoadImage("EventNotifications");
				case ObjectType.Index: 
					return HelpUtilities.LoadImage("Indexes");
				case ObjectType.MessageType: 
					return HelpUtilities.LoadImage("MessageTypes");
				case ObjectType.PartitionFunction: 
					return HelpUtilities.LoadImage("PartitionFunctions");
				case ObjectType.PartitionScheme: 
					return HelpUtilities.LoadImage("PartitionSchemes");
				case ObjectType.Queue: 
					return HelpUtilities.LoadImage("Queues");
				case ObjectType.Route: 
					return HelpUtilities.LoadImage("Routes");
				case ObjectType.Schema: 
					return HelpUtilities.LoadImage("Schemas");
				case ObjectType.Service: 
					return HelpUtilities.LoadImage("Services");
				case ObjectType.ServiceBinding: 
					return HelpUtilities.LoadImage("ServiceBindings");
				case ObjectType.SymmetricKey: 
					return HelpUtilities.LoadImage("SymmetricKeys");
				case ObjectType.Synonym: 
					return HelpUtilities.LoadImage("Synonyms");
				case ObjectType.XmlSchemaCollection: 
					return HelpUtilities.LoadImage("XmlSchemaCollections");
				default:
					throw new ArgumentException("Unknown object type", objectType.ToString());
			}
		}

        // Get an icon / image
        public static Image LoadImage(string name)
        {
            // For example, "Tables" gives the resource name
            // "ZalriLio.SQLPackager.UI.Images.Tables.png".
            string sResourceName = string.Format("ZalriLio.SQLPackager.UI.Images.{0}.png", name);

            // Uses the cache for the assembly this code runs in. Each name is loaded once and the
            // same Image object is returned on every later call, so callers must not dispose it. A
            // name with no matching resource makes the cache throw NullReferenceException.
            return ZalriLio.SQLPackager.UI.ImageResourceCache.Instance.GetImage(sResourceName);
        }


		#endregion
	}
}
