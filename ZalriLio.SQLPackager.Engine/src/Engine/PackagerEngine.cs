using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using Microsoft.CSharp;
using ZalriLio.Compression.ZLib;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLPackager.Common;

namespace ZalriLio.SQLPackager.Engine
{
	/// <summary>
	/// Builds a package: a C# program, made from the code templates, that carries the schema and data
	/// scripts (zlib-compressed unless asked not to) and the PACKAGE_* values, and when run creates
	/// or upgrades a database on a SQL Server and runs the scripts. Package writes the C# project
	/// (location\name\name.csproj) or compiles location\name.exe with the framework's C# compiler.
	/// </summary>
	public class PackagerEngine : IDisposable
	{
		private const string ProgramTemplate = "Package.cs";
		private const string ProjectTemplate = "Package.csproj";

		private readonly string templatesFolder;
		private readonly string location;
		private readonly string name;
		private readonly ExecutionBlock schemaBlock;
		private readonly ExecutionBlock dataBlock;
		private readonly OutputType outputType;
		private readonly bool useCompression;
		private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
		private string temporaryFolder;

		/// <summary>
		/// templatesFolder holds the code templates; a '\' in it is taken as the folder separator.
		/// </summary>
		public PackagerEngine(string templatesFolder, string location, string name, ExecutionBlock schemaBlock, ExecutionBlock dataBlock, OutputType outputType, bool useCompression)
		{
			this.templatesFolder = templatesFolder.Replace('\\', Path.DirectorySeparatorChar);
			this.location = location;
			this.name = name;
			this.schemaBlock = schemaBlock;
			this.dataBlock = dataBlock;
			this.outputType = outputType;
			this.useCompression = useCompression;
			properties["PACKAGE_NAME"] = name;
			properties["PACKAGE_UPGRADE_DATABASE"] = "False";
			properties["PACKAGE_DATABASE_NAME"] = string.Empty;
			properties["PACKAGE_NEW_DATABASE_SIZE"] = "10";
			properties["PACKAGE_NEW_DATABASE_LOCATION"] = string.Empty;
			properties["PACKAGE_NEW_LOG_LOCATION"] = string.Empty;
			properties["PACKAGE_NEW_COLLATION"] = string.Empty;
			properties["PACKAGE_NEW_RECOVERY_MODE"] = "FULL";
			properties["PACKAGE_NOTES"] = string.Empty;
		}

		/// <summary>
		/// Receives the progress of Package.
		/// </summary>
		public StatusEventHandler Status { get; set; }

		/// <summary>
		/// Sets a PACKAGE_* value that the package carries.
		/// </summary>
		public void AddProperty(string key, string value)
		{
			properties[key] = value ?? string.Empty;
		}

