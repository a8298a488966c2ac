/*
 * Runs three long steps of building a package on the application's single shared progress dialog:
 * registering a source database, generating the schema script from differences, and generating the
 * data script from a comparison session. Each step sets the dialog's four captions, then passes
 * its own Work method to Run, so the step executes under the dialog and its exceptions come back
 * to the caller. A cancel surfaces as PackagerExceptionInformation carrying the cancelled caption,
 * while other exceptions propagate unchanged. Results are read afterwards through the getters,
 * which hold output only once the matching run has finished.
 */
using System;
using System.IO;
using System.Text;
using ActiproSoftware.Wizard;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.UI;

internal partial class PackageWizardForm:WizardDialogForm
 {

    #region classes

    /// <summary>
    /// Holds the data comparison session.
    /// </summary>
    private partial class SessionHolder
    {
        public ComparisonSession GetSession()
        {
            return il;
        }
    }

    /// <summary>
    /// Class that takes care of registering the database to be snapshot.
    /// This class is used to enable exceptions to be thrown from the
    ///	database regisration process
    /// </summary>
    private class SourceDatabaseLoader
    {        
        public SourceDatabaseLoader(Database database, ConnectionProperties connectionProperties, Options options)
        {
            _database=database;
            _connProps=connectionProperties;
            _options=options;
        }
        
        /// <summary>
        /// Registers the database.
        /// </summary>
        public void RegisterWithProgress()
        {
            // Used only in the captions; for server SRV and database Sales it reads SRV.Sales.
            string connectionName = 
                $"{_connProps.ServerName}.{_connProps.DatabaseName}";
            ZalriLio.SQL.Controls.ProgressDialog progDlg = CurrentProject.MyProgDlg;

            try
            {
                // Captions are reset before every run because the dialog instance is shared and
                // would otherwise still show the texts of whichever step ran last.
                progDlg.StartedText = 
                    Localizer.GetString(RESOURCES.REGISTERING_DATABASE, connectionName);
                progDlg.ProgressText = 
                    Localizer.GetString(RESOURCES.PERCENTAGE_REGISTERED, connectionName);
                progDlg.CancellingText = 
                    Localizer.GetString(RESOURCES.CANCELLING_REGISTRATION);
                progDlg.CanceledText = 
                    Localizer.GetString(RESOURCES.REGISTRATION_CANCELLED);
                progDlg.Run(_database, 
                    this.Work);
            }
            catch(OperationCancelledException oce)
            {
                throw new PackagerExceptionInformation(
                    progDlg.CanceledText, oce);				
            }			
        }

        /// <summary>
        /// Registers the database.
        /// </summary>
        private void Work()
        {
            // With no database there is nothing to register, and the run ends without error.
            if(_database!=null)
            {
                try
                {
                    _database.Register(_connProps, _options);

                }
                catch(Exception)
                {
                    // The partly registered database is released before the original exception is
                    // rethrown with its stack intact, so the caller must not reuse it after a
                    // failure.
                    _database.Dispose();
                    throw;					
                }
            }
        }
        #region private class vars
        private Database _database;
        private ConnectionProperties _connProps;
        private Options _options;
        #endregion
    }

    /// <summary>
    /// Generates the schema upgrade script from the schema differences.
    /// </summary>
    private class SchemaGenerator
    {
        private Differences _differences;

        private Work _work;

        public SchemaGenerator(Differences differences)
        {
            _differences = differences;
            // Created once per generator; BuildFromDifferences fills it, and the getters below
            // read its block and messages.
            _work = new Work();
        }


        private void Work()
        {			
            _work.BuildFromDifferences(_differences, 
                CurrentProject.MyProgDlg,
                true);
        }


        public void GenerateSchemaWithProgress()
        {
            ZalriLio.SQL.Controls.ProgressDialog progressDialog = 
                CurrentProject.MyProgDlg;
            try
            {
                progressDialog.StartedText = 
                    Localizer.GetString(RESOURCES.SCHEMA_GENERATION);
                progressDialog.ProgressText =
                    Localizer.GetString(RESOURCES.PERCENTAGE_SCHEMA_GENERATION);
                progressDialog.CancellingText =
                    Localizer.GetString(RESOURCES.CANCELLING_SCHEMA_GENERATION);
                progressDialog.CanceledText =
                    Localizer.GetString(RESOURCES.SCHEMA_GENERATION_CANCELLED);
                // The dialog gets _work alongside the delegate, and the delegate passes the same
                // dialog into BuildFromDifferences.
                progressDialog.Run(_work, 
                    new ZalriLio.SQL.Controls.ProgressDialogStart(Work));
            }
            catch(OperationCancelledException oce)
            {
                throw new PackagerExceptionInformation(
                                   progressDialog.CanceledText, oce);					
            }			
        }



        public ExecutionBlock GetExecutionBlock()
        {
            // Only meaningful after GenerateSchemaWithProgress has completed without being
            // cancelled.
            return _work.ExecutionBlock;
        }

        public string GetMessagesText()
        {
            // Writes each message text followed by a line break; with no messages the result is an
            // empty string.
            StringWriter stringWriter = new StringWriter();
            
            foreach(ZalriLio.SQLCompare.Engine.Message message in _work.Messages)
            {
                stringWriter.WriteLine(message.Text);
            }                
            return stringWriter.ToString();
        }
    }


    /// <summary>
    /// Generates the data upgrade script from the data comparison session.
    /// </summary>
    private class DataGenerator
    {
        private ComparisonSession _compSession;
        private SqlProvider _sqlProvider;
        private ExecutionBlock _execBlock;

        public DataGenerator(ComparisonSession comparisonSession)
        {
            _compSession = comparisonSession;
            // Taken from CurrentProject, so the provider carries whatever options CurrentProject
            // last applied to it.
            _sqlProvider = CurrentProject.MyProvider;
            // Stays null until Work completes, so GetMigrationBlock returns null before any
            // successful run.
            _execBlock = null;
        }

        public void GenerateDataWithProgress()
        {
            ZalriLio.SQL.Controls.ProgressDialog progressDialog = 
                CurrentProject.MyProgDlg;
            try
            {
                progressDialog.StartedText = 
                    Localizer.GetString(RESOURCES.DATA_GENERATION);
                progressDialog.ProgressText =
                    Localizer.GetString(RESOURCES.PERCENTAGE_DATA_GENERATION);
                progressDialog.CancellingText =
                    Localizer.GetString(RESOURCES.CANCELLING_DATA_GENERATION);
                progressDialog.CanceledText =
                    Localizer.GetString(RESOURCES.DATA_GENERATION_CANCELLED);
                progressDialog.Run(_sqlProvider, 
                    new ZalriLio.SQL.Controls.ProgressDialogStart(Work));
            }
            catch(OperationCancelledException oce)
            {
                throw new PackagerExceptionInformation(
                        progressDialog.CanceledText,
                        oce);					
            }	
        }


        /// <summary>
        /// Method that performs the database sql script generation.
        /// This method is used as a delegate to the ProgressDialog.Run method
        /// to execute the sql script generation and to enable any
        /// thrown exceptions to be thrown from the process.
        /// </summary>
        private void Work()
        {
            _execBlock = _sqlProvider.GetMigrationSQL(_compSession, true);
        }

        public ExecutionBlock GetMigrationBlock()
        {
            return _execBlock;
        }

        public string GetSelectedTableSummary()
        {
            // 5000 is only the starting capacity; the builder grows as needed.
            StringBuilder stringBuilder = 
                new StringBuilder(5000);
            foreach(TableDifference tableDiff in 
                        _compSession.TableDifferences)
            {
                // Only tables selected in the session are listed, and entries are appended with no
                // separator added here, so any spacing must come from the ADD_DATA text.
                if(tableDiff.Selected)
                {
                    string text = 
                        Localizer.GetString(RESOURCES.ADD_DATA, 
                            tableDiff.Name);
                    stringBuilder.Append(text);
                }
            }
            return stringBuilder.ToString();
        }
    }

    #endregion

}
