using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// The other half of PackageHeaderControl2: the header over one side of the package view, with
/// that side's package and version, and the versions to choose from.
/// </summary>
internal partial class PackageHeaderControl2
{
    public delegate void HeaderChangedHandler(object sender, PackageSelectionEventArgs e);

    public event HeaderChangedHandler SelectAll;
    public event EventHandler PrintClicked;

    /// <summary>
    /// The side's package row: the left one for a header with its icon on the right.
    /// </summary>
    private ComparisonItem GetSidePackage()
    {
        return rightHandSide ? ComparisonApp.GetLeftPackage() : ComparisonApp.GetRightPackage();
    }

    private IPackageVersion GetSideVersion()
    {
        return rightHandSide ? ComparisonApp.GetLeftVersion() : ComparisonApp.GetRightVersion();
    }

    /// <summary>
    /// Fills the drop-down with the versions of the side's package and selects the side's version.
    /// </summary>
    private void SetSelectedHeaderFakeItem()
    {
        itemChangingCalls++;
        comboBox.Items.Clear();
        ComparisonItem item = GetSidePackage();
        IPackage package = item == null ? null : (rightHandSide ? item.LeftPackage : item.RightPackage);
        if (package != null)
        {
            foreach (IPackageVersion version in package.Versions)
            {
                comboBox.Items.Add(new PackageVersionItem(package.Name, version, version.CreationDate.ToString(), item));
            }
        }
        comboBox.Enabled = comboBox.Items.Count > 1;
        itemChangingCalls--;
        SetSelectedHeaderFakeItem(GetSideVersion());
        Invalidate();
    }

    /// <summary>
    /// The subtitle tells the side's version (its date and description), and offers the other
    /// versions when there are some.
    /// </summary>
    private void UpdateSubtitle()
    {
        IPackageVersion version = GetSideVersion();
        if (version == null)
        {
            subtitleComponent.Text = resources.GetString("Caption.Details.NoPackageSelected");
            return;
        }
        string text = string.Format(resources.GetString("Subtitle.Version"), version.CreationDate, version.Description);
        if (comboBox.Items.Count > 1)
        {
            text += " " + resources.GetString("Subtitle.OtherVersions");
        }
        subtitleComponent.Text = text;
    }

    /// <summary>
    /// A click on the subtitle's link shows or hides the versions drop-down.
    /// </summary>
    private void PackageHeaderControl__UrlClicked(object sender, EventArgs e)
    {
        comboBox.Visible = !comboBox.Visible && comboBox.Items.Count > 1;
        if (PrintClicked != null)
        {
            PrintClicked(this, e);
        }
    }

    private Image GetIndexingGraphic(PackageVersionItem item)
    {
        ThemeResources theme = ComparisonApp.GetThemeResources();
        return rightHandSide ? theme.PackageOneImage : theme.PackageTwoImage;
    }

    /// <summary>
    /// A gradient background, the side's image, and the package's name with its version.
    /// </summary>
    private void PackageHeaderControl_Paint(object sender, PaintEventArgs e)
    {
        colorStart = SystemColors.Control;
        colorEnd = SystemColors.ControlLightLight;
        Rectangle r = ClientRectangle;
        if (r.Width <= 0 || r.Height <= 0)
        {
            return;
        }
        using (LinearGradientBrush back = new LinearGradientBrush(r, colorStart, colorEnd, rightHandSide ? 0f : 180f))
        {
            e.Graphics.FillRectangle(back, r);
        }
        ThemeResources theme = ComparisonApp.GetThemeResources();
        Image image = rightHandSide ? theme.LeftHeaderImage : theme.RightHeaderImage;
        if (image != null && imageRectangle.Width > 0)
        {
            e.Graphics.DrawImage(image, imageRectangle);
        }
        ComparisonItem item = GetSidePackage();
        IPackageVersion version = GetSideVersion();
        if (!comboBox.Visible)
        {
            Rectangle title = new Rectangle(comboBox.Left, 4, comboBox.Width, subtitleComponent.Top - 4);
            PackageVersionItem shown = item == null || version == null ? null : new PackageVersionItem(version.Name, version, version.CreationDate.ToString(), item);
            ShowItem(shown, e.Graphics, title, false, false);
        }
    }
}

/// <summary>
/// A version in a package header's drop-down.
/// </summary>
internal class PackageVersionItem
{
    public string text;
    public IPackageVersion version;
    public string name;
    public ComparisonItem package;

    public PackageVersionItem(string text, IPackageVersion version, string name, ComparisonItem package)
    {
        this.text = text;
        this.version = version;
        this.name = name;
        this.package = package;
    }

    public override string ToString()
    {
        return name;
    }
}

/// <summary>
/// The counts a package header hands to the package view: packages filtered on each side and
/// objects shown.
/// </summary>
internal class PackageSelectionEventArgs : EventArgs
{
    private int insertTarget;
    private int deleteTarget;
    private int resultType;

    public PackageSelectionEventArgs(int insertTarget, int deleteTarget, int resultType)
    {
        this.insertTarget = insertTarget;
        this.deleteTarget = deleteTarget;
        this.resultType = resultType;
    }

    public int GetInsertTarget() { return insertTarget; }
    public int GetDeleteTarget() { return deleteTarget; }
    public int GetResultType() { return resultType; }
}
