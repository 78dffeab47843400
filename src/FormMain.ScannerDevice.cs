/*
 * Drives the main form's page viewer, scan list and scanner connection. The rotate buttons turn
 * the shown bitmap, write it back over the selected list entry's file, and re-apply the zoom by
 * calling the zoom handlers. Zoom state lives in m_nZoomRatio, from 1 to 4, which those handlers
 * keep in step with the picture box size and the button states. At startup, InitPath and
 * InitialSQL prepare folders and the database file, and initDataBase then opens a second
 * connection to the same file. The static scanner callbacks get the form back from the handle they
 * receive and route each finished scan or processed image to the list, the wizard, the editor or a
 * picture box. WndProc re-runs device discovery when devices come or go.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using NPOI;
using NPOI.XSSF.UserModel;
using System.Reflection;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;

namespace DrariRen
{
    public partial class FormMain : Form
    {


        /// <summary>
        /// Turns the selected page a quarter turn counterclockwise and saves it over its file. The
        /// selected row is found by walking every item, so with several selected the last one is
        /// used, and with none j stays 0.
        /// </summary>
        private void btnL90_Click(object sender, EventArgs e)
        {
            // With no image shown there is nothing to turn or save, so the list and files are left
            // alone.
            if (PB_Main.Image == null)
            {
                return;
            }
            int j = 0;
            foreach(ListViewItem LVI in lvScanList.Items)
            {
                if(LVI.Selected == true)
                    j = LVI.Index;
            }
            // A single path is the scan itself; "a,b" pairs keep the edited image second, so the
            // rotation overwrites the second entry and turns the first (the original, which a new
            // gray level starts from) as well.
            string[] paths = m_arScanList[j].Split(',');
            // Rotation mutates the displayed Image in place, then the same bitmap is written back
            // to disk at quality 100 so the file and the view stay in step.
            // A fresh copy is turned: libgdiplus crashes turning a bitmap it has already drawn.
            PB_Main.Image = (Bitmap)PB_Main.Image.Clone();
            PB_Main.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
            EncoderParameters encoderParameters = new EncoderParameters(1);
            encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
            // With one path the scan file is overwritten; with a pair only the second, edited file
            // takes the shown bitmap.
            PB_Main.Image.Save(paths.Count()==1? paths[0] : paths[1], GetEncoder(ImageFormat.Jpeg), encoderParameters);
            if (paths.Count() > 1)
                RotateOriginal(paths[0], System.Drawing.RotateFlipType.Rotate270FlipNone, encoderParameters);
            PB_Main.Refresh();
            // The zoom level is remembered, the view is brought back to 1x, and zoom-in is
            // replayed nZoomRatio-1 times. At 3x that means fit to 1x, then two doublings back to
            // 3x.
            int nZoomRatio = m_nZoomRatio;
            btnFitWin_Click(null, null);
            RefreshScanList(false);
            for(int x=(nZoomRatio-1);x>0;x--)
            {
                btnZoomIn_Click(null, null); 
            }
            URect.setCropButtonUnChecked();
        }

        /// <summary>
        /// Turns a gray-removed page's original file as its shown page was turned, so a new gray
        /// level starts from the turned page.
        /// </summary>
        private void RotateOriginal(string szPath, System.Drawing.RotateFlipType type, EncoderParameters encoderParameters)
        {
            // The whole file is read into a MemoryStream first, so the image is not loaded
            // straight from the file and Save can write back to the same path.
            using (Image imgOrg = Image.FromStream(new MemoryStream(File.ReadAllBytes(szPath))))
            {
                imgOrg.RotateFlip(type);
                imgOrg.Save(szPath, GetEncoder(ImageFormat.Jpeg), encoderParameters);
            }
        }

        /// <summary>
        /// Mirrors btnL90_Click, but turns clockwise with Rotate90FlipNone; the same path pairing,
        /// save at quality 100, zoom replay and crop reset follow.
        /// </summary>
        private void btnR90_Click(object sender, EventArgs e)
        {
            if (PB_Main.Image == null)
            {
                return;
            }
            int j = 0;
            foreach (ListViewItem LVI in lvScanList.Items)
            {
                if (LVI.Selected == true)
                    j = LVI.Index;
            }
            string[] paths = m_arScanList[j].Split(',');
            // A fresh copy is turned: libgdiplus crashes turning a bitmap it has already drawn.
            PB_Main.Image = (Bitmap)PB_Main.Image.Clone();
            PB_Main.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
            EncoderParameters encoderParameters = new EncoderParameters(1);
            encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
            PB_Main.Image.Save(paths.Count()==1 ? paths[0] : paths[1], GetEncoder(ImageFormat.Jpeg), encoderParameters);
            if (paths.Count() > 1)
                RotateOriginal(paths[0], System.Drawing.RotateFlipType.Rotate90FlipNone, encoderParameters);
            PB_Main.Refresh();
            int nZoomRatio = m_nZoomRatio;
            btnFitWin_Click(null, null);
            RefreshScanList(false);
            for (int x = (nZoomRatio - 1); x > 0; x--)
            {
                btnZoomIn_Click(null, null);
            }
            URect.setCropButtonUnChecked();
        }


        /// <summary>
        /// Each step doubles the picture box's width and height, so 4x is eight times the 1x size
        /// on each side. A 500-pixel-wide box becomes 1000, 2000 and 4000 wide.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            if (PB_Main.Image == null)
            {
                return;
            }
            // The ratio is raised first and lowered again if it passes 4, so a click at 4x changes
            // nothing.
            m_nZoomRatio++;

            if (m_nZoomRatio > 4)
            {
                m_nZoomRatio--;
                return;
            }
            else
            {
                PB_Main.Width = PB_Main.Width * 2;
                PB_Main.Height = PB_Main.Height * 2;
            }

            // At the top level zoom-in is disabled on both the button and the toolbar.
            if (m_nZoomRatio == 4)
            {
                btnZoomIn.Enabled = false;
                TSB_ZoomIn.Enabled = false;
            }
            else
            {
                // While m_bBtnEnable is false, the toolbar button stays off and m_bZoomInBtn is
                // set in its place; the form button is not touched.
                if (m_bBtnEnable)
                {
                    btnZoomIn.Enabled = true;
                    TSB_ZoomIn.Enabled = true;
                }
                else
                {
                    TSB_ZoomIn.Enabled = false;
                    m_bZoomInBtn = true;
                }
            }
            // Once past 1x, zooming out is possible, so zoom-out is enabled by the same
            // m_bBtnEnable rule.
            if (m_bBtnEnable)
            {
                btnZoomOut.Enabled = true;
                TSB_ZoomOut.Enabled = true;
            }
            else
            {
                TSB_ZoomOut.Enabled = false;
                m_bZoomOutBtn = true;
            }
            // The label and the status-strip item both show the level, for example "3x".
            lbZoomRatio.Text = m_nZoomRatio.ToString() + "x";
            LSB_ZoomRatio.Text = m_nZoomRatio.ToString() + "x";
            URect.setCropButtonUnChecked();
        }

        /// <summary>
        /// Zoom-out undoes one doubling, with 1x as the floor. Reaching 1x disables zoom-out, and
        /// zoom-in is re-enabled in every case, without the m_bBtnEnable check that btnZoomIn_Click
        /// uses.
        /// </summary>
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            if(PB_Main.Image == null)
            {
                return;
            }
            m_nZoomRatio--;

            if (m_nZoomRatio < 1)
            {
                m_nZoomRatio++;
                return;
            }
            else
            {
                // Integer division drops odd pixels, so a 1001-pixel width becomes 500.
                PB_Main.Width = PB_Main.Width / 2;
                PB_Main.Height = PB_Main.Height / 2;
                if(m_nZoomRatio == 1)
                {
                    btnZoomOut.Enabled = false;
                    TSB_ZoomOut.Enabled = false;
                }
                else
                {
                    btnZoomOut.Enabled = true;
                    TSB_ZoomOut.Enabled = true;
                }
                btnZoomIn.Enabled = true;
                TSB_ZoomIn.Enabled = true;
            }
            

            
            lbZoomRatio.Text = m_nZoomRatio.ToString() + "x";
            LSB_ZoomRatio.Text = m_nZoomRatio.ToString() + "x";
            URect.setCropButtonUnChecked();
        }

        /// <summary>
        /// Steps down to 1x by calling zoom-out once per level above 1. From 4x that is three
        /// calls: 4 to 3, 3 to 2, 2 to 1.
        /// </summary>
        private void btnFitWin_Click(object sender, EventArgs e)
        {
            if(m_nZoomRatio == 1)
            {
                return;
            }
            // The count is copied first because each btnZoomOut_Click call lowers m_nZoomRatio,
            // and the loop bound would otherwise shrink as it runs.
            int rateCount = m_nZoomRatio;
            for (int i=0;i<(rateCount-1);i++)
            {
                btnZoomOut_Click(null, null);
            }
        }
        /// <summary>
        /// Deletes the selected page's files and its list entry, then refreshes the list. As in the
        /// rotate handlers, the last selected row wins, and row 0 is used when none is selected.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (m_arScanList.Count == 0)
            {
                return;
            }
            int j = 0;
            foreach(ListViewItem item in lvScanList.Items)
            {
                if(item.Selected == true)
                {
                    j = item.Index;
                }
            }

            // The shown bitmap is disposed and cleared before any file behind the entry is
            // deleted.
            if (PB_Main.Image != null)
                PB_Main.Image.Dispose();
            PB_Main.Image = null;
            // The list entry is removed after its files (the page, and for a gray-removed page
            // "original,processed,level" its first two parts), keeping index j valid for the delete.
            foreach (string szFile in m_arScanList[j].Split(',').Take(2))
                File.Delete(szFile);
            m_arScanList.RemoveAt(j);
            RefreshScanList(false, true);
        }
        /// <summary>
        /// Makes sure the save, temp, document, scan and database folders exist.
        /// Directory.CreateDirectory also creates any missing parent folders, and existing folders
        /// are left as they are.
        /// </summary>
        private void InitPath()
        {
            if (!Directory.Exists(m_szSavePath))
            {
                Directory.CreateDirectory(m_szSavePath);
            }
            if (!Directory.Exists(m_szTmpPath))
            {
                Directory.CreateDirectory(m_szTmpPath);
            }
            if (!Directory.Exists(m_szDocPath))
            {
                Directory.CreateDirectory(m_szDocPath);
            }
            if (!Directory.Exists(m_szScanFile))
            {
                Directory.CreateDirectory(m_szScanFile);
            }
            if (!Directory.Exists(m_szDBPath))
            {
                Directory.CreateDirectory(m_szDBPath);
            }
        }

        /// <summary>
        /// Picks the newest DrariRen*.db in the data folder by the digits in its path, compares it
        /// with the bundled one under the program's res folder, and copies the bundled file in when
        /// it is newer or none exists.
        /// </summary>
        private void InitialSQL()
        {
            // The shared application data folder is created first if it is missing.
            if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+ "\\Belmeza\\DrariRen\\"))
            {
                System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Belmeza\\DrariRen\\");
            }

            string szTmp_DBFileName = "";
            string sResDBFileName = "";
            int nTmp_DBVer = 0,
                nResDBVer = 0;
            // m_szDBPath can already hold a file path, since this method ends by setting it to
            // one, so it is cut back to its folder before searching.
            if(m_szDBPath.Contains(".db"))
            {
                m_szDBPath = Path.GetDirectoryName(m_szDBPath);
            }

            string[] DBList = Directory.GetFileSystemEntries(m_szDBPath, "DrariRen*.db");

            foreach (string item in DBList)
            {
                // The version is every digit in the file name, as for the bundled file below; digits
                // in a directory name take no part in the comparison.
                string szTmpVer = Regex.Replace(Path.GetFileNameWithoutExtension(item), "[^0-9]", "");
                // szTmpVer2 is the version of the best file found so far, recomputed on each pass;
                // it is empty on the first pass.
                string szTmpVer2 = Regex.Replace(Path.GetFileNameWithoutExtension(szTmp_DBFileName), "[^0-9]", "");

                // A name with no digits would give an empty string, which Convert.ToInt32 cannot
                // parse, so it counts as version 0.
                if (string.IsNullOrEmpty(szTmpVer))
                    szTmpVer = "0";
                if (string.IsNullOrEmpty(szTmpVer2))
                    szTmpVer2 = "0";
                // The first entry is always taken while nothing is chosen; after that only a
                // strictly higher number replaces it. With files numbered 9 and 12, the 12 file
                // wins whatever the listing order.
                if (Convert.ToInt32(szTmpVer) > Convert.ToInt32(szTmpVer2) || string.IsNullOrEmpty(szTmp_DBFileName))
                {
                    szTmp_DBFileName = item;
                    nTmp_DBVer = Convert.ToInt32(szTmpVer);
                }
            }

            string[] ResDBList = Directory.GetFileSystemEntries(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\res", "DrariRen*.db");

            // Only the last matching entry in the res folder is kept as the bundled database.
            foreach (string item in ResDBList)
            {
                sResDBFileName = item;
            }

            // The path opened at the end is the data folder joined with the bundled file's name,
            // whether or not a copy is made.
            m_szDBPath = Path.Combine(m_szDBPath, Path.GetFileName(sResDBFileName));
            // With no database in the data folder, the bundled one is copied in. If there is no
            // bundled file either, an alert is shown and the application exits before any
            // connection is opened.
            if (string.IsNullOrEmpty(szTmp_DBFileName))
            {
                if (string.IsNullOrEmpty(sResDBFileName))
                {
                    MessageBox.Show(m_ResLang.GetString("MAIN_ALERT6"), m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Application.Exit();
                    return;
                }
                File.Copy(sResDBFileName, m_szDBPath);
            }
            else
            {
                // The bundled file's version is read from the digits in its name, the same way as
                // the data-folder files.
                nResDBVer = Convert.ToInt32(Regex.Replace(Path.GetFileNameWithoutExtension(sResDBFileName), "[^0-9]", ""));
                if (nResDBVer > nTmp_DBVer)
                {
                    File.Copy(sResDBFileName, m_szDBPath);
                }
            }
            // After an upgrade copy, the contents of each table listed in TABLE_VERSION are
            // carried from the old file into the new one. A table that fails with a
            // SQLiteException is skipped, and the rest still go through.
            if (!string.IsNullOrEmpty(szTmp_DBFileName) && nResDBVer > nTmp_DBVer)
            {
                for (int i = 0; i < TABLE_VERSION.Length; i++)
                {
                    try
                    {
                        InsertCmd_Values(szTmp_DBFileName, m_szDBPath, TABLE_VERSION[i]);
                    }
                    catch (SQLiteException)
                    {
                        continue;
                    }
                }
            }
            // The connection stays open in sqlite_conn for the rest of the form's use.
            sqlite_conn = new SQLiteConnection("Data source=" + m_szDBPath);
            sqlite_conn.Open();
        }

        /// <summary>
        /// 連線資料庫进行初始化
        /// </summary>
        private void initDataBase()
        {
            // Opens a second connection, m_SqlConn, which reads m_szDBPath as a file path. That is
            // the form InitialSQL leaves it in, so this must run after InitialSQL. DBConnecter and
            // an empty DataTable are built on top of it.
            m_SqlConn = new SQLiteConnection("Data source = " + m_szDBPath);
            m_SqlConn.Open();
            m_DBConnecter = new DBConnecter(m_SqlConn);
            m_DataTable = new DataTable();
        }

        /// <summary>
        /// Static notify callback from the scanning SDK. It handles two codes: finished scans
        /// arrive as IMAGE_DONE with plain names, and processed images arrive as IP_END with a tag
        /// in their name that picks where the result goes. pImageDefParam1Out is the base name of a
        /// .jpg in the temp folder.
        /// </summary>
        public static void fnNotifyCallback(
            nint hSPDevHndOut,
            ENUM_AVISP_NOTIFY_CODE enNotifyCodeOut,
            ENUM_AVIIP_EXCEPTION_CODE enExcCodeOut,
            ref ENUM_AVIIP_EXC_OPT enExcOpIn,
            string pImageDefParam1Out,
            string pImageDefParam2Out,
            nint pUserDefParamOut,
            nint pNewImgAttr1Out,
            nint pNewImgAttr2Out,
            ENUM_AVIWRAPPERIP_PREVIEW_EXC_OPT enExcPreviewOut,
            nint pResultConfig
            )
        {
            // The callback is static, so Control.FromHandle turns the handle passed as the user
            // parameter back into the form, and all state is reached through self.
            var self = Control.FromHandle(pUserDefParamOut) as FormMain;

            switch (enNotifyCodeOut)
            {
                case ENUM_AVISP_NOTIFY_CODE.AVISP_NOTIFY_IP_IMAGE_DONE:
                    // Tagged names are processing results and are handled at IP_END, so they are
                    // ignored here.
                    if (pImageDefParam1Out.Contains("KeepColorTemp_Done") ||
                        pImageDefParam1Out.Contains("KeepColorTemp_Wizard") ||
                        pImageDefParam1Out.Contains("RemoveGrayTemp_Done") ||
                        pImageDefParam1Out.Contains("RemoveGrayTemp_Wizard") ||
                        pImageDefParam1Out.Contains("BlankExamTemp_Done") ||
                        pImageDefParam1Out.Contains("KeepColorTemp_Advance")||
                        pImageDefParam1Out.Contains("KeepColorTemp_SearchResult_Advance")||
                        pImageDefParam1Out.Contains("AddImgToTempBottom")
                        )
                    {
                        //do nothing
                    }
                    else
                    {
                        String szFilePath = self.m_szTmpPath + pImageDefParam1Out + ".jpg";
                        String szNewFilePath = self.m_szScanFile + pImageDefParam1Out + ".jpg";

                        // If the temp file is missing, nothing happens, and the cursor and scan
                        // button are not restored on this path.
                        if (System.IO.File.Exists(szFilePath))
                        {
                            // File.Copy is called with no overwrite flag, so it throws if the scan
                            // folder already has a file of that name.
                            System.IO.File.Copy(szFilePath, szNewFilePath);
                            // In the wizard, the copy in the scan folder is loaded for cropping;
                            // otherwise the temp-folder path is what goes into m_arScanList.
                            if (self.m_bWizardDlg == true)
                            {
                                self.m_frmWizardWindow.LoadPageForCrop(szNewFilePath);
                            }
                            else
                            {
                                self.m_arScanList.Add(szFilePath);
                                self.RefreshScanList(true);
                            }
                            // Controls may only be touched on the UI thread, so when the SDK calls
                            // from another thread the same steps run through Invoke.
                            if (self.InvokeRequired)
                            {
                                self.Invoke(new MethodInvoker(delegate ()
                                {
                                    self.Cursor = Cursors.Default;
                                    self.TSB_Scan.Enabled = true;
                                    self.PB_Main.Enabled = true;
                                    if(self.frmGenie != null)
                                        self.frmGenie.NextStep();
                                }
                                ));
                            }
                            else
                            {
                                self.Cursor = Cursors.Default;
                                self.TSB_Scan.Enabled = true;
                                self.PB_Main.Enabled = true;
                                if (self.frmGenie != null)
                                    self.frmGenie.NextStep();
                            }
                        }
                    }
                    break;
                case ENUM_AVISP_NOTIFY_CODE.AVISP_NOTIFY_IP_END:
                    // The null and empty check comes first because Contains would throw on a null
                    // name.
                    if (!string.IsNullOrEmpty(pImageDefParam1Out) &&
                        (pImageDefParam1Out.Contains("KeepColorTemp_Done") ||
                        pImageDefParam1Out.Contains("KeepColorTemp_Wizard") ||
                        pImageDefParam1Out.Contains("RemoveGrayTemp_Done") ||
                        pImageDefParam1Out.Contains("RemoveGrayTemp_Wizard") ||
                        pImageDefParam1Out.Contains("BlankExamTemp_Done")||
                        pImageDefParam1Out.Contains("KeepColorTemp_Advance") ||
                        pImageDefParam1Out.Contains("KeepColorTemp_SearchResult_Advance")||
                        pImageDefParam1Out.Contains("AddImgToTempBottom"))
                        )
                    {
                        // The file is opened through a stream and copied into a second bitmap. A
                        // GDI+ bitmap made from a stream needs that stream to stay open, so the
                        // copy lets the stream close and the first bitmap be disposed.
                        FileStream ImgDone = new FileStream(self.m_szTmpPath + pImageDefParam1Out + ".jpg", FileMode.Open, FileAccess.ReadWrite);

                        System.Drawing.Image ImgRead = new Bitmap(ImgDone);
                        System.Drawing.Image ImgDoneCopy = new Bitmap(ImgRead);

                        ImgDone.Close();
                        ImgRead.Dispose();

                        // Tags are tested in this order, and the first match decides the
                        // destination.
                        if (pImageDefParam1Out.Contains("KeepColorTemp_Done"))
                        {

                            // Outside the genie dialog, the image goes to the picture box chosen
                            // by URect.m_picid, and m_picid is then reset to 0. In the genie
                            // dialog, only the temp path is stored at slot m_nGenieID of
                            // m_arGeniePath.
                            if (self.m_bGenieDlg == false)
                            {
                                if (self.InvokeRequired)
                                {
                                    self.Invoke(new MethodInvoker(delegate ()
                                    {
                                        self.SendImage2Picturebox(self.URect.m_picid, ImgDoneCopy);
                                        self.setBtnEnable(false);
                                        self.SwitchUIProportionByOutside();
                                    }

                                    ));
                                }
                                else
                                {
                                    self.SendImage2Picturebox(self.URect.m_picid, ImgDoneCopy);
                                    self.setBtnEnable(false);
                                    self.SwitchUIProportionByOutside();
                                }
                                self.URect.m_picid = 0;
                            }
                            else
                            {
                                self.m_arGeniePath[self.m_nGenieID] = self.m_szTmpPath + pImageDefParam1Out + ".jpg";

                            }
                        }
                        else if (pImageDefParam1Out.Contains("KeepColorTemp_Wizard"))
                        {
                            self.m_frmWizardWindow.SendKeepColorImg(ImgDoneCopy);
                            
                        }
                        else if (pImageDefParam1Out.Contains("RemoveGrayTemp_Done"))
                        {
                            if (self.InvokeRequired)
                            {
                                self.Invoke(new MethodInvoker(delegate ()
                                {
                                    self.setRemoveGrayImg(ImgDoneCopy);
                                    self.Enabled = true;

                                }

                                ));
                            }
                            else
                            {
                                self.setRemoveGrayImg(ImgDoneCopy);
                                self.Enabled = true;
                            }
                        }
                        else if (pImageDefParam1Out.Contains("RemoveGrayTemp_Wizard"))
                        {
                            self.m_frmWizardWindow.SendRemoveGrayImg(ImgDoneCopy);
                            
                        }
                        else if (pImageDefParam1Out.Contains("BlankExamTemp_Done"))
                        {
                            if (self.InvokeRequired)
                            {
                                self.Invoke(new MethodInvoker(delegate ()
                                {
                                    self.Cursor = Cursors.Default;
                                    // The blank-exam result opens a new image editor window on the
                                    // copy.
                                    self.m_frmImageEditorWindow = new frmImageEditor(self, ImgDoneCopy, 6, null);
                                    self.m_frmImageEditorWindow.Show();

                                }

                                ));
                            }
                            else
                            {
                                self.Cursor = Cursors.Default;
                                self.m_frmImageEditorWindow = new frmImageEditor(self, ImgDoneCopy, 6, null);
                                self.m_frmImageEditorWindow.Show();
                            }
                            // Each editor-bound branch lowers m_nReadImgCnt once its image has
                            // been handed on.
                            self.m_nReadImgCnt--;
                        }
                        else if (pImageDefParam1Out.Contains("KeepColorTemp_Advance"))
                        {
                            if (self.InvokeRequired)
                            {
                                self.Invoke(new MethodInvoker(delegate ()
                                {
                                    self.m_frmImageEditorWindow.getProcessedImg(ImgDoneCopy);


                                }

                                ));
                            }
                            else
                            {
                                self.m_frmImageEditorWindow.getProcessedImg(ImgDoneCopy);
                            }
                            self.m_nReadImgCnt--;
                        }
                        else if (pImageDefParam1Out.Contains("KeepColorTemp_SearchResult_Advance"))
                        {
                            if (self.InvokeRequired)
                            {
                                self.Invoke(new MethodInvoker(delegate ()
                                {
                                    // This result goes to the editor owned by the search-result
                                    // window, not to the form's own editor.
                                    self.frmSearchResultWindow.m_frmImageEditorWindow.getProcessedImg(ImgDoneCopy);


                                }

                                ));
                            }
                            else
                            {
                                self.frmSearchResultWindow.m_frmImageEditorWindow.getProcessedImg(ImgDoneCopy);
                            }
                            self.m_nReadImgCnt--;
                        }
                        else if (pImageDefParam1Out.Contains("AddImgToTempBottom"))
                        {
                            // Indexes 0 and 1 both target PB_WQAttach. For any other value the
                            // image lands on the new, unplaced PictureBox created above.
                            PictureBox PB_AddImg = new PictureBox();
                            switch (self.m_nAddPictoIdx)
                            {
                                case 0:
                                    PB_AddImg = self.PB_WQAttach;
                                    break;
                                case 1:
                                    PB_AddImg = self.PB_WQAttach;
                                    break;
                                case 2:
                                    PB_AddImg = self.PB_AnswerPic;
                                    break;
                                case 3:
                                    PB_AddImg = self.PB_ConceptPic;
                                    break;
                            }
                            // The picture box is read and set on the UI thread, as the branches above do.
                            self.Invoke(new MethodInvoker(delegate ()
                            {
                                // An empty box takes a copy of the result. Otherwise the current
                                // image and the result are merged by IL_MergeImage into bmp, which
                                // replaces the shown image.
                                if (PB_AddImg.Image == null)
                                {
                                    PB_AddImg.Image = new Bitmap(ImgDoneCopy);
                                }
                                else
                                {
                                    Bitmap bmp = null;
                                    UserRect.IL_MergeImage(new Bitmap(PB_AddImg.Image), new Bitmap(ImgDoneCopy), 0, ref bmp);
                                    PB_AddImg.Image = bmp;
                                }
                            }));
                        }
                    }
                    // Every IP_END restores the scan button, the picture box and the cursor,
                    // whatever the tag.
                    if (self.InvokeRequired)
                    {
                        self.Invoke(new MethodInvoker(delegate ()
                        {
                            self.TSB_Scan.Enabled = true;
                            self.PB_Main.Enabled = true;
                            self.Cursor = Cursors.Default;

                        }

                        ));
                    }
                    else
                    {
                        self.TSB_Scan.Enabled = true;
                        self.PB_Main.Enabled = true;
                        self.Cursor = Cursors.Default;
                    }
                    // A collection is forced after each IP_END, once the temporary bitmaps from
                    // this call are no longer referenced.
                    GC.Collect();
                    break;
            }
        }
        /// <summary>
        /// DeviceEventCallback
        /// </summary>
        private static EVENT_RETID fnDeviceEventCallback(
           EVENT_ID_EX iEvent,
           int iParam,
           nint cbParam
           )
        {
            // As in fnNotifyCallback, the form is recovered from the handle passed as cbParam.
            var self = Control.FromHandle(cbParam) as FormMain;

            switch (iEvent)
            {
                case EVENT_ID_EX.EVENTID_EX_Button:
                    // A hardware button press with iParam 1 starts a scan only for the one device
                    // friendly name checked here. It does so only while the toolbar scan button is
                    // enabled, so a press during a scan does nothing.
                    if (iParam == 1 && self.m_listActiveDeviceInfo[self.m_nCurrentDevice].szFriendlyName == "Belmeza OB3900E")
                    {
                        if (self.TSB_Scan.Enabled == true)
                        {
                            self.btnScan_Click(null, null);
                        }
                    }
                    break;
                // Paper-detected events are received but take no action.
                case EVENT_ID_EX.EVENTID_EX_PaperDetected:

                    break;
            }

            // Every event, handled or not, returns EVENTRET_Stop.
            return EVENT_RETID.EVENTRET_Stop;
        }

        /// <summary>
        /// ScanStatusCallback
        /// </summary>
        private static void fnScanStatusCallback(
          AVISCANAPI_STATUS_CODE cbCode,
          nint cbData,
          nint cbParam
          )
        {
            var self = Control.FromHandle(cbParam) as FormMain;

            // Of all status codes, only missing calibration data is reported, as a message box.
            if (cbCode == AVISCANAPI_STATUS_CODE.AVISCANAPI_STATUS_NO_CALIBRATION_DATA)
            {
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT4"), m_ResLang.GetString("MAIN_GENERAL_NAME"));
            }
        }

        protected override void WndProc(ref Message m)
        {
            int deviceStatus;
            try
            {
                // 0x219 is WM_DEVICECHANGE. A device arrival (0x8000) or removal-complete (0x8004)
                // re-runs discovery. Any exception from that is swallowed, so the message still
                // reaches base.WndProc.
                if (m.Msg == 0x219)
                {
                    deviceStatus = (int)m.WParam;
                    if (deviceStatus == 0x8000 || deviceStatus == 0x8004)
                    {
                        RefreshDevice();
                    }
                }
            }
            catch (Exception)
            {
            }
            base.WndProc(ref m);
            // WM_SYSCOMMAND maximize, minimize and restore, including the title-bar double-click
            // variants, change the size without a drag. These are handled after base.WndProc has
            // applied the change, so OnResizeEnd and the list refresh see the new size.
            if (m.Msg == 0x0112)
            {
                if (m.WParam == (IntPtr)0xF030 || m.WParam == (IntPtr)0xF020 || m.WParam == (IntPtr)0xF120 || m.WParam == (IntPtr)0xF032 || m.WParam == (IntPtr)0xF122)
                {
                    OnResizeEnd(EventArgs.Empty);
                    RefreshScanList(false);
                }
            }
        }
        #region Init  & Close Device
        private void InitSDK()
        {
            // Login details for the local SDK service in driver mode.
            var info = new ST_LOGIN_INFO
            {
                szIP = "127.0.0.1",
                nPort = 625,
                szAccount = "admin",
                szPassword = "admin"
            };

            ENUM_AVISP_STATUS enStatus = DeviceWrapper.AviSP_InitEX(ENUM_AVISP_INIT_MODE.AVISP_MODE_DRIVER, ref info, "ExamHelper");
            // A failed init is only written to the console as its status number; the method
            // returns without throwing, and later SDK calls are not stopped.
            if (enStatus != ENUM_AVISP_STATUS.AVISP_STATUS_OK)
            {
                Console.WriteLine("AviSP_Init [Fail] : " + (int)enStatus);
                return;
            }
            Console.WriteLine("AviSP_Init [Success]");
        }

        /// <summary>
        /// Rebuilds the device combo box and m_listActiveDeviceInfo from the SDK and returns the
        /// number of combo entries, counting a placeholder entry if one is added.
        /// </summary>
        private int RefreshDevice()
        {
            int nNumDevices = 0;
            int nDeviceInfoSize = Marshal.SizeOf(typeof(ST_DEVICE_INFO));
            IntPtr pDeviceInfoList = System.IntPtr.Zero;

            COMBO_DEVICE_LIST.Items.Clear();
            m_listActiveDeviceInfo.Clear();
            // The first call passes a zero pointer only to learn the device count; the second call
            // fills a buffer sized for that many records.
            DeviceWrapper.AviSP_DiscoverDevices(pDeviceInfoList, ref nNumDevices);
            if (nNumDevices > 0)
            {
                ST_DEVICE_INFO[] arDeviceInfo = new ST_DEVICE_INFO[nNumDevices];

                IntPtr pDeviceInfoHead = pDeviceInfoList = Marshal.AllocHGlobal(nNumDevices * nDeviceInfoSize);


                if (DeviceWrapper.AviSP_DiscoverDevices(pDeviceInfoList, ref nNumDevices) == ENUM_AVISP_STATUS.AVISP_STATUS_OK)
                {
                    for (int i = 0; i < nNumDevices; i++)
                    {
                        // Records are read one by one from the unmanaged buffer, moving the
                        // pointer by the struct size each time. Only active devices are kept, so
                        // list index and combo index match.
                        arDeviceInfo[i] = (ST_DEVICE_INFO)Marshal.PtrToStructure(pDeviceInfoList, typeof(ST_DEVICE_INFO));
                        if (arDeviceInfo[i].fActive)
                        {
                            m_listActiveDeviceInfo.Add(arDeviceInfo[i]);
                            COMBO_DEVICE_LIST.Items.Add(arDeviceInfo[i].szFriendlyName);
                        }
                        pDeviceInfoList += Marshal.SizeOf(typeof(ST_DEVICE_INFO));
                    }
                }
                // The buffer is freed from its saved head pointer, because pDeviceInfoList has
                // been moved past the end by then.
                Marshal.FreeHGlobal(pDeviceInfoHead);
            }

            if (m_szCurrentDevice != null)
            {
                if (m_listActiveDeviceInfo.Count > 0)
                {
                    // If a device was in use and the first active device now has a different
                    // friendly name, the old handle is closed. If no active device is left, the
                    // handle is closed and the name cleared.
                    if (m_szCurrentDevice != m_listActiveDeviceInfo[0].szFriendlyName && m_szCurrentDevice != "") //紀錄前一個device，關掉
                    {
                        CloseDevice();
                    }
                }
                else
                {
                    CloseDevice();
                    m_szCurrentDevice = "";
                }
            }
            // The current device is reset to the first entry in every case.
            m_nCurrentDevice = 0;
            TSB_Scan.Visible = false;
            if (COMBO_DEVICE_LIST.Items.Count > 0 && COMBO_DEVICE_LIST.Items[0].ToString() != "Null Scanner")
            {
                COMBO_DEVICE_LIST.SelectedIndex = 0;
                setBtnEnable(true);
                TSB_Scan.Visible = true;
                bDeviceOnline = true;
            }
            else if (COMBO_DEVICE_LIST.Items.Count == 0 && m_bLicenseExist)
            {
                ST_DEVICE_INFO AddNullInfo = new ST_DEVICE_INFO();
                AddNullInfo.stDeviceId.wPID = 255;
                AddNullInfo.stDeviceId.wVID = 255;
                m_listActiveDeviceInfo.Clear();
                m_listActiveDeviceInfo.Add(AddNullInfo);
                COMBO_DEVICE_LIST.Items.Add("Null Scanner");
                COMBO_DEVICE_LIST.SelectedIndex = 0;
                setBtnEnable(true);

            }
            else
            {
                // With no device and no license, the user is told, the genie dialog is hidden if
                // open, the buttons are disabled and bDeviceOnline is cleared.
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT5"), m_ResLang.GetString("MAIN_GENERAL_NAME"));
                if (frmGenie != null)
                    frmGenie.HideForDeviceClose();
                setBtnEnable(false);
                bDeviceOnline = false;
            }
            return COMBO_DEVICE_LIST.Items.Count;
        }

        /// <summary>
        /// 關閉設備 Close device.
        /// </summary>
        public bool CloseDevice()
        {
            ENUM_AVISP_STATUS enStatus = ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
            // The handle is passed by ref, so the SDK can update m_hAviScanHnd when it closes the
            // device.
            enStatus = DeviceWrapper.AviSP_CloseDevice(ref m_hAviScanHnd);
            // The result is reported as true or false and logged to the console, never thrown.
            if (enStatus != ENUM_AVISP_STATUS.AVISP_STATUS_OK)
            {
                Console.WriteLine("AviSP_CloseDevice [Fail] : " + (int)enStatus);
                return false;
            }
            Console.WriteLine("AviSP_CloseDevice [Success]");
            return true;
        }
        #endregion




        /// <summary>
        /// Static and false unless set elsewhere; RefreshDevice reads it to decide whether a
        /// placeholder device is offered when no scanner is found.
        /// </summary>
        public static bool m_bLicenseExist = false;
    }
}
