using System.Drawing;
using System.Windows.Forms;

namespace DrariRen
{
    partial class FormMain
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
            this.panel1 = new Panel(); this.panMain = new Panel(); this.panScanPreview = new Panel(); this.panCropPicture = new Panel();
            this.panel2 = new Panel(); this.panel3 = new Panel(); this.panel4 = new Panel(); this.panel5 = new Panel(); this.panel6 = new Panel();
            this.panel7 = new Panel(); this.panel8 = new Panel(); this.panel9 = new Panel(); this.panel10 = new Panel(); this.panel11 = new Panel();
            this.panel12 = new Panel(); this.panel13 = new Panel(); this.panel14 = new Panel(); this.panel15 = new Panel(); this.panel16 = new Panel();
            this.panel17 = new Panel(); this.panel18 = new Panel(); this.panel19 = new Panel(); this.panel20 = new Panel();
            this.btnDelete = new Button(); this.btnR90 = new Button(); this.btnL90 = new Button(); this.btnScan = new Button(); this.btnExport = new Button();
            this.btnKeepColor = new Button(); this.btnUser = new Button(); this.btnSaveMenu = new Button(); this.btnZoomOut = new Button(); this.btnZoomIn = new Button();
            this.btnFitWin = new Button(); this.btnSearch = new Button(); this.btnSetting = new Button(); this.btnLoadPic = new Button(); this.btnChart = new Button();
            this.btnWizard = new Button(); this.btnCropPictureSave = new Button(); this.btnRecordReset = new Button(); this.btnPullWQMenu = new Button(); this.btnWQQuery = new Button();
            this.btnWQAttachAdd = new Button(); this.btnWQAttachDel = new Button(); this.btnWQAttachEdit = new Button(); this.btnAddWQAttach = new Button();
            this.btnAnswerPic1Add = new Button(); this.btnAnswerPic1Del = new Button(); this.btnAnswerPic1Edit = new Button(); this.btnAddAnswer = new Button();
            this.btnConceptPicAdd = new Button(); this.btnConceptPicDel = new Button(); this.btnConceptPicEdit = new Button(); this.btnConceptAdd = new Button();
            this.btnCropPictureAdd = new Button(); this.btnCropPictureDel = new Button(); this.btnCropPictureEdit = new Button(); this.btnAddSimilar = new Button();
            this.lvScanList = new ListView(); this.imageList1 = new ImageList(this.components); this.imageList2 = new ImageList(this.components);
            this.toolTip1 = new ToolTip(this.components); this.timer1 = new Timer(this.components);
            this.lbZoomRatio = new Label(); this.labImportance = new Label(); this.labMastery = new Label(); this.labUser = new Label(); this.label1 = new Label();
            this.labToolSec1 = new Label(); this.labToolSec2 = new Label(); this.labToolSec3 = new Label(); this.labToolSec4 = new Label();
            this.cboxSearchList = new ComboBox(); this.cboxWQSource = new ComboBox(); this.COMBO_DEVICE_LIST = new ComboBox(); this.cboxWQKind = new ComboBox(); this.cboxWQReason = new ComboBox();
            this.cboxWQType = new ComboBox(); this.cboxWQConcept = new ComboBox(); this.cboxSubject = new ComboBox(); this.cboxGrade = new ComboBox(); this.cboxWQTopic = new ComboBox();
            this.tboxSearch = new TextBox(); this.dateTimePicker1 = new DateTimePicker();
            this.PB_Main = new PictureBox(); this.pictureBox1 = new PictureBox(); this.pictureBox2 = new PictureBox(); this.pictureBox3 = new PictureBox(); this.pictureBox5 = new PictureBox();
            this.PB_CropPicture = new PictureBox(); this.PB_WQAttach = new PictureBox(); this.PB_AnswerPic = new PictureBox(); this.PB_ConceptPic = new PictureBox();
            this.rtboxPictureTag = new RichTextBox(); this.rtboxAnswerText1 = new RichTextBox(); this.rtboxConceptText = new RichTextBox();
            this.tbarImportance = new TrackBar(); this.tbarMastery = new TrackBar(); this.tbarPicCropGrayLevel = new TrackBar();
            this.ckboxKeepColor = new CheckBox(); this.CB_PicCropGrayLevel = new CheckBox(); this.chkboxCrop = new CheckBox();
            this.tabControlWQ = new TabControl(); this.tabpWQ = new TabPage(); this.tabPage1 = new TabPage(); this.tabPage2 = new TabPage(); this.tabPage3 = new TabPage(); this.tabPage4 = new TabPage();
            this.dgvAttachList = new DataGridView(); this.dgvAnswerList = new DataGridView(); this.dgvConceptList = new DataGridView(); this.dgvSimilarList = new DataGridView();
            this.toolStrip1 = new ToolStrip(); this.TSB_Wizard = new ToolStripButton(); this.TSB_LoadPic = new ToolStripButton(); this.TSB_Scan = new ToolStripButton();
            this.TSB_L90 = new ToolStripButton(); this.TSB_R90 = new ToolStripButton(); this.TSB_ZoomIn = new ToolStripButton(); this.LSB_ZoomRatio = new ToolStripLabel();
            this.TSB_ZoomOut = new ToolStripButton(); this.TSB_FitWin = new ToolStripButton(); this.TSB_Delete = new ToolStripButton(); this.TSCB_Crop = new ToolStripButton();
            this.TSB_ExportEntire = new ToolStripButton(); this.TSB_Search = new ToolStripButton(); this.TSB_LicenseRegister = new ToolStripButton(); this.TSB_Video = new ToolStripButton();
            this.TSTB_Search = new ToolStripTextBox(); this.TSDDB_Setting = new ToolStripDropDownButton(); this.TSDDB_Export = new ToolStripDropDownButton(); this.TSDDB_Search = new ToolStripDropDownButton();
            this.Setting_TSMI_About = new ToolStripMenuItem(); this.Setting_TSMI_Subject = new ToolStripMenuItem(); this.Setting_TSMI_KindReason = new ToolStripMenuItem();
            this.Export_TSMI1 = new ToolStripMenuItem(); this.Search_TSMI_Export = new ToolStripMenuItem(); this.Search_TSMI_Import = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator(); this.toolStripSeparator2 = new ToolStripSeparator(); this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripSeparator4 = new ToolStripSeparator(); this.toolStripSeparator5 = new ToolStripSeparator(); this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripSeparator7 = new ToolStripSeparator(); this.toolStripSeparator8 = new ToolStripSeparator(); this.toolStripSeparator9 = new ToolStripSeparator();
            this.toolStripSeparator10 = new ToolStripSeparator(); this.toolStripSeparator11 = new ToolStripSeparator();
            this.SuspendLayout();
            //
            // panel1: the tool strip with the step labels under it (laid out by toolStrip1_Resize);
            // the left items are the steps 1-3, the right-aligned ones (right to left) step 4
            //
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 45;
            this.panel1.Controls.AddRange(new Control[] { this.labToolSec1, this.labToolSec2, this.labToolSec3, this.labToolSec4, this.label1, this.toolStrip1 });
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.TSB_LoadPic, this.TSB_Scan, this.toolStripSeparator8, this.TSB_L90, this.TSB_R90, this.toolStripSeparator1,
                this.TSB_ZoomIn, this.LSB_ZoomRatio, this.TSB_ZoomOut, this.TSB_FitWin, this.toolStripSeparator7, this.TSB_Delete, this.toolStripSeparator4, this.TSCB_Crop,
                this.toolStripSeparator5, this.TSB_Wizard, this.toolStripSeparator10, this.TSB_LicenseRegister, this.toolStripSeparator11, this.TSB_Video,
                this.TSDDB_Setting, this.toolStripSeparator9, this.TSB_ExportEntire, this.toolStripSeparator6, this.TSB_Search, this.toolStripSeparator3, this.TSTB_Search,
                this.toolStripSeparator2, this.TSDDB_Export, this.TSDDB_Search });
            this.LSB_ZoomRatio.Text = "1x";
            this.TSCB_Crop.CheckOnClick = true;
            this.TSDDB_Setting.DropDownItems.AddRange(new ToolStripItem[] { this.Setting_TSMI_Subject, this.Setting_TSMI_KindReason, this.Setting_TSMI_About });
            this.TSDDB_Export.DropDownItems.Add(this.Export_TSMI1);
            this.TSDDB_Search.DropDownItems.AddRange(new ToolStripItem[] { this.Search_TSMI_Export, this.Search_TSMI_Import });
            this.TSTB_Search.TextBox.MinimumSize = new Size(120, 0);  // Mono sizes a tool strip text box to its text
            this.TSDDB_Search.Text = "Data";
            foreach (ToolStripItem item in new ToolStripItem[] { this.TSDDB_Setting, this.toolStripSeparator9, this.TSB_ExportEntire, this.toolStripSeparator6, this.TSB_Search,
                this.toolStripSeparator3, this.TSTB_Search, this.toolStripSeparator2, this.TSDDB_Export, this.TSDDB_Search })
            {
                item.Alignment = ToolStripItemAlignment.Right;
            }
            this.label1.BackColor = Color.LightSteelBlue;
            foreach (Label lab in new Label[] { this.labToolSec1, this.labToolSec2, this.labToolSec3, this.labToolSec4 })
            {
                lab.Size = new Size(100, 20);
                lab.BorderStyle = BorderStyle.FixedSingle;
                lab.BackColor = Color.LightSteelBlue;
                lab.TextAlign = ContentAlignment.MiddleCenter;
            }
            //
            // panMain: the selected scan; PB_Main is sized to it by getGoodSize and doubled by zoom
            //
            this.panMain.SetBounds(0, 45, 1232, 505);
            this.panMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panMain.AutoScroll = true;
            this.panMain.BackColor = Color.DarkGray;
            this.panMain.Controls.Add(this.PB_Main);
            this.PB_Main.SetBounds(0, 0, 800, 500);
            this.PB_Main.SizeMode = PictureBoxSizeMode.StretchImage;
            //
            // panScanPreview: under panMain, the scan thumbnails with a row of the older plain controls
            // (panel19: device and page tools, panel20: search, output and settings)
            //
            this.panScanPreview.SetBounds(0, 550, 1232, 170);
            this.panScanPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panScanPreview.Controls.AddRange(new Control[] { this.lvScanList, this.panel18 });
            this.lvScanList.Dock = DockStyle.Fill;
            this.imageList1.ColorDepth = ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new Size(70, 100);
            this.panel18.Dock = DockStyle.Top;
            this.panel18.Height = 32;
            this.panel18.Controls.AddRange(new Control[] { this.panel20, this.panel19 });
            this.panel19.Dock = DockStyle.Left;
            this.panel19.Width = 734;
            this.panel19.Controls.AddRange(new Control[] { this.COMBO_DEVICE_LIST, this.btnLoadPic, this.btnScan, this.btnL90, this.btnR90, this.btnZoomIn, this.lbZoomRatio,
                this.btnZoomOut, this.btnFitWin, this.btnDelete, this.ckboxKeepColor, this.btnKeepColor, this.chkboxCrop, this.CB_PicCropGrayLevel, this.tbarPicCropGrayLevel });
            this.COMBO_DEVICE_LIST.SetBounds(3, 5, 150, 21);
            this.COMBO_DEVICE_LIST.DropDownStyle = ComboBoxStyle.DropDownList;
            this.btnLoadPic.SetBounds(158, 2, 44, 28);
            this.btnLoadPic.Text = "Load";
            this.btnScan.SetBounds(204, 2, 44, 28);
            this.btnScan.Text = "Scan";
            this.btnL90.SetBounds(252, 2, 36, 28);
            this.btnL90.Text = "L90";
            this.btnR90.SetBounds(290, 2, 36, 28);
            this.btnR90.Text = "R90";
            this.btnZoomIn.SetBounds(330, 2, 28, 28);
            this.btnZoomIn.Text = "+";
            this.lbZoomRatio.SetBounds(360, 8, 26, 16);
            this.lbZoomRatio.Text = "1x";
            this.btnZoomOut.SetBounds(388, 2, 28, 28);
            this.btnZoomOut.Text = "-";
            this.btnFitWin.SetBounds(418, 2, 36, 28);
            this.btnFitWin.Text = "Fit";
            this.btnDelete.SetBounds(458, 2, 40, 28);
            this.btnDelete.Text = "Del";
            this.ckboxKeepColor.SetBounds(504, 7, 18, 18);
            this.btnKeepColor.SetBounds(524, 2, 44, 28);
            this.btnKeepColor.Text = "Color";
            this.chkboxCrop.SetBounds(574, 7, 18, 18);
            this.chkboxCrop.Checked = true;  // crop mode starts on; InitialVariable sets it again before URect exists
            this.CB_PicCropGrayLevel.SetBounds(596, 7, 18, 18);
            this.tbarPicCropGrayLevel.AutoSize = false;
            this.tbarPicCropGrayLevel.SetBounds(616, 2, 110, 28);
            this.tbarPicCropGrayLevel.Maximum = 5;
            this.panel20.Dock = DockStyle.Fill;
            this.panel20.Controls.AddRange(new Control[] { this.tboxSearch, this.cboxSearchList, this.btnSearch, this.btnExport, this.btnSaveMenu, this.btnSetting,
                this.btnChart, this.btnWizard, this.btnUser, this.labUser });
            this.tboxSearch.SetBounds(3, 5, 140, 21);
            this.cboxSearchList.SetBounds(3, 5, 160, 21);
            this.btnSearch.SetBounds(168, 2, 56, 28);
            this.btnSearch.Text = "Search";
            this.btnExport.SetBounds(230, 2, 56, 28);
            this.btnExport.Text = "Export";
            this.btnSaveMenu.SetBounds(286, 2, 20, 28);
            this.btnSaveMenu.Text = "v";
            this.btnSetting.SetBounds(312, 2, 56, 28);
            this.btnSetting.Text = "Setting";
            this.btnChart.SetBounds(374, 2, 56, 28);
            this.btnChart.Text = "Chart";
            this.btnWizard.SetBounds(436, 2, 56, 28);
            this.btnWizard.Text = "Genie";
            this.btnUser.SetBounds(498, 2, 48, 28);
            this.btnUser.Text = "User";
            this.labUser.SetBounds(550, 8, 100, 16);
            //
            // panCropPicture: right of panMain (placed by ShowWQPanel / SwitchUIProportion); only
            // btnPullWQMenu shows until the record panel (panel3) is pulled open
            //
            this.panCropPicture.SetBounds(1232, 60, 48, 660);
            this.panCropPicture.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.panCropPicture.Controls.AddRange(new Control[] { this.panel3, this.btnPullWQMenu });
            this.btnPullWQMenu.Dock = DockStyle.Left;
            this.btnPullWQMenu.Width = 48;
            this.btnPullWQMenu.BackgroundImageLayout = ImageLayout.Center;
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Controls.AddRange(new Control[] { this.tabControlWQ, this.panel2 });
            //
            // panel2: the record's fields; the rating bars are added under labImportance / labMastery
            //
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Width = 330;
            this.panel2.Controls.AddRange(new Control[] { this.rtboxPictureTag, this.dateTimePicker1, this.cboxWQSource, this.cboxGrade, this.cboxSubject, this.cboxWQTopic,
                this.cboxWQConcept, this.panel9, this.labImportance, this.labMastery, this.tbarImportance, this.tbarMastery, this.panel4 });
            this.rtboxPictureTag.SetBounds(10, 10, 310, 60);
            this.dateTimePicker1.SetBounds(10, 80, 310, 20);
            this.cboxWQSource.SetBounds(10, 110, 310, 21);
            this.cboxGrade.SetBounds(10, 140, 150, 21);
            this.cboxSubject.SetBounds(170, 140, 150, 21);
            this.cboxWQTopic.SetBounds(10, 170, 150, 21);
            this.cboxWQConcept.SetBounds(170, 170, 150, 21);
            this.panel9.SetBounds(0, 200, 330, 64);
            this.panel9.Controls.AddRange(new Control[] { this.cboxWQType, this.cboxWQKind, this.cboxWQReason, this.btnWQQuery });
            this.cboxWQType.SetBounds(10, 5, 150, 21);
            this.cboxWQKind.SetBounds(170, 5, 150, 21);
            this.cboxWQReason.SetBounds(10, 35, 150, 21);
            this.btnWQQuery.SetBounds(170, 33, 150, 25);
            this.btnWQQuery.Text = "Query";
            this.labImportance.SetBounds(10, 275, 150, 18);
            this.labMastery.SetBounds(170, 275, 150, 18);
            this.tbarImportance.AutoSize = false;
            this.tbarImportance.SetBounds(10, 320, 150, 30);
            this.tbarMastery.AutoSize = false;
            this.tbarMastery.SetBounds(170, 320, 150, 30);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Height = 48;
            this.panel4.Controls.AddRange(new Control[] { this.btnCropPictureSave, this.btnRecordReset });
            this.btnCropPictureSave.SetBounds(10, 8, 150, 32);
            this.btnRecordReset.SetBounds(170, 8, 150, 32);
            //
            // tabControlWQ: question, attachment, answer, concept and similar questions (tabPage4 is
            // taken out at Load); each picture is framed by its pictureBox
            //
            this.tabControlWQ.Dock = DockStyle.Fill;
            this.tabControlWQ.MinimumSize = new Size(200, 200);  // never zero-sized while folded (Mono then leaves the page blank)
            this.tabControlWQ.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tabControlWQ.SizeMode = TabSizeMode.Fixed;
            this.tabControlWQ.ItemSize = new Size(130, 30);
            this.tabControlWQ.TabPages.AddRange(new TabPage[] { this.tabpWQ, this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4 });
            this.tabpWQ.Controls.AddRange(new Control[] { this.pictureBox1, this.panel17 });
            this.panel17.Controls.AddRange(new Control[] { this.btnCropPictureAdd, this.btnCropPictureDel, this.btnCropPictureEdit });
            this.tabPage1.Controls.AddRange(new Control[] { this.panel7, this.panel5 });
            this.panel7.Controls.AddRange(new Control[] { this.pictureBox2, this.panel6 });
            this.panel6.Controls.AddRange(new Control[] { this.btnWQAttachAdd, this.btnWQAttachDel, this.btnWQAttachEdit });
            this.panel5.Controls.AddRange(new Control[] { this.dgvAttachList, this.btnAddWQAttach });
            this.tabPage2.Controls.AddRange(new Control[] { this.panel8, this.panel11 });
            this.panel8.Controls.AddRange(new Control[] { this.panel10, this.panel12 });
            this.panel10.Controls.AddRange(new Control[] { this.pictureBox3, this.rtboxAnswerText1 });
            this.panel12.Controls.AddRange(new Control[] { this.btnAnswerPic1Add, this.btnAnswerPic1Del, this.btnAnswerPic1Edit });
            this.panel11.Controls.AddRange(new Control[] { this.dgvAnswerList, this.btnAddAnswer });
            this.tabPage3.Controls.AddRange(new Control[] { this.panel13, this.panel16 });
            this.panel13.Controls.AddRange(new Control[] { this.panel14, this.panel15 });
            this.panel14.Controls.AddRange(new Control[] { this.pictureBox5, this.rtboxConceptText });
            this.panel15.Controls.AddRange(new Control[] { this.btnConceptPicAdd, this.btnConceptPicDel, this.btnConceptPicEdit });
            this.panel16.Controls.AddRange(new Control[] { this.dgvConceptList, this.btnConceptAdd });
            this.tabPage4.Controls.AddRange(new Control[] { this.dgvSimilarList, this.btnAddSimilar });
            foreach (Panel pan in new Panel[] { this.panel7, this.panel8, this.panel10, this.panel13, this.panel14 })
            {
                pan.Dock = DockStyle.Fill;
            }
            foreach (Panel pan in new Panel[] { this.panel17, this.panel6, this.panel12, this.panel15 })
            {
                pan.Dock = DockStyle.Top;
                pan.Height = 36;
            }
            foreach (Panel pan in new Panel[] { this.panel5, this.panel11, this.panel16 })
            {
                pan.Dock = DockStyle.Right;
                pan.Width = 480;
            }
            foreach (PictureBox frame in new PictureBox[] { this.pictureBox1, this.pictureBox2, this.pictureBox3, this.pictureBox5 })
            {
                frame.Dock = DockStyle.Fill;
                frame.BackColor = Color.White;
                frame.BorderStyle = BorderStyle.FixedSingle;
                frame.Padding = new Padding(8);
            }
            this.pictureBox1.Controls.Add(this.PB_CropPicture);
            this.pictureBox2.Controls.Add(this.PB_WQAttach);
            this.pictureBox3.Controls.Add(this.PB_AnswerPic);
            this.pictureBox5.Controls.Add(this.PB_ConceptPic);
            foreach (PictureBox pic in new PictureBox[] { this.PB_CropPicture, this.PB_WQAttach, this.PB_AnswerPic, this.PB_ConceptPic })
            {
                pic.Dock = DockStyle.Fill;
                pic.SizeMode = PictureBoxSizeMode.Zoom;
            }
            foreach (Button btn in new Button[] { this.btnCropPictureAdd, this.btnWQAttachAdd, this.btnAnswerPic1Add, this.btnConceptPicAdd })
            {
                btn.SetBounds(5, 4, 70, 28);
                btn.Text = "Add";
            }
            foreach (Button btn in new Button[] { this.btnCropPictureDel, this.btnWQAttachDel, this.btnAnswerPic1Del, this.btnConceptPicDel })
            {
                btn.SetBounds(80, 4, 70, 28);
                btn.Text = "Delete";
            }
            foreach (Button btn in new Button[] { this.btnCropPictureEdit, this.btnWQAttachEdit, this.btnAnswerPic1Edit, this.btnConceptPicEdit })
            {
                btn.SetBounds(155, 4, 70, 28);
                btn.Text = "Edit";
            }
            foreach (Button btn in new Button[] { this.btnAddWQAttach, this.btnAddAnswer, this.btnConceptAdd, this.btnAddSimilar })
            {
                btn.Dock = DockStyle.Top;
                btn.Height = 30;
            }
            foreach (DataGridView dgv in new DataGridView[] { this.dgvAttachList, this.dgvAnswerList, this.dgvConceptList, this.dgvSimilarList })
            {
                dgv.Dock = DockStyle.Fill;
                dgv.AllowUserToAddRows = false;
            }
            this.dgvAttachList.ReadOnly = true;
            this.rtboxAnswerText1.Dock = DockStyle.Bottom;
            this.rtboxAnswerText1.Height = 80;
            this.rtboxConceptText.Dock = DockStyle.Bottom;
            this.rtboxConceptText.Height = 80;
            this.timer1.Interval = 500;
            //
            // events: a toolbar item runs the handler of its plain button
            //
            this.TSB_LoadPic.Click += this.btnLoadPic_Click;
            this.TSB_Scan.Click += this.btnScan_Click;
            this.TSB_L90.Click += this.btnL90_Click;
            this.TSB_R90.Click += this.btnR90_Click;
            this.TSB_ZoomIn.Click += this.btnZoomIn_Click;
            this.TSB_ZoomOut.Click += this.btnZoomOut_Click;
            this.TSB_FitWin.Click += this.btnFitWin_Click;
            this.TSB_Delete.Click += this.btnDelete_Click;
            this.TSCB_Crop.CheckedChanged += this.chkboxCrop_CheckedChanged;
            this.TSB_Wizard.Click += this.TSB_Wizard_Click;
            this.TSB_LicenseRegister.Click += this.TSB_LicenseRegister_Click;
            this.TSB_Video.Click += this.TSB_Video_Click;
            this.Setting_TSMI_Subject.Click += this.tsmSubjectSetting_Click;
            this.Setting_TSMI_KindReason.Click += this.Setting_TSMI_KindReason_Click;
            this.Setting_TSMI_About.Click += this.tsmAbout_Click;
            this.TSB_ExportEntire.Click += this.tsmExportBlankExam_Click;
            this.TSB_Search.Click += this.btnSearch_Click;
            this.TSTB_Search.KeyDown += this.rtboxSearch_KeyDown;
            this.TSDDB_Export.Click += this.btnExport_Click;
            this.Export_TSMI1.Click += this.tsmExportBlankExam_Click;
            this.Search_TSMI_Export.Click += this.Search_TSMI_Export_Click;
            this.Search_TSMI_Import.Click += this.Search_TSMI_Import_Click;
            this.toolStrip1.Resize += this.toolStrip1_Resize;
            this.panMain.Click += this.panPreview_Click;
            this.PB_Main.Click += this.pboxPreview_Click;
            this.PB_Main.Paint += this.pboxPreview_Paint;
            this.lvScanList.SelectedIndexChanged += this.lvScanList_SelectedIndexChanged;
            this.lvScanList.MouseDown += this.lvScanList_MouseDown;
            this.COMBO_DEVICE_LIST.SelectedIndexChanged += this.COMBO_DEVICE_LIST_SelectedIndexChanged;
            this.btnLoadPic.Click += this.btnLoadPic_Click;
            this.btnScan.Click += this.btnScan_Click;
            this.btnL90.Click += this.btnL90_Click;
            this.btnR90.Click += this.btnR90_Click;
            this.btnZoomIn.Click += this.btnZoomIn_Click;
            this.btnZoomOut.Click += this.btnZoomOut_Click;
            this.btnFitWin.Click += this.btnFitWin_Click;
            this.btnDelete.Click += this.btnDelete_Click;
            this.ckboxKeepColor.CheckedChanged += this.ckboxKeepColor_CheckedChanged;
            this.btnKeepColor.MouseDown += this.btnKeepColor_MouseDown;
            this.chkboxCrop.CheckedChanged += this.chkboxCrop_CheckedChanged;
            this.tbarPicCropGrayLevel.MouseCaptureChanged += this.tbarPicCropGrayLevel_MouseCaptureChanged;
            this.tboxSearch.TextChanged += this.tboxSearch_TextChanged;
            this.tboxSearch.KeyUp += this.rtboxSearch_KeyUp;
            this.cboxSearchList.SelectedValueChanged += this.cboxSearchList_SelectedValueChanged;
            this.btnSearch.Click += this.btnSearch_Click;
            this.btnExport.Click += this.btnExport_Click;
            this.btnSaveMenu.Click += this.btnSaveMenu_Click;
            this.btnSaveMenu.MouseDown += this.btnSaveMenu_MouseDown;
            this.btnSetting.MouseDown += this.btnSetting_MouseDown;
            this.btnChart.Click += this.btnChart_Click;
            this.btnWizard.Click += this.btnWizard_Click;
            this.btnUser.MouseDown += this.btnUser_MouseDown;
            this.btnPullWQMenu.Click += this.btnPullWQMenu_Click;
            this.rtboxPictureTag.MouseClick += this.rtboxPictureTag_MouseClick;
            this.rtboxPictureTag.Leave += this.rtboxPictureTag_Leave;
            this.cboxGrade.SelectedIndexChanged += this.cboxGrade_SelectedIndexChanged;
            this.cboxSubject.SelectedIndexChanged += this.cboxSubject_SelectedIndexChanged;
            this.cboxWQTopic.SelectedIndexChanged += this.cboxWQTopic_SelectedIndexChanged;
            this.cboxWQConcept.SelectedIndexChanged += this.cboxWQConcept_SelectedIndexChanged;
            this.cboxWQKind.SelectedIndexChanged += this.cboxWQKind_SelectedIndexChanged;
            this.cboxWQReason.SelectedIndexChanged += this.cboxWQReason_SelectedIndexChanged;
            this.btnWQQuery.Click += this.btnWQQuery_Click;
            this.btnCropPictureSave.Click += this.btnCropPictureSave_Click;
            this.btnRecordReset.Click += this.btnRecordReset_Click;
            this.tabControlWQ.DrawItem += this.tabControl2_DrawItem;
            this.tabPage1.Enter += this.tabPage1_Enter;
            this.tabPage2.Enter += this.tabPage2_Enter;
            this.PB_CropPicture.DoubleClick += this.PB_CropPicture_DoubleClick;
            this.btnCropPictureAdd.Click += this.btnCropPictureAdd_Click;
            this.btnCropPictureDel.Click += this.btnCropPictureDel_Click;
            this.btnCropPictureEdit.Click += this.btnCropPictureEdit_Click;
            this.btnWQAttachAdd.Click += this.btnWQAttachAdd_Click;
            this.btnWQAttachDel.Click += this.btnWQAttachDel_Click;
            this.btnWQAttachEdit.Click += this.btnWQAttachEdit_Click;
            this.btnAddWQAttach.Click += this.btnAddWQAttach_Click;
            this.dgvAttachList.CellClick += this.dgvAttachList_CellClick;
            this.btnAnswerPic1Add.Click += this.btnAnswerPic1Add_Click;
            this.btnAnswerPic1Del.Click += this.btnAnswerPic1Del_Click;
            this.btnAnswerPic1Edit.Click += this.btnAnswerPic1Edit_Click;
            this.rtboxAnswerText1.MouseClick += this.rtboxAnswerText1_MouseClick;
            this.rtboxAnswerText1.Leave += this.rtboxAnswerText1_Leave;
            this.btnAddAnswer.Click += this.btnAddAnswer_Click;
            this.dgvAnswerList.CellClick += this.dgvAnswerList_CellClick;
            this.btnConceptPicAdd.Click += this.btnConceptPicAdd_Click;
            this.btnConceptPicDel.Click += this.btnConceptPicDel_Click;
            this.btnConceptPicEdit.Click += this.btnConceptPicEdit_Click;
            this.rtboxConceptText.Click += this.rtboxConceptText_Click;
            this.rtboxConceptText.Leave += this.rtboxConceptText_Leave;
            this.btnConceptAdd.Click += this.btnConceptAdd_Click;
            this.dgvConceptList.CellClick += this.dgvConceptList_CellClick;
            this.btnAddSimilar.Click += this.btnAddSimilar_Click;
            this.dgvSimilarList.CellClick += this.dgvSimilarList_CellClick;
            this.timer1.Tick += this.timer1_Tick;
            //
            // FormMain (maximised at Load)
            //
            this.ClientSize = new Size(1280, 720);
            this.Controls.AddRange(new Control[] { this.panCropPicture, this.panScanPreview, this.panMain, this.panel1 });
            this.Load += this.FormMain_Load;
            this.Shown += this.FormMain_Shown;
            this.ResizeEnd += this.FormMain_ResizeEnd;
            this.FormClosing += this.FormMain_FormClosing;
            this.KeyDown += this.FormMain_KeyDown;
            this.KeyUp += this.FormMain_KeyUp;
            this.ResumeLayout(false);
        }
    }
}
