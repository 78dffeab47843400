namespace DrariRen
{
    partial class FormGenie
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
            this.labSpeakText = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.timerSave = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labSpeakText
            // 
            this.labSpeakText.BackColor = System.Drawing.Color.LightYellow;
            this.labSpeakText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labSpeakText.Font = new System.Drawing.Font("Microsoft JhengHei", 11F, System.Drawing.FontStyle.Bold);
            this.labSpeakText.Location = new System.Drawing.Point(10, 10);
            this.labSpeakText.Name = "labSpeakText";
            this.labSpeakText.Padding = new System.Windows.Forms.Padding(6);
            this.labSpeakText.Size = new System.Drawing.Size(360, 110);
            this.labSpeakText.TabIndex = 0;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(160, 130);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(100, 32);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(270, 130);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 32);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // timerSave
            // 
            this.timerSave.Interval = 200;
            this.timerSave.Tick += new System.EventHandler(this.timerSave_Tick);
            // 
            // FormGenie
            // 
            this.ClientSize = new System.Drawing.Size(380, 172);
            this.Controls.Add(this.labSpeakText);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormGenie";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGenie_FormClosing);
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Label labSpeakText;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Timer timerSave;
    }
}
