using System;
using System.Drawing;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// A project list row about to be drawn. Handled skips the default frame and everything after it;
	/// HandledInnerArea skips the default fill and the row's contents.
	/// </summary>
	public class DrawItemEventArgs : EventArgs
	{
		private IProject m_Project;
		private Graphics m_Graphics;
		private Rectangle m_Bounds;
		private bool m_IsCurrent;
		private bool m_IsSelected;
		private bool m_Handled;
		private bool m_HandledInnerArea;

		public DrawItemEventArgs(IProject project, Graphics graphics, Rectangle bounds, bool isCurrent, bool isSelected)
		{
			m_Project = project;
			m_Graphics = graphics;
			m_Bounds = bounds;
			m_IsCurrent = isCurrent;
			m_IsSelected = isSelected;
		}

		public IProject Project
		{
			get { return m_Project; }
		}

		public Graphics Graphics
		{
			get { return m_Graphics; }
		}

		public Rectangle Bounds
		{
			get { return m_Bounds; }
		}

		public bool IsCurrent
		{
			get { return m_IsCurrent; }
		}

		public bool IsSelected
		{
			get { return m_IsSelected; }
		}

		public bool Handled
		{
			get { return m_Handled; }
			set { m_Handled = value; }
		}

		public bool HandledInnerArea
		{
			get { return m_HandledInnerArea; }
			set { m_HandledInnerArea = value; }
		}
	}
}
