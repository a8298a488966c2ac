using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLPackager;

/// <summary>
/// The window shown while the program starts and reads its settings.
/// </summary>
internal class SQLPackagerWizardSplashForm : Form
{
    public SQLPackagerWizardSplashForm()
    {
        Label titleLabel = new Label();
        titleLabel.Font = new Font("Arial", 20, FontStyle.Bold);
        titleLabel.Location = new Point(20, 30);
        titleLabel.Size = new Size(360, 40);
        titleLabel.Text = AppInfo.ProductName;
        Label versionLabel = new Label();
        versionLabel.Location = new Point(20, 100);
        versionLabel.Size = new Size(360, 40);
        versionLabel.Text = BuildInfo.Version;

        BackColor = Color.White;
        ClientSize = new Size(400, 160);
        Controls.Add(titleLabel);
        Controls.Add(versionLabel);
        FormBorderStyle = FormBorderStyle.None;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = AppInfo.ProductName;
    }

    /// <summary>
    /// Keeps the splash above the other windows and paints it before the slow start-up work.
    /// </summary>
    public void MakeSureSplashFormStaysOnTop()
    {
        TopMost = true;
        Refresh();
    }
}
