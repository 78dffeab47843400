namespace DrariRen
{
    partial class frmSubjectSet
    {
        private System.Windows.Forms.Label labGrade;
        private System.Windows.Forms.Label labSubject;
        private System.Windows.Forms.Label labTopic;
        private System.Windows.Forms.Label labConcept;
        private System.Windows.Forms.Label labConceptText;
        private System.Windows.Forms.TextBox tboxGrade;
        private System.Windows.Forms.TextBox tboxSubject;
        private System.Windows.Forms.TextBox tboxTopic;
        private System.Windows.Forms.TextBox tboxConcept;
        private System.Windows.Forms.TextBox tboxConceptText;
        private System.Windows.Forms.Button btnSubjectAdd;
        private System.Windows.Forms.Button btnSubjectDel;
        private System.Windows.Forms.Button btnConceptAdd;
        private System.Windows.Forms.Button btnConceptDel;
        private System.Windows.Forms.ListBox lboxSubject;
        private System.Windows.Forms.ListBox lboxConcept;

        private void InitializeComponent()
        {
            this.labGrade = new System.Windows.Forms.Label();
            this.labSubject = new System.Windows.Forms.Label();
            this.labTopic = new System.Windows.Forms.Label();
            this.labConcept = new System.Windows.Forms.Label();
            this.labConceptText = new System.Windows.Forms.Label();
            this.tboxGrade = new System.Windows.Forms.TextBox();
            this.tboxSubject = new System.Windows.Forms.TextBox();
            this.tboxTopic = new System.Windows.Forms.TextBox();
            this.tboxConcept = new System.Windows.Forms.TextBox();
            this.tboxConceptText = new System.Windows.Forms.TextBox();
            this.btnSubjectAdd = new System.Windows.Forms.Button();
            this.btnSubjectDel = new System.Windows.Forms.Button();
            this.btnConceptAdd = new System.Windows.Forms.Button();
            this.btnConceptDel = new System.Windows.Forms.Button();
            this.lboxSubject = new System.Windows.Forms.ListBox();
            this.lboxConcept = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // left: grades and subjects
            // 
            this.labGrade.Location = new System.Drawing.Point(12, 15);
            this.labGrade.Size = new System.Drawing.Size(60, 20);
            this.labGrade.Text = "Grade";
            this.tboxGrade.Location = new System.Drawing.Point(75, 12);
            this.tboxGrade.Size = new System.Drawing.Size(160, 22);
            this.labSubject.Location = new System.Drawing.Point(12, 43);
            this.labSubject.Size = new System.Drawing.Size(60, 20);
            this.labSubject.Text = "Subject";
            this.tboxSubject.Location = new System.Drawing.Point(75, 40);
            this.tboxSubject.Size = new System.Drawing.Size(160, 22);
            this.btnSubjectAdd.Location = new System.Drawing.Point(75, 96);
            this.btnSubjectAdd.Size = new System.Drawing.Size(75, 25);
            this.btnSubjectAdd.Text = "Add";
            this.btnSubjectAdd.Click += new System.EventHandler(this.btnSubjectAdd_Click);
            this.btnSubjectDel.Location = new System.Drawing.Point(160, 96);
            this.btnSubjectDel.Size = new System.Drawing.Size(75, 25);
            this.btnSubjectDel.Text = "Delete";
            this.btnSubjectDel.Click += new System.EventHandler(this.btnSubjectDel_Click);
            this.lboxSubject.Location = new System.Drawing.Point(12, 130);
            this.lboxSubject.Size = new System.Drawing.Size(223, 220);
            this.lboxSubject.SelectedIndexChanged += new System.EventHandler(this.lboxSubject_SelectedIndexChanged);
            // 
            // right: topics and concepts of the chosen subject
            // 
            this.labTopic.Location = new System.Drawing.Point(255, 15);
            this.labTopic.Size = new System.Drawing.Size(60, 20);
            this.labTopic.Text = "Topic";
            this.tboxTopic.Location = new System.Drawing.Point(318, 12);
            this.tboxTopic.Size = new System.Drawing.Size(190, 22);
            this.labConcept.Location = new System.Drawing.Point(255, 43);
            this.labConcept.Size = new System.Drawing.Size(60, 20);
            this.labConcept.Text = "Concept";
            this.tboxConcept.Location = new System.Drawing.Point(318, 40);
            this.tboxConcept.Size = new System.Drawing.Size(190, 22);
            this.labConceptText.Location = new System.Drawing.Point(255, 71);
            this.labConceptText.Size = new System.Drawing.Size(60, 20);
            this.labConceptText.Text = "Text";
            this.tboxConceptText.Location = new System.Drawing.Point(318, 68);
            this.tboxConceptText.Size = new System.Drawing.Size(190, 22);
            this.btnConceptAdd.Location = new System.Drawing.Point(318, 96);
            this.btnConceptAdd.Size = new System.Drawing.Size(75, 25);
            this.btnConceptAdd.Text = "Add";
            this.btnConceptAdd.Click += new System.EventHandler(this.btnConceptAdd_Click);
            this.btnConceptDel.Location = new System.Drawing.Point(403, 96);
            this.btnConceptDel.Size = new System.Drawing.Size(75, 25);
            this.btnConceptDel.Text = "Delete";
            this.btnConceptDel.Click += new System.EventHandler(this.btnConceptDel_Click);
            this.lboxConcept.Location = new System.Drawing.Point(255, 130);
            this.lboxConcept.Size = new System.Drawing.Size(253, 220);
            // 
            // frmSubjectSet
            // 
            this.ClientSize = new System.Drawing.Size(520, 362);
            this.Controls.Add(this.labGrade);
            this.Controls.Add(this.tboxGrade);
            this.Controls.Add(this.labSubject);
            this.Controls.Add(this.tboxSubject);
            this.Controls.Add(this.btnSubjectAdd);
            this.Controls.Add(this.btnSubjectDel);
            this.Controls.Add(this.lboxSubject);
            this.Controls.Add(this.labTopic);
            this.Controls.Add(this.tboxTopic);
            this.Controls.Add(this.labConcept);
            this.Controls.Add(this.tboxConcept);
            this.Controls.Add(this.labConceptText);
            this.Controls.Add(this.tboxConceptText);
            this.Controls.Add(this.btnConceptAdd);
            this.Controls.Add(this.btnConceptDel);
            this.Controls.Add(this.lboxConcept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSubjectSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grades and subjects";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSubjectSet_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
