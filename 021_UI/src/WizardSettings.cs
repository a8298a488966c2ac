/*
 * Wraps, as a component, a 16x16 image list loaded from this class's resources, copies its images
 * into an array once, and maps each schema object type it knows to a short code string and to one
 * of those images. Unknown object types make both lookups throw ArgumentException.
 */
using System;
using System.Drawing;
using ZalriLio.SQLCompare.Engine;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

/// <summary>
/// Provides the icons of the schema object types.
/// </summary>
internal class WizardSettings:System.ComponentModel.Component
{
	
	#region public class variables
	public System.Windows.Forms.ImageList icons;
	#endregion

	#region private class variables
	private System.ComponentModel.IContainer components;
	private Image[] _imageArray;
	#endregion



	public WizardSettings(IContainer container)
	{
		// Adding itself lets the given container dispose this component along with its other
		// components.
		container.Add(this);
		// Must run before SetupImageArray, which reads icons and would find it null otherwise.
		InitializeComponent();
		SetupImageArray();
	}

	public WizardSettings()
	{
		InitializeComponent();
		SetupImageArray();
	}

	private void SetupImageArray()
	{
		// The array length is fixed at the image count here; GetObjectTypeIcon reaches index 10,
		// so fewer than eleven images makes a Rule lookup throw IndexOutOfRangeException.
		_imageArray=new Image[icons.Images.Count];
		for(int i=0;i<_imageArray.Length;i++)
		{
			_imageArray[i]=icons.Images[i];
		}
	}
	private void InitializeComponent()
	{
		this.components=new System.ComponentModel.Container();
		ResourceManager resources=new System.Resources.ResourceManager(typeof(WizardSettings));
        this.icons = new System.Windows.Forms.ImageList(this.components);
        // 
        // icons
        // 
        this.icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.icons.TransparentColor = System.Drawing.Color.Transparent;
        this.icons.ImageSize = new System.Drawing.Size(16, 16);
	}


	/// <summary>
	/// Returns the code of the given object type.
	/// </summary>
	/// <param name="objectType"></param>
	/// <returns></returns>
	public string GetObjectTypeCode(ObjectType objectType)
	{
		// For example, ObjectType.View returns "8".
		switch(objectType)
		{
			case ObjectType.Assembly:
				return "1";
			case ObjectType.Function:
				return "2";
			case ObjectType.Table:
				return "3";
			case ObjectType.StoredProcedure:
				return "4";
			case ObjectType.SqlInlineTableFunction:
				return "5";
			case ObjectType.SqlTableFunction:
				return "6";
			case ObjectType.UDT:
				return "7";
			case ObjectType.View:
				return "8";
			case ObjectType.ExtendedProperty:
				return "9";
			case ObjectType.Rule:
				return "10";
			default:
				throw new ArgumentException("Unknown object type", objectType.ToString());
		}
	}

	public Image GetObjectTypeIcon(ObjectType objectType)
	{
		switch(objectType)
		{
			case ObjectType.Assembly:
				return _imageArray[0];
			case ObjectType.Function:
				return _imageArray[1];
			case ObjectType.Table:
				return _imageArray[2];
			case ObjectType.StoredProcedure:
				return _imageArray[4];
			case ObjectType.SqlInlineTableFunction:
				return _imageArray[5];
			case ObjectType.SqlTableFunction:
				return _imageArray[6];
			case ObjectType.UDT:
				return _imageArray[7];
			case ObjectType.View:
				return _imageArray[8];
			case ObjectType.ExtendedProperty:
				return _imageArray[9];
			case ObjectType.Rule:
				return _imageArray[10];
			default:
				throw new ArgumentException("Unknown object type", objectType.ToString());
		}
	}
}
