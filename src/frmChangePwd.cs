using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The password change dialog. No control reaches it (btnUser is hidden), so it holds only what
    /// its caller compiles against.
    /// </summary>
    public class frmChangePwd : Form
    {
        public frmChangePwd(FormMain f)
        {
        }

        public void SetUserInfo(string szAccount, string szPassword)
        {
        }
    }
}
