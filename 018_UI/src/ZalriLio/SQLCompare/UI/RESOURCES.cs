using System;
using System.Resources;

namespace ZalriLio.SQLCompare.UI
{
	/// <summary>
	/// The resources that need to be localised for the SQL Compare user interface
	/// </summary>
	internal enum RESOURCES
	{
        /// <summary>The number to produce a string such as "XXX-XXXXXX-XXXX"</summary>
        SERIAL_NUMBER,
		/// <summary>%number% is replaced by SQL Data Compare at runtime - string like "45% resolved!"</summary>
		PERCENTAGE_REGISTERED,
		/// <summary>Text for the progress window - "Cancelling...."</summary>
		CANCELLING_REGISTRATION,
		/// <summary>Text for the progress window - Registration has been cancelled</summary>
		REGISTRATION_CANCELLED,
		/// <summary>Please look at source for message - message displays whilst registration is being performed</summary>
		REGISTERING_DATABASE,
		/// <summary>Displayed once load is finished</summary>
		DATABASE_REGISTERED,
		/// <summary>%number% is replaced by SQL Data Compare at runtime</summary>
		PERCENTAGE_LOADED,
		/// <summary>Text for the progress window - "Cancelling...."</summary>
		CANCELLING_LOADING,
		/// <summary>Text for the progress window - Comparison has been cancelled</summary>
		LOADING_CANCELLED,
		/// <summary>Please look at source for message - message displays whilst load is being performed</summary>
		LOADING_DATABASE,
		/// <summary>Displayed once load is finished</summary>
		DATABASE_LOADED,
		/// <summary>Please look at source for message - message displays whilst comparison is being performed</summary>
		COMPARING_DATABASES,
		/// <summary>%number% is replaced by SQL Compare at runtime</summary>
		PERCENTAGE_COMPARISON_COMPLETE,
		/// <summary>Text for the progress window - "Cancelling...."</summary>
		CANCELLING_COMPARISON,
		/// <summary>Text for the progress window - Comparison has been cancelled</summary>
		COMPARISON_CANCELLED,
		/// <summary>Displayed once comparison is finished</summary>
		COMPARED_DATABASES,

		// Column titles
        /// <summary>The column title used for the synchronize column</summary>
		COLUMN_SYNCHRONIZE,
        /// <summary>The column title used for the type column</summary>
		COLUMN_TYPE,
        /// <summary>The column title used for the name column</summary>
		COLUMN_NAME,
        /// <summary>The column title used for the status column</summary>
		COLUMN_STATUS,
        /// <summary>The column title used for the report column</summary>
		COLUMN_REPORT,
        /// <summary>Report Formats</summary>
        REPORT_FORMATS,
        /// <summary>Report Time</summary>
        REPORT_TIME,
        /// <summary>The display text for the first snapshot</summary>
		SNAPSHOT1_DESCRIPTION,
        /// <summary>The display text for the first database</summary>
		DATABASE1_DESCRIPTION,
        /// <summary>The display text for the second database</summary>
		DATABASE2_DESCRIPTION,
        /// <summary>The display text for the second snapshot</summary>
		SNAPSHOT2_DESCRIPTION,

		//Printing

