using System;
using System.IO;
using Microsoft.Win32;
using System.Text;
using ZalriLio.SQLPackager.UI;

#region RecentFileList class
/// <summary>
/// Class that handles the user recent file list with a
/// menus
/// </summary>
internal class RecentFileList:System.Collections.CollectionBase
{
    #region public methods

    /// <summary>
    /// Default constructor
    /// </summary>
    public RecentFileList()
    {
        // Maps each lower-cased file name to its entry, so lookups ignore case while InnerList
        // keeps the order. Every add and remove must update both.
        _collection = new System.Collections.Hashtable();
    }


    /// <summary>
    /// Function that creates a recent file object.
    /// </summary>
    /// <param name="registryPath"></param>
    /// <returns></returns>
    public static RecentFileList LoadFromRegistry(string registryPath)
    {
        RecentFileList recentFileList = new RecentFileList();
        // CreateSubKey opens the key or creates it when missing, so a first run yields an empty
        // list.
        RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath);

        // Any registry or file error ends loading with the entries read so far.
        try
        {
            int subKey = 0;
            // Reads File0, File1, ... and stops at the first missing index, so a gap hides all
            // later values.
            while(key.GetValue("File" + subKey.ToString())!=null)
            {
                string fileName=(string)key.GetValue("File" + subKey.ToString());

                // Paths that no longer exist are dropped. When names differ only by case,
                // AppendEntry keeps the first.
                if(File.Exists(fileName) || Directory.Exists(fileName))
                    recentFileList.AppendEntry(fileName);

                subKey++;
            }
        }
        catch
        {
        }
        key.Close();
        return recentFileList;
    }

    /// <summary>
    /// Function that persists the file list to
    /// the registry
    /// </summary>
    /// <param name="registryPath"></param>
    public void SaveToRegistry(string registryPath)
    {
        RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath);
        // Writes File0 to File(Count-1) in list order, so the front of the list becomes File0.
        for(int i=0;i<Count;i++)
        {
            string fileName = this[i];
            key.SetValue("File" + i.ToString(),fileName);
        }
        for(int i=Count;key.GetValue("File" + i.ToString())!=null;i++)
            key.DeleteValue("File" + i.ToString(),false);
        key.Close();
    }


    /// <summary>
    /// Function that removes a file from the list.
    /// </summary>
    /// <param name="fileName"></param>
    public void Remove(string fileName)
    {
        // The lookup ignores case; an unknown name is ignored.
        object currObject = _collection[fileName.ToLower()];
        if(currObject==null)
            return;
        RecentFileEntry entry=(RecentFileEntry)currObject;
        _collection.Remove(entry.GetKey());
        base.InnerList.Remove(entry);
    }

    /// <summary>
    /// Function that clears all entries.
    /// </summary>
    public void RemoveAll()
    {
        _collection.Clear();
        base.Clear();
    }

    /// <summary>
    /// Function that adds a file to the front of the list
    /// if it is not already in the list.
    /// </summary>
    /// <param name="fileName"></param>
    public void AddIfMissing(string fileName)
    {
        RecentFileEntry currEntry = new RecentFileEntry(fileName);
        // Adds only when absent. An existing entry keeps its position, unlike AddRecent, which
        // moves it to the front.
        if(_collection[currEntry.GetKey()]==null)
            AddRecent(fileName);
    }

    /// <summary>
    /// Function that adds a file to the end of the list
    /// if it is not already in the list.
    /// </summary>
    /// <param name="fileName"></param>
    private void AppendEntry(string fileName)
    {
        // Does not apply MaxEntries, so loading keeps every stored path that still exists.
        RecentFileEntry newEntry = new RecentFileEntry(fileName);
        if(_collection[newEntry.GetKey()]==null)
        {
            base.InnerList.Add(newEntry);
            _collection.Add(newEntry.GetKey(),newEntry);
        }
    }

    /// <summary>
    /// function that adds a file to the front of the list.
    /// </summary>
    /// <param name="fileName"></param>
    public void AddRecent(string fileName)
    {
        // An existing entry moves to the front and keeps its first spelling; the spelling passed
        // in is not stored.
        object currEntry = _collection[fileName.ToLower()];
        if(currEntry == null)
        {
            RecentFileEntry newEntry = new RecentFileEntry(fileName);
            base.InnerList.Insert(0,newEntry);
            _collection.Add(newEntry.GetKey(),newEntry);
        }
        else
        {
            RecentFileEntry currObject = (RecentFileEntry)currEntry;
            base.InnerList.Remove(currObject);
            base.InnerList.Insert(0,currObject);
        }
        // Removes one entry per call. With MaxEntries 9, adding a tenth new file drops the oldest.
        if(base.InnerList.Count>MaxEntries)
        {
            RecentFileEntry lastEntry=(RecentFileEntry)base.InnerList[base.InnerList.Count-1];
            base.InnerList.RemoveAt(base.InnerList.Count-1);
            _collection.Remove(lastEntry.GetKey());
        }
    }

    #endregion

    #region properties


    /// <summary>
    /// Indexes the original names of the file entries.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string this[int index]
    {
        get
        {
            RecentFileEntry currEntry=(RecentFileEntry)base.InnerList[index];
            return currEntry.GetFileName();
        }
    }

    /// <summary>
    /// Gets the display name of the file entry.
    /// </summary>
    /// <param name="index">index of the file entry </param>
    /// <returns></returns>
    public string GetDisplayNameAt(int index)
    {
        RecentFileEntry currEntry=(RecentFileEntry)base.InnerList[index];
        return currEntry.GetDisplayName();
    }

    /// <summary>
    /// Property that returns a string array
    /// of the display names.
    /// </summary>
    public string[] DisplayNames
    {
        get
        {
            string[] returnString=new string[base.InnerList.Count];
            for(int i=0;i<base.InnerList.Count;i++)
                returnString[i]=GetDisplayNameAt(i);
            return returnString;
        }
    }

    #endregion

    #region private class vars

    private System.Collections.Hashtable _collection;

    /// <summary>
    /// Public and mutable; AddRecent reads it on each call.
    /// </summary>
    public static int MaxEntries = 9;

    #endregion

    /// <summary>
    /// Class that holds individual file entries.
    /// </summary>
    private class RecentFileEntry
    {
        public RecentFileEntry(string fileName)
        {
            _originalName=fileName;
            CreateDisplayName();

        }

        /// <summary>
        /// Creates a display name out of a file name.
        /// </summary>
        private void CreateDisplayName()
        {
            // Holds up to 260 characters; the call below is asked for a path of at most 40.
            StringBuilder buffer=new StringBuilder(260,260);

            // Ampersands are doubled so menu captions show them literally instead of as mnemonics.
            // The fallback keeps the undoubled name.
            string fileName=_originalName.Replace("&","&&");
            bool result;
            // shlwapi is a Windows library; where it is missing the full name is shown.
            try
            {
                result=HelpUtilities.PathCompactPathEx(buffer,
                    fileName,40,0);
            }
            catch(DllNotFoundException)
            {
                result=false;
            }

            if(result)
            {
                _displayName=buffer.ToString();
            }
            else
            {
                _displayName=_originalName;
            }
        }

        public string GetFileName()
        {
            return _originalName;
        }

        public string GetDisplayName()
        {
            return _displayName;
        }

        /// <summary>
        /// Lower-cased with the current culture; this is the key used in _collection.
        /// </summary>
        public string GetKey()
        {
            return _originalName.ToLower();
        }
        #region private vars
        private string _originalName;
        private string _displayName;

        #endregion
    }
}
#endregion
