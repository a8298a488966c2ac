using System;
using System.Collections;
using System.ComponentModel;


namespace ZalriLio.DtsCompare.Engine.Sql2000
{
    /// <summary>
    /// Provides an enumerable list of <see cref="StructuredStorageFile"/> objects.
    /// </summary>
    [Serializable, EditorBrowsable(EditorBrowsableState.Never)]
    public class StructuredStorageFiles : IEnumerable
    {
        /// <summary>
        /// Typed as ArrayList but exposed only through typed members, which is how null entries are
        /// kept out.
        /// </summary>
        private IList files;

        /// <summary>
        /// Initialises a new instance of <see cref="StructuredStorageFiles"/>.
        /// </summary>
        public StructuredStorageFiles()
        {
            files = new ArrayList();
        }

        /// <summary>
        /// Gets the number of elements contained in the
        /// <see cref="StructuredStorageFiles"/>.
        /// </summary>
        public int Count
        {
            get { return files.Count; }
        }

        /// <summary>
        /// Gets or sets a <see cref="StructuredStorageFile"/> by index
        /// within the <see cref="StructuredStorageFiles"/>.
        /// </summary>
        /// <param name="index">The index of the 
        /// <see cref="StructuredStorageFile"/> to get or set.</param>
        /// <returns>The <see cref="StructuredStorageFile"/> at the
        /// specified index.</returns>
        public StructuredStorageFile this[int index]
        {
            // Uses "as", so an entry of another type would come back as null. The typed setters
            // stop such entries being added.
            get { return files[index] as StructuredStorageFile; }
            set
            {
                // Nulls are refused here as in Add. RemoveAt and Clear need no such check.
                if (null == value) throw new ArgumentNullException("value");
                files[index] = value;
            }
        }


        /// <summary>
        /// Shared guard so that Add, Remove, IndexOf and Contains all reject null the same way.
        /// </summary>
        private void CheckStructuredStorageFile(StructuredStorageFile file)
        {
            if (null == file) throw new ArgumentNullException("file");
        }

        /// <summary>
        /// Adds the specified <see cref="StructuredStorageFile"/>
        /// to the <see cref="StructuredStorageFiles"/>.
        /// </summary>
        /// <param name="file">The <see cref="StructuredStorageFile"/>
        /// to add to the list.</param>
        public int Add(StructuredStorageFile file)
        {
            CheckStructuredStorageFile(file);

            // Returns the index at which the file was added. Duplicates are allowed, because the
            // list does not check for them.
            return files.Add(file);
        }

        /// <summary>
        /// Removes the specified <see cref="StructuredStorageFile"/>
        /// from the <see cref="StructuredStorageFiles"/>.
        /// </summary>
        /// <param name="file">The <see cref="StructuredStorageFile"/>
        /// to remove.</param>
        public void Remove(StructuredStorageFile file)
        {
            CheckStructuredStorageFile(file);
            
            // Removes only the first matching entry. A file that is not in the list is ignored
            // without error.
            files.Remove(file);
        }

        /// <summary>
        /// Removes the <see cref="StructuredStorageFile"/>
        /// at the specified index in the
        /// <see cref="StructuredStorageFiles"/> list.
        /// </summary>
        /// <param name="index">The index of the
        /// <see cref="StructuredStorageFile"/>
        /// to remove.</param>
        public void RemoveAt(int index)
        {
            files.RemoveAt(index);
        }

        /// <summary>
        /// Removes all files from the
        /// <see cref="StructuredStorageFiles"/> list.
        /// </summary>
        public void Clear()
        {
            files.Clear();
        }

        /// <summary>
        /// Gets the index of the specified <see cref="StructuredStorageFile"/>
        /// within the <see cref="StructuredStorageFiles"/> list.
        /// </summary>
        /// <param name="file">The <see cref="StructuredStorageFile"/>
        /// to find.</param>
        /// <returns>The index of the specified <see cref="StructuredStorageFile"/>,
        /// or -1 if it is not in the <see cref="StructuredStorageFiles"/> list.</returns>
        public int IndexOf(StructuredStorageFile file)
        {
            CheckStructuredStorageFile(file);
            
            return files.IndexOf(file);
        }

        /// <summary>
        /// Checks if the <see cref="StructuredStorageFiles"/> 
        /// contains the specified file.
        /// </summary>
        /// <param name="file">The <see cref="StructuredStorageFile"/>
        /// to check for.</param>
        /// <returns><c>true</c> if the specified <see cref="StructuredStorageFile"/>
        /// is in the <see cref="StructuredStorageFiles"/> list, otherwise
        /// <c>false</c>.</returns>
        public bool Contains(StructuredStorageFile file)
        {
            CheckStructuredStorageFile(file);

            return files.Contains(file);
        }

        /// <summary>
        /// Gets an enumerator that enumerates all files in the
        /// <see cref="StructuredStorageFiles"/> list.
        /// </summary>
        /// <returns>An enumerator that enumerates all files
        /// in the <see cref="StructuredStorageFiles"/> list.</returns>
        public IEnumerator GetEnumerator()
        {
            // Changing the list while it is being enumerated makes the ArrayList enumerator throw.
            return files.GetEnumerator();
        }
    }
}