        /// <summary>The page body used in the printout if an exception occurs.</summary>
		REPORT_EXCEPTION,
        /// <summary>The page body used in the printout if an exception occurs during printing for save</summary>
		REPORT_SAVE_EXCEPTION,
        /// <summary>The report bodytext for page 1, displaying the first and second databases.</summary>
        REPORT_DATABASES,
        /// <summary>The report bodytext for the creation of the document</summary>
        COMPARISON_SUMMARY,
        /// <summary>Report all objects</summary>
        REPORT_OBJECTS,
        /// <summary>Displayed once syncing a database is finished</summary>
        COMPARED_SUCCESSFULLY,
        /// <summary>Displayed once options have been changed - to invalidate last comparison</summary>
        OPTIONS_CHANGED,
        /// <summary>Displayed if database is different but all the same structurally</summary>
        TYPE_DIFFERENT,
        /// <summary>Displayed if database is missing</summary>
        TYPE_MISSING,
        /// <summary>Displayed if database is additional</summary>
        TYPE_ADDITIONAL,
        /// <summary>Displayed if database is identical</summary>
        TYPE_IDENTICAL,
        /// <summary>Type description for tables.</summary>
		TYPE_TABLES,
        /// <summary>Type description for views.</summary>
		TYPE_VIEWS,
        /// <summary>Type description for stored procedures.</summary>
		TYPE_STORED_PROCEDURES,
        /// <summary>Type description for users.</summary>
		TYPE_USERS,
        /// <summary>Type description for roles.</summary>
		TYPE_ROLES,
        /// <summary>Type description for rules.</summary>
		TYPE_RULES,
        /// <summary>Type description for defaults.</summary>
		TYPE_DEFAULTS,
        /// <summary>Type description for user-defined data types.</summary>
		TYPE_UDTS,
        /// <summary>Type description for functions.</summary>
		TYPE_FUNCTIONS,
		/// <summary>Type description for catalogs.</summary>
		TYPE_CATALOGS,
		/// <summary>Type description for assemblies.</summary>
		TYPE_ASSEMBLIES,
		/// <summary>Type description for asymmetric keys.</summary>
		TYPE_ASYMMETRIC_KEYS,
		/// <summary>Type description for certificates.</summary>
		TYPE_CERTIFICATES,
		/// <summary>Type description for contracts.</summary>
		TYPE_CONTRACTS,
		/// <summary>Type description for DDL triggers.</summary>
		TYPE_DDL_TRIGGERS,
		/// <summary>Type description for event notifications</summary>
		TYPE_EVENT_NOTIFICATIONS,
		/// <summary>Type description for indexes</summary>
		TYPE_INDEXES,
		/// <summary>Type description for message types</summary>
		TYPE_MESSAGE_TYPES,
		/// <summary>Type description for partition functions</summary>
		TYPE_PARTITION_FUNCTIONS,
		/// <summary>Type description for partition schemes</summary>
		TYPE_PARTITION_SCHEMES,
		/// <summary>Type description for queues</summary>
		TYPE_QUEUES,
		/// <summary>Type description for routes.</summary>
		TYPE_ROUTES,
		/// <summary>Type description for schemas.</summary>
		TYPE_SCHEMAS,
		/// <summary>Type description for services</summary>
		TYPE_SERVICES,
		/// <summary>Type description for service bindings</summary>
		TYPE_SERVICE_BINDINGS,
		/// <summary>Type description for symmetric keys</summary>
		TYPE_SYMMETRIC_KEYS,
		/// <summary>Type description for synonyms</summary>
		TYPE_SYNONYMS,
		/// <summary>Type description for XML schema collections</summary>
		TYPE_XML_SCHEMA_COLLECTIONS,
		/// <summary>Type description for a single table.</summary>
		TYPE_TABLE,
        /// <summary>Type description for a single view.</summary>
		TYPE_VIEW,
        /// <summary>Type description for a single stored procedure.</summary>
		TYPE_STORED_PROCEDURE,
        /// <summary>Type description for a single user.</summary>
		TYPE_USER,
        /// <summary>Type description for a single role.</summary>
		TYPE_ROLE,
        /// <summary>Type description for a single rule.</summary>
		TYPE_RULE,
        /// <summary>Type description for a single default.</summary>
		TYPE_DEFAULT,
        /// <summary>Type description for a single user-defined data type.</summary>
		TYPE_UDT,
        /// <summary>Type description for a single function.</summary>
		TYPE_FUNCTION,
		/// <summary>Type description for a single catalog.</summary>
		TYPE_CATALOG,
		/// <summary>Type description for a single assembly.</summary>
		TYPE_ASSEMBLY,
		/// <summary>Type description for a single asymmetric key.</summary>
		TYPE_ASYMMETRIC_KEY,
		/// <summary>Type description for a single certificate.</summary>
		TYPE_CERTIFICATE,
		/// <summary>Type description for a single contract.</summary>
		TYPE_CONTRACT,
		/// <summary>Type description for a single DDL trigger.</summary>
		TYPE_DDL_TRIGGER,
		/// <summary>Type description for a single event notification</summary>
		TYPE_EVENT_NOTIFICATION,
		/// <summary>Type description for a single index</summary>
		TYPE_INDEX,
		/// <summary>Type description for a single message type</summary>
		TYPE_MESSAGE_TYPE,
		/// <summary>Type description for a single partition function</summary>
		TYPE_PARTITION_FUNCTION,
		/// <summary>Type description for a single partition scheme</summary>
		TYPE_PARTITION_SCHEME,
		/// <summary>Type description for a single schema.</summary>
		TYPE_SCHEMA,
		/// <summary>Type description for a single service binding</summary>
		TYPE_SERVICE_BINDING,
		/// <summary>Type description for a single symmetric key</summary>
		TYPE_SYMMETRIC_KEY,
		/// <summary>Type description for a single synonym</summary>
		TYPE_SYNONYM,
		/// <summary>Type description for a single XML schema collection</summary>
		TYPE_XML_SCHEMA_COLLECTION,
		/// <summary>Type description for a single queue</summary>
		TYPE_QUEUE,
		/// <summary>Type description for a single route</summary>
		TYPE_ROUTE,
		/// <summary>Type description for a single service</summary>
		TYPE_SERVICE,
		

