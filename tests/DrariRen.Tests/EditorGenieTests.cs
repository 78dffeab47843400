/*
 * Drives the image editor opened from the answer picture, and the three-step guided Genie mode,
 * then checks the pictures and database rows they produce. The editor tests put a bitmap on
 * PB_AnswerPic, open the editor and read the edited picture back after OK. The Genie test feeds
 * two generated pages into the scan list and walks three rounds of page selection, crop drag and
 * Next clicks. It then waits for the picture files and for the Genie form to go away before
 * counting the new rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DrariRen;
using Xunit;

public class EditorGenieTests
{
    [Fact]
    public void EditorErasesAreaAndReturnsAnswerPicture()
    {
        FormMain f = App.Form;
        Bitmap bmp = App.Run(m =>
        {
            Bitmap b = new Bitmap(200, 100);
            // The picture starts all black, so any erased area shows up as white.
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(Color.Black);
            m.PB_AnswerPic.Image = b;
            App.Call(m, "btnAnswerPic1Edit_Click", null, EventArgs.Empty);
            frmImageEditor ed = m.m_frmImageEditorWindow;
            // Drag over the left half of the picture box, which shows the whole picture.
            PictureBox pb = App.Get<PictureBox>(ed, "PB_Preview");
            // The drag runs from the top-left corner, through the centre, and is released at half
            // width on the bottom edge. The erased area therefore covers about the left half over
            // the full height: (20,50) and (95,95) turn white, while (120,50), past the middle,
            // stays black.
            App.Mouse(pb, "OnMouseDown", 1, 0, 0);
            App.Mouse(pb, "OnMouseMove", 0, pb.Width / 2, pb.Height / 2);
            App.Mouse(pb, "OnMouseUp", 1, pb.Width / 2, pb.Height - 1);
            App.Call(ed, "btnOK_Click", null, EventArgs.Empty);
            // A copy of the picture is returned so its pixels can be read after the UI call ends.
            return new Bitmap(m.PB_AnswerPic.Image);
        });
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(20, 50).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(95, 95).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(120, 50).ToArgb());
    }

    [Fact]
    public void EditorKeepColourGoesThroughTheScannerAndBack()
    {
        frmImageEditor ed = App.Run(m =>
        {
            Bitmap b = new Bitmap(200, 100);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 10, 10, 80, 80);
                // A black square on the left and a red square on the right. Keeping black only
                // should leave the left dark and turn the right white.
                g.FillRectangle(Brushes.Red, 110, 10, 80, 80);
            }
            m.PB_AnswerPic.Image = b;
            App.Call(m, "btnAnswerPic1Edit_Click", null, EventArgs.Empty);
            // Keep black only.
            m.tsmRtbMenu[0].Checked = true;
            m.tsmRtbMenu[1].Checked = false;
            m.tsmRtbMenu[2].Checked = false;
            App.Call(m.m_frmImageEditorWindow, "btnKeepColor_Click", null, EventArgs.Empty);
            return m.m_frmImageEditorWindow;
        });
        // An undo list holding one entry is taken as the sign that the colour step has finished.
        App.WaitFor(m => App.Get<List<Image>>(ed, "m_ListUndo").Count == 1);
        Bitmap bmp = App.Run(m =>
        {
            App.Call(ed, "btnOK_Click", null, EventArgs.Empty);
            return new Bitmap(m.PB_AnswerPic.Image);
        });
        // Brightness below 0.3 means the black square is kept; above 0.9 means the red square is
        // gone.
        Assert.True(bmp.GetPixel(50, 50).GetBrightness() < 0.3);
        Assert.True(bmp.GetPixel(150, 50).GetBrightness() > 0.9);
        // The read-image counter is expected to be back at zero once the round trip is done.
        Assert.Equal(0, App.Run(m => m.m_nReadImgCnt));
    }

    [Fact]
    public void GenieThreeStepsSaveOneWQWithAttachmentAndAnswer()
    {
        FormMain f = App.Form;
        string szTmp = App.Run(m => m.m_szTmpPath).Replace('\\', '/');
        Directory.CreateDirectory(szTmp);
        string[] arPages = new string[2];
        for (int i = 0; i < 2; i++)
        {
            arPages[i] = Path.Combine(szTmp, "geniepage" + i + "_" + Guid.NewGuid().ToString("N") + ".jpg");
            using (Bitmap bmp = new Bitmap(600, 800))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // Each page's black bar sits at a different height (y 100 and y 300), so the
                    // two pages differ.
                    g.FillRectangle(Brushes.Black, 100, 100 + i * 200, 300, 100);
                }
                bmp.Save(arPages[i], ImageFormat.Jpeg);
            }
        }
        // The WQ row count is taken before the run, so that only the rows this run adds are
        // compared.
        long nWQBefore = Count(f, "SELECT COUNT(*) FROM WQ");

        // The two pages come in as btnLoadPic_Click brings loaded files in.
        App.Run(m =>
        {
            App.Get<List<string>>(m, "m_arScanList").AddRange(arPages);
            App.Call(m, "RefreshScanList", true, false);
            App.Call(m, "btnWizard_Click", null, EventArgs.Empty);
        });
        // The three rounds give nPage values of 0, 1 and 0.
        for (int nPic = 0; nPic < 3; nPic++)
        {
            // Question from the first page, attachment from the second, answer from the first.
            int nPage = nPic % 2;
            App.Run(m =>
            {
                ListView lv = App.Get<ListView>(m, "lvScanList");
                foreach (ListViewItem item in lv.Items)
                    item.Selected = (item.Index == lv.Items.Count - 2 + nPage);
                FormGenie genie = App.Get<FormGenie>(m, "frmGenie");
                App.Call(genie, "btnNext_Click", null, EventArgs.Empty);
                App.Call(genie, "btnNext_Click", null, EventArgs.Empty);
                // The crop rectangle runs from (20,20) to (260,200) on the main picture box.
                App.Mouse(m.PB_Main, "OnMouseDown", 1, 20, 20);
                App.Mouse(m.PB_Main, "OnMouseMove", 0, 260, 200);
                App.Mouse(m.PB_Main, "OnMouseUp", 1, 260, 200);
                App.Call(genie, "btnNext_Click", null, EventArgs.Empty);
            });
            // Only the first two rounds are awaited by their saved file; the last round ends
            // guided mode, which is awaited below.
            if (nPic < 2)
                App.WaitFor(m => File.Exists(m.m_arGeniePath[nPic]));
        }
        App.WaitFor(m => App.Get<FormGenie>(m, "frmGenie") == null);

        // The three rounds together add exactly one WQ row.
        Assert.Equal(nWQBefore + 1, Count(f, "SELECT COUNT(*) FROM WQ"));
        long nWQID = Count(f, "SELECT MAX(WQID) FROM WQ");
        Assert.Equal(1L, Count(f, "SELECT COUNT(*) FROM WQAttach WHERE WQID = " + nWQID));
        Assert.Equal(1L, Count(f, "SELECT COUNT(*) FROM WQAnswer WHERE WQID = " + nWQID));
        // Guided mode is left and the Genie button can open it again.
        Assert.False(App.Run(m => m.m_bGenieDlg));
        Assert.True(App.Run(m => App.Get<Button>(m, "btnWizard").Enabled));
    }

    static long Count(FormMain f, string szSql)
    {
        // The query runs on the UI thread through App.Scalar, and its result is returned as a
        // long.
        return App.Run(m => App.Scalar(m, szSql));
    }
}
