using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The export setting dialog. The code only declares a field of this type
    /// (frmSearchResult.frmExportSettingDialog) and never opens it.
    /// </summary>
    public class frmExportSetting : Form
    {
    }
}
