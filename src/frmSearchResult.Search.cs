/*
 * Searches a SQLite store of question records and drives the grids and pick lists of a search
 * form. sqlSelectRecordByKeyWord builds one SELECT from a keyword match plus filter fragments and
 * binds the result to dgvRecord. It then relabels the columns with localized text and adds
 * half-scale Importance and Mastery display columns, plus a leading tick column with a header
 * checkbox. The loaders refill shared DataTables and cascading combo boxes from grade to subject
 * to topic to concept; the grade, subject, topic, reason and kind lists start with a placeholder
 * entry, which ResetFilter selects. Navigation buttons replay a double-click on the chosen row,
 * deletion removes a record from six tables along with its picture files, and ticked records are
 * copied from dgvRecord into dgvOutputList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;

namespace DrariRen
{
	public partial class frmSearchResult : Form
	{
		/// <summary>
		/// tboxSearch.Text decides whether to list everything or to match, while the LIKE pattern
		/// is built from kword; the callers shown pass the box's text, so both agree. An empty box
		/// counts as "*", and "*" selects by PicTag like '%%', which matches any non-NULL PicTag.
		/// The grid's contents and columns are fully replaced, and alSelectedData is emptied, so no
		/// tick survives a new search.
		/// </summary>
		private void sqlSelectRecordByKeyWord(string kword)
		{
			string text = tboxSearch.Text;
			if (text.Length == 0)
			{
				text = "*";
			}
			// DataSource, rows and columns are all reset because each search adds ShowImportance,
			// ShowMastery and IsSelected by hand on top of the bound columns, so they are rebuilt
			// once per search.
			DataGridView dataGridView = dgvRecord;
			dataGridView.DataSource = null;
			dataGridView.Rows.Clear();
			dataGridView.Columns.Clear();

			// A fresh command per search starts with no parameters, so @kword is never left over
			// from an earlier call.
			this.sqlite_cmd = this.sqlite_conn.CreateCommand();

			if (text.CompareTo("*") == 0)
			{
				this.sqlite_cmd.CommandText = "Select WQID, Grade, Subject, WQTopic, WQSource,WQType, WQKind, WQReason, WQImportance, WQMastery, PicTag, CreateDate, CreateTime, User, WQPic From " + DBTableWQ + " where PicTag like '%%' ";
			}
			else
			{
				this.sqlite_cmd.CommandText = "Select WQID, Grade, Subject, WQTopic, WQSource,WQType, WQKind, WQReason, WQImportance, WQMastery, PicTag, CreateDate, CreateTime, User, WQPic From " + DBTableWQ + " where  (PicTag like @kword  or WQID like @kword or Grade like @kword or Subject like @kword or WQTopic like @kword or WQSource like @kword or WQType like @kword or WQKind like @kword or WQReason like @kword or PicTag like @kword ) ";
				// One parameter serves all ten comparisons; the % on each side matches the word
				// anywhere, e.g. kword "frac" becomes "%frac%" and matches a topic "fractions".
				this.sqlite_cmd.Parameters.AddWithValue("@kword", "%" + kword + "%");
			}
			// The filter fragments are appended in this fixed order right after the WHERE clause
			// and before "order by", with nothing inserted between them, so each must be empty or
			// carry its own leading connective and trailing space.
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_DateTime();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_Grade();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_Subject();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_WQSource();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_WQTopic();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_WQReason();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_Importance();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_Mastery();
			this.sqlite_cmd.CommandText += this.AddSQLStringByFilter_WQType();
			// WQID DESC puts the highest WQID first.
			this.sqlite_cmd.CommandText = this.sqlite_cmd.CommandText + "order by WQID DESC;";
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(this.sqlite_cmd);
			using (DataTable dataTable = new DataTable())
			{
				sqliteDataAdapter.Fill(dataTable);
				this.dgvRecord.DataSource = dataTable;
			}
			dataGridView.ClearSelection();
			// Columns are looked up by the names in the SELECT list; renaming a selected column
			// without changing these lines makes the indexer return null and the next property
			// access throw.
			dataGridView.Columns["WQID"].HeaderText = "WQID";
			dataGridView.Columns["WQID"].Width = 70;
			dataGridView.Columns["Grade"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_GRADE");
			dataGridView.Columns["Grade"].Width = 80;
			dataGridView.Columns["Subject"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_SUBJECT");
			dataGridView.Columns["Subject"].Width = 80;
			dataGridView.Columns["WQTopic"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_TOPIC");
			dataGridView.Columns["WQTopic"].Width = 100;
			dataGridView.Columns["WQSource"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_SOURCE");
			dataGridView.Columns["WQSource"].Width = 100;
			dataGridView.Columns["WQType"].Visible = false;
			dataGridView.Columns["WQType"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQTYPE");
			dataGridView.Columns["WQType"].Width = 100;
			dataGridView.Columns["WQKind"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQKIND");
			dataGridView.Columns["WQKind"].Width = 100;
			dataGridView.Columns["WQReason"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQREASON");
			dataGridView.Columns["WQReason"].Width = 100;
			dataGridView.Columns["WQImportance"].Visible = false;
			dataGridView.Columns["WQMastery"].Visible = false;
			dataGridView.Columns["PicTag"].HeaderText = FormMain.m_ResLang.GetString("MAIN_TXT_KEYWORD");
			dataGridView.Columns["PicTag"].Width = 100;
			dataGridView.Columns["CreateDate"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_DATE");
			dataGridView.Columns["CreateDate"].Width = 100;
			// DisplayIndex only moves where CreateDate and CreateTime appear; their Index and the
			// order of the row cells stay as selected, which matters because btnAddToOutput_Click
			// copies cells by index.
			dataGridView.Columns["CreateDate"].DisplayIndex = 1;
			dataGridView.Columns["CreateTime"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_TIME");
			dataGridView.Columns["CreateTime"].Width = 100;
			dataGridView.Columns["CreateTime"].DisplayIndex = 2;
			dataGridView.Columns["User"].Visible = false;
			dataGridView.Columns["WQPic"].Visible = false;
			// Both display columns are inserted at PicTag's current index: ShowImportance goes in
			// first and pushes PicTag right, then ShowMastery lands between them, giving
			// ShowImportance, ShowMastery, PicTag.
			DataGridViewColumn dataGridViewColumn = new DataGridViewColumn();
			dataGridViewColumn.Name = "ShowImportance";
			dataGridViewColumn.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_IMPORTANCE");
			dataGridViewColumn.Width = 100;
			dataGridViewColumn.CellTemplate = new DataGridViewTextBoxCell();
			dataGridView.Columns.Insert(dataGridView.Columns["PicTag"].Index, dataGridViewColumn);
			DataGridViewColumn dataGridViewColumn2 = new DataGridViewColumn();
			dataGridViewColumn2.Name = "ShowMastery";
			dataGridViewColumn2.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_MASTERY");
			dataGridViewColumn2.Width = 100;
			dataGridViewColumn2.CellTemplate = new DataGridViewTextBoxCell();
			dataGridView.Columns.Insert(dataGridView.Columns["PicTag"].Index, dataGridViewColumn2);
			// Runs only after both display columns exist, since it writes into them by name.
			this.ConvertImpoMastShowValue(dataGridView);
			labTotalRec.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_SEARCH_RESULT");
			CB_ShowView.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_SHOW_VIEW");
			dataGridView.ClearSelection();
			// Every column present at this point is made read-only, including the two display
			// columns; the tick column is added after this loop so it stays editable.
			int columnCount = dataGridView.ColumnCount;
			for (int i = 0; i < columnCount; i++)
			{
				dataGridView.Columns[i].ReadOnly = true;
			}
			DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
			dataGridViewCheckBoxColumn.HeaderText = " " + FormMain.m_ResLang.GetString("MAIN_GENERAL_SELECT_ALL");
			dataGridViewCheckBoxColumn.Name = "IsSelected";
			dataGridViewCheckBoxColumn.Width = 100;
			dataGridViewCheckBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCheckBoxColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCheckBoxColumn.CellTemplate = new DataGridViewCheckBoxCell();
			// Inserting at index 0 shifts every other column's Index up by one.
			dataGridView.Columns.Insert(0, dataGridViewCheckBoxColumn);
			// Each tick is set to false explicitly, so the cells hold a bool rather than null.
			for (int j = 0; j < this.dgvRecord.RowCount; j++)
			{
				this.dgvRecord.Rows[j].Cells["IsSelected"].Value = false;
			}
			// The new rows start unticked, and so does the list of ticked rows.
			this.alSelectedData?.Clear();
			// Row -1 addresses the header cell of column 0, the tick column. The 9 is half the
			// 18-pixel box: for a header at (0,0) sized 100 by 30, X becomes 0+25-9 = 16 and Y
			// becomes 0+(15-9) = 6, a quarter across and centred vertically.
			Rectangle cellDisplayRectangle = dataGridView.GetCellDisplayRectangle(0, -1, true);
			cellDisplayRectangle.X = cellDisplayRectangle.Location.X + cellDisplayRectangle.Width / 4 - 9;
			cellDisplayRectangle.Y = cellDisplayRectangle.Location.Y + (cellDisplayRectangle.Height / 2 - 9);
			// A new header checkbox is created on every search, in place of the earlier one.
			dataGridView.Controls.Remove(cbHeaderRecord);
			cbHeaderRecord = new CheckBox();
			cbHeaderRecord.Name = "checkboxHeader";
			cbHeaderRecord.Size = new Size(18, 18);
			cbHeaderRecord.Location = cellDisplayRectangle.Location;
			cbHeaderRecord.Click += new EventHandler(cbHeaderRecord_Click);
			dataGridView.Controls.Add(cbHeaderRecord);
		}

		/// <summary>
		/// Scores are stored as integers and shown halved, e.g. a stored 7 appears as 3.5. The grid
		/// is matched by reference: dgvRecord reads WQImportance and WQMastery, dgvReviewList reads
		/// ReviewImportance and ReviewMastery, and any other grid is left untouched. Each row must
		/// hold a number in those cells; an empty value makes Convert.ToInt32 throw a
		/// FormatException.
		/// </summary>
		private void ConvertImpoMastShowValue(DataGridView dgv)
		{
			for (int i = 0; i < dgv.Rows.Count; i++)
			{
				if (dgv == dgvRecord)
				{
					dgv.Rows[i].Cells["ShowImportance"].Value = Convert.ToInt32(dgv.Rows[i].Cells["WQImportance"].Value.ToString()) * 0.5;
					dgv.Rows[i].Cells["ShowMastery"].Value = Convert.ToInt32(dgv.Rows[i].Cells["WQMastery"].Value.ToString()) * 0.5;
				}
				else if (dgv == this.dgvReviewList)
				{
					dgv.Rows[i].Cells["ShowImportance"].Value = Convert.ToInt32(dgv.Rows[i].Cells["ReviewImportance"].Value.ToString()) * 0.5;
					dgv.Rows[i].Cells["ShowMastery"].Value = Convert.ToInt32(dgv.Rows[i].Cells["ReviewMastery"].Value.ToString()) * 0.5;
				}
			}
		}

		/// <summary>
		/// Index 0 is the placeholder entry the list loaders put first. Every combo must already
		/// hold at least one item, or setting SelectedIndex to 0 throws. Changing
		/// cboxFilterDateTime's index can raise its SelectedIndexChanged handler, which reruns the
		/// search once fDBInitDone is 1.
		/// </summary>
		private void ResetFilter()
		{
			this.cboxFilterDateTime.SelectedIndex = 0;
			this.cboxFilterGrade.SelectedIndex = 0;
			this.cboxFilterSubject.SelectedIndex = 0;
			this.cboxFilterWQSource.SelectedIndex = 0;
			this.cboxFilterWQTopic.SelectedIndex = 0;
			this.cboxFilterWQReason.SelectedIndex = 0;
			this.cboxFilterWQType.SelectedIndex = 0;
			this.cboxFilterWQConcept.SelectedIndex = 0;
			this.cboxGrade.SelectedIndex = 0;
			this.cboxSubject.SelectedIndex = 0;
			this.cboxWQSource.SelectedIndex = 0;
			this.cboxWQTopic.SelectedIndex = 0;
			// The rate bars are checked for null before use; 1 is the value both return to.
			if (m_rbarFilterImportant != null)
			{
				this.m_rbarFilterImportant.SetRateValue(1f);
			}
			if (m_rbarFilterMastery != null)
			{
				this.m_rbarFilterMastery.SetRateValue(1f);
			}
		}

		private void cboxFilterDateTime_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A filter change only triggers a query once fDBInitDone equals 1, so index changes
			// before that point do not search.
			if (fDBInitDone == 1)
			{
				sqlSelectRecordByKeyWord(this.tboxSearch.Text);
			}
		}

		private void frmSearchResult_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Only an open connection is closed; a null or already closed one is left alone.
			if (sqlite_conn != null && sqlite_conn.State != ConnectionState.Closed)
			{
				sqlite_conn.Close();
			}
		}

		private void pboxFilterImportance_MouseDown(object sender, MouseEventArgs e)
		{
			// Both star pictures write the same StarMousedown and StarStartpoint fields, so only
			// the most recent left-button press is remembered; other buttons are ignored.
			if (e.Button == MouseButtons.Left)
			{
				this.StarMousedown = true;
				this.StarStartpoint = e.Location;
			}
		}

		private void pboxFilterMastery_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.StarMousedown = true;
				this.StarStartpoint = e.Location;
			}
		}

		/// <summary>
		/// The selected tab gets a white fill and black text, the others a transparent fill and the
		/// item's fore colour, with the text centred in the tab's rectangle. The state is compared
		/// for equality with Selected, so a state that carries other flags as well falls to the
		/// second branch.
		/// </summary>
		private void tabControl2_DrawItem(object sender, DrawItemEventArgs e)
		{
			Graphics graphics = e.Graphics;
			TabPage tabPage = this.tabControl2.TabPages[e.Index];
			Brush brush;
			if (e.State == DrawItemState.Selected)
			{
				brush = new SolidBrush(Color.Black);
				graphics.FillRectangle(Brushes.White, e.Bounds);
			}
			else
			{
				brush = new SolidBrush(e.ForeColor);
				graphics.FillRectangle(Brushes.Transparent, e.Bounds);
			}
			Rectangle tabRect = this.tabControl2.GetTabRect(e.Index);
			// 136 is the GDI charset argument passed with the font. A new Font, brush and
			// StringFormat are created on every tab paint and released after it.
			Font font = new Font("Microsoft JhengHei", 12f, FontStyle.Bold, GraphicsUnit.Point, 136);
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			graphics.DrawString(tabPage.Text, font, brush, tabRect, stringFormat);
			font.Dispose();
			brush.Dispose();
			stringFormat.Dispose();
		}

		/// <summary>
		/// Fills the shared dtGrade with the nation's distinct grades, then rebuilds the combo:
		/// item 0 is the placeholder, prefixed with the "not limited" text when bStrLimit is true,
		/// followed by one item per grade. ctrl must be a ComboBox, since the cast yields null
		/// otherwise and Items.Clear throws.
		/// </summary>
		private void sqlSelectGradeByNation(string fNation, Control ctrl, bool bStrLimit)
		{
			ComboBox comboBox = ctrl as ComboBox;
			SQLiteCommand sqliteCommand = this.sqlite_conn.CreateCommand();
			sqliteCommand.CommandText = "Select DISTINCT Grade  From " + DBTableSubject + " where  Nation=@nation  ;";
			sqliteCommand.Parameters.AddWithValue("@nation", fNation);
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(sqliteCommand);
			// Fill appends to an existing table, so the old rows are cleared first to keep earlier
			// results out.
			this.dtGrade.Clear();
			sqliteDataAdapter.Fill(this.dtGrade);
			comboBox.Items.Clear();
			string szPrefix;
			if (bStrLimit)
			{
				szPrefix = FormMain.m_ResLang.GetString("MAIN_TXT_NOTLIMITED");
			}
			else
			{
				szPrefix = "";
			}
			comboBox.Items.Add(szPrefix + FormMain.m_ResLang.GetString("MAIN_CB_GRADE"));
			if (this.dtGrade.Rows.Count > 0)
			{
				for (int i = 0; i < this.dtGrade.Rows.Count; i++)
				{
					comboBox.Items.Add(this.dtGrade.Rows[i][0].ToString());
				}
			}
		}

		/// <summary>
		/// Lists the subjects of grade fGrade; the filter's "any grade" entry lists the whole
		/// nation's.
		/// </summary>
		private void sqlSelectSubjectByNationGrade(string fNation, string fGrade, Control ctrl, bool bStrLimit)
		{
			ComboBox comboBox = ctrl as ComboBox;
			SQLiteCommand sqliteCommand = this.sqlite_conn.CreateCommand();
			sqliteCommand.CommandText = "Select DISTINCT Subject  From " + DBTableSubject + " where  Nation=@nation and (Grade=@grade or @grade=@anyGrade) ;";
			sqliteCommand.Parameters.AddWithValue("@nation", fNation);
			sqliteCommand.Parameters.AddWithValue("@grade", fGrade);
			// @anyGrade is built exactly like sqlSelectGradeByNation's bStrLimit placeholder, the
			// "not limited" text plus the grade label, so passing that placeholder as fGrade makes
			// the grade test true for every row; the two strings must stay in step.
			sqliteCommand.Parameters.AddWithValue("@anyGrade", FormMain.m_ResLang.GetString("MAIN_TXT_NOTLIMITED") + FormMain.m_ResLang.GetString("MAIN_CB_GRADE"));
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(sqliteCommand);
			this.dtSubject.Clear();
			sqliteDataAdapter.Fill(this.dtSubject);
			comboBox.Items.Clear();
			string szPrefix;
			if (bStrLimit)
			{
				szPrefix = FormMain.m_ResLang.GetString("MAIN_TXT_NOTLIMITED");
			}
			else
			{
				szPrefix = "";
			}
			comboBox.Items.Add(szPrefix + FormMain.m_ResLang.GetString("MAIN_CB_SUBJECT"));
			if (this.dtSubject.Rows.Count > 0)
			{
				for (int i = 0; i < this.dtSubject.Rows.Count; i++)
				{
					comboBox.Items.Add(this.dtSubject.Rows[i][0].ToString());
				}
			}
		}

		/// <summary>
		/// Looks up the SubjectID by exact grade and subject and uses only the first match. Without
		/// a match the list holds the placeholder and the alert entry. With one, it holds the
		/// placeholder and then the topics in ascending order, or the placeholder and the alert
		/// when there are no topics. There is no "any grade" case here, so a placeholder fGrade
		/// matches only a row whose Grade is that exact text.
		/// </summary>
		private void sqlSelectTopicByGradeSubject(string fGrade, string fSubject, Control ctrl, bool bStrLimit)
		{
			ComboBox comboBox = ctrl as ComboBox;
			SQLiteCommand sqliteCommand = this.sqlite_conn.CreateCommand();
			sqliteCommand.CommandText = "Select SubjectID From " + DBTableSubject + " where  Grade=@grade and Subject=@subject  ;";
			sqliteCommand.Parameters.AddWithValue("@grade", fGrade);
			sqliteCommand.Parameters.AddWithValue("@subject", fSubject);
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(sqliteCommand);
			this.dtSubjectID.Clear();
			sqliteDataAdapter.Fill(this.dtSubjectID);
			comboBox.Items.Clear();
			comboBox.Items.Add((bStrLimit ? FormMain.m_ResLang.GetString("MAIN_TXT_NOTLIMITED") : "") + FormMain.m_ResLang.GetString("MAIN_CB_TOPIC"));
			if (this.dtSubjectID.Rows.Count > 0)
			{
				string szSubjectID = this.dtSubjectID.Rows[0][0].ToString();
				SQLiteCommand sqliteCommand2 = this.sqlite_conn.CreateCommand();
				sqliteCommand2.CommandText = "Select DISTINCT Topic From " + DBTableConcept + " where  SubjectID=@subjectID ORDER BY Topic ;";
				sqliteCommand2.Parameters.AddWithValue("@subjectID", szSubjectID);
				SQLiteDataAdapter sqliteDataAdapter2 = new SQLiteDataAdapter(sqliteCommand2);
				this.dtTopic.Clear();
				sqliteDataAdapter2.Fill(this.dtTopic);
				comboBox.Items.Clear();
				string szPrefix;
				if (bStrLimit)
				{
					szPrefix = FormMain.m_ResLang.GetString("MAIN_TXT_NOTLIMITED");
				}
				else
				{
					szPrefix = "";
				}
				comboBox.Items.Add(szPrefix + FormMain.m_ResLang.GetString("MAIN_CB_TOPIC"));
				if (this.dtTopic.Rows.Count > 0)
				{
					for (int i = 0; i < this.dtTopic.Rows.Count; i++)
					{
						comboBox.Items.Add(this.dtTopic.Rows[i][0].ToString());
					}
				}
				else
				{
					comboBox.Items.Add(FormMain.m_ResLang.GetString("MAIN_CB_TOPIC_ALERT"));
				}
				// Returning here keeps the alert below from being added after a successful lookup.
				return;
			}
			comboBox.Items.Add(FormMain.m_ResLang.GetString("MAIN_CB_TOPIC_ALERT"));
		}

		/// <summary>
		/// Topic is matched with LIKE on %fTopic%, so a topic contained in a longer one also pulls
		/// in that one's concepts, e.g. "Area" matches "Surface Area". No placeholder is added, so
		/// an unmatched topic leaves the list empty. Only column 0 is shown, though dtConcept also
		/// keeps ConceptPic and ConceptText.
		/// </summary>
		private void sqlSelectConceptByTopic(string fTopic, Control ctrl)
		{
			ComboBox comboBox = ctrl as ComboBox;
			SQLiteCommand sqliteCommand = this.sqlite_conn.CreateCommand();
			sqliteCommand.CommandText = "Select Concept, ConceptPic, ConceptText  From " + DBTableConcept + " where  Topic like @topic  ;";
			sqliteCommand.Parameters.AddWithValue("@topic", "%" + fTopic + "%");
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(sqliteCommand);
			this.dtConcept.Clear();
			sqliteDataAdapter.Fill(this.dtConcept);
			comboBox.Items.Clear();
			if (this.dtConcept.Rows.Count > 0)
			{
				for (int i = 0; i < this.dtConcept.Rows.Count; i++)
				{
					comboBox.Items.Add(this.dtConcept.Rows[i][0].ToString());
				}
			}
		}

		/// <summary>
		/// The four lists are rebuilt top down from the given values, not from what the combos
		/// show, and with bStrLimit false, so their placeholders carry no "not limited" prefix.
		/// fSQLQuerying stays true for the whole rebuild and is set false only after the concept
		/// list is filled.
		/// </summary>
		private void RefreshGradeSubjectTopicConcept(string fNation, string fGrade, string fSubject, string fTopic)
		{
			this.fSQLQuerying = true;
			this.sqlSelectGradeByNation(fNation, this.cboxGrade, false);
			this.sqlSelectSubjectByNationGrade(fNation, fGrade, this.cboxSubject, false);
			this.sqlSelectTopicByGradeSubject(fGrade, fSubject, this.cboxWQTopic, false);
			this.sqlSelectConceptByTopic(fTopic, this.cboxWQConcept);
			this.fSQLQuerying = false;
		}

		/// <summary>
		/// The same reason names fill both the filter combo and the edit combo, each behind the
		/// same unprefixed placeholder. The query has no ORDER BY, so the items follow whatever
		/// order SQLite returns.
		/// </summary>
		private void sqlSelectReason()
		{
			SQLiteCommand sqliteCommand = this.sqlite_conn.CreateCommand();
			sqliteCommand.CommandText = "Select Name From " + TabNameReason + " ;";
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(sqliteCommand.CommandText, this.sqlite_conn);
			DataTable dataTable = new DataTable();
			sqliteDataAdapter.Fill(dataTable);
			this.cboxFilterWQReason.Items.Clear();
			this.cboxFilterWQReason.Items.Add(FormMain.m_ResLang.GetString("MAIN_CB_WQREASON"));
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				this.cboxFilterWQReason.Items.Add(dataTable.Rows[i][0].ToString());
			}
			this.cboxWQReason.Items.Clear();
			this.cboxWQReason.Items.Add(FormMain.m_ResLang.GetString("MAIN_CB_WQREASON"));
			for (int j = 0; j < dataTable.Rows.Count; j++)
			{
				this.cboxWQReason.Items.Add(dataTable.Rows[j][0].ToString());
			}
		}

		/// <summary>
		/// Same pattern as the reasons, into cboxWQKind only.
		/// </summary>
		private void sqlSelectKind()
		{
			SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter("Select Name From " + TabNameKind + " ;", this.sqlite_conn);
			DataTable dataTable = new DataTable();
			sqliteDataAdapter.Fill(dataTable);
			this.cboxWQKind.Items.Clear();
			this.cboxWQKind.Items.Add(FormMain.m_ResLang.GetString("MAIN_CB_WQKIND"));
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				this.cboxWQKind.Items.Add(dataTable.Rows[i][0].ToString());
			}
		}

		/// <summary>
		/// The loop does not stop at a hit, so the index of the last equal item is returned, e.g.
		/// items A, B, A searched for "A" give 2; -1 means no match. string.Compare here is
		/// case-sensitive and uses the current culture.
		/// </summary>
		private int FindStringInComboBox(ComboBox cbox, string findstr)
		{
			int result = -1;
			for (int i = 0; i < cbox.Items.Count; i++)
			{
				if (string.Compare(cbox.Items[i].ToString(), findstr) == 0)
				{
					result = i;
				}
			}
			return result;
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			this.sqlSelectRecordByKeyWord(this.tboxSearch.Text);
		}

		private void tboxSearch_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// The null sender and args are not read by btnSearch_Click, so Enter runs the same
				// search as the button.
				this.btnSearch_Click(null, null);
			}
		}

		/// <summary>
		/// Mode 1 shows Delete and hides Add; mode 2 does the reverse and also hides btnAddToOutput
		/// and panel18. Both modes hide crop-save and record-reset and detach tpageReview, since a
		/// tab page with no Parent is no longer in its tab control. Any other mode leaves the
		/// controls as they are.
		/// </summary>
		private void UpdateUIBym_nSearchMode()
		{
			switch (m_nSearchMode)
			{
			case 1:
				this.btnDelete.Visible = true;
				this.btnAdd.Visible = false;
				this.btnCropPictureSave.Visible = false;
				this.btnRecordReset.Visible = false;
				this.tpageReview.Parent = null;
				break;
			case 2:
				this.btnDelete.Visible = false;
				this.btnAdd.Visible = true;
				this.btnCropPictureSave.Visible = false;
				this.btnRecordReset.Visible = false;
				this.tpageReview.Parent = null;
				this.btnAddToOutput.Visible = false;
				this.panel18.Visible = false;
				break;
			}
		}

		/// <summary>
		/// act 1 to 4 means first, previous, next and last, each measured from CurrRowIndex. With 5
		/// rows and CurrRowIndex 2, act 2 picks row 1 and act 4 picks row 4; with CurrRowIndex 4,
		/// acts 3 and 4 do nothing. Only 1 to 4 are valid: any other act leaves nRow at -1, and
		/// Rows[-1] throws.
		/// </summary>
		private void MoveRecordIndex(int act)
		{
			int nRow = -1;
			switch (act)
			{
			case 1:
				if (this.CurrRowIndex < 0)
				{
					return;
				}
				nRow = 0;
				break;
			case 2:
				if (this.CurrRowIndex <= 0)
				{
					return;
				}
				nRow = this.CurrRowIndex - 1;
				break;
			case 3:
				if (this.CurrRowIndex >= this.dgvRecord.RowCount - 1)
				{
					return;
				}
				nRow = this.CurrRowIndex + 1;
				break;
			case 4:
				if (this.CurrRowIndex >= this.dgvRecord.RowCount - 1)
				{
					return;
				}
				nRow = this.dgvRecord.RowCount - 1;
				break;
			}
			// Calling the double-click handler for the new row's Grade cell shows the record
			// through the same path as a user double-click; CurrRowIndex is not changed in this
			// method.
			this.dgvRecord.CurrentCell = this.dgvRecord.Rows[nRow].Cells["Grade"];
			this.dgvRecord_CellDoubleClick(this.dgvRecord, new DataGridViewCellEventArgs(this.dgvRecord.Columns["Grade"].Index, nRow));
		}

		/// <summary>
		/// Same rules as MoveRecordIndex but on dgvOutputList, sharing the one CurrRowIndex field,
		/// so that field must hold an output-list row index when these buttons act on the output
		/// grid.
		/// </summary>
		private void MoveOutputIndex(int act)
		{
			int nRow = -1;
			switch (act)
			{
			case 1:
				if (this.CurrRowIndex < 0)
				{
					return;
				}
				nRow = 0;
				break;
			case 2:
				if (this.CurrRowIndex <= 0)
				{
					return;
				}
				nRow = this.CurrRowIndex - 1;
				break;
			case 3:
				if (this.CurrRowIndex >= this.dgvOutputList.RowCount - 1)
				{
					return;
				}
				nRow = this.CurrRowIndex + 1;
				break;
			case 4:
				if (this.CurrRowIndex >= this.dgvOutputList.RowCount - 1)
				{
					return;
				}
				nRow = this.dgvOutputList.RowCount - 1;
				break;
			}
			this.dgvOutputList.CurrentCell = this.dgvOutputList.Rows[nRow].Cells["Grade"];
			this.dgvOutputList_CellDoubleClick(this.dgvOutputList, new DataGridViewCellEventArgs(this.dgvOutputList.Columns["Grade"].Index, nRow));
		}

		private void btnFirst_Click(object sender, EventArgs e)
		{
			// m_nRecordType 0 sends each navigation button to the record grid; any other value
			// sends it to the output grid.
			if (this.m_nRecordType == 0)
			{
				this.MoveRecordIndex(1);
				return;
			}
			this.MoveOutputIndex(1);
		}

		private void btnPrevious_Click(object sender, EventArgs e)
		{
			if (this.m_nRecordType == 0)
			{
				this.MoveRecordIndex(2);
				return;
			}
			this.MoveOutputIndex(2);
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			if (this.m_nRecordType == 0)
			{
				this.MoveRecordIndex(3);
				return;
			}
			this.MoveOutputIndex(3);
		}

		private void btnLast_Click(object sender, EventArgs e)
		{
			if (this.m_nRecordType == 0)
			{
				this.MoveRecordIndex(4);
				return;
			}
			this.MoveOutputIndex(4);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (this.dgvRecord.CurrentRow == null || this.dgvRecord.CurrentRow.Index < 0)
			{
				return;
			}
			DialogResult dialogResult = MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT18"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
			// TopMost is set only after the dialog returns, and only No cancels.
			base.TopMost = true;
			if (dialogResult == DialogResult.No)
			{
				return;
			}
			// The WQID comes from the current row, not from the ticked rows, so one record is
			// deleted per click; the main WQ table is cleared last, after its five related tables.
			string szWQID = this.dgvRecord.CurrentRow.Cells["WQID"].Value.ToString();
			this.deleteDataByWQID(szWQID, DBTableWQAttach, "AttachPic");
			this.deleteDataByWQID(szWQID, DBTableWQAnswer, "AnswerPic");
			this.deleteDataByWQID(szWQID, DBTableWQConcept, "ConceptPic");
			// An empty picColumn means only rows are deleted, with no files looked up.
			this.deleteDataByWQID(szWQID, DBTableWQSimilar, "");
			this.deleteDataByWQID(szWQID, DBTableWQReview, "");
			this.deleteDataByWQID(szWQID, DBTableWQ, "WQPic");
			// The flag is set before Close, so it is already true when the closing events run.
			this.m_bJustDelete = true;
			this.Close();
			this.sqlSelectRecordByKeyWord(this.tboxSearch.Text);
		}

		private void deleteDataByWQID(string wqid, string table, string picColumn)
		{
			SQLiteCommand sqliteCommand = this.sqlite_conn.CreateCommand();
			DataTable dataTable = new DataTable();
			ArrayList alPicFiles = new ArrayList();
			sqliteCommand.Parameters.AddWithValue("@wqid", wqid);
			if (!string.IsNullOrEmpty(picColumn))
			{
				sqliteCommand.CommandText = "SELECT " + picColumn + " From " + table + " Where WQID=@wqid";
				SQLiteDataAdapter sqliteDataAdapter = new SQLiteDataAdapter(sqliteCommand);
				sqliteCommand.ExecuteNonQuery();
				using (dataTable)
				{
					sqliteDataAdapter.Fill(dataTable);
				}
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					alPicFiles.Add(dataTable.Rows[i][0].ToString());
				}
			}
			sqliteCommand.CommandText = "DELETE From " + table + " Where WQID=@wqid";
			if (sqliteCommand.ExecuteNonQuery() != 0)
			{
				foreach (object obj in alPicFiles)
				{
					string szPicPath = Path.Combine(this._F1.m_szSavePath, obj.ToString());
					if (File.Exists(szPicPath))
					{
						File.Delete(szPicPath);
					}
				}
			}
		}

		private void btnAddToOutput_Click(object sender, EventArgs e)
		{
			// The output rows plus the ticked rows not yet among them are compared against the
			// limit, so the output list stays below it.
			if (this.dgvOutputList.Rows.Count + this.alSelectedData.Cast<object>().Count(w => !this.dgvOutputList.Rows.Cast<DataGridViewRow>().Any(r => r.Cells["WQID"].Value.ToString() == w.ToString())) >= this._F1.getMAX_OUTPUT_COUNT())
			{
				MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT_LIMIT_1") + " " + this._F1.getMAX_OUTPUT_COUNT().ToString() + " " + FormMain.m_ResLang.GetString("MAIN_ALERT_LIMIT_2"));
				return;
			}
			// Adding needs a current cell and a grid built by a search, which is when IsSelected
			// exists.
			if (this.dgvRecord.CurrentCell == null || !this.dgvRecord.Columns.Contains("IsSelected"))
			{
				return;
			}
			// A row counts as ticked when its WQID is in alSelectedData; the check-box cell itself
			// is not read for this.
			string[] szCells = new string[this.dgvRecord.ColumnCount];
			IEnumerator enumerator = ((IEnumerable)this.dgvRecord.Rows).GetEnumerator();
			{
				while (enumerator.MoveNext())
				{
					DataGridViewRow dataGridViewRow = (DataGridViewRow)enumerator.Current;
					string szWQID = dataGridViewRow.Cells["WQID"].Value.ToString();
					bool bSelected = false;
					foreach (object obj2 in this.alSelectedData)
					{
						if (szWQID == obj2.ToString())
						{
							bSelected = true;
							break;
						}
					}
					if (bSelected)
					{
						szCells[0] = "true";
						// This loop overwrites szCells[0] with the record's own tick value, so the
						// copy carries dgvRecord's tick as text. Cells are copied by position, so
						// dgvOutputList's columns must be in the same order as dgvRecord's.
						for (int i = 0; i < this.dgvRecord.ColumnCount; i++)
						{
							szCells[i] = ((dataGridViewRow.Cells[i].Value == null) ? "" : dataGridViewRow.Cells[i].Value.ToString());
						}
						bool bInOutput = false;
						IEnumerator enumerator2 = ((IEnumerable)this.dgvOutputList.Rows).GetEnumerator();
						{
							while (enumerator2.MoveNext())
							{
								// szCells[1] is the WQID because the checkbox column is at index 0.
								// Rows already in the output list are skipped, so adding twice
								// does not create duplicates.
								if (((DataGridViewRow)enumerator2.Current).Cells["WQID"].Value.ToString() == szCells[1])
								{
									bInOutput = true;
									break;
								}
							}
						}
						if (!bInOutput)
						{
							// The row is filled before it is added, so RowsAdded already sees its WQID (Mono's Rows.Add(values) adds first, then fills).
							DataGridViewRow row = new DataGridViewRow();
							row.CreateCells(this.dgvOutputList, szCells);
							// The tick goes in as a bool: the check-box cell toggles only a bool (a string stays ticked).
							row.Cells[0].Value = bool.Parse(szCells[0]);
							this.dgvOutputList.Rows.Add(row);
							// alOutputList keeps the WQID of every row added here, and
							// btnOutputDelRec_Click uses it to choose rows to remove.
							this.alOutputList.Add(szCells[1]);
						}
					}
				}
			}
			// The header box ends up checked only when every output row is ticked, and also when
			// the list is empty; rows True and False leave it unchecked. Each tick cell must hold
			// a value bool.Parse accepts.
			if (this.cbHeaderOutputlist != null)
			{
				bool bHasNotChecked = false;
				for (int j = 0; j < this.dgvOutputList.RowCount; j++)
				{
					if (!bool.Parse(this.dgvOutputList.Rows[j].Cells["IsSelected"].Value.ToString()))
					{
						bHasNotChecked = true;
					}
				}
				this.cbHeaderOutputlist.Checked = !bHasNotChecked;
			}
			// The label gets a fixed localized text, not a count.
			this.labTotalOutput.Text = FormMain.m_ResLang.GetString("GENERAL_TC_SEARCH_1");
		}

		private void btnOutputDelRec_Click(object sender, EventArgs e)
		{
			DialogResult dialogResult = MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT18"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
			base.TopMost = true;
			if (dialogResult == DialogResult.No)
			{
				return;
			}
			// The confirmation comes before this check, so it is asked even when nothing is
			// listed. Rows are removed by membership in alOutputList, not by their tick, and only
			// from the grid and the list; no table is touched.
			if (this.alOutputList.Count == 0)
			{
				return;
			}
			// Rows are gathered first and removed after the loop, so dgvOutputList.Rows is not
			// changed while it is being enumerated.
			ArrayList alRemoveRows = new ArrayList();
			IEnumerator enumerator = ((IEnumerable)this.dgvOutputList.Rows).GetEnumerator();
			{
				while (enumerator.MoveNext())
				{
					DataGridViewRow dataGridViewRow = (DataGridViewRow)enumerator.Current;
					string szWQID = dataGridViewRow.Cells["WQID"].Value.ToString();
					foreach (object obj2 in this.alOutputList)
					{
						if (obj2.ToString() == szWQID)
						{
							alRemoveRows.Add(dataGridViewRow);
							// ArrayList.Remove drops the first equal string; the break right after
							// it matters, since continuing to enumerate alOutputList after
							// changing it would throw.
							this.alOutputList.Remove(szWQID);
							break;
						}
					}
				}
			}
			foreach (DataGridViewRow row in alRemoveRows)
			{
				this.dgvOutputList.Rows.Remove(row);
			}
		}
	}
}
