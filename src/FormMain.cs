/*
 * Runs the main window of a picture-scanning program. The constructor deals with other running
 * instances and the culture, then registers USB notifications. Load sets up storage, language and
 * settings, disables the image tools and creates the device callbacks. Pictures arrive in two
 * ways: by copying chosen files into the temporary folder, or by a device scan that sends its
 * images back through the stored callbacks. Before either path starts, an unsaved crop in
 * PB_CropPicture (shown while fUIStyle is 1) must be saved, dropped or the action cancelled;
 * closing asks the same, then offers to delete the temporary copies and shuts down the database,
 * device and upload helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Configuration;
using System.Data.SQLite;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Drawing;
using NPOI.HSSF.UserModel;
using System.Data.Common;

namespace DrariRen
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Joined with literal backslashes, unlike the Path.Combine fields below, which also end
        /// with the platform separator so a file name can be added by plain concatenation.
        /// </summary>
        public String m_szDBPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Belmeza"
                                    + "\\DrariRen";
        public string m_szSavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Belmeza", "DrariRen") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Receives the copies of imported pictures; on close, if the user agrees, the files
        /// directly inside it are deleted.
        /// </summary>
        public string m_szTmpPath = Path.Combine(Path.GetTempPath(), "Belmeza", "DrariRen") + Path.DirectorySeparatorChar;
        // Mono on Linux has no shared documents folder (empty); the user's documents stand in.
        public String m_szDocPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is var szDocs && szDocs != "" ? szDocs
                                    : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Belmeza", "DrariRen") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Start folder of the open-file dialog in btnLoadPic_Click.
        /// </summary>
        public string m_szScanFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Belmeza", "DrariRen", "ScanFile") + Path.DirectorySeparatorChar;
        /// <summary>
        /// The three folders below sit beside the running assembly; both output fields point at the
        /// same folder.
        /// </summary>
        private String PicPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\res\\";
        private String OutputPathWord = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\output\\";
        private String OutputPathScanPic = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\output\\";

        /// <summary>
        /// Full paths of the temporary copies, appended in import order; RefreshScanList is called
        /// after each batch is added.
        /// </summary>
        private List<string> m_arScanList = new List<string>();
        public string m_szINIPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Belmeza"
                                    + "\\DrariRen\\Setting.ini";

        /// <summary>
        /// Shared by all instances; every user-facing message and title in this form is looked up
        /// here by key.
        /// </summary>
        public static ResourceManager m_ResLang = new ResourceManager("DrariRen.ResLang", typeof(FormMain).Assembly);

        private int m_nZoomRatio = 1;
        private bool m_bWizardDlg;
        private frmWizard m_frmWizardWindow;
        public frmImageEditor m_frmImageEditorWindow;
        private SQLiteConnection m_SqlConn;
        private DBConnecter m_DBConnecter;

        private DataTable m_DataTable;
        /// <summary>
        /// Passed to each device call shown here; it starts as IntPtr.Zero.
        /// </summary>
        public IntPtr m_hAviScanHnd = IntPtr.Zero;
        /// <summary>
        /// Edited field by field in btnScan_Click, then copied into unmanaged memory for the device
        /// call.
        /// </summary>
        public ST_SCAN_PROPERTY m_stScanProperty;

        private ST_DEVICE_CAPABILITY m_stDeviceCap;
        private ST_DEVICE_EXT_CAPABILITY m_stDeviceExtCap;
        private ST_TWAIN_CAPABILITY m_stTwainCap;
        private List<ST_DEVICE_INFO> m_listActiveDeviceInfo = new List<ST_DEVICE_INFO>();

        public Boolean m_bSerialNum = true;
        private IntPtr m_enaButtonType = IntPtr.Zero;

        /// <summary>
        /// The three callback delegates are held in fields so the garbage collector cannot collect
        /// them while native code still holds pointers to them.
        /// </summary>
        public DeviceWrapper.AVISP_NOTIFY_CALLBACK m_CBNotify;
        private DeviceWrapper.AVISP_EVENT_NOTIFY_CALLBACK m_CBEvent;
        private DeviceWrapper.AVISP_SCAN_STATUS_CALLBACK m_CBStatus;

        public ToolStripMenuItem[] tsmRtbMenu = new ToolStripMenuItem[3];
        private ToolStripMenuItem[] tsmUserMenu = new ToolStripMenuItem[3];
        private ToolStripItem[] tsmSaveMenu = new ToolStripItem[1];
        private ToolStripItem[] tsmSettingMenu = new ToolStripItem[2];
        private ToolStripItem[] tsmScanPicMenu = new ToolStripItem[1];

        public int m_nCurrentDevice;
        public string m_szCurrentDevice;
        private Point startpoint;
        private Point endpoint;
        private Control _ctrl;
        private bool StarMousedown;
        private Point StarStartpoint;
        private Point StarEndpoint;
        private Bitmap bmsave;
        private Graphics g, gform;
        public double ImgRatioW;
        public double ImgRatioH;
        private object oFilePath;
        private ContextMenuStrip ctmsRtbMenu;
        private ContextMenuStrip ctmsUserMenu;
        private ContextMenuStrip ctmsSaveMenu;
        private ContextMenuStrip ctmsSettingMenu;
        private ContextMenuStrip ctmsScanPicMenu;
        public string TableNameWQ = "WQ";
        public string TabNameSubject = "SubjectTab";
        public string TabNameConcept = "ConceptTab";
        public string TabNameAttach = "WQAttach";
        public string TabNameAnswer = "WQAnswer";
        public string TabNameConceptList = "WQConcept";
        public string TabNameSimilar = "WQSimilar";
        public string TabNameKind = "KindTab";
        public string TabNameReason = "ReasonTab";
        /// <summary>
        /// Overwritten in the constructor: "zh-TW" culture gives "Taiwan", any other culture gives
        /// "China".
        /// </summary>
        public string fCurrNation = "China";
        private string fCurrConceptPic = "";
        /// <summary>
        /// While false, Load hides the user button and label and signs in as "admin" with no login
        /// dialog.
        /// </summary>
        private bool fShowLoginAtStart = false;
        private DataTable dtGrade = new DataTable();
        private DataTable dtSubject = new DataTable();
        private DataTable dtSubjectID = new DataTable();
        private DataTable dtTopic = new DataTable();
        private DataTable dtConcept = new DataTable();
        private DataTable dtKind = new DataTable();
        private DataTable dtReason = new DataTable();

        public SQLiteConnection sqlite_conn;
        public SQLiteCommand sqlite_cmd;
        private DateTime m_SavePicDT;
        public string[] m_arGeniePath = new string[3];
        private bool fSQLQuerying = false;
        public bool bDeviceOnline = false;
        public bool m_bBtnEnable = true;
        private string[] m_expfiles = new string[4];
        public PictureBox pboxPreviewKeepColor = new PictureBox();
        private RatingBar m_rbarImportant;
        private RatingBar m_rbarMastery;
        private FormGenie frmGenie;

        public bool m_bGenieDlg = false;
        public int m_nGenieID;
        private int fFlashButton = 0;
        private int fFlashType = 0;

        public int m_nAddtoMode = 0;
        public int m_nAddPictoIdx;
        public int m_nReadImgCnt = 0;

        public UploadConnector m_UploadConnector;

        PictureBox[] tmask = new PictureBox[20];

        /// <summary>
        /// One slot per output item, sized by MAX_OUTPUT_COUNT.
        /// </summary>
        public String[] CurrOutputWQID = new String[MAX_OUTPUT_COUNT];

        private int fZKeyDown = 0;

        /// <summary>
        /// 1 means the crop view is active; loading or scanning checks it for an unsaved crop, then
        /// sets it back to 0 and calls SwitchUIProportion.
        /// </summary>
        public int fUIStyle = 0;
        public UserRect URect;

        private List<string> SearchRecordList = new List<string>();

        private bool fSetPicturebox = false;

        /// <summary>
        /// Serial numbers for the attachment, answer, concept and similar lists, each starting at
        /// 1.
        /// </summary>
        private int fCurrAttachSNo = 1;
        private int fCurrAnswerSNo = 1;
        private int fCurrConceptSNo = 1;
        private int fCurrSimilarSNo = 1;

        private frmSearchResult frmSearchResultWindow;
        private bool m_bZoomInBtn = true;
        private bool m_bZoomOutBtn;
        /// <summary>
        /// Zero means no value is handed back through AviSP_ECOControl when the form closes.
        /// </summary>
        private int m_nDeviceSleep = 0;
        /// <summary>
        /// Eleven table names in alphabetical order; OutputProfile and WQReview are not among the
        /// TabName fields above.
        /// </summary>
        public string[] TABLE_VERSION = new string[] {"ConceptTab","KindTab",
                    "OutputProfile","ReasonTab",
                    "SubjectTab","WQ","WQAnswer",
                    "WQAttach","WQConcept",
                    "WQReview","WQSimilar"};

        private IContainer components;
        private Panel panel1;
        private Button btnDelete;
        private Button btnR90;
        private Button btnL90;
        private Button btnScan;
        private ListView lvScanList;
        private Panel panMain;
        private Button btnExport;
        private ImageList imageList1;
        private Panel panScanPreview;
        private ImageList imageList2;
        private ToolTip toolTip1;
        private Button btnKeepColor;
        private Button btnUser;
        private Button btnSaveMenu;
        private Button btnZoomOut;
        private Button btnZoomIn;
        private Button btnFitWin;
        private Label lbZoomRatio;
        private ComboBox cboxSearchList;
        private Button btnSearch;
        private Button btnSetting;
        private TextBox tboxSearch;
        private Button btnLoadPic;
        private Button btnChart;
        private Button btnWizard;
        public PictureBox PB_Main;
        private RichTextBox rtboxPictureTag;
        private Button btnCropPictureSave;
        private Button btnRecordReset;
        private DateTimePicker dateTimePicker1;
        private ComboBox cboxWQSource;
        private TrackBar tbarImportance;
        private Label labImportance;
        private TrackBar tbarMastery;
        private Label labMastery;
        private Panel panCropPicture;
        public ComboBox COMBO_DEVICE_LIST;
        public CheckBox ckboxKeepColor;
        public Label labUser;
        private CheckBox CB_PicCropGrayLevel;
        private TrackBar tbarPicCropGrayLevel;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Button btnPullWQMenu;
        private TabPage tabpWQ;
        private Panel panel9;
        private ComboBox cboxWQKind;
        private ComboBox cboxWQReason;
        private Button btnWQQuery;
        private ComboBox cboxWQType;
        private TabPage tabPage1;
        private Panel panel7;
        private Panel panel6;
        private Button btnWQAttachAdd;
        private Button btnWQAttachDel;
        private PictureBox pictureBox2;
        private Panel panel5;
        private Button btnAddWQAttach;
        private DataGridView dgvAttachList;
        private TabPage tabPage2;
        private Panel panel8;
        private Panel panel10;
        private RichTextBox rtboxAnswerText1;
        private Panel panel12;
        private Button btnAnswerPic1Add;
        private Button btnAnswerPic1Del;
        private PictureBox pictureBox3;
        private Panel panel11;
        private DataGridView dgvAnswerList;
        private Button btnAddAnswer;
        private TabPage tabPage3;
        private Panel panel13;
        private Panel panel14;
        private Panel panel15;
        private Button btnConceptPicAdd;
        private Button btnConceptPicDel;
        private PictureBox pictureBox5;
        private RichTextBox rtboxConceptText;
        private Panel panel16;
        private DataGridView dgvConceptList;
        private Button btnConceptAdd;
        private TabPage tabPage4;
        private DataGridView dgvSimilarList;
        private Button btnAddSimilar;
        private Button btnCropPictureDel;
        private Button btnCropPictureAdd;
        private PictureBox pictureBox1;
        private Panel panel17;
        private Panel panel18;
        private Panel panel19;
        private Panel panel20;
        public CheckBox chkboxCrop;
        public System.Windows.Forms.Timer timer1;
        private ComboBox cboxWQConcept;
        public PictureBox PB_CropPicture;
        public TabControl tabControlWQ;
        public PictureBox PB_WQAttach;
        public PictureBox PB_AnswerPic;
        public PictureBox PB_ConceptPic;
        public ComboBox cboxSubject;
        public ComboBox cboxGrade;
        public ComboBox cboxWQTopic;
        private Button btnCropPictureEdit;
        private Button btnWQAttachEdit;
        private Button btnAnswerPic1Edit;
        private Button btnConceptPicEdit;
        private Label labToolSec4;
        private Label labToolSec3;
        private Label labToolSec2;
        private Label labToolSec1;
        private ToolStrip toolStrip1;
        private ToolStripButton TSB_Wizard;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton TSB_LoadPic;
        private ToolStripButton TSB_Scan;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton TSB_L90;
        private ToolStripButton TSB_R90;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton TSB_ZoomIn;
        private ToolStripLabel LSB_ZoomRatio;
        private ToolStripButton TSB_ZoomOut;
        private ToolStripButton TSB_FitWin;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton TSB_Delete;
        private ToolStripSeparator toolStripSeparator5;
        public ToolStripButton TSCB_Crop;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripDropDownButton TSDDB_Setting;
        private ToolStripMenuItem Setting_TSMI_About;
        private ToolStripMenuItem Setting_TSMI_Subject;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton TSB_ExportEntire;
        private ToolStripDropDownButton TSDDB_Export;
        private ToolStripMenuItem Export_TSMI1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton TSB_Search;
        private ToolStripTextBox TSTB_Search;
        private ToolStripSeparator toolStripSeparator2;
        private Label label1;
        private ToolStripDropDownButton TSDDB_Search;
        private ToolStripMenuItem Search_TSMI_Export;
        private ToolStripMenuItem Search_TSMI_Import;
        private ToolStripMenuItem Setting_TSMI_KindReason;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton TSB_LicenseRegister;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton TSB_Video;

        public FormMain()
        {
            InitializeComponent();


            // If a process with this fixed name is running, Yes kills the others and No kills this
            // process at once, so Load never runs.
            Process[] processes = Process.GetProcessesByName("EBookScan");
            if (processes.Length > 0)
            {
                if (MessageBox.Show(m_ResLang.GetString("MAIN_ALERT23"), m_ResLang.GetString("MAIN_GENERAL_NAME"), 
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 
                                    MessageBoxOptions.ServiceNotification) == DialogResult.Yes)
                {
                    foreach (Process prs in processes)
                    {
                        // Skips its own id, so a copy of this program running under the same
                        // process name does not end itself.
                        if (prs.Id != Process.GetCurrentProcess().Id)
                            prs.Kill();
                    }
                }
                else
                {
                    Process.GetCurrentProcess().Kill();
                }
            }

            if (Thread.CurrentThread.CurrentCulture.Name == "zh-TW")
            {
                fCurrNation = "Taiwan";
            }
            else
            {
                fCurrNation = "China";
            }

            // Gives the main picture box input focus when the form first shows.
            this.ActiveControl = PB_Main;
            // Reading Handle here creates the window handle if it does not exist yet, so the
            // registration always has a valid one.
            UsbNotification.RegisterUsbDeviceNotification(this.Handle);
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // The init calls run in this fixed order before any button state is set.
            InitPath();
            InitialSQL();
            SetUILanguage();
            InitialVariable();
            InitINI();

            #region hide button

            // Image and device tools start disabled, both the buttons and their toolbar twins.
            btnWizard.Enabled = false;
            btnLoadPic.Enabled = false;
            btnScan.Enabled = false;
            btnL90.Enabled = false;
            btnR90.Enabled = false;
            btnZoomIn.Enabled = false;
            btnZoomOut.Enabled = false;
            btnFitWin.Enabled = false;
            btnDelete.Enabled = false;
            ckboxKeepColor.Enabled = false;
            btnKeepColor.Enabled = false;
            chkboxCrop.Enabled = false;

            TSB_Wizard.Enabled = false;
            TSB_LoadPic.Enabled = false;
            TSB_Scan.Enabled = false;
            TSB_L90.Enabled = false;
            TSB_R90.Enabled = false;
            TSB_ZoomIn.Enabled = false;
            TSB_ZoomOut.Enabled = false;
            TSB_FitWin.Enabled = false;
            TSB_Delete.Enabled = false;
            TSCB_Crop.Enabled = false;

            #endregion

            // Created before InitSDK and RefreshDevice run, and kept in fields for the life of the
            // form.
            this.m_CBNotify = new DeviceWrapper.AVISP_NOTIFY_CALLBACK(fnNotifyCallback);
            this.m_CBEvent = new DeviceWrapper.AVISP_EVENT_NOTIFY_CALLBACK(fnDeviceEventCallback);
            this.m_CBStatus = new DeviceWrapper.AVISP_SCAN_STATUS_CALLBACK(fnScanStatusCallback);

            InitSDK();
            VerifyLicense();
            RefreshDevice();
            // Wheel events over panMain are routed to the preview zoom handler.
            panMain.MouseWheel += new MouseEventHandler(this.panPreview_MouseWheel);

            // Maximizing from code does not raise ResizeEnd, so OnResizeEnd is called by hand to
            // run the resize layout once.
            WindowState = FormWindowState.Maximized;
            OnResizeEnd(EventArgs.Empty);

            RefreshScanList(false, false);

            // ShowDialog blocks until the login window closes, so the lines after this branch run
            // only afterwards.
            if (fShowLoginAtStart == true)
            {
                btnUser.Show();
                labUser.Show();
                frmLogin mFormLogin = new frmLogin(this);
                mFormLogin.ShowDialog();

            }
            else
            {
                btnUser.Hide();
                labUser.Hide();
                UpdateUser("admin");
            }
            // The toolbar panel is sized to hold exactly the tool strip plus one section label
            // row.
            panel1.Height = toolStrip1.Height + labToolSec1.Height;
            toolStrip1_Resize(null, null);

            // Detaching tabPage4 from its TabControl hides that tab while its controls stay in
            // memory.
            tabPage4.Parent = null;

            // Each preview box is reparented onto a frame box, so its location becomes relative to
            // that frame and it draws over it.
            PB_CropPicture.Parent = pictureBox1;
            PB_WQAttach.Parent = pictureBox2;
            PB_AnswerPic.Parent = pictureBox3;
            PB_ConceptPic.Parent = pictureBox5;

            rtboxPictureTag.ImeMode = ImeMode.OnHalf;
            rtboxAnswerText1.ImeMode = ImeMode.OnHalf;
            rtboxConceptText.ImeMode = ImeMode.OnHalf;

            // cbUploadState receives the upload states; the helper works from an "UploadMgr"
            // folder beside the assembly, path ending with the separator.
            m_UploadConnector = new UploadConnector(cbUploadState);
            m_UploadConnector.currPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                                            , "UploadMgr") + Path.DirectorySeparatorChar; 
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An unsaved crop is offered for saving first: Yes saves and stays open if the save
            // returns 0, No goes on without it, Cancel keeps the form open.
            if (PB_CropPicture.Image != null)
            {
                DialogResult dlgResult = MessageBox.Show(m_ResLang.GetString("MAIN_ALERT17")
                                                       , m_ResLang.GetString("MAIN_GENERAL_NAME")
                                                       , MessageBoxButtons.YesNoCancel);

                if (dlgResult == DialogResult.Yes)
                {
                    if (CropPictureSave() == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (dlgResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The scan list holds pictures, so the user chooses whether to delete the temporary
            // copies; No keeps the form open.
            if (imageList1.Images.Count != 0)
            {
                if (MessageBox.Show((m_ResLang).GetString("MAIN_ALERT3"), m_ResLang.GetString("MAIN_GENERAL_NAME"), 
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 
                                    MessageBoxOptions.ServiceNotification) == DialogResult.Yes)
                {
                    if (imageList1.Images.Count > 0)
                    {
                        // The displayed image is disposed first, so a bitmap still open on one of
                        // the files does not block its deletion.
                        PB_Main.Image.Dispose();

                        // GetFileSystemEntries also lists subfolders; File.Exists passes only
                        // files, so subfolders are left alone.
                        foreach (string sFile in Directory.GetFileSystemEntries(m_szTmpPath))
                        {
                            try
                            {
                                if (File.Exists(sFile))
                                    File.Delete(sFile);
                            }
                            catch
                            {
                                // A file that cannot be deleted is skipped and the rest are still
                                // tried.
                                continue;
                            }
                        }
                    }
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (sqlite_conn != null)
                if (sqlite_conn.State != System.Data.ConnectionState.Closed)
                    sqlite_conn.Close();

            uint nEnable;
            // A stored nonzero sleep value is passed back to the device through AviSP_ECOControl
            // before exit.
            if (m_nDeviceSleep != 0)
            {
                nEnable = Convert.ToUInt32(m_nDeviceSleep);
                DeviceWrapper.AviSP_ECOControl(m_hAviScanHnd, out nEnable, 1);
            }

            if (m_UploadConnector != null)
            {
                m_UploadConnector.CloseUpload();
                m_UploadConnector.Dispose();
            }

            // Ends the process at once, so no later closing handlers or finalizers run after this
            // point.
            Process.GetCurrentProcess().Kill();
        }

        public void VerifyLicense()
        {
            // Starts false; only a matching, unexpired registration record sets it true.
            m_bLicenseExist = false;

            int iLength = 100;
            StringBuilder sb = null;

            //first check permission data
            ENUM_AVISP_STATUS authstatus = DeviceWrapper.AviSP_GetCertificatePermission(null, out iLength, ENUM_PERMISSION_DATA_TYPE.AVISP_DATA_TYPE_REGINFO);
            // The first call passes no buffer and asks only for the length; the data is read only
            // when that call succeeds and reports a length above zero.
            if (authstatus == ENUM_AVISP_STATUS.AVISP_SUCCESS && iLength > 0)
            {
                //then alloc memory
                sb = new System.Text.StringBuilder(iLength);
                //then get data
                authstatus = DeviceWrapper.AviSP_GetCertificatePermission(sb, out iLength, ENUM_PERMISSION_DATA_TYPE.AVISP_DATA_TYPE_REGINFO);

                // The record is comma-separated and needs at least four fields: the third must
                // match a fixed name and the fourth is parsed as a date. A four-field record with
                // that name and a date still ahead gives true; three fields, another name or a
                // past date leave it false.
                string[] authdata = sb.ToString().Split(',');
                if (authdata.Count() > 3)
                {
                    if (authdata[2] == "ExamHelper")
                    {
                        // CompareTo returns 0 or less while now is not later than the parsed date,
                        // so the last day counts as licensed.
                        if (DateTime.Now.CompareTo(Convert.ToDateTime(authdata[3])) <= 0)
                        {
                            m_bLicenseExist = true;
                            return;
                        }
                    }
                }
            }

        }

        public static void UploadListener(int state, int val, String msg)
        {
            if (state == UploadConnector.UPLOAD_STATE_FILE_PROGRESSING)
            { }
            else if (state == UploadConnector.UPLOAD_STATE_FILE_UPLOADED)
            { }
            else if (state == UploadConnector.UPLOAD_STATE_ALL_DONE)
            { }
            else if (state == UploadConnector.UPLOAD_STATE_CONFIG_CHANGED)
            { }
            else if (state == UploadConnector.UPLOAD_STATE_ERROR)
            {
            }
        }

        /// <summary>
        /// fZKeyDown tracks only whether the Z key is held, not the Ctrl key. It is 1 while Z is
        /// down and goes back to 0 on key-up.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Z)
            {
                fZKeyDown = 1;
            }
        }

        private void FormMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Z)
            {
                fZKeyDown = 0;
            }
        }

        private void btnLoadPic_Click(object sender, EventArgs e)
        {
            String[] files;

            // Yes saves the crop and stops if the save returns 0, No drops the record through
            // ResetCurrentRecord(1), Cancel stops without loading.
            if (fUIStyle == 1)
            {
                if (PB_CropPicture.Image != null)
                {
                    DialogResult dlgResult = MessageBox.Show(m_ResLang.GetString("MAIN_ALERT17")
                                                            , m_ResLang.GetString("MAIN_GENERAL_NAME")
                                                            , MessageBoxButtons.YesNoCancel);
                    if ( dlgResult == DialogResult.Yes)
                    {
                        if (CropPictureSave() == 0)
                        {
                            return;
                        }
                    }
                    else if (dlgResult == DialogResult.No)
                    {
                        ResetCurrentRecord(1);
                    }
                    else if (dlgResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            // Leaving the crop view happens before the dialog opens, even if the user then picks
            // nothing.
            fUIStyle = 0;
            SwitchUIProportion();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = m_szScanFile;
            dlg.Multiselect = true;
            dlg.Title = m_ResLang.GetString("MAIN_TXT_OPENFILE");
            dlg.DefaultExt = "jpg";
            // The dialog result is not checked; a cancelled dialog leaves FileNames empty, which
            // the next test catches.
            dlg.ShowDialog();

            files = dlg.FileNames;

            if (files.Count() == 0)
                return;

            for (int i = 0; i < files.Count(); i++)
            {
                // Each imported file is copied into the temporary folder with a timestamp added,
                // so the scan list works on copies and the user's originals are never changed. The
                // "sss" format gives seconds padded to three digits. The file's place in this import
                // follows, so two files with the same base name from different folders get different
                // target paths.
                String sTmpPath = Path.Combine(m_szTmpPath, Path.GetFileNameWithoutExtension(files[i]) + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + "_" + i + ".jpg");
                // File.Copy does not overwrite, so an existing target throws; each copy gets a
                // .jpg name whatever the source's own extension.
                File.Copy(files[i], sTmpPath);
                m_arScanList.Add(sTmpPath);
            }

            // Called once after all copies are added, so the list is rebuilt once per import, not
            // once per file.
            RefreshScanList(true, false);

            if (frmGenie != null)
            {
                frmGenie.labSpeakText.Text = m_ResLang.GetString("MAIN_GENERAL_SCANNING");
            }
        }

        public void btnScan_Click(object sender, EventArgs e)
        {
            // Same save, drop or cancel choice as in btnLoadPic_Click before a scan may start.
            if (fUIStyle == 1)
            {
                if (PB_CropPicture.Image != null)
                {
                    DialogResult dlgResult = MessageBox.Show(m_ResLang.GetString("MAIN_ALERT17")
                                                            , m_ResLang.GetString("MAIN_GENERAL_NAME")
                                                            , MessageBoxButtons.YesNoCancel);
                    if ( dlgResult == DialogResult.Yes)
                    {
                        if (CropPictureSave() == 0)
                        {
                            return;
                        }
                    }
                    else if (dlgResult == DialogResult.No)
                    {
                        ResetCurrentRecord(1);
                    }
                    else if (dlgResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    // The crop disabled the buttons; the record is saved or dropped now.
                    setBtnEnable(true);
                }
            }

            // The scan button, main picture and cursor are locked for the scan; only the failure
            // path below gives them back here.
            TSB_Scan.Enabled = false;
            PB_Main.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            fUIStyle = 0;
            SwitchUIProportion();

            // Each scan is set to manual start and color mode before the properties are sent.
            m_stScanProperty.bAutoScan = 0;
            m_stScanProperty.enScanMode = ENUM_AVISP_SCAN_MODE.AVISP_SCAN_MODE_COLOR;

            // The same settings go into entries 0 to 2: auto crop, deskew and automatic border
            // fill at 0.01 are on, and all the tone and color adjustments are off.
            for (int i = 0; i < 3; i++)
            {
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoCrop = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoDeskew = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nEnable = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nAutoColorFill = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.fReduce = 0.01;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoEnhance.nEnable = 0;
                m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nEnable = 0;
                m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nEnable = 0;
                m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.nEnable = 0;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nEnable = 0;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 0;
            }

            // Output files are named by date, with no base name and no digit count.
            m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_DATE;
            m_stScanProperty.stOtherConfig.stFileNameRule.szFileName = "";
            m_stScanProperty.stOtherConfig.stFileNameRule.nDigitalCount = 0;

            // The unmanaged block has the struct's marshaled size; StructureToPtr is told not to
            // free old contents because fresh memory from AllocHGlobal has none. The block is
            // freed as soon as the call returns, so it lives only for that call.
            var nPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));
            Marshal.StructureToPtr(m_stScanProperty, nPointer, false);
            ENUM_AVISP_STATUS status = DeviceWrapper.AviSP_SetScanProperty(m_hAviScanHnd, nPointer, m_CBNotify, this.Handle);
            Marshal.FreeHGlobal(nPointer);
            // The scan starts only when AviSP_SetScanProperty succeeded; a failure of either call
            // stops the method. Images arrive later through m_CBStatus and m_CBNotify, and those
            // delegates must stay referenced in fields for the whole scan.
            if (status == ENUM_AVISP_STATUS.AVISP_STATUS_SUCCESS)
                status = DeviceWrapper.AviSP_StartScan(m_hAviScanHnd, m_CBStatus, this.Handle);

            // On this failure path no scan runs, so the toolbar button, PB_Main and the cursor are
            // given back as set before the scan.
            if (status != ENUM_AVISP_STATUS.AVISP_STATUS_SUCCESS)
            {
                Console.WriteLine("AviSP_StartScan [Fail] : " + (int)status);
                TSB_Scan.Enabled = true;
                PB_Main.Enabled = true;
                this.Cursor = Cursors.Default;
                return;
            }

            // On success the tools stay locked; the rest of the scan goes on through the status
            // and notify callbacks.
            Console.WriteLine("AviSP_StartScan [Success]");

            // The helper window, if open, is told that scanning has started.
            if (frmGenie != null)
            {
                frmGenie.labSpeakText.Text = m_ResLang.GetString("MAIN_GENERAL_SCANNING");
            }
        }
    }
}
