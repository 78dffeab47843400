using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The output profile dialog. No control is wired to tsmOutputSetting_Click, so it holds only
    /// what its caller compiles against.
    /// </summary>
    public class frmOutputProfileSet : Form
    {
        public frmOutputProfileSet(FormMain f)
        {
        }
    }
}
