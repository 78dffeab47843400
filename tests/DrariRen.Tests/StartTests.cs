using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using DrariRen;
using Xunit;

/// <summary>
/// The start as Program.Main runs it on a fresh machine: the template database copied in, the
/// stand-in scanner found and opened and the toolbar enabled.
/// </summary>
public class StartTests
{
    [Fact]
    public void StartOpensTheWindowWithTheScannerListedAndTheToolbarEnabled()
    {
        Assert.Equal("Stand-in Scanner", App.Run(f => App.Get<ComboBox>(f, "COMBO_DEVICE_LIST").Text));
        Assert.True(App.Run(f => App.Get<ToolStripButton>(f, "TSB_LoadPic").Enabled && App.Get<ToolStripButton>(f, "TSB_Scan").Enabled));
        Assert.True(App.Run(f => f.bDeviceOnline && f.sqlite_conn.State == System.Data.ConnectionState.Open));
        Assert.True(App.Run(f => App.Get<ComboBox>(f, "cboxWQReason").Items.Count > 1));
    }

    [Fact]
    public void AnOlderDatabaseInADataFolderWithDigitsIsUpgradedToTheBundledOne()
    {
        // The data folder's name has digits; the older database there is version 50, the bundled one 100.
        string szDir = Path.Combine(App.Root, "data2027");
        Directory.CreateDirectory(szDir);
        string szBundled = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "res", "DrariRen100.db");
        File.Copy(szBundled, Path.Combine(szDir, "DrariRen50.db"));
        App.Run(f =>
        {
            string szDBPath = f.m_szDBPath;
            SQLiteConnection conn = f.sqlite_conn;
            f.m_szDBPath = szDir;
            try
            {
                App.Call(f, "InitialSQL");
                Assert.Equal(Path.Combine(szDir, "DrariRen100.db"), f.m_szDBPath);
                // The bundled database was copied in: its tables are there.
                Assert.Equal(1, App.Scalar(f, "SELECT COUNT(*) FROM sqlite_master WHERE name = @p0", "WQ"));
                f.sqlite_conn.Close();
            }
            finally
            {
                f.m_szDBPath = szDBPath;
                f.sqlite_conn = conn;
            }
        });
    }
}
