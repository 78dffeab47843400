/*
 * Exercises the search result window opened from the main window against the real SQLite database
 * and save folder. Each test saves its own questions through the main window's save, using tags
 * that carry a per-instance id. It then opens a search and drives grids, buttons and combo boxes,
 * checking both the window's contents and what is left in the tables and on disk. OpenBy posts the
 * triggering action and waits for a fresh visible result window, and Answer dismisses message
 * boxes while an action runs. Mouse input is simulated by invoking the grids' protected On...
 * methods through reflection, since the window's handlers are wired to those events.
 */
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
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own 10-hex-digit
    /// prefix of a GUID. Searches for it match only that test's records.
    /// </summary>
    readonly string m_szId = Guid.NewGuid().ToString("N").Substring(0, 10);

    // One question (with an attachment unless told otherwise), saved by the main window's own save; the saved box is answered.
    static long SaveWQ(string szTag, bool bAttach = true)
    {
        long nWQID = App.Run(m =>
        {
            // Save stores the crop picture and, when bAttach is true, an attachment picture as
            // files; the delete test expects exactly these two files.
            m.PB_CropPicture.Image = new Bitmap(60, 40);
            m.PB_WQAttach.Image = bAttach ? new Bitmap(30, 20) : null;
            App.Get<RichTextBox>(m, "rtboxPictureTag").Text = szTag;
            // The save confirms with a message box, which Answer closes with OK.
            Answer(DialogResult.OK, () => App.Call(m, "CropPictureSave"));
            // The largest WQID is taken as the row just saved, which holds as long as new rows get
            // increasing ids.
            return App.Scalar(m, "SELECT max(WQID) FROM WQ");
        });
        // The picture files are named to the second.
        Thread.Sleep(1100);
        return nWQID;
    }

    // Runs action on the UI thread while every message box that comes up is answered with dr.
    static void Answer(DialogResult dr, Action action)
    {
        // A Forms timer ticks through the UI thread's message loop, so it keeps firing while a
        // message box's modal loop runs inside action. Every 200 ms it sets DialogResult on any
        // open MessageBoxForm, which closes that box.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
        t.Interval = 200;
        t.Tick += (s, e) =>
        {
            // OpenForms is copied first because closing a box changes the collection during the
            // loop.
            foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                if (o.GetType().Name == "MessageBoxForm")
                    o.DialogResult = dr;
        };
        t.Start();
        // The timer is stopped even if action throws, so boxes raised later are not answered by
        // mistake.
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
        // The earlier window is remembered so the wait can tell a newly opened window from the one
        // still held in the field.
        frmSearchResult old = App.Run(m => App.Get<frmSearchResult>(m, "frmSearchResultWindow"));
        // The trigger is posted because it shows the window modally; calling it directly would not
        // return until the window closes.
        f.BeginInvoke(new MethodInvoker(() => trigger(f)));
        App.WaitFor(m => App.Get<frmSearchResult>(m, "frmSearchResultWindow") is frmSearchResult s && s != old && s.Visible);
        return App.Run(m => App.Get<frmSearchResult>(m, "frmSearchResultWindow"));
    }

    static void Close(frmSearchResult s)
    {
        App.Run(m => s.Close());
        // Close is tried once more if the window is still visible, then the test waits until it is
        // hidden so the next OpenBy starts from a closed window.
        App.Run(m => { if (s.Visible) s.Close(); });
        App.WaitFor(m => !s.Visible);
    }

    /// <summary>
    /// Short form for reading a named control field of the result window.
    /// </summary>
    static T C<T>(frmSearchResult s, string szName)
    {
        return App.Get<T>(s, szName);
    }

    static List<long> Ids(DataGridView dgv)
    {
        // Convert.ToInt64 accepts whichever numeric type the WQID cell holds.
        return dgv.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["WQID"].Value)).ToList();
    }

    // A mouse click on row nRow's tick box, as the grid gets it: down, click, mouse click, up.
    static void ClickTick(DataGridView dgv, int nRow)
    {
        // The point used is the centre of the visible tick cell in row nRow.
        Rectangle r = dgv.GetCellDisplayRectangle(dgv.Columns["IsSelected"].Index, nRow, false);
        MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
        dgv.Focus();
        // Each handler is protected, so it is invoked through reflection in the order a real click
        // delivers events. OnClick takes EventArgs, which the MouseEventArgs also satisfies.
        foreach (string szOn in new[] { "OnMouseDown", "OnClick", "OnMouseClick", "OnMouseUp" })
            typeof(DataGridView).GetMethod(szOn, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv, new object[] { me });
    }

    // A mouse click on a button: it takes the focus (which ends a grid's edit), then clicks.
    static void Press(Button b)
    {
        b.Focus();
        b.PerformClick();
    }

    // A mouse click on the Select All check box: the one the mouse meets (the first in z-order).
    static void ClickSelectAll(DataGridView dgv)
    {
        // Row -1 is the header, so this is column 0's header cell, and a point a quarter of the
        // way across is used to find the box.
        Rectangle r = dgv.GetCellDisplayRectangle(0, -1, true);
        Point pt = new Point(r.X + r.Width / 4, r.Y + r.Height / 2);
        // The check box is a child control of the grid laid over the header, not a cell, so it is
        // found among the grid's controls.
        Control cb = dgv.Controls.Cast<Control>().First(c => c.Visible && c.Bounds.Contains(pt));
        typeof(CheckBox).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cb, new object[] { EventArgs.Empty });
    }

    static List<bool> Ticks(DataGridView dgv)
    {
        // The tick cells hold values whose text is "True" or "False".
        return dgv.Rows.Cast<DataGridViewRow>().Select(r => bool.Parse(r.Cells["IsSelected"].Value.ToString())).ToList();
    }

    [Fact]
    public void KeywordSearchFindsTheOneMatchingRecord()
    {
        SaveWQ("srchA" + m_szId);
        long nB = SaveWQ("srchB" + m_szId);
        SaveWQ("srchC" + m_szId);

        // The search term matches only the middle record, so the grid must list nB alone.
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
            // The toolbar box is emptied so the search can come only from the picked history
            // entry.
            App.Get<ToolStripTextBox>(m, "TSTB_Search").Text = "";
        });
        frmSearchResult s = OpenBy(m =>
        {
            ComboBox cb = App.Get<ComboBox>(m, "cboxSearchList");
            // Selecting the index raises the handler that opens the modal window, which is why it
            // runs through OpenBy.
            cb.SelectedIndex = cb.Items.IndexOf(szWord);
        });
        // The picked word shows up in the result window's own search box.
        Assert.Equal(szWord, App.Run(m => C<TextBox>(s, "tboxSearch").Text));
        Close(s);
    }

    [Fact]
    public void BottomSearchButtonSearchesTheBottomBox()
    {
        long n = SaveWQ("srchBottom" + m_szId);
        // The second record is saved without an attachment and does not match the searched tag.
        SaveWQ("srchOther" + m_szId, false);
        App.Run(m =>
        {
            App.Get<TextBox>(m, "tboxSearch").Text = "srchBottom" + m_szId;
            // With the toolbar box empty, the bottom button has to search the bottom box's text.
            App.Get<ToolStripTextBox>(m, "TSTB_Search").Text = "";
        });
        frmSearchResult s = OpenBy(m => App.Get<Button>(m, "btnSearch").PerformClick());
        Assert.Equal(new List<long> { n }, App.Run(m => Ids(C<DataGridView>(s, "dgvRecord"))));
        Close(s);
    }

    [Fact]
    public void ClickedTickBoxesTickTheirRowsInBothLists()
    {
        long nA = SaveWQ("srchTickA" + m_szId);
        long nB = SaveWQ("srchTickB" + m_szId);
        // Searching for the id alone matches both records.
        frmSearchResult s = Open(m_szId);
        App.Run(m =>
        {
            DataGridView dgv = C<DataGridView>(s, "dgvRecord"), dgvOut = C<DataGridView>(s, "dgvOutputList");
            ClickTick(dgv, 0);
            ClickTick(dgv, 1);
            // Press moves the focus off the grid, which ends its edit and commits the ticks before
            // the rows are added.
            Press(C<Button>(s, "btnAddToOutput"));
            // The expected order nB, nA means result rows 0 and 1 are the later save and then the
            // earlier one.
            Assert.Equal(new List<long> { nB, nA }, Ids(dgvOut));
            ClickTick(dgvOut, 0);
            C<TextBox>(s, "tboxSearch").Focus();
            // Rows arrive in the output list ticked, so one click on row 0 leaves false, true; the
            // focus moves away first to commit that edit.
            Assert.Equal(new List<bool> { false, true }, Ticks(dgvOut));
            // A click that unticks a row, then Select All off and on: all are ticked.
            ClickTick(dgv, 0);
            ClickSelectAll(dgv);
            ClickSelectAll(dgv);
            // The focus moves away so the last edit is committed before the ticks are read.
            C<TextBox>(s, "tboxSearch").Focus();
            Assert.Equal(new List<bool> { true, true }, Ticks(dgv));
        });
        Close(s);
    }

    [Fact]
    public void SelectAllAfterASecondSearchTicksTheRowsThatXDeletes()
    {
        long n = SaveWQ("srchDel" + m_szId);
        // Stored picture names are joined to the save path, with backslashes turned into forward
        // slashes.
        string szSave = App.Run(m => m.m_szSavePath.Replace('\\', '/'));
        string[] files = App.Run(m =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            // The question's picture and its attachment pictures are gathered in one query and
            // expected to number exactly two.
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
            DataGridView dgv = C<DataGridView>(s, "dgvRecord");
            ClickSelectAll(dgv);
            // A second search shows the rows unticked: X then deletes nothing.
            C<Button>(s, "btnSearch").PerformClick();
            // The deletion is confirmed with Yes, yet the record must still be listed because the
            // second search left every row unticked.
            Answer(DialogResult.Yes, () => C<Button>(s, "btnRecordDel").PerformClick());
            Assert.Equal(new List<long> { n }, Ids(dgv));
            ClickSelectAll(dgv);
            Assert.Equal(new List<bool> { true }, Ticks(dgv));
            // No row is highlighted.
            dgv.ClearSelection();
            Answer(DialogResult.Yes, () => C<Button>(s, "btnRecordDel").PerformClick());
        });
        // The grid is empty after the delete, and both tables and both picture files are checked
        // below.
        Assert.Empty(App.Run(m => Ids(C<DataGridView>(s, "dgvRecord"))));
        Close(s);
        Assert.Equal(0, App.Run(m => App.Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0", n) + App.Scalar(m, "SELECT count(*) FROM WQAttach WHERE WQID = @p0", n)));
        Assert.All(files, p => Assert.False(File.Exists(p)));
    }

    [Fact]
    public void FilterAndDetailGradesListTheirOwnSubjects()
    {
        string szSubject = "srchSubj" + m_szId;
        SaveWQ(szSubject, false);
        // App.Scalar binds its extra arguments to @p0, @p1 in order. The subject is filed under
        // Junior 2 for the current nation.
        App.Run(m => App.Scalar(m, "INSERT INTO SubjectTab (Nation, Grade, Subject) VALUES (@p0, 'Junior 2', @p1)", m.fCurrNation, szSubject));
        frmSearchResult s = Open(szSubject);
        // listed selects a grade (index 0 when szGrade is null) and reports whether the paired
        // subject box lists the subject. The filter grade box pairs with cboxFilterSubject, and
        // the detail grade box pairs with cboxSubject.
        Func<string, string, bool> listed = (szGradeBox, szGrade) =>
        {
            ComboBox cb = C<ComboBox>(s, szGradeBox);
            cb.SelectedIndex = szGrade == null ? 0 : cb.Items.IndexOf(szGrade);
            return C<ComboBox>(s, szGradeBox == "cboxGrade" ? "cboxSubject" : "cboxFilterSubject").Items.Contains(szSubject);
        };
        App.Run(m =>
        {
            // Opening a row fills the detail grade and subject boxes that listed reads.
            OpenRow(s, 0);
            // The subject must appear only under Junior 2 and under the filter's first entry, in
            // both the filter and the detail boxes.
            Assert.Equal(new[] { false, true, true, false, true },
                new[] { listed("cboxFilterGrade", "Junior 1"), listed("cboxFilterGrade", "Junior 2"), listed("cboxFilterGrade", null),
                        listed("cboxGrade", "Junior 1"), listed("cboxGrade", "Junior 2") });
            // The subject row is removed so later tests do not see it in their subject lists.
            App.Scalar(m, "DELETE FROM SubjectTab WHERE Subject = @p0", szSubject);
        });
        Close(s);
    }

    // Opens result row nRow as a double-click on it does.
    static void OpenRow(frmSearchResult s, int nRow)
    {
        DataGridView dgv = C<DataGridView>(s, "dgvRecord");
        // The current cell is moved to the row first, so the handler sees the same current row as
        // after a real double-click.
        dgv.CurrentCell = dgv.Rows[nRow].Cells["Grade"];
        typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(dgv, new object[] { new DataGridViewCellEventArgs(dgv.Columns["Grade"].Index, nRow) });
    }

    // A click or double-click on a header (-1 is the header row or column) as Windows' grid passes it to the handler the designer wires.
    static void Raise(frmSearchResult s, string szGrid, string szEvent, int nCol, int nRow)
    {
        // The handler's name is built from grid and event, e.g. "dgvOutputList" and
        // "CellDoubleClick" give "dgvOutputList_CellDoubleClick".
        App.Call(s, szGrid + "_" + szEvent, C<DataGridView>(s, szGrid), new DataGridViewCellEventArgs(nCol, nRow));
    }

    [Fact]
    public void OpenedRecordListsItsOwnReviews()
    {
        long nA = SaveWQ("srchRevA" + m_szId, false);
        SaveWQ("srchRevB" + m_szId, false);
        // The review's name is "rev" followed by the id, e.g. id 42 gives "rev42", so it can be
        // told apart from other reviews.
        App.Run(m => App.Scalar(m, "INSERT INTO WQReview (ReviewName, ReviewImportance, ReviewMastery, CreateDate, WQID) VALUES ('rev' || @p0, 4, 2, '2026-01-02', @p0)", nA));
        frmSearchResult s = Open(m_szId);
        App.Run(m =>
        {
            DataGridView dgv = C<DataGridView>(s, "dgvReviewList");
            // Row 1 holds the earlier save nA, which owns the review; row 0 holds nB, which has
            // none.
            OpenRow(s, 1);
            Assert.Equal(new[] { "rev" + nA }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ReviewName"].Value.ToString()));
            OpenRow(s, 0);
            Assert.Empty(dgv.Rows);
        });
        Close(s);
    }

    [Fact]
    public void HeaderClicksOnTheRecordsListsDoNothing()
    {
        long n = SaveWQ("srchHead" + m_szId);
        App.Run(m =>
        {
            // One row is added to each child table, so each detail list shows exactly one row
            // after the record opens.
            App.Scalar(m, "INSERT INTO WQAnswer (AnswerName, AnswerPic, AnswerText, CreateDate, WQID) VALUES ('ans', '', 'text', '2026-01-02', @p0)", n);
            App.Scalar(m, "INSERT INTO WQConcept (ConceptName, ConceptPic, ConceptText, CreateDate, WQID) VALUES ('con', '', 'text', '2026-01-02', @p0)", n);
            App.Scalar(m, "INSERT INTO WQSimilar (SimilarName, SimilarWQID, CreateDate, WQID) VALUES ('sim', @p0, '2026-01-02', @p0)", n);
            App.Scalar(m, "INSERT INTO WQReview (ReviewName, ReviewImportance, ReviewMastery, CreateDate, WQID) VALUES ('rev', 4, 2, '2026-01-02', @p0)", n);
        });
        frmSearchResult s = Open("srchHead" + m_szId);
        App.Run(m =>
        {
            // The output list's row header opens its row.
            ClickTick(C<DataGridView>(s, "dgvRecord"), 0);
            Press(C<Button>(s, "btnAddToOutput"));
            // Column -1 is the row header of row 0.
            Raise(s, "dgvOutputList", "CellDoubleClick", -1, 0);
            Assert.Equal("srchHead" + m_szId, C<RichTextBox>(s, "rtboxPictureTag").Text);
            foreach (string szGrid in new[] { "dgvAttachList", "dgvAnswerList", "dgvConceptList", "dgvSimilarList", "dgvReviewList" })
            {
                DataGridView dgv = C<DataGridView>(s, szGrid);
                // A current row is set, then a click on the header row and one on the row header
                // must leave each list with its single row.
                dgv.CurrentCell = dgv.Rows[0].Cells[1];
                Raise(s, szGrid, "CellClick", 1, -1);
                Raise(s, szGrid, "CellClick", -1, 0);
                Assert.Single(dgv.Rows);
            }
        });
        Close(s);
    }

    [Fact]
    public void OutputListStaysBelowItsLimit()
    {
        string szTag = "srchMax" + m_szId;
        // The recursive CTE inserts getMAX_OUTPUT_COUNT() records tagged szTag1 to szTagN; a limit
        // of 100 gives tags ending 1..100. Adding all of them at once must be refused with a
        // message box and leave the output list empty.
        App.Run(m => App.Scalar(m, "WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < @p1) INSERT INTO WQ (Grade, Subject, WQPic, CreateDate, CreateTime, PicTag, WQImportance, WQMastery) SELECT 'Junior 1', '', '', '2026-01-02', '10:00:00', @p0 || x, 2, 2 FROM c", szTag, m.getMAX_OUTPUT_COUNT()));
        frmSearchResult s = Open(szTag);
        int nOut = App.Run(m =>
        {
            ClickSelectAll(C<DataGridView>(s, "dgvRecord"));
            Answer(DialogResult.OK, () => Press(C<Button>(s, "btnAddToOutput")));
            return C<DataGridView>(s, "dgvOutputList").Rows.Count;
        });
        Close(s);
        // The bulk rows are removed by their common tag prefix before the assertion, so a failure
        // still cleans up.
        App.Run(m => App.Scalar(m, "DELETE FROM WQ WHERE PicTag LIKE @p0", szTag + "%"));
        Assert.Equal(0, nOut);
    }

    static string Pic(FormMain m, string szTable, long nWQID)
    {
        SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
        // group_concat joins every picture name of the record in that table into one
        // comma-separated string, so changes to any of them show in a single comparison.
        cmd.CommandText = "SELECT group_concat(" + (szTable == "WQ" ? "WQPic" : "AttachPic") + ") FROM " + szTable + " WHERE WQID = @w";
        cmd.Parameters.AddWithValue("@w", nWQID);
        // When no row matches, the scalar is DBNull, which Convert.ToString turns into an empty
        // string.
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
            // A header click on PicTag sorts the grid, after which the rating column must still
            // hold values.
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
            // Row 0 is the later save, so Next moves to the earlier one, the second of two.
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
        // The attachment names are read before the edit so the check after the save can show they
        // were kept.
        string szAttach = App.Run(m => Pic(m, "WQAttach", n));
        frmSearchResult s = Open("srchEdit" + m_szId);
        string szSource = App.Run(m =>
        {
            OpenRow(s, 0);
            C<RichTextBox>(s, "rtboxPictureTag").Text = "srchEdited" + m_szId;
            ComboBox cb = C<ComboBox>(s, "cboxWQSource");
            cb.SelectedIndex = 2;
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
            // The text of the picked source is returned so the database check can match the saved
            // WQSource.
            return cb.Items[2].ToString();
        });
        Close(s);
        Assert.Equal(1, App.Run(m => App.Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0 AND PicTag = @p1 AND WQSource = @p2", n, "srchEdited" + m_szId, szSource)));
        // Saving the edit must leave the record's attachment pictures unchanged.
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
                // The closing handler is called directly because the dialog is never shown.
                App.Call(dlg, "frmKindReasonSet_FormClosed", null, null);
            }
            App.Get<ComboBox>(m, "cboxWQKind").SelectedItem = szKind;
            App.Get<ComboBox>(m, "cboxWQReason").SelectedItem = szReason;
            // The main window's rating is set before the save, so the opened record must show 2.5.
            App.Get<RatingBar>(m, "m_rbarImportant").SetRateValue(2.5f);
        });
        long n = SaveWQ("srchRate" + m_szId);
        frmSearchResult s = Open("srchRate" + m_szId);
        App.Run(m =>
        {
            OpenRow(s, 0);
            RatingBar bar = C<RatingBar>(s, "m_rbarWQEditImportant");
            // The edit rating bar must sit in the same container as its importance label.
            Assert.Same(C<Label>(s, "labWQEditImportance").Parent, bar.Parent);
            Assert.Equal(2.5f, bar.GetRateValue());
            // A click on the right half of the fourth star.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 75, 10, 0) });
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
        });
        Close(s);
        // The saved row must carry the importance set by the click and the kind and reason picked
        // on the main window.
        Assert.Equal(1, App.Run(m => App.Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0 AND WQImportance = 8 AND WQKind = @p1 AND WQReason = @p2", n, szKind, szReason)));
    }

    [Fact]
    public void SavingARecordKeepsItsOtherAttachmentsAnswersAndConcepts()
    {
        long n = SaveWQ("srchKeep" + m_szId);
        // Each list's names, texts and dates, in their order.
        Func<FormMain, string> lists = m => string.Join(" | ", new[] { "AttachName || CreateDate AS x FROM WQAttach WHERE WQID = @w ORDER BY ATTID",
            "AnswerName || AnswerText || CreateDate AS x FROM WQAnswer WHERE WQID = @w ORDER BY ANSID", "ConceptName || ConceptText || CreateDate AS x FROM WQConcept WHERE WQID = @w ORDER BY CONID" }.Select(q =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            cmd.CommandText = "SELECT group_concat(x) FROM (SELECT " + q + ")";
            cmd.Parameters.AddWithValue("@w", n);
            return Convert.ToString(cmd.ExecuteScalar());
        }));
        string szBefore = App.Run(m =>
        {
            // Extra rows are added so the save has several attachments, answers and concepts to
            // keep.
            App.Scalar(m, "INSERT INTO WQAttach (AttachName, AttachPic, CreateDate, WQID) VALUES ('att2', '', '2026-01-02', @p0)", n);
            App.Scalar(m, "INSERT INTO WQAnswer (AnswerName, AnswerPic, AnswerText, CreateDate, WQID) VALUES ('ans', '', 'a', '2026-01-02', @p0), ('ans2', '', 'b', '2026-01-03', @p0)", n);
            App.Scalar(m, "INSERT INTO WQConcept (ConceptName, ConceptPic, ConceptText, CreateDate, WQID) VALUES ('con', '', 'c', '2026-01-02', @p0), ('con2', '', 'd', '2026-01-03', @p0)", n);
            return lists(m);
        });
        frmSearchResult s = Open("srchKeep" + m_szId);
        App.Run(m =>
        {
            OpenRow(s, 0);
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
        });
        Close(s);
        // Saving the opened record must leave all three lists as they were, in the same order.
        Assert.Equal(szBefore, App.Run(lists));
    }

    [Fact]
    public void SavingARecordWithoutAttachmentWorks()
    {
        // A record without an attachment must still save its edited tag.
        long n = SaveWQ("srchBare" + m_szId, false);
        frmSearchResult s = Open("srchBare" + m_szId);
        App.Run(m =>
        {
            OpenRow(s, 0);
            C<RichTextBox>(s, "rtboxPictureTag").Text = "srchBared" + m_szId;
            Answer(DialogResult.OK, () => C<Button>(s, "btnSave").PerformClick());
        });
        Close(s);
        Assert.Equal(1, App.Run(m => App.Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0 AND PicTag = @p1", n, "srchBared" + m_szId)));
    }

    [Fact]
    public void OutputListDrivesExportDoc()
    {
        long n = SaveWQ("srchOut" + m_szId);
        // The export folder as set in the settings file.
        string szDir = Path.Combine(App.Root, "export" + m_szId);
        Directory.CreateDirectory(szDir);
        string szIni = App.Run(m => m.m_szINIPath);
        // The OutputPath line is inserted right after the section header by text replacement. If
        // the file has no such header, its text is left as it was.
        File.WriteAllText(szIni, File.ReadAllText(szIni).Replace("[ExportCommon]", "[ExportCommon]\nOutputPath=" + szDir));

        frmSearchResult s = Open("srchOut" + m_szId);
        App.Run(m =>
        {
            ClickTick(C<DataGridView>(s, "dgvRecord"), 0);
            Press(C<Button>(s, "btnAddToOutput"));
            Assert.Equal(new List<long> { n }, Ids(C<DataGridView>(s, "dgvOutputList")));
            // The main window's output id list must hold the added record as its first entry,
            // stored as text.
            Assert.Equal(n.ToString(), m.CurrOutputWQID[0]);
        });
        // Each export button is expected to write one .docx file, two in all.
        foreach (string szButton in new[] { "btn_outputWQonly", "btn_OutputExamAnswer" })
            App.Run(m => C<Button>(s, szButton).PerformClick());
        Close(s);
        Assert.Equal(2, Directory.GetFiles(szDir, "*.docx").Length);
    }
}
