using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DrariRen;
using Xunit;

public class SearchTests
{
    readonly string m_szId = Guid.NewGuid().ToString("N").Substring(0, 10);

    // One question (with an attachment unless told otherwise), saved by the main window's own save; the saved box is answered.
    static long SaveWQ(string szTag, bool bAttach = true)
    {
        long nWQID = App.Run(m =>
        {
            m.PB_CropPicture.Image = new Bitmap(60, 40);
            m.PB_WQAttach.Image = bAttach ? new Bitmap(30, 20) : null;
            App.Get<RichTextBox>(m, "rtboxPictureTag").Text = szTag;
            Answer(DialogResult.OK, () => App.Call(m, "CropPictureSave"));
            return Scalar(m, "SELECT max(WQID) FROM WQ");
        });
        // The picture files are named to the second.
        Thread.Sleep(1100);
        return nWQID;
    }

    static long Scalar(FormMain m, string szSql, params object[] values)
    {
        SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
        cmd.CommandText = szSql;
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        return Convert.ToInt64(cmd.ExecuteScalar());
    }

    // Runs action on the UI thread while every message box that comes up is answered with dr.
    static void Answer(DialogResult dr, Action action)
    {
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
        t.Interval = 200;
        t.Tick += (s, e) =>
        {
            foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                if (o.GetType().Name == "MessageBoxForm")
                    o.DialogResult = dr;
        };
        t.Start();
        try { action(); }
        finally { t.Stop(); }
    }

    // The main window's toolbar search with szKeyword in its search box; its ShowDialog loop still runs App.Run's calls.
    static frmSearchResult Open(string szKeyword)
    {
        App.Run(m => App.Get<ToolStripTextBox>(m, "TSTB_Search").Text = szKeyword);
        return OpenBy(m => App.Get<ToolStripButton>(m, "TSB_Search").PerformClick());
    }

    static frmSearchResult OpenBy(Action<FormMain> trigger)
    {
        FormMain f = App.Form;
        frmSearchResult old = App.Run(m => App.Get<frmSearchResult>(m, "frmSearchResultWindow"));
        f.BeginInvoke(new MethodInvoker(() => trigger(f)));
        App.WaitFor(m => App.Get<frmSearchResult>(m, "frmSearchResultWindow") is frmSearchResult s && s != old && s.Visible);
        return App.Run(m => App.Get<frmSearchResult>(m, "frmSearchResultWindow"));
    }

    static void Close(frmSearchResult s)
    {
        App.Run(m => s.Close());
        App.Run(m => { if (s.Visible) s.Close(); });
        App.WaitFor(m => !s.Visible);
    }

    static T C<T>(frmSearchResult s, string szName)
    {
        return App.Get<T>(s, szName);
    }

