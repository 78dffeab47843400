/*
 * Lays out the answer, concept and similar grids of the main form, and manages the scan list of
 * page images. It also turns a dragged selection on the main picture into a cropped image and
 * copies a table's rows between two SQLite files. Scan entries live in m_arScanList, either as a
 * plain path or as comma-separated fields with the path second and a gray level third.
 * RefreshScanList rebuilds the thumbnail list from those entries, and selecting a thumbnail loads
 * its file into PB_Main. The SQLite helpers open a new connection for each call and close it
 * before returning.
 */
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrariRen.Properties;

namespace DrariRen
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Adds the answer grid's columns in display order: the name, two check boxes, the build
		/// date, three icon columns (copy, delete, edit) and then the hidden colPic and colTxt.
		/// Width and visibility are set after each Add by looking the column up by its name, so
		/// those strings must match the names given to Add. The grid is made read-only.
		/// </summary>
		private void LayoutWQDGV_AnswerList()
		{
			int width = 60;
			this.dgvAnswerList.Columns.Add("colAnswerName", FormMain.m_ResLang.GetString("MAIN_GENERAL_WQANSWER") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME"));
			this.dgvAnswerList.Columns["colAnswerName"].Width = 100;
			DataGridViewColumn chkPicColumn = new DataGridViewCheckBoxColumn();
			chkPicColumn.Width = width;
			chkPicColumn.Name = "colChkPic";
			chkPicColumn.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_PICFILE");
			this.dgvAnswerList.Columns.Add(chkPicColumn);
			DataGridViewColumn chkTxtColumn = new DataGridViewCheckBoxColumn();
			chkTxtColumn.Width = width;
			chkTxtColumn.Name = "colChkTxt";
			chkTxtColumn.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_ANSWER");
			this.dgvAnswerList.Columns.Add(chkTxtColumn);
			this.dgvAnswerList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
			this.dgvAnswerList.Columns["colCreateDate"].Width = 150;
			DataGridViewImageColumn copyColumn = new DataGridViewImageColumn();
			copyColumn.Image = Resources.Copys;
			copyColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			copyColumn.Width = width;
			copyColumn.Name = "colCopy";
			copyColumn.HeaderText = "";
			this.dgvAnswerList.Columns.Add(copyColumn);
			DataGridViewImageColumn delColumn = new DataGridViewImageColumn();
			delColumn.Image = Resources.ic_delete_48x48_normal;
			delColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			delColumn.Width = width;
			delColumn.Name = "colDel";
			delColumn.HeaderText = "";
			this.dgvAnswerList.Columns.Add(delColumn);
			DataGridViewImageColumn editColumn = new DataGridViewImageColumn();
			editColumn.Image = Resources.Edit_copy;
			editColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			editColumn.Width = width;
			editColumn.Name = "colEdit";
			editColumn.HeaderText = "";
			this.dgvAnswerList.Columns.Add(editColumn);
			this.dgvAnswerList.Columns.Add("colPic", FormMain.m_ResLang.GetString("MAIN_GENERAL_PICFILE"));
			// Hidden columns keep their cells in each row but are not drawn.
			this.dgvAnswerList.Columns["colPic"].Visible = false;
			this.dgvAnswerList.Columns.Add("colTxt", FormMain.m_ResLang.GetString("MAIN_GENERAL_TXT"));
			this.dgvAnswerList.Columns["colTxt"].Visible = false;
			this.dgvAnswerList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
			this.dgvAnswerList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
			this.dgvAnswerList.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dgvAnswerList.ReadOnly = true;
		}

		/// <summary>
		/// Builds the same column set and styling as the answer grid, with a wider name column
		/// (135). The text check box header uses MAIN_GENERAL_TXT where the answer grid uses
		/// MAIN_GENERAL_ANSWER.
		/// </summary>
		private void LayoutWQDGV_ConceptList()
		{
			int width = 60;
			this.dgvConceptList.Columns.Add("colConceptName", FormMain.m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME"));
			this.dgvConceptList.Columns["colConceptName"].Width = 135;
			DataGridViewColumn chkPicColumn = new DataGridViewCheckBoxColumn();
			chkPicColumn.Width = width;
			chkPicColumn.Name = "colChkPic";
			chkPicColumn.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_PICFILE");
			this.dgvConceptList.Columns.Add(chkPicColumn);
			DataGridViewColumn chkTxtColumn = new DataGridViewCheckBoxColumn();
			chkTxtColumn.Width = width;
			chkTxtColumn.Name = "colChkTxt";
			chkTxtColumn.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_TXT");
			this.dgvConceptList.Columns.Add(chkTxtColumn);
			this.dgvConceptList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
			this.dgvConceptList.Columns["colCreateDate"].Width = 150;
			DataGridViewImageColumn copyColumn = new DataGridViewImageColumn();
			copyColumn.Image = Resources.Copys;
			copyColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			copyColumn.Width = width;
			copyColumn.Name = "colCopy";
			copyColumn.HeaderText = "";
			this.dgvConceptList.Columns.Add(copyColumn);
			DataGridViewImageColumn delColumn = new DataGridViewImageColumn();
			delColumn.Image = Resources.ic_delete_48x48_normal;
			delColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			delColumn.Width = width;
			delColumn.Name = "colDel";
			delColumn.HeaderText = "";
			this.dgvConceptList.Columns.Add(delColumn);
			DataGridViewImageColumn editColumn = new DataGridViewImageColumn();
			editColumn.Image = Resources.Edit_copy;
			editColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			editColumn.Width = width;
			editColumn.Name = "colEdit";
			editColumn.HeaderText = "";
			this.dgvConceptList.Columns.Add(editColumn);
			this.dgvConceptList.Columns.Add("colPic", FormMain.m_ResLang.GetString("MAIN_GENERAL_PICFILE"));
			this.dgvConceptList.Columns["colPic"].Visible = false;
			this.dgvConceptList.Columns.Add("colTxt", FormMain.m_ResLang.GetString("MAIN_GENERAL_TXT"));
			this.dgvConceptList.Columns["colTxt"].Visible = false;
			this.dgvConceptList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
			this.dgvConceptList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
			this.dgvConceptList.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dgvConceptList.ReadOnly = true;
		}

		/// <summary>
		/// Unlike the other two grids, the similar grid has no check box columns. It has the name,
		/// the build date, the copy, delete and edit icons, and a hidden colSimilarWQID column.
		/// </summary>
		private void LayoutWQDGV_SimilarList()
		{
			int width = 60;
			this.dgvSimilarList.Columns.Add("colSimilarName", FormMain.m_ResLang.GetString("MAIN_GENERAL_WQSIMILAR") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME"));
			this.dgvSimilarList.Columns["colSimilarName"].Width = 120;
			this.dgvSimilarList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
			this.dgvSimilarList.Columns["colCreateDate"].Width = 150;
			DataGridViewImageColumn copyColumn = new DataGridViewImageColumn();
			copyColumn.Image = Resources.Copys;
			copyColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			copyColumn.Width = width;
			copyColumn.Name = "colCopy";
			copyColumn.HeaderText = "";
			this.dgvSimilarList.Columns.Add(copyColumn);
			DataGridViewImageColumn delColumn = new DataGridViewImageColumn();
			delColumn.Image = Resources.ic_delete_48x48_normal;
			delColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			delColumn.Width = width;
			delColumn.Name = "colDel";
			delColumn.HeaderText = "";
			this.dgvSimilarList.Columns.Add(delColumn);
			DataGridViewImageColumn editColumn = new DataGridViewImageColumn();
			editColumn.Image = Resources.Edit_copy;
			editColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			editColumn.Width = width;
			editColumn.Name = "colEdit";
			editColumn.HeaderText = "";
			this.dgvSimilarList.Columns.Add(editColumn);
			this.dgvSimilarList.Columns.Add("colSimilarWQID", FormMain.m_ResLang.GetString("MAIN_GENERAL_WQSIMILAR"));
			this.dgvSimilarList.Columns["colSimilarWQID"].Visible = false;
			this.dgvSimilarList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
			this.dgvSimilarList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
			this.dgvSimilarList.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dgvSimilarList.ReadOnly = true;
		}

		/// <summary>
		/// Reads the drag data under the first format it offers, including formats it can be
		/// converted to, and keeps it in _ctrl as a Control for Items_DragDrop. The effect is set
		/// to Copy only when that data is a Control; otherwise the event's own effect stands.
		/// </summary>
		private void Items_DragEnter(object sender, DragEventArgs e)
		{
			this._ctrl = (e.Data.GetData(e.Data.GetFormats(true)[0]) as Control);
			if (this._ctrl != null)
			{
				e.Effect = ((this._ctrl == null) ? DragDropEffects.None : DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Runs only after Items_DragEnter has stored a Control in _ctrl. The sender is cast to
		/// PictureBox, so the handler must be attached only to picture boxes. The region between
		/// startpoint and endpoint is cut from PB_Main's image and shown as the target's
		/// background. When PB_Main has no image, CopyImage returns null and the background is
		/// cleared.
		/// </summary>
		private void Items_DragDrop(object sender, DragEventArgs e)
		{
			if (this._ctrl != null)
			{
				Image croppedImage = this.CopyImage(this.PB_Main.Image, this.startpoint, this.endpoint);
				if (((PictureBox)sender).BackgroundImage != null)
				{
					((PictureBox)sender).BackgroundImage = null;
					// The old background is released and a collection forced before the new crop
					// is assigned.
					GC.Collect();
				}
				((PictureBox)sender).BackgroundImage = croppedImage;
			}
		}

		private void InsertCmd_Values(string OldDbName, string NewDbName, string TABLE)
		{
			string retStr = "";
			string columnPart = "";
			string valuePart = "";
			string insertSql = "";
			string[] oldColumns = null;
			string[] newColumns = null;
			retStr = "SELECT * FROM \"" + TABLE + "\"";
			DataTable newTable = this.GetDataTable(NewDbName, retStr);
			DataTable oldTable = this.GetDataTable(OldDbName, retStr);
			oldTable.Select(null, null, DataViewRowState.CurrentRows);
			oldColumns = oldTable.Columns.Cast<DataColumn>().Select(delegate(DataColumn column)
			{
				return column.ColumnName;
			}).ToArray<string>();
			newColumns = newTable.Columns.Cast<DataColumn>().Select(delegate(DataColumn column)
			{
				return column.ColumnName;
			}).ToArray<string>();
			// An empty old table inserts nothing.
			if (oldTable.Rows.Count != 0)
			{
				for (int i = 0; i < oldTable.Rows.Count; i++)
				{
					List<SQLiteParameter> parameters = new List<SQLiteParameter>();
					columnPart = "INSERT INTO \"" + TABLE + "\" (";
					valuePart = " values (";
					for (int j = 0; j < oldColumns.Length; j++)
					{
						for (int k = 0; k < newColumns.Length; k++)
						{
							// Beyond exact name matches, two old column spellings are mapped onto
							// new ones: PersionalNo fills PersonalNo and Militaty fills Military.
							// The column list writes the new name.
							if (newColumns[k].Equals(oldColumns[j]) || (newColumns[k].Equals("PersonalNo") && oldColumns[j].Equals("PersionalNo")) || (newColumns[k].Equals("Military") && oldColumns[j].Equals("Militaty")))
							{
								// Each matched name is followed by a comma, except for the last
								// old column, which closes the list with a parenthesis.
								if (j != oldColumns.Length - 1)
								{
									columnPart = columnPart + newColumns[k] + ",";
								}
								else
								{
									columnPart = columnPart + newColumns[k] + ")";
								}
								if (j != oldColumns.Length - 1)
								{
									// DateTime values are written as text in the form yyyy-MM-dd
									// HH:mm:ss. Every other value is passed as its ToString text,
									// so a database null becomes an empty string.
									if (oldTable.Rows[i][oldColumns[j]].GetType() != Type.GetType("System.DateTime"))
									{
										// An empty value in one of the listed date columns is
										// written as the literal DATE("") instead of a parameter.
										// The continue then moves on to the next new column.
										if (string.IsNullOrEmpty(oldTable.Rows[i][oldColumns[j]].ToString()) && (newColumns[k].Equals("Birthday") || newColumns[k].Equals("IssueDate") || newColumns[k].Equals("ChkinDate") || newColumns[k].Equals("ExpireDate") || newColumns[k].Equals("ExpiryDate") || newColumns[k].Equals("DueDate")))
										{
											valuePart += " DATE(\"\"), ";
											continue;
										}
										valuePart = valuePart + this.AddValueParameter(parameters, oldTable.Rows[i][oldColumns[j]].ToString()) + ",";
									}
									else
									{
										valuePart = valuePart + this.AddValueParameter(parameters, Convert.ToDateTime(oldTable.Rows[i][oldColumns[j]]).ToString("yyyy-MM-dd HH:mm:ss")) + ",";
									}
								}
								else if (oldTable.Rows[i][oldColumns[j]].GetType() != Type.GetType("System.DateTime"))
								{
									if (string.IsNullOrEmpty(oldTable.Rows[i][oldColumns[j]].ToString()) && (newColumns[k].Equals("Birthday") || newColumns[k].Equals("IssueDate") || newColumns[k].Equals("ChkinDate") || newColumns[k].Equals("ExpireDate") || newColumns[k].Equals("ExpiryDate") || newColumns[k].Equals("DueDate")))
									{
										valuePart += " DATE(\"\")";
										continue;
									}
									valuePart = valuePart + this.AddValueParameter(parameters, oldTable.Rows[i][oldColumns[j]].ToString());
								}
								else
								{
									valuePart = valuePart + this.AddValueParameter(parameters, Convert.ToDateTime(oldTable.Rows[i][oldColumns[j]]).ToString("yyyy-MM-dd HH:mm:ss"));
								}
							}
						}
					}
					// Drops the comma left after the last value and the last column name when the
					// last old column had no match in the new table, and closes the column list.
					valuePart = valuePart.TrimEnd(new char[]
					{
						','
					});
					// When the last old column matched, the list already ends with a parenthesis
					// and is kept as is.
					columnPart = columnPart.EndsWith(")") ? columnPart : columnPart.TrimEnd(',') + ")";
					valuePart += ");";
					insertSql = columnPart + valuePart;
					// Each row runs in its own transaction, so rows inserted before a failing row
					// stay committed.
					this.SQLiteAction(NewDbName, insertSql, parameters);
				}
			}
		}

		private string AddValueParameter(List<SQLiteParameter> parameters, string value)
		{
			string parameterName = "@p" + parameters.Count.ToString();
			parameters.Add(new SQLiteParameter(parameterName, value));
			return parameterName;
		}

		/// <summary>
		/// Runs a query on a new connection from OpenConn and returns the first table of the filled
		/// DataSet. The connection is closed before a fill error is rethrown, and again after a
		/// successful fill.
		/// </summary>
		public DataTable GetDataTable(string Database, string SQLiteString)
		{
			SQLiteConnection connection = this.OpenConn(Database);
			SQLiteDataAdapter adapter = new SQLiteDataAdapter(SQLiteString, connection);
			DataSet dataSet = new DataSet();
			dataSet.Clear();
			try
			{
				adapter.Fill(dataSet);
			}
			catch (Exception)
			{
				connection.Close();
				throw;
			}
			DataTable table = dataSet.Tables[0];
			if (connection.State == ConnectionState.Open)
			{
				connection.Close();
			}
			return table;
		}

		/// <summary>
		/// Runs a statement with no parameters.
		/// </summary>
		public void SQLiteAction(string Database, string SqlSelectString)
		{
			this.SQLiteAction(Database, SqlSelectString, null);
		}

		/// <summary>
		/// Executes one non-query statement inside its own transaction and commits it. On failure
		/// the transaction is rolled back and the connection closed before the exception is
		/// rethrown. The connection is also closed after success.
		/// </summary>
		private void SQLiteAction(string Database, string SqlSelectString, List<SQLiteParameter> parameters)
		{
			SQLiteConnection connection = this.OpenConn(Database);
			SQLiteCommand command = new SQLiteCommand(SqlSelectString, connection);
			if (parameters != null)
			{
				command.Parameters.AddRange(parameters.ToArray());
			}
			SQLiteTransaction transaction = connection.BeginTransaction();
			try
			{
				command.Transaction = transaction;
				command.ExecuteNonQuery();
				transaction.Commit();
			}
			catch (Exception ex)
			{
				transaction.Rollback();
				connection.Close();
				throw ex;
			}
			if (connection.State == ConnectionState.Open)
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Opens and returns a new connection to the given SQLite file path. New=False is part of
		/// the connection string. The caller owns the returned connection and must close it, as
		/// GetDataTable and SQLiteAction do.
		/// </summary>
		public SQLiteConnection OpenConn(string Database)
		{
			string value = string.Format("Data Source=" + Database + ";Version=3;New=False;Compress=True;", new object[0]);
			SQLiteConnection connection = new SQLiteConnection();
			connection.ConnectionString = value;
			if (connection.State == ConnectionState.Open)
			{
				connection.Close();
			}
			connection.Open();
			return connection;
		}

		private void btnOpenFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = Application.StartupPath + "\\images\\";
			// A file is added only when the scan list shows no items. Otherwise the dialog's
			// choice is ignored.
			if (openFileDialog.ShowDialog() == DialogResult.OK && lvScanList.Items.Count <= 0)
			{
				// The chosen file is copied into the temporary folder and listed, as the toolbar's
				// load does, so the scan list works on a copy.
				string szTmpPath = Path.Combine(this.m_szTmpPath, Path.GetFileNameWithoutExtension(openFileDialog.FileName) + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg");
				// File.Copy without overwrite throws if a copy with the same timestamped name
				// already exists. The copy always gets a .jpg name, whatever the source's
				// extension.
				File.Copy(openFileDialog.FileName, szTmpPath);
				this.m_arScanList.Add(szTmpPath);
				// The list was empty, so the new entry at index 0 is selected.
				this.RefreshScanList(false, false);
			}
		}

		/// <summary>
		/// Rebuilds the thumbnails and the list items from m_arScanList so that item i, image i and
		/// entry i line up. It then selects the last item when bLatest is set; otherwise it keeps
		/// the previously selected index. With bDelete, that index moves back by one. Example: item
		/// 3 (index 2) is selected, an entry is deleted, and index 1 is selected after the rebuild.
		/// An empty list clears both controls and returns.
		/// </summary>
		private void RefreshScanList(bool bLatest, bool bDelete = false)
		{
			if (this.m_arScanList.Count == 0)
			{
				this.imageList1.Images.Clear();
				this.lvScanList.Items.Clear();
				this.PB_Main.Refresh();
				return;
			}
			// When several items are selected, the last one's index is the one kept.
			int nSelectedOrg = 0;
			if (!bLatest)
			{
				foreach (ListViewItem item in this.lvScanList.Items)
				{
					if (item.Selected)
					{
						nSelectedOrg = item.Index;
					}
				}
			}
			if (bDelete && nSelectedOrg != 0)
			{
				nSelectedOrg--;
			}
			// A call from another thread runs the same rebuild on the UI thread through Invoke.
			if (base.InvokeRequired)
			{
				base.Invoke(new MethodInvoker(delegate
				{
					this.lvScanList.BeginUpdate();
					this.imageList1.Images.Clear();
					this.lvScanList.Items.Clear();
					foreach (string entry in this.m_arScanList)
					{
						string[] parts = entry.Split(new char[]
						{
							','
						});
						// An entry with one field is a bare path. Otherwise the path is the second
						// field.
						using (FileStream stream = new FileStream((parts.Count<string>() == 1) ? parts[0] : parts[1], FileMode.Open, FileAccess.Read))
						{
							Image image = new Bitmap(stream);
							this.imageList1.Images.Add(image);
						}
					}
					this.lvScanList.LargeImageList = this.imageList1;
					for (int i = 0; i < this.imageList1.Images.Count; i++)
					{
						ListViewItem newItem = new ListViewItem();
						newItem.ImageIndex = i;
						// Item text is the 1-based page number, and Tag holds the whole entry
						// string.
						newItem.Text = Convert.ToString(i + 1);
						newItem.Tag = this.m_arScanList[i];
						this.lvScanList.Items.Add(newItem);
					}
					this.lvScanList.Focus();
					if (bLatest)
					{
						this.lvScanList.Items[this.imageList1.Images.Count - 1].Selected = true;
					}
					else
					{
						this.lvScanList.Items[nSelectedOrg].Selected = true;
					}
					this.lvScanList.EndUpdate();
				}));
				return;
			}
			this.lvScanList.BeginUpdate();
			this.imageList1.Images.Clear();
			this.lvScanList.Items.Clear();
			foreach (string entry in this.m_arScanList)
			{
				string[] parts = entry.Split(new char[]
				{
					','
				});
				// Same rebuild as the invoked branch, run directly on the UI thread.
				using (FileStream stream = new FileStream((parts.Count<string>() == 1) ? parts[0] : parts[1], FileMode.Open, FileAccess.Read))
				{
					Image image = new Bitmap(stream);
					this.imageList1.Images.Add(image);
				}
			}
			this.lvScanList.LargeImageList = this.imageList1;
			for (int j = 0; j < this.imageList1.Images.Count; j++)
			{
				ListViewItem newItem = new ListViewItem();
				newItem.ImageIndex = j;
				newItem.Text = Convert.ToString(j + 1);
				newItem.Tag = this.m_arScanList[j];
				this.lvScanList.Items.Add(newItem);
			}
			this.lvScanList.Focus();
			if (bLatest)
			{
				this.lvScanList.Items[this.imageList1.Images.Count - 1].Selected = true;
			}
			else
			{
				this.lvScanList.Items[nSelectedOrg].Selected = true;
			}
			this.lvScanList.EndUpdate();
		}

		/// <summary>
		/// Shows the selected entry's file in PB_Main, fitted to panMain, and sets the gray-level
		/// track bar from the entry (0 for a bare path). It binds URect to the picture box once,
		/// turns crop off and resets zoom to 1x. The previous zoom is then restored by replaying
		/// zoom-in clicks. Example: at 3x, btnZoomIn_Click runs twice.
		/// </summary>
		private void lvScanList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lvScanList.SelectedItems.Count > 0)
			{
				int selectedIndex = 0;
				foreach (ListViewItem item in this.lvScanList.Items)
				{
					if (item.Selected)
					{
						selectedIndex = item.Index;
					}
				}
				string[] parts = this.m_arScanList[selectedIndex].Split(new char[]
				{
					','
				});
				string path = "";
				if (parts.Count<string>() == 1)
				{
					path = parts[0];
					this.tbarPicCropGrayLevel.Value = 0;
				}
				else
				{
					path = parts[1];
					// The third field must parse as an integer within the track bar's range, or
					// this line throws.
					this.tbarPicCropGrayLevel.Value = Convert.ToInt32(parts[2]);
				}
				// A missing file leaves the current picture in place, but crop and zoom are still
				// reset.
				if (File.Exists(path))
				{
					// The shown picture reads from a copy of the file in memory, which it keeps, so
					// it needs no open file after the stream is closed; the one it replaces is released.
					FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
					Image image = new Bitmap(new MemoryStream(new BinaryReader(stream).ReadBytes((int)stream.Length)));
					if (this.PB_Main.Image != null)
					{
						this.PB_Main.Image.Dispose();
					}
					this.PB_Main.Image = image;
					this.PB_Main.Size = this.getGoodSize(this.panMain.Size, image.Size);
					stream.Close();
					if (!this.fSetPicturebox)
					{
						this.URect.SetPictureBox(this, this.PB_Main);
						this.fSetPicturebox = true;
					}
				}
				this.URect.setCropButtonUnChecked();
				int nzoomRatio = this.m_nZoomRatio;
				this.m_nZoomRatio = 1;
				this.lbZoomRatio.Text = this.m_nZoomRatio.ToString() + "x";
				this.LSB_ZoomRatio.Text = this.m_nZoomRatio.ToString() + "x";
				// When m_bBtnEnable is false, only the toolbar buttons are disabled, and the
				// wanted zoom-out and zoom-in states are kept in m_bZoomOutBtn and m_bZoomInBtn.
				if (this.m_bBtnEnable)
				{
					this.btnZoomOut.Enabled = false;
					this.btnZoomIn.Enabled = true;
					this.TSB_ZoomOut.Enabled = false;
					this.TSB_ZoomIn.Enabled = true;
				}
				else
				{
					this.TSB_ZoomOut.Enabled = false;
					this.TSB_ZoomIn.Enabled = false;
					this.m_bZoomOutBtn = false;
					this.m_bZoomInBtn = true;
				}
				for (int i = 1; i < nzoomRatio; i++)
				{
					this.btnZoomIn_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Scales the image by the larger of its height and width ratios to the UI size, which
		/// keeps the aspect ratio and fits both sides, then takes 2 pixels off each side. Example:
		/// a UI of 800x600 and an image of 1600x900 give ratios 1.5 and 2. Dividing by 2 gives
		/// 800x450, which becomes 798x448. An image smaller than the UI is enlarged.
		/// </summary>
		private Size getGoodSize(Size sizeUI, Size sizeImg)
		{
			float ratioH = (float)sizeImg.Height / sizeUI.Height;
			float ratioW = (float)sizeImg.Width / sizeUI.Width;
			float ratio = (ratioH > ratioW) ? ratioH : ratioW;
			return new Size((int)(sizeImg.Width / ratio) - 2, (int)(sizeImg.Height / ratio) - 2);
		}

		private void chkboxCrop_CheckedChanged(object sender, EventArgs e)
		{
			// The check box and the toolbar button both switch crop mode; the one clicked sets the other.
			this.TSCB_Crop.Checked = this.chkboxCrop.Checked = (sender == this.chkboxCrop) ? this.chkboxCrop.Checked : this.TSCB_Crop.Checked;
			// Leaving crop mode clears URect's crop state and cursor, but only once URect has a
			// picture box, which lvScanList_SelectedIndexChanged sets.
			if (!this.TSCB_Crop.Checked && this.URect.mPictureBox != null)
			{
				this.URect.setCropButtonUnChecked();
				this.URect.mPictureBox.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Turns two points on the shown picture into a pixel rectangle on the source image using
		/// ImgRatioW and ImgRatioH. The size counts both end points. Example: points (10,20) and
		/// (30,5) with both ratios 2 give an origin of (10,5) scaled to (20,10), and a size of
		/// (21,16) scaled to (42,32). A rectangle reaching past the bitmap makes Clone throw.
		/// </summary>
		private Image CopyImage(Image source, Point pt1, Point pt2)
		{
			if (source == null)
			{
				return null;
			}
			Point origin = new Point(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y));
			origin.X = Convert.ToInt32(origin.X * this.ImgRatioW);
			origin.Y = Convert.ToInt32(origin.Y * this.ImgRatioH);
			Size size = new Size(Math.Abs(pt1.X - pt2.X) + 1, Math.Abs(pt1.Y - pt2.Y) + 1);
			size.Width = Convert.ToInt32(size.Width * this.ImgRatioW);
			size.Height = Convert.ToInt32(size.Height * this.ImgRatioH);
			using (Bitmap bitmap = new Bitmap(source))
			{
				return bitmap.Clone(new Rectangle(origin, size), bitmap.PixelFormat);
			}
		}

		/// <summary>
		/// Draws bmsave at the origin through the stored gform graphics rather than the event's own
		/// Graphics.
		/// </summary>
		private void pboxPreview_Paint(object sender, PaintEventArgs e)
		{
			base.OnPaint(e);
			this.gform.DrawImage(this.bmsave, new Point(0, 0));
		}

		/// <summary>
		/// Only the "before" flag changes rect; any other flag leaves it as passed. The rectangle
		/// is placed at the top-left of startpoint and endpoint, with positive width and height.
		/// Example: start (50,10) and end (20,40) give location (20,10) and size 30x30.
		/// </summary>
		private void rect_play(ref Rectangle rect, string Picflag)
		{
			if (Picflag == "before")
			{
				if (this.startpoint.X > this.endpoint.X && this.startpoint.Y < this.endpoint.Y)
				{
					rect.Location = new Point(this.endpoint.X, this.startpoint.Y);
				}
				else if (this.startpoint.X < this.endpoint.X && this.startpoint.Y > this.endpoint.Y)
				{
					rect.Location = new Point(this.startpoint.X, this.endpoint.Y);
				}
				else if (this.startpoint.X > this.endpoint.X && this.startpoint.Y > this.endpoint.Y)
				{
					rect.Location = this.endpoint;
				}
				else
				{
					rect.Location = new Point(Math.Min(this.startpoint.X, this.endpoint.X), Math.Min(this.startpoint.Y, this.endpoint.Y));
				}
				rect.Width = Math.Abs(this.startpoint.X - this.endpoint.X);
				rect.Height = Math.Abs(this.startpoint.Y - this.endpoint.Y);
				// A selection that is flat in one direction gets a width or height of 1. A
				// zero-by-zero selection stays empty.
				if (rect.Width != 0 || rect.Height != 0)
				{
					if (rect.Width == 0)
					{
						rect.Width = 1;
						return;
					}
					if (rect.Height == 0)
					{
						rect.Height = 1;
					}
				}
			}
		}

		private void ShowLocation()
		{
		}

		/// <summary>
		/// Places a stretched white block on PB_Main in the first free tmask slot, scanning slots 0
		/// to 19 in order. Because PB_Main is its parent, x and y are relative to the picture box,
		/// not the form.
		/// </summary>
		private void AddMarkBlockByLocation(int x, int y, int w, int h)
		{
			int index = 0;
			while (index < 20 && this.tmask[index] != null)
			{
				index++;
			}
			this.tmask[index] = new PictureBox();
			this.tmask[index].Parent = this.PB_Main;
			this.tmask[index].BackgroundImage = Resources.WhiteBlockT90;
			this.tmask[index].BackgroundImageLayout = ImageLayout.Stretch;
			this.tmask[index].BackColor = Color.Transparent;
			this.tmask[index].Location = new Point(x, y);
			this.tmask[index].Size = new Size(w, h);
		}

		/// <summary>
		/// Puts panCropPicture 10 pixels to the right of panMain and 15 below its top, filling the
		/// rest of the client area above panel1's height. Example: panMain at (0,50) with a width
		/// of 600, a client area of 1000x700 and panel1 40 high give location (610,65) and size
		/// 390x645.
		/// </summary>
		private void ShowWQPanel()
		{
			int x = this.panMain.Location.X + this.panMain.Width + 10;
			this.panCropPicture.Parent = this;
			this.panCropPicture.Location = new Point(x, this.panMain.Location.Y + 15);
			this.panCropPicture.Size = new Size(base.ClientSize.Width - x, base.ClientSize.Height - this.panel1.Height - 15);
			this.panCropPicture.Show();
		}
	}
}
