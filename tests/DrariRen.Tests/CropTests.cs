/*
 * Drives the running main window through App to crop a question from a generated page, classify
 * it, add attachments, answers and concepts, and save it, then checks the rows SQLite holds for
 * it. Tests call ShowPage first, then Crop, then Save, in that order where used; Save returns the
 * newest WQID, which later queries use. All tests share one window and one database, so rows are
 * told apart by a GUID in their text or by that WQID. Tests that change shared settings restore
 * them in a finally block.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrariRen;
using Xunit;

/// <summary>
/// Cropping a question in the main window (UserRect on PB_Main, the scanner's keep-colour step)
/// and keeping it as a classified WQ record with its lists.
/// </summary>
public class CropTests
{
    // A white page with a black bar over a red one, shown as a loaded page is; the record is
    // reset first (no crop, so no question), which also folds the record panel.
    static void ShowPage()
    {
        // A new name on each call keeps every page a separate file in the scan list, since several
        // tests call this within one run.
        string szPath = Path.Combine(App.Root, "croppage" + Guid.NewGuid().ToString("N") + ".jpg");
        using (Bitmap bmp = new Bitmap(600, 800))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 100, 200, 400, 60);
                g.FillRectangle(Brushes.Red, 100, 400, 400, 60);
            }
            bmp.Save(szPath, ImageFormat.Jpeg);
        }
        App.Run(m =>
        {
            m.PB_CropPicture.Image = null;
            App.Get<Button>(m, "btnRecordReset").PerformClick();
            // The page is put straight into the scan list and RefreshScanList shows it, so no scan
            // is needed.
            App.Get<System.Collections.Generic.List<string>>(m, "m_arScanList").Add(szPath);
            App.Call(m, "RefreshScanList", true, false);
            // With the crop tool on, the drags that Box raises on PB_Main draw the UserRect whose
            // buttons Crop presses.
            App.Get<ToolStripButton>(m, "TSCB_Crop").Checked = true;
        });
    }

    // A box dragged over both bars, then its "new question" button, as the user presses them;
    // waits for the scanner's result and closes the editor the result opens.
    static void Crop()
    {
        App.Run(m =>
        {
            Box(m);
            // The button is pressed through OnMouseDown at (5,5), a point inside its bounds, as
            // every UserRect button in these tests is.
            App.Mouse(App.Get<Button>(m.URect, "btnAddToWQ"), "OnMouseDown", 1, 5, 5);
        });
        // The test thread sleeps between Run calls, which leaves the UI thread free to handle the
        // scanner's result.
        App.WaitFor(m => m.PB_CropPicture.Image != null && m.m_frmImageEditorWindow != null);
        App.Run(m => m.m_frmImageEditorWindow.Close());
    }

    static void Box(FormMain m)
    {
        // The box spans 5% to 95% of the control's width and 20% to 60% of its height; on the
        // 600×800 page the bars lie at columns 100–500 and rows 200–260 and 400–460 (25–32.5% and
        // 50–57.5%), so both fall inside when the page fills the control.
        int w = m.PB_Main.Width, h = m.PB_Main.Height;
        App.Mouse(m.PB_Main, "OnMouseDown", 1, w / 20, h / 5);
        App.Mouse(m.PB_Main, "OnMouseMove", 0, w * 19 / 20, h * 3 / 5);
        App.Mouse(m.PB_Main, "OnMouseUp", 1, w * 19 / 20, h * 3 / 5);
    }

    // The Finish button; its question and its report are both answered.
    static long Save()
    {
        return App.Run(m =>
        {
            // A forms timer ticks on the UI thread while the modal boxes opened by the Finish
            // click run their own message loop, so it can answer them while PerformClick has not
            // yet returned.
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += (s, e) =>
            {
                // The open forms are copied to a list first, because setting DialogResult closes a
                // modal form and would change Application.OpenForms during the loop.
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                    if (o.GetType().Name == "MessageBoxForm")
                        o.DialogResult = DialogResult.Yes;
            };
            t.Start();
            try { App.Get<Button>(m, "btnCropPictureSave").PerformClick(); }
            finally { t.Stop(); }
            // Tests never run in parallel, so the largest WQID belongs to the question this click
            // saved.
            return App.Scalar(m, "SELECT MAX(WQID) FROM WQ");
        });
    }

    [Fact]
    public void CropSavedWithClassificationGivesOneWQRowAndItsPicture()
    {
        FormMain f = App.Form;
        ShowPage();
        Crop();
        // A unique tag finds this test's row among the questions other tests saved to the same
        // database.
        string szTag = "croptag" + Guid.NewGuid().ToString("N");
        string[] szChosen = App.Run(m =>
        {
            ComboBox[] boxes = { App.Get<ComboBox>(m, "cboxGrade"), App.Get<ComboBox>(m, "cboxSubject"),
                App.Get<ComboBox>(m, "cboxWQKind"), App.Get<ComboBox>(m, "cboxWQReason") };
            boxes[0].SelectedIndex = 1;
            boxes[1].SelectedIndex = 1;
            boxes[2].SelectedIndex = 2;
            boxes[3].SelectedIndex = 3;
            // A click on the right half of the second star.
            App.Mouse(App.Get<RatingBar>(m, "m_rbarImportant"), "OnMouseDown", 1, 38, 10);
            App.Get<RichTextBox>(m, "rtboxPictureTag").Text = szTag;
            // The texts of the chosen items, not their indices, are compared with the stored
            // Grade, Subject, WQKind and WQReason columns.
            return boxes.Select(b => b.Text).ToArray();
        });
        Save();

        App.Run(m =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            cmd.CommandText = "SELECT Grade, Subject, WQKind, WQReason, WQImportance, WQPic FROM WQ WHERE PicTag = @tag";
            cmd.Parameters.AddWithValue("@tag", szTag);
            using (SQLiteDataReader r = cmd.ExecuteReader())
            {
                // One successful Read and then a failed one means exactly one row carries the tag.
                Assert.True(r.Read());
                Assert.Equal(szChosen, new[] { r.GetString(0), r.GetString(1), r.GetString(2), r.GetString(3) });
                // The click on the right half of the second star is expected to be stored as 4.
                Assert.Equal(4L, r.GetInt64(4));
                // WQPic holds a file name relative to m_szSavePath, and that file must exist once
                // the question is saved.
                Assert.True(File.Exists(Path.Combine(m.m_szSavePath, r.GetString(5))));
                Assert.False(r.Read());
            }
        });
    }

    [Fact]
    public void AttachmentAndAnswerAddedBeforeSaveGiveOneRowEach()
    {
        FormMain f = App.Form;
        ShowPage();
        Crop();
        string szAnswer = "cropanswer" + Guid.NewGuid().ToString("N");
        App.Run(m =>
        {
            App.Get<Button>(m, "btnAddWQAttach").PerformClick();
            App.Get<RichTextBox>(m, "rtboxAnswerText1").Text = szAnswer;
            App.Get<Button>(m, "btnAddAnswer").PerformClick();
        });
        long nWQID = Save();

        App.Run(m =>
        {
            // Counted by WQID: one attachment, and one answer in all, which is the typed one, so
            // the add stored nothing twice.
            Assert.Equal(1L, App.Scalar(m, "SELECT COUNT(*) FROM WQAttach WHERE WQID = @p0", nWQID));
            Assert.Equal(1L, App.Scalar(m, "SELECT COUNT(*) FROM WQAnswer WHERE WQID = @p0 AND AnswerText = @p1", nWQID, szAnswer));
            Assert.Equal(1L, App.Scalar(m, "SELECT COUNT(*) FROM WQAnswer WHERE WQID = @p0", nWQID));
        });
    }

    [Fact]
    public void PanesChangedAfterAddAreSavedAsShownAndAnUnchangedOneOnce()
    {
        FormMain f = App.Form;
        ShowPage();
        Crop();
        string szId = Guid.NewGuid().ToString("N");
        App.Run(m =>
        {
            // Each tab is shown before its buttons are pressed, as a hidden button does nothing.
            App.Get<Button>(m, "btnAddWQAttach").PerformClick();
            // The tab indices follow the buttons used on them: 1 for attachments, 2 for answers, 3
            // for concepts.
            m.tabControlWQ.SelectedIndex = 2;
            App.Get<RichTextBox>(m, "rtboxAnswerText1").Text = "before" + szId;
            App.Get<Button>(m, "btnAddAnswer").PerformClick();
            // The answer text is changed after its add and left that way; the save is expected to
            // keep both the added text and the text shown.
            App.Get<RichTextBox>(m, "rtboxAnswerText1").Text = "after" + szId;
            m.tabControlWQ.SelectedIndex = 3;
            App.Get<RichTextBox>(m, "rtboxConceptText").Text = "concept" + szId;
            App.Get<Button>(m, "btnConceptAdd").PerformClick();
            // The attachment's editor: the whole picture erased with a drag, then OK.
            m.tabControlWQ.SelectedIndex = 1;
            App.Get<Button>(m, "btnWQAttachEdit").PerformClick();
            frmImageEditor ed = m.m_frmImageEditorWindow;
            App.Get<CheckBox>(ed, "chkErase").Checked = true;
            PictureBox pb = App.Get<PictureBox>(ed, "PB_Preview");
            // With chkErase on, the drag from (0,0) to the preview's far corner covers the whole
            // picture.
            App.Mouse(pb, "OnMouseDown", 1, 0, 0);
            App.Mouse(pb, "OnMouseUp", 1, pb.Width, pb.Height);
            App.Get<Button>(ed, "btnOK").PerformClick();
        });
        long nWQID = Save();

        App.Run(m =>
        {
            SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
            // The newest attachment row comes first; it is the edited picture, which must hold no
            // dark pixel (every channel under 90).
            cmd.CommandText = "SELECT AttachPic FROM WQAttach WHERE WQID = @p0 ORDER BY rowid DESC";
            cmd.Parameters.AddWithValue("@p0", nWQID);
            using (Bitmap bmp = new Bitmap(Path.Combine(m.m_szSavePath, (string)cmd.ExecuteScalar())))
                Assert.Equal(0, Count(bmp, c => c.R < 90 && c.G < 90 && c.B < 90));
            // Two attachments are expected, the one added before the edit and the edited pane as
            // shown; the concept, unchanged after its add, is stored once.
            Assert.Equal(2L, App.Scalar(m, "SELECT COUNT(*) FROM WQAttach WHERE WQID = @p0", nWQID));
            Assert.Equal(2L, App.Scalar(m, "SELECT COUNT(*) FROM WQAnswer WHERE WQID = @p0 AND AnswerText IN (@p1, @p2)", nWQID, "before" + szId, "after" + szId));
            Assert.Equal(1L, App.Scalar(m, "SELECT COUNT(*) FROM WQConcept WHERE WQID = @p0", nWQID));
        });
    }

    [Fact]
    public void AfterATabsAddThePullStripAndFinishTheNextBoxOffersANewQuestion()
    {
        FormMain f = App.Form;
        ShowPage();
        Crop();
        App.Run(m =>
        {
            // An attachment is added from its tab and the strip is pulled before the Finish click.
            App.Get<Button>(m, "btnWQAttachAdd").PerformClick();
            App.Get<Button>(m, "btnPullWQMenu").PerformClick();
        });
        Save();
        App.Run(m =>
        {
            Box(m);
            // After the save, a new box shows btnAddToWQ and hides btnAddPicTo, which offers a new
            // question rather than an addition to the current one.
            Assert.True(App.Get<Button>(m.URect, "btnAddToWQ").Visible);
            Assert.False(App.Get<Button>(m.URect, "btnAddPicTo").Visible);
        });
    }

    [Fact]
    public void TextOnlyAnswerAfterAPictureAnswerSavesNoPicture()
    {
        FormMain f = App.Form;
        ShowPage();
        Crop();
        App.Run(m =>
        {
            // A blank 80×40 bitmap is set as the answer picture before this first question's
            // answer is added.
            m.PB_AnswerPic.Image = new Bitmap(80, 40);
            App.Get<Button>(m, "btnAddAnswer").PerformClick();
        });
        Save();
        // The second question starts from a fresh page, and its answer has text only.
        ShowPage();
        Crop();
        App.Run(m =>
        {
            App.Get<RichTextBox>(m, "rtboxAnswerText1").Text = "text only";
            App.Get<Button>(m, "btnAddAnswer").PerformClick();
        });
        long nWQID = Save();
        // An empty AnswerPic shows that the first question's picture was not carried into this
        // answer.
        Assert.Equal(1L, App.Run(m => App.Scalar(m, "SELECT COUNT(*) FROM WQAnswer WHERE WQID = @p0 AND AnswerPic = ''", nWQID)));
    }

    [Fact]
    public void ClickOnAnAttachmentRowsHeaderKeepsTheRow()
    {
        FormMain f = App.Form;
        ShowPage();
        Crop();
        App.Run(m =>
        {
            DataGridView dgv = App.Get<DataGridView>(m, "dgvAttachList");
            App.Get<Button>(m, "btnAddWQAttach").PerformClick();
            // A click on a row's header comes to the grid's CellClick handler as column -1.
            App.Call(m, "dgvAttachList_CellClick", dgv, new DataGridViewCellEventArgs(-1, 0));
            Assert.Equal(1, dgv.Rows.Count);
            // The unsaved question is dropped, so a later scan or load asks nothing.
            m.PB_CropPicture.Image = null;
            App.Get<Button>(m, "btnRecordReset").PerformClick();
        });
    }

    [Fact]
    public void KeepColourRedKeepsRedStrokesAndWhitensBlackOnes()
    {
        FormMain f = App.Form;
        ShowPage();
        // The menu's items toggle when clicked: black off, red on.
        App.Run(m =>
        {
            Assert.True(App.Get<Button>(m, "btnKeepColor").Enabled);
            m.ckboxKeepColor.Checked = true;
            // Each item is clicked only when its check differs from the target, whatever the
            // menu's earlier state, so item 1 ends checked and the others unchecked.
            for (int i = 0; i < 3; i++)
                if (m.tsmRtbMenu[i].Checked != (i == 1))
                    m.tsmRtbMenu[i].PerformClick();
        });
        Bitmap[] bmps;
        try
        {
            Crop();
            // These copies keep the pictures after the finally block clears PB_CropPicture.
            bmps = App.Run(m => new[] { new Bitmap(m.PB_CropPicture.Image), new Bitmap(m.PB_WQAttach.Image) });
        }
        finally
        {
            App.Run(m =>
            {
                m.ckboxKeepColor.Checked = false;
                // Restores the state later tests expect: keep colour off and only item 0 checked.
                for (int i = 0; i < 3; i++)
                    if (m.tsmRtbMenu[i].Checked != (i == 0))
                        m.tsmRtbMenu[i].PerformClick();
                m.PB_CropPicture.Image = null;
                App.Get<Button>(m, "btnRecordReset").PerformClick();
            });
        }
        // The raw crop holds both bars; the kept picture only the red one.
        Assert.True(Count(bmps[0], c => c.R < 90 && c.G < 90 && c.B < 90) > 1000);
        // Thresholds are used rather than exact colours because saving as JPEG blurs the bars'
        // edges; 1000 pixels is far below the 24000 of a full-size 400×60 bar.
        Assert.True(Count(bmps[0], c => c.R > 180 && c.G < 90 && c.B < 90) > 1000);
        // No dark pixels may remain in PB_WQAttach's picture, while more than 1000 red ones must.
        Assert.Equal(0, Count(bmps[1], c => c.R < 90 && c.G < 90 && c.B < 90));
        Assert.True(Count(bmps[1], c => c.R > 180 && c.G < 90 && c.B < 90) > 1000);
    }

    [Fact]
    public void AddToAnswerPictureWithABoxBesideThePageAddsNothingAndEndsTheAdd()
    {
        ShowPage();
        // A wide page for the wizard; its preview is wider than the tall main page's shape.
        string szName = WizardTests.ScanFolderPage("widepage", 1200, 500, g => { });
        // The handler is called directly, with a null sender, to start an add to the answer
        // picture.
        App.Run(m => App.Call(m, "btnAnswerPic1Add_Click", null, EventArgs.Empty));
        frmWizard w = WizardTests.Open();
        try
        {
            WizardTests.LoadPage(w, szName);
            App.Run(m =>
            {
                // Add to picture crops the main window's tall page as if centred in this wide
                // preview: a box in the left fifth lies beside that page.
                int cx = w.PB_CropPreview.Width / 5, cy = w.PB_CropPreview.Height - 3;
                // The box runs from (2,2) to a fifth of the width and three pixels above the
                // bottom edge, so it stays inside the preview.
                App.Mouse(w.PB_CropPreview, "OnMouseDown", 1, 2, 2);
                App.Mouse(w.PB_CropPreview, "OnMouseMove", 0, cx, cy);
                App.Mouse(w.PB_CropPreview, "OnMouseUp", 1, cx, cy);
                Button btnAdd = App.Get<Button>(App.Get<UserRect>(w, "URect"), "btnAddPicTo");
                Assert.True(btnAdd.Visible);
                App.Mouse(btnAdd, "OnMouseDown", 1, 5, 5);
                Assert.Null(m.PB_AnswerPic.Image);
                // m_nAddtoMode back at 0 shows that the add was ended without setting a picture.
                Assert.Equal(0, m.m_nAddtoMode);
            });
        }
        finally
        {
            // The refused add leaves the toolbar off (no scanner callback turns it on): later tests need it on.
            App.Run(m => { if (App.Get<frmWizard>(m, "m_frmWizardWindow") != null) w.Close(); m.setBtnEnable(true); });
        }
    }

    [Fact]
    public void GradeSubjectCascadeListsOnlyTheChosenGradesSubjects()
    {
        FormMain f = App.Form;
        string szId = Guid.NewGuid().ToString("N").Substring(0, 8);
        string[] szGrade = { "gradeA" + szId, "gradeB" + szId };
        string[] szSubject = { "subjA" + szId, "subjB" + szId };
        string[] szItems = App.Run(m =>
        {
            // Scalar also runs the INSERT and DELETE: ExecuteScalar gives null when a statement
            // returns no rows, and Convert.ToInt64(null) is 0.
            for (int i = 0; i < 2; i++)
                App.Scalar(m, "INSERT INTO SubjectTab (Nation, Grade, Subject) VALUES (@p0, @p1, @p2)", m.fCurrNation, szGrade[i], szSubject[i]);
            try
            {
                // The lists are rebuilt from SubjectTab so the new grades appear; choosing gradeB
                // then refills cboxSubject for that grade.
                m.RefreshGradeSubjectTopicConceptAsInit(m.fCurrNation);
                App.Get<ComboBox>(m, "cboxGrade").SelectedItem = szGrade[1];
                return App.Get<ComboBox>(m, "cboxSubject").Items.Cast<string>().ToArray();
            }
            finally
            {
                // The rows are removed and the lists rebuilt even when a step fails, so later
                // tests see the original grades.
                App.Scalar(m, "DELETE FROM SubjectTab WHERE Grade = @p0 OR Grade = @p1", szGrade[0], szGrade[1]);
                m.RefreshGradeSubjectTopicConceptAsInit(m.fCurrNation);
            }
        });
        // Only subjB appears between the heading and the custom entry; subjA, which belongs to
        // gradeA, is left out.
        Assert.Equal(new[] { FormMain.m_ResLang.GetString("MAIN_CB_SUBJECT"), szSubject[1], FormMain.m_ResLang.GetString("MAIN_CB_CUSTOM") }, szItems);
    }

    /// <summary>
    /// Counts the pixels that match pred, calling GetPixel once per pixel.
    /// </summary>
    static int Count(Bitmap bmp, Func<Color, bool> pred)
    {
        int n = 0;
        for (int y = 0; y < bmp.Height; y++)
            for (int x = 0; x < bmp.Width; x++)
                if (pred(bmp.GetPixel(x, y)))
                    n++;
        return n;
    }
}