		//Synching

		/// <summary>Warn the user if the databases as compared are identical.</summary>
		DATABASES_IDENTICAL,
		/// <summary>Warn the user if nothing is selected to sync</summary>
        NOTHING_SELECTED,
        /// <summary>Ask the user if they wish to save their changes from the preceding process (Synch, Options, Load)</summary>
        SAVE_CHANGES,
        /// <summary>Filter possibilities for the display of SavedFileDialogs</summary>
        PROJECT_FILENAMES,
        /// <summary>Filter possibilities for the display of SavedFileDialogs on a query file</summary>
        NEW_PROJECT_FILENAME,
        /// <summary>Error if the final project file is not saved properly</summary>
        SAVE_ERROR,

        /// <summary>Filter possibilities for the display of SavedFileDialogs</summary>
        SNAPSHOT_DESCRIPTION,
        /// <summary>Filter possibilities for the display of SavedFileDialogs</summary>
        SNAPSHOT_FILESPEC,
        /// <summary>Error if a snapshot is not saved properly</summary>
        SAVE_SNAPSHOT_ERROR,

		//Update
        /// <summary>Error if the minimum required SdcUpdateService is not found</summary>
        UPDATE_ERROR,
		/// <summary>Displays the version of the update service retrieved locally.</summary>
		UPDATE_SERVICE,

		//Print
        /// <summary>Error if a print is not saved properly</summary>
        PRINT_ERROR,
        /// <summary>Error if the preview of a print is not properly saved</summary>
        PRINT_PREVIEW_FAILED,
        /// <summary>Displayed in the status bar when saving a snapshot or inserting a report</summary>
        SAVE_SNAPSHOT,
        /// <summary>Error if a save or print goes wrong (opens Word)</summary>
        OPEN_ERROR,
        /// <summary>Error if a file could not be found (opens Word)</summary>
        FILE_NOT_FOUND,
        /// <summary>Error if a project file could not be found (opens Word)</summary>
        PROJECT_NOT_FOUND,
        /// <summary>Printed as ForceColumnOrder to a snapshot</summary>
        SHORT_FORCE_COLUMN_ORDER,
        /// <summary>Printed as IgnoreFillFactor to a snapshot</summary>
        SHORT_IGNORE_FILL_FACTOR,
        /// <summary>Printed as IgnorePermissions to a snapshot</summary>
        SHORT_IGNORE_PERMISSIONS,
        /// <summary>Printed as IgnoreWhiteSpace to a snapshot</summary>
        SHORT_IGNORE_WHITE_SPACE,
        /// <summary>Printed as IgnoreBindings to a snapshot</summary>
        SHORT_IGNORE_BINDINGS,

