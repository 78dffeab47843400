using System;
using System.Collections;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DrariRen;
using Xunit;

public class WizardTests
{
    [Fact]
    public void ToolbarWizardLoadsCropsAndSavesClassifiedWQ()
    {
        FormMain f = App.Form;
        string szName = "wizpage" + Guid.NewGuid().ToString("N");
        string szFolder = App.Run(m => m.m_szScanFile).Replace('\\', '/');
        Directory.CreateDirectory(szFolder);
        using (Bitmap bmp = new Bitmap(800, 1000))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 100, 100, 400, 200);
            }
            bmp.Save(Path.Combine(szFolder, szName + ".jpg"), ImageFormat.Jpeg);
        }

        // ShowDialog keeps the UI thread in the wizard's loop, which still runs App.Run's calls.
        f.BeginInvoke(new MethodInvoker(() => App.Call(f, "TSB_Wizard_Click", null, EventArgs.Empty)));
        App.WaitFor(m => App.Get<frmWizard>(m, "m_frmWizardWindow") != null && App.Get<frmWizard>(m, "m_frmWizardWindow").Visible);
        frmWizard w = App.Run(m => App.Get<frmWizard>(m, "m_frmWizardWindow"));
        try
        {
            Steps(w, szName);
        }
        finally
        {
            App.Run(m => { if (App.Get<frmWizard>(m, "m_frmWizardWindow") != null) w.Close(); });
        }
    }

    static void Steps(frmWizard w, string szName)
    {
        Assert.True(App.Run(m => App.Get<bool>(m, "m_bWizardDlg")));

        App.Run(m =>
        {
            App.Call(w, "btnWQStartNext_Click", null, EventArgs.Empty);
            ListView lv = App.Get<ListView>(w, "lvPicLoadFileList");
            foreach (ListViewItem item in lv.Items)
                item.Selected = (string)item.Tag == szName + ".jpg";
            App.Call(w, "lvPicLoadFileList_DoubleClick", lv, EventArgs.Empty);
        });
        Assert.Equal("tpWQPicCrop", App.Run(m => App.Get<TabControl>(w, "tabControl1").SelectedTab.Name));

        // A drag over the crop preview, delivered as the picture box raises it.
        App.Run(m =>
        {
            Mouse(w.PB_CropPreview, "OnMouseDown", 1, 40, 40);
            Mouse(w.PB_CropPreview, "OnMouseMove", 0, 300, 200);
            Mouse(w.PB_CropPreview, "OnMouseUp", 1, 300, 200);
        });
        Assert.Equal(new Rectangle(40, 40, 260, 160), App.Run(m => App.Get<UserRect>(w, "URect").m_Rect));
        App.Run(m => App.Call(w, "btnPicCropNext_Click", null, EventArgs.Empty));
        App.WaitFor(m => App.Get<PictureBox>(w, "PB_PicEditPreview").Image != null);
        Size szCrop = App.Run(m => App.Get<PictureBox>(w, "PB_PicEditPreview").Image.Size);
        Assert.True(szCrop.Width < 800 && szCrop.Height < 1000);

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
            cmd.CommandText = "SELECT Grade, WQType, WQKind, WQPic FROM WQ WHERE PicTag = @tag";
            cmd.Parameters.AddWithValue("@tag", szTag);
            using (SQLiteDataReader r = cmd.ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal(szClass, new[] { r.GetString(0), r.GetString(1), r.GetString(2) });
                Assert.True(File.Exists(Path.Combine(m.m_szSavePath.Replace('\\', '/'), r.GetString(3))));
                Assert.False(r.Read());
            }
        });

        App.Run(m => App.Call(w, "btnNewWQGoMain_Click", null, EventArgs.Empty));
        App.WaitFor(m => App.Get<frmWizard>(m, "m_frmWizardWindow") == null);
        Assert.False(App.Run(m => App.Get<bool>(m, "m_bWizardDlg")));
    }

    static void Mouse(Control c, string szEvent, int nClicks, int x, int y)
    {
        typeof(Control).GetMethod(szEvent, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, nClicks, x, y, 0) });
    }
}
