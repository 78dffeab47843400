namespace DrariRen
{
    partial class frmWQQuery
    {
        private System.Windows.Forms.Label labQuestion;
        private System.Windows.Forms.Label labWQList;
        private System.Windows.Forms.Label labWQPic;
        private System.Windows.Forms.Label labAnswerPic;
        private System.Windows.Forms.PictureBox pboxQuestion;
        private System.Windows.Forms.PictureBox pboxWQPic;
        private System.Windows.Forms.PictureBox pboxAnswerPic;
        private System.Windows.Forms.ListView lvWQList;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.labQuestion = new System.Windows.Forms.Label();
            this.labWQList = new System.Windows.Forms.Label();
            this.labWQPic = new System.Windows.Forms.Label();
            this.labAnswerPic = new System.Windows.Forms.Label();
            this.pboxQuestion = new System.Windows.Forms.PictureBox();
            this.pboxWQPic = new System.Windows.Forms.PictureBox();
            this.pboxAnswerPic = new System.Windows.Forms.PictureBox();
            this.lvWQList = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.labQuestion.Location = new System.Drawing.Point(12, 9);
            this.labQuestion.Size = new System.Drawing.Size(360, 18);
            this.labQuestion.Text = "Question";
            this.labWQList.Location = new System.Drawing.Point(384, 9);
            this.labWQList.Size = new System.Drawing.Size(364, 18);
            this.labWQList.Text = "Recorded questions of this grade and subject";
            this.labWQPic.Location = new System.Drawing.Point(12, 240);
            this.labWQPic.Size = new System.Drawing.Size(360, 18);
            this.labWQPic.Text = "Recorded question";
            this.labAnswerPic.Location = new System.Drawing.Point(384, 240);
            this.labAnswerPic.Size = new System.Drawing.Size(364, 18);
            this.labAnswerPic.Text = "Its answer";
            // 
            // pictures
            // 
            this.pboxQuestion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pboxQuestion.Location = new System.Drawing.Point(12, 30);
            this.pboxQuestion.Size = new System.Drawing.Size(360, 200);
            this.pboxQuestion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboxWQPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pboxWQPic.Location = new System.Drawing.Point(12, 260);
            this.pboxWQPic.Size = new System.Drawing.Size(360, 210);
            this.pboxWQPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboxAnswerPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pboxAnswerPic.Location = new System.Drawing.Point(384, 260);
            this.pboxAnswerPic.Size = new System.Drawing.Size(364, 210);
            this.pboxAnswerPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lvWQList
            // 
            this.lvWQList.Columns.Add("WQID", 50);
            this.lvWQList.Columns.Add("Date", 80);
            this.lvWQList.Columns.Add("Topic", 100);
            this.lvWQList.Columns.Add("Answer", 130);
            this.lvWQList.FullRowSelect = true;
            this.lvWQList.HideSelection = false;
            this.lvWQList.Location = new System.Drawing.Point(384, 30);
            this.lvWQList.MultiSelect = false;
            this.lvWQList.Size = new System.Drawing.Size(364, 200);
            this.lvWQList.View = System.Windows.Forms.View.Details;
            this.lvWQList.SelectedIndexChanged += new System.EventHandler(this.lvWQList_SelectedIndexChanged);
            // 
            // buttons
            // 
            this.btnOK.Location = new System.Drawing.Point(592, 482);
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(673, 482);
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmWQQuery
            // 
            this.ClientSize = new System.Drawing.Size(760, 520);
            this.Controls.Add(this.labQuestion);
            this.Controls.Add(this.pboxQuestion);
            this.Controls.Add(this.labWQList);
            this.Controls.Add(this.lvWQList);
            this.Controls.Add(this.labWQPic);
            this.Controls.Add(this.pboxWQPic);
            this.Controls.Add(this.labAnswerPic);
            this.Controls.Add(this.pboxAnswerPic);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWQQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Answer query";
            this.ResumeLayout(false);
        }
    }
}