        /// <summary>Printed as ColumnOrder in the options printout</summary>
        LONG_FORCE_COLUMN_ORDER,
        /// <summary>Printed as FillFactor in the options printout</summary>
        LONG_IGNORE_FILL_FACTOR,
        /// <summary>Printed as Permissions in the options printout</summary>
        LONG_IGNORE_PERMISSIONS,
        /// <summary>Printed as whitespace in the options printout</summary>
        LONG_IGNORE_WHITE_SPACE,
        /// <summary>Printed as Bindings in the options printout</summary>
        LONG_IGNORE_BINDINGS,
        
        /// <summary>Document Title</summary>
        PRINT_COMPARISON,
        /// <summary>Title for the results on the first page</summary>
        PRINT_COMPARED,
        /// <summary>Title for the 1st database on the first page</summary>
        PRINT_DATABASE1,
        /// <summary>Title for the 2nd database on the first page</summary>
        PRINT_DATABASE2,
        /// <summary>NAMEOF page</summary>
        PRINT_PAGE,
        /// <summary>Name for the identical object type - must be identical!</summary>
        PRINT_IDENTICAL,
        /// <summary>Name for the def diff object type - must be identical!</summary>
        PRINT_DIFFERENT,
        /// <summary>Name for the only in 1 object type - must be identical!</summary>
        PRINT_ONLY_IN_1,
        /// <summary>Name for the only in 2 object type - must be identical!</summary>
        PRINT_ONLY_IN_2,

        //Main UI
        /// <summary>Appears as a Trial Product on the menu bar</summary>
        PRODUCT_TRIAL,
        /// <summary>Appears as a Report Product on the menu bar</summary>
        PRODUCT_REPORT,
        /// <summary>Invalid Server Message</summary>
        INVALID_SERVER,
        /// <summary>Invalid User Message</summary>
        INVALID_USER,
        /// <summary>Invalid Trial Message</summary>
        TRIAL_EXPIRED,
        /// <summary>Trial Message (only one day remaining)</summary>
        TRIAL_ONE_DAY,
        /// <summary>Trial Message (More than one day remaining)</summary>
        TRIAL_SOME_DAYS,
		/// <summary>Less label for the Advanced button is shown when advanced options are being dislayed.</summary>
		BUTTON_LESS,
        /// <summary>Invalid Server/Database message</summary>
        INVALID_SERVER_DATABASE,
        /// <summary>Invalid Database 1 message</summary>
        INVALID_DB_1,
        /// <summary>Invalid Database 2 message</summary>
        INVALID_DB_2,
        /// <summary>Invalid Snapshot 1 message</summary>
        INVALID_SNAPSHOT_1,
        /// <summary>Invalid Snapshot 2 message</summary>
        INVALID_SNAPSHOT_2,
        /// <summary>Invalid File 1 message</summary>
        INVALID_FILE_1,
        /// <summary>Invalid File 2 message</summary>
        INVALID_FILE_2,
        /// <summary>Compare Error</summary>
        COMPARE_ERROR,
        /// <summary>Snaphot Error</summary>
        SNAPSHOT_ERROR,
		/// <summary>More label for the Advanced button is shown when advanced options are being hidden.</summary>
		BUTTON_MORE,
		/// <summary>Displayed as caption at top of options list</summary>
		COMPARISON_SETTINGS,
        /// <summary>Menu copy to clipboard</summary>
        MENU_COPY,
        /// <summary>Menu select all</summary>
        MENU_SELECT_ALL,
		/// <summary>Summary of differences</summary>
        CHANGES_SNAPSHOT_TO_SNAPSHOT,
		/// <summary>Summary of differences</summary>
        CHANGES_SNAPSHOT_TO_SNAPSHOT_REV,
		/// <summary>Summary of differences</summary>
        CHANGES_SNAPSHOT_TO_LIVE,
		/// <summary>Summary of differences</summary>
        CHANGES_SNAPSHOT_TO_LIVE_REV,
		/// <summary>Summary of differences</summary>
        CHANGES_LIVE_TO_SNAPSHOT,
		/// <summary>Summary of differences</summary>
        CHANGES_LIVE_TO_SNAPSHOT_REV,
		/// <summary>Summary of differences</summary>
        CHANGES_LIVE_TO_LIVE,
		/// <summary>Summary of differences</summary>
        CHANGES_LIVE_TO_LIVE_REV,

