using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

// Runs code that may open modal windows: message boxes are read and closed, any other new window
// is handed to a handler once. Needs an X display (DISPLAY).
static class Dialogs
{
	public static List<string> Run(Action action, Action<Form> onDialog = null)
	{
		List<string> messages = new List<string>();
		ArrayList handled = new ArrayList(Application.OpenForms);
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (handled.Contains(form) || !form.Visible)
					continue;
				handled.Add(form);
				if (form.GetType().Name == "MessageBoxForm")
				{
					messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
					form.Close();
				}
				else if (onDialog != null)
					onDialog(form);
				else
					form.Close();
			}
		};
		timer.Start();
		try
		{
			action();
		}
		finally
		{
			timer.Stop();
			timer.Dispose();
		}
		return messages;
	}

	public static T Field<T>(object owner, string name)
	{
		for (Type type = owner.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
			if (field != null)
				return (T)field.GetValue(owner);
		}
		throw new MissingFieldException(owner.GetType().Name, name);
	}

}
