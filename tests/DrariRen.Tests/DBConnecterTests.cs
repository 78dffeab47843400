/*
 * Runs DBConnecter against its own SQLite file holding a two-column Card table. Two rows are
 * added, found by a substring search and a pattern count, and then deleted by NAME, with each
 * call's return value checked against the rows it touches.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.IO;
using DrariRen;
using Xunit;

public class DBConnecterTests
{
    [Fact]
    public void AddedRowsAreFoundCountedAndDeleted()
    {
        // A file of its own keeps this test apart from the program's database.
        string szFile = Path.Combine(Path.GetTempPath(), "dbconnecter-" + Guid.NewGuid().ToString("N") + ".db");
        using (SQLiteConnection conn = new SQLiteConnection("Data source=" + szFile))
        {
            conn.Open();
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "CREATE TABLE Card (NAME TEXT, NOTE TEXT)";
                cmd.ExecuteNonQuery();
            }
            DBConnecter db = new DBConnecter(conn);
            ArrayList types = new ArrayList { (int)Constants.DB_INPUT_DATA_TYPE.STRING, (int)Constants.DB_INPUT_DATA_TYPE.STRING };
            Assert.Equal(1, db.AddDBData("Card", new ArrayList { "NAME", "NOTE" }, new ArrayList { "fraction", "math page" }, types));
            Assert.Equal(1, db.AddDBData("Card", new ArrayList { "NAME", "NOTE" }, new ArrayList { "verbs", "english" }, types));

            // Only the NOTE value "math page" contains "math", so one row is returned.
            DataTable found = db.DBDataSearch("Card", "math", new[] { "NAME", "NOTE" }, (int)Constants.SEARCH_DATA_TYPE.CONTAIN, "SearchAll", null);
            Assert.Single(found.Rows);
            Assert.Equal("fraction", found.Rows[0]["NAME"]);
            // The pattern carries its own % wildcards, so "%erb%" matches "verbs".
            Assert.Equal(1, db.GetDataNumSearch("Card", "%erb%", "NAME"));
            // An empty search text with CONTAIN matches both rows.
            Assert.Equal(2, db.DBDataSearch("Card", "", new[] { "NAME", "NOTE" }, (int)Constants.SEARCH_DATA_TYPE.CONTAIN, "SearchAll", null).Rows.Count);

            Assert.Equal(2, db.DeleteDBData("Card", new ArrayList { "fraction", "verbs" }, "NAME"));
            Assert.Equal(0, db.GetDataNum("Card"));
        }
        File.Delete(szFile);
    }
}
