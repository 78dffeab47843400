using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The user manager dialog. No control reaches it (btnUser is hidden), so it holds only what
    /// its caller compiles against.
    /// </summary>
    public class frmUserMgr : Form
    {
    }
}
