/*
 * Drives the main window's scan list from the test thread, wrapping each form access in App.Run
 * and using App.WaitFor for jobs that finish later, such as a file dialog closing or a scan
 * completing. Page writes JPEG test pages. Scan drops pages into the folder named by
 * DRARIREN_SCAN_PAGES, clicks the scan button, and returns only the entries added after the count
 * it took first. This keeps each test independent of what earlier tests left in the shared list.
 * Gray pushes a level through the slider's release handler and waits for the last entry to change.
 * Private controls and handlers are reached by name through App.Get and App.Call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrariRen;
using Xunit;

/// <summary>
/// The scan list jobs of the main window, run through its toolbar buttons: load, scan, preview,
/// rotate, zoom, delete, and the scanner kept across a device-change rescan. The list is shared
/// with the other tests, so each test compares counts before and after.
/// </summary>
public class ScanTests
{
    // A white page with a black quarter at its top left, so a turn can be told from its mirror.
    static string Page(string szDir, int nWidth, int nHeight)
    {
        // CreateDirectory does nothing when the folder already exists, so repeated calls for the
        // same folder are harmless.
        Directory.CreateDirectory(szDir);
        // The name is the current tick count, so successive calls write separate files instead of
        // overwriting an earlier page.
        string szPath = Path.Combine(szDir, DateTime.Now.Ticks + ".jpg");
        using (Bitmap bm = new Bitmap(nWidth, nHeight))
        {
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                // Integer division sizes the block: for a 320x200 page it covers x 0..79 and y
                // 0..49.
                g.FillRectangle(Brushes.Black, 0, 0, nWidth / 4, nHeight / 4);
            }
            // JPEG is lossy, so the pixel checks in the rotate test use thresholds (red below 80
            // or above 180) rather than exact colors.
            bm.Save(szPath, ImageFormat.Jpeg);
        }
        return szPath;
    }

    static List<string> ScanList(FormMain f)
    {
        // The list is read from the form's private m_arScanList field by name, not from the list
        // view.
        return App.Get<List<string>>(f, "m_arScanList");
    }

    static void Click(FormMain f, string szButton)
    {
        App.Get<ToolStripButton>(f, szButton).PerformClick();
    }

    // Scans pages of the given sizes with the stand-in scanner and returns the new list entries.
    static List<string> Scan(params Size[] arSizes)
    {
        // The count taken here lets the wait and the Skip below pick out only this scan's entries.
        int nBefore = App.Run(f => ScanList(f).Count);
        // The test pages go into this folder, and the scan is expected to produce one list entry
        // per page written.
        string szPages = Environment.GetEnvironmentVariable("DRARIREN_SCAN_PAGES");
        foreach (Size size in arSizes)
        {
            Page(szPages, size.Width, size.Height);
        }
        try
        {
            // The scan finishes later, so the count is polled: with 5 entries already listed and
            // two sizes, it waits for 7.
            App.Run(f => Click(f, "TSB_Scan"));
            App.WaitFor(f => ScanList(f).Count == nBefore + arSizes.Length);
        }
        finally
        {
            // The folder is emptied even when the wait fails, so leftover pages cannot leak into a
            // later scan.
            foreach (string szFile in Directory.GetFiles(szPages))
            {
                File.Delete(szFile);
            }
        }
        // Skip(nBefore) returns the new entries in list order, which matches the order of arSizes
        // in the assertions below.
        return App.Run(f => ScanList(f).Skip(nBefore).ToList());
    }

    [Fact]
    public void LoadCopiesTheChosenPicturesIntoTheTempFolderAndListsThem()
    {
        string szDir = Path.Combine(App.Root, "load");
        string szA = Page(szDir, 320, 200), szB = Page(szDir, 200, 280);
        int nBefore = App.Run(f => ScanList(f).Count);
        // The dialog is found by this localized title, so it must match the title the load button
        // gives the dialog.
        string szTitle = FormMain.m_ResLang.GetString("MAIN_TXT_OPENFILE");

        // The button opens the file dialog, which is then filled in and accepted as a user does.
        // It starts in a folder without pictures: Mono's dialog deadlocks when Open is clicked
        // while it is still drawing thumbnails of the pictures it lists.
        string szScanFile = App.Run(f => f.m_szScanFile);
        // The earlier scan folder was saved just above and is restored in the finally block,
        // because the scan test looks for scanned files under m_szScanFile.
        App.Run(f => f.m_szScanFile = Path.Combine(App.Root, "nopictures"));
        Directory.CreateDirectory(Path.Combine(App.Root, "nopictures"));
        try
        {
            // BeginInvoke posts the click instead of running it, because the click shows a modal
            // dialog and would not return until the dialog is accepted.
            App.Form.BeginInvoke(new MethodInvoker(() => Click(App.Form, "TSB_LoadPic")));
            Form dlg = null;
            // The condition assigns dlg as a side effect, so after the wait dlg holds the visible
            // dialog.
            App.WaitFor(f => (dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == szTitle && x.Visible)) != null);
            App.Run(f =>
            {
                // The exact-type match skips controls derived from ComboBox, and the topmost
                // remaining one is taken as the file-name box.
                ComboBox cbName = dlg.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First();
                // Each path is quoted and the two are separated by a space, the multi-file form of
                // the name box, so one accept picks both pictures.
                cbName.Text = "\"" + szA + "\" \"" + szB + "\"";
                ((Button)dlg.AcceptButton).PerformClick();
            });
            // Copying and listing happen after the dialog closes, so the test waits for the list
            // view to grow by two.
            App.WaitFor(f => App.Get<ListView>(f, "lvScanList").Items.Count == nBefore + 2);
        }
        finally
        {
            App.Run(f => f.m_szScanFile = szScanFile);
        }

        App.Run(f =>
        {
            List<string> list = ScanList(f);
            Assert.Equal(nBefore + 2, list.Count);
            // The image list grows by two as well, one thumbnail per new entry.
            Assert.Equal(nBefore + 2, App.Get<ImageList>(f, "imageList1").Images.Count);
            for (int i = 0; i < 2; i++)
            {
                string szCopy = list[nBefore + i];
                // Entries are copies in the temp folder, and the byte comparison on the next line
                // shows each copy matches its source unchanged.
                Assert.StartsWith(f.m_szTmpPath, szCopy);
                Assert.Equal(File.ReadAllBytes(i == 0 ? szA : szB), File.ReadAllBytes(szCopy));
            }
            // The last one is selected and shown; selecting the first shows it.
            ListView lv = App.Get<ListView>(f, "lvScanList");
            Assert.True(lv.Items[nBefore + 1].Selected);
            // The 200x280 size identifies szB, the last one loaded.
            Assert.Equal(new Size(200, 280), f.PB_Main.Image.Size);
            // The last item is deselected first, so only the first stays selected and the preview
            // has to follow it to 320x200.
            lv.Items[nBefore + 1].Selected = false;
            lv.Items[nBefore].Selected = true;
            Assert.Equal(new Size(320, 200), f.PB_Main.Image.Size);
        });
    }

    [Fact]
    public void OpenFileListsTheChosenPictureInAnEmptyScanList()
    {
        string szPicture = Page(Path.Combine(App.Root, "openfile"), 240, 330);
        App.Run(f =>
        {
            // Delete is clicked until the list is empty, so the opened picture becomes its only
            // entry.
            while (ScanList(f).Count > 0)
            {
                Click(f, "TSB_Delete");
            }
        });

        // The open file dialog is filled in and accepted as a user does.
        App.Form.BeginInvoke(new MethodInvoker(() => App.Call(App.Form, "btnOpenFile_Click", null, EventArgs.Empty)));
        Form dlg = null;
        // The dialog's title is not known here, so the first visible form whose type comes from
        // the System.Windows.Forms namespace is taken as the dialog.
        App.WaitFor(f => (dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Namespace == "System.Windows.Forms")) != null);
        App.Run(f =>
        {
            ComboBox cbName = dlg.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First();
            cbName.Text = szPicture;
            ((Button)dlg.AcceptButton).PerformClick();
        });
        // Listing happens after the dialog closes, hence the wait for exactly one item.
        App.WaitFor(f => App.Get<ListView>(f, "lvScanList").Items.Count == 1);

        App.Run(f =>
        {
            Assert.Single(ScanList(f));
            Assert.StartsWith(f.m_szTmpPath, ScanList(f)[0]);
            Assert.Equal(File.ReadAllBytes(szPicture), File.ReadAllBytes(ScanList(f)[0]));
            Assert.Equal(new Size(240, 330), f.PB_Main.Image.Size);
        });
    }

    [Fact]
    public void ScanAddsEachPageOfTheScannerToTheListAndTheScanFolder()
    {
        int nBefore = App.Run(f => ScanList(f).Count);
        // A portrait page and then a landscape one, so their order in the returned entries can be
        // checked by size.
        List<string> added = Scan(new Size(300, 420), new Size(420, 300));

        App.Run(f =>
        {
            Assert.Equal(nBefore + 2, App.Get<ListView>(f, "lvScanList").Items.Count);
            Assert.Equal(new Size(300, 420), App.Read(added[0]).Size);
            Assert.Equal(new Size(420, 300), App.Read(added[1]).Size);
            foreach (string szPath in added)
            {
                Assert.StartsWith(f.m_szTmpPath, szPath);
                // The scan folder path is joined to the file name by plain concatenation, so the
                // test relies on m_szScanFile ending with a separator.
                Assert.True(File.Exists(f.m_szScanFile + Path.GetFileName(szPath)));
            }
            // The preview shows the last scanned page, the 420x300 one.
            Assert.Equal(new Size(420, 300), f.PB_Main.Image.Size);
            Assert.True(f.PB_Main.Enabled);
        });
    }

    [Fact]
    public void RotateTurnsTheSelectedPageOnDisk()
    {
        string szPath = Scan(new Size(320, 200))[0];

        // After a right turn the 320x200 page becomes 200x320, and a pixel (x, y) moves to (199 -
        // y, x). The black block therefore spans x 150..199 and y 0..79, so (190, 10) is dark and
        // (10, 10) stays white.
        App.Run(f => Click(f, "TSB_R90"));
        using (Bitmap bm = App.Read(szPath))
        {
            // Turned right: the black corner goes from the top left to the top right.
            Assert.Equal(new Size(200, 320), bm.Size);
            Assert.True(bm.GetPixel(190, 10).R < 80 && bm.GetPixel(10, 10).R > 180);
        }
        App.Run(f => Click(f, "TSB_L90"));
        using (Bitmap bm = App.Read(szPath))
        {
            Assert.Equal(new Size(320, 200), bm.Size);
            // The left turn undoes the right one: the block is back at the top left, and (310, 10)
            // lies outside its x range of 0..79.
            Assert.True(bm.GetPixel(10, 10).R < 80 && bm.GetPixel(310, 10).R > 180);
        }
        Assert.Equal(new Size(320, 200), App.Run(f => f.PB_Main.Image.Size));
    }

    [Fact]
    public void ZoomInStopsAtFourAndZoomOutHalvesThePreview()
    {
        Scan(new Size(300, 400));
        App.Run(f =>
        {
            // Fit to window resets the zoom to 1x, and the size read next is the base for the
            // scale checks.
            Click(f, "TSB_FitWin");
            Size size = f.PB_Main.Size;
            Func<string> ratio = () => App.Get<ToolStripLabel>(f, "LSB_ZoomRatio").Text;
            // Three clicks move the label 1x, 2x, 3x, 4x while the preview doubles each time. The
            // label and the scale therefore differ: at 4x the preview is eight times the fitted
            // size, and after one zoom-out it is four times.
            for (int i = 0; i < 3; i++)
            {
                Click(f, "TSB_ZoomIn");
            }
            Assert.Equal("4x", ratio());
            Assert.Equal(new Size(size.Width * 8, size.Height * 8), f.PB_Main.Size);
            // The zoom-in button is disabled at the 4x limit and enabled again after one step
            // back.
            Assert.False(App.Get<ToolStripButton>(f, "TSB_ZoomIn").Enabled);
            Click(f, "TSB_ZoomOut");
            Assert.Equal("3x", ratio());
            Assert.Equal(new Size(size.Width * 4, size.Height * 4), f.PB_Main.Size);
            Assert.True(App.Get<ToolStripButton>(f, "TSB_ZoomIn").Enabled);
            Click(f, "TSB_FitWin");
            Assert.Equal("1x", ratio());
            Assert.Equal(size, f.PB_Main.Size);
        });
    }

    [Fact]
    public void DeleteRemovesTheSelectedPageAndItsFile()
    {
        List<string> added = Scan(new Size(200, 200), new Size(220, 220));
        App.Run(f =>
        {
            int nBefore = ScanList(f).Count;
            ListView lv = App.Get<ListView>(f, "lvScanList");
            // After a scan the last entry is selected. It is unselected here so that only
            // added[0], the second-to-last entry, is deleted.
            lv.Items[nBefore - 1].Selected = false;
            lv.Items[nBefore - 2].Selected = true;
            Click(f, "TSB_Delete");

            Assert.Equal(nBefore - 1, ScanList(f).Count);
            Assert.Equal(nBefore - 1, lv.Items.Count);
            // The page's file is removed along with its entry, and the other new page becomes the
            // last entry.
            Assert.False(File.Exists(added[0]));
            Assert.Equal(added[1], ScanList(f).Last());
        });
    }

    // Sets the gray level of the selected (last) page as the slider's release does; waits for
    // the scanner's result and returns the page's entry.
    static string[] Gray(int nLevel)
    {
        string szBefore = App.Run(f => ScanList(f).Last());
        App.Run(f =>
        {
            // Setting Value does not apply the level by itself; the handler that the slider's
            // release runs is called directly to apply it.
            App.Get<TrackBar>(f, "tbarPicCropGrayLevel").Value = nLevel;
            App.Call(f, "tbarPicCropGrayLevel_MouseCaptureChanged", null, EventArgs.Empty);
        });
        // The helper waits for both conditions: the form enabled again and a new last entry.
        App.WaitFor(f => f.Enabled && ScanList(f).Last() != szBefore);
        // A gray-level entry holds comma-separated parts; the test below expects the first two to
        // be files that Delete removes.
        return App.Run(f => ScanList(f).Last().Split(','));
    }

    [Fact]
    public void GrayRemovedPageStaysTurnedAtANewLevelAndDeleteRemovesItsFiles()
    {
        Scan(new Size(320, 200));
        // The page is turned between two gray-level changes, and the second change must keep the
        // 200x320 turned shape.
        Gray(2);
        App.Run(f => Click(f, "TSB_R90"));
        string[] parts = Gray(1);
        Assert.Equal(new Size(200, 320), App.Run(f => f.PB_Main.Image.Size));
        App.Run(f => Click(f, "TSB_Delete"));
        Assert.False(File.Exists(parts[0]));
        Assert.False(File.Exists(parts[1]));
    }

    [Fact]
    public void DeviceChangeRescanKeepsTheScannerOpenAndSelected()
    {
        App.Run(f =>
        {
            // Two device-change messages are delivered in turn. After each one the device box
            // keeps its selection, the scanner handle stays non-zero and scanning stays enabled.
            foreach (int nEvent in new int[] { 0x8004, 0x8000 })
            {
                // Message.Create takes the window handle, message id, WParam and LParam, and the
                // event code travels in WParam.
                Message m = Message.Create(f.Handle, 0x219, (IntPtr)nEvent, IntPtr.Zero);
                App.Call(f, "WndProc", m);
                Assert.Equal("Stand-in Scanner", f.COMBO_DEVICE_LIST.Text);
                Assert.NotEqual(IntPtr.Zero, App.Get<IntPtr>(f, "m_hAviScanHnd"));
                Assert.True(App.Get<ToolStripButton>(f, "TSB_Scan").Enabled);
            }
        });
        // A scan after both messages still adds exactly one entry.
        Assert.Single(Scan(new Size(200, 300)));
    }
}
