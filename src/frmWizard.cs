/*
 * A wizard window that walks through entering a question from scanned pages. A navigator tree
 * lists the steps. ShowTabPage maps a step ID to one of the header-less tab pages, and
 * UpdateTabPageLayout then retitles that page and shows or hides its buttons for the step. The
 * constructor builds the whole layout once from the main window's scan folder, so PIC_FOLDER must
 * be set before LayoutWizardUI reads it. refreshListview re-reads that folder into the file list,
 * and LoadPageForCrop shows a chosen scan in the crop preview and moves the tree to the crop step,
 * marshalling onto the main window's thread when called from another.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DrariRen
{
    public partial class frmWizard : Form
    {
        /// <summary>
        /// Default scan folder under the local application data folder. The constructor replaces it
        /// with the main window's m_szScanFile before any layout step reads it, so this value only
        /// matters if that order changes.
        /// </summary>
        private string PIC_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Plustek\DrariRen\ScanFile\";

        /// <summary>
        /// The main window. It supplies the scan folder and the thread LoadPageForCrop marshals
        /// onto, and it is passed to the crop rectangle and both rating bars.
        /// </summary>
        FormMain form;
        /// <summary>
        /// Rebuilt from the folder by both LayoutFileList and refreshListview. Its image lists back
        /// the list view's icons, so the rows and the icons come from the same read.
        /// </summary>
        FileInfoList fileList;

        /// <summary>
        /// Step ID last accepted by ShowTabPage, or -1 until a valid ID arrives.
        /// UpdateTabPageLayout switches on it, so it must be set before that call.
        /// </summary>
        int CurrPageID=-1;

        TreeViewEx tvexNavigator;
        mySorter sorter;

        /// <summary>
        /// Running numbers for names of added items. LayoutWQDGV_WQAttachList post-increments
        /// fCurrAttachSNo once per row, so numbering continues across calls rather than restarting
        /// at 1.
        /// </summary>
        int fCurrAttachSNo = 1;
        int fCurrAnswerSNo = 1;
        int fCurrConceptSNo = 1;
        int fCurrSimilarSNo = 1;

        /// <summary>
        /// 1 selects the short navigator and anything else the full one. LayoutWizardUI reads it
        /// inside the constructor, before any caller can assign it, so a newly built wizard gets
        /// the short tree.
        /// </summary>
        public int fNavigatorSimple = 1;

        public frmWizard(FormMain f)
        {
            // InitializeComponent must run first, because every step below touches designer-made
            // controls.
            InitializeComponent();
            form = f;
            // Overwritten before LayoutWizardUI, whose LayoutFileList and refreshListview both
            // list this path.
            PIC_FOLDER = form.m_szScanFile;
            LayoutWizardUI();
            // Until this call tsmRtbMenu holds three nulls.
            CreateKeepColorMenu();

            // The crop rectangle starts empty and is tied to PB_CropPreview, the same box that
            // ShowCropPreview fills.
            URect = new UserRect(new Rectangle(0, 0, 0, 0), 1, form);
            URect.SetPictureBox(this, PB_CropPreview);

            // The star boxes show the main window's rating bars; a click on their stars sets the
            // hidden track bars in half-star steps, stars x 2 as the main window stores them.
            m_rbarImportance = new RatingBar(1, form, null, 0, 0);
            m_rbarImportance.Parent = pboxWQImportance;
            // The stars are seeded once from the track bar's current value; for example, a value
            // of 7 shows 3.5 stars.
            m_rbarImportance.SetRateValue(tbarImportance.Value / 2f);
            m_rbarImportance.MouseDown += pboxWQImportance_MouseDown;
            m_rbarImportance.MouseUp += pboxWQImportance_MouseUp;
            m_rbarMastery = new RatingBar(1, form, null, 0, 0);
            m_rbarMastery.Parent = pboxWQMastery;
            m_rbarMastery.SetRateValue(tbarMastery.Value / 2f);
            m_rbarMastery.MouseDown += pboxWQMastery_MouseDown;
            m_rbarMastery.MouseUp += pboxWQMastery_MouseUp;
        }

        /// <summary>
        /// Shows the page in the crop preview, sized to its panel. The preview keeps a copy: a
        /// bitmap read from a stream needs it open while it lives.
        /// </summary>
        private void ShowCropPreview(string szPath)
        {
            // The file stream and the first bitmap are closed as the using blocks end, so the scan
            // file is not left open. Only the new Bitmap(wRead) copy survives.
            Image wCopy;
            using (FileStream wFileStream = new FileStream(szPath, FileMode.Open, FileAccess.Read))
            using (Image wRead = new Bitmap(wFileStream))
                wCopy = new Bitmap(wRead);
            // The previous image is disposed before replacing it, because a picture box does not
            // free an image it was given; each load would otherwise keep another bitmap alive.
            if (PB_CropPreview.Image != null)
                PB_CropPreview.Image.Dispose();
            PB_CropPreview.Image = wCopy;
            // Sized after the image is set, scaled to fit the panel with its aspect kept (see
            // getGoodSize).
            PB_CropPreview.Size = getGoodSize(this.panPicCropPreview.Size, wCopy.Size);
        }

        public void LoadPageForCrop(string szPath)
        {
            // Called from another thread, the same steps run through form.Invoke, which waits
            // until the main window's thread has done them. On this path a missing file is skipped
            // silently; only the direct path shows a message.
            if (form.InvokeRequired)
            {
                form.Invoke(new MethodInvoker(() =>
                {
                    if (File.Exists(szPath))
                    {
                        m_szPicNow = szPath;

                        ShowCropPreview(szPath);

                        m_szFileOrg = szPath;

                        // Node [0][1] is the second child of the first group in both tree layouts,
                        // the crop step. Loading a page therefore moves the wizard to cropping and
                        // marks page 1, the load step, as done.
                        tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[1];
                        tvexNavigator.Focus();
                        tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
                        tvexNavigator.setPageDone(1, true);
                        tvexNavigator.Refresh();
                        // Re-read so the list reflects the folder's current files.
                        refreshListview();
                    }
                }));
            }
            else
            {
                if (File.Exists(szPath))
                {
                    m_szPicNow = szPath;

                    ShowCropPreview(szPath);

                    m_szFileOrg = szPath;

                    tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[1];
                    tvexNavigator.Focus();
                    tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
                    tvexNavigator.setPageDone(1, true);
                    tvexNavigator.Refresh();
                    refreshListview();
                }
                else
                {
                    // Shown only on the direct path when the file is absent; the tree and preview
                    // are left unchanged.
                    MessageBox.Show("档案不存在", "提示", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// The width half of getGoodSize, computed the same way.
        /// </summary>
        private int getGoodWidth(Size sizeUI, Size sizeImg)
        {
            float yRatio = (float)sizeImg.Height / (float)sizeUI.Height;
            float xRatio = (float)sizeImg.Width / (float)sizeUI.Width;
            float ratio2View = yRatio > xRatio ? yRatio : xRatio;

            return (int)(sizeImg.Width / ratio2View) - 2;
        }
        /// <summary>
        /// Divides both image sides by the larger of the two image-to-panel ratios, so the image
        /// fits both ways with its aspect kept, then subtracts 2. Example: panel 800x600 and image
        /// 1600x900 give ratios 2.0 wide and 1.5 high; dividing by 2.0 returns 798x448. A smaller
        /// image is enlarged the same way: 400x300 gives ratio 0.5 and returns 798x598.
        /// </summary>
        private Size getGoodSize(Size sizeUI, Size sizeImg)
        {
            float yRatio = (float)sizeImg.Height / (float)sizeUI.Height;
            float xRatio = (float)sizeImg.Width / (float)sizeUI.Width;
            float ratio2View = yRatio > xRatio ? yRatio : xRatio;

            return new Size((int)(sizeImg.Width / ratio2View) - 2, (int)(sizeImg.Height / ratio2View) - 2);
        }

        /// <summary>
        /// Order matters here. The tree is built before anything uses tvexNavigator, and
        /// LayoutFileList adds the list columns before refreshListview fills rows under them.
        /// </summary>
        void LayoutWizardUI()
        {
            if (fNavigatorSimple == 1)
            {
                LayoutTreeViewForWQOnly();
            }
            else
            {
                LayoutTreeView();
            }

            // Button appearance with a fixed 0x1 item size leaves the tab headers effectively
            // invisible, so pages are changed by code rather than by clicking tabs.
            tabControl1.Appearance = TabAppearance.Buttons;
            tabControl1.SizeMode = TabSizeMode.Fixed;
            tabControl1.ItemSize = new Size(0, 1);

            // Preselects the fourth view-type entry, so the combo must hold at least four items.
            cboxPicLoadViewType.SelectedIndex = 3;
            LayoutFileList();
            LayoutWQFieldSet();

            refreshListview();
        }

        /// <summary>
        /// The three items are stored in tsmRtbMenu, whose length of 3 matches them. Only black
        /// starts checked. Each item toggles on its own, so any combination of colors can be
        /// checked, including none.
        /// </summary>
        void CreateKeepColorMenu()
        {
            tsmRtbMenu[0] = new ToolStripMenuItem("保留黑色", null, tsmKeepBlack_Click);
            tsmRtbMenu[0].Checked = true;
            tsmRtbMenu[1] = new ToolStripMenuItem("保留红色", null, tsmKeepRed_Click);
            tsmRtbMenu[2] = new ToolStripMenuItem("保留蓝色", null, tsmKeepBlue_Click);

            ctmsRtbMenu = new ContextMenuStrip();
            ctmsRtbMenu.Items.AddRange(tsmRtbMenu);
        }

        /// <summary>
        /// The items are built without CheckOnClick, so each handler flips Checked by hand; without
        /// this, a click would not change the mark.
        /// </summary>
        void tsmKeepBlack_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked)
            {
                (sender as ToolStripMenuItem).Checked = false;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = true;
            }
        }
        /// <summary>
        /// Same toggle as tsmKeepBlack_Click, applied to the blue item.
        /// </summary>
        void tsmKeepBlue_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked)
            {
                (sender as ToolStripMenuItem).Checked = false;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = true;
            }
        }
        /// <summary>
        /// Same toggle as tsmKeepBlack_Click, applied to the red item.
        /// </summary>
        void tsmKeepRed_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked)
            {
                (sender as ToolStripMenuItem).Checked = false;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = true;
            }
        }

        /// <summary>
        /// Reloads PIC_FOLDER into the list. Each row's subitems follow the column order set by
        /// LayoutFileList: modified time, extension, size, creation time.
        /// </summary>
        void refreshListview()
        {
            DirectoryInfo wDic = new DirectoryInfo(PIC_FOLDER);
            // The *.jpg count only decides whether the list block is shown. When at least one JPEG
            // exists, every file in the folder is listed whatever its extension; a folder with
            // a.jpg and b.txt shows both rows.
            if (wDic.GetFiles("*.jpg").Length <= 0)
            {
                // With no JPEG files the label, view-type box and list are hidden, and the old
                // rows stay as they were because nothing is cleared.
                label4.Visible = false;
                cboxPicLoadViewType.Visible = false;
                lvPicLoadFileList.Visible = false;
                return;
            }
            else
            {
                label4.Visible = true;
                cboxPicLoadViewType.Visible = true;
                lvPicLoadFileList.Visible = true;
            }

            string[] files = Directory.GetFiles(PIC_FOLDER);
            fileList = new FileInfoList(files);

            // BeginUpdate and EndUpdate hold repainting until every row has been added.
            lvPicLoadFileList.BeginUpdate();
            lvPicLoadFileList.Items.Clear();
            foreach (FileInfoWithIcon file in fileList.list)
            {
                ListViewItem item = new ListViewItem();

                // The shown text is the name up to its first dot, so 'page.01.jpg' shows 'page'
                // and two files can share a shown name. Tag keeps the full file name.
                item.Text = file.fileInfo.Name.Split(new char[] { '.' })[0];
                item.Tag = file.fileInfo.Name;
                item.ImageIndex = file.iconIndex;
                item.SubItems.Add(file.fileInfo.LastWriteTime.ToString());
                item.SubItems.Add(file.fileInfo.Extension.Replace(".", ""));
                // N0 groups digits with no decimals; for example, 1234567 bytes reads 1,234,567
                // under an English culture.
                item.SubItems.Add(string.Format("{0:N0}", file.fileInfo.Length));
                item.SubItems.Add(file.fileInfo.CreationTime.ToString());

                lvPicLoadFileList.Items.Add(item);
            }
            // Both image lists come from the new FileInfoList, so each iconIndex set above points
            // into the list it was built with.
            lvPicLoadFileList.LargeImageList = fileList.imageListLargeIcon;
            lvPicLoadFileList.SmallImageList = fileList.imageListSmallIcon;
            lvPicLoadFileList.Show();
            lvPicLoadFileList.EndUpdate();
        }

        /// <summary>
        /// Full navigator: five step groups and a closing node. The question group has load, crop,
        /// edit and classify; the attachment, answer and key-point groups each have load, crop,
        /// edit and add-again; the similar-question group has a single add node. This tree starts
        /// disabled.
        /// </summary>
        void LayoutTreeView()
        {
            tvexNavigator = new TreeViewEx(this);
            tvexNavigator.Parent = panel3;
            tvexNavigator.Location = new Point(0, 0);
            // The height is taken from panel3 once, when the tree is built.
            tvexNavigator.Size = new Size(270, panel3.ClientSize.Height);
            tvexNavigator.Font = new Font("Microsoft JhengHei", 12, FontStyle.Bold, GraphicsUnit.Point, (byte)136);
            tvexNavigator.Enabled = false;

            tvexNavigator.Nodes.Add("原题");
            tvexNavigator.Nodes[0].Nodes.Add("载入");
            tvexNavigator.Nodes[0].Nodes.Add("圈选");
            tvexNavigator.Nodes[0].Nodes.Add("修改");
            tvexNavigator.Nodes[0].Nodes.Add("分类");

            tvexNavigator.Nodes.Add("附图");
            tvexNavigator.Nodes[1].Nodes.Add("载入");
            tvexNavigator.Nodes[1].Nodes.Add("圈选");
            tvexNavigator.Nodes[1].Nodes.Add("修改");
            tvexNavigator.Nodes[1].Nodes.Add("再次增加");

            tvexNavigator.Nodes.Add("正解");
            tvexNavigator.Nodes[2].Nodes.Add("载入");
            tvexNavigator.Nodes[2].Nodes.Add("圈选");
            tvexNavigator.Nodes[2].Nodes.Add("修改");
            tvexNavigator.Nodes[2].Nodes.Add("再次增加");

            tvexNavigator.Nodes.Add("知识要点");
            tvexNavigator.Nodes[3].Nodes.Add("载入");
            tvexNavigator.Nodes[3].Nodes.Add("圈选");
            tvexNavigator.Nodes[3].Nodes.Add("修改");
            tvexNavigator.Nodes[3].Nodes.Add("再次增加");

            tvexNavigator.Nodes.Add("同类题");
            tvexNavigator.Nodes[4].Nodes.Add("新增同类题");
            tvexNavigator.Nodes.Add("本题结束");
        }

        /// <summary>
        /// Short navigator: only the question group with its four steps plus the closing node.
        /// Unlike the full tree, it stays enabled.
        /// </summary>
        void LayoutTreeViewForWQOnly()
        {
            tvexNavigator = new TreeViewEx(this);
            tvexNavigator.Parent = panel3;
            tvexNavigator.Location = new Point(0, 0);
            tvexNavigator.Size = new Size(270, panel3.ClientSize.Height);
            tvexNavigator.Font = new Font("Microsoft JhengHei", 12, FontStyle.Bold, GraphicsUnit.Point, (byte)136);

            tvexNavigator.Nodes.Add("原题");
            tvexNavigator.Nodes[0].Nodes.Add("载入");
            tvexNavigator.Nodes[0].Nodes.Add("圈选");
            tvexNavigator.Nodes[0].Nodes.Add("修改");
            tvexNavigator.Nodes[0].Nodes.Add("分类");

            tvexNavigator.Nodes.Add("本题结束");
        }

        /// <summary>
        /// Sets up the list columns and fills the list the first time. Columns are added on every
        /// call, so it must run only once; later refreshes go through refreshListview, which
        /// replaces only the rows.
        /// </summary>
        void LayoutFileList()
        {
            string[] files = Directory.GetFiles(PIC_FOLDER);
            fileList = new FileInfoList(files);

            lvPicLoadFileList.AllowColumnReorder = true;
            lvPicLoadFileList.FullRowSelect = true;
            lvPicLoadFileList.GridLines = true;
            lvPicLoadFileList.AllowColumnReorder = true;
            sorter = new mySorter();
            lvPicLoadFileList.ListViewItemSorter = sorter;
            sorter.SortOrder = SortOrder.Ascending;
            // A width of -2 auto-sizes each column to its header text. The column order must match
            // the subitems added per row.
            lvPicLoadFileList.Columns.Add("名称", -2, HorizontalAlignment.Left);
            lvPicLoadFileList.Columns.Add("修改日期", -2, HorizontalAlignment.Left);
            lvPicLoadFileList.Columns.Add("类型", -2, HorizontalAlignment.Left);
            lvPicLoadFileList.Columns.Add("大小", -2, HorizontalAlignment.Left);
            lvPicLoadFileList.Columns.Add(FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"), -2, HorizontalAlignment.Left);
            lvPicLoadFileList.BeginUpdate();
            // Unlike refreshListview, this fills the list even when the folder has no JPEG files,
            // and it does not clear rows first.
            foreach (FileInfoWithIcon file in fileList.list)
            {
                ListViewItem item = new ListViewItem();

                item.Text = file.fileInfo.Name.Split(new char[] { '.' })[0];
                item.Tag = file.fileInfo.Name;
                item.ImageIndex = file.iconIndex;
                item.SubItems.Add(file.fileInfo.LastWriteTime.ToString());
                item.SubItems.Add(file.fileInfo.Extension.Replace(".", ""));
                item.SubItems.Add(string.Format("{0:N0}", file.fileInfo.Length));
                item.SubItems.Add(file.fileInfo.CreationTime.ToString());

                lvPicLoadFileList.Items.Add(item);
            }
            lvPicLoadFileList.LargeImageList = fileList.imageListLargeIcon;
            lvPicLoadFileList.SmallImageList = fileList.imageListSmallIcon;
            lvPicLoadFileList.Show();
            lvPicLoadFileList.EndUpdate();
        }

        /// <summary>
        /// Setting SelectedIndex to 0 throws if a combo has no items, so every box set here needs
        /// at least one entry.
        /// </summary>
        void LayoutWQFieldSet()
        {
            //新增原题控制项目
            cboxGrade.SelectedIndex = 0;
            cboxSubject.SelectedIndex = 0;
            cboxWQSource.SelectedIndex = 0;
            cboxWQReason.SelectedIndex = 0;
            cboxWQType.SelectedIndex = 0;
            cboxWQStyle.SelectedIndex = 0;
            cboxWQTopic.SelectedIndex = 0;
            cboxWQSource.SelectedIndex = 0;
            cboxWQSource.SelectedIndex = 0;
            cboxWQSource.SelectedIndex = 0;
            cboxWQSource.SelectedIndex = 0;
            cboxWQSource.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps a step ID to a tab page. 9 and 13 open the load page; 2, 6, 10 and 14 open the crop
        /// page; 3, 7, 11 and 15 the edit page; 8, 12 and 16 the add-again page; 17 the similar
        /// page; 18 the new-question page. IDs outside 0 to the tree's page count minus one are
        /// ignored, leaving the current page and CurrPageID unchanged.
        /// </summary>
        public void ShowTabPage(int pageID)
        {
            if ((pageID < 0) || (pageID >= tvexNavigator.getWQPageCount()))
            {//無效索引值
                return;
            }

            CurrPageID = pageID;

            // In the short navigator, ID 5 opens the new-question page instead of the load page.
            if (CurrPageID == 5)
            {
                if (fNavigatorSimple == 1)
                {
                    tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpAddNewWQ);
                }
                else
                {
                    tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpWQPicLoad);
                }
            }
            else if ((CurrPageID == 9) || (CurrPageID == 13))
            {
                tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpWQPicLoad);
            }
            else if ((CurrPageID == 2) || (CurrPageID == 6) || (CurrPageID == 10) || (CurrPageID == 14))
            {
                tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpWQPicCrop);
            }
            else if ((CurrPageID == 3) || (CurrPageID == 7) || (CurrPageID == 11) || (CurrPageID == 15))
            {
                tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpWQPicEdit);
            }
            else if ((CurrPageID == 8) || (CurrPageID == 12) || (CurrPageID == 16))
            {
                tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpReAdd);
            }
            else if (CurrPageID == 17)
            {
                tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpAddSimilar);
            }
            else if (CurrPageID == 18)
            {
                tabControl1.SelectedIndex = tabControl1.TabPages.IndexOf(tpAddNewWQ);
            }
            else
            {
                // Any other ID, such as 0, 1 or 4, selects the tab at the same index, so those
                // steps depend on the tab order.
                tabControl1.SelectedIndex = CurrPageID;
            }

            // Runs only after CurrPageID and the tab are set, because the layout switch reads that
            // field.
            UpdateTabPageLayout();
        }

        /// <summary>
        /// Marks page 0 as done and repaints the tree so the mark shows; it does not change the
        /// page.
        /// </summary>
        private void btnPWQNext_Click(object sender, EventArgs e)
        {
            tvexNavigator.setPageDone(0, true);
            tvexNavigator.Refresh();
        }

        /// <summary>
        /// One tab page serves several steps, so each step sets its own title and button visibility
        /// here. IDs without a case, such as 4, 17 and 18, keep whatever state the controls already
        /// had.
        /// </summary>
        void UpdateTabPageLayout()
        {
            #region **********切换Tab画面PageID时UI排版参数配置**********
            switch (CurrPageID)
            {
                // The first load step hides labPicLoadUseWQPic, btnPicLoadUseWQPic and every
                // navigation button.
                case 1:
                    {
                        labPicLoadTitle.Text = "请选择加载原题来源";
                        labPicLoadUseWQPic.Visible = false;
                        btnPicLoadUseWQPic.Visible = false;
                        btnPicLoadPrev.Visible = false;
                        btnPicLoadGoMain.Visible = false;
                        btnPicLoadAddNew.Visible = false;
                        btnPicLoadNext.Visible = false;
                    }
                    break;
                case 5:
                    {
                        labPicLoadTitle.Text = "请选择加载附图来源";
                        labPicLoadUseWQPic.Visible = true;
                        btnPicLoadUseWQPic.Visible = true;
                        btnPicLoadPrev.Visible = true;
                        btnPicLoadGoMain.Visible = true;
                        btnPicLoadAddNew.Visible = true;
                        btnPicLoadNext.Visible = true;
                        // On later load steps the next button is relabelled to skip that item.
                        btnPicLoadNext.Text = "跳过附图";
                    }
                    break;
                case 9:
                    {
                        labPicLoadTitle.Text = "请选择加载正解来源";
                        labPicLoadUseWQPic.Visible = true;
                        btnPicLoadUseWQPic.Visible = true;
                        btnPicLoadPrev.Visible = true;
                        btnPicLoadGoMain.Visible = true;
                        btnPicLoadAddNew.Visible = true;
                        btnPicLoadNext.Visible = true;
                        btnPicLoadNext.Text = "跳过正解";
                    }
                    break;
                // Among the later load steps, only 13 hides btnPicLoadUseWQPic; steps 5 and 9 show
                // it.
                case 13:
                    {
                        labPicLoadTitle.Text = "请选择加载知识要点来源";
                        labPicLoadUseWQPic.Visible = false;
                        btnPicLoadUseWQPic.Visible = false;
                        btnPicLoadPrev.Visible = true;
                        btnPicLoadGoMain.Visible = true;
                        btnPicLoadAddNew.Visible = true;
                        btnPicLoadNext.Visible = true;
                        btnPicLoadNext.Text = "跳过知识要点";
                    }
                    break;
                // Crop step 2 hides the GoMain and AddNew buttons; steps 6, 10 and 14 show them.
                case 2:
                    {
                        labPicCropTitle.Text = "请圈选需要的题目";
                        btnPicCropGoMain.Visible = false;
                        btnPicCropAddNew.Visible = false;
                    }
                    break;
                case 6:
                    {
                        labPicCropTitle.Text = "请圈选需要的附图";
                        btnPicCropGoMain.Visible = true;
                        btnPicCropAddNew.Visible = true;
                    }
                    break;
                case 10:
                    {
                        labPicCropTitle.Text = "请圈选需要的正解";
                        btnPicCropGoMain.Visible = true;
                        btnPicCropAddNew.Visible = true;
                    }
                    break;
                case 14:
                    {
                        labPicCropTitle.Text = "请圈选需要的知识要点";
                        btnPicCropGoMain.Visible = true;
                        btnPicCropAddNew.Visible = true;
                    }
                    break;
                // Edit steps 3 and 7 hide the rich text box; only 11 and 15 show it, with titles
                // that add answers or key points.
                case 3:
                    {
                        labPicEditTitle.Text = "清除不需要的文字或脏污";
                        rtboxPicEditText.Visible = false;
                        btnPicEditGoMain.Visible = false;
                        btnPicEditAddNew.Visible = false;
                    }
                    break;
                case 7:
                    {
                        labPicEditTitle.Text = "清除不需要的文字或脏污";
                        rtboxPicEditText.Visible = false;
                        btnPicEditGoMain.Visible = true;
                        btnPicEditAddNew.Visible = true;
                    }
                    break;
                case 11:
                    {
                        labPicEditTitle.Text = "清除不需要的文字、脏污和增加正确解答";
                        rtboxPicEditText.Visible = true;
                        btnPicEditGoMain.Visible = true;
                        btnPicEditAddNew.Visible = true;
                    }
                    break;
                case 15:
                    {
                        labPicEditTitle.Text = "清除不需要的文字、脏污和增加知识要点";
                        rtboxPicEditText.Visible = true;
                        btnPicEditGoMain.Visible = true;
                        btnPicEditAddNew.Visible = true;
                    }
                    break;
                // Each add-again step rebuilds dgvReAddRecList through its own layout method. The
                // preview text box is hidden for 8 and shown for 12 and 16.
                case 8:
                    {
                        labReAddTitle.Text = "是否再次新增附图";
                        rtboxReAddPreviewText.Visible = false;
                        LayoutWQDGV_WQAttachList();
                    }
                    break;
                case 12:
                    {
                        labReAddTitle.Text = "是否再次新增正解";
                        rtboxReAddPreviewText.Visible = true;
                        LayoutWQDGV_AnswerList();
                    }
                    break;
                case 16:
                    {
                        labReAddTitle.Text = "是否再次新增知识要点";
                        rtboxReAddPreviewText.Visible = true;
                        LayoutWQDGV_ConceptList();
                    }
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds the attachment grid from nothing: rows are cleared before columns, then two
        /// text columns are added, followed by three image columns named colCopy, colDel and
        /// colEdit.
        /// </summary>
        void LayoutWQDGV_WQAttachList()
        {
            dgvReAddRecList.Rows.Clear();
            dgvReAddRecList.Columns.Clear();

            Int32 BtnColWidth = 60;

            dgvReAddRecList.Columns.Add("colAttachName", "附图名称");
            dgvReAddRecList.Columns["colAttachName"].Width = 100;

            dgvReAddRecList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
            dgvReAddRecList.Columns["colCreateDate"].Width = 150;

            DataGridViewImageColumn btnColCopy = new DataGridViewImageColumn();
            btnColCopy.Image = DrariRen.Properties.Resources.Copys;
            btnColCopy.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnColCopy.Width = BtnColWidth;
            btnColCopy.Name = "colCopy";
            btnColCopy.HeaderText = "";
            dgvReAddRecList.Columns.Add(btnColCopy);

            DataGridViewImageColumn btnColDel = new DataGridViewImageColumn();
            btnColDel.Image = DrariRen.Properties.Resources.ic_delete_48x48_normal;
            btnColDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnColDel.Width = BtnColWidth;
            btnColDel.Name = "colDel";
            btnColDel.HeaderText = "";
            dgvReAddRecList.Columns.Add(btnColDel);

            DataGridViewImageColumn btnColEdit = new DataGridViewImageColumn();
            btnColEdit.Image = DrariRen.Properties.Resources.Edit_copy;
            btnColEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnColEdit.Width = BtnColWidth;
            btnColEdit.Name = "colEdit";
            btnColEdit.HeaderText = "";
            dgvReAddRecList.Columns.Add(btnColEdit);

            // Rows alternate between grey and white, with no cell borders.
            dgvReAddRecList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
            dgvReAddRecList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            dgvReAddRecList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            
            // Adds three rows numbered by post-incrementing fCurrAttachSNo, so the first call
            // gives suffixes 1, 2, 3 and the next gives 4, 5, 6. The image cells get null, so each
            // shows its column's Image.
            for (int i = 0; i < 3; i++)
            {
                dgvReAddRecList.Rows.Add(FormMain.m_ResLang.GetString("MAIN_GENERAL_WQATTACH") + Convert.ToString(fCurrAttachSNo++), DateTime.Now.ToString("yyyy-MM-dd"), null, null, null);
            }
        }

        /// <summary>
        /// Path of the page last loaded by LoadPageForCrop.
        /// </summary>
        string m_szPicNow = "";
        #region **********圈选相关**********
        /// <summary>
        /// Zoom factor, mouse-drag state and erase rectangles are kept separately for the crop and
        /// edit pages; each starts at zoom 1 with empty lists.
        /// </summary>
        int m_zoomRatio_Crop = 1;
        int m_zoomRatio_Edit = 1;
        Rectangle m_EraseRect;
        bool bMousedown_Crop = false;
        bool bMousedown_Edit = false;
        Point m_PtEraseStart;
        Point m_PtEraseEnd;
        List<Rectangle> m_ListEraseRect_Crop = new List<Rectangle>();
        List<Rectangle> m_ListEraseRect_Edit = new List<Rectangle>();
        /// <summary>
        /// Selection rectangle over PB_CropPreview, created in the constructor.
        /// </summary>
        UserRect URect;
        #endregion
        bool fSetPicturebox=false;
        /// <summary>
        /// Built by CreateKeepColorMenu from the three items in tsmRtbMenu.
        /// </summary>
        ContextMenuStrip ctmsRtbMenu;
        public ToolStripMenuItem[] tsmRtbMenu = new ToolStripMenuItem[3];

        /// <summary>
        /// Set to the loaded path by LoadPageForCrop, alongside m_szPicNow.
        /// </summary>
        string m_szFileOrg = "";

        bool StarMousedown = false;
        Point StarStartpoint;
        Point StarEndpoint;
        /// <summary>
        /// Star widgets parented to pboxWQImportance and pboxWQMastery; their mouse events go to
        /// those boxes' handlers.
        /// </summary>
        RatingBar m_rbarImportance;
        RatingBar m_rbarMastery;
        DateTime m_SavePicDT;

        private System.ComponentModel.IContainer components;
        private Panel panel2;
        private TabControl tabControl1;
        private TabPage tpWQStart;
        private Panel panel4;
        private TabPage tpWQPicLoad;
        private Button btnPicLoadUseWQPic;
        private Label labPicLoadUseWQPic;
        private Button btnPicLoadNext;
        private Button btnPicLoadPrev;
        private Button btnPicLoadAddNew;
        private Button btnPicLoadGoMain;
        private ListView lvPicLoadFileList;
        private ComboBox cboxPicLoadViewType;
        private Label label4;
        private Label label3;
        private Label labPicLoadTitle;
        private Button btnPicLoadScan;
        private TabPage tpWQPicCrop;
        private Button btnPicCropAddNew;
        private Button btnPicCropGoMain;
        private Button btnPicCropPrev;
        private Button btnPicCropNext;
        private Panel panPicCropPreview;
        /// <summary>
        /// Public, and handed to URect in the constructor as its picture box.
        /// </summary>
        public PictureBox PB_CropPreview;
        private Panel panPicCropToolbar;
        private CheckBox CB_PicCropGrayLevel;
        private Button btnPicCropUndo;
        private TrackBar tbarPicCropGrayLevel;
        private CheckBox chkPicCropErase;
        private Label labPicCropZoomRate;
        private Button btnPicCropFitWin;
        public CheckBox chkPicCropKeepColor;
        private Button btnPicCropZoomOut;
        private Button btnPicCropZoomIn;
        private Button btnPicCropSelColor;
        private CheckBox chkPicCropCrop;
        private Button btnPicCropR90;
        private Button btnPicCropL90;
        private Label labPicCropTitle;
        private TabPage tpWQPicEdit;
        private Button btnPicEditAddNew;
        private Button btnPicEditGoMain;
        private Panel panPicEditToolbar;
        private Button btnPicEditGrayLevel;
        private Button btnPicEditUndo;
        private TrackBar tbarPicEditGrayLevel;
        private CheckBox chkPicEditErase;
        private Label labPicEditZoomRate;
        private Button btnPicEditFitWin;
        private CheckBox chkPicEditKeepColor;
        private Button btnPicEditZoomOut;
        private Button btnPicEditZoomIn;
        private Button btnPicEditSelColor;
        private CheckBox chkPicEditCrop;
        private Button btnPicEditR90;
        private Button btnPicEditL90;
        private Button btnPicEditPrev;
        private Button btnPicEditNext;
        private Panel panPicEditPreview;
        private PictureBox PB_PicEditPreview;
        private Label labPicEditTitle;
        private RichTextBox rtboxPicEditText;
        private TabPage tpWQFieldSet;
        private Button btnFieldSetPrev;
        private Button btnFieldSetNext;
        private Label label6;
        private ComboBox cboxWQStyle;
        private ComboBox cboxWQReason;
        private ComboBox cboxWQType;
        private Label labMastery;
        private PictureBox pboxWQMastery;
        private PictureBox pboxWQImportance;
        /// <summary>
        /// tbarMastery and tbarImportance hold the values the stars display, read once in the
        /// constructor.
        /// </summary>
        private TrackBar tbarMastery;
        private Label labImportance;
        private TrackBar tbarImportance;
        private ComboBox cboxWQTopic;
        private ComboBox cboxWQSource;
        private ComboBox cboxGrade;
        private ComboBox cboxSubject;
        private DateTimePicker dateTimePicker1;
        private RichTextBox rtboxPictureTag;
        /// <summary>
        /// Shared by add-again steps 8, 12 and 16; UpdateTabPageLayout retitles it for each.
        /// </summary>
        private TabPage tpReAdd;
        private RichTextBox rtboxReAddPreviewText;
        private DataGridView dgvReAddRecList;
        private Button btnReAddReAdd;
        private Button btnReAddAddNew;
        private Button btnReAddGoMain;
        private Button btnReAddPrev;
        private Button btnReAddNext;
        private Panel panReAddPreview;
        private PictureBox pboxReAddPreview;
        private Panel panReAddToolbar;
        private Button btnReAddGrayLevel;
        private Button btnReAddUndo;
        private Button btnReAddSave;
        private TrackBar tbarReAddGrayLevel;
        private CheckBox chkReAddErase;
        private Label labReAddZoomRate;
        private Button btnReAddFitWin;
        private CheckBox chkReAddKeepColor;
        private Button btnReAddZoomOut;
        private Button btnReAddZoomIn;
        private Button btnReAddSelColor;
        private CheckBox chkReAddCrop;
        private Button btnReAddR90;
        private Button btnReAddL90;
        private Label labReAddTitle;
        private TabPage tpAddSimilar;
        private DataGridView dgvSimilarRecList;
        private Button btnSimilarReAdd;
        private Button btnSimilarAddNew;
        private Button btnSimilarGoMain;
        private Button btnSimilarPrev;
        private Button btnSimilarNext;
        private Label labSimilarTitle;
        /// <summary>
        /// Reached for ID 18, and also for ID 5 in the short navigator.
        /// </summary>
        private TabPage tpAddNewWQ;
        private Button btnNewWQAddNew;
        private Button btnNewWQGoMain;
        private Button btnNewWQPrev;
        private Label labNewWQ;
        private Panel panel1;
        private Button btnWQStartNext;
        private Label label1;
        private Button btnWQStartExit;
        /// <summary>
        /// Hosts the navigator tree, which takes its height from this panel's client area when the
        /// tree is built.
        /// </summary>
        private Panel panel3;
    }
}
