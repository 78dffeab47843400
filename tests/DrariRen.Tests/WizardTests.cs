using System;
using System.Collections;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DrariRen;
using Xunit;

public class WizardTests
{
    [Fact]
    public void ToolbarWizardLoadsTurnsCropsErasesAndSavesRatedWQ()
    {
        // A colour page: a black block at the top left and a red band below it.
        string szName = ScanFolderPage("wizpage", 800, 1000, g =>
        {
            g.FillRectangle(Brushes.Black, 100, 100, 400, 200);
            g.FillRectangle(Brushes.Red, 100, 700, 600, 100);
        });
        frmWizard w = Open();
        try
        {
            Steps(w, szName);
        }
        finally
        {
            App.Run(m => { if (App.Get<frmWizard>(m, "m_frmWizardWindow") != null) w.Close(); });
        }
    }

    /// <summary>Writes a white page, drawn on by draw, into the scan folder the wizard lists; returns its name.</summary>
    internal static string ScanFolderPage(string szPrefix, int nWidth, int nHeight, Action<Graphics> draw)
    {
        string szName = szPrefix + Guid.NewGuid().ToString("N");
        string szFolder = App.Run(m => m.m_szScanFile).Replace('\\', '/');
        Directory.CreateDirectory(szFolder);
        using (Bitmap bmp = new Bitmap(nWidth, nHeight))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                draw(g);
            }
            bmp.Save(Path.Combine(szFolder, szName + ".jpg"), ImageFormat.Jpeg);
        }
        return szName;
    }

    /// <summary>Opens the wizard from the toolbar and returns it once shown.</summary>
    internal static frmWizard Open()
    {
        FormMain f = App.Form;
        // ShowDialog keeps the UI thread in the wizard's loop, which still runs App.Run's calls.
        f.BeginInvoke(new MethodInvoker(() => App.Call(f, "TSB_Wizard_Click", null, EventArgs.Empty)));
        App.WaitFor(m => App.Get<frmWizard>(m, "m_frmWizardWindow") != null && App.Get<frmWizard>(m, "m_frmWizardWindow").Visible);
        return App.Run(m => App.Get<frmWizard>(m, "m_frmWizardWindow"));
    }

    /// <summary>Start's Next, then a double-click on the named page in the file list.</summary>
    internal static void LoadPage(frmWizard w, string szName)
    {
        App.Run(m =>
        {
            App.Call(w, "btnWQStartNext_Click", null, EventArgs.Empty);
            ListView lv = App.Get<ListView>(w, "lvPicLoadFileList");
            foreach (ListViewItem item in lv.Items)
                item.Selected = (string)item.Tag == szName + ".jpg";
            App.Call(w, "lvPicLoadFileList_DoubleClick", lv, EventArgs.Empty);
        });
    }

    static void Steps(frmWizard w, string szName)
    {
        Assert.True(App.Run(m => App.Get<bool>(m, "m_bWizardDlg")));

        LoadPage(w, szName);
        Assert.Equal("tpWQPicCrop", App.Run(m => App.Get<TabControl>(w, "tabControl1").SelectedTab.Name));

        // Turned right, the page on disk is turned too (1000x800, the block now at the top right).
        App.Run(m => App.Call(w, "btnPicCropR90_Click", null, EventArgs.Empty));
        using (Bitmap bm = App.Read(App.Run(m => App.Get<string>(w, "m_szPicNow"))))
        {
            Assert.Equal(new Size(1000, 800), bm.Size);
            Assert.True(bm.GetPixel(800, 300).R < 80 && bm.GetPixel(50, 300).R > 180);
        }

        // A drag over the whole crop preview, delivered as the picture box raises it.
        Size szBox = App.Run(m => w.PB_CropPreview.Size);
        App.Run(m =>
        {
            App.Mouse(w.PB_CropPreview, "OnMouseDown", 1, 2, 2);
            App.Mouse(w.PB_CropPreview, "OnMouseMove", 0, szBox.Width - 3, szBox.Height - 3);
            App.Mouse(w.PB_CropPreview, "OnMouseUp", 1, szBox.Width - 3, szBox.Height - 3);
        });
        Assert.Equal(new Rectangle(2, 2, szBox.Width - 5, szBox.Height - 5), App.Run(m => App.Get<UserRect>(w, "URect").m_Rect));
        App.Run(m => App.Call(w, "btnPicCropNext_Click", null, EventArgs.Empty));
        PictureBox pbEdit = App.Run(m => App.Get<PictureBox>(w, "PB_PicEditPreview"));
        App.WaitFor(m => pbEdit.Image != null);

        // The edit page erases two parts of the block and takes the second back.
        App.Run(m =>
        {
            foreach (float y in new[] { 0.15f, 0.4f })
            {
                App.Mouse(pbEdit, "OnMouseDown", 1, (int)(pbEdit.Width * 0.72f), (int)(pbEdit.Height * y));
                App.Mouse(pbEdit, "OnMouseUp", 1, (int)(pbEdit.Width * 0.88f), (int)(pbEdit.Height * (y + 0.2f)));
            }
            App.Call(w, "btnPicEditUndo_Click", null, EventArgs.Empty);
        });

        string szTag = "wiztag" + Guid.NewGuid().ToString("N");
        string[] szClass = App.Run(m =>
        {
            App.Call(w, "btnPicEditNext_Click", null, EventArgs.Empty);
            App.Get<RichTextBox>(w, "rtboxPictureTag").Text = szTag;
            ComboBox cbGrade = App.Get<ComboBox>(w, "cboxGrade");
            ComboBox cbType = App.Get<ComboBox>(w, "cboxWQType");
            ComboBox cbKind = App.Get<ComboBox>(w, "cboxWQStyle");
            cbGrade.SelectedIndex = 3;
            cbType.SelectedIndex = 2;
            cbKind.SelectedIndex = 4;
            // 3.5 stars of importance and 2 of mastery, clicked on the star boxes' stars.
            foreach (var click in new[] { Tuple.Create("pboxWQImportance", 65), Tuple.Create("pboxWQMastery", 35) })
            {
                Control stars = App.Get<PictureBox>(w, click.Item1).Controls[0];
                App.Mouse(stars, "OnMouseDown", 1, click.Item2, 10);
                App.Mouse(stars, "OnMouseUp", 1, click.Item2, 10);
            }
            return new[] { cbGrade.Text, cbType.Text, cbKind.Text };
        });

        // Saving asks for a confirmation and then reports; both boxes are answered Yes.
        App.Run(m =>
        {
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += (s, e) =>
            {
                foreach (Form o in new ArrayList(Application.OpenForms))
                    if (o.GetType().Name == "MessageBoxForm")
                        o.DialogResult = DialogResult.Yes;
            };
            t.Start();
            App.Call(w, "btnFieldSetNext_Click", null, EventArgs.Empty);
            t.Stop();
        });
        Assert.Equal("tpAddNewWQ", App.Run(m => App.Get<TabControl>(w, "tabControl1").SelectedTab.Name));

        App.Run(m =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            cmd.CommandText = "SELECT Grade, WQType, WQKind, WQPic, WQImportance, WQMastery FROM WQ WHERE PicTag = @tag";
            cmd.Parameters.AddWithValue("@tag", szTag);
            using (SQLiteDataReader r = cmd.ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal(szClass, new[] { r.GetString(0), r.GetString(1), r.GetString(2) });
                Assert.Equal(new[] { 7, 4 }, new[] { r.GetInt32(4), r.GetInt32(5) });
                // The saved picture is the turned page, white where erased, black where the erase was undone.
                using (Bitmap bm = App.Read(Path.Combine(m.m_szSavePath, r.GetString(3))))
                {
                    Assert.True(bm.Width > bm.Height);
                    Assert.True(bm.GetPixel(bm.Width * 8 / 10, bm.Height / 4).R > 180);
                    Assert.True(bm.GetPixel(bm.Width * 8 / 10, bm.Height / 2).R < 80);
                }
                Assert.False(r.Read());
            }
        });

        // A new crop reaches the edit page without the earlier picture's erases.
        App.Run(m => App.Call(w, "btnPicCropNext_Click", null, EventArgs.Empty));
        App.WaitFor(m => App.Get<System.Collections.Generic.List<Rectangle>>(w, "m_ListEraseRect_Edit").Count == 0);

        App.Run(m => App.Call(w, "btnNewWQGoMain_Click", null, EventArgs.Empty));
        App.WaitFor(m => App.Get<frmWizard>(m, "m_frmWizardWindow") == null);
        Assert.False(App.Run(m => App.Get<bool>(m, "m_bWizardDlg")));
    }
}
