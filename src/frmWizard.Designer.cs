namespace DrariRen
{
    partial class frmWizard
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizard));
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpWQStart = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnWQStartNext = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnWQStartExit = new System.Windows.Forms.Button();
            this.tpWQPicLoad = new System.Windows.Forms.TabPage();
            this.btnPicLoadUseWQPic = new System.Windows.Forms.Button();
            this.labPicLoadUseWQPic = new System.Windows.Forms.Label();
            this.btnPicLoadNext = new System.Windows.Forms.Button();
            this.btnPicLoadPrev = new System.Windows.Forms.Button();
            this.btnPicLoadAddNew = new System.Windows.Forms.Button();
            this.btnPicLoadGoMain = new System.Windows.Forms.Button();
            this.lvPicLoadFileList = new System.Windows.Forms.ListView();
            this.cboxPicLoadViewType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labPicLoadTitle = new System.Windows.Forms.Label();
            this.btnPicLoadScan = new System.Windows.Forms.Button();
            this.tpWQPicCrop = new System.Windows.Forms.TabPage();
            this.btnPicCropAddNew = new System.Windows.Forms.Button();
            this.btnPicCropGoMain = new System.Windows.Forms.Button();
            this.btnPicCropPrev = new System.Windows.Forms.Button();
            this.btnPicCropNext = new System.Windows.Forms.Button();
            this.panPicCropPreview = new System.Windows.Forms.Panel();
            this.PB_CropPreview = new System.Windows.Forms.PictureBox();
            this.panPicCropToolbar = new System.Windows.Forms.Panel();
            this.CB_PicCropGrayLevel = new System.Windows.Forms.CheckBox();
            this.btnPicCropUndo = new System.Windows.Forms.Button();
            this.tbarPicCropGrayLevel = new System.Windows.Forms.TrackBar();
            this.chkPicCropErase = new System.Windows.Forms.CheckBox();
            this.labPicCropZoomRate = new System.Windows.Forms.Label();
            this.btnPicCropFitWin = new System.Windows.Forms.Button();
            this.chkPicCropKeepColor = new System.Windows.Forms.CheckBox();
            this.btnPicCropZoomOut = new System.Windows.Forms.Button();
            this.btnPicCropZoomIn = new System.Windows.Forms.Button();
            this.btnPicCropSelColor = new System.Windows.Forms.Button();
            this.chkPicCropCrop = new System.Windows.Forms.CheckBox();
            this.btnPicCropR90 = new System.Windows.Forms.Button();
            this.btnPicCropL90 = new System.Windows.Forms.Button();
            this.labPicCropTitle = new System.Windows.Forms.Label();
            this.tpWQPicEdit = new System.Windows.Forms.TabPage();
            this.btnPicEditAddNew = new System.Windows.Forms.Button();
            this.btnPicEditGoMain = new System.Windows.Forms.Button();
            this.panPicEditToolbar = new System.Windows.Forms.Panel();
            this.btnPicEditGrayLevel = new System.Windows.Forms.Button();
            this.btnPicEditUndo = new System.Windows.Forms.Button();
            this.tbarPicEditGrayLevel = new System.Windows.Forms.TrackBar();
            this.chkPicEditErase = new System.Windows.Forms.CheckBox();
            this.labPicEditZoomRate = new System.Windows.Forms.Label();
            this.btnPicEditFitWin = new System.Windows.Forms.Button();
            this.chkPicEditKeepColor = new System.Windows.Forms.CheckBox();
            this.btnPicEditZoomOut = new System.Windows.Forms.Button();
            this.btnPicEditZoomIn = new System.Windows.Forms.Button();
            this.btnPicEditSelColor = new System.Windows.Forms.Button();
            this.chkPicEditCrop = new System.Windows.Forms.CheckBox();
            this.btnPicEditR90 = new System.Windows.Forms.Button();
            this.btnPicEditL90 = new System.Windows.Forms.Button();
            this.btnPicEditPrev = new System.Windows.Forms.Button();
            this.btnPicEditNext = new System.Windows.Forms.Button();
            this.panPicEditPreview = new System.Windows.Forms.Panel();
            this.PB_PicEditPreview = new System.Windows.Forms.PictureBox();
            this.labPicEditTitle = new System.Windows.Forms.Label();
            this.rtboxPicEditText = new System.Windows.Forms.RichTextBox();
            this.tpWQFieldSet = new System.Windows.Forms.TabPage();
            this.btnFieldSetPrev = new System.Windows.Forms.Button();
            this.btnFieldSetNext = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cboxWQStyle = new System.Windows.Forms.ComboBox();
            this.cboxWQReason = new System.Windows.Forms.ComboBox();
            this.cboxWQType = new System.Windows.Forms.ComboBox();
            this.labMastery = new System.Windows.Forms.Label();
            this.pboxWQMastery = new System.Windows.Forms.PictureBox();
            this.pboxWQImportance = new System.Windows.Forms.PictureBox();
            this.tbarMastery = new System.Windows.Forms.TrackBar();
            this.labImportance = new System.Windows.Forms.Label();
            this.tbarImportance = new System.Windows.Forms.TrackBar();
            this.cboxWQTopic = new System.Windows.Forms.ComboBox();
            this.cboxWQSource = new System.Windows.Forms.ComboBox();
            this.cboxGrade = new System.Windows.Forms.ComboBox();
            this.cboxSubject = new System.Windows.Forms.ComboBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.rtboxPictureTag = new System.Windows.Forms.RichTextBox();
            this.tpReAdd = new System.Windows.Forms.TabPage();
            this.rtboxReAddPreviewText = new System.Windows.Forms.RichTextBox();
            this.dgvReAddRecList = new System.Windows.Forms.DataGridView();
            this.btnReAddReAdd = new System.Windows.Forms.Button();
            this.btnReAddAddNew = new System.Windows.Forms.Button();
            this.btnReAddGoMain = new System.Windows.Forms.Button();
            this.btnReAddPrev = new System.Windows.Forms.Button();
            this.btnReAddNext = new System.Windows.Forms.Button();
            this.panReAddPreview = new System.Windows.Forms.Panel();
            this.pboxReAddPreview = new System.Windows.Forms.PictureBox();
            this.panReAddToolbar = new System.Windows.Forms.Panel();
            this.btnReAddGrayLevel = new System.Windows.Forms.Button();
            this.btnReAddUndo = new System.Windows.Forms.Button();
            this.btnReAddSave = new System.Windows.Forms.Button();
            this.tbarReAddGrayLevel = new System.Windows.Forms.TrackBar();
            this.chkReAddErase = new System.Windows.Forms.CheckBox();
            this.labReAddZoomRate = new System.Windows.Forms.Label();
            this.btnReAddFitWin = new System.Windows.Forms.Button();
            this.chkReAddKeepColor = new System.Windows.Forms.CheckBox();
            this.btnReAddZoomOut = new System.Windows.Forms.Button();
            this.btnReAddZoomIn = new System.Windows.Forms.Button();
            this.btnReAddSelColor = new System.Windows.Forms.Button();
            this.chkReAddCrop = new System.Windows.Forms.CheckBox();
            this.btnReAddR90 = new System.Windows.Forms.Button();
            this.btnReAddL90 = new System.Windows.Forms.Button();
            this.labReAddTitle = new System.Windows.Forms.Label();
            this.tpAddSimilar = new System.Windows.Forms.TabPage();
            this.dgvSimilarRecList = new System.Windows.Forms.DataGridView();
            this.btnSimilarReAdd = new System.Windows.Forms.Button();
            this.btnSimilarAddNew = new System.Windows.Forms.Button();
            this.btnSimilarGoMain = new System.Windows.Forms.Button();
            this.btnSimilarPrev = new System.Windows.Forms.Button();
            this.btnSimilarNext = new System.Windows.Forms.Button();
            this.labSimilarTitle = new System.Windows.Forms.Label();
            this.tpAddNewWQ = new System.Windows.Forms.TabPage();
            this.btnNewWQAddNew = new System.Windows.Forms.Button();
            this.btnNewWQGoMain = new System.Windows.Forms.Button();
            this.btnNewWQPrev = new System.Windows.Forms.Button();
            this.labNewWQ = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpWQStart.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tpWQPicLoad.SuspendLayout();
            this.tpWQPicCrop.SuspendLayout();
            this.panPicCropPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_CropPreview)).BeginInit();
            this.panPicCropToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarPicCropGrayLevel)).BeginInit();
            this.tpWQPicEdit.SuspendLayout();
            this.panPicEditToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarPicEditGrayLevel)).BeginInit();
            this.panPicEditPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_PicEditPreview)).BeginInit();
            this.tpWQFieldSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxWQMastery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxWQImportance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarMastery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarImportance)).BeginInit();
            this.tpReAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReAddRecList)).BeginInit();
            this.panReAddPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxReAddPreview)).BeginInit();
            this.panReAddToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarReAddGrayLevel)).BeginInit();
            this.tpAddSimilar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSimilarRecList)).BeginInit();
            this.tpAddNewWQ.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Location = new System.Drawing.Point(436, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1582, 1015);
            this.panel2.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpWQStart);
            this.tabControl1.Controls.Add(this.tpWQPicLoad);
            this.tabControl1.Controls.Add(this.tpWQPicCrop);
            this.tabControl1.Controls.Add(this.tpWQPicEdit);
            this.tabControl1.Controls.Add(this.tpWQFieldSet);
            this.tabControl1.Controls.Add(this.tpReAdd);
            this.tabControl1.Controls.Add(this.tpAddSimilar);
            this.tabControl1.Controls.Add(this.tpAddNewWQ);
            this.tabControl1.Location = new System.Drawing.Point(-3, -2);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1588, 1018);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpWQStart
            // 
            this.tpWQStart.Controls.Add(this.panel4);
            this.tpWQStart.Location = new System.Drawing.Point(4, 28);
            this.tpWQStart.Margin = new System.Windows.Forms.Padding(4);
            this.tpWQStart.Name = "tpWQStart";
            this.tpWQStart.Padding = new System.Windows.Forms.Padding(4);
            this.tpWQStart.Size = new System.Drawing.Size(1580, 986);
            this.tpWQStart.TabIndex = 0;
            this.tpWQStart.Text = "WQStart";
            this.tpWQStart.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.btnWQStartNext);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.btnWQStartExit);
            this.panel4.Location = new System.Drawing.Point(7, 7);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1566, 973);
            this.panel4.TabIndex = 3;
            // 
            // btnWQStartNext
            // 
            this.btnWQStartNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWQStartNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnWQStartNext.Location = new System.Drawing.Point(1373, 802);
            this.btnWQStartNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnWQStartNext.Name = "btnWQStartNext";
            this.btnWQStartNext.Size = new System.Drawing.Size(150, 45);
            this.btnWQStartNext.TabIndex = 5;
            this.btnWQStartNext.Text = "下一步";
            this.btnWQStartNext.UseVisualStyleBackColor = true;
            this.btnWQStartNext.Click += new System.EventHandler(this.btnWQStartNext_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(209, 126);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(745, 61);
            this.label1.TabIndex = 4;
            this.label1.Text = "此窗口将会引导您建立错题题库!!";
            // 
            // btnWQStartExit
            // 
            this.btnWQStartExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWQStartExit.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnWQStartExit.Location = new System.Drawing.Point(43, 802);
            this.btnWQStartExit.Margin = new System.Windows.Forms.Padding(4);
            this.btnWQStartExit.Name = "btnWQStartExit";
            this.btnWQStartExit.Size = new System.Drawing.Size(150, 45);
            this.btnWQStartExit.TabIndex = 3;
            this.btnWQStartExit.Text = "离开";
            this.btnWQStartExit.UseVisualStyleBackColor = true;
            this.btnWQStartExit.Click += new System.EventHandler(this.btnWQStartExit_Click);
            // 
            // tpWQPicLoad
            // 
            this.tpWQPicLoad.Controls.Add(this.btnPicLoadUseWQPic);
            this.tpWQPicLoad.Controls.Add(this.labPicLoadUseWQPic);
            this.tpWQPicLoad.Controls.Add(this.btnPicLoadNext);
            this.tpWQPicLoad.Controls.Add(this.btnPicLoadPrev);
            this.tpWQPicLoad.Controls.Add(this.btnPicLoadAddNew);
            this.tpWQPicLoad.Controls.Add(this.btnPicLoadGoMain);
            this.tpWQPicLoad.Controls.Add(this.lvPicLoadFileList);
            this.tpWQPicLoad.Controls.Add(this.cboxPicLoadViewType);
            this.tpWQPicLoad.Controls.Add(this.label4);
            this.tpWQPicLoad.Controls.Add(this.label3);
            this.tpWQPicLoad.Controls.Add(this.labPicLoadTitle);
            this.tpWQPicLoad.Controls.Add(this.btnPicLoadScan);
            this.tpWQPicLoad.Location = new System.Drawing.Point(4, 28);
            this.tpWQPicLoad.Margin = new System.Windows.Forms.Padding(4);
            this.tpWQPicLoad.Name = "tpWQPicLoad";
            this.tpWQPicLoad.Padding = new System.Windows.Forms.Padding(4);
            this.tpWQPicLoad.Size = new System.Drawing.Size(1580, 986);
            this.tpWQPicLoad.TabIndex = 1;
            this.tpWQPicLoad.Text = "PicLoad";
            this.tpWQPicLoad.UseVisualStyleBackColor = true;
            // 
            // btnPicLoadUseWQPic
            // 
            this.btnPicLoadUseWQPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPicLoadUseWQPic.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicLoadUseWQPic.Location = new System.Drawing.Point(810, 174);
            this.btnPicLoadUseWQPic.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicLoadUseWQPic.Name = "btnPicLoadUseWQPic";
            this.btnPicLoadUseWQPic.Size = new System.Drawing.Size(150, 114);
            this.btnPicLoadUseWQPic.TabIndex = 150;
            this.btnPicLoadUseWQPic.Text = "使用原图";
            this.btnPicLoadUseWQPic.UseVisualStyleBackColor = true;
            this.btnPicLoadUseWQPic.Visible = false;
            // 
            // labPicLoadUseWQPic
            // 
            this.labPicLoadUseWQPic.AutoSize = true;
            this.labPicLoadUseWQPic.Font = new System.Drawing.Font("Microsoft JhengHei", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPicLoadUseWQPic.Location = new System.Drawing.Point(770, 114);
            this.labPicLoadUseWQPic.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicLoadUseWQPic.Name = "labPicLoadUseWQPic";
            this.labPicLoadUseWQPic.Size = new System.Drawing.Size(228, 52);
            this.labPicLoadUseWQPic.TabIndex = 149;
            this.labPicLoadUseWQPic.Text = "从原题图片";
            this.labPicLoadUseWQPic.Visible = false;
            // 
            // btnPicLoadNext
            // 
            this.btnPicLoadNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicLoadNext.Location = new System.Drawing.Point(1372, 924);
            this.btnPicLoadNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicLoadNext.Name = "btnPicLoadNext";
            this.btnPicLoadNext.Size = new System.Drawing.Size(150, 45);
            this.btnPicLoadNext.TabIndex = 148;
            this.btnPicLoadNext.Text = "下一步";
            this.btnPicLoadNext.UseVisualStyleBackColor = true;
            this.btnPicLoadNext.Visible = false;
            // 
            // btnPicLoadPrev
            // 
            this.btnPicLoadPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicLoadPrev.Location = new System.Drawing.Point(124, 924);
            this.btnPicLoadPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicLoadPrev.Name = "btnPicLoadPrev";
            this.btnPicLoadPrev.Size = new System.Drawing.Size(150, 45);
            this.btnPicLoadPrev.TabIndex = 147;
            this.btnPicLoadPrev.Text = "上一步";
            this.btnPicLoadPrev.UseVisualStyleBackColor = true;
            this.btnPicLoadPrev.Visible = false;
            // 
            // btnPicLoadAddNew
            // 
            this.btnPicLoadAddNew.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicLoadAddNew.Location = new System.Drawing.Point(864, 924);
            this.btnPicLoadAddNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicLoadAddNew.Name = "btnPicLoadAddNew";
            this.btnPicLoadAddNew.Size = new System.Drawing.Size(150, 45);
            this.btnPicLoadAddNew.TabIndex = 146;
            this.btnPicLoadAddNew.Text = "制作下一题";
            this.btnPicLoadAddNew.UseVisualStyleBackColor = true;
            this.btnPicLoadAddNew.Visible = false;
            // 
            // btnPicLoadGoMain
            // 
            this.btnPicLoadGoMain.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicLoadGoMain.Location = new System.Drawing.Point(651, 924);
            this.btnPicLoadGoMain.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicLoadGoMain.Name = "btnPicLoadGoMain";
            this.btnPicLoadGoMain.Size = new System.Drawing.Size(150, 45);
            this.btnPicLoadGoMain.TabIndex = 145;
            this.btnPicLoadGoMain.Text = "回到主画面";
            this.btnPicLoadGoMain.UseVisualStyleBackColor = true;
            this.btnPicLoadGoMain.Visible = false;
            // 
            // lvPicLoadFileList
            // 
            this.lvPicLoadFileList.Location = new System.Drawing.Point(128, 460);
            this.lvPicLoadFileList.Margin = new System.Windows.Forms.Padding(4);
            this.lvPicLoadFileList.Name = "lvPicLoadFileList";
            this.lvPicLoadFileList.Size = new System.Drawing.Size(1393, 448);
            this.lvPicLoadFileList.TabIndex = 123;
            this.lvPicLoadFileList.UseCompatibleStateImageBehavior = false;
            this.lvPicLoadFileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPicLoadFileList_ColumnClick);
            this.lvPicLoadFileList.DoubleClick += new System.EventHandler(this.lvPicLoadFileList_DoubleClick);
            // 
            // cboxPicLoadViewType
            // 
            this.cboxPicLoadViewType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxPicLoadViewType.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxPicLoadViewType.FormattingEnabled = true;
            this.cboxPicLoadViewType.Items.AddRange(new object[] {
            "大图示",
            "小图示",
            "清单",
            "详细资料并排"});
            this.cboxPicLoadViewType.Location = new System.Drawing.Point(128, 390);
            this.cboxPicLoadViewType.Margin = new System.Windows.Forms.Padding(4);
            this.cboxPicLoadViewType.Name = "cboxPicLoadViewType";
            this.cboxPicLoadViewType.Size = new System.Drawing.Size(298, 39);
            this.cboxPicLoadViewType.TabIndex = 121;
            this.cboxPicLoadViewType.SelectedIndexChanged += new System.EventHandler(this.cboxPicLoadViewType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft JhengHei", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new System.Drawing.Point(90, 321);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(433, 52);
            this.label4.TabIndex = 5;
            this.label4.Text = "从扫描档案柜档案列表";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft JhengHei", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(90, 114);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(187, 52);
            this.label3.TabIndex = 3;
            this.label3.Text = "从扫描仪";
            // 
            // labPicLoadTitle
            // 
            this.labPicLoadTitle.AutoSize = true;
            this.labPicLoadTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPicLoadTitle.Location = new System.Drawing.Point(39, 38);
            this.labPicLoadTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicLoadTitle.Name = "labPicLoadTitle";
            this.labPicLoadTitle.Size = new System.Drawing.Size(459, 61);
            this.labPicLoadTitle.TabIndex = 2;
            this.labPicLoadTitle.Text = "请选择加载原题来源";
            // 
            // btnPicLoadScan
            // 
            this.btnPicLoadScan.BackgroundImage = global::DrariRen.Properties.Resources.construction_and_tools;
            this.btnPicLoadScan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPicLoadScan.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicLoadScan.Location = new System.Drawing.Point(128, 174);
            this.btnPicLoadScan.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicLoadScan.Name = "btnPicLoadScan";
            this.btnPicLoadScan.Size = new System.Drawing.Size(150, 114);
            this.btnPicLoadScan.TabIndex = 4;
            this.btnPicLoadScan.UseVisualStyleBackColor = true;
            this.btnPicLoadScan.Click += new System.EventHandler(this.btnPicLoadScan_Click);
            // 
            // tpWQPicCrop
            // 
            this.tpWQPicCrop.Controls.Add(this.btnPicCropAddNew);
            this.tpWQPicCrop.Controls.Add(this.btnPicCropGoMain);
            this.tpWQPicCrop.Controls.Add(this.btnPicCropPrev);
            this.tpWQPicCrop.Controls.Add(this.btnPicCropNext);
            this.tpWQPicCrop.Controls.Add(this.panPicCropPreview);
            this.tpWQPicCrop.Controls.Add(this.panPicCropToolbar);
            this.tpWQPicCrop.Controls.Add(this.labPicCropTitle);
            this.tpWQPicCrop.Location = new System.Drawing.Point(4, 28);
            this.tpWQPicCrop.Margin = new System.Windows.Forms.Padding(4);
            this.tpWQPicCrop.Name = "tpWQPicCrop";
            this.tpWQPicCrop.Size = new System.Drawing.Size(1580, 986);
            this.tpWQPicCrop.TabIndex = 2;
            this.tpWQPicCrop.Text = "PicCrop";
            this.tpWQPicCrop.UseVisualStyleBackColor = true;
            // 
            // btnPicCropAddNew
            // 
            this.btnPicCropAddNew.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicCropAddNew.Location = new System.Drawing.Point(876, 908);
            this.btnPicCropAddNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropAddNew.Name = "btnPicCropAddNew";
            this.btnPicCropAddNew.Size = new System.Drawing.Size(150, 45);
            this.btnPicCropAddNew.TabIndex = 148;
            this.btnPicCropAddNew.Text = "制作下一题";
            this.btnPicCropAddNew.UseVisualStyleBackColor = true;
            this.btnPicCropAddNew.Visible = false;
            // 
            // btnPicCropGoMain
            // 
            this.btnPicCropGoMain.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicCropGoMain.Location = new System.Drawing.Point(663, 908);
            this.btnPicCropGoMain.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropGoMain.Name = "btnPicCropGoMain";
            this.btnPicCropGoMain.Size = new System.Drawing.Size(150, 45);
            this.btnPicCropGoMain.TabIndex = 147;
            this.btnPicCropGoMain.Text = "回到主画面";
            this.btnPicCropGoMain.UseVisualStyleBackColor = true;
            this.btnPicCropGoMain.Visible = false;
            // 
            // btnPicCropPrev
            // 
            this.btnPicCropPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicCropPrev.Location = new System.Drawing.Point(72, 908);
            this.btnPicCropPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropPrev.Name = "btnPicCropPrev";
            this.btnPicCropPrev.Size = new System.Drawing.Size(150, 45);
            this.btnPicCropPrev.TabIndex = 17;
            this.btnPicCropPrev.Text = "上一步";
            this.btnPicCropPrev.UseVisualStyleBackColor = true;
            this.btnPicCropPrev.Click += new System.EventHandler(this.btnPicCropPrev_Click);
            // 
            // btnPicCropNext
            // 
            this.btnPicCropNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicCropNext.Location = new System.Drawing.Point(1419, 908);
            this.btnPicCropNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropNext.Name = "btnPicCropNext";
            this.btnPicCropNext.Size = new System.Drawing.Size(150, 45);
            this.btnPicCropNext.TabIndex = 16;
            this.btnPicCropNext.Text = "下一步";
            this.btnPicCropNext.UseVisualStyleBackColor = true;
            this.btnPicCropNext.Click += new System.EventHandler(this.btnPicCropNext_Click);
            // 
            // panPicCropPreview
            // 
            this.panPicCropPreview.AutoScroll = true;
            this.panPicCropPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panPicCropPreview.Controls.Add(this.PB_CropPreview);
            this.panPicCropPreview.Location = new System.Drawing.Point(72, 164);
            this.panPicCropPreview.Margin = new System.Windows.Forms.Padding(4);
            this.panPicCropPreview.Name = "panPicCropPreview";
            this.panPicCropPreview.Size = new System.Drawing.Size(1496, 719);
            this.panPicCropPreview.TabIndex = 15;
            // 
            // PB_CropPreview
            // 
            this.PB_CropPreview.BackColor = System.Drawing.Color.Transparent;
            this.PB_CropPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_CropPreview.Location = new System.Drawing.Point(0, 0);
            this.PB_CropPreview.Margin = new System.Windows.Forms.Padding(4);
            this.PB_CropPreview.Name = "PB_CropPreview";
            this.PB_CropPreview.Size = new System.Drawing.Size(1494, 717);
            this.PB_CropPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PB_CropPreview.TabIndex = 81;
            this.PB_CropPreview.TabStop = false;
            this.PB_CropPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_CropPreview_Paint);
            this.PB_CropPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_CropPreview_MouseDown);
            this.PB_CropPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_CropPreview_MouseMove);
            this.PB_CropPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PB_CropPreview_MouseUp);
            // 
            // panPicCropToolbar
            // 
            this.panPicCropToolbar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panPicCropToolbar.Controls.Add(this.CB_PicCropGrayLevel);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropUndo);
            this.panPicCropToolbar.Controls.Add(this.tbarPicCropGrayLevel);
            this.panPicCropToolbar.Controls.Add(this.chkPicCropErase);
            this.panPicCropToolbar.Controls.Add(this.labPicCropZoomRate);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropFitWin);
            this.panPicCropToolbar.Controls.Add(this.chkPicCropKeepColor);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropZoomOut);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropZoomIn);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropSelColor);
            this.panPicCropToolbar.Controls.Add(this.chkPicCropCrop);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropR90);
            this.panPicCropToolbar.Controls.Add(this.btnPicCropL90);
            this.panPicCropToolbar.Location = new System.Drawing.Point(72, 92);
            this.panPicCropToolbar.Margin = new System.Windows.Forms.Padding(4);
            this.panPicCropToolbar.Name = "panPicCropToolbar";
            this.panPicCropToolbar.Size = new System.Drawing.Size(1496, 72);
            this.panPicCropToolbar.TabIndex = 3;
            // 
            // CB_PicCropGrayLevel
            // 
            this.CB_PicCropGrayLevel.Appearance = System.Windows.Forms.Appearance.Button;
            this.CB_PicCropGrayLevel.BackgroundImage = global::DrariRen.Properties.Resources.cleaning;
            this.CB_PicCropGrayLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CB_PicCropGrayLevel.Enabled = false;
            this.CB_PicCropGrayLevel.Location = new System.Drawing.Point(928, 6);
            this.CB_PicCropGrayLevel.Margin = new System.Windows.Forms.Padding(4);
            this.CB_PicCropGrayLevel.Name = "CB_PicCropGrayLevel";
            this.CB_PicCropGrayLevel.Size = new System.Drawing.Size(60, 60);
            this.CB_PicCropGrayLevel.TabIndex = 129;
            this.CB_PicCropGrayLevel.UseVisualStyleBackColor = true;
            // 
            // btnPicCropUndo
            // 
            this.btnPicCropUndo.BackgroundImage = global::DrariRen.Properties.Resources.Undo;
            this.btnPicCropUndo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropUndo.Location = new System.Drawing.Point(482, 6);
            this.btnPicCropUndo.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropUndo.Name = "btnPicCropUndo";
            this.btnPicCropUndo.Size = new System.Drawing.Size(60, 60);
            this.btnPicCropUndo.TabIndex = 126;
            this.btnPicCropUndo.UseVisualStyleBackColor = true;
            this.btnPicCropUndo.Visible = false;
            this.btnPicCropUndo.Click += new System.EventHandler(this.btnPicCropUndo_Click);
            // 
            // tbarPicCropGrayLevel
            // 
            this.tbarPicCropGrayLevel.AutoSize = false;
            this.tbarPicCropGrayLevel.BackColor = System.Drawing.SystemColors.Control;
            this.tbarPicCropGrayLevel.Location = new System.Drawing.Point(742, 22);
            this.tbarPicCropGrayLevel.Margin = new System.Windows.Forms.Padding(4);
            this.tbarPicCropGrayLevel.Maximum = 5;
            this.tbarPicCropGrayLevel.Name = "tbarPicCropGrayLevel";
            this.tbarPicCropGrayLevel.Size = new System.Drawing.Size(182, 36);
            this.tbarPicCropGrayLevel.TabIndex = 124;
            this.tbarPicCropGrayLevel.MouseCaptureChanged += new System.EventHandler(this.tbarPicCropGrayLevel_MouseCaptureChanged);
            // 
            // chkPicCropErase
            // 
            this.chkPicCropErase.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPicCropErase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPicCropErase.BackgroundImage")));
            this.chkPicCropErase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkPicCropErase.Location = new System.Drawing.Point(412, 6);
            this.chkPicCropErase.Margin = new System.Windows.Forms.Padding(4);
            this.chkPicCropErase.Name = "chkPicCropErase";
            this.chkPicCropErase.Size = new System.Drawing.Size(60, 60);
            this.chkPicCropErase.TabIndex = 122;
            this.chkPicCropErase.UseVisualStyleBackColor = true;
            this.chkPicCropErase.Visible = false;
            this.chkPicCropErase.CheckedChanged += new System.EventHandler(this.chkPicCropErase_CheckedChanged);
            // 
            // labPicCropZoomRate
            // 
            this.labPicCropZoomRate.AutoSize = true;
            this.labPicCropZoomRate.Font = new System.Drawing.Font("Microsoft JhengHei", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPicCropZoomRate.Location = new System.Drawing.Point(214, 16);
            this.labPicCropZoomRate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicCropZoomRate.Name = "labPicCropZoomRate";
            this.labPicCropZoomRate.Size = new System.Drawing.Size(53, 40);
            this.labPicCropZoomRate.TabIndex = 39;
            this.labPicCropZoomRate.Text = "1x";
            // 
            // btnPicCropFitWin
            // 
            this.btnPicCropFitWin.BackgroundImage = global::DrariRen.Properties.Resources.ic_FitWindow_48x48_normal;
            this.btnPicCropFitWin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropFitWin.Location = new System.Drawing.Point(342, 6);
            this.btnPicCropFitWin.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropFitWin.Name = "btnPicCropFitWin";
            this.btnPicCropFitWin.Size = new System.Drawing.Size(60, 60);
            this.btnPicCropFitWin.TabIndex = 38;
            this.btnPicCropFitWin.UseVisualStyleBackColor = true;
            this.btnPicCropFitWin.Click += new System.EventHandler(this.btnPicCropFitWin_Click);
            // 
            // chkPicCropKeepColor
            // 
            this.chkPicCropKeepColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPicCropKeepColor.BackColor = System.Drawing.Color.Transparent;
            this.chkPicCropKeepColor.BackgroundImage = global::DrariRen.Properties.Resources.FilterColor_48x48_normal;
            this.chkPicCropKeepColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkPicCropKeepColor.Checked = true;
            this.chkPicCropKeepColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPicCropKeepColor.Location = new System.Drawing.Point(552, 6);
            this.chkPicCropKeepColor.Margin = new System.Windows.Forms.Padding(4);
            this.chkPicCropKeepColor.Name = "chkPicCropKeepColor";
            this.chkPicCropKeepColor.Size = new System.Drawing.Size(60, 60);
            this.chkPicCropKeepColor.TabIndex = 37;
            this.chkPicCropKeepColor.UseVisualStyleBackColor = false;
            // 
            // btnPicCropZoomOut
            // 
            this.btnPicCropZoomOut.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomOut_48x48_normal;
            this.btnPicCropZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropZoomOut.Enabled = false;
            this.btnPicCropZoomOut.Location = new System.Drawing.Point(272, 6);
            this.btnPicCropZoomOut.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropZoomOut.Name = "btnPicCropZoomOut";
            this.btnPicCropZoomOut.Size = new System.Drawing.Size(60, 60);
            this.btnPicCropZoomOut.TabIndex = 36;
            this.btnPicCropZoomOut.UseVisualStyleBackColor = true;
            this.btnPicCropZoomOut.Click += new System.EventHandler(this.btnPicCropZoomOut_Click);
            // 
            // btnPicCropZoomIn
            // 
            this.btnPicCropZoomIn.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomIn_48x48_normal;
            this.btnPicCropZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropZoomIn.Location = new System.Drawing.Point(150, 6);
            this.btnPicCropZoomIn.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropZoomIn.Name = "btnPicCropZoomIn";
            this.btnPicCropZoomIn.Size = new System.Drawing.Size(60, 60);
            this.btnPicCropZoomIn.TabIndex = 35;
            this.btnPicCropZoomIn.UseVisualStyleBackColor = true;
            this.btnPicCropZoomIn.Click += new System.EventHandler(this.btnPicCropZoomIn_Click);
            // 
            // btnPicCropSelColor
            // 
            this.btnPicCropSelColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPicCropSelColor.BackgroundImage")));
            this.btnPicCropSelColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropSelColor.Location = new System.Drawing.Point(610, 6);
            this.btnPicCropSelColor.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropSelColor.Name = "btnPicCropSelColor";
            this.btnPicCropSelColor.Size = new System.Drawing.Size(32, 60);
            this.btnPicCropSelColor.TabIndex = 31;
            this.btnPicCropSelColor.UseVisualStyleBackColor = true;
            this.btnPicCropSelColor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPicCropSelColor_MouseDown);
            // 
            // chkPicCropCrop
            // 
            this.chkPicCropCrop.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPicCropCrop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPicCropCrop.BackgroundImage")));
            this.chkPicCropCrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkPicCropCrop.Checked = true;
            this.chkPicCropCrop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPicCropCrop.Location = new System.Drawing.Point(651, 6);
            this.chkPicCropCrop.Margin = new System.Windows.Forms.Padding(4);
            this.chkPicCropCrop.Name = "chkPicCropCrop";
            this.chkPicCropCrop.Size = new System.Drawing.Size(60, 60);
            this.chkPicCropCrop.TabIndex = 26;
            this.chkPicCropCrop.UseVisualStyleBackColor = true;
            this.chkPicCropCrop.CheckedChanged += new System.EventHandler(this.chkPicCropCrop_CheckedChanged);
            // 
            // btnPicCropR90
            // 
            this.btnPicCropR90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPicCropR90.BackgroundImage")));
            this.btnPicCropR90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropR90.Location = new System.Drawing.Point(81, 6);
            this.btnPicCropR90.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropR90.Name = "btnPicCropR90";
            this.btnPicCropR90.Size = new System.Drawing.Size(60, 60);
            this.btnPicCropR90.TabIndex = 19;
            this.btnPicCropR90.UseVisualStyleBackColor = true;
            this.btnPicCropR90.Click += new System.EventHandler(this.btnPicCropR90_Click);
            // 
            // btnPicCropL90
            // 
            this.btnPicCropL90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPicCropL90.BackgroundImage")));
            this.btnPicCropL90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicCropL90.Location = new System.Drawing.Point(16, 6);
            this.btnPicCropL90.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicCropL90.Name = "btnPicCropL90";
            this.btnPicCropL90.Size = new System.Drawing.Size(60, 60);
            this.btnPicCropL90.TabIndex = 18;
            this.btnPicCropL90.UseVisualStyleBackColor = true;
            this.btnPicCropL90.Click += new System.EventHandler(this.btnPicCropL90_Click);
            // 
            // labPicCropTitle
            // 
            this.labPicCropTitle.AutoSize = true;
            this.labPicCropTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPicCropTitle.Location = new System.Drawing.Point(28, 27);
            this.labPicCropTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicCropTitle.Name = "labPicCropTitle";
            this.labPicCropTitle.Size = new System.Drawing.Size(411, 61);
            this.labPicCropTitle.TabIndex = 2;
            this.labPicCropTitle.Text = "请圈选需要的题目";
            // 
            // tpWQPicEdit
            // 
            this.tpWQPicEdit.Controls.Add(this.btnPicEditAddNew);
            this.tpWQPicEdit.Controls.Add(this.btnPicEditGoMain);
            this.tpWQPicEdit.Controls.Add(this.panPicEditToolbar);
            this.tpWQPicEdit.Controls.Add(this.btnPicEditPrev);
            this.tpWQPicEdit.Controls.Add(this.btnPicEditNext);
            this.tpWQPicEdit.Controls.Add(this.panPicEditPreview);
            this.tpWQPicEdit.Controls.Add(this.labPicEditTitle);
            this.tpWQPicEdit.Controls.Add(this.rtboxPicEditText);
            this.tpWQPicEdit.Location = new System.Drawing.Point(4, 28);
            this.tpWQPicEdit.Margin = new System.Windows.Forms.Padding(4);
            this.tpWQPicEdit.Name = "tpWQPicEdit";
            this.tpWQPicEdit.Size = new System.Drawing.Size(1580, 986);
            this.tpWQPicEdit.TabIndex = 3;
            this.tpWQPicEdit.Text = "PicEdit";
            this.tpWQPicEdit.UseVisualStyleBackColor = true;
            // 
            // btnPicEditAddNew
            // 
            this.btnPicEditAddNew.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicEditAddNew.Location = new System.Drawing.Point(867, 909);
            this.btnPicEditAddNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditAddNew.Name = "btnPicEditAddNew";
            this.btnPicEditAddNew.Size = new System.Drawing.Size(150, 45);
            this.btnPicEditAddNew.TabIndex = 150;
            this.btnPicEditAddNew.Text = "制作下一题";
            this.btnPicEditAddNew.UseVisualStyleBackColor = true;
            this.btnPicEditAddNew.Visible = false;
            // 
            // btnPicEditGoMain
            // 
            this.btnPicEditGoMain.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicEditGoMain.Location = new System.Drawing.Point(654, 909);
            this.btnPicEditGoMain.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditGoMain.Name = "btnPicEditGoMain";
            this.btnPicEditGoMain.Size = new System.Drawing.Size(150, 45);
            this.btnPicEditGoMain.TabIndex = 149;
            this.btnPicEditGoMain.Text = "回到主画面";
            this.btnPicEditGoMain.UseVisualStyleBackColor = true;
            this.btnPicEditGoMain.Visible = false;
            // 
            // panPicEditToolbar
            // 
            this.panPicEditToolbar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panPicEditToolbar.Controls.Add(this.btnPicEditGrayLevel);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditUndo);
            this.panPicEditToolbar.Controls.Add(this.tbarPicEditGrayLevel);
            this.panPicEditToolbar.Controls.Add(this.chkPicEditErase);
            this.panPicEditToolbar.Controls.Add(this.labPicEditZoomRate);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditFitWin);
            this.panPicEditToolbar.Controls.Add(this.chkPicEditKeepColor);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditZoomOut);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditZoomIn);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditSelColor);
            this.panPicEditToolbar.Controls.Add(this.chkPicEditCrop);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditR90);
            this.panPicEditToolbar.Controls.Add(this.btnPicEditL90);
            this.panPicEditToolbar.Location = new System.Drawing.Point(69, 93);
            this.panPicEditToolbar.Margin = new System.Windows.Forms.Padding(4);
            this.panPicEditToolbar.Name = "panPicEditToolbar";
            this.panPicEditToolbar.Size = new System.Drawing.Size(1496, 72);
            this.panPicEditToolbar.TabIndex = 23;
            // 
            // btnPicEditGrayLevel
            // 
            this.btnPicEditGrayLevel.BackgroundImage = global::DrariRen.Properties.Resources.cleaning;
            this.btnPicEditGrayLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditGrayLevel.Location = new System.Drawing.Point(933, 6);
            this.btnPicEditGrayLevel.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditGrayLevel.Name = "btnPicEditGrayLevel";
            this.btnPicEditGrayLevel.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditGrayLevel.TabIndex = 127;
            this.btnPicEditGrayLevel.UseVisualStyleBackColor = true;
            this.btnPicEditGrayLevel.Visible = false;
            // 
            // btnPicEditUndo
            // 
            this.btnPicEditUndo.BackgroundImage = global::DrariRen.Properties.Resources.Undo;
            this.btnPicEditUndo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditUndo.Location = new System.Drawing.Point(482, 6);
            this.btnPicEditUndo.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditUndo.Name = "btnPicEditUndo";
            this.btnPicEditUndo.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditUndo.TabIndex = 126;
            this.btnPicEditUndo.UseVisualStyleBackColor = true;
            this.btnPicEditUndo.Click += new System.EventHandler(this.btnPicEditUndo_Click);
            // 
            // tbarPicEditGrayLevel
            // 
            this.tbarPicEditGrayLevel.AutoSize = false;
            this.tbarPicEditGrayLevel.BackColor = System.Drawing.Color.White;
            this.tbarPicEditGrayLevel.Location = new System.Drawing.Point(742, 22);
            this.tbarPicEditGrayLevel.Margin = new System.Windows.Forms.Padding(4);
            this.tbarPicEditGrayLevel.Maximum = 2;
            this.tbarPicEditGrayLevel.Name = "tbarPicEditGrayLevel";
            this.tbarPicEditGrayLevel.Size = new System.Drawing.Size(182, 36);
            this.tbarPicEditGrayLevel.TabIndex = 124;
            this.tbarPicEditGrayLevel.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbarPicEditGrayLevel.Visible = false;
            // 
            // chkPicEditErase
            // 
            this.chkPicEditErase.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPicEditErase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPicEditErase.BackgroundImage")));
            this.chkPicEditErase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkPicEditErase.Checked = true;
            this.chkPicEditErase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPicEditErase.Enabled = false;
            this.chkPicEditErase.Location = new System.Drawing.Point(412, 6);
            this.chkPicEditErase.Margin = new System.Windows.Forms.Padding(4);
            this.chkPicEditErase.Name = "chkPicEditErase";
            this.chkPicEditErase.Size = new System.Drawing.Size(60, 60);
            this.chkPicEditErase.TabIndex = 122;
            this.chkPicEditErase.UseVisualStyleBackColor = true;
            this.chkPicEditErase.CheckedChanged += new System.EventHandler(this.chkPicEditErase_CheckedChanged);
            // 
            // labPicEditZoomRate
            // 
            this.labPicEditZoomRate.AutoSize = true;
            this.labPicEditZoomRate.Font = new System.Drawing.Font("Microsoft JhengHei", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPicEditZoomRate.Location = new System.Drawing.Point(214, 16);
            this.labPicEditZoomRate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicEditZoomRate.Name = "labPicEditZoomRate";
            this.labPicEditZoomRate.Size = new System.Drawing.Size(53, 40);
            this.labPicEditZoomRate.TabIndex = 39;
            this.labPicEditZoomRate.Text = "1x";
            this.labPicEditZoomRate.Visible = false;
            // 
            // btnPicEditFitWin
            // 
            this.btnPicEditFitWin.BackgroundImage = global::DrariRen.Properties.Resources.ic_FitWindow_48x48_normal;
            this.btnPicEditFitWin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditFitWin.Location = new System.Drawing.Point(342, 6);
            this.btnPicEditFitWin.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditFitWin.Name = "btnPicEditFitWin";
            this.btnPicEditFitWin.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditFitWin.TabIndex = 38;
            this.btnPicEditFitWin.UseVisualStyleBackColor = true;
            this.btnPicEditFitWin.Visible = false;
            this.btnPicEditFitWin.Click += new System.EventHandler(this.btnPicEditFitWin_Click);
            // 
            // chkPicEditKeepColor
            // 
            this.chkPicEditKeepColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPicEditKeepColor.BackColor = System.Drawing.Color.Transparent;
            this.chkPicEditKeepColor.BackgroundImage = global::DrariRen.Properties.Resources.FilterColor_48x48_normal;
            this.chkPicEditKeepColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkPicEditKeepColor.Checked = true;
            this.chkPicEditKeepColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPicEditKeepColor.Location = new System.Drawing.Point(552, 6);
            this.chkPicEditKeepColor.Margin = new System.Windows.Forms.Padding(4);
            this.chkPicEditKeepColor.Name = "chkPicEditKeepColor";
            this.chkPicEditKeepColor.Size = new System.Drawing.Size(60, 60);
            this.chkPicEditKeepColor.TabIndex = 37;
            this.chkPicEditKeepColor.UseVisualStyleBackColor = false;
            this.chkPicEditKeepColor.Visible = false;
            // 
            // btnPicEditZoomOut
            // 
            this.btnPicEditZoomOut.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomOut_48x48_normal;
            this.btnPicEditZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditZoomOut.Enabled = false;
            this.btnPicEditZoomOut.Location = new System.Drawing.Point(272, 6);
            this.btnPicEditZoomOut.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditZoomOut.Name = "btnPicEditZoomOut";
            this.btnPicEditZoomOut.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditZoomOut.TabIndex = 36;
            this.btnPicEditZoomOut.UseVisualStyleBackColor = true;
            this.btnPicEditZoomOut.Visible = false;
            this.btnPicEditZoomOut.Click += new System.EventHandler(this.btnPicEditZoomOut_Click);
            // 
            // btnPicEditZoomIn
            // 
            this.btnPicEditZoomIn.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomIn_48x48_normal;
            this.btnPicEditZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditZoomIn.Location = new System.Drawing.Point(150, 6);
            this.btnPicEditZoomIn.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditZoomIn.Name = "btnPicEditZoomIn";
            this.btnPicEditZoomIn.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditZoomIn.TabIndex = 35;
            this.btnPicEditZoomIn.UseVisualStyleBackColor = true;
            this.btnPicEditZoomIn.Visible = false;
            this.btnPicEditZoomIn.Click += new System.EventHandler(this.btnPicEditZoomIn_Click);
            // 
            // btnPicEditSelColor
            // 
            this.btnPicEditSelColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPicEditSelColor.BackgroundImage")));
            this.btnPicEditSelColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditSelColor.Location = new System.Drawing.Point(610, 6);
            this.btnPicEditSelColor.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditSelColor.Name = "btnPicEditSelColor";
            this.btnPicEditSelColor.Size = new System.Drawing.Size(32, 60);
            this.btnPicEditSelColor.TabIndex = 31;
            this.btnPicEditSelColor.UseVisualStyleBackColor = true;
            this.btnPicEditSelColor.Visible = false;
            // 
            // chkPicEditCrop
            // 
            this.chkPicEditCrop.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPicEditCrop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPicEditCrop.BackgroundImage")));
            this.chkPicEditCrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkPicEditCrop.Checked = true;
            this.chkPicEditCrop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPicEditCrop.Location = new System.Drawing.Point(651, 6);
            this.chkPicEditCrop.Margin = new System.Windows.Forms.Padding(4);
            this.chkPicEditCrop.Name = "chkPicEditCrop";
            this.chkPicEditCrop.Size = new System.Drawing.Size(60, 60);
            this.chkPicEditCrop.TabIndex = 26;
            this.chkPicEditCrop.UseVisualStyleBackColor = true;
            this.chkPicEditCrop.Visible = false;
            // 
            // btnPicEditR90
            // 
            this.btnPicEditR90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPicEditR90.BackgroundImage")));
            this.btnPicEditR90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditR90.Location = new System.Drawing.Point(81, 6);
            this.btnPicEditR90.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditR90.Name = "btnPicEditR90";
            this.btnPicEditR90.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditR90.TabIndex = 19;
            this.btnPicEditR90.UseVisualStyleBackColor = true;
            this.btnPicEditR90.Visible = false;
            this.btnPicEditR90.Click += new System.EventHandler(this.btnPicEditR90_Click);
            // 
            // btnPicEditL90
            // 
            this.btnPicEditL90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPicEditL90.BackgroundImage")));
            this.btnPicEditL90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPicEditL90.Location = new System.Drawing.Point(16, 6);
            this.btnPicEditL90.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditL90.Name = "btnPicEditL90";
            this.btnPicEditL90.Size = new System.Drawing.Size(60, 60);
            this.btnPicEditL90.TabIndex = 18;
            this.btnPicEditL90.UseVisualStyleBackColor = true;
            this.btnPicEditL90.Visible = false;
            this.btnPicEditL90.Click += new System.EventHandler(this.btnPicEditL90_Click);
            // 
            // btnPicEditPrev
            // 
            this.btnPicEditPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicEditPrev.Location = new System.Drawing.Point(69, 909);
            this.btnPicEditPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditPrev.Name = "btnPicEditPrev";
            this.btnPicEditPrev.Size = new System.Drawing.Size(150, 45);
            this.btnPicEditPrev.TabIndex = 22;
            this.btnPicEditPrev.Text = "上一步";
            this.btnPicEditPrev.UseVisualStyleBackColor = true;
            this.btnPicEditPrev.Click += new System.EventHandler(this.btnPicEditPrev_Click);
            // 
            // btnPicEditNext
            // 
            this.btnPicEditNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPicEditNext.Location = new System.Drawing.Point(1416, 909);
            this.btnPicEditNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnPicEditNext.Name = "btnPicEditNext";
            this.btnPicEditNext.Size = new System.Drawing.Size(150, 45);
            this.btnPicEditNext.TabIndex = 21;
            this.btnPicEditNext.Text = "下一步";
            this.btnPicEditNext.UseVisualStyleBackColor = true;
            this.btnPicEditNext.Click += new System.EventHandler(this.btnPicEditNext_Click);
            // 
            // panPicEditPreview
            // 
            this.panPicEditPreview.AutoScroll = true;
            this.panPicEditPreview.BackColor = System.Drawing.Color.Transparent;
            this.panPicEditPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panPicEditPreview.Controls.Add(this.PB_PicEditPreview);
            this.panPicEditPreview.Location = new System.Drawing.Point(69, 165);
            this.panPicEditPreview.Margin = new System.Windows.Forms.Padding(4);
            this.panPicEditPreview.Name = "panPicEditPreview";
            this.panPicEditPreview.Size = new System.Drawing.Size(1496, 719);
            this.panPicEditPreview.TabIndex = 20;
            // 
            // PB_PicEditPreview
            // 
            this.PB_PicEditPreview.BackColor = System.Drawing.Color.Transparent;
            this.PB_PicEditPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_PicEditPreview.Location = new System.Drawing.Point(0, 0);
            this.PB_PicEditPreview.Margin = new System.Windows.Forms.Padding(4);
            this.PB_PicEditPreview.Name = "PB_PicEditPreview";
            this.PB_PicEditPreview.Size = new System.Drawing.Size(1494, 717);
            this.PB_PicEditPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PB_PicEditPreview.TabIndex = 81;
            this.PB_PicEditPreview.TabStop = false;
            this.PB_PicEditPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_PicEditPreview_Paint);
            this.PB_PicEditPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_PicEditPreview_MouseDown);
            this.PB_PicEditPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_PicEditPreview_MouseMove);
            this.PB_PicEditPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PB_PicEditPreview_MouseUp);
            // 
            // labPicEditTitle
            // 
            this.labPicEditTitle.AutoSize = true;
            this.labPicEditTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPicEditTitle.Location = new System.Drawing.Point(26, 28);
            this.labPicEditTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicEditTitle.Name = "labPicEditTitle";
            this.labPicEditTitle.Size = new System.Drawing.Size(555, 61);
            this.labPicEditTitle.TabIndex = 18;
            this.labPicEditTitle.Text = "清除不需要的文字或脏污";
            // 
            // rtboxPicEditText
            // 
            this.rtboxPicEditText.BackColor = System.Drawing.Color.Azure;
            this.rtboxPicEditText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtboxPicEditText.Font = new System.Drawing.Font("Microsoft JhengHei", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rtboxPicEditText.ForeColor = System.Drawing.Color.DimGray;
            this.rtboxPicEditText.Location = new System.Drawing.Point(1098, 93);
            this.rtboxPicEditText.Margin = new System.Windows.Forms.Padding(4);
            this.rtboxPicEditText.Name = "rtboxPicEditText";
            this.rtboxPicEditText.Size = new System.Drawing.Size(468, 792);
            this.rtboxPicEditText.TabIndex = 151;
            this.rtboxPicEditText.Text = "说明文字";
            this.rtboxPicEditText.Visible = false;
            // 
            // tpWQFieldSet
            // 
            this.tpWQFieldSet.Controls.Add(this.btnFieldSetPrev);
            this.tpWQFieldSet.Controls.Add(this.btnFieldSetNext);
            this.tpWQFieldSet.Controls.Add(this.label6);
            this.tpWQFieldSet.Controls.Add(this.cboxWQStyle);
            this.tpWQFieldSet.Controls.Add(this.cboxWQReason);
            this.tpWQFieldSet.Controls.Add(this.cboxWQType);
            this.tpWQFieldSet.Controls.Add(this.labMastery);
            this.tpWQFieldSet.Controls.Add(this.pboxWQMastery);
            this.tpWQFieldSet.Controls.Add(this.pboxWQImportance);
            this.tpWQFieldSet.Controls.Add(this.tbarMastery);
            this.tpWQFieldSet.Controls.Add(this.labImportance);
            this.tpWQFieldSet.Controls.Add(this.tbarImportance);
            this.tpWQFieldSet.Controls.Add(this.cboxWQTopic);
            this.tpWQFieldSet.Controls.Add(this.cboxWQSource);
            this.tpWQFieldSet.Controls.Add(this.cboxGrade);
            this.tpWQFieldSet.Controls.Add(this.cboxSubject);
            this.tpWQFieldSet.Controls.Add(this.dateTimePicker1);
            this.tpWQFieldSet.Controls.Add(this.rtboxPictureTag);
            this.tpWQFieldSet.Location = new System.Drawing.Point(4, 28);
            this.tpWQFieldSet.Margin = new System.Windows.Forms.Padding(4);
            this.tpWQFieldSet.Name = "tpWQFieldSet";
            this.tpWQFieldSet.Size = new System.Drawing.Size(1580, 986);
            this.tpWQFieldSet.TabIndex = 4;
            this.tpWQFieldSet.Text = "WQFieldSet";
            this.tpWQFieldSet.UseVisualStyleBackColor = true;
            // 
            // btnFieldSetPrev
            // 
            this.btnFieldSetPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFieldSetPrev.Location = new System.Drawing.Point(68, 906);
            this.btnFieldSetPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnFieldSetPrev.Name = "btnFieldSetPrev";
            this.btnFieldSetPrev.Size = new System.Drawing.Size(150, 45);
            this.btnFieldSetPrev.TabIndex = 145;
            this.btnFieldSetPrev.Text = "上一步";
            this.btnFieldSetPrev.UseVisualStyleBackColor = true;
            this.btnFieldSetPrev.Click += new System.EventHandler(this.btnFieldSetPrev_Click);
            // 
            // btnFieldSetNext
            // 
            this.btnFieldSetNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFieldSetNext.Location = new System.Drawing.Point(1414, 906);
            this.btnFieldSetNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnFieldSetNext.Name = "btnFieldSetNext";
            this.btnFieldSetNext.Size = new System.Drawing.Size(150, 45);
            this.btnFieldSetNext.TabIndex = 144;
            this.btnFieldSetNext.Text = "下一步";
            this.btnFieldSetNext.UseVisualStyleBackColor = true;
            this.btnFieldSetNext.Click += new System.EventHandler(this.btnFieldSetNext_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label6.Location = new System.Drawing.Point(44, 32);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(315, 61);
            this.label6.TabIndex = 143;
            this.label6.Text = "设定相关分类";
            // 
            // cboxWQStyle
            // 
            this.cboxWQStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxWQStyle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxWQStyle.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxWQStyle.FormattingEnabled = true;
            this.cboxWQStyle.Items.AddRange(new object[] {
            "题目类型…",
            "选择题",
            "多选题",
            "填空题",
            "选择填空",
            "问答题",
            "计算题",
            "应用题",
            "申论题",
            "翻译题",
            "写作题",
            "描述题",
            "是非题"});
            this.cboxWQStyle.Location = new System.Drawing.Point(444, 716);
            this.cboxWQStyle.Margin = new System.Windows.Forms.Padding(4);
            this.cboxWQStyle.Name = "cboxWQStyle";
            this.cboxWQStyle.Size = new System.Drawing.Size(298, 39);
            this.cboxWQStyle.TabIndex = 142;
            // 
            // cboxWQReason
            // 
            this.cboxWQReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxWQReason.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxWQReason.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxWQReason.FormattingEnabled = true;
            this.cboxWQReason.Items.AddRange(new object[] {
            "原因分析...",
            "完全不会",
            "审题不清",
            "概念混淆",
            "思路错误",
            "计算错误",
            "时间不足",
            "其他原因..."});
            this.cboxWQReason.Location = new System.Drawing.Point(444, 486);
            this.cboxWQReason.Margin = new System.Windows.Forms.Padding(4);
            this.cboxWQReason.Name = "cboxWQReason";
            this.cboxWQReason.Size = new System.Drawing.Size(298, 39);
            this.cboxWQReason.TabIndex = 141;
            // 
            // cboxWQType
            // 
            this.cboxWQType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxWQType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxWQType.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxWQType.FormattingEnabled = true;
            this.cboxWQType.Items.AddRange(new object[] {
            "题型难易...",
            "一般错题",
            "难题",
            "复型题"});
            this.cboxWQType.Location = new System.Drawing.Point(444, 596);
            this.cboxWQType.Margin = new System.Windows.Forms.Padding(4);
            this.cboxWQType.Name = "cboxWQType";
            this.cboxWQType.Size = new System.Drawing.Size(298, 39);
            this.cboxWQType.TabIndex = 140;
            // 
            // labMastery
            // 
            this.labMastery.AutoSize = true;
            this.labMastery.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMastery.Location = new System.Drawing.Point(927, 596);
            this.labMastery.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labMastery.Name = "labMastery";
            this.labMastery.Size = new System.Drawing.Size(110, 31);
            this.labMastery.TabIndex = 136;
            this.labMastery.Text = "熟练程度";
            // 
            // pboxWQMastery
            // 
            this.pboxWQMastery.BackgroundImage = global::DrariRen.Properties.Resources.StarCnt1;
            this.pboxWQMastery.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pboxWQMastery.Location = new System.Drawing.Point(936, 626);
            this.pboxWQMastery.Margin = new System.Windows.Forms.Padding(4);
            this.pboxWQMastery.Name = "pboxWQMastery";
            this.pboxWQMastery.Size = new System.Drawing.Size(258, 48);
            this.pboxWQMastery.TabIndex = 139;
            this.pboxWQMastery.TabStop = false;
            this.pboxWQMastery.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pboxWQMastery_MouseDown);
            this.pboxWQMastery.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pboxWQMastery_MouseMove);
            this.pboxWQMastery.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pboxWQMastery_MouseUp);
            // 
            // pboxWQImportance
            // 
            this.pboxWQImportance.BackgroundImage = global::DrariRen.Properties.Resources.StarCnt1;
            this.pboxWQImportance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pboxWQImportance.Location = new System.Drawing.Point(936, 518);
            this.pboxWQImportance.Margin = new System.Windows.Forms.Padding(4);
            this.pboxWQImportance.Name = "pboxWQImportance";
            this.pboxWQImportance.Size = new System.Drawing.Size(258, 48);
            this.pboxWQImportance.TabIndex = 138;
            this.pboxWQImportance.TabStop = false;
            this.pboxWQImportance.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pboxWQImportance_MouseDown);
            this.pboxWQImportance.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pboxWQImportance_MouseMove);
            this.pboxWQImportance.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pboxWQImportance_MouseUp);
            // 
            // tbarMastery
            // 
            this.tbarMastery.AutoSize = false;
            this.tbarMastery.Location = new System.Drawing.Point(933, 597);
            this.tbarMastery.Margin = new System.Windows.Forms.Padding(4);
            this.tbarMastery.Minimum = 1;
            this.tbarMastery.Name = "tbarMastery";
            this.tbarMastery.Size = new System.Drawing.Size(261, 45);
            this.tbarMastery.TabIndex = 137;
            this.tbarMastery.Value = 1;
            this.tbarMastery.Visible = false;
            this.tbarMastery.ValueChanged += new System.EventHandler(this.tbarMastery_ValueChanged);
            // 
            // labImportance
            // 
            this.labImportance.AutoSize = true;
            this.labImportance.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labImportance.Location = new System.Drawing.Point(927, 486);
            this.labImportance.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labImportance.Name = "labImportance";
            this.labImportance.Size = new System.Drawing.Size(110, 31);
            this.labImportance.TabIndex = 135;
            this.labImportance.Text = "重要程度";
            // 
            // tbarImportance
            // 
            this.tbarImportance.AutoSize = false;
            this.tbarImportance.Location = new System.Drawing.Point(930, 490);
            this.tbarImportance.Margin = new System.Windows.Forms.Padding(4);
            this.tbarImportance.Minimum = 1;
            this.tbarImportance.Name = "tbarImportance";
            this.tbarImportance.Size = new System.Drawing.Size(261, 45);
            this.tbarImportance.TabIndex = 134;
            this.tbarImportance.Value = 1;
            this.tbarImportance.Visible = false;
            this.tbarImportance.ValueChanged += new System.EventHandler(this.tbarImportance_ValueChanged);
            // 
            // cboxWQTopic
            // 
            this.cboxWQTopic.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxWQTopic.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxWQTopic.FormattingEnabled = true;
            this.cboxWQTopic.Items.AddRange(new object[] {
            "章节...",
            "第一章-函数",
            "其他..."});
            this.cboxWQTopic.Location = new System.Drawing.Point(933, 171);
            this.cboxWQTopic.Margin = new System.Windows.Forms.Padding(4);
            this.cboxWQTopic.Name = "cboxWQTopic";
            this.cboxWQTopic.Size = new System.Drawing.Size(259, 39);
            this.cboxWQTopic.TabIndex = 133;
            // 
            // cboxWQSource
            // 
            this.cboxWQSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxWQSource.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxWQSource.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxWQSource.FormattingEnabled = true;
            this.cboxWQSource.Items.AddRange(new object[] {
            "来源...",
            "试卷",
            "课本",
            "习题",
            "参考书",
            "讲义"});
            this.cboxWQSource.Location = new System.Drawing.Point(444, 386);
            this.cboxWQSource.Margin = new System.Windows.Forms.Padding(4);
            this.cboxWQSource.Name = "cboxWQSource";
            this.cboxWQSource.Size = new System.Drawing.Size(298, 39);
            this.cboxWQSource.TabIndex = 132;
            // 
            // cboxGrade
            // 
            this.cboxGrade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxGrade.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxGrade.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxGrade.FormattingEnabled = true;
            this.cboxGrade.Items.AddRange(new object[] {
            "年級...",
            "一年级",
            "二年级",
            "三年级",
            "四年级",
            "五年级",
            "六年级",
            "七年级",
            "八年级",
            "九年级",
            "高一",
            "高二",
            "高三",
            "模拟练习"});
            this.cboxGrade.Location = new System.Drawing.Point(444, 171);
            this.cboxGrade.Margin = new System.Windows.Forms.Padding(4);
            this.cboxGrade.Name = "cboxGrade";
            this.cboxGrade.Size = new System.Drawing.Size(298, 39);
            this.cboxGrade.TabIndex = 131;
            // 
            // cboxSubject
            // 
            this.cboxSubject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxSubject.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboxSubject.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxSubject.FormattingEnabled = true;
            this.cboxSubject.Items.AddRange(new object[] {
            "科目...",
            "语文",
            "数学",
            "英语",
            "生物",
            "政治",
            "历史",
            "化学",
            "地理",
            "物理"});
            this.cboxSubject.Location = new System.Drawing.Point(444, 279);
            this.cboxSubject.Margin = new System.Windows.Forms.Padding(4);
            this.cboxSubject.Name = "cboxSubject";
            this.cboxSubject.Size = new System.Drawing.Size(298, 39);
            this.cboxSubject.TabIndex = 130;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.dateTimePicker1.Location = new System.Drawing.Point(936, 276);
            this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(4);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(256, 39);
            this.dateTimePicker1.TabIndex = 129;
            // 
            // rtboxPictureTag
            // 
            this.rtboxPictureTag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtboxPictureTag.Font = new System.Drawing.Font("Microsoft JhengHei", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rtboxPictureTag.Location = new System.Drawing.Point(936, 387);
            this.rtboxPictureTag.Margin = new System.Windows.Forms.Padding(4);
            this.rtboxPictureTag.Name = "rtboxPictureTag";
            this.rtboxPictureTag.Size = new System.Drawing.Size(255, 50);
            this.rtboxPictureTag.TabIndex = 128;
            this.rtboxPictureTag.Text = "关键词";
            // 
            // tpReAdd
            // 
            this.tpReAdd.Controls.Add(this.rtboxReAddPreviewText);
            this.tpReAdd.Controls.Add(this.dgvReAddRecList);
            this.tpReAdd.Controls.Add(this.btnReAddReAdd);
            this.tpReAdd.Controls.Add(this.btnReAddAddNew);
            this.tpReAdd.Controls.Add(this.btnReAddGoMain);
            this.tpReAdd.Controls.Add(this.btnReAddPrev);
            this.tpReAdd.Controls.Add(this.btnReAddNext);
            this.tpReAdd.Controls.Add(this.panReAddPreview);
            this.tpReAdd.Controls.Add(this.panReAddToolbar);
            this.tpReAdd.Controls.Add(this.labReAddTitle);
            this.tpReAdd.Location = new System.Drawing.Point(4, 28);
            this.tpReAdd.Margin = new System.Windows.Forms.Padding(4);
            this.tpReAdd.Name = "tpReAdd";
            this.tpReAdd.Size = new System.Drawing.Size(1580, 986);
            this.tpReAdd.TabIndex = 5;
            this.tpReAdd.Text = "ReAdd";
            this.tpReAdd.UseVisualStyleBackColor = true;
            // 
            // rtboxReAddPreviewText
            // 
            this.rtboxReAddPreviewText.BackColor = System.Drawing.Color.Azure;
            this.rtboxReAddPreviewText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtboxReAddPreviewText.Font = new System.Drawing.Font("Microsoft JhengHei", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rtboxReAddPreviewText.ForeColor = System.Drawing.Color.DimGray;
            this.rtboxReAddPreviewText.Location = new System.Drawing.Point(1101, 93);
            this.rtboxReAddPreviewText.Margin = new System.Windows.Forms.Padding(4);
            this.rtboxReAddPreviewText.Name = "rtboxReAddPreviewText";
            this.rtboxReAddPreviewText.Size = new System.Drawing.Size(462, 417);
            this.rtboxReAddPreviewText.TabIndex = 151;
            this.rtboxReAddPreviewText.Text = "说明文字";
            // 
            // dgvReAddRecList
            // 
            this.dgvReAddRecList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReAddRecList.Location = new System.Drawing.Point(66, 519);
            this.dgvReAddRecList.Margin = new System.Windows.Forms.Padding(4);
            this.dgvReAddRecList.MultiSelect = false;
            this.dgvReAddRecList.Name = "dgvReAddRecList";
            this.dgvReAddRecList.ReadOnly = true;
            this.dgvReAddRecList.RowTemplate.Height = 24;
            this.dgvReAddRecList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReAddRecList.Size = new System.Drawing.Size(1497, 375);
            this.dgvReAddRecList.TabIndex = 150;
            // 
            // btnReAddReAdd
            // 
            this.btnReAddReAdd.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnReAddReAdd.Location = new System.Drawing.Point(1167, 909);
            this.btnReAddReAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddReAdd.Name = "btnReAddReAdd";
            this.btnReAddReAdd.Size = new System.Drawing.Size(195, 45);
            this.btnReAddReAdd.TabIndex = 149;
            this.btnReAddReAdd.Text = "是：再次新增";
            this.btnReAddReAdd.UseVisualStyleBackColor = true;
            // 
            // btnReAddAddNew
            // 
            this.btnReAddAddNew.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnReAddAddNew.Location = new System.Drawing.Point(842, 909);
            this.btnReAddAddNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddAddNew.Name = "btnReAddAddNew";
            this.btnReAddAddNew.Size = new System.Drawing.Size(150, 45);
            this.btnReAddAddNew.TabIndex = 148;
            this.btnReAddAddNew.Text = "制作下一题";
            this.btnReAddAddNew.UseVisualStyleBackColor = true;
            // 
            // btnReAddGoMain
            // 
            this.btnReAddGoMain.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnReAddGoMain.Location = new System.Drawing.Point(628, 909);
            this.btnReAddGoMain.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddGoMain.Name = "btnReAddGoMain";
            this.btnReAddGoMain.Size = new System.Drawing.Size(150, 45);
            this.btnReAddGoMain.TabIndex = 147;
            this.btnReAddGoMain.Text = "回到主画面";
            this.btnReAddGoMain.UseVisualStyleBackColor = true;
            // 
            // btnReAddPrev
            // 
            this.btnReAddPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnReAddPrev.Location = new System.Drawing.Point(66, 909);
            this.btnReAddPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddPrev.Name = "btnReAddPrev";
            this.btnReAddPrev.Size = new System.Drawing.Size(150, 45);
            this.btnReAddPrev.TabIndex = 27;
            this.btnReAddPrev.Text = "上一步";
            this.btnReAddPrev.UseVisualStyleBackColor = true;
            // 
            // btnReAddNext
            // 
            this.btnReAddNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnReAddNext.Location = new System.Drawing.Point(1368, 909);
            this.btnReAddNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddNext.Name = "btnReAddNext";
            this.btnReAddNext.Size = new System.Drawing.Size(195, 45);
            this.btnReAddNext.TabIndex = 26;
            this.btnReAddNext.Text = "否：下一步";
            this.btnReAddNext.UseVisualStyleBackColor = true;
            // 
            // panReAddPreview
            // 
            this.panReAddPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panReAddPreview.Controls.Add(this.pboxReAddPreview);
            this.panReAddPreview.Location = new System.Drawing.Point(66, 165);
            this.panReAddPreview.Margin = new System.Windows.Forms.Padding(4);
            this.panReAddPreview.Name = "panReAddPreview";
            this.panReAddPreview.Size = new System.Drawing.Size(1025, 344);
            this.panReAddPreview.TabIndex = 25;
            // 
            // pboxReAddPreview
            // 
            this.pboxReAddPreview.BackColor = System.Drawing.Color.Transparent;
            this.pboxReAddPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pboxReAddPreview.Location = new System.Drawing.Point(8, 10);
            this.pboxReAddPreview.Margin = new System.Windows.Forms.Padding(4);
            this.pboxReAddPreview.Name = "pboxReAddPreview";
            this.pboxReAddPreview.Size = new System.Drawing.Size(1002, 321);
            this.pboxReAddPreview.TabIndex = 81;
            this.pboxReAddPreview.TabStop = false;
            // 
            // panReAddToolbar
            // 
            this.panReAddToolbar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panReAddToolbar.Controls.Add(this.btnReAddGrayLevel);
            this.panReAddToolbar.Controls.Add(this.btnReAddUndo);
            this.panReAddToolbar.Controls.Add(this.btnReAddSave);
            this.panReAddToolbar.Controls.Add(this.tbarReAddGrayLevel);
            this.panReAddToolbar.Controls.Add(this.chkReAddErase);
            this.panReAddToolbar.Controls.Add(this.labReAddZoomRate);
            this.panReAddToolbar.Controls.Add(this.btnReAddFitWin);
            this.panReAddToolbar.Controls.Add(this.chkReAddKeepColor);
            this.panReAddToolbar.Controls.Add(this.btnReAddZoomOut);
            this.panReAddToolbar.Controls.Add(this.btnReAddZoomIn);
            this.panReAddToolbar.Controls.Add(this.btnReAddSelColor);
            this.panReAddToolbar.Controls.Add(this.chkReAddCrop);
            this.panReAddToolbar.Controls.Add(this.btnReAddR90);
            this.panReAddToolbar.Controls.Add(this.btnReAddL90);
            this.panReAddToolbar.Location = new System.Drawing.Point(66, 93);
            this.panReAddToolbar.Margin = new System.Windows.Forms.Padding(4);
            this.panReAddToolbar.Name = "panReAddToolbar";
            this.panReAddToolbar.Size = new System.Drawing.Size(1025, 72);
            this.panReAddToolbar.TabIndex = 24;
            // 
            // btnReAddGrayLevel
            // 
            this.btnReAddGrayLevel.BackgroundImage = global::DrariRen.Properties.Resources.cleaning;
            this.btnReAddGrayLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddGrayLevel.Location = new System.Drawing.Point(855, 6);
            this.btnReAddGrayLevel.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddGrayLevel.Name = "btnReAddGrayLevel";
            this.btnReAddGrayLevel.Size = new System.Drawing.Size(60, 60);
            this.btnReAddGrayLevel.TabIndex = 128;
            this.btnReAddGrayLevel.UseVisualStyleBackColor = true;
            // 
            // btnReAddUndo
            // 
            this.btnReAddUndo.BackgroundImage = global::DrariRen.Properties.Resources.Undo;
            this.btnReAddUndo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddUndo.Location = new System.Drawing.Point(483, 6);
            this.btnReAddUndo.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddUndo.Name = "btnReAddUndo";
            this.btnReAddUndo.Size = new System.Drawing.Size(60, 60);
            this.btnReAddUndo.TabIndex = 127;
            this.btnReAddUndo.UseVisualStyleBackColor = true;
            // 
            // btnReAddSave
            // 
            this.btnReAddSave.BackgroundImage = global::DrariRen.Properties.Resources.ic_Save_48x48_normal;
            this.btnReAddSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddSave.Location = new System.Drawing.Point(950, 6);
            this.btnReAddSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddSave.Name = "btnReAddSave";
            this.btnReAddSave.Size = new System.Drawing.Size(60, 60);
            this.btnReAddSave.TabIndex = 126;
            this.btnReAddSave.UseVisualStyleBackColor = true;
            // 
            // tbarReAddGrayLevel
            // 
            this.tbarReAddGrayLevel.AutoSize = false;
            this.tbarReAddGrayLevel.BackColor = System.Drawing.Color.White;
            this.tbarReAddGrayLevel.Location = new System.Drawing.Point(726, 22);
            this.tbarReAddGrayLevel.Margin = new System.Windows.Forms.Padding(4);
            this.tbarReAddGrayLevel.Maximum = 2;
            this.tbarReAddGrayLevel.Name = "tbarReAddGrayLevel";
            this.tbarReAddGrayLevel.Size = new System.Drawing.Size(129, 36);
            this.tbarReAddGrayLevel.TabIndex = 124;
            this.tbarReAddGrayLevel.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // chkReAddErase
            // 
            this.chkReAddErase.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkReAddErase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkReAddErase.BackgroundImage")));
            this.chkReAddErase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkReAddErase.Location = new System.Drawing.Point(412, 6);
            this.chkReAddErase.Margin = new System.Windows.Forms.Padding(4);
            this.chkReAddErase.Name = "chkReAddErase";
            this.chkReAddErase.Size = new System.Drawing.Size(60, 60);
            this.chkReAddErase.TabIndex = 122;
            this.chkReAddErase.UseVisualStyleBackColor = true;
            // 
            // labReAddZoomRate
            // 
            this.labReAddZoomRate.AutoSize = true;
            this.labReAddZoomRate.Font = new System.Drawing.Font("Microsoft JhengHei", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labReAddZoomRate.Location = new System.Drawing.Point(214, 16);
            this.labReAddZoomRate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labReAddZoomRate.Name = "labReAddZoomRate";
            this.labReAddZoomRate.Size = new System.Drawing.Size(53, 40);
            this.labReAddZoomRate.TabIndex = 39;
            this.labReAddZoomRate.Text = "1x";
            // 
            // btnReAddFitWin
            // 
            this.btnReAddFitWin.BackgroundImage = global::DrariRen.Properties.Resources.ic_FitWindow_48x48_normal;
            this.btnReAddFitWin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddFitWin.Location = new System.Drawing.Point(342, 6);
            this.btnReAddFitWin.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddFitWin.Name = "btnReAddFitWin";
            this.btnReAddFitWin.Size = new System.Drawing.Size(60, 60);
            this.btnReAddFitWin.TabIndex = 38;
            this.btnReAddFitWin.UseVisualStyleBackColor = true;
            // 
            // chkReAddKeepColor
            // 
            this.chkReAddKeepColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkReAddKeepColor.BackColor = System.Drawing.Color.Transparent;
            this.chkReAddKeepColor.BackgroundImage = global::DrariRen.Properties.Resources.FilterColor_48x48_normal;
            this.chkReAddKeepColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkReAddKeepColor.Checked = true;
            this.chkReAddKeepColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReAddKeepColor.Location = new System.Drawing.Point(552, 6);
            this.chkReAddKeepColor.Margin = new System.Windows.Forms.Padding(4);
            this.chkReAddKeepColor.Name = "chkReAddKeepColor";
            this.chkReAddKeepColor.Size = new System.Drawing.Size(60, 60);
            this.chkReAddKeepColor.TabIndex = 37;
            this.chkReAddKeepColor.UseVisualStyleBackColor = false;
            // 
            // btnReAddZoomOut
            // 
            this.btnReAddZoomOut.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomOut_48x48_normal;
            this.btnReAddZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddZoomOut.Location = new System.Drawing.Point(272, 6);
            this.btnReAddZoomOut.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddZoomOut.Name = "btnReAddZoomOut";
            this.btnReAddZoomOut.Size = new System.Drawing.Size(60, 60);
            this.btnReAddZoomOut.TabIndex = 36;
            this.btnReAddZoomOut.UseVisualStyleBackColor = true;
            // 
            // btnReAddZoomIn
            // 
            this.btnReAddZoomIn.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomIn_48x48_normal;
            this.btnReAddZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddZoomIn.Location = new System.Drawing.Point(150, 6);
            this.btnReAddZoomIn.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddZoomIn.Name = "btnReAddZoomIn";
            this.btnReAddZoomIn.Size = new System.Drawing.Size(60, 60);
            this.btnReAddZoomIn.TabIndex = 35;
            this.btnReAddZoomIn.UseVisualStyleBackColor = true;
            // 
            // btnReAddSelColor
            // 
            this.btnReAddSelColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReAddSelColor.BackgroundImage")));
            this.btnReAddSelColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddSelColor.Location = new System.Drawing.Point(610, 6);
            this.btnReAddSelColor.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddSelColor.Name = "btnReAddSelColor";
            this.btnReAddSelColor.Size = new System.Drawing.Size(32, 60);
            this.btnReAddSelColor.TabIndex = 31;
            this.btnReAddSelColor.UseVisualStyleBackColor = true;
            // 
            // chkReAddCrop
            // 
            this.chkReAddCrop.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkReAddCrop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkReAddCrop.BackgroundImage")));
            this.chkReAddCrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkReAddCrop.Checked = true;
            this.chkReAddCrop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReAddCrop.Location = new System.Drawing.Point(651, 6);
            this.chkReAddCrop.Margin = new System.Windows.Forms.Padding(4);
            this.chkReAddCrop.Name = "chkReAddCrop";
            this.chkReAddCrop.Size = new System.Drawing.Size(60, 60);
            this.chkReAddCrop.TabIndex = 26;
            this.chkReAddCrop.UseVisualStyleBackColor = true;
            // 
            // btnReAddR90
            // 
            this.btnReAddR90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReAddR90.BackgroundImage")));
            this.btnReAddR90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddR90.Location = new System.Drawing.Point(81, 6);
            this.btnReAddR90.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddR90.Name = "btnReAddR90";
            this.btnReAddR90.Size = new System.Drawing.Size(60, 60);
            this.btnReAddR90.TabIndex = 19;
            this.btnReAddR90.UseVisualStyleBackColor = true;
            // 
            // btnReAddL90
            // 
            this.btnReAddL90.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReAddL90.BackgroundImage")));
            this.btnReAddL90.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReAddL90.Location = new System.Drawing.Point(16, 6);
            this.btnReAddL90.Margin = new System.Windows.Forms.Padding(4);
            this.btnReAddL90.Name = "btnReAddL90";
            this.btnReAddL90.Size = new System.Drawing.Size(60, 60);
            this.btnReAddL90.TabIndex = 18;
            this.btnReAddL90.UseVisualStyleBackColor = true;
            // 
            // labReAddTitle
            // 
            this.labReAddTitle.AutoSize = true;
            this.labReAddTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labReAddTitle.Location = new System.Drawing.Point(22, 28);
            this.labReAddTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labReAddTitle.Name = "labReAddTitle";
            this.labReAddTitle.Size = new System.Drawing.Size(411, 61);
            this.labReAddTitle.TabIndex = 23;
            this.labReAddTitle.Text = "是否再次新增附图";
            // 
            // tpAddSimilar
            // 
            this.tpAddSimilar.Controls.Add(this.dgvSimilarRecList);
            this.tpAddSimilar.Controls.Add(this.btnSimilarReAdd);
            this.tpAddSimilar.Controls.Add(this.btnSimilarAddNew);
            this.tpAddSimilar.Controls.Add(this.btnSimilarGoMain);
            this.tpAddSimilar.Controls.Add(this.btnSimilarPrev);
            this.tpAddSimilar.Controls.Add(this.btnSimilarNext);
            this.tpAddSimilar.Controls.Add(this.labSimilarTitle);
            this.tpAddSimilar.Location = new System.Drawing.Point(4, 28);
            this.tpAddSimilar.Margin = new System.Windows.Forms.Padding(4);
            this.tpAddSimilar.Name = "tpAddSimilar";
            this.tpAddSimilar.Size = new System.Drawing.Size(1580, 986);
            this.tpAddSimilar.TabIndex = 8;
            this.tpAddSimilar.Text = "AddSimilar";
            this.tpAddSimilar.UseVisualStyleBackColor = true;
            // 
            // dgvSimilarRecList
            // 
            this.dgvSimilarRecList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSimilarRecList.Location = new System.Drawing.Point(69, 276);
            this.dgvSimilarRecList.Margin = new System.Windows.Forms.Padding(4);
            this.dgvSimilarRecList.MultiSelect = false;
            this.dgvSimilarRecList.Name = "dgvSimilarRecList";
            this.dgvSimilarRecList.ReadOnly = true;
            this.dgvSimilarRecList.RowTemplate.Height = 24;
            this.dgvSimilarRecList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSimilarRecList.Size = new System.Drawing.Size(1497, 471);
            this.dgvSimilarRecList.TabIndex = 157;
            // 
            // btnSimilarReAdd
            // 
            this.btnSimilarReAdd.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSimilarReAdd.Location = new System.Drawing.Point(729, 780);
            this.btnSimilarReAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnSimilarReAdd.Name = "btnSimilarReAdd";
            this.btnSimilarReAdd.Size = new System.Drawing.Size(195, 45);
            this.btnSimilarReAdd.TabIndex = 156;
            this.btnSimilarReAdd.Text = "是：新增同类题";
            this.btnSimilarReAdd.UseVisualStyleBackColor = true;
            // 
            // btnSimilarAddNew
            // 
            this.btnSimilarAddNew.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSimilarAddNew.Location = new System.Drawing.Point(844, 909);
            this.btnSimilarAddNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnSimilarAddNew.Name = "btnSimilarAddNew";
            this.btnSimilarAddNew.Size = new System.Drawing.Size(150, 45);
            this.btnSimilarAddNew.TabIndex = 155;
            this.btnSimilarAddNew.Text = "制作下一题";
            this.btnSimilarAddNew.UseVisualStyleBackColor = true;
            // 
            // btnSimilarGoMain
            // 
            this.btnSimilarGoMain.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSimilarGoMain.Location = new System.Drawing.Point(632, 909);
            this.btnSimilarGoMain.Margin = new System.Windows.Forms.Padding(4);
            this.btnSimilarGoMain.Name = "btnSimilarGoMain";
            this.btnSimilarGoMain.Size = new System.Drawing.Size(150, 45);
            this.btnSimilarGoMain.TabIndex = 154;
            this.btnSimilarGoMain.Text = "回到主画面";
            this.btnSimilarGoMain.UseVisualStyleBackColor = true;
            // 
            // btnSimilarPrev
            // 
            this.btnSimilarPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSimilarPrev.Location = new System.Drawing.Point(69, 909);
            this.btnSimilarPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnSimilarPrev.Name = "btnSimilarPrev";
            this.btnSimilarPrev.Size = new System.Drawing.Size(150, 45);
            this.btnSimilarPrev.TabIndex = 153;
            this.btnSimilarPrev.Text = "上一步";
            this.btnSimilarPrev.UseVisualStyleBackColor = true;
            // 
            // btnSimilarNext
            // 
            this.btnSimilarNext.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSimilarNext.Location = new System.Drawing.Point(1371, 909);
            this.btnSimilarNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnSimilarNext.Name = "btnSimilarNext";
            this.btnSimilarNext.Size = new System.Drawing.Size(195, 45);
            this.btnSimilarNext.TabIndex = 152;
            this.btnSimilarNext.Text = "否：下一步";
            this.btnSimilarNext.UseVisualStyleBackColor = true;
            // 
            // labSimilarTitle
            // 
            this.labSimilarTitle.AutoSize = true;
            this.labSimilarTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labSimilarTitle.Location = new System.Drawing.Point(26, 28);
            this.labSimilarTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labSimilarTitle.Name = "labSimilarTitle";
            this.labSimilarTitle.Size = new System.Drawing.Size(363, 61);
            this.labSimilarTitle.TabIndex = 151;
            this.labSimilarTitle.Text = "是否新增同类题";
            // 
            // tpAddNewWQ
            // 
            this.tpAddNewWQ.Controls.Add(this.btnNewWQAddNew);
            this.tpAddNewWQ.Controls.Add(this.btnNewWQGoMain);
            this.tpAddNewWQ.Controls.Add(this.btnNewWQPrev);
            this.tpAddNewWQ.Controls.Add(this.labNewWQ);
            this.tpAddNewWQ.Location = new System.Drawing.Point(4, 28);
            this.tpAddNewWQ.Margin = new System.Windows.Forms.Padding(4);
            this.tpAddNewWQ.Name = "tpAddNewWQ";
            this.tpAddNewWQ.Size = new System.Drawing.Size(1580, 986);
            this.tpAddNewWQ.TabIndex = 9;
            this.tpAddNewWQ.Text = "AddNewWQ";
            this.tpAddNewWQ.UseVisualStyleBackColor = true;
            // 
            // btnNewWQAddNew
            // 
            this.btnNewWQAddNew.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnNewWQAddNew.Location = new System.Drawing.Point(1418, 909);
            this.btnNewWQAddNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnNewWQAddNew.Name = "btnNewWQAddNew";
            this.btnNewWQAddNew.Size = new System.Drawing.Size(150, 45);
            this.btnNewWQAddNew.TabIndex = 159;
            this.btnNewWQAddNew.Text = "新增下一题";
            this.btnNewWQAddNew.UseVisualStyleBackColor = true;
            this.btnNewWQAddNew.Click += new System.EventHandler(this.btnNewWQAddNew_Click);
            // 
            // btnNewWQGoMain
            // 
            this.btnNewWQGoMain.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnNewWQGoMain.Location = new System.Drawing.Point(1239, 909);
            this.btnNewWQGoMain.Margin = new System.Windows.Forms.Padding(4);
            this.btnNewWQGoMain.Name = "btnNewWQGoMain";
            this.btnNewWQGoMain.Size = new System.Drawing.Size(150, 45);
            this.btnNewWQGoMain.TabIndex = 158;
            this.btnNewWQGoMain.Text = "回到主画面";
            this.btnNewWQGoMain.UseVisualStyleBackColor = true;
            this.btnNewWQGoMain.Click += new System.EventHandler(this.btnNewWQGoMain_Click);
            // 
            // btnNewWQPrev
            // 
            this.btnNewWQPrev.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnNewWQPrev.Location = new System.Drawing.Point(75, 909);
            this.btnNewWQPrev.Margin = new System.Windows.Forms.Padding(4);
            this.btnNewWQPrev.Name = "btnNewWQPrev";
            this.btnNewWQPrev.Size = new System.Drawing.Size(150, 45);
            this.btnNewWQPrev.TabIndex = 157;
            this.btnNewWQPrev.Text = "上一步";
            this.btnNewWQPrev.UseVisualStyleBackColor = true;
            this.btnNewWQPrev.Visible = false;
            // 
            // labNewWQ
            // 
            this.labNewWQ.AutoSize = true;
            this.labNewWQ.Font = new System.Drawing.Font("Microsoft JhengHei", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labNewWQ.Location = new System.Drawing.Point(46, 36);
            this.labNewWQ.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labNewWQ.Name = "labNewWQ";
            this.labNewWQ.Size = new System.Drawing.Size(459, 61);
            this.labNewWQ.TabIndex = 156;
            this.labNewWQ.Text = "是否新增下一题错题";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(2021, 1021);
            this.panel1.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel3.Location = new System.Drawing.Point(2, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(428, 1015);
            this.panel3.TabIndex = 3;
            // 
            // frmWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2025, 1023);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "错题本管理系统-引导模式";
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpWQStart.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tpWQPicLoad.ResumeLayout(false);
            this.tpWQPicLoad.PerformLayout();
            this.tpWQPicCrop.ResumeLayout(false);
            this.tpWQPicCrop.PerformLayout();
            this.panPicCropPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB_CropPreview)).EndInit();
            this.panPicCropToolbar.ResumeLayout(false);
            this.panPicCropToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarPicCropGrayLevel)).EndInit();
            this.tpWQPicEdit.ResumeLayout(false);
            this.tpWQPicEdit.PerformLayout();
            this.panPicEditToolbar.ResumeLayout(false);
            this.panPicEditToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarPicEditGrayLevel)).EndInit();
            this.panPicEditPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB_PicEditPreview)).EndInit();
            this.tpWQFieldSet.ResumeLayout(false);
            this.tpWQFieldSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxWQMastery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxWQImportance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarMastery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbarImportance)).EndInit();
            this.tpReAdd.ResumeLayout(false);
            this.tpReAdd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReAddRecList)).EndInit();
            this.panReAddPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pboxReAddPreview)).EndInit();
            this.panReAddToolbar.ResumeLayout(false);
            this.panReAddToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarReAddGrayLevel)).EndInit();
            this.tpAddSimilar.ResumeLayout(false);
            this.tpAddSimilar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSimilarRecList)).EndInit();
            this.tpAddNewWQ.ResumeLayout(false);
            this.tpAddNewWQ.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
