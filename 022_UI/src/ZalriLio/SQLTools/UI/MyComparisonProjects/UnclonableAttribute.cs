/*
 * Marks fields that ProjectBase.CopyTo skips when it copies a project by reflection.
 */
using System;
using System.ComponentModel;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Field)]
	public class UnclonableAttribute : Attribute
	{
		public UnclonableAttribute()
		{}
	}
}