		//Synching
        /// <summary>Message when synch is finished - tells to refresh database!</summary>
        SYNCH_COMPLETE,
		/// <summary>Message when synch is to commence</summary>
		ABOUT_TO_SYNCH,
		/// <summary>Caption for message box when synch is to commence</summary>
		ABOUT_TO_SYNCH_CAPTION,
		/// <summary>Message - synching has commenced</summary>
        SYNCHING_DATABASE,
        /// <summary>Message represents the whole synch process, similar to the % registered one</summary>
        PERCENTAGE_SYNCHRONIZED,
        /// <summary>Message associated with the cancel button on the Sync Wizard</summary>
        CANCELLING_SYNCH,
        /// <summary>Message used as caption for the Sync Wizard, once cancelled</summary>
        SYNCHRONIZED,
        /// <summary>Message used as an informational message in the progress window</summary>
        OPERATION_CANCELLED,
        /// <summary>Message used as an informational message on the progress window</summary>
        CHANGES_ROLLED_BACK,
        /// <summary>Message used as an informational message on the progress window</summary>
        CHANGES_NOT_ROLLED_BACK,
        /// <summary>Message used as an message header in a message box</summary>
        MESSAGES_RETURNED,
        /// <summary>Message used as an error header in a message box</summary>
        ERROR_RETURNED,
        /// <summary>Error popup if sync goes wrong</summary>
        BAD_COMMAND,
        /// <summary>Filename for a SQL file, used when everything is fine</summary>
        QUERY_FILESPEC,
        /// <summary>If a filename is not given - first chosen name</summary>
        DEFAULT_QUERY_FILENAME,
		/// <summary>Useful error message if Sync is cancelled partway through</summary>
		SYNCH_CANCELLED,

        /// <summary>Error in no external query analyser is to be sdclaunched</summary>
        NO_QUERY_ANALYZER,

        // Scripting Status
        /// <summary>Message represents the whole synch process, similar to the % registered one</summary>
        CREATING_SCRIPT,
        /// <summary>Message associated with the cancel button on the Sync Wizard</summary>
        PERCENTAGE_SCRIPTED,
        /// <summary>Message used as caption for the Sync Wizard, once cancelled</summary>
        CANCELLING_SCRIPT,
        /// <summary>Message used as an informational message in the progress window</summary>
        SCRIPT_CANCELLED,
		/// <summary>Message used as an informational message in the progress window</summary>
        SCRIPT_CREATED,
        /// <summary>Tab title for Warnings tab</summary>
		TAB_WARNINGS,
		/// <summary>Warning when script created too large to parse</summary>
		LARGE_SCRIPT,

		//Actions
        /// <summary>Message of the PageData showing intent to synch.</summary>
        SYNCH_NOW,
		/// <summary>A caption for a message box once synchronisation is cancelled</summary>
		CANNOT_SYNCH,
		/// <summary>The tooltip for the Cancel button of a wizard.</summary>
		WIZARD_CANCEL,
		/// <summary>The tooltip for the Back button of a wizard.</summary>
		WIZARD_BACK,
		/// <summary>The tooltip for the Next button of a wizard.</summary>
		WIZARD_NEXT,
		/// <summary>The tooltip for the Finish button of a wizard.</summary>
		WIZARD_FINISH,
		/// <summary>Tab title for Summary tab</summary>
		TAB_SUMMARY,
		/// <summary>Tab title for Script tab</summary>
		TAB_SCRIPT,

