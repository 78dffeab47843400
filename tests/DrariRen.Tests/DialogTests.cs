/*
 * Drives the main window's subject, kind/reason, chart and query dialogs through their own
 * handlers, then checks what reaches the database and the main window's lists. Open posts a
 * main-window handler with BeginInvoke, waits until a form of the asked type is visible and
 * returns it; Close closes that form and waits until it is hidden. Exec and InsertWQ write rows
 * straight through the main window's SQLite connection. Each test tags its rows with a fresh
 * eight-character id, so repeated runs do not collide with data left by earlier runs.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrariRen;
using Xunit;

public class DialogTests
{
    // Runs the main window's handler as its control does; the dialog's ShowDialog loop still runs
    // App.Run's calls, and closing the dialog ends the handler.
    private static T Open<T>(string szHandler) where T : Form
    {
        FormMain f = App.Form;
        // BeginInvoke is needed because the handler stays inside the dialog's ShowDialog until it
        // closes; calling it synchronously would keep the test from ever reaching the dialog.
        f.BeginInvoke(new MethodInvoker(() => App.Call(f, szHandler, null, EventArgs.Empty)));
        App.WaitFor(m => Application.OpenForms.OfType<T>().Any(d => d.Visible));
        // If several forms of type T are visible, the first one in OpenForms order is returned.
        return App.Run(m => Application.OpenForms.OfType<T>().First(d => d.Visible));
    }

    private static void Close(Form dlg)
    {
        App.Run(m => dlg.Close());
        // The close is issued on the UI thread, but the test waits separately so that it does not
        // go on while the dialog is still shown.
        App.WaitFor(m => !dlg.Visible);
    }

    private static int Exec(string szSql, params object[] values)
    {
        return App.Run(m =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            cmd.CommandText = szSql;
            // Parameters are named @p0, @p1 and so on by position, so the SQL passed in must use
            // those names in the same order as values.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            // The result is the affected row count reported by ExecuteNonQuery.
            return cmd.ExecuteNonQuery();
        });
    }

    private static int InsertWQ(string szGrade, string szSubject, string szTopic)
    {
        Exec("INSERT INTO WQ (User, Grade, Subject, WQTopic) VALUES ('admin', @p0, @p1, @p2)", szGrade, szSubject, szTopic);
        // The largest WQID is taken as the new row's id, which holds only while nothing else
        // inserts a WQ row between the two calls.
        return App.Run(m => Convert.ToInt32(new SQLiteCommand("SELECT max(WQID) FROM WQ", m.sqlite_conn).ExecuteScalar()));
    }

    private static bool Has(FormMain f, string szCombo, string szText)
    {
        // Items are matched by their ToString text, so this works whatever object type the combo
        // box holds.
        return App.Get<ComboBox>(f, szCombo).Items.Cast<object>().Any(o => o.ToString() == szText);
    }

    [Fact]
    public void SubjectAddedInSubjectSetAppearsInMainListsWithItsTopic()
    {
        // The 32-digit Guid text is cut to its first eight characters, for example 3f2a9c1b, which
        // keeps the names of each run distinct.
        string szId = Guid.NewGuid().ToString("N").Substring(0, 8);
        string szGrade = "Grade-" + szId, szSubject = "Subject-" + szId, szTopic = "Topic-" + szId;
        frmSubjectSet dlg = Open<frmSubjectSet>("tsmSubjectSetting_Click");
        App.Run(m =>
        {
            App.Get<TextBox>(dlg, "tboxGrade").Text = szGrade;
            App.Get<TextBox>(dlg, "tboxSubject").Text = szSubject;
            App.Call(dlg, "btnSubjectAdd_Click", null, EventArgs.Empty);
            ListBox lbox = App.Get<ListBox>(dlg, "lboxSubject");
            // The subject list shows entries as grade, then " / ", then subject. IndexOf gives -1
            // when the entry is missing, and that leaves nothing selected.
            lbox.SelectedIndex = lbox.Items.IndexOf(szGrade + " / " + szSubject);
            App.Get<TextBox>(dlg, "tboxTopic").Text = szTopic;
            App.Get<TextBox>(dlg, "tboxConcept").Text = "Concept-" + szId;
            App.Call(dlg, "btnConceptAdd_Click", null, EventArgs.Empty);
            // The new subject has exactly one concept, the one just added.
            Assert.Single(App.Get<ListBox>(dlg, "lboxConcept").Items);
        });
        Close(dlg);

        App.Run(m =>
        {
            Assert.True(Has(m, "cboxGrade", szGrade));
            // The user picks the new grade, then its subject; each pick reads the next list.
            m.cboxGrade.SelectedItem = szGrade;
            Assert.True(Has(m, "cboxSubject", szSubject));
            m.cboxSubject.SelectedItem = szSubject;
            Assert.True(Has(m, "cboxWQTopic", szTopic));
        });
    }

    [Fact]
    public void SubjectDeletedInSubjectSetTakesItsConceptsAlong()
    {
        string szId = Guid.NewGuid().ToString("N").Substring(0, 8);
        // The subject row takes the main window's current nation.
        Exec("INSERT INTO SubjectTab (Nation, Grade, Subject) VALUES (@p0, @p1, @p2)", App.Form.fCurrNation, "DelGrade-" + szId, "DelSubject-" + szId);
        // INSERT … SELECT max(SubjectID) links the concept to the subject row just inserted.
        Exec("INSERT INTO ConceptTab (SubjectID, Topic) SELECT max(SubjectID), @p0 FROM SubjectTab", "DelTopic-" + szId);
        frmSubjectSet dlg = Open<frmSubjectSet>("tsmSubjectSetting_Click");
        App.Run(m =>
        {
            ListBox lbox = App.Get<ListBox>(dlg, "lboxSubject");
            lbox.SelectedIndex = lbox.Items.IndexOf("DelGrade-" + szId + " / DelSubject-" + szId);
            // The single concept shown confirms the link before the delete runs.
            Assert.Single(App.Get<ListBox>(dlg, "lboxConcept").Items);
            App.Call(dlg, "btnSubjectDel_Click", null, EventArgs.Empty);
        });
        Close(dlg);
        // SQLite returns count(*) as a long, hence 0L. Both counts reaching zero shows that
        // deleting the subject also removed its concept row.
        Assert.Equal(0L, App.Run(m => new SQLiteCommand("SELECT count(*) FROM SubjectTab WHERE Subject = 'DelSubject-" + szId + "'", m.sqlite_conn).ExecuteScalar()));
        Assert.Equal(0L, App.Run(m => new SQLiteCommand("SELECT count(*) FROM ConceptTab WHERE Topic = 'DelTopic-" + szId + "'", m.sqlite_conn).ExecuteScalar()));
    }

    [Fact]
    public void KindAndReasonAddedInKindReasonSetAppearInMainLists()
    {
        string szId = Guid.NewGuid().ToString("N").Substring(0, 8);
        frmKindReasonSet dlg = Open<frmKindReasonSet>("Setting_TSMI_KindReason_Click");
        App.Run(m =>
        {
            App.Get<TextBox>(dlg, "tboxKind").Text = "Kind-" + szId;
            App.Call(dlg, "btnKindAdd_Click", null, EventArgs.Empty);
            App.Get<TextBox>(dlg, "tboxReason").Text = "Reason-" + szId;
            App.Call(dlg, "btnReasonAdd_Click", null, EventArgs.Empty);
        });
        Close(dlg);
        // The kind and reason lists are read only after the dialog is closed.
        Assert.True(App.Run(m => Has(m, "cboxWQKind", "Kind-" + szId)));
        Assert.True(App.Run(m => Has(m, "cboxWQReason", "Reason-" + szId)));
    }

    [Fact]
    public void ChartCountsRecordedQuestionsBySubject()
    {
        string szId = Guid.NewGuid().ToString("N").Substring(0, 8);
        // Two rows under ChartA and one under ChartB give expected counts of 2 and 1.
        InsertWQ("G", "ChartA-" + szId, "");
        InsertWQ("G", "ChartA-" + szId, "");
        InsertWQ("G", "ChartB-" + szId, "");
        frmChart dlg = Open<frmChart>("btnChart_Click");
        App.Run(m =>
        {
            // dtCount holds one row per subject, with the count in column 1.
            DataTable dt = App.Get<DataTable>(dlg, "dtCount");
            Assert.Equal(2L, dt.Select("Subject = 'ChartA-" + szId + "'")[0][1]);
            Assert.Equal(1L, dt.Select("Subject = 'ChartB-" + szId + "'")[0][1]);
            // Painting into a 600x400 off-screen bitmap runs the chart's drawing code without a
            // screen. That part passes as long as nothing throws.
            using (Bitmap bmp = new Bitmap(600, 400))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                PictureBox pbox = App.Get<PictureBox>(dlg, "pboxChart");
                App.Call(dlg, "pboxChart_Paint", pbox, new PaintEventArgs(g, pbox.ClientRectangle));
            }
        });
        Close(dlg);
    }

    [Fact]
    public void AnswerQueryHandsBackThePickedRecordsFirstAnswer()
    {
        string szId = Guid.NewGuid().ToString("N").Substring(0, 8);
        FormMain f = App.Form;
        // Index 1 is picked in each list, so both lists need at least two entries. The grade is
        // picked before the subject.
        string szGrade = App.Run(m => { m.cboxGrade.SelectedIndex = 1; m.cboxSubject.SelectedIndex = 1; return m.cboxGrade.Text; });
        string szSubject = App.Run(m => m.cboxSubject.Text);
        // A bare file name is appended to this path below, so the save path is expected to end
        // with a separator.
        string szSave = App.Run(m => m.m_szSavePath).Replace('\\', '/');
        Directory.CreateDirectory(szSave);
        // A 7x5 size is used by no other picture here, so finding it on PB_AnswerPic identifies
        // the picture that was handed back.
        using (Bitmap bmp = new Bitmap(7, 5))
        using (FileStream fs = new FileStream(szSave + "ans-" + szId + ".png", FileMode.Create))
        {
            bmp.Save(fs, ImageFormat.Png);
        }
        int nWQID = InsertWQ(szGrade, szSubject, "Query-" + szId);
        Exec("INSERT INTO WQAnswer (AnswerPic, AnswerText, WQID) VALUES (@p0, @p1, @p2)", "ans-" + szId + ".png", "first-" + szId, nWQID);
        // A second answer with no picture lets the test show that only the first answer is
        // returned.
        Exec("INSERT INTO WQAnswer (AnswerPic, AnswerText, WQID) VALUES ('', @p0, @p1)", "second-" + szId, nWQID);

        App.Run(m => m.PB_CropPicture.Image = new Bitmap(20, 10));
        frmWQQuery dlg = Open<frmWQQuery>("btnWQQuery_Click");
        App.Run(m =>
        {
            ListView lv = App.Get<ListView>(dlg, "lvWQList");
            Assert.Single(lv.Items.Cast<ListViewItem>(), i => i.Text == nWQID.ToString());
            lv.Items.Cast<ListViewItem>().First(i => i.Text == nWQID.ToString()).Selected = true;
            App.Call(dlg, "btnOK_Click", null, EventArgs.Empty);
        });
        // btnOK hides the dialog, and waiting lets the main window's handler finish applying the
        // answer before it is read.
        App.WaitFor(m => !dlg.Visible);
        App.Run(m =>
        {
            Assert.Equal(new Size(7, 5), m.PB_AnswerPic.Image.Size);
            Assert.Equal("first-" + szId, App.Get<RichTextBox>(m, "rtboxAnswerText1").Text);
        });
    }
}