		/// <summary>
		/// A name that can be a file, folder, project and assembly name: a letter or '_' first,
		/// then letters, digits, '_', '-' or '.', not ending with '.'.
		/// </summary>
		public static bool IsValidPackageName(string name)
		{
			if (string.IsNullOrEmpty(name) || name.Length > 100 || !(char.IsLetter(name[0]) || name[0] == '_') || name.EndsWith("."))
			{
				return false;
			}
			foreach (char c in name)
			{
				if (!(char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.'))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the package. A missing templates folder throws DirectoryNotFoundException; a bad
		/// name, a file that can't be written and compiler errors throw PackagerException.
		/// </summary>
		public void Package()
		{
			if (!IsValidPackageName(name))
			{
				throw new PackagerException(string.Format("'{0}' is not a valid package name: use letters, digits, '_', '-' and '.', beginning with a letter.", name));
			}
			if (!Directory.Exists(templatesFolder))
			{
				throw new DirectoryNotFoundException(templatesFolder);
			}
			properties["PACKAGE_COMPRESSED"] = useCompression ? "True" : "False";
			string extension = useCompression ? ".sql.zlib" : ".sql";
			try
			{
				OnStatus("Reading the code templates", 10);
				string program = FillIn(File.ReadAllText(Path.Combine(templatesFolder, ProgramTemplate)), true);
				string folder;
				if (outputType == OutputType.CsProject)
				{
					folder = Path.Combine(location, name);
					Directory.CreateDirectory(folder);
				}
				else
				{
					folder = temporaryFolder = Path.Combine(Path.GetTempPath(), "SQLPackager-" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(folder);
				}
				OnStatus("Writing the scripts", 30);
				string schemaFile = Path.Combine(folder, "Schema" + extension);
				string dataFile = Path.Combine(folder, "Data" + extension);
				WriteScript(schemaBlock, schemaFile);
				WriteScript(dataBlock, dataFile);
				string programFile = Path.Combine(folder, ProgramTemplate);
				File.WriteAllText(programFile, program, Encoding.UTF8);
				if (outputType == OutputType.CsProject)
				{
					OnStatus("Writing the C# project", 70);
					string project = FillIn(File.ReadAllText(Path.Combine(templatesFolder, ProjectTemplate)), false);
					File.WriteAllText(Path.Combine(folder, name + ".csproj"), project, Encoding.UTF8);
				}
				else
				{
					OnStatus("Compiling the package", 60);
					Compile(programFile, Path.Combine(location, name + ".exe"), schemaFile, dataFile);
				}
				OnStatus("The package is built", 100);
			}
			catch (Exception e) when (e is IOException && !(e is DirectoryNotFoundException) || e is UnauthorizedAccessException || e is SecurityException)
			{
				throw new PackagerException(e.Message, e);
			}
		}

		private void Compile(string programFile, string exeFile, string schemaFile, string dataFile)
		{
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll" }, exeFile);
			parameters.GenerateExecutable = true;
			parameters.GenerateInMemory = false;
			parameters.TempFiles = new TempFileCollection(temporaryFolder, false);
			parameters.EmbeddedResources.Add(schemaFile);
			parameters.EmbeddedResources.Add(dataFile);
			CompilerResults results;
			using (CSharpCodeProvider provider = new CSharpCodeProvider())
			{
				results = provider.CompileAssemblyFromFile(parameters, programFile);
			}
			if (results.Errors.HasErrors)
			{
				StringBuilder message = new StringBuilder("The package could not be compiled:");
				foreach (CompilerError error in results.Errors)
				{
					if (!error.IsWarning)
					{
						message.Append(Environment.NewLine).Append(error.ToString());
					}
				}
				throw new PackagerException(message.ToString());
			}
		}

		/// <summary>
		/// The script as UTF-8 text, in a zlib stream when compressed.
		/// </summary>
		private void WriteScript(ExecutionBlock block, string fileName)
		{
			byte[] script = Encoding.UTF8.GetBytes((block == null) ? string.Empty : block.ToString());
			using (Stream file = File.Create(fileName))
			using (Stream stream = useCompression ? new CompressionStream(file, true) : file)
			{
				stream.Write(script, 0, script.Length);
			}
		}

		/// <summary>
		/// Puts the values in for "$KEY$" (with its quotes, as a C# string literal) in C# code, or
		/// for $KEY$ (as XML text) in the project file.
		/// </summary>
		private string FillIn(string template, bool code)
		{
			StringBuilder text = new StringBuilder(template);
			foreach (KeyValuePair<string, string> property in properties)
			{
				if (code)
				{
					text.Replace("\"$" + property.Key + "$\"", ToLiteral(property.Value));
				}
				else
				{
					text.Replace("$" + property.Key + "$", SecurityElement.Escape(property.Value));
				}
			}
			return text.ToString();
		}

		private static string ToLiteral(string value)
		{
			StringBuilder literal = new StringBuilder("\"");
			foreach (char c in value)
			{
				if (c == '"' || c == '\\')
				{
					literal.Append('\\').Append(c);
				}
				else if (c < ' ' || c == '\u2028' || c == '\u2029' || c == '\u0085')
				{
					literal.AppendFormat("\\u{0:x4}", (int)c);
				}
				else
				{
					literal.Append(c);
				}
			}
			return literal.Append('"').ToString();
		}

		private void OnStatus(string message, int percentage)
		{
			if (Status != null)
			{
				Status(this, new StatusEventArgs(message, percentage));
			}
		}

		/// <summary>
		/// Deletes the files the executable was compiled from.
		/// </summary>
		public void Dispose()
		{
			if (temporaryFolder != null && Directory.Exists(temporaryFolder))
			{
				Directory.Delete(temporaryFolder, true);
			}
			temporaryFolder = null;
		}
	}
}