        /// <summary>Displayed once load is finished in table's list</summary>
        DATABASE_REGISTERED_2,

		//Launch SQL Query Analyzer
        /// <summary>Menu item to launch main comparison in query analyzer, to the database being modified.</summary>
        LAUNCH_QUERY_ANALYZER,
		/// <summary>Menu item to launch SQL Server Management Studio</summary>
        LAUNCH_SMSS,
		/// <summary>Warning shown when SSMS not found.</summary>
        NO_SMSS,

		// From project.cs
		/// <summary>Caption for force column order option</summary>
		OPTIONS_FORCECOLUMNORDER_CAPTION,
		/// <summary>Caption for ignore fill factor option</summary>
		OPTIONS_IGNOREFILLFACTOR_CAPTION,
		/// <summary>Caption for ignore permissions option</summary>
		OPTIONS_IGNOREPERMISSIONS_CAPTION,
		/// <summary>Caption for ignore whitespace option</summary>
		OPTIONS_IGNOREWHITESPACE_CAPTION,
		/// <summary>Caption for ignore bindings option</summary>
		OPTIONS_IGNOREBINDINGS_CAPTION,
		/// <summary>Caption for ignore quoted identifiers option</summary>
		OPTIONS_IGNOREQUOTEDIDENTIFIERSANDANSINULLSETTINGS_CAPTION,
		/// <summary>Caption for case sensitive option</summary>
		OPTIONS_CASESENSITIVEOBJECTDEFINITION_CAPTION,
		/// <summary>Caption for ignore extended properties option</summary>
		OPTIONS_IGNOREEXTENDEDPROPERTIES_CAPTION,
		/// <summary>Caption for ignore full text indexes option</summary>
		OPTIONS_IGNOREFULLTEXTINDEXING_CAPTION,
		/// <summary>Caption for no SQL plumbing option</summary>
		OPTIONS_NOSQLPLUMBING_CAPTION,
		/// <summary>Caption for ignore collations option</summary>
		OPTIONS_IGNORECOLLATIONS_CAPTION,
		/// <summary>Caption for ignore comments option</summary>
		OPTIONS_IGNORECOMMENTS_CAPTION,
		/// <summary>Caption for ignore indexes option</summary>
		OPTIONS_IGNOREINDEXES_CAPTION,
		/// <summary>Caption for ignore keys option</summary>
		OPTIONS_IGNOREKEYS_CAPTION,
		/// <summary>Caption for ignore check constraints option</summary>
		OPTIONS_IGNORECHECKS_CAPTION,
		/// <summary>Caption for ignore triggers option</summary>
		OPTIONS_IGNORETRIGGERS_CAPTION,
		/// <summary>Caption for include dependencies option</summary>
		OPTIONS_INCLUDEDEPENDENCIES_CAPTION,
		/// <summary>Caption for ignore Instead Of triggers option</summary>
		OPTIONS_IGNOREINSTEADOFTRIGGERS_CAPTION,
		/// <summary>Caption for ignore file groups option</summary>
		OPTIONS_IGNOREFILEGROUPS_CAPTION,
		/// <summary>Caption for ignore identity seeds and increments option</summary>
		OPTIONS_IGNOREIDENTITYSEEDANDINCREMENT_CAPTION,
		/// <summary>Caption for ignore with no check option</summary>
		OPTIONS_IGNOREWITHNOCHECK_CAPTION,
		/// <summary>Caption for ignore constraint names option</summary>
		OPTIONS_IGNORECONSTRAINTNAMES_CAPTION,
		/// <summary>Caption for ignore statistics option</summary>
		OPTIONS_IGNORESTATISTICS_CAPTION,
		/// <summary>Caption for do not output comment header option</summary>
		OPTIONS_DONOTOUTPUTCOMMENTHEADER_CAPTION,
		/// <summary>Caption for add WITH ENCRYPTION option</summary>
		OPTIONS_ADDWITHENCRYPTION_CAPTION,
		/// <summary>caption for ignore synonym dependencies option</summary>
		OPTIONS_IGNORESYNONYMDEPENDENCIES_CAPTION,
		/// <summary>caption for separate triggers option</summary>
		OPTIONS_SEPARATETRIGGERS_CAPTION,
		/// <summary>option to ignore database object owners</summary>
		OPTIONS_IGNOREOWNERS_CAPTION,
		/// <summary>option to ignore event notifications for queues</summary>
		OPTIONS_IGNOREQUEUEEVENTNOTIFICATIONS_CAPTION,
		/// <summary>Option to use CLR UDT ToString() methods for migration</summary>
		OPTIONS_USECLRUDTTOSTRINGFORCLRMIGRATION_CAPTION,
		/// <summary>Option to consider next file group in partition schemes</summary>
		OPTIONS_CONSIDERNEXTFILEGROUPINPARTITIONSCHEMES_CAPTION,
		/// <summary>Option to ignore certificates and cryptographic keys</summary>
		OPTIONS_IGNORECERTIFICATESANDCRYPTOKEYS_CAPTION,
		/// <summary>Option to ignore trigger order</summary>
		OPTIONS_IGNORETRIGGERORDER_CAPTION,
		/// <summary>Option to ignore users</summary>
		OPTIONS_IGNOREUSERS_CAPTION,
		/// <summary>Option to ignore user properties</summary>
		OPTIONS_IGNOREUSERPROPERTIES_CAPTION,
		/// <summary>Option to use defaults set in sql compare ini file</summary>
		OPTIONS_DEFAULT_CAPTION,
		/// <summary>Option to disable and re-enable DDL triggers</summary>
		OPTIONS_DISABLEANDREENABLEDDLTRIGGERS_CAPTION,

