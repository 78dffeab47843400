namespace DrariRen
{
    partial class frmKindReasonSet
    {
        private System.Windows.Forms.Label labKind;
        private System.Windows.Forms.Label labReason;
        private System.Windows.Forms.TextBox tboxKind;
        private System.Windows.Forms.TextBox tboxReason;
        private System.Windows.Forms.Button btnKindAdd;
        private System.Windows.Forms.Button btnKindDel;
        private System.Windows.Forms.Button btnReasonAdd;
        private System.Windows.Forms.Button btnReasonDel;
        private System.Windows.Forms.ListBox lboxKind;
        private System.Windows.Forms.ListBox lboxReason;

        private void InitializeComponent()
        {
            this.labKind = new System.Windows.Forms.Label();
            this.labReason = new System.Windows.Forms.Label();
            this.tboxKind = new System.Windows.Forms.TextBox();
            this.tboxReason = new System.Windows.Forms.TextBox();
            this.btnKindAdd = new System.Windows.Forms.Button();
            this.btnKindDel = new System.Windows.Forms.Button();
            this.btnReasonAdd = new System.Windows.Forms.Button();
            this.btnReasonDel = new System.Windows.Forms.Button();
            this.lboxKind = new System.Windows.Forms.ListBox();
            this.lboxReason = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // left: kinds
            // 
            this.labKind.Location = new System.Drawing.Point(12, 12);
            this.labKind.Size = new System.Drawing.Size(200, 20);
            this.labKind.Text = "Kind";
            this.tboxKind.Location = new System.Drawing.Point(12, 35);
            this.tboxKind.Size = new System.Drawing.Size(200, 22);
            this.btnKindAdd.Location = new System.Drawing.Point(12, 63);
            this.btnKindAdd.Size = new System.Drawing.Size(95, 25);
            this.btnKindAdd.Text = "Add";
            this.btnKindAdd.Click += new System.EventHandler(this.btnKindAdd_Click);
            this.btnKindDel.Location = new System.Drawing.Point(117, 63);
            this.btnKindDel.Size = new System.Drawing.Size(95, 25);
            this.btnKindDel.Text = "Delete";
            this.btnKindDel.Click += new System.EventHandler(this.btnKindDel_Click);
            this.lboxKind.Location = new System.Drawing.Point(12, 96);
            this.lboxKind.Size = new System.Drawing.Size(200, 230);
            // 
            // right: reasons
            // 
            this.labReason.Location = new System.Drawing.Point(232, 12);
            this.labReason.Size = new System.Drawing.Size(200, 20);
            this.labReason.Text = "Reason";
            this.tboxReason.Location = new System.Drawing.Point(232, 35);
            this.tboxReason.Size = new System.Drawing.Size(200, 22);
            this.btnReasonAdd.Location = new System.Drawing.Point(232, 63);
            this.btnReasonAdd.Size = new System.Drawing.Size(95, 25);
            this.btnReasonAdd.Text = "Add";
            this.btnReasonAdd.Click += new System.EventHandler(this.btnReasonAdd_Click);
            this.btnReasonDel.Location = new System.Drawing.Point(337, 63);
            this.btnReasonDel.Size = new System.Drawing.Size(95, 25);
            this.btnReasonDel.Text = "Delete";
            this.btnReasonDel.Click += new System.EventHandler(this.btnReasonDel_Click);
            this.lboxReason.Location = new System.Drawing.Point(232, 96);
            this.lboxReason.Size = new System.Drawing.Size(200, 230);
            // 
            // frmKindReasonSet
            // 
            this.ClientSize = new System.Drawing.Size(444, 338);
            this.Controls.Add(this.labKind);
            this.Controls.Add(this.tboxKind);
            this.Controls.Add(this.btnKindAdd);
            this.Controls.Add(this.btnKindDel);
            this.Controls.Add(this.lboxKind);
            this.Controls.Add(this.labReason);
            this.Controls.Add(this.tboxReason);
            this.Controls.Add(this.btnReasonAdd);
            this.Controls.Add(this.btnReasonDel);
            this.Controls.Add(this.lboxReason);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmKindReasonSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kinds and reasons";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmKindReasonSet_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
