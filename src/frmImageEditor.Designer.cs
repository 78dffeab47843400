namespace DrariRen
{
    partial class frmImageEditor
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panToolbar = new System.Windows.Forms.Panel();
            this.chkErase = new System.Windows.Forms.CheckBox();
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnKeepColor = new System.Windows.Forms.Button();
            this.tbarGrayLevel = new System.Windows.Forms.TrackBar();
            this.btnGrayLevel = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.labZoomRate = new System.Windows.Forms.Label();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnFitWin = new System.Windows.Forms.Button();
            this.panPreview = new System.Windows.Forms.Panel();
            this.PB_Preview = new System.Windows.Forms.PictureBox();
            this.panBottom = new System.Windows.Forms.Panel();
            this.panExport = new System.Windows.Forms.Panel();
            this.labFileName = new System.Windows.Forms.Label();
            this.tboxFileName = new System.Windows.Forms.TextBox();
            this.chkLandscape = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarGrayLevel)).BeginInit();
            this.panPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_Preview)).BeginInit();
            this.panBottom.SuspendLayout();
            this.panExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // panToolbar
            // 
            this.panToolbar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panToolbar.Controls.Add(this.chkErase);
            this.panToolbar.Controls.Add(this.btnUndo);
            this.panToolbar.Controls.Add(this.btnKeepColor);
            this.panToolbar.Controls.Add(this.tbarGrayLevel);
            this.panToolbar.Controls.Add(this.btnGrayLevel);
            this.panToolbar.Controls.Add(this.btnZoomIn);
            this.panToolbar.Controls.Add(this.labZoomRate);
            this.panToolbar.Controls.Add(this.btnZoomOut);
            this.panToolbar.Controls.Add(this.btnFitWin);
            this.panToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panToolbar.Location = new System.Drawing.Point(0, 0);
            this.panToolbar.Name = "panToolbar";
            this.panToolbar.Size = new System.Drawing.Size(900, 60);
            this.panToolbar.TabIndex = 0;
            // 
            // chkErase
            // 
            this.chkErase.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkErase.BackgroundImage = global::DrariRen.Properties.Resources.icoEraser2_20x20.ToBitmap();
            this.chkErase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.chkErase.Checked = true;
            this.chkErase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkErase.Location = new System.Drawing.Point(8, 4);
            this.chkErase.Name = "chkErase";
            this.chkErase.Size = new System.Drawing.Size(50, 50);
            this.chkErase.TabIndex = 0;
            this.chkErase.Text = "Erase";
            this.chkErase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkErase.UseVisualStyleBackColor = true;
            this.chkErase.CheckedChanged += new System.EventHandler(this.chkErase_CheckedChanged);
            // 
            // btnUndo
            // 
            this.btnUndo.BackgroundImage = global::DrariRen.Properties.Resources.Undo;
            this.btnUndo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnUndo.Location = new System.Drawing.Point(64, 4);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(50, 50);
            this.btnUndo.TabIndex = 1;
            this.btnUndo.Text = "Undo";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnKeepColor
            // 
            this.btnKeepColor.BackgroundImage = global::DrariRen.Properties.Resources.FilterColor_48x48_normal;
            this.btnKeepColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnKeepColor.Location = new System.Drawing.Point(130, 4);
            this.btnKeepColor.Name = "btnKeepColor";
            this.btnKeepColor.Size = new System.Drawing.Size(50, 50);
            this.btnKeepColor.TabIndex = 2;
            this.btnKeepColor.Text = "Color";
            this.btnKeepColor.UseVisualStyleBackColor = true;
            this.btnKeepColor.Click += new System.EventHandler(this.btnKeepColor_Click);
            // 
            // tbarGrayLevel
            // 
            this.tbarGrayLevel.AutoSize = false;
            this.tbarGrayLevel.Location = new System.Drawing.Point(196, 14);
            this.tbarGrayLevel.Maximum = 2;
            this.tbarGrayLevel.Name = "tbarGrayLevel";
            this.tbarGrayLevel.Size = new System.Drawing.Size(120, 32);
            this.tbarGrayLevel.TabIndex = 3;
            this.tbarGrayLevel.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // btnGrayLevel
            // 
            this.btnGrayLevel.BackgroundImage = global::DrariRen.Properties.Resources.cleaning;
            this.btnGrayLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnGrayLevel.Location = new System.Drawing.Point(320, 4);
            this.btnGrayLevel.Name = "btnGrayLevel";
            this.btnGrayLevel.Size = new System.Drawing.Size(50, 50);
            this.btnGrayLevel.TabIndex = 4;
            this.btnGrayLevel.Text = "Gray";
            this.btnGrayLevel.UseVisualStyleBackColor = true;
            this.btnGrayLevel.Click += new System.EventHandler(this.btnGrayLevel_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomIn_48x48_normal;
            this.btnZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnZoomIn.Location = new System.Drawing.Point(390, 4);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(50, 50);
            this.btnZoomIn.TabIndex = 5;
            this.btnZoomIn.Text = "+";
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // labZoomRate
            // 
            this.labZoomRate.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold);
            this.labZoomRate.Location = new System.Drawing.Point(442, 16);
            this.labZoomRate.Name = "labZoomRate";
            this.labZoomRate.Size = new System.Drawing.Size(40, 28);
            this.labZoomRate.TabIndex = 6;
            this.labZoomRate.Text = "1x";
            this.labZoomRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.BackgroundImage = global::DrariRen.Properties.Resources.ic_ZoomOut_48x48_normal;
            this.btnZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnZoomOut.Enabled = false;
            this.btnZoomOut.Location = new System.Drawing.Point(484, 4);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(50, 50);
            this.btnZoomOut.TabIndex = 7;
            this.btnZoomOut.Text = "-";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnFitWin
            // 
            this.btnFitWin.BackgroundImage = global::DrariRen.Properties.Resources.ic_FitWindow_48x48_normal;
            this.btnFitWin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFitWin.Location = new System.Drawing.Point(540, 4);
            this.btnFitWin.Name = "btnFitWin";
            this.btnFitWin.Size = new System.Drawing.Size(50, 50);
            this.btnFitWin.TabIndex = 8;
            this.btnFitWin.Text = "Fit";
            this.btnFitWin.UseVisualStyleBackColor = true;
            this.btnFitWin.Click += new System.EventHandler(this.btnFitWin_Click);
            // 
            // panPreview
            // 
            this.panPreview.AutoScroll = true;
            this.panPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panPreview.Controls.Add(this.PB_Preview);
            this.panPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPreview.Location = new System.Drawing.Point(0, 60);
            this.panPreview.Name = "panPreview";
            this.panPreview.Size = new System.Drawing.Size(900, 580);
            this.panPreview.TabIndex = 1;
            // 
            // PB_Preview
            // 
            this.PB_Preview.Cursor = System.Windows.Forms.Cursors.Cross;
            this.PB_Preview.Location = new System.Drawing.Point(0, 0);
            this.PB_Preview.Name = "PB_Preview";
            this.PB_Preview.Size = new System.Drawing.Size(896, 576);
            this.PB_Preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PB_Preview.TabIndex = 0;
            this.PB_Preview.TabStop = false;
            this.PB_Preview.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_Preview_Paint);
            this.PB_Preview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_Preview_MouseDown);
            this.PB_Preview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_Preview_MouseMove);
            this.PB_Preview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PB_Preview_MouseUp);
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.panExport);
            this.panBottom.Controls.Add(this.btnOK);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 640);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(900, 50);
            this.panBottom.TabIndex = 2;
            // 
            // panExport
            // 
            this.panExport.Controls.Add(this.labFileName);
            this.panExport.Controls.Add(this.tboxFileName);
            this.panExport.Controls.Add(this.chkLandscape);
            this.panExport.Location = new System.Drawing.Point(0, 0);
            this.panExport.Name = "panExport";
            this.panExport.Size = new System.Drawing.Size(560, 50);
            this.panExport.TabIndex = 0;
            // 
            // labFileName
            // 
            this.labFileName.Location = new System.Drawing.Point(8, 14);
            this.labFileName.Name = "labFileName";
            this.labFileName.Size = new System.Drawing.Size(80, 24);
            this.labFileName.TabIndex = 0;
            this.labFileName.Text = "File name";
            // 
            // tboxFileName
            // 
            this.tboxFileName.Location = new System.Drawing.Point(90, 12);
            this.tboxFileName.Name = "tboxFileName";
            this.tboxFileName.Size = new System.Drawing.Size(300, 24);
            this.tboxFileName.TabIndex = 1;
            // 
            // chkLandscape
            // 
            this.chkLandscape.Location = new System.Drawing.Point(410, 12);
            this.chkLandscape.Name = "chkLandscape";
            this.chkLandscape.Size = new System.Drawing.Size(140, 24);
            this.chkLandscape.TabIndex = 2;
            this.chkLandscape.Text = "Landscape";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(680, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 34);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(790, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmImageEditor
            // 
            this.ClientSize = new System.Drawing.Size(900, 690);
            this.Controls.Add(this.panPreview);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.panToolbar);
            this.Name = "frmImageEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbarGrayLevel)).EndInit();
            this.panPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB_Preview)).EndInit();
            this.panBottom.ResumeLayout(false);
            this.panExport.ResumeLayout(false);
            this.panExport.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panToolbar;
        private System.Windows.Forms.CheckBox chkErase;
        private System.Windows.Forms.Button btnUndo;
        private System.Windows.Forms.Button btnKeepColor;
        private System.Windows.Forms.TrackBar tbarGrayLevel;
        private System.Windows.Forms.Button btnGrayLevel;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Label labZoomRate;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnFitWin;
        private System.Windows.Forms.Panel panPreview;
        private System.Windows.Forms.PictureBox PB_Preview;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Panel panExport;
        private System.Windows.Forms.Label labFileName;
        private System.Windows.Forms.TextBox tboxFileName;
        private System.Windows.Forms.CheckBox chkLandscape;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
