/*
 * Reads localized strings from the executing assembly's embedded Resources set through one shared
 * ResourceManager, created once in the static constructor.
 */
using System;
using System.Reflection;
using System.Resources;
using System.ComponentModel;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Resources {
		static private ResourceManager _resourceMan;

		static Resources() {
			_resourceMan = new ResourceManager("ZalriLio.SQLTools.UI.MyComparisonProjects.Resources", Assembly.GetExecutingAssembly());
		}

		public static string GetString(string key) {
			string str = _resourceMan.GetString(key);
			if (str == null) {
				// For example, a missing key "X.Text" yields "[X.Text]".
				str = String.Format("[{0}]", key);
			}
			return str;
		}
		public Resources() {
		}
	}
}
