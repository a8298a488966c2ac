using System;
using System.Drawing;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// What a project list row shows: the texts and images of both sides, which handlers may replace.
	/// </summary>
	public class GetItemInfoEventArgs : EventArgs
	{
		private IProject m_Project;
		private string m_DisplayTextLeft;
		private string m_DisplayTextRight;
		private Image m_LeftImage;
		private Image m_RightImage;
		private Image m_Arrow1Image;
		private Image m_Arrow2Image;

		public GetItemInfoEventArgs(IProject project)
		{
			m_Project = project;
		}

		public IProject Project
		{
			get { return m_Project; }
		}

		public IDataSource DataSource1
		{
			get { return m_Project.DataSource1; }
		}

		public IDataSource DataSource2
		{
			get { return m_Project.DataSource2; }
		}

		public string DisplayTextLeft
		{
			get { return m_DisplayTextLeft; }
			set { m_DisplayTextLeft = value; }
		}

		public string DisplayTextRight
		{
			get { return m_DisplayTextRight; }
			set { m_DisplayTextRight = value; }
		}

		public Image LeftImage
		{
			get { return m_LeftImage; }
			set { m_LeftImage = value; }
		}

		public Image RightImage
		{
			get { return m_RightImage; }
			set { m_RightImage = value; }
		}

		public Image Arrow1Image
		{
			get { return m_Arrow1Image; }
			set { m_Arrow1Image = value; }
		}

		/// <summary>
		/// Null draws no second arrow.
		/// </summary>
		public Image Arrow2Image
		{
			get { return m_Arrow2Image; }
			set { m_Arrow2Image = value; }
		}
	}
}
