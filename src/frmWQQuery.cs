/*
 * Lists the recorded questions that match the main window's grade and subject, each with its first
 * answer, and shows the cropped question beside them. Picking a list entry loads that question's
 * picture and its answer picture from the main window's save folder. OK then passes the shown
 * answer picture and the row's answer text to the main window and closes the dialog. The
 * constructor runs the query once, so the list reflects the grade and subject chosen when the
 * dialog opened.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// Finds an answer for the cropped question: lists the recorded questions of the main
    /// window's grade and subject with their first answer, and hands the picked one's answer
    /// picture and text back to the main window's answer slot.
    /// </summary>
    public partial class frmWQQuery : Form
    {
        private FormMain _F1;
        /// <summary>
        /// List item i is built from row i in row order, so a selected list index is used directly
        /// as a row index here.
        /// </summary>
        private DataTable dtWQ = new DataTable();

        public frmWQQuery(FormMain f, Image cropPicture)
        {
            _F1 = f;
            InitializeComponent();
            pboxQuestion.Image = cropPicture;
            sqlSelectWQAnswer(_F1.cboxGrade.Text, _F1.cboxSubject.Text);
        }

        private void sqlSelectWQAnswer(string fGrade, string fSubject)
        {
            SQLiteCommand command = _F1.sqlite_conn.CreateCommand();
            // A is each question's first answer, the one with the smallest ANSID.
            command.CommandText = "Select W.WQID, W.CreateDate, W.WQTopic, W.WQPic, A.AnswerPic, A.AnswerText From " + _F1.TableNameWQ + " W, " + _F1.TabNameAnswer + " A"
                + " where A.ANSID = (Select min(ANSID) From " + _F1.TabNameAnswer + " where WQID = W.WQID) and W.Grade=@Grade and W.Subject=@Subject ORDER BY W.WQID ;";
            command.Parameters.AddWithValue("@Grade", fGrade);
            command.Parameters.AddWithValue("@Subject", fSubject);
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command);
            // Fill appends to the rows already present, so the table is cleared first to keep rows
            // and list items aligned one to one.
            dtWQ.Clear();
            reader.Fill(dtWQ);
            lvWQList.Items.Clear();
            for (int i = 0; i < dtWQ.Rows.Count; i++)
            {
                ListViewItem item = new ListViewItem(dtWQ.Rows[i]["WQID"].ToString());
                item.SubItems.Add(dtWQ.Rows[i]["CreateDate"].ToString());
                item.SubItems.Add(dtWQ.Rows[i]["WQTopic"].ToString());
                item.SubItems.Add(dtWQ.Rows[i]["AnswerText"].ToString());
                lvWQList.Items.Add(item);
            }
        }

        private Image LoadPic(string szFile)
        {
            // When the file is missing, null is returned, which leaves the picture box empty.
            if (!File.Exists(_F1.m_szSavePath + szFile))
            {
                return null;
            }
            FileStream fs = new FileStream(_F1.m_szSavePath + szFile, FileMode.Open, FileAccess.Read);
            Image img = new Bitmap(fs);
            fs.Close();
            return img;
        }

        private void lvWQList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when a selection is removed; with nothing selected, the
            // previous pictures are kept.
            if (lvWQList.SelectedIndices.Count <= 0)
            {
                return;
            }
            DataRow row = dtWQ.Rows[lvWQList.SelectedIndices[0]];
            pboxWQPic.Image = LoadPic(row["WQPic"].ToString());
            pboxAnswerPic.Image = LoadPic(row["AnswerPic"].ToString());
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lvWQList.SelectedIndices.Count <= 0)
            {
                return;
            }
            // The image passed is whatever the answer box shows, which is null if the answer file
            // was missing.
            _F1.setAns1PicText(pboxAnswerPic.Image, dtWQ.Rows[lvWQList.SelectedIndices[0]]["AnswerText"].ToString());
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
