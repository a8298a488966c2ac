/*
 * Builds a database package from command-line parameters, optionally driven by a project file
 * loaded from disk. Run loads the project, then runs a schema comparison and a data comparison,
 * each on its own adjusted copy of the input parameters, to get two execution blocks.
 * CreatePackage then writes the project settings back into the input parameters, checks name and
 * location, and hands both blocks plus package properties to a PackagerEngine. LaunchPackage can
 * then open or run the result through the shell. Each failure sets ExitCode.Value before throwing,
 * and Dispose releases the engine, blocks and comparison runners while swallowing their errors.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using ZalriLio.SQLPackager.Common;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.CommandLine;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.CommandLine;
using ZalriLio.SQLPackager.Engine;
using ZalriLio.Util;
using System.IO;
using System.Diagnostics;
using ExitCode = ZalriLio.CommandLine.Common.ExitCode;
using Project = ZalriLio.SQLPackager.Common.Project;

namespace ZalriLio.SQLPackager.CommandLine {
	public class Runner : IDisposable {
		/// <summary>
		/// Option names that FillInBuildParametersList appends whenever "options" is missing,
		/// empty, or contains "default".
		/// </summary>
		private static readonly string[] DataObjectRules;
        private static readonly ResourceManager ResourceManager;

        /// <summary>
        /// The ResourceManager is keyed on the Runner type, and every error and log text below is
        /// looked up through it by its ERR_ or LOG_ key.
        /// </summary>
        static Runner() {
		    var includeInBuild = new[] { 
												"IncludeDependencies", 
												"IgnoreFillFactor", 
												"IgnoreFileGroups", 
												"IgnoreWhitespace", 
												"DisableKeys", 
												"IncludeTimestamps"
											 };
		    DataObjectRules = includeInBuild;
		    ResourceManager = new ResourceManager(typeof (Runner));
		}

        /// <summary>
        /// Changed in place by ResolveIncludeDataOption and by CreatePackage; the comparisons work
        /// on copies taken after the options are resolved.
        /// </summary>
        private Parameters _inputParameters;
        /// <summary>
        /// Stays null unless "project" is a string and loading succeeds; every project-driven step
        /// checks for null and skips itself.
        /// </summary>
        private Project _sourceProject;
        private Project _targetProject;
        /// <summary>
        /// The comparison objects and their execution blocks are kept as fields so that Dispose can
        /// release them after Run, including after a failure part way through.
        /// </summary>
        private CommandProcessor _comparisonCP;
        private ZalriLio.SQLDataCompare.CommandLine.Runner _dataComparisonRunner;
        private ExecutionBlock _schemaExecutionBlock;
        private ExecutionBlock _dataExecutionBlock;
        private OutputType _outputType;
        private PackagerEngine _packagerEngine;
        /// <summary>
        /// Last status text that was logged, used by HandleStatus to drop consecutive repeats.
        /// </summary>
        private string _lastMessage;
        /// <summary>
        /// Full path of the generated .exe or .csproj, set by CreatePackage and started by
        /// LaunchPackage.
        /// </summary>
        private string _projectFolderPath;

        public Runner(Parameters parms)
        {
            _inputParameters = parms;
        }

        /// <summary>
        /// Each load failure maps to its own exit code before being wrapped: argument errors give
        /// Usage, XML and schema errors give DataError, access errors give NoPermission, and a
        /// missing file or other IO error gives NoInput.
        /// </summary>
        private void LoadProjectFromDisk()
        {
            // When "project" is absent or not a string, no project is loaded and the run uses only
            // the command-line parameters.
            if (!(_inputParameters["project"] is string))
            {
                return;
            }
            try
            {
                _sourceProject = Project.LoadFromDisk((string)_inputParameters["project"]);
            }
            catch (ArgumentException cse)
            {
                ExitCode.Value = ExitCodes.Usage;
                throw new FatalExecutionException(cse.Message, cse);
            }
            catch (System.Xml.Schema.XmlSchemaException xse)
            {
                ExitCode.Value = ExitCodes.DataError;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_LOADINGPROJECT"), _inputParameters["project"], xse.Message), xse);
            }
            catch (System.Xml.XmlException xe)
            {
                ExitCode.Value = ExitCodes.DataError;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_LOADINGPROJECT"), _inputParameters["project"], xe.Message), xe);
            }
            catch (UnauthorizedAccessException uae)
            {
                ExitCode.Value = ExitCodes.NoPermission;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_ACCESSDENIED"), _inputParameters["project"], uae.Message), uae);
            }
            catch (System.Security.SecurityException se)
            {
                ExitCode.Value = ExitCodes.NoPermission;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_ACCESSDENIED"), _inputParameters["project"], se.Message), se);
            }
            catch (FileNotFoundException fnfe)
            {
                // This handler has to come before the IOException one because
                // FileNotFoundException derives from IOException; in the reverse order the
                // compiler rejects the later clause.
                ExitCode.Value = ExitCodes.NoInput;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_PROJECTNOTFOUND"), _inputParameters["project"]), fnfe);
            }
            catch (IOException ioe)
            {
                ExitCode.Value = ExitCodes.NoInput;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_PROJECTIOERROR"), _inputParameters["project"], ioe.Message));
            }
        }

        /// <summary>
        /// Writes the connection settings under keys suffixed with the index, so index 2 yields
        /// "database2", "server2", "username2" and "password2". Missing properties or a missing
        /// database name throw only when required is true; otherwise the method returns and nothing
        /// is written for that side.
        /// </summary>
        private static void SetConnectionParameters(Parameters parms, ConnectionProperties props, int index, bool required)
        {
            if (props == null)
            {
                if (required)
                {
                    throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_NOCONNECTIONPROPS"), index));
                }
                return;
            }
            if (props.DatabaseName == null)
            {
                if (required)
                {
                    throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_NODATABASENAME"), index));
                }
                return;
            }
            // The database key is written first; a null server, user or password leaves any value
            // that parms already holds unchanged.
            parms["database" + index] = props.DatabaseName;
            if (props.ServerName != null)
            {
                parms["server" + index] = props.ServerName;
            }
            // With integrated security the user name and password are not copied at all.
            if (!(props.IntegratedSecurity))
            {
                if (props.UserName != null)
                {
                    parms["username" + index] = props.UserName;
                }
                if (props.Password != null)
                {
                    parms["password" + index] = props.Password;
                }
            }
        }

        /// <summary>
        /// Turns every object listed in the project into a Keep or Exclude rule in the rule set of
        /// parms. InitRules has to run before parms.Rules is read so that the rule set exists and
        /// uses these factories.
        /// </summary>
        private void AddObjectSelectionsFromProjectToRules(Parameters parms, bool schema)
        {
            if (_sourceProject == null || _sourceProject.DatabaseObjects == null)
            {
                return;
            }
            var length = ZalriLio.SQLCompare.CommandLine.OptionsResolver.ResolveOptions(parms);
            // Bit 64 (0x40) of the resolved options value is passed unchanged to the matcher
            // factory.
            var ruleMatcherFactory = new DBObjectTypeRuleMatcherFactory(((long)length & 64L) > 0L);
            parms.InitRules(new DBObjectTypeRuleFactory(), ruleMatcherFactory);
            var ruleSet = parms.Rules;
            var ruleFactory = ruleSet.RuleFactory;
            // The rule arguments are the object type name followed by the object name. The schema
            // pass checks IncludeInPackage and the data pass checks IncludeDataInPackage, and both
            // also need IsDataCopyAllowed. For example, an object with IncludeInPackage true,
            // IncludeDataInPackage false and IsDataCopyAllowed true is kept for schema and
            // excluded for data.
            foreach (ZalriLio.SQLPackager.Common.DatabaseObject dbo in _sourceProject.DatabaseObjects)
            {
	            Rule [] ruleArray;
	            IList list = new System.Collections.ArrayList();
	            list.Add(dbo.ObjectType.ToString());
	            list.Add(dbo.Name);
	            if (((schema && dbo.IncludeInPackage) || (!(schema) && dbo.IncludeDataInPackage)) && dbo.IsDataCopyAllowed)
	            {
		            ruleArray = ruleFactory.CreateRule(RuleType.Keep, list);
	            }
	            else
	            {
		            ruleArray = ruleFactory.CreateRule(RuleType.Exclude, list);
	            }
	            // CreateRule may return null, and then this object adds no rule. Otherwise each
	            // rule gets its matcher before it joins the set.
	            if (ruleArray != null)
	            {
		            foreach (var rule in ruleArray)
		            {
			            rule.Matcher = ruleMatcherFactory.CreateMatcher(rule);
			            ruleSet.AddRule(rule);
		            }
	            }
            }           
        }

        /// <summary>
        /// Copies the project onto parms: connection 1, which is required; connection 2, only when
        /// upgrading an existing database; the package type flags; and any non-blank package info.
        /// Does nothing when no project is loaded.
        /// </summary>
        private void CreateArgumentsFromProject(Parameters parms)
        {
            if (_sourceProject == null)
            {
	            return;
            }
            var connectionProperties = _sourceProject.ConnectionProperties1;
            SetConnectionParameters(parms, connectionProperties, 1, true);
            if (_sourceProject.UpgradeExistingDatabase)
            {
                connectionProperties = _sourceProject.ConnectionProperties2;
                if (connectionProperties != null)
                {
                    SetConnectionParameters(parms, connectionProperties, 2, false);
                }
            }
            // A C# library sets makeproject and optionally open, and an executable sets makeexe
            // and optionally run. Both write the name and location that CreatePackage later
            // checks, and any other package type is a Configuration error.
            switch (_sourceProject.PackageType)
            {
                case PackageType.DotNetCSharpLibrary:
                    parms["makeproject"] = true;
                    parms["name"] = _sourceProject.CSharpProjectName;
                    parms["location"] = _sourceProject.CSharpProjectLocation;
                    if (!(_sourceProject.CSharpProjectOpen)) {
	                    break;
                    }
            		parms["open"] = true;
            		break;
                case PackageType.DotNetExecutable:
                    parms["makeexe"] = true;
                    parms["name"] = _sourceProject.DotNetExeName;
                    parms["location"] = _sourceProject.DotNetExeLocation;
                    if (!(_sourceProject.DotNetExeRun))
                    {
	                    break;
                    }
                    parms["run"] = true;
                    break;
                default:
                    ExitCode.Value = ExitCodes.Configuration;
                    throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_UNEXPECTEDPACKAGETYPE"), _sourceProject.PackageType));
            }
            // Blank or null project values are skipped, so matching values already in parms stay
            // as they are.
            if (!(StringUtils.IsBlankOrNull(_sourceProject.PackageInfoDefaultDatabaseName)))
            {
                parms["rundatabase"] = _sourceProject.PackageInfoDefaultDatabaseName;
            }
            // "(server default)" in any letter case counts as no collation, so no "collation" key
            // is written.
            if (!(StringUtils.IsBlankOrNull(_sourceProject.PackageInfoNewCollation)) && !_sourceProject.PackageInfoNewCollation.ToLower().Equals("(server default)"))
            {
                parms["collation"] = _sourceProject.PackageInfoNewCollation;
            }
            if (!(StringUtils.IsBlankOrNull(_sourceProject.PackageInfoNewDatabaseLocation)))
            {
                parms["databasedirectory"] = _sourceProject.PackageInfoNewDatabaseLocation;
            }
            if (!StringUtils.IsBlankOrNull(_sourceProject.PackageInfoNewDatabaseSize))
            {
                parms["databasesizemb"] = _sourceProject.PackageInfoNewDatabaseSize;
            }
            if (!StringUtils.IsBlankOrNull(_sourceProject.PackageInfoNewLogLocation))
            {
                parms["logdirectory"] = _sourceProject.PackageInfoNewLogLocation;
            }
            if (!StringUtils.IsBlankOrNull(_sourceProject.PackageInfoNewRecoveryMode))
            {
                parms["recoverymodel"] = _sourceProject.PackageInfoNewRecoveryMode;
            }
            if (!StringUtils.IsBlankOrNull(_sourceProject.PackageInfoNotes))
            {
                parms["info"] = _sourceProject.PackageInfoNotes;
            }
        }

        /// <summary>
        /// Requires a loaded project and otherwise fails with a Configuration exit code. It builds
        /// a new Parameters from the input, clears "project" on the copy, and then overlays the
        /// project settings.
        /// </summary>
        private Parameters CreatePackageParameters()
        {
            if (_sourceProject == null)
            {
                ExitCode.Value = ExitCodes.Configuration;
                throw new InvalidOperationException();
            }
            var parameters = new Parameters(_inputParameters);
            
            parameters["project"] = null;
            CreateArgumentsFromProject(parameters);
            return parameters;
        }


        /// <summary>
        /// Starts from a clone of the input, or from the project-based copy when a project is
        /// loaded. It then renames the schema-specific keys to generic ones on that copy:
        /// schemascript becomes scriptfile, includeschema becomes include, and excludeschema
        /// becomes exclude, and the originals are cleared. For example, includeschema=Table becomes
        /// include=Table in the copy, while _inputParameters keeps includeschema.
        /// </summary>
        private Parameters CreateSchemaComparisonParameters()
        {
            Parameters parameters = null;
            if (_sourceProject == null)
            {
	            parameters = (Parameters)_inputParameters.Clone();
            }
            else
            {
                parameters = CreatePackageParameters();
            }
            var scriptFile = _inputParameters["schemascript"] as string;
            if (scriptFile != null)
            {
                parameters["schemascript"] = null;
                parameters["scriptfile"] = scriptFile;
            }
            var selection = _inputParameters["includeschema"];
            if (selection != null)
            {
                parameters["include"] = selection;
                parameters["includeschema"] = null;
            }
            selection = _inputParameters["excludeschema"];
            if (selection != null)
            {
                parameters["exclude"] = selection;
                parameters["excludeschema"] = null;
            }
            // The project rules are added last, on top of any include and exclude selection copied
            // above.
            if (_sourceProject != null)
            {
	            AddObjectSelectionsFromProjectToRules(parameters, true);
            }
            return parameters;
        }

        /// <summary>
        /// Does the same as the schema version with the data keys (datascript, includedata,
        /// excludedata) and with schema false, so a single command line can give each comparison
        /// its own script file and selection.
        /// </summary>
        private Parameters CreateDataComparisonParameters()
        {
            Parameters parameters = null;
            if (_sourceProject == null)
            {
                parameters = (Parameters)_inputParameters.Clone();
            }
            else
            {
                parameters = CreatePackageParameters();
            }
            var scriptFile = _inputParameters["datascript"] as string;
            if (scriptFile != null)
            {
                parameters["datascript"] = null;
                parameters["scriptfile"] = scriptFile;
            }
            var selection = _inputParameters["includedata"];
            if (selection != null)
            {
                parameters["include"] = selection;
                parameters["includedata"] = null;
            }
            selection = _inputParameters["excludedata"];
            if (selection != null)
            {
                parameters["exclude"] = selection;
                parameters["excludedata"] = null;
            }
            if (_sourceProject != null)
            {
	            AddObjectSelectionsFromProjectToRules(parameters, false);
            }
            return parameters;
        }

        /// <summary>
        /// Appends all six default names to the given list, or to a new ArrayList when the list is
        /// null, and returns the list that received them. It does not check for duplicates, so two
        /// calls add them twice.
        /// </summary>
        private IList FillInBuildParametersList(IList list)
        {
            if (list == null)
            {
                list = new System.Collections.ArrayList();
            }
            foreach (var text in DataObjectRules)
            {
                list.Add(text);
            }
            return list;
        }

        /// <summary>
        /// Expands "default" in "options" into the six default names. A null value gets a new
        /// default list, and a string is replaced only when it is "default" (trimmed, any case). A
        /// non-array IList is edited in place, and a string[] is rebuilt as an ArrayList. Any other
        /// type is replaced by the defaults.
        /// </summary>
        private void ResolveIncludeDataOption()
        {
            var rawData = _inputParameters["options"];
            if (rawData == null)
            {
                _inputParameters["options"] = FillInBuildParametersList(null);
            }
            else
            {
                if (rawData is string)
                {
                    if (((string)rawData).Trim().ToLower().Equals("default"))
                    {
                        _inputParameters["options"] = FillInBuildParametersList(null);
                    }
                }
                else if (rawData is IList && !(rawData is string[]))
                {
                    var list = rawData as IList;
                    // An empty list gets the defaults in place, so the object stored under
                    // "options" stays the same.
                    if (list.Count == 0)
                    {
                        FillInBuildParametersList(list);
                    }
                    else
                    {
                        string option;
                        // The loop walks backward so that RemoveAt does not shift entries not yet
                        // visited, and the defaults appended at the end lie past the current
                        // index, so they are never rescanned. Example: ["A","default"] loses index
                        // 1 and gains six names, giving seven entries.
                        for (var index = list.Count - 1; index >= 0; index = index - 1)
                        {
                            option = list[index].ToString();
                            if (!(option.Trim().ToLower().Equals("default")))
                            {
	                            continue;
                            }
                            list.RemoveAt(index);
                            FillInBuildParametersList(list);
                        }
                    }
                }
                else if (rawData is string[])
                {
                    // An array has a fixed size, so a new list is built and stored. Each "default"
                    // expands where it stands, so ["A","default","B"] becomes A, the six defaults,
                    // then B.
                    var list = new System.Collections.ArrayList();
                    if (((string[])rawData).Length == 0)
                    {
                        FillInBuildParametersList(list);
                    }
                    else
                    {
                        foreach (var text in (string[])rawData)
                        {
                            if (text.Trim().ToLower().Equals("default"))
                            {
                                FillInBuildParametersList(list);
                            }
                            else
                            {
                                list.Add(text);
                            }
                        }
                    }
                    _inputParameters["options"] = list;
                }
                else
                {
                    _inputParameters["options"] = FillInBuildParametersList(null);
                }
            }
        }

        /// <summary>
        /// Options must be resolved first, because both comparisons copy _inputParameters.
        /// ForceExecutionBlock makes each comparison return an execution block; CreatePackage uses
        /// both blocks.
        /// Without database 2 both compare with no database, so the package creates the database.
        /// </summary>
        private void PerformComparisons()
        {
            ResolveIncludeDataOption();
            _comparisonCP = new CommandProcessor(CreateSchemaComparisonParameters()) {
                                                                                         ForceExecutionBlock = true,
                                                                                         Database2Optional = true
                                                                                     };

            _schemaExecutionBlock = _comparisonCP.GetComparisonExecutionBlock();
            // The data parameters are built after the schema ones from the same resolved input.
            // Each comparison works on its own copy, so neither sees the key renames of the other.
            _dataComparisonRunner = new ZalriLio.SQLDataCompare.CommandLine.Runner(CreateDataComparisonParameters()) {
                                                                                    ForceExecutionBlock = true,
                                                                                    Database2Optional = true
                                                                                };
            _dataExecutionBlock = _dataComparisonRunner.GetExecutionBlock();
        }

        /// <summary>
        /// Returns the trimmed "name". A missing, non-string or blank value exits with Usage.
        /// </summary>
        private string GetPackageNameAndSanityCheck()
        {
            var name = _inputParameters["name"] as string;
            if (StringUtils.IsBlankOrNull(name))
            {
                ExitCode.Value = ExitCodes.Usage;
                throw new FatalExecutionException(ResourceManager.GetString("ERR_NONAME"));
            }
            name = name.Trim();
            return name;
        }

        /// <summary>
        /// A relative location is resolved against the current directory, so "out" under C:\work
        /// becomes C:\work\out. A missing directory is fatal unless "force" is present, in which
        /// case it is created, and a failure to create it exits with NoInput.
        /// </summary>
        private string GetPackageLocationAndSanityCheck()
        {
            var location = _inputParameters["location"] as string;
            if (StringUtils.IsBlankOrNull(location))
            {
                ExitCode.Value = ExitCodes.Usage;
                throw new FatalExecutionException(ResourceManager.GetString("ERR_NOLOCATION"));
            }
            if (!(Path.IsPathRooted(location)))
            {
	            location = Path.Combine(Environment.CurrentDirectory, location);
            }
            if (!(Directory.Exists(location)))
            {
                if (_inputParameters["force"] == null)
                {
                    ExitCode.Value = ExitCodes.NoInput;
                    throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_LOCATIONNOTEXIST"), location));
                }
                try
                {
                    Directory.CreateDirectory(location);
                }
                catch (Exception e)
                {
                    ExitCode.Value = ExitCodes.NoInput;
                    throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_CANNOTCREATELOCATION"), location, e.Message), e);
                }
            }
            return location;
        }

        /// <summary>
        /// Adds the property only when the parameter holds a string; values of any other type are
        /// skipped without notice. It needs _packagerEngine to exist, so it is called only after
        /// the engine is built.
        /// </summary>
        private void CopyParameterOntoPackagerEngine(string param, string packageName)
        {
            var value = _inputParameters[param] as string;
            if (value != null)
            {
                _packagerEngine.AddProperty(packageName, value);
            }
        }

        /// <summary>
        /// Only "bulk-logged" (or "bulk_logged") and "simple" (any case, trimmed) are recognised. Anything else,
        /// including a missing value, becomes FULL.
        /// </summary>
        private void SetNewRecoveryMode()
        {
            string recoveryMode;
            var model = _inputParameters["recoverymodel"] as string;
            if (model != null)
            {
                model = model.ToLower().Trim();
            }
            switch (model)
            {
                case "bulk-logged":
                case "bulk_logged":
                    recoveryMode = "BULK_LOGGED";
                    break;
                case "simple":
                    recoveryMode = "SIMPLE";
                    break;
                default:
                    recoveryMode = "FULL";
                    break;
            }
            // This property is always set, unlike the values copied through
            // CopyParameterOntoPackagerEngine.
            _packagerEngine.AddProperty("PACKAGE_NEW_RECOVERY_MODE", recoveryMode);
        }

        /// <summary>
        /// Used as the Status callback of the engine. A message is logged only when it is non-null
        /// and differs from the previous one, so the sequence A, A, B, A logs A, B, A.
        /// </summary>
        private void HandleStatus(object sender, StatusEventArgs e)
        {
            if ((e.Message != null) && (e.Message != _lastMessage))
            {
                _lastMessage = e.Message;
                Logger.Verbose(_lastMessage);
            }
        }

        /// <summary>
        /// The project settings are applied to _inputParameters itself here, because the
        /// comparisons only changed copies. Values such as name, location and makeexe are now
        /// visible to the checks below. Name and location are checked before the try, so their
        /// errors are not rewrapped by its handlers.
        /// </summary>
        private void CreatePackage()
        {
            CreateArgumentsFromProject(_inputParameters);
            _outputType = (_inputParameters["makeexe"] == null) ? OutputType.CsProject : OutputType.Executable;
            var mPackageName = GetPackageNameAndSanityCheck();
            var packageLocation = GetPackageLocationAndSanityCheck();
            try
            {
                Logger.Log(ResourceManager.GetString("LOG_CREATINGPACKAGE"));
                // With location C:\out and name Pkg, an executable gives C:\out\Pkg.exe and a
                // project gives C:\out\Pkg\Pkg.csproj.
                _projectFolderPath = Path.Combine(packageLocation, mPackageName);
                if (_outputType == OutputType.Executable)
                {
                    _projectFolderPath += ".exe";
                }
                else
                {
                    _projectFolderPath = Path.Combine(_projectFolderPath, mPackageName);
                    _projectFolderPath += ".csproj";
                }
                // A null block is replaced by an empty one, so the engine always receives two
                // blocks. The new blocks are stored in the fields, so Dispose also releases them.
                if (_schemaExecutionBlock == null)
                {
                    Logger.Debug("Schema execution block is null.");
                    _schemaExecutionBlock = new ExecutionBlock();
                }
                if (_dataExecutionBlock == null)
                {
                    Logger.Debug("Data execution block is null.");
                    _dataExecutionBlock = new ExecutionBlock();
                }
                // Templates are looked up next to the file of this assembly. Any
                // DirectoryNotFoundException from this block is reported with the
                // templates-directory message and the Unavailable exit code.
                var assemblyFolder = Assembly.GetAssembly(typeof (Runner)).Location;
                assemblyFolder = Directory.GetParent(assemblyFolder).FullName;
                // Compression is on unless "nocompression" is present.
                _packagerEngine = new PackagerEngine(Path.Combine(assemblyFolder, "SQL Packager Code Templates\\C#"), packageLocation, mPackageName, _schemaExecutionBlock, _dataExecutionBlock, _outputType, (_inputParameters["nocompression"] == null)) {Status = HandleStatus};
                // Gives the text "True" or "False", depending on whether "database2" holds a
                // string.
                _packagerEngine.AddProperty("PACKAGE_UPGRADE_DATABASE", Convert.ToString(_inputParameters["database2"] is string));
                CopyParameterOntoPackagerEngine("rundatabase", "PACKAGE_DATABASE_NAME");
                // The size defaults to "10" when absent; otherwise the text form of whatever value
                // is stored is used.
                _packagerEngine.AddProperty("PACKAGE_NEW_DATABASE_SIZE", (_inputParameters["databasesizemb"] == null) ? "10" : _inputParameters["databasesizemb"].ToString());
                CopyParameterOntoPackagerEngine("databasedirectory", "PACKAGE_NEW_DATABASE_LOCATION");
                CopyParameterOntoPackagerEngine("logdirectory", "PACKAGE_NEW_LOG_LOCATION");
                CopyParameterOntoPackagerEngine("collation", "PACKAGE_NEW_COLLATION");
                SetNewRecoveryMode();
                CopyParameterOntoPackagerEngine("info", "PACKAGE_NOTES");
                _packagerEngine.Package();
                Logger.Log(ResourceManager.GetString("LOG_OK"));
            }
            catch (PackagerException epackage)
            {
                ExitCode.Value = ExitCodes.GeneralError;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_PACKAGECREATION"), mPackageName, packageLocation, epackage.Message), epackage);
            }
            catch (DirectoryNotFoundException dnfe)
            {
                ExitCode.Value = ExitCodes.Unavailable;
                throw new FatalExecutionException(string.Format(ResourceManager.GetString("ERR_NOTEMPLATESDIR"), dnfe.Message), dnfe);
            }
        }

        /// <summary>
        /// "run" takes precedence over "open", and with neither the method returns. Shell execution
        /// starts the path through its file association, which is how a .csproj gets opened rather
        /// than executed.
        /// </summary>
        private void LaunchPackage()
        {

            if (_inputParameters["run"] != null)
            {
                Logger.Log(string.Format(ResourceManager.GetString("LOG_RUNNINGPACKAGE"), _projectFolderPath));
            }
            else if (_inputParameters["open"] != null)
            {
                Logger.Log(string.Format(ResourceManager.GetString("LOG_OPENINGPROJECT"), _projectFolderPath));
            }
            else
            {
                return;
            }
            var process = new Process();
            process.StartInfo.FileName = _projectFolderPath;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.UseShellExecute = true;
            process.Start();
            Logger.Log(ResourceManager.GetString("LOG_OK"));
        }

        /// <summary>
        /// Each object is released in its own try with errors swallowed, so one failure does not
        /// stop the rest, and null fields are skipped so a partial Run can still be cleaned up.
        /// </summary>
        public void Dispose()
        {
            if (_packagerEngine != null)
            {
                try
                {
                    _packagerEngine.Dispose();
                }
                catch { }
            }
            if (_dataExecutionBlock != null)
            {
                try
                {
                    _dataExecutionBlock.Dispose();
                }
                catch { }
            }
            if (_dataComparisonRunner != null)
            {
                try
                {
                    _dataComparisonRunner.Dispose();
                }
                catch { }
            }
            if (_schemaExecutionBlock != null) {
                try
                {
                    _schemaExecutionBlock.Dispose();
                } catch { }
            }
            if (_comparisonCP != null)
            {
                try
                {
                    _comparisonCP.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// Steps run in a fixed order: load, compare, package, launch. Only FatalExecutionException
        /// and ExecutionException are caught and logged, and any other exception propagates after
        /// Dispose runs in the finally block.
        /// </summary>
        public void Run()
        {
            try
            {
                _targetProject = new Project();
                LoadProjectFromDisk();
                PerformComparisons();
                // When the comparisons set NoDifferences, the process exit code is set to 0, and
                // packaging still proceeds.
                if (ExitCodes.NoDifferences == ExitCode.Value)
                {
                    Environment.ExitCode = 0;
                }
                CreatePackage();
                LaunchPackage();
            }
            catch (FatalExecutionException fee)
            {
                Logger.FatalError(fee.Message, fee);
            }
            catch (ExecutionException ee)
            {
                Logger.Error(ee.Message, ee);
            }
            finally
            {
                Dispose();
            }
        }
	}
}
