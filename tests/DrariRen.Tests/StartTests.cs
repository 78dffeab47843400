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
}
