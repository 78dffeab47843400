using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// Bar chart of the recorded questions (WQ) counted by subject. It is opened without
    /// arguments, so it reads the database of the open main window. The bars are drawn here,
    /// because Mono's DataVisualization chart control is not implemented.
    /// </summary>
    public partial class frmChart : Form
    {
        private DataTable dtCount;

        public frmChart()
        {
            InitializeComponent();
            FormMain _F1 = Application.OpenForms.OfType<FormMain>().First();
            dtCount = _F1.GetDataTable(_F1.m_szDBPath, "Select Subject, count(*) From " + _F1.TableNameWQ + " Group By Subject ;");
        }

        private void pboxChart_Paint(object sender, PaintEventArgs e)
        {
            if (dtCount.Rows.Count <= 0)
            {
                return;
            }
            int nMax = 1;
            for (int i = 0; i < dtCount.Rows.Count; i++)
            {
                nMax = Math.Max(nMax, Convert.ToInt32(dtCount.Rows[i][1]));
            }
            int nSlot = pboxChart.ClientSize.Width / dtCount.Rows.Count;
            int nBottom = pboxChart.ClientSize.Height - 30;
            e.Graphics.DrawLine(Pens.Black, 0, nBottom, pboxChart.ClientSize.Width, nBottom);
            for (int i = 0; i < dtCount.Rows.Count; i++)
            {
                int nCount = Convert.ToInt32(dtCount.Rows[i][1]);
                int nHeight = (nBottom - 30) * nCount / nMax;
                Rectangle rcBar = new Rectangle(i * nSlot + nSlot / 4, nBottom - nHeight, nSlot / 2, nHeight);
                e.Graphics.FillRectangle(Brushes.SteelBlue, rcBar);
                e.Graphics.DrawString(nCount.ToString(), Font, Brushes.Black, rcBar.X, rcBar.Y - 18);
                e.Graphics.DrawString(dtCount.Rows[i][0].ToString(), Font, Brushes.Black, rcBar.X, nBottom + 6);
            }
        }
    }
}
