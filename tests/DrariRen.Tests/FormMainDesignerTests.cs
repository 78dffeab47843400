using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DrariRen;
using Xunit;

/// <summary>
/// The main window's designer part: its buttons and toolbar items run their jobs on the controls
/// where the code reads them.
/// </summary>
public class FormMainDesignerTests
{
    // A page put in the scan list and shown, as RefreshScanList does after a load; the record
    // panel is folded first with the Reset button (no crop, so no question).
    private static string ShowNewPage()
    {
        Assert.NotNull(App.Form);
        string szPath = Path.Combine(App.Root, "fmdpage" + Guid.NewGuid().ToString("N") + ".jpg");
        using (Bitmap bmp = new Bitmap(400, 600))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Silver, 40, 40, 300, 100);
            }
            bmp.Save(szPath, ImageFormat.Jpeg);
        }
        App.Run(f =>
        {
            App.Get<PictureBox>(f, "PB_CropPicture").Image = null;
            App.Get<Button>(f, "btnRecordReset").PerformClick();
            App.Get<List<string>>(f, "m_arScanList").Add(szPath);
            App.Call(f, "RefreshScanList", true, false);
        });
        return szPath;
    }

    [Fact]
    public void PullButtonOpensTheRecordPanelAndResetFoldsIt()
    {
        ShowNewPage();
        App.Run(f => App.Get<Button>(f, "btnPullWQMenu").PerformClick());
        Assert.Equal(1, App.Run(f => f.fUIStyle));
        Assert.Equal(0, App.Run(f => App.Get<Panel>(f, "panMain").Width));
        Assert.Equal(App.Run(f => f.ClientSize.Width), App.Run(f => App.Get<Panel>(f, "panCropPicture").Width));
        Assert.True(App.Run(f => f.tabControlWQ.Width > 0 && f.tabControlWQ.TabPages.Count == 4));

        App.Run(f => App.Get<Button>(f, "btnRecordReset").PerformClick());
        Assert.Equal(0, App.Run(f => f.fUIStyle));
        Assert.Equal(App.Run(f => App.Get<Button>(f, "btnPullWQMenu").Width), App.Run(f => App.Get<Panel>(f, "panCropPicture").Width));
    }

    [Fact]
    public void ToolbarZoomInDoublesThePageAndFitGivesItBack()
    {
        ShowNewPage();
        Size szFit = App.Run(f => f.PB_Main.Size);
        App.Run(f => App.Get<ToolStripButton>(f, "TSB_ZoomIn").PerformClick());
        Assert.Equal(new Size(szFit.Width * 2, szFit.Height * 2), App.Run(f => f.PB_Main.Size));
        Assert.Equal("2x", App.Run(f => App.Get<ToolStripLabel>(f, "LSB_ZoomRatio").Text));

        App.Run(f => App.Get<ToolStripButton>(f, "TSB_FitWin").PerformClick());
        Assert.Equal(szFit, App.Run(f => f.PB_Main.Size));
        Assert.Equal("1x", App.Run(f => App.Get<ToolStripLabel>(f, "LSB_ZoomRatio").Text));
    }

    [Fact]
    public void GraySliderAtItsTopRemovesGrayIntoANewFile()
    {
        string szPage = ShowNewPage();
        // The slider is let go at its highest level, raised as the track bar raises it.
        App.Run(f =>
        {
            TrackBar tbar = App.Get<TrackBar>(f, "tbarPicCropGrayLevel");
            tbar.Value = tbar.Maximum;
            App.Call(tbar, "OnMouseCaptureChanged", EventArgs.Empty);
        });
        App.WaitFor(f => f.Enabled && App.Get<List<string>>(f, "m_arScanList").Contains(szPage) == false);
        string[] entry = App.Run(f => App.Get<List<string>>(f, "m_arScanList").Find(s => s.StartsWith(szPage + ",")).Split(','));
        Assert.Equal("5", entry[2]);
        Assert.True(File.Exists(entry[1]));
        Assert.True(App.Run(f => App.Get<CheckBox>(f, "CB_PicCropGrayLevel").Checked));
    }
}
