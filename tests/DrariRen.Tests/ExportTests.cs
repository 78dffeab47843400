/*
 * Runs the main window's export, backup and restore, and help-menu jobs end to end, then checks
 * the files they write. SaveWQ stores a question through the window's own save, and Query collects
 * column 0 of every result row. Answer handles modal message boxes and the open-file dialog from a
 * WinForms timer while an action runs. WithIni and WithSettings splice lines into the settings
 * file and write its old text back in a finally block. Each test instance draws a fresh
 * ten-character id, which keeps the tags, folders and file names of different runs apart.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DrariRen;
using NPOI.XWPF.UserModel;
using Xunit;

/// <summary>
/// The export jobs of the main window: the Word handout and exam-only files (with the PDF handed to
/// the upload stand-in), the blank exam, the zip backup with its restore, and the About, tutorial
/// video and licence registration items. A test that changes the settings file puts it back after.
/// </summary>
public class ExportTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own id.
    /// </summary>
    readonly string m_szId = Guid.NewGuid().ToString("N").Substring(0, 10);

    // A question with its attachment and answer pictures, saved by the main window's own save.
    static long SaveWQ(string szTag)
    {
        long n = App.Run(m =>
        {
            // The three pictures have different sizes (60x40, 40x30, 30x20), so their saved files
            // differ.
            m.PB_CropPicture.Image = new Bitmap(60, 40);
            m.PB_WQAttach.Image = new Bitmap(40, 30);
            m.PB_AnswerPic.Image = new Bitmap(30, 20);
            App.Get<RichTextBox>(m, "rtboxPictureTag").Text = szTag;
            // No file name is given, so Answer only clicks Yes on any message boxes the save
            // raises.
            Answer(null, () => App.Call(m, "CropPictureSave"));
            return Convert.ToInt64(Query(m, "SELECT max(WQID) FROM WQ")[0]);
        });
        // The picture files are named to the second.
        Thread.Sleep(1100);
        return n;
    }

    static List<object> Query(FormMain m, string szSql, params object[] values)
    {
        SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
        cmd.CommandText = szSql;
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        List<object> l = new List<object>();
        using (SQLiteDataReader r = cmd.ExecuteReader())
            while (r.Read())
                l.Add(r[0]);
        return l;
    }

    // The bytes of the saved question (first attachment) and answer pictures of a question.
    static byte[][] SavedPictures(long n)
    {
        // Each query's first row is taken, so a question with several attachments yields only one
        // attachment picture.
        return App.Run(m => new[] { "SELECT AttachPic FROM WQAttach WHERE WQID = @p0", "SELECT AnswerPic FROM WQAnswer WHERE WQID = @p0" }
            .Select(sz => File.ReadAllBytes(m.m_szSavePath + Query(m, sz, n)[0])).ToArray());
    }

    // Runs action on the UI thread while each message box is answered Yes (or OK), and an open-file
    // dialog gets szFile typed as its file name and is accepted, as a user does; returns the texts
    // of the message boxes.
    static List<string> Answer(string szFile, Action action)
    {
        List<string> texts = new List<string>();
        // A Windows Forms timer fires on the UI thread's message loop, so it keeps ticking while
        // the action's modal boxes pump messages.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
        t.Tick += (s, e) =>
        {
            // OpenForms is copied first, because setting DialogResult on a modal form closes it,
            // which would change the collection during the loop.
            foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                if (o.GetType().Name == "MessageBoxForm" && o.DialogResult == DialogResult.None)
                {
                    texts.Add(App.Get<string>(o, "msgbox_text"));
                    o.DialogResult = DialogResult.Yes;
                }
                else if (o.GetType().Name == "DialogForm" && o.Visible && szFile != null)
                {
                    // The topmost combo box whose type is exactly ComboBox is taken as the
                    // file-name box.
                    o.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = szFile;
                    // szFile is cleared so the file name is typed and accepted only once.
                    szFile = null;
                    ((Button)o.AcceptButton).PerformClick();
                }
        };
        t.Start();
        // The timer is stopped in finally, so it does not go on answering boxes after the action
        // ends or throws.
        try { action(); }
        finally { t.Stop(); }
        return texts;
    }

    // Runs action with [ExportCommon] writing into a new folder (and uploading when bUpload), then
    // puts the settings file back; returns the folder.
    string WithSettings(bool bUpload, Action action)
    {
        string szDir = Path.Combine(App.Root, "export-" + m_szId);
        Directory.CreateDirectory(szDir);
        // The upload flag is written as 1 or 0, from bUpload.
        WithIni("[ExportCommon]", "OutputPath=" + szDir + "\nGoogleDrive=" + (bUpload ? "1" : "0"), action);
        return szDir;
    }

    // Runs action with szLines first in the settings file's section szSection, then puts the file back.
    static void WithIni(string szSection, string szLines, Action action)
    {
        string szIni = App.Run(m => m.m_szINIPath);
        string szOld = File.ReadAllText(szIni);
        // The lines are placed right after the section header text. If the header is missing,
        // Replace changes nothing and the action runs on the old settings.
        File.WriteAllText(szIni, szOld.Replace(szSection, szSection + "\n" + szLines));
        try { action(); }
        finally { File.WriteAllText(szIni, szOld); }
    }

    // Chooses the questions for export as the search window's output list does, and exports.
    static void Export(int idx, params long[] ids)
    {
        App.Run(m =>
        {
            // Slots past the given ids are blanked. With ids 7 and 9, for example, the slots
            // become "7", "9", "" and so on.
            for (int i = 0; i < m.CurrOutputWQID.Length; i++)
                m.CurrOutputWQID[i] = i < ids.Length ? ids[i].ToString() : "";
            // These tests use idx 0 for the handout and idx 1 for the exam-only file.
            Answer(null, () => m.ExportDoc(idx));
        });
    }

    // The pictures of each table (one table per question) of a Word file.
    static List<List<byte[]>> TablePictures(string szDocx)
    {
        using (FileStream fs = new FileStream(szDocx, FileMode.Open, FileAccess.Read))
            return new XWPFDocument(fs).Tables.Select(tb => tb.Rows.SelectMany(r => r.GetTableCells()).SelectMany(c => c.Paragraphs)
                .SelectMany(p => p.Runs).SelectMany(r => r.GetEmbeddedPictures()).Select(pic => pic.GetPictureData().Data).ToList()).ToList();
    }

    [Fact]
    public void HandoutHoldsEachQuestionPictureWithItsAnswerPicture()
    {
        long nA = SaveWQ("expA" + m_szId), nB = SaveWQ("expB" + m_szId);
        string szDir = WithSettings(false, () => Export(0, nA, nB));

        // Single also checks that exactly one handout file was written.
        List<List<byte[]>> tables = TablePictures(Directory.GetFiles(szDir, "Handout_*.docx").Single());
        Assert.Equal(2, tables.Count);
        // Each table must hold the question picture followed by the answer picture, byte for byte.
        Assert.Equal(SavedPictures(nA), tables[0]);
        Assert.Equal(SavedPictures(nB), tables[1]);
    }

    [Fact]
    public void ExamOnlyWithGoogleDriveWritesThePdfAndUploadsIt()
    {
        long n = SaveWQ("expPdf" + m_szId);
        string szTmp = App.Run(m => m.m_szTmpPath);
        // The PDF files already present are listed first, so the new one can be singled out by
        // Except.
        string[] before = Directory.GetFiles(szTmp, "WQ_*.pdf");
        string szDir = WithSettings(true, () => Export(1, n));

        // The exam-only file holds the question picture alone.
        Assert.Equal(new[] { new List<byte[]> { SavedPictures(n)[0] } }, TablePictures(Directory.GetFiles(szDir, "WQ_*.docx").Single()));
        string szPdf = Directory.GetFiles(szTmp, "WQ_*.pdf").Except(before).Single();
        // A PDF file starts with the %PDF signature.
        Assert.StartsWith("%PDF", File.ReadAllText(szPdf));
        string szUploaded = Path.Combine(Environment.GetEnvironmentVariable("DRARIREN_UPLOAD_DIR"), Path.GetFileName(szPdf));
        // Waits up to 100 times 100 ms, about ten seconds, for the uploaded copy to appear.
        for (int i = 0; i < 100 && !File.Exists(szUploaded); i++)
            Thread.Sleep(100);
        // The export started the upload manager; it is closed as the window's closing does.
        App.Run(m => m.m_UploadConnector.CloseUpload());
        // The uploaded copy must match the written PDF byte for byte.
        Assert.Equal(File.ReadAllBytes(szPdf), File.ReadAllBytes(szUploaded));
    }

    [Fact]
    public void ExamOnlyOfTheWQIDLineAloneWritesTheWordFileAndThePdf()
    {
        long n = SaveWQ("expEO1" + m_szId);
        string szTmp = App.Run(m => m.m_szTmpPath);
        string[] before = Directory.GetFiles(szTmp, "WQ_*.pdf");
        string szDir = null;
        // OutputField 1 asks for the WQID line without the picture.
        WithIni("[ExportEO]", "OutputField=1", () => szDir = WithSettings(true, () => Export(1, n)));
        App.Run(m => m.m_UploadConnector.CloseUpload());

        using (FileStream fs = new FileStream(Directory.GetFiles(szDir, "WQ_*.docx").Single(), FileMode.Open, FileAccess.Read))
        {
            XWPFDocument doc = new XWPFDocument(fs);
            // The only table holds just the WQID line for this question.
            Assert.Equal("WQID：" + n, doc.Tables.Single().Text.Trim());
            Assert.Empty(doc.AllPictures);
        }
        Assert.StartsWith("%PDF", File.ReadAllText(Directory.GetFiles(szTmp, "WQ_*.pdf").Except(before).Single()));
    }

    [Fact]
    public void BlankExamOfAScannedPageWritesItsWordFile()
    {
        // One page, scanned by the stand-in scanner from its pages folder.
        string szPage = Path.Combine(Environment.GetEnvironmentVariable("DRARIREN_SCAN_PAGES"), m_szId + ".jpg");
        using (Bitmap bm = new Bitmap(200, 280))
            bm.Save(szPage, System.Drawing.Imaging.ImageFormat.Jpeg);
        int nBefore = App.Run(m => App.Get<ListView>(m, "lvScanList").Items.Count);
        App.Run(m => App.Get<ToolStripButton>(m, "TSB_Scan").PerformClick());
        // Waits for the list to grow past its earlier count, which marks the scan as loaded.
        App.WaitFor(m => App.Get<ListView>(m, "lvScanList").Items.Count > nBefore);
        // The page file is deleted so that later scans do not pick it up again.
        File.Delete(szPage);
        string szName = "BlankExam_" + m_szId;
        string szDir = WithSettings(false, () =>
        {
            App.Run(m =>
            {
                ListView lv = App.Get<ListView>(m, "lvScanList");
                lv.Items[lv.Items.Count - 1].Selected = true;
                App.Get<ToolStripButton>(m, "TSB_ExportEntire").PerformClick();
            });
            frmImageEditor ed = null;
            // The assignment inside the lambda captures the editor window once it becomes visible.
            App.WaitFor(m => (ed = Application.OpenForms.OfType<frmImageEditor>().FirstOrDefault(f => f.Visible)) != null);
            App.Run(m =>
            {
                App.Get<TextBox>(ed, "tboxFileName").Text = szName;
                App.Get<Button>(ed, "btnOK").PerformClick();
            });
        });

        // The Word file's only picture must equal the edited temp picture.
        byte[] edited = File.ReadAllBytes(App.Run(m => m.m_szTmpPath) + "BlankExamTemp_Edited.jpg");
        using (FileStream fs = new FileStream(Path.Combine(szDir, szName + ".docx"), FileMode.Open, FileAccess.Read))
            Assert.Equal(new[] { edited }, new XWPFDocument(fs).AllPictures.Select(p => p.Data));
    }

    [Fact]
    public void RestoringABackupBringsBackDeletedRecordsAndPictures()
    {
        long n = SaveWQ("expBak" + m_szId);
        string szDesktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        // The desktop folder may not exist, in which case the list of earlier backups is empty.
        string[] before = Directory.Exists(szDesktop) ? Directory.GetFiles(szDesktop, "MyeCoachData-*.bak") : new string[0];
        App.Run(m => Answer(null, () => App.Get<ToolStripMenuItem>(m, "Search_TSMI_Export").PerformClick()));
        string szBak = Directory.GetFiles(szDesktop, "MyeCoachData-*.bak").Except(before).Single();
        try
        {
            // Sums three counts, so a full question with its tag, one attachment and one answer
            // gives 3, and a deleted one gives 0.
            string szCount = "SELECT (SELECT count(*) FROM WQ WHERE WQID = @p0 AND PicTag = @p1) + (SELECT count(*) FROM WQAttach WHERE WQID = @p0) + (SELECT count(*) FROM WQAnswer WHERE WQID = @p0)";
            string[] pics = App.Run(m => Query(m, "SELECT WQPic FROM WQ WHERE WQID = @p0 UNION ALL SELECT AttachPic FROM WQAttach WHERE WQID = @p0 UNION ALL SELECT AnswerPic FROM WQAnswer WHERE WQID = @p0", n)
                .Select(o => m.m_szSavePath + o).ToArray());
            Assert.Equal(3, pics.Length);
            App.Run(m =>
            {
                // The three DELETE statements run as one command.
                Query(m, "DELETE FROM WQ WHERE WQID = @p0; DELETE FROM WQAttach WHERE WQID = @p0; DELETE FROM WQAnswer WHERE WQID = @p0", n);
                Assert.Equal(0L, Query(m, szCount, n, "expBak" + m_szId)[0]);
            });
            // The picture files are deleted so that the restore has to bring them back as well.
            foreach (string szPic in pics)
                File.Delete(szPic);

            // Passing the backup path makes Answer type it into the open-file dialog.
            App.Run(m => Answer(szBak, () => App.Get<ToolStripMenuItem>(m, "Search_TSMI_Import").PerformClick()));
            Assert.Equal(3L, App.Run(m => Query(m, szCount, n, "expBak" + m_szId)[0]));
            Assert.All(pics, p => Assert.True(File.Exists(p)));
        }
        finally
        {
            // The backup file is deleted in finally, so that the next run's Single finds only its
            // own file.
            File.Delete(szBak);
        }
    }

    [Fact]
    public void BackupMadeWithNoSavedPicturesRestoresItsRecords()
    {
        long n = SaveWQ("expBak0" + m_szId);
        string szDesktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        string[] before = Directory.Exists(szDesktop) ? Directory.GetFiles(szDesktop, "MyeCoachData-*.bak") : new string[0];
        // The backup is made while the picture save folder is empty.
        string szEmpty = Directory.CreateDirectory(Path.Combine(App.Root, "nopics-" + m_szId)).FullName + Path.DirectorySeparatorChar;
        App.Run(m =>
        {
            string szSave = m.m_szSavePath;
            // The real save path is put back in finally, even if the backup fails.
            m.m_szSavePath = szEmpty;
            try { Answer(null, () => App.Get<ToolStripMenuItem>(m, "Search_TSMI_Export").PerformClick()); }
            finally { m.m_szSavePath = szSave; }
        });
        string szBak = Directory.GetFiles(szDesktop, "MyeCoachData-*.bak").Except(before).Single();
        try
        {
            App.Run(m => Query(m, "DELETE FROM WQ WHERE WQID = @p0", n));
            App.Run(m => Answer(szBak, () => App.Get<ToolStripMenuItem>(m, "Search_TSMI_Import").PerformClick()));
            // Only the WQ row was deleted, and the restore must bring that one row back.
            Assert.Equal(1L, App.Run(m => App.Scalar(m, "SELECT count(*) FROM WQ WHERE WQID = @p0", n)));
        }
        finally
        {
            File.Delete(szBak);
        }
    }

    [Fact]
    public void AboutShowsTheNameAndTheFileVersion()
    {
        List<string> texts = App.Run(m => Answer(null, () => App.Get<ToolStripMenuItem>(m, "Setting_TSMI_About").PerformClick()));
        string szVersion = FileVersionInfo.GetVersionInfo(typeof(FormMain).Assembly.Location).FileVersion;
        // The expected text is the name, a newline, then the file version in parentheses.
        Assert.Equal(new List<string> { FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME") + "\n(" + szVersion + ")" }, texts);
    }

    [Fact]
    public void TutorialVideoHandsTheSettingsAddressToTheDesktop()
    {
        // A stand-in xdg-open first on the PATH notes what it is given.
        string szBin = Path.Combine(App.Root, "bin-" + m_szId), szOpened = Path.Combine(szBin, "opened");
        Directory.CreateDirectory(szBin);
        File.WriteAllText(Path.Combine(szBin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + szOpened + "\n");
        // The script must be executable to be run from PATH.
        Process.Start("chmod", "+x " + Path.Combine(szBin, "xdg-open")).WaitForExit();
        string szPath = Environment.GetEnvironmentVariable("PATH");
        string szUrl = "https://video.example/" + m_szId;
        // The folder is put first on PATH so its script is found first; PATH is restored in
        // finally.
        Environment.SetEnvironmentVariable("PATH", szBin + ":" + szPath);
        try
        {
            WithIni("[DemoVideo]", "en=" + szUrl, () => App.Run(m =>
            {
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                // The click runs under en-US, matching the en key written into [DemoVideo], and
                // the old culture is restored afterwards.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                try { App.Get<ToolStripButton>(m, "TSB_Video").PerformClick(); }
                finally { Thread.CurrentThread.CurrentCulture = ci; }
            }));
            // Waits up to 50 times 100 ms, about five seconds, for the script to write its file.
            for (int i = 0; i < 50 && !File.Exists(szOpened); i++)
                Thread.Sleep(100);
            Assert.Equal(szUrl, File.ReadAllText(szOpened).Trim());
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", szPath);
        }
    }

    [Fact]
    public void RefusedLicenceRegistrationKeepsTheScannerUsable()
    {
        // After the registration item is clicked, the device list must still have entries and Scan
        // must stay enabled.
        App.Run(m => App.Get<ToolStripButton>(m, "TSB_LicenseRegister").PerformClick());
        App.Run(m =>
        {
            Assert.NotEqual(0, App.Get<ComboBox>(m, "COMBO_DEVICE_LIST").Items.Count);
            Assert.True(App.Get<ToolStripButton>(m, "TSB_Scan").Enabled);
        });
    }
}
