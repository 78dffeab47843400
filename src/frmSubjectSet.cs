/*
 * Keeps two list boxes in step with the subject and concept tables for the main window's current
 * nation. Item i of each list box comes from row i of its DataTable, so a selection is turned into
 * a database row by its index. Every add or delete writes to the database and then reloads the
 * lists from it. Reloading subjects leaves no subject selected, which also empties the concept
 * list.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// Edits the current nation's grades and subjects (SubjectTab) and the topics and concepts of
    /// the chosen subject (ConceptTab). On closing, the main window reloads its lists.
    /// </summary>
    public partial class frmSubjectSet : Form
    {
        /// <summary>
        /// Holds one new concept entry; its fields follow the same order as the columns inserted in
        /// btnConceptAdd_Click.
        /// </summary>
        public struct TopicTabFields
        {
            public string fSubjectID;
            public string fTopic;
            public string fConcept;
            public string fConceptPic;
            public string fConceptText;
        }

        private FormMain _F1;
        private DBConnecter m_DBConnecter;
        /// <summary>
        /// Row i backs item i of lboxSubject; the table is replaced whole on every refresh.
        /// </summary>
        private DataTable dtSubject = new DataTable();
        /// <summary>
        /// Row i backs item i of lboxConcept; it is emptied when no subject is selected.
        /// </summary>
        private DataTable dtConcept = new DataTable();

        public frmSubjectSet(FormMain f)
        {
            _F1 = f;
            InitializeComponent();
            // Uses the main window's SQLite connection, which btnConceptDel_Click also uses
            // directly.
            m_DBConnecter = new DBConnecter(_F1.sqlite_conn);
            RefreshSubjectList();
        }

        private void RefreshSubjectList()
        {
            // Loads every subject row whose Nation equals the current nation.
            dtSubject = m_DBConnecter.DBDataSearch(_F1.TabNameSubject, _F1.fCurrNation, new String[] { "Nation" }, (Int32)Constants.SEARCH_DATA_TYPE.EQUAL, "SearchAll", null);
            lboxSubject.Items.Clear();
            for (int i = 0; i < dtSubject.Rows.Count; i++)
            {
                lboxSubject.Items.Add(dtSubject.Rows[i]["Grade"].ToString() + " / " + dtSubject.Rows[i]["Subject"].ToString());
            }
            RefreshConceptList();
        }

        private void RefreshConceptList()
        {
            lboxConcept.Items.Clear();
            // With no subject selected, dtConcept is cleared too, so the concept list and its
            // table stay the same length.
            if (lboxSubject.SelectedIndex < 0)
            {
                dtConcept.Clear();
                return;
            }
            string szSubjectID = dtSubject.Rows[lboxSubject.SelectedIndex]["SubjectID"].ToString();
            dtConcept = m_DBConnecter.DBDataSearch(_F1.TabNameConcept, szSubjectID, new String[] { "SubjectID" }, (Int32)Constants.SEARCH_DATA_TYPE.EQUAL, "SearchAll", null);
            for (int i = 0; i < dtConcept.Rows.Count; i++)
            {
                lboxConcept.Items.Add(dtConcept.Rows[i]["Topic"].ToString() + " / " + dtConcept.Rows[i]["Concept"].ToString());
            }
        }

        private void lboxSubject_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshConceptList();
        }

        private void btnSubjectAdd_Click(object sender, EventArgs e)
        {
            // Both grade and subject are required; an empty field makes the click do nothing.
            if (tboxGrade.Text.Length <= 0 || tboxSubject.Text.Length <= 0)
            {
                return;
            }
            // One type entry for each of the three columns and values below, in the same order.
            ArrayList alType = new ArrayList { (Int32)Constants.DB_INPUT_DATA_TYPE.STRING, (Int32)Constants.DB_INPUT_DATA_TYPE.STRING, (Int32)Constants.DB_INPUT_DATA_TYPE.STRING };
            m_DBConnecter.AddDBData(_F1.TabNameSubject, new ArrayList { "Nation", "Grade", "Subject" }, new ArrayList { _F1.fCurrNation, tboxGrade.Text, tboxSubject.Text }, alType);
            RefreshSubjectList();
        }

        private void btnSubjectDel_Click(object sender, EventArgs e)
        {
            if (lboxSubject.SelectedIndex < 0)
            {
                return;
            }
            // The subject's topics and concepts go with it.
            ArrayList alID = new ArrayList { dtSubject.Rows[lboxSubject.SelectedIndex]["SubjectID"].ToString() };
            m_DBConnecter.DeleteDBData(_F1.TabNameConcept, alID, "SubjectID");
            m_DBConnecter.DeleteDBData(_F1.TabNameSubject, alID, "SubjectID");
            // The subject list is rebuilt with nothing selected, so the concept list comes back
            // empty.
            RefreshSubjectList();
        }

        private void btnConceptAdd_Click(object sender, EventArgs e)
        {
            // Only a selected subject and a topic are required; concept and text may be empty.
            if (lboxSubject.SelectedIndex < 0 || tboxTopic.Text.Length <= 0)
            {
                return;
            }
            TopicTabFields note1 = new TopicTabFields();
            note1.fSubjectID = dtSubject.Rows[lboxSubject.SelectedIndex]["SubjectID"].ToString();
            note1.fTopic = tboxTopic.Text;
            note1.fConcept = tboxConcept.Text;
            // This form always stores an empty picture value.
            note1.fConceptPic = "";
            note1.fConceptText = tboxConceptText.Text;
            ArrayList alType = new ArrayList();
            // Five STRING types, one for each of the five columns inserted below.
            for (int i = 0; i < 5; i++)
            {
                alType.Add((Int32)Constants.DB_INPUT_DATA_TYPE.STRING);
            }
            m_DBConnecter.AddDBData(_F1.TabNameConcept, new ArrayList { "SubjectID", "Topic", "Concept", "ConceptPic", "ConceptText" },
                new ArrayList { note1.fSubjectID, note1.fTopic, note1.fConcept, note1.fConceptPic, note1.fConceptText }, alType);
            RefreshConceptList();
        }

        private void btnConceptDel_Click(object sender, EventArgs e)
        {
            if (lboxConcept.SelectedIndex < 0)
            {
                return;
            }
            // The list index picks the row because lboxConcept was filled from dtConcept in the
            // same order.
            DataRow row = dtConcept.Rows[lboxConcept.SelectedIndex];
            System.Data.SQLite.SQLiteCommand cmd = _F1.sqlite_conn.CreateCommand();
            // The match uses SubjectID, Topic and Concept but not the text, so every entry sharing
            // those three values is deleted at once. The values are bound as parameters.
            cmd.CommandText = "DELETE FROM " + _F1.TabNameConcept + " WHERE SubjectID=@SubjectID and Topic=@Topic and Concept=@Concept ;";
            cmd.Parameters.AddWithValue("@SubjectID", row["SubjectID"].ToString());
            cmd.Parameters.AddWithValue("@Topic", row["Topic"].ToString());
            cmd.Parameters.AddWithValue("@Concept", row["Concept"].ToString());
            cmd.ExecuteNonQuery();
            RefreshConceptList();
        }

        private void frmSubjectSet_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reloads the main window's lists for the same nation this form used.
            _F1.RefreshGradeSubjectTopicConceptAsInit(_F1.fCurrNation);
        }
    }
}
