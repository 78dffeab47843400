using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The user sign-in dialog. No control reaches it (btnUser is hidden and the login at start is
    /// off), so it holds only what its callers compile against.
    /// </summary>
    public class frmLogin : Form
    {
        public frmLogin(FormMain f)
        {
        }
    }
}
