using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The step-by-step assistant opened by the main window's wizard button. It guides the three
    /// pictures that FormMain.sqlInsertWQAnswerByGenie saves as one record: the question, an
    /// attachment and an answer. Each picture takes three steps on the main window, whose buttons
    /// flash in turn through SetFlashButtonType: 1 scan or load the page, 2 turn or zoom it, 3
    /// draw the crop box and keep colour. The crop is processed by the scanner library as in the
    /// main window, and the callback keeps its path in m_arGeniePath[m_nGenieID] while
    /// m_bGenieDlg is set. When the answer's picture is in, the record is saved and the
    /// assistant closes through FormMain.FreeGenie.
    /// </summary>
    public partial class FormGenie : Form
    {
        const string GENIE_TXT_TITLE = "Genie";
        const string GENIE_TXT_PAGE = "{0} of 3, the {1}: scan or load its page, or pick it in the scan list, then press Next.";
        const string GENIE_TXT_ADJUST = "{0} of 3, the {1}: turn or zoom the page if needed, then press Next.";
        const string GENIE_TXT_CROP = "{0} of 3, the {1}: draw a box around it (tick keep colour to keep the marker colours), then press Next.";
        const string GENIE_TXT_NOPAGE = "There is no page yet: scan or load the page with the {0} first.";
        const string GENIE_TXT_NOCROP = "Draw a box around the {0} first, then press Next.";
        const string GENIE_TXT_SAVING = "Saving the question with its attachment and answer...";
        static readonly string[] GENIE_PICTURE = { "question", "attachment", "answer" };

        FormMain _F1;
        int m_nPicture = 0;     // 0 question, 1 attachment, 2 answer
        int m_nStep = 1;        // 1 page, 2 turn or zoom, 3 crop (the flash type), 4 saving
        bool m_bEnding = false;

        public FormGenie(FormMain f)
        {
            InitializeComponent();
            _F1 = f;
            this.Text = GENIE_TXT_TITLE;
            this.Location = new Point(_F1.Right - this.Width - 20, _F1.Bottom - this.Height - 20);

            // Paths of an earlier run must not be saved again.
            for (int i = 0; i < 3; i++)
                _F1.m_arGeniePath[i] = "";
            ShowStep();
        }

        /// <summary>
        /// Called by the main window when a scanned page has arrived: the page step is done.
        /// </summary>
        public void NextStep()
        {
            if (m_nStep == 1)
            {
                m_nStep = 2;
                ShowStep();
            }
        }

        /// <summary>
        /// Called by the main window when the scanner has gone: guided mode cannot go on.
        /// </summary>
        public void HideForDeviceClose()
        {
            this.Hide();
            EndGenie();
        }

        private void ShowStep()
        {
            switch (m_nStep)
            {
                case 1:
                    labSpeakText.Text = string.Format(GENIE_TXT_PAGE, m_nPicture + 1, GENIE_PICTURE[m_nPicture]);
                    break;
                case 2:
                    labSpeakText.Text = string.Format(GENIE_TXT_ADJUST, m_nPicture + 1, GENIE_PICTURE[m_nPicture]);
                    break;
                case 3:
                    labSpeakText.Text = string.Format(GENIE_TXT_CROP, m_nPicture + 1, GENIE_PICTURE[m_nPicture]);
                    // From here on a crop result (Next, or a send button under the crop box)
                    // goes to this picture's slot.
                    _F1.m_nGenieID = m_nPicture;
                    break;
            }
            _F1.SetFlashButtonType(m_nStep);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            switch (m_nStep)
            {
                case 1:
                    if (_F1.PB_Main.Image == null)
                    {
                        labSpeakText.Text = string.Format(GENIE_TXT_NOPAGE, GENIE_PICTURE[m_nPicture]);
                        return;
                    }
                    m_nStep = 2;
                    ShowStep();
                    break;
                case 2:
                    m_nStep = 3;
                    ShowStep();
                    break;
                case 3:
                    if (!_F1.isURectCropSomething())
                    {
                        labSpeakText.Text = string.Format(GENIE_TXT_NOCROP, GENIE_PICTURE[m_nPicture]);
                        return;
                    }
                    _F1.URect.getCropImg(_F1.ckboxKeepColor.Checked);
                    if (m_nPicture < 2)
                    {
                        m_nPicture++;
                        m_nStep = 1;
                        ShowStep();
                    }
                    else
                    {
                        // The answer's result may come back later: the timer saves once it is in.
                        m_nStep = 4;
                        labSpeakText.Text = GENIE_TXT_SAVING;
                        btnNext.Enabled = false;
                        timerSave.Enabled = true;
                    }
                    break;
            }
        }

        private void timerSave_Tick(object sender, EventArgs e)
        {
            if (!File.Exists(_F1.m_arGeniePath[2]))
                return;
            timerSave.Enabled = false;
            _F1.sqlInsertWQAnswerByGenie();
            EndGenie();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            EndGenie();
        }

        /// <summary>
        /// Stops the flashing, gives the main window its buttons and its crop menu back and
        /// closes through FreeGenie, which forgets this window.
        /// </summary>
        private void EndGenie()
        {
            m_bEnding = true;
            timerSave.Enabled = false;
            _F1.SetFlashButtonType(0);
            _F1.m_bGenieDlg = false;
            _F1.FreeGenie();
        }

        private void FormGenie_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closed by its own close box: end through FreeGenie as well.
            if (!m_bEnding)
            {
                e.Cancel = true;
                this.BeginInvoke(new MethodInvoker(EndGenie));
            }
        }
    }
}
