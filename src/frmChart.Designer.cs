namespace DrariRen
{
    partial class frmChart
    {
        private System.Windows.Forms.PictureBox pboxChart;

        private void InitializeComponent()
        {
            this.pboxChart = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pboxChart
            // 
            this.pboxChart.BackColor = System.Drawing.Color.White;
            this.pboxChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pboxChart.Paint += new System.Windows.Forms.PaintEventHandler(this.pboxChart_Paint);
            // 
            // frmChart
            // 
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.pboxChart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Questions by subject";
            this.ResumeLayout(false);
        }
    }
}
