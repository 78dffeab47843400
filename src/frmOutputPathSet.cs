using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The output folder dialog. No control is wired to tsmSavePathSetting_Click, so it holds only
    /// what its caller compiles against.
    /// </summary>
    public class frmOutputPathSet : Form
    {
        public frmOutputPathSet(FormMain f)
        {
        }
    }
}
