/*
 * Form that lists database records matched by a keyword, with filter combos, rating bars, tabbed
 * record pages and an output list. The constructor opens a SQLite connection, fills the filter
 * combos and several record combos with localized text from FormMain.m_ResLang and with lists read
 * from the database, then places six rating bars. The Load handler then runs the first keyword
 * search and restores the preview check box from an INI file. Each AddSQLStringByFilter_ method
 * returns either an empty string or a fragment beginning with " and (", so any number of them can
 * be appended one after another to an existing condition.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SQLite;
using System.Data;
using System.Drawing.Drawing2D;
using System.Collections;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.HSSF.Util;

namespace DrariRen
{
    public partial class frmSearchResult : Form
    {
        private bool m_bRealClose = false;

        private FormMain _F1;

        /// <summary>
        /// Only a starting value: InitialSQL replaces it with _F1.m_szDBPath before the connection
        /// is opened, so this path is never used to connect.
        /// </summary>
        private string DatabaseName
            = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
            + "\\" + @"Belmeza\DrariRen\DrariRen.db";

        /// <summary>
        /// Opened once in InitialSQL and kept open in this field for the form's queries.
        /// </summary>
        private SQLiteConnection sqlite_conn;
        private SQLiteCommand sqlite_cmd;
        private string DBTableWQ = "WQ";
        private string DBTableSubject = "SubjectTab";
        private string DBTableConcept = "ConceptTab";
        private string DBTableWQAttach = "WQAttach";
        private string DBTableWQAnswer = "WQAnswer";
        private string DBTableWQConcept = "WQConcept";
        private string DBTableWQSimilar = "WQSimilar";
        private string DBTableWQReview = "WQReview";
        public string TabNameKind = "KindTab";
        public string TabNameReason = "ReasonTab";

        private DataTable dtGrade = new DataTable();
        private DataTable dtSubject = new DataTable();
        private DataTable dtSubjectID = new DataTable();
        private DataTable dtTopic = new DataTable();
        private DataTable dtConcept = new DataTable();

        /// <summary>
        /// Starts at -1, which is not a valid DataGridView row index.
        /// </summary>
        int CurrRowIndex = -1;

        bool fSQLQuerying = false;

        bool StarMousedown = false;
        Point StarStartpoint = new Point(0, 0);
        Point StarEndpoint = new Point(0, 0);

        int m_nSearchMode = 0;
        int fDBInitDone = 0;

        /// <summary>
        /// All six bars are created in the constructor, so they are null before it finishes; the
        /// importance and mastery filter methods check for null for that reason.
        /// </summary>
        RatingBar m_rbarFilterImportant = null;
        RatingBar m_rbarFilterMastery = null;
        RatingBar m_rbarWQEditImportant = null;
        RatingBar m_rbarWQEditMastery = null;
        RatingBar m_rbarReviewImportant = null;
        RatingBar m_rbarReviewMastery = null;
        int fCurrReviewSNo = 1;

        CheckBox cbHeaderRecord;
        CheckBox cbHeaderOutputlist;

        int m_nRecordType;
        bool m_bEditMode;

        public frmImageEditor m_frmImageEditorWindow;

        bool m_bJustDelete = false;

        string fPrevCellValue = "";

        frmExportSetting frmExportSettingDialog = null;

        /// <summary>
        /// Both lists are created only at the end of the constructor and are null until then.
        /// </summary>
        System.Collections.ArrayList alSelectedData = null;
        System.Collections.ArrayList alOutputList = null;

        IniManager m_INIManager;

        bool m_bcbHeaderRecord_ClickIng;
        bool m_bcbHeaderOutputlist_ClickIng;

        private System.ComponentModel.IContainer components;
        private TabPage tabpOutput;
        private TabPage tabpSearchResult;
        private Label labFilterMastery;
        private ComboBox cboxFilterDateTime;
        private ComboBox cboxFilterWQConcept;
        private ComboBox cboxFilterWQType;
        private Label labFilterImportance;
        private ComboBox cboxFilterWQReason;
        private ComboBox cboxFilterWQTopic;
        private ComboBox cboxFilterWQSource;
        private ComboBox cboxFilterGrade;
        private ComboBox cboxFilterSubject;
        private Label labTotalRec;
        private DataGridView dgvRecord;
        private Button button1;
        private Button btnRecPagePrevious;
        private TabControl tabControl1;
        private TextBox tboxSearch;
        private Button btnSearch;
        private TabPage tabPage1;
        private Panel panCropPicture;
        private Panel panel1;
        private Button btnAdd;
        private Label labRecCount;
        private Button btnLast;
        private Button btnNext;
        private Button btnPrevious;
        private Button btnFirst;
        private Button btnCopy;
        private Button btnSave;
        private Button btnEdit;
        private Button btnDelete;
        private Label labWQEditMastery;
        private TabControl tabControl2;
        private TabPage tabpWQ;
        private ComboBox cboxWQKind;
        private ComboBox cboxWQReason;
        private ComboBox cboxWQType;
        private PictureBox PB_CropPicture;
        private PictureBox pictureBox1;
        private TabPage tabPage2;
        private DataGridView dgvAttachList;
        private Button btnWQAttachAdd;
        private Button btnWQAttachDel;
        private PictureBox PB_WQAttach;
        private PictureBox pictureBox2;
        private TabPage tabPage3;
        private DataGridView dgvAnswerList;
        private RichTextBox rtboxAnswerText;
        private PictureBox PB_AnswerPic;
        private PictureBox pictureBox3;
        private TabPage tabPage4;
        private DataGridView dgvConceptList;
        private RichTextBox rtboxConceptText;
        private ComboBox cboxWQConcept;
        private PictureBox PB_ConceptPic;
        private PictureBox pictureBox5;
        private TabPage tabPage5;
        private DataGridView dgvSimilarList;
        private Label labWQEditImportance;
        private ComboBox cboxWQTopic;
        private ComboBox cboxWQSource;
        private ComboBox cboxGrade;
        private ComboBox cboxSubject;
        private DateTimePicker dateTimePicker1;
        private Button btnRecordReset;
        private Button btnCropPictureSave;
        private RichTextBox rtboxPictureTag;
        private TabPage tpageReview;
        private DataGridView dgvReviewList;
        private Label label3;
        private Label label4;
        private Button btnReviewAddReview;
        private Button btnOutputDelRec;
        private Button button5;
        private Button button6;
        private Label labTotalOutput;
        private DataGridView dgvOutputList;
        private Panel panel2;
        private Panel panel4;
        private Panel panel3;
        private Panel panel5;
        private Panel panel7;
        private Panel panel6;
        private Panel panel8;
        private Panel panel11;
        private Panel panel9;
        private Panel panel10;
        private Panel panel12;
        private Panel panel13;
        private Panel panel15;
        private Panel panel14;
        private Panel panel17;
        private Panel panel18;
        private Panel panel19;
        private TrackBar tbarMastery;
        private TrackBar tbarImportance;
        public Panel panel16;
        private Panel panel20;
        private Button btn_outputWQonly;
        private Button btnRecordDel;
        private Button btnWQAttachEdit;
        private Button btnAnswerPic1Edit;
        private Button btnConceptPicEdit;
        private Button btnAddToOutput;
        private ToolTip toolTip1;
        private Panel panelRecPreview;
        private PictureBox pictureBoxRecPreview;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private Button btnAnswerPic1Del;
        private Button btnConceptPicDel;
        private CheckBox CB_ShowView;
        private Button btn_OutputExamAnswer;
        private Button btn_outputWQonlySetting;
        private Button btn_OutputExamAnswerSetting;
        private Button btnAnswerPic1Add;
        private Button btnConceptPicAdd;

        public frmSearchResult(Control ctrl, string kword, int smode)
        {
            // The caller must pass the main form; a control of any other type makes this cast
            // throw InvalidCastException.
            _F1 = (FormMain)ctrl;
            // InitializeComponent has to run first, because every later step reads or writes
            // designer-created controls.
            InitializeComponent();
            CenterToScreen();
            // Opened before SetUILanguage, which loads the reason list from the database through
            // sqlSelectReason.
            InitialSQL();
            SetUILanguage();
            RefreshFilterGradeSubjectTopicConcept();
            // Set after SetUILanguage, which writes a hint text into the same box; in the reverse
            // order the hint would overwrite the keyword.
            tboxSearch.Text = kword;

            // Button appearance with a fixed 0x1 item size shrinks the tab headers to almost
            // nothing, so pages of tabControl1 are switched only by setting SelectedIndex in code.
            tabControl1.Appearance = TabAppearance.Buttons;
            tabControl1.SizeMode = TabSizeMode.Fixed;
            tabControl1.ItemSize = new Size(0, 1);
            tabControl1.SelectedIndex = 0;

            ResetFilter();
            fDBInitDone = 1;

            // Each bar is placed at its label's left edge and directly under it: x is the label's
            // X, y is the label's Y plus its height.
            m_rbarFilterImportant = new RatingBar(2, null, this, labFilterImportance.Location.X, labFilterImportance.Location.Y + labFilterImportance.Height);
            // A filter bar at 0 makes the importance and mastery filters produce no clause, so a
            // new search starts without a rating limit.
            m_rbarFilterImportant.SetRateValue(0f);
            m_rbarFilterImportant.Show();

            m_rbarFilterMastery = new RatingBar(2, null, this, labFilterMastery.Location.X, labFilterMastery.Location.Y + labFilterMastery.Height);
            m_rbarFilterMastery.SetRateValue(0f);
            m_rbarFilterMastery.Show();

            m_rbarWQEditImportant = new RatingBar(3, null, this, labWQEditImportance.Location.X, labWQEditImportance.Location.Y + labWQEditImportance.Height);
            m_rbarWQEditImportant.SetRateValue(0f);
            m_rbarWQEditImportant.Show();

            m_rbarWQEditMastery = new RatingBar(3, null, this, labWQEditMastery.Location.X, labWQEditMastery.Location.Y + labWQEditMastery.Height);
            m_rbarWQEditMastery.SetRateValue(0f);
            m_rbarWQEditMastery.Show();

            m_rbarReviewImportant = new RatingBar(4, null, this, label4.Location.X, label4.Location.Y + label4.Height);
            m_rbarReviewImportant.SetRateValue(0f);
            m_rbarReviewImportant.Show();

            m_rbarReviewMastery = new RatingBar(4, null, this, label3.Location.X, label3.Location.Y + label3.Height);
            m_rbarReviewMastery.SetRateValue(0f);
            m_rbarReviewMastery.Show();

            // Clearing Parent detaches the review page from its tab control, hiding it until it is
            // given a parent again.
            tpageReview.Parent = null;
            setEditEnable(false);

            // Stored before UpdateUIBym_nSearchMode, which reads this field.
            m_nSearchMode = smode;
            UpdateUIBym_nSearchMode();
            // The resize handler is called directly to lay out the controls once; it therefore has
            // to accept null sender and event arguments.
            frmSearchResult_Resize(null, null);

            alSelectedData = new System.Collections.ArrayList();
            alOutputList = new System.Collections.ArrayList();
        }

        private void frmSearchResult_Load(object sender, EventArgs e)
        {
            // The first search uses the text set in the constructor, which is the caller's
            // keyword.
            sqlSelectRecordByKeyWord(tboxSearch.Text);
            InitialOutputView();
            WindowState = FormWindowState.Maximized;
            tabPage5.Parent = null;

            // Clears the main form's output ID slots, one per index from 0 to
            // getMAX_OUTPUT_COUNT() - 1.
            for (int i = 0; i < _F1.getMAX_OUTPUT_COUNT(); i++)
                _F1.CurrOutputWQID[i] = "";

            // Each grid is moved to minus its own width and height, which puts it entirely outside
            // the visible client area while leaving it on the form.
            dgvAttachList.Location = new Point(-dgvAttachList.Size.Width, -dgvAttachList.Size.Height);
            dgvAnswerList.Location = new Point(-dgvAnswerList.Size.Width, -dgvAnswerList.Size.Height);
            dgvConceptList.Location = new Point(-dgvConceptList.Size.Width, -dgvConceptList.Size.Height);

            // Making each picture box a child of the larger one places it on top of that box, and
            // its Location becomes relative to that box.
            PB_CropPicture.Parent = pictureBox1;
            PB_WQAttach.Parent = pictureBox2;
            PB_AnswerPic.Parent = pictureBox3;
            PB_ConceptPic.Parent = pictureBox5;

            tboxSearch.ImeMode = ImeMode.OnHalf;
            rtboxPictureTag.ImeMode = ImeMode.OnHalf;
            rtboxAnswerText.ImeMode = ImeMode.OnHalf;
            rtboxConceptText.ImeMode = ImeMode.OnHalf;

            m_INIManager = new IniManager(_F1.m_szINIPath);
            // Any stored value other than "0" checks the box; a missing key falls back to "0",
            // which leaves it unchecked.
            CB_ShowView.CheckState = m_INIManager.ReadIniFile("UI", "ShowPreview", "0") == "0"
                ? CheckState.Unchecked
                : CheckState.Checked;
        }

        private void InitialSQL()
        {
            DatabaseName = _F1.m_szDBPath;
            // Builds the connection string from the path taken from the main form; the open
            // connection is then shared by this form's queries.
            sqlite_conn = new SQLiteConnection("Data source=" + DatabaseName);
            sqlite_conn.Open();
        }

        /// <summary>
        /// Fills the combo with count + 1 items: item 0 is the text of the key itself, then items 1
        /// to count come from key1 up to key + count. For example ("MAIN_CB_SOURCE", 5) gives six
        /// items, and the filter methods treat index 0 as "no filter" by testing SelectedIndex &gt;
        /// 0.
        /// </summary>
        private static void FillComboByRes(ComboBox cbox, string key, int count)
        {
            cbox.Items.Clear();
            cbox.Items.Add(FormMain.m_ResLang.GetString(key));
            for (int i = 1; i <= count; i++)
                cbox.Items.Add(FormMain.m_ResLang.GetString(key + i));
        }

        private void SetUILanguage()
        {
            this.Text = FormMain.m_ResLang.GetString("MAIN_TITLE_SEARCH");
            // Requires tabControl1 to have at least three pages; titles come from
            // GENERAL_TC_SEARCH_0 to GENERAL_TC_SEARCH_2.
            for (int i = 0; i < 3; i++)
                tabControl1.TabPages[i].Text = FormMain.m_ResLang.GetString("GENERAL_TC_SEARCH_" + i);

            string szKeyinHint = FormMain.m_ResLang.GetString("MAIN_TXT_KEYIN") + FormMain.m_ResLang.GetString("MAIN_TXT_KEYWORD");
            // The same hint text is placed in both the search box and the picture tag box.
            tboxSearch.Text = szKeyinHint;
            rtboxPictureTag.Text = szKeyinHint;
            btnCropPictureSave.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_SAVE");
            btnRecordReset.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_RESET");
            labWQEditImportance.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_IMPORTANCE");
            labWQEditMastery.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_MASTERY");

            cboxFilterDateTime.Items.Clear();
            // Index 0 is the unlimited entry and indexes 1 to 4 come from MAIN_GENERAL_TIME1 to
            // MAIN_GENERAL_TIME4; these five positions must match the cases in
            // AddSQLStringByFilter_DateTime.
            cboxFilterDateTime.Items.Add(FormMain.m_ResLang.GetString("MAIN_TXT_NOTLIMITED") + FormMain.m_ResLang.GetString("MAIN_GENERAL_TIME") + "...");
            for (int i = 1; i <= 4; i++)
                cboxFilterDateTime.Items.Add(FormMain.m_ResLang.GetString("MAIN_GENERAL_TIME" + i));

            FillComboByRes(cboxFilterWQSource, "MAIN_CB_SOURCE", 5);
            FillComboByRes(cboxFilterWQType, "MAIN_CB_WQTYPE", 3);
            FillComboByRes(cboxFilterWQReason, "MAIN_CB_WQREASON", 7);
            // This is called after the reason combo is filled from resources, and it reads the
            // reason list from the database into it and into the record page's reason combo.
            sqlSelectReason();

            // Requires tabControl2 to still have five pages at this point, because indexes 0 to 4
            // are set here.
            tabControl2.TabPages[0].Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQ");
            tabControl2.TabPages[1].Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQATTACH");
            tabControl2.TabPages[2].Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQANSWER");
            tabControl2.TabPages[3].Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT");
            tabControl2.TabPages[4].Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQSIMILAR");

            FillComboByRes(cboxWQSource, "MAIN_CB_SOURCE", 5);
            sqlSelectKind();
            FillComboByRes(cboxWQType, "MAIN_CB_WQTYPE", 3);

            string szAllQuestion = FormMain.m_ResLang.GetString("MAIN_GENERAL_AllQUESTION");
            // Item 5 of the source list is reused as the label text for the second menu item and
            // its output button.
            string szExamAnswer = FormMain.m_ResLang.GetString("MAIN_CB_SOURCE5");
            toolStripMenuItem1.Text = szAllQuestion;
            toolStripMenuItem2.Text = szExamAnswer;
            toolStripMenuItem3.Text = FormMain.m_ResLang.GetString("MAIN_BTN_SETTING");
            btn_outputWQonly.Text = szAllQuestion + FormMain.m_ResLang.GetString("MAIN_BTN_OUTPUT");
            btn_OutputExamAnswer.Text = szExamAnswer + FormMain.m_ResLang.GetString("MAIN_BTN_OUTPUT");
            btnAddToOutput.Text = FormMain.m_ResLang.GetString("MAIN_BTN_ADDTOOUTPUTLIST");
            rtboxAnswerText.Text = FormMain.m_ResLang.GetString("MAIN_TXT_INSTRUCTION");
            rtboxConceptText.Text = FormMain.m_ResLang.GetString("MAIN_TXT_INSTRUCTION");

            string szDelete = FormMain.m_ResLang.GetString("MAIN_GENERAL_DELETE");
            string szEditImg = FormMain.m_ResLang.GetString("MAIN_BTN_EDIT_IMG");
            string szDeleteImg = FormMain.m_ResLang.GetString("MAIN_BTN_DELETE_IMG");
            // Several buttons share one localized string, which is read once into a local variable
            // and then reused.
            toolTip1.SetToolTip(btnSave, FormMain.m_ResLang.GetString("MAIN_GENERAL_SAVE"));
            toolTip1.SetToolTip(btnDelete, szDelete);
            toolTip1.SetToolTip(btnRecordDel, szDelete);
            toolTip1.SetToolTip(btnOutputDelRec, szDelete);
            toolTip1.SetToolTip(btnWQAttachEdit, szEditImg);
            toolTip1.SetToolTip(btnAnswerPic1Edit, szEditImg);
            toolTip1.SetToolTip(btnConceptPicEdit, szEditImg);
            toolTip1.SetToolTip(btnWQAttachAdd, FormMain.m_ResLang.GetString("MAIN_GENERAL_ADDTOPICTURE"));
            toolTip1.SetToolTip(btnWQAttachDel, szDeleteImg);
            toolTip1.SetToolTip(btnAnswerPic1Del, szDeleteImg);
            toolTip1.SetToolTip(btnConceptPicDel, szDeleteImg);
        }

        private void RefreshFilterGradeSubjectTopicConcept()
        {
            // The order matters: the subject list is read using the grade combo's current text,
            // and the topic list is read using both the grade and the subject text, so each combo
            // must be filled before the next one is queried.
            sqlSelectGradeByNation(_F1.fCurrNation, cboxFilterGrade, true);
            sqlSelectSubjectByNationGrade(_F1.fCurrNation, cboxFilterGrade.Text, cboxFilterSubject, true);
            sqlSelectTopicByGradeSubject(cboxFilterGrade.Text, cboxFilterSubject.Text, cboxFilterWQTopic, true);
        }

        private string AddSQLStringByFilter_DateTime()
        {
            string szSQL = "";
            // Index 0 (unlimited) and -1 (nothing selected) both leave the string empty.
            if (cboxFilterDateTime.SelectedIndex > 0)
            {
                DateTime dtFrom;
                // Index 1 goes back 2 days, 2 goes back 7 days, 3 goes back one month and 4 goes
                // back one year, measured from now.
                switch (cboxFilterDateTime.SelectedIndex)
                {
                    case 1:
                        dtFrom = DateTime.Now.AddDays(-2d);
                        break;
                    case 2:
                        dtFrom = DateTime.Now.AddDays(-7d);
                        break;
                    case 3:
                        dtFrom = DateTime.Now.AddMonths(-1);
                        break;
                    case 4:
                        dtFrom = DateTime.Now.AddYears(-1);
                        break;
                    default:
                        // Reached only for an index above 4, which the five items filled in
                        // SetUILanguage do not produce; in that case no date clause is added.
                        return szSQL;
                }
                // Both bounds are written as yyyy-MM-dd text, and text in that form sorts in date
                // order. The test therefore depends on CreateDate being compared as text of the
                // same form, with today's date as the inclusive upper bound.
                szSQL = " and ( CreateDate <= '" + DateTime.Now.ToString("yyyy-MM-dd")
                      + "'   and CreateDate >= '" + dtFrom.ToString("yyyy-MM-dd") + "' ) ";
            }
            return szSQL;
        }

        private string AddSQLStringByFilter_Grade()
        {
            string szSQL = "";
            // Doubling each single quote keeps the selected text inside the SQL string literal.
            // The surrounding % wildcards make this a substring match, so a selected value also
            // matches any stored Grade that merely contains it.
            if (cboxFilterGrade.SelectedIndex > 0)
                szSQL = " and (Grade like '%" + cboxFilterGrade.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }

        private string AddSQLStringByFilter_Subject()
        {
            string szSQL = "";
            // Same pattern as the grade filter: quotes are doubled, and LIKE with % on both sides
            // matches any Subject containing the selected text.
            if (cboxFilterSubject.SelectedIndex > 0)
                szSQL = " and (Subject like '%" + cboxFilterSubject.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }

        private string AddSQLStringByFilter_WQSource()
        {
            string szSQL = "";
            // Index 0 is the resource header item added by FillComboByRes, so only an actual
            // source choice adds a clause.
            if (cboxFilterWQSource.SelectedIndex > 0)
                szSQL = " and (WQSource like '%" + cboxFilterWQSource.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }

        private string AddSQLStringByFilter_WQTopic()
        {
            string szSQL = "";
            // Substring match on WQTopic, so a selected topic name also matches longer topics that
            // contain it.
            if (cboxFilterWQTopic.SelectedIndex > 0)
                szSQL = " and (WQTopic like '%" + cboxFilterWQTopic.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }

        private string AddSQLStringByFilter_WQReason()
        {
            string szSQL = "";
            // Matches against the reason combo's text; the reason list is also read from the
            // database, so the selection may come from either resources or stored data.
            if (cboxFilterWQReason.SelectedIndex > 0)
                szSQL = " and (WQReason like '%" + cboxFilterWQReason.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }

        private string AddSQLStringByFilter_Importance()
        {
            string szSQL = "";
            int nValue = 0;
            // The rating is doubled and then truncated to an int: 2.5 becomes 5, and 1.7 becomes
            // 3.4, which is truncated to 3.
            if (m_rbarFilterImportant != null)
                nValue = (int)(m_rbarFilterImportant.GetRateValue() * 2f);
            // A rating of 0, or a bar not yet created, gives 0 here and adds no clause; any
            // positive value becomes an exact equality test on WQImportance.
            if (nValue > 0)
                szSQL = " and (WQImportance=" + nValue.ToString() + ") ";
            return szSQL;
        }

        private string AddSQLStringByFilter_Mastery()
        {
            string szSQL = "";
            int nValue = 0;
            // Same scaling as the importance filter: the value is doubled and truncated, so 3.0
            // becomes an exact test for WQMastery=6.
            if (m_rbarFilterMastery != null)
                nValue = (int)(m_rbarFilterMastery.GetRateValue() * 2f);
            if (nValue > 0)
                szSQL = " and (WQMastery=" + nValue.ToString() + ") ";
            return szSQL;
        }

        private string AddSQLStringByFilter_WQType()
        {
            string szSQL = "";
            // Index 0 is the header item from FillComboByRes, so only items 1 to 3 of the type
            // list add a clause.
            if (cboxFilterWQType.SelectedIndex > 0)
                szSQL = " and (WQType like '%" + cboxFilterWQType.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }

        private string AddSQLStringByFilter_WQConcept()
        {
            string szSQL = "";
            // Uses the combo's displayed text; the combo is not filled in the code shown, so its
            // SelectedIndex stays -1 and no clause is added until items are placed in it.
            if (cboxFilterWQConcept.SelectedIndex > 0)
                szSQL = " and (WQConcept like '%" + cboxFilterWQConcept.Text.Replace("'", "''") + "%') ";
            return szSQL;
        }
    }
}
