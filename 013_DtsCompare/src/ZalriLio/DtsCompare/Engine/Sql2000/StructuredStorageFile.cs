namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	using System;
	using System.IO;
	using System.ComponentModel;
	using System.Resources;
	using System.Globalization;
	using System.Xml;
	using ZalriLio.DtsCompare.Interop.Dts2000;

	[Serializable, EditorBrowsable(EditorBrowsableState.Never)]
	public class StructuredStorageFile : ICloneable, IXmlSpitter
	{
		#region Class data members

		/// <summary>
		/// Only _filename and _isSelected survive binary serialization. The formatter runs no field
		/// initializers, so a deserialized instance starts unexamined with _selectOnExamine false.
		/// </summary>
		string _filename;
		[NonSerialized]
		bool _isExamined;
		[NonSerialized]
		bool _isSuccessfullyExamined;
		[NonSerialized]
		bool _isStructuredStorage = false;
		[NonSerialized]
		Exception _lastError = null;
		bool _isSelected = false;

		/// <summary>
		/// Used to indicate whether this instance should become selected
		/// when it is successfully examined.
		/// </summary>
		/// <remarks>
		/// When we deserialize from XML, we must
		/// not reset IsSelected to true in the examine phase when it
		/// was deserialized, otherwise we'd end up with all files
		/// being selected, which is annoying if the user had packages
		/// in the list that they wouldn't want to compare normally.
		/// </remarks>
		[NonSerialized]
		bool _selectOnExamine = true;

		[NonSerialized]
		PackageInfoCollection _packageInfos;

		static readonly System.Resources.ResourceManager _resMan
			= new System.Resources.ResourceManager(typeof(StructuredStorageFile));

		#endregion

		#region Class constructors

		StructuredStorageFile()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>StructuredStorageFile</c> class.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		public StructuredStorageFile(string filename)
		{
			_filename = filename;
		}

		/// <summary>
		/// Initializes a new instance of the <c>StructuredStorageFile</c> class using
		/// another instance as a source.
		/// </summary>
		/// <param name="source">Source to clone</param>
		public StructuredStorageFile(StructuredStorageFile source)
		{
			// PackageInfos is not copied, so the copy reports null until it is examined itself.
			_filename = source._filename;
			_isExamined = source._isExamined;
			_isSuccessfullyExamined = source._isSuccessfullyExamined;
			_isStructuredStorage = source._isStructuredStorage;
			_lastError = source._lastError;
			_isSelected = source._isSelected;
			_selectOnExamine = source._selectOnExamine;
		}
		#endregion

		#region Xml Serialization methods

		/// <summary>
		/// Loads the structured storage file object from an xml reader.
		/// </summary>
		/// <param name="reader">The xml reader.</param>
		/// <returns>
		/// A populated StructuredStorageFile object.
		/// </returns>
		public static StructuredStorageFile LoadFromXml(XmlReader reader)
		{
			// Throws XmlException unless the reader is positioned on a StructuredStorageFile start
			// element.
			reader.ReadStartElement("StructuredStorageFile");

			StructuredStorageFile file = new StructuredStorageFile();

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "Filename":
							file._filename = reader.ReadElementString();
							break;
						case "IsSelected":
							// bool.Parse accepts the "True" or "False" that ToXml writes, ignoring
							// case, and throws FormatException on any other text.
							file._isSelected = bool.Parse(reader.ReadElementString());
							break;
					}
				}
				else
				{
					// Whitespace, comments and other non-element nodes are skipped one node at a
					// time.
					reader.Read();
				}
			}
			reader.ReadEndElement();

			file._selectOnExamine = false;

			return file;
		}

		/// <summary>
		/// Writes the structured storage file object to an xml writer.
		/// </summary>
		/// <param name="writer">The xml writer.</param>
		public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("StructuredStorageFile");
			writer.WriteElementString("Filename", _filename);
			writer.WriteElementString("IsSelected", _isSelected.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes the structured storage file as a string in Xml format.
		/// </summary>
		/// <returns>The xml representation.</returns>
		public string ToXml()
		{
			return ConnectionPropertiesXmlSerializer.WriteToString(this);
		}

		#endregion

		#region Class properties

		/// <summary>
		/// Gets the name of the file.
		/// </summary>
		/// <value>File name.</value>
		public string Filename
		{
			get { return _filename; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has been examined.
		/// </summary>
		/// <value>
		///		<c>true</c> if this instance has been examined; otherwise, <c>false</c>.
		/// </value>
		public bool IsExamined
		{
			get { return _isExamined; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance was successfully examined.
		/// </summary>
		/// <value>
		///		<c>true</c> if this instance was successfully examined; otherwise, <c>false</c>.
		/// </value>
		public bool IsSuccessfullyExamined
		{
			get { return _isSuccessfullyExamined; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is structured storage.
		/// </summary>
		/// <value>
		///		<c>true</c> if this instance is structured storage; otherwise, <c>false</c>.
		/// </value>
		public bool IsStructuredStorage
		{
			get { return _isStructuredStorage; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is valid. A file is valid
		/// when it can be successfully examined and it is a structured storage.
		/// </summary>
		/// <value>
		///		<c>true</c> if this instance is valid; otherwise, <c>false</c>.
		/// </value>
		public bool IsValid
		{
			get { return _isStructuredStorage; }
		}

		/// <summary>
		/// Gets or sets the most recent error
		/// </summary>
		/// <value>The last error.</value>
		public Exception LastError
		{
			get { return _lastError; }
			set { _lastError = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is selected.
		/// </summary>
		/// <value>
		///		<c>true</c> if this instance is selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsSelected
		{
			get { return _isSelected; }
			set { _isSelected = value; }
		}

		/// <summary>
		/// Null until an examination succeeds.
		/// </summary>
		public IPackageInfos PackageInfos
		{
			get { return _packageInfos; }
		}
		#endregion

		#region Class methods

		/// <summary>
		/// Runs the structured storage examination on the current file.
		/// </summary>
		protected virtual void RunStructuredStorageExamination()
		{
			// Scope for msgFile.
			{
				FileStream msgFile = null;

				try
				{
					// The file is opened and closed at once so that a missing, locked or
					// unreadable file raises FileNotFoundException, IOException or
					// UnauthorizedAccessException here, before the COM package object is created.
					// Examine turns each of these into its own message.
					msgFile = new FileStream(_filename,
						FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				finally
				{
					if (msgFile != null)
					{
						msgFile.Close();
					}
				}
			}

			Package dtsPackage = null;

			try
			{
				dtsPackage = new PackageClass();

				// A COMException from this call reaches Examine and is reported with the
				// ERR_LOADING message.
				SavedPackageInfos savedPackageInfos = dtsPackage.GetSavedPackageInfos(_filename);

				PackageInfoCollection packageInfos = new PackageInfoCollection();

				foreach (SavedPackageInfo spi in savedPackageInfos)
				{
					packageInfos.AddPackageInfo(
						PackageInfoFactory.CreatePackageInfo(
							CultureInfo.CurrentUICulture,
							spi,
							Sql2000PackageStorageLocation.StructuredStorageFile
						)
					);
				}

				// These are assigned only after every entry has been converted, so a failure part
				// way through leaves PackageInfos and IsStructuredStorage unchanged.
				_packageInfos = packageInfos;
				_isStructuredStorage = true;
			}
			finally
			{
				if (dtsPackage != null)
				{
					// UnInitialize has to run before ReleaseComObject, because the wrapper cannot
					// be called once it is released. Both steps run even when reading the package
					// list fails.
					dtsPackage.UnInitialize();
					if (System.Runtime.InteropServices.Marshal.IsComObject(dtsPackage)) System.Runtime.InteropServices.Marshal.ReleaseComObject(dtsPackage);
				}
				// This runs even when the examination throws. It is skipped only while no run has
				// ever assigned a collection.
				if (_packageInfos != null)
				{
					_packageInfos.SortPackageInfos();
				}
			}
		}

		/// <summary>
		/// Examines this instance.
		/// </summary>
		/// <remarks>The <see cref="IsExamined"/>,
		/// <see cref="IsSuccessfullyExamined"/>, <see cref="IsStructuredStorage"/>
		/// and <see cref="LastError"/> properties will be set based upon the outcome.</remarks>
		public void Examine()
		{
			try
			{
				RunStructuredStorageExamination();
				// Reached only when no exception was thrown. Selection also depends on whether the
				// instance was loaded from XML.
				_isSuccessfullyExamined = true;
				if (this._selectOnExamine)
				{
					_isSelected = true;
				}
			}
			catch (OutOfMemoryException)
			{
				throw;
			}
			catch (StackOverflowException)
			{
				throw;
			}
			catch (ExecutionEngineException)
			{
				throw;
			}
			catch(FileNotFoundException ex)
			{
				LastError = new StructuredStorageFileExaminationException
					(string.Format(_resMan.GetString("ERR_FILENOTFOUND"), Filename), ex, this);
			}
			catch(IOException ex)
			{
				LastError = new StructuredStorageFileExaminationException
					(string.Format( _resMan.GetString("ERR_IO"), Filename), ex, this);
			}
			catch(UnauthorizedAccessException ex)
			{
				LastError = new StructuredStorageFileExaminationException
					(string.Format( _resMan.GetString("ERR_UNAUTHORIZEDACCESS"), Filename), ex, this) ;
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				LastError = new StructuredStorageFileExaminationException
					(string.Format( _resMan.GetString("ERR_LOADING"), Filename, ex.Message), ex, this) ;
			}
			catch (Exception ex)
			{
				LastError = new StructuredStorageFileExaminationException
					(string.Format( _resMan.GetString("ERR_GENERAL"), Filename, ex.Message), ex, this) ;
			}
			finally
			{
				// Set whatever the outcome. IsSuccessfullyExamined is what tells success from
				// failure.
				_isExamined = true;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			return _filename;
		}

		/// <summary>
		/// Indicates whether the current object and a specified object are equal.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>
		///		<c>true</c> if the current object is equal to <c>obj</c>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			StructuredStorageFile storageFile = obj as StructuredStorageFile;

			// Names compare case-insensitively after lowercasing with the current UI culture, so
			// "A.DTS" equals "a.dts". GetHashCode has to lower the name the same way.
			return ( null != storageFile &&
				 _filename.ToLower(CultureInfo.CurrentUICulture).Equals(storageFile._filename.ToLower(CultureInfo.CurrentUICulture)) );
		}

		/// <summary>
		/// Serves as a hash function for a particular type, suitable for use in hashing
		/// algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// Uses the same lowering as Equals so that equal files get equal hash codes.
			return _filename.ToLower(CultureInfo.CurrentUICulture).GetHashCode();
		}

		/// <summary>
		/// Check for equality between two  <c>StructuredStorageFile</c>s.
		/// </summary>
		/// <param name="file1">The first.</param>
		/// <param name="file2">The second.</param>
		/// <returns>
		///		<c>true</c> if they are equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator ==(StructuredStorageFile file1, StructuredStorageFile file2)
		{
			// Casting to object makes the null tests use reference comparison instead of calling
			// this operator again.
			object o1 = file1;
			object o2 = file2;

			if ( null == o1 && null == o2 )
			{
				return true;
			}
			else if ( null == o1 || null == o2 )
			{
				return false;
			}
			else
			{
				return file1.Equals(file2);
			}
		}

		/// <summary>
		/// Checks for in-equality between two <c>StructuredStorageFile</c>s.
		/// </summary>
		/// <param name="file1">The first.</param>
		/// <param name="file2">The second.</param>
		/// <returns>
		///		<c>true</c> if they are not equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool operator !=(StructuredStorageFile file1, StructuredStorageFile file2)
		{
			return !(file1 == file2);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Used to clone this structured storage file.
		/// </summary>
		/// <returns>
		/// A copy of this structured storage file.
		/// </returns>
		public virtual object Clone()
		{
			return new StructuredStorageFile(this);
		}

		#endregion
	}
}
