/*
 * Edits two name tables in the database: the kind names and the reason names, each shown in its
 * own list box beside a text box and add and delete buttons. The constructor opens a DBConnecter
 * on the main window's SQLite connection and fills both lists from the tables. An add or delete
 * that passes its check writes to the table and then reloads that list from it, so the list shows
 * what the table holds. Closing the form has the main window reload its own kind and reason lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// Edits the names of the question kinds (KindTab) and wrong reasons (ReasonTab). On closing,
    /// the main window reloads its kind and reason lists.
    /// </summary>
    public partial class frmKindReasonSet : Form
    {
        private FormMain _F1;
        private DBConnecter m_DBConnecter;

        public frmKindReasonSet(FormMain f)
        {
            _F1 = f;
            InitializeComponent();
            // The list boxes exist only after InitializeComponent, and the two RefreshNameList
            // calls need this connecter to read the tables.
            m_DBConnecter = new DBConnecter(_F1.sqlite_conn);
            RefreshNameList(_F1.TabNameKind, lboxKind);
            RefreshNameList(_F1.TabNameReason, lboxReason);
        }

        private void RefreshNameList(string szTable, ListBox lbox)
        {
            DataTable dt = m_DBConnecter.DBDataAll(szTable);
            lbox.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                lbox.Items.Add(dt.Rows[i]["Name"].ToString());
            }
        }

        private void AddName(string szTable, TextBox tbox, ListBox lbox)
        {
            // Empty text adds nothing; text made only of spaces still passes this check.
            if (tbox.Text.Length <= 0)
            {
                return;
            }
            m_DBConnecter.AddDBData(szTable, new ArrayList { "Name" }, new ArrayList { tbox.Text }, new ArrayList { (Int32)Constants.DB_INPUT_DATA_TYPE.STRING });
            RefreshNameList(szTable, lbox);
        }

        private void DelName(string szTable, ListBox lbox)
        {
            if (lbox.SelectedIndex < 0)
            {
                return;
            }
            // The row to delete is chosen by the selected name's value in the Name column, not by
            // its position in the list.
            m_DBConnecter.DeleteDBData(szTable, new ArrayList { lbox.SelectedItem.ToString() }, "Name");
            RefreshNameList(szTable, lbox);
        }

        private void btnKindAdd_Click(object sender, EventArgs e)
        {
            AddName(_F1.TabNameKind, tboxKind, lboxKind);
        }

        private void btnKindDel_Click(object sender, EventArgs e)
        {
            DelName(_F1.TabNameKind, lboxKind);
        }

        private void btnReasonAdd_Click(object sender, EventArgs e)
        {
            AddName(_F1.TabNameReason, tboxReason, lboxReason);
        }

        private void btnReasonDel_Click(object sender, EventArgs e)
        {
            DelName(_F1.TabNameReason, lboxReason);
        }

        private void frmKindReasonSet_FormClosed(object sender, FormClosedEventArgs e)
        {
            _F1.RefreshKindReasonAsInit();
        }
    }
}