    static List<long> Ids(DataGridView dgv)
    {
        return dgv.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["WQID"].Value)).ToList();
    }

    // Ticks the first result as a click on its IsSelected cell does, and highlights the row.
    static void TickFirst(frmSearchResult s)
    {
        DataGridView dgv = C<DataGridView>(s, "dgvRecord");
        dgv.CurrentCell = dgv.Rows[0].Cells["IsSelected"];
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv, new object[] { EventArgs.Empty });
        dgv.Rows[0].Selected = true;
    }

    [Fact]
    public void KeywordSearchFindsTheOneMatchingRecord()
    {
        SaveWQ("srchA" + m_szId);
        long nB = SaveWQ("srchB" + m_szId);
        SaveWQ("srchC" + m_szId);

        frmSearchResult s = Open("srchB" + m_szId);
        Assert.Equal(new List<long> { nB }, App.Run(m => Ids(C<DataGridView>(s, "dgvRecord"))));
        Close(s);
    }

    [Fact]
    public void PickingASearchHistoryEntrySearchesIt()
    {
        string szWord = "srchHist" + m_szId;
        App.Run(m =>
        {
            App.Get<TextBox>(m, "tboxSearch").Text = szWord;
            App.Get<ToolStripTextBox>(m, "TSTB_Search").Text = "";
        });
        frmSearchResult s = OpenBy(m =>
        {
            ComboBox cb = App.Get<ComboBox>(m, "cboxSearchList");
            cb.SelectedIndex = cb.Items.IndexOf(szWord);
        });
        Assert.Equal(szWord, App.Run(m => C<TextBox>(s, "tboxSearch").Text));
        Close(s);
    }

    [Fact]
    public void DeletingATickedRecordRemovesItsRowsAndPictureFiles()
    {
        long n = SaveWQ("srchDel" + m_szId);
        string szSave = App.Run(m => m.m_szSavePath.Replace('\\', '/'));
        string[] files = App.Run(m =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            cmd.CommandText = "SELECT WQPic FROM WQ WHERE WQID = @w UNION ALL SELECT AttachPic FROM WQAttach WHERE WQID = @w";
            cmd.Parameters.AddWithValue("@w", n);
            List<string> l = new List<string>();
            using (SQLiteDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    l.Add(Path.Combine(szSave, r.GetString(0)));
            return l.ToArray();
        });
        Assert.Equal(2, files.Length);
        Assert.All(files, p => Assert.True(File.Exists(p)));

        frmSearchResult s = Open("srchDel" + m_szId);
        App.Run(m =>
        {
            TickFirst(s);
            Answer(DialogResult.Yes, () => C<Button>(s, "btnRecordDel").PerformClick());
        });
        Assert.Empty(App.Run(m => Ids(C<DataGridView>(s, "dgvRecord"))));
        Close(s);
        Assert.Equal(0, App.Run(m => Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0", n) + Scalar(m, "SELECT count(*) FROM WQAttach WHERE WQID = @p0", n)));
        Assert.All(files, p => Assert.False(File.Exists(p)));
    }

    // Opens result row nRow as a double-click on it does.
    static void OpenRow(frmSearchResult s, int nRow)
    {
        DataGridView dgv = C<DataGridView>(s, "dgvRecord");
        dgv.CurrentCell = dgv.Rows[nRow].Cells["Grade"];
        typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(dgv, new object[] { new DataGridViewCellEventArgs(dgv.Columns["Grade"].Index, nRow) });
    }

    static string Pic(FormMain m, string szTable, long nWQID)
    {
        SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
        cmd.CommandText = "SELECT group_concat(" + (szTable == "WQ" ? "WQPic" : "AttachPic") + ") FROM " + szTable + " WHERE WQID = @w";
        cmd.Parameters.AddWithValue("@w", nWQID);
        return Convert.ToString(cmd.ExecuteScalar());
    }

    [Fact]
    public void SortingTheResultsKeepsTheShownRatings()
    {
        SaveWQ("srchSort" + m_szId);
        frmSearchResult s = Open("srchSort" + m_szId);
        App.Run(m =>
        {
            DataGridView dgv = C<DataGridView>(s, "dgvRecord");
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv,
                new object[] { new DataGridViewCellMouseEventArgs(dgv.Columns["PicTag"].Index, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
            Assert.NotNull(dgv.Rows[0].Cells["ShowImportance"].Value);
        });
        Close(s);
    }

    [Fact]
    public void OpenedRecordMovesToTheNextWithItsAttachment()
    {
        SaveWQ("srchNavA" + m_szId);
        SaveWQ("srchNavB" + m_szId);
        frmSearchResult s = Open(m_szId);
        App.Run(m =>
        {
            OpenRow(s, 0);
            C<Button>(s, "btnNext").PerformClick();
            Assert.Equal("2 / 2", C<Label>(s, "labRecCount").Text);
            Assert.Equal("srchNavA" + m_szId, C<RichTextBox>(s, "rtboxPictureTag").Text);
            Assert.NotNull(C<PictureBox>(s, "PB_WQAttach").Image);
        });
        Close(s);
    }

    [Fact]
    public void SavingAnEditedRecordChangesItsDatabaseRow()
    {
        long n = SaveWQ("srchEdit" + m_szId);
        string szAttach = App.Run(m => Pic(m, "WQAttach", n));
        frmSearchResult s = Open("srchEdit" + m_szId);
        string szSource = App.Run(m =>
        {
            OpenRow(s, 0);
            C<RichTextBox>(s, "rtboxPictureTag").Text = "srchEdited" + m_szId;
            ComboBox cb = C<ComboBox>(s, "cboxWQSource");
            cb.SelectedIndex = 2;
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
            return cb.Items[2].ToString();
        });
        Close(s);
        Assert.Equal(1, App.Run(m => Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0 AND PicTag = @p1 AND WQSource = @p2", n, "srchEdited" + m_szId, szSource)));
        Assert.Equal(szAttach, App.Run(m => Pic(m, "WQAttach", n)));
    }

    [Fact]
    public void OpenedRecordShowsItsStarsAndKeepsItsOwnKindAndReason()
    {
        string szKind = "srchKind" + m_szId, szReason = "srchWhy" + m_szId;
        App.Run(m =>
        {
            // Added in "Kinds and Reasons"; its closing refreshes the main window's lists.
            using (frmKindReasonSet dlg = new frmKindReasonSet(m))
            {
                App.Get<TextBox>(dlg, "tboxKind").Text = szKind;
                App.Call(dlg, "btnKindAdd_Click", null, EventArgs.Empty);
                App.Get<TextBox>(dlg, "tboxReason").Text = szReason;
                App.Call(dlg, "btnReasonAdd_Click", null, EventArgs.Empty);
                App.Call(dlg, "frmKindReasonSet_FormClosed", null, null);
            }
            App.Get<ComboBox>(m, "cboxWQKind").SelectedItem = szKind;
            App.Get<ComboBox>(m, "cboxWQReason").SelectedItem = szReason;
            App.Get<RatingBar>(m, "m_rbarImportant").SetRateValue(2.5f);
        });
        long n = SaveWQ("srchRate" + m_szId);
        frmSearchResult s = Open("srchRate" + m_szId);
        App.Run(m =>
        {
            OpenRow(s, 0);
            RatingBar bar = C<RatingBar>(s, "m_rbarWQEditImportant");
            Assert.Same(C<Label>(s, "labWQEditImportance").Parent, bar.Parent);
            Assert.Equal(2.5f, bar.GetRateValue());
            // A click on the right half of the fourth star.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 75, 10, 0) });
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
        });
        Close(s);
        Assert.Equal(1, App.Run(m => Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0 AND WQImportance = 8 AND WQKind = @p1 AND WQReason = @p2", n, szKind, szReason)));
    }

    [Fact]
    public void SavingARecordWithoutAttachmentWorks()
    {
        long n = SaveWQ("srchBare" + m_szId, false);
        frmSearchResult s = Open("srchBare" + m_szId);
        App.Run(m =>
        {
            OpenRow(s, 0);
            C<RichTextBox>(s, "rtboxPictureTag").Text = "srchBared" + m_szId;
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
        });
        Close(s);
        Assert.Equal(1, App.Run(m => Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0 AND PicTag = @p1", n, "srchBared" + m_szId)));
    }

    [Fact]
    public void OutputListDrivesExportDoc()
    {
        long n = SaveWQ("srchOut" + m_szId);
        // The export folder as set in the settings file.
        string szDir = Path.Combine(App.Root, "export" + m_szId);
        Directory.CreateDirectory(szDir);
        string szIni = App.Run(m => m.m_szINIPath);
        File.WriteAllText(szIni, File.ReadAllText(szIni).Replace("[ExportCommon]", "[ExportCommon]\nOutputPath=" + szDir));

        frmSearchResult s = Open("srchOut" + m_szId);
        App.Run(m =>
        {
            TickFirst(s);
            C<Button>(s, "btnAddToOutput").PerformClick();
            Assert.Equal(new List<long> { n }, Ids(C<DataGridView>(s, "dgvOutputList")));
            Assert.Equal(n.ToString(), m.CurrOutputWQID[0]);
        });
        foreach (string szButton in new[] { "btn_outputWQonly", "btn_OutputExamAnswer" })
            App.Run(m => C<Button>(s, szButton).PerformClick());
        Close(s);
        Assert.Equal(2, Directory.GetFiles(szDir, "*.docx").Length);
    }
}
