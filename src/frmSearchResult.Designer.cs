using System.Drawing;
using System.Windows.Forms;

namespace DrariRen
{
    partial class frmSearchResult
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new TabControl(); this.tabpSearchResult = new TabPage(); this.tabpOutput = new TabPage(); this.tabPage1 = new TabPage();
            this.tabControl2 = new TabControl(); this.tabpWQ = new TabPage(); this.tabPage2 = new TabPage(); this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage(); this.tabPage5 = new TabPage(); this.tpageReview = new TabPage();
            this.panel1 = new Panel(); this.panel2 = new Panel(); this.panel3 = new Panel(); this.panel4 = new Panel(); this.panel5 = new Panel();
            this.panel6 = new Panel(); this.panel7 = new Panel(); this.panel8 = new Panel(); this.panel9 = new Panel(); this.panel10 = new Panel();
            this.panel11 = new Panel(); this.panel12 = new Panel(); this.panel13 = new Panel(); this.panel14 = new Panel(); this.panel15 = new Panel();
            this.panel16 = new Panel(); this.panel17 = new Panel(); this.panel18 = new Panel(); this.panel19 = new Panel(); this.panel20 = new Panel();
            this.panCropPicture = new Panel(); this.panelRecPreview = new Panel();
            this.tboxSearch = new TextBox(); this.btnSearch = new Button();
            this.cboxFilterDateTime = new ComboBox(); this.cboxFilterGrade = new ComboBox(); this.cboxFilterSubject = new ComboBox(); this.cboxFilterWQTopic = new ComboBox();
            this.cboxFilterWQSource = new ComboBox(); this.cboxFilterWQType = new ComboBox(); this.cboxFilterWQReason = new ComboBox(); this.cboxFilterWQConcept = new ComboBox();
            this.labFilterImportance = new Label(); this.labFilterMastery = new Label();
            this.labTotalRec = new Label(); this.CB_ShowView = new CheckBox(); this.dgvRecord = new DataGridView(); this.btnRecordDel = new Button(); this.btnAddToOutput = new Button();
            this.labTotalOutput = new Label(); this.dgvOutputList = new DataGridView(); this.btnOutputDelRec = new Button();
            this.btn_outputWQonly = new Button(); this.btn_OutputExamAnswer = new Button(); this.btn_outputWQonlySetting = new Button(); this.btn_OutputExamAnswerSetting = new Button();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components); this.toolStripMenuItem1 = new ToolStripMenuItem(); this.toolStripMenuItem2 = new ToolStripMenuItem(); this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolTip1 = new ToolTip(this.components); this.pictureBoxRecPreview = new PictureBox();
            this.btnFirst = new Button(); this.btnPrevious = new Button(); this.labRecCount = new Label(); this.btnNext = new Button(); this.btnLast = new Button();
            this.btnCopy = new Button(); this.btnEdit = new Button(); this.btnSave = new Button(); this.btnDelete = new Button(); this.btnAdd = new Button();
            this.cboxGrade = new ComboBox(); this.cboxSubject = new ComboBox(); this.cboxWQTopic = new ComboBox(); this.cboxWQSource = new ComboBox();
            this.cboxWQType = new ComboBox(); this.cboxWQKind = new ComboBox(); this.cboxWQReason = new ComboBox(); this.cboxWQConcept = new ComboBox();
            this.labWQEditImportance = new Label(); this.labWQEditMastery = new Label(); this.dateTimePicker1 = new DateTimePicker(); this.rtboxPictureTag = new RichTextBox();
            this.btnCropPictureSave = new Button(); this.btnRecordReset = new Button(); this.pictureBox1 = new PictureBox(); this.PB_CropPicture = new PictureBox();
            this.btnWQAttachAdd = new Button(); this.btnWQAttachDel = new Button(); this.btnWQAttachEdit = new Button(); this.pictureBox2 = new PictureBox(); this.PB_WQAttach = new PictureBox(); this.dgvAttachList = new DataGridView();
            this.btnAnswerPic1Add = new Button(); this.btnAnswerPic1Del = new Button(); this.btnAnswerPic1Edit = new Button(); this.rtboxAnswerText = new RichTextBox();
            this.pictureBox3 = new PictureBox(); this.PB_AnswerPic = new PictureBox(); this.dgvAnswerList = new DataGridView();
            this.btnConceptPicAdd = new Button(); this.btnConceptPicDel = new Button(); this.btnConceptPicEdit = new Button(); this.rtboxConceptText = new RichTextBox();
            this.pictureBox5 = new PictureBox(); this.PB_ConceptPic = new PictureBox(); this.dgvConceptList = new DataGridView(); this.dgvSimilarList = new DataGridView();
            this.label4 = new Label(); this.label3 = new Label(); this.btnReviewAddReview = new Button(); this.tbarImportance = new TrackBar(); this.tbarMastery = new TrackBar(); this.dgvReviewList = new DataGridView();
            this.button1 = new Button(); this.btnRecPagePrevious = new Button(); this.button5 = new Button(); this.button6 = new Button();
            this.SuspendLayout();
            //
            // tabControl1: [0] search and output lists, [1] output (kept from an earlier layout), [2] the record detail
            //
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Size = new Size(1280, 760);
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabpSearchResult, this.tabpOutput, this.tabPage1 });
            this.tabpSearchResult.Size = new Size(1272, 752);
            this.tabpSearchResult.Controls.AddRange(new Control[] { this.panel19, this.panel16 });
            //
            // panel16: keyword and filters; the rating bars are added under labFilterImportance / labFilterMastery
            //
            this.panel16.Location = new Point(3, 3);
            this.panel16.Controls.AddRange(new Control[] { this.tboxSearch, this.btnSearch, this.cboxFilterDateTime, this.cboxFilterGrade, this.cboxFilterSubject, this.cboxFilterWQTopic,
                this.cboxFilterWQSource, this.cboxFilterWQType, this.cboxFilterWQReason, this.cboxFilterWQConcept, this.labFilterImportance, this.labFilterMastery });
            this.tboxSearch.SetBounds(3, 3, 420, 20);
            this.btnSearch.SetBounds(430, 1, 90, 25);
            this.btnSearch.Text = "Search";
            this.cboxFilterDateTime.SetBounds(3, 28, 150, 21);
            this.cboxFilterGrade.SetBounds(158, 28, 150, 21);
            this.cboxFilterSubject.SetBounds(313, 28, 150, 21);
            this.cboxFilterWQTopic.SetBounds(468, 28, 150, 21);
            this.cboxFilterWQSource.SetBounds(3, 52, 150, 21);
            this.cboxFilterWQType.SetBounds(158, 52, 150, 21);
            this.cboxFilterWQReason.SetBounds(313, 52, 150, 21);
            this.cboxFilterWQConcept.SetBounds(468, 52, 150, 21);
            this.cboxFilterWQConcept.Items.Add("");
            this.labFilterImportance.SetBounds(640, 28, 110, 18);
            this.labFilterImportance.Text = "Importance";
            this.labFilterMastery.SetBounds(770, 28, 110, 18);
            this.labFilterMastery.Text = "Mastery";
            //
            // panel19: panel17 holds the result list, panel18 the output list (both laid out in frmSearchResult_Resize)
            //
            this.panel19.Controls.AddRange(new Control[] { this.panel17, this.panel18 });
            this.panel17.Controls.AddRange(new Control[] { this.CB_ShowView, this.labTotalRec, this.dgvRecord, this.btnRecordDel, this.btnAddToOutput });
            this.CB_ShowView.AutoSize = true;
            this.dgvRecord.AllowUserToAddRows = false;
            this.dgvRecord.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.btnRecordDel.Text = "X";
            this.btnAddToOutput.Size = new Size(140, 40);
            this.panel18.Controls.AddRange(new Control[] { this.labTotalOutput, this.dgvOutputList, this.btnOutputDelRec, this.btn_outputWQonly, this.btn_OutputExamAnswer,
                this.btn_outputWQonlySetting, this.btn_OutputExamAnswerSetting });
            this.dgvOutputList.AllowUserToAddRows = false;
            this.dgvOutputList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvOutputList.ContextMenuStrip = this.contextMenuStrip1;
            this.btnOutputDelRec.Text = "X";
            this.btn_outputWQonly.Size = new Size(140, 40);
            this.btn_OutputExamAnswer.Size = new Size(140, 40);
            this.btn_outputWQonlySetting.Size = new Size(24, 24);
            this.btn_OutputExamAnswerSetting.Size = new Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1, this.toolStripMenuItem2, this.toolStripMenuItem3 });
            //
            // panelRecPreview: the hover preview, over everything else
            //
            this.panelRecPreview.Visible = false;
            this.panelRecPreview.Controls.Add(this.pictureBoxRecPreview);
            this.pictureBoxRecPreview.BackgroundImageLayout = ImageLayout.Zoom;
            //
            // tabPage1: the record detail
            //
            this.tabPage1.Controls.AddRange(new Control[] { this.tabControl2, this.panel1 });
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 44;
            this.panel1.Controls.AddRange(new Control[] { this.btnFirst, this.btnPrevious, this.labRecCount, this.btnNext, this.btnLast, this.btnCopy, this.btnEdit, this.btnSave, this.btnDelete, this.btnAdd });
            this.btnFirst.SetBounds(3, 6, 40, 32);
            this.btnFirst.Text = "|<";
            this.btnPrevious.SetBounds(46, 6, 40, 32);
            this.btnPrevious.Text = "<";
            this.labRecCount.SetBounds(90, 6, 100, 32);
            this.labRecCount.TextAlign = ContentAlignment.MiddleCenter;
            this.btnNext.SetBounds(194, 6, 40, 32);
            this.btnNext.Text = ">";
            this.btnLast.SetBounds(237, 6, 40, 32);
            this.btnLast.Text = ">|";
            this.btnCopy.SetBounds(300, 6, 70, 32);
            this.btnCopy.Text = "Copy";
            this.btnEdit.SetBounds(373, 6, 70, 32);
            this.btnEdit.Text = "Edit";
            this.btnSave.SetBounds(446, 6, 70, 32);
            this.btnSave.Text = "Save";
            this.btnDelete.SetBounds(519, 6, 70, 32);
            this.btnDelete.Text = "Delete";
            this.btnAdd.SetBounds(592, 6, 70, 32);
            this.btnAdd.Text = "Add";
            this.tabControl2.Dock = DockStyle.Fill;
            this.tabControl2.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tabControl2.SizeMode = TabSizeMode.Fixed;
            this.tabControl2.ItemSize = new Size(120, 30);
            this.tabControl2.TabPages.AddRange(new TabPage[] { this.tabpWQ, this.tabPage2, this.tabPage3, this.tabPage4, this.tabPage5, this.tpageReview });
            //
            // tabpWQ: the question picture and its fields
            //
            this.tabpWQ.Controls.AddRange(new Control[] { this.panCropPicture, this.panel2 });
            this.panCropPicture.Dock = DockStyle.Fill;
            this.panCropPicture.Controls.Add(this.pictureBox1);
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.Controls.Add(this.PB_CropPicture);
            this.PB_CropPicture.Dock = DockStyle.Fill;
            this.PB_CropPicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.PB_CropPicture.BackColor = Color.Transparent;
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Width = 340;
            this.panel2.Controls.AddRange(new Control[] { this.cboxGrade, this.cboxSubject, this.cboxWQTopic, this.cboxWQSource, this.cboxWQType, this.cboxWQKind, this.cboxWQReason,
                this.labWQEditImportance, this.labWQEditMastery, this.dateTimePicker1, this.rtboxPictureTag, this.btnCropPictureSave, this.btnRecordReset });
            this.cboxGrade.SetBounds(10, 10, 150, 21);
            this.cboxGrade.Items.Add("");
            this.cboxSubject.SetBounds(170, 10, 150, 21);
            this.cboxSubject.Items.Add("");
            this.cboxWQTopic.SetBounds(10, 40, 310, 21);
            this.cboxWQTopic.Items.Add("");
            this.cboxWQSource.SetBounds(10, 70, 150, 21);
            this.cboxWQType.SetBounds(170, 70, 150, 21);
            this.cboxWQKind.SetBounds(10, 100, 150, 21);
            this.cboxWQReason.SetBounds(170, 100, 150, 21);
            this.labWQEditImportance.SetBounds(10, 132, 150, 18);
            this.labWQEditMastery.SetBounds(170, 132, 150, 18);
            this.dateTimePicker1.SetBounds(10, 176, 310, 20);
            this.rtboxPictureTag.SetBounds(10, 206, 310, 120);
            this.btnCropPictureSave.SetBounds(10, 336, 150, 32);
            this.btnRecordReset.SetBounds(170, 336, 150, 32);
            //
            // tabPage2..tabPage4: attachment, answer and concept; each list is moved off-screen at Load
            //
            this.tabPage2.Controls.AddRange(new Control[] { this.dgvAttachList, this.pictureBox2, this.panel4 });
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Height = 40;
            this.panel4.Controls.AddRange(new Control[] { this.btnWQAttachAdd, this.btnWQAttachDel, this.btnWQAttachEdit });
            this.btnWQAttachAdd.SetBounds(3, 4, 90, 32);
            this.btnWQAttachAdd.Text = "+";
            this.btnWQAttachDel.SetBounds(96, 4, 90, 32);
            this.btnWQAttachDel.Text = "-";
            this.btnWQAttachEdit.SetBounds(189, 4, 90, 32);
            this.btnWQAttachEdit.Text = "Edit";
            this.pictureBox2.Dock = DockStyle.Fill;
            this.pictureBox2.Controls.Add(this.PB_WQAttach);
            this.PB_WQAttach.Dock = DockStyle.Fill;
            this.PB_WQAttach.SizeMode = PictureBoxSizeMode.Zoom;
            this.PB_WQAttach.BackColor = Color.Transparent;
            this.dgvAttachList.SetBounds(0, 0, 400, 150);
            this.dgvAttachList.AllowUserToAddRows = false;
            this.dgvAttachList.ReadOnly = true;
            this.tabPage3.Controls.AddRange(new Control[] { this.dgvAnswerList, this.pictureBox3, this.rtboxAnswerText, this.panel5 });
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Height = 40;
            this.panel5.Controls.AddRange(new Control[] { this.btnAnswerPic1Add, this.btnAnswerPic1Del, this.btnAnswerPic1Edit });
            this.btnAnswerPic1Add.SetBounds(3, 4, 90, 32);
            this.btnAnswerPic1Add.Text = "+";
            this.btnAnswerPic1Del.SetBounds(96, 4, 90, 32);
            this.btnAnswerPic1Del.Text = "-";
            this.btnAnswerPic1Edit.SetBounds(189, 4, 90, 32);
            this.btnAnswerPic1Edit.Text = "Edit";
            this.rtboxAnswerText.Dock = DockStyle.Bottom;
            this.rtboxAnswerText.Height = 100;
            this.pictureBox3.Dock = DockStyle.Fill;
            this.pictureBox3.Controls.Add(this.PB_AnswerPic);
            this.PB_AnswerPic.Dock = DockStyle.Fill;
            this.PB_AnswerPic.SizeMode = PictureBoxSizeMode.Zoom;
            this.PB_AnswerPic.BackColor = Color.Transparent;
            this.dgvAnswerList.SetBounds(0, 0, 400, 150);
            this.dgvAnswerList.AllowUserToAddRows = false;
            this.dgvAnswerList.ReadOnly = true;
            this.tabPage4.Controls.AddRange(new Control[] { this.dgvConceptList, this.pictureBox5, this.rtboxConceptText, this.panel6 });
            this.panel6.Dock = DockStyle.Top;
            this.panel6.Height = 40;
            this.panel6.Controls.AddRange(new Control[] { this.btnConceptPicAdd, this.btnConceptPicDel, this.btnConceptPicEdit, this.cboxWQConcept });
            this.btnConceptPicAdd.SetBounds(3, 4, 90, 32);
            this.btnConceptPicAdd.Text = "+";
            this.btnConceptPicDel.SetBounds(96, 4, 90, 32);
            this.btnConceptPicDel.Text = "-";
            this.btnConceptPicEdit.SetBounds(189, 4, 90, 32);
            this.btnConceptPicEdit.Text = "Edit";
            this.cboxWQConcept.SetBounds(290, 9, 200, 21);
            this.rtboxConceptText.Dock = DockStyle.Bottom;
            this.rtboxConceptText.Height = 100;
            this.pictureBox5.Dock = DockStyle.Fill;
            this.pictureBox5.Controls.Add(this.PB_ConceptPic);
            this.PB_ConceptPic.Dock = DockStyle.Fill;
            this.PB_ConceptPic.SizeMode = PictureBoxSizeMode.Zoom;
            this.PB_ConceptPic.BackColor = Color.Transparent;
            this.dgvConceptList.SetBounds(0, 0, 400, 150);
            this.dgvConceptList.AllowUserToAddRows = false;
            this.dgvConceptList.ReadOnly = true;
            //
            // tabPage5 (similar questions) and tpageReview; both are taken out of tabControl2 in code
            //
            this.tabPage5.Controls.Add(this.dgvSimilarList);
            this.dgvSimilarList.Dock = DockStyle.Fill;
            this.dgvSimilarList.AllowUserToAddRows = false;
            this.dgvSimilarList.ReadOnly = true;
            this.tpageReview.Controls.AddRange(new Control[] { this.dgvReviewList, this.panel7 });
            this.panel7.Dock = DockStyle.Top;
            this.panel7.Height = 140;
            this.panel7.Controls.AddRange(new Control[] { this.tbarImportance, this.tbarMastery, this.label4, this.label3, this.btnReviewAddReview });
            this.tbarImportance.SetBounds(10, 10, 150, 45);
            this.tbarMastery.SetBounds(170, 10, 150, 45);
            this.label4.SetBounds(10, 100, 100, 18);
            this.label4.Text = "Importance";
            this.label3.SetBounds(130, 100, 100, 18);
            this.label3.Text = "Mastery";
            this.btnReviewAddReview.SetBounds(250, 96, 90, 32);
            this.btnReviewAddReview.Text = "+";
            this.dgvReviewList.Dock = DockStyle.Fill;
            this.dgvReviewList.AllowUserToAddRows = false;
            //
            // tabpOutput: left from an earlier layout, nothing in the code uses these
            //
            this.tabpOutput.Controls.AddRange(new Control[] { this.panel20, this.button1, this.btnRecPagePrevious, this.button5, this.button6, this.panel3, this.panel8,
                this.panel9, this.panel10, this.panel11, this.panel12, this.panel13, this.panel14, this.panel15 });
            this.panel20.Dock = DockStyle.Top;
            this.button1.SetBounds(3, 110, 75, 30);
            this.btnRecPagePrevious.SetBounds(81, 110, 75, 30);
            this.button5.SetBounds(159, 110, 75, 30);
            this.button6.SetBounds(237, 110, 75, 30);
            //
            // events
            //
            this.tboxSearch.KeyUp += this.tboxSearch_KeyUp;
            this.btnSearch.Click += this.btnSearch_Click;
            this.cboxFilterDateTime.SelectedIndexChanged += this.cboxFilterDateTime_SelectedIndexChanged;
            this.cboxFilterGrade.SelectedValueChanged += this.cboxFilterGrade_SelectedValueChanged;
            this.cboxFilterSubject.SelectedValueChanged += this.cboxFilterSubject_SelectedValueChanged;
            this.cboxFilterWQTopic.SelectedIndexChanged += this.cboxFilterWQTopic_SelectedIndexChanged;
            this.dgvRecord.CellDoubleClick += this.dgvRecord_CellDoubleClick;
            this.dgvRecord.CellValueChanged += this.dgvRecord_CellValueChanged;
            this.dgvRecord.ColumnHeaderMouseClick += this.dgvRecord_ColumnHeaderMouseClick;
            this.dgvRecord.CellMouseEnter += this.dgv_CellMouseEnter;
            this.dgvRecord.CellMouseLeave += this.dgv_CellMouseLeave;
            this.dgvRecord.ColumnAdded += this.dgv_ColumnAdded;
            this.btnRecordDel.Click += this.btnRecordDel_Click;
            this.btnAddToOutput.Click += this.btnAddToOutput_Click;
            this.dgvOutputList.CellDoubleClick += this.dgvOutputList_CellDoubleClick;
            this.dgvOutputList.RowsAdded += this.dgvOutputList_RowsAdded;
            this.dgvOutputList.RowsRemoved += this.dgvOutputList_RowsRemoved;
            this.dgvOutputList.ColumnHeaderMouseClick += this.dgvOutputList_ColumnHeaderMouseClick;
            this.dgvOutputList.CellValueChanged += this.dgvOutputList_CellValueChanged;
            this.dgvOutputList.CellMouseEnter += this.dgv_CellMouseEnter;
            this.dgvOutputList.CellMouseLeave += this.dgv_CellMouseLeave;
            this.btnOutputDelRec.Click += this.btnOutputDelRec_Click;
            this.btn_outputWQonly.Click += this.btn_outputWQonly_Click;
            this.btn_OutputExamAnswer.Click += this.btn_OutputExamAnswer_Click;
            this.btnFirst.Click += this.btnFirst_Click;
            this.btnPrevious.Click += this.btnPrevious_Click;
            this.btnNext.Click += this.btnNext_Click;
            this.btnLast.Click += this.btnLast_Click;
            this.btnCopy.Click += this.btnCopy_Click;
            this.btnEdit.Click += this.btnEdit_Click;
            this.btnSave.Click += this.btnSave_Click;
            this.btnDelete.Click += this.btnDelete_Click;
            this.btnAdd.Click += this.btnAdd_Click;
            this.tabControl2.DrawItem += this.tabControl2_DrawItem;
            this.cboxGrade.SelectedValueChanged += this.cboxGrade_SelectedValueChanged;
            this.cboxSubject.SelectedValueChanged += this.cboxSubject_SelectedValueChanged;
            this.rtboxPictureTag.MouseClick += this.rtboxPictureTag_MouseClick;
            this.rtboxPictureTag.Leave += this.rtboxPictureTag_Leave;
            this.btnWQAttachEdit.Click += this.btnWQAttachEdit_Click;
            this.dgvAttachList.SelectionChanged += this.dgvAttachList_SelectionChanged;
            this.dgvAttachList.CellClick += this.dgvAttachList_CellClick;
            this.dgvAttachList.CellBeginEdit += this.dgvAttachList_CellBeginEdit;
            this.btnAnswerPic1Edit.Click += this.btnAnswerPic1Edit_Click;
            this.dgvAnswerList.SelectionChanged += this.dgvAnswerList_SelectionChanged;
            this.dgvAnswerList.CellClick += this.dgvAnswerList_CellClick;
            this.dgvAnswerList.CellBeginEdit += this.dgvAnswerList_CellBeginEdit;
            this.pictureBox5.Click += this.pictureBox5_Click;
            this.dgvConceptList.SelectionChanged += this.dgvConceptList_SelectionChanged;
            this.dgvConceptList.CellClick += this.dgvConceptList_CellClick;
            this.dgvConceptList.CellBeginEdit += this.dgvConceptList_CellBeginEdit;
            this.dgvSimilarList.CellClick += this.dgvSimilarList_CellClick;
            this.dgvSimilarList.CellBeginEdit += this.dgvSimilarList_CellBeginEdit;
            this.dgvSimilarList.CellEndEdit += this.dgvSimilarList_CellEndEdit;
            this.tpageReview.Layout += this.tpageReview_Layout;
            this.btnReviewAddReview.Click += this.btnReviewAddReview_Click;
            this.dgvReviewList.CellClick += this.dgvReviewList_CellClick;
            this.dgvReviewList.CellBeginEdit += this.dgvReviewList_CellBeginEdit;
            this.dgvReviewList.CellEndEdit += this.dgvReviewList_CellEndEdit;
            //
            // frmSearchResult
            //
            this.ClientSize = new Size(1280, 760);
            this.Controls.AddRange(new Control[] { this.panelRecPreview, this.tabControl1 });
            this.Name = "frmSearchResult";
            this.Load += this.frmSearchResult_Load;
            this.FormClosing += this.frmSearchResult_FormClosing;
            this.FormClosed += this.frmSearchResult_FormClosed;
            this.Resize += this.frmSearchResult_Resize;
            this.ResumeLayout(false);
        }
    }
}