		/// <summary>Help for force column order option</summary>
		OPTIONS_FORCECOLUMNORDER_HELP,
		/// <summary>Help for ignore fill factor option</summary>
		OPTIONS_IGNOREFILLFACTOR_HELP,
		/// <summary>Help for ignore permissions option</summary>
		OPTIONS_IGNOREPERMISSIONS_HELP,
		/// <summary>Help for ignore whitespace option</summary>
		OPTIONS_IGNOREWHITESPACE_HELP,
		/// <summary>Help for ignore bindings option</summary>
		OPTIONS_IGNOREBINDINGS_HELP,
		/// <summary>Help for ignore quoted identifiers option</summary>
		OPTIONS_IGNOREQUOTEDIDENTIFIERSANDANSINULLSETTINGS_HELP,
		/// <summary>Help for case sensitive option</summary>
		OPTIONS_CASESENSITIVEOBJECTDEFINITION_HELP,
		/// <summary>Help for ignore extended properties option</summary>
		OPTIONS_IGNOREEXTENDEDPROPERTIES_HELP,
		/// <summary>Help for ignore full text indexes option</summary>
		OPTIONS_IGNOREFULLTEXTINDEXING_HELP,
		/// <summary>Help for no SQL plumbing option</summary>
		OPTIONS_NOSQLPLUMBING_HELP,
		/// <summary>Help for ignore collations option</summary>
		OPTIONS_IGNORECOLLATIONS_HELP,
		/// <summary>Help for ignore comments option</summary>
		OPTIONS_IGNORECOMMENTS_HELP,
		/// <summary>Help for ignore indexes option</summary>
		OPTIONS_IGNOREINDEXES_HELP,
		/// <summary>Help for ignore keys option</summary>
		OPTIONS_IGNOREKEYS_HELP,
		/// <summary>Help for ignore check constraints option</summary>
		OPTIONS_IGNORECHECKS_HELP,
		/// <summary>Help for ignore triggers option</summary>
		OPTIONS_IGNORETRIGGERS_HELP,
		/// <summary>Help for include dependencies option</summary>
		OPTIONS_INCLUDEDEPENDENCIES_HELP,
		/// <summary>Help for ignore Instead Of triggers option</summary>
		OPTIONS_IGNOREINSTEADOFTRIGGERS_HELP,
		/// <summary>Help for ignore file groups option</summary>
		OPTIONS_IGNOREFILEGROUPS_HELP,
		/// <summary>Help for ignore identity seeds and increments option</summary>
		OPTIONS_IGNOREIDENTITYSEEDANDINCREMENT_HELP,
		/// <summary>Help for ignore with no check option</summary>
		OPTIONS_IGNOREWITHNOCHECK_HELP,
		/// <summary>Help for ignore constraint names option</summary>
		OPTIONS_IGNORECONSTRAINTNAMES_HELP,
		/// <summary>Help for ignore statistics option</summary>
		OPTIONS_IGNORESTATISTICS_HELP,
		/// <summary>Help for do not output comment header option</summary>
		OPTIONS_DONOTOUTPUTCOMMENTHEADER_HELP,
		/// <summary>Help for add WITH ENCRYPTION option</summary>
		OPTIONS_ADDWITHENCRYPTION_HELP,
		/// <summary>help for ignore snonym dependencies option</summary>
		OPTIONS_IGNORESYNONYMDEPENDENCIES_HELP,
		/// <summary>help for separate triggers option</summary>
		OPTIONS_SEPARATETRIGGERS_HELP,
		/// <summary>help for option to ignore database object owners</summary>
		OPTIONS_IGNOREOWNERS_HELP,
		/// <summary>help for ignore event notifications for queues</summary>
		OPTIONS_IGNOREQUEUEEVENTNOTIFICATIONS_HELP,
		/// <summary>help for option to use CLR UDT ToString() methods for migration</summary>
		OPTIONS_USECLRUDTTOSTRINGFORCLRMIGRATION_HELP,
		/// <summary>help for option to consider next file group in partition schemes</summary>
		OPTIONS_CONSIDERNEXTFILEGROUPINPARTITIONSCHEMES_HELP,
		/// <summary>help for option to ignore certificates and cryptographic keys</summary>
		OPTIONS_IGNORECERTIFICATESANDCRYPTOKEYS_HELP,
		/// <summary>help for option to ignore trigger order</summary>
		OPTIONS_IGNORETRIGGERORDER_HELP,
		/// <summary>help for option to ignore users</summary>
		OPTIONS_IGNOREUSERS_HELP,
		/// <summary>help for option to ignore user properties</summary>
		OPTIONS_IGNOREUSERPROPERTIES_HELP,
		/// <summary>help for option to use defaults set in sql compare ini file</summary>
		OPTIONS_DEFAULT_HELP,
		/// <summary>help for option to disable and re-enable DDL triggers</summary>
		OPTIONS_DISABLEANDREENABLEDDLTRIGGERS_HELP,

		/// <summary>help for option to ignore WithElement Order</summary>
		OPTIONS_IGNOREWITHELEMENTORDER_HELP,
		/// <summary>help for option to ignore index lock properties</summary>
		OPTIONS_IGNOREINDEXLOCKPROPERTIES_HELP,

		/// <summary>
		/// Ignore WithElement Order caption
		/// </summary>
		OPTIONS_IGNOREWITHELEMENTORDER_CAPTION,
		/// <summary>
		/// Ignore index lock properties caption
		/// </summary>
		OPTIONS_IGNOREINDEXLOCKPROPERTIES_CAPTION,

		// From min_version.sql
		/// <summary>SQL header text</summary>
		CREATION_SQL,
		/// <summary>SQL header test</summary>
		SYNCH_SQL1,
		/// <summary>SQL header test</summary>
		SYNCH_SQL2,
		///<summary>The file name for Simple Reports (for one table)</summary>
		CREATE_SQL_COMPARE_REPORT,
		/// <summary>The default name of the Wizard form</summary>
		SYNCWIZARD,
		/// <summary>Reduced Report Formats</summary>
		REDUCED_REPORT_FORMATS,
	}
}
