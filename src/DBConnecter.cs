/*
 * Wraps an SQLiteConnection supplied by the caller and turns table names, column lists and values
 * into SQL statements for it. Table and column names are joined straight into the command text,
 * while values go in as named parameters whose names match the ":name" placeholders in that text.
 * The write methods take parallel ArrayLists of column names, values and type codes that share one
 * index, and return the affected-row count from ExecuteNonQuery. The read methods fill a DataTable
 * through an SQLiteDataAdapter. The class never opens or closes the connection itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Collections;

using System.Data.SQLite;


namespace DrariRen
{
    public class DBConnecter
    {

        /// <summary>
        /// Every command in this class is created from this one connection, so all of them share
        /// its open state and any transaction on it.
        /// </summary>
        SQLiteConnection sqlite_conn;
        public int PageIdx, Rows_Count;
        string szDataConvert = "";

        public DBConnecter(SQLiteConnection m_SqlConn)
        {
            sqlite_conn = m_SqlConn;
        }

        /// <summary>
        /// AddDBName, AddData and InsDTP are read by the same index i, so they must be the same
        /// length and in the same order. For names {NAME, PATH} the text becomes "INSERT INTO T
        /// (NAME,PATH) VALUES (:NAME,:PATH)".
        /// </summary>
        public Int32 AddDBData(String szTable, ArrayList AddDBName, ArrayList AddData, ArrayList InsDTP)
        {
            SQLiteCommand sqlite_cmd;
            sqlite_cmd = this.sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "INSERT INTO " + szTable + " (";
            foreach (String item in AddDBName)
            {
                sqlite_cmd.CommandText = sqlite_cmd.CommandText + item + ",";
            }
            // Strips the comma left after the last column name; the values list below is trimmed
            // the same way.
            sqlite_cmd.CommandText = sqlite_cmd.CommandText.TrimEnd(',');
            sqlite_cmd.CommandText = sqlite_cmd.CommandText + ") VALUES (";

            foreach (String item in AddDBName)
            {
                sqlite_cmd.CommandText = sqlite_cmd.CommandText + ":" + item + ",";
            }
            sqlite_cmd.CommandText = sqlite_cmd.CommandText.TrimEnd(',');
            sqlite_cmd.CommandText = sqlite_cmd.CommandText + ")";

            for (int i = 0; i < AddDBName.Count; i++)
            {
                // Any type code that matches none of the cases keeps this String default.
                DbType dbtp = DbType.String;

                // Unboxing with (Int32) throws if an element of InsDTP is not a boxed int.
                switch ((Int32)InsDTP[i])
                {
                    //SQLITE Setting
                    case (int)Constants.DB_INPUT_DATA_TYPE.STRING:
                        dbtp = System.Data.DbType.String;
                        break;
                    case (int)Constants.DB_INPUT_DATA_TYPE.DATE:
                        dbtp = System.Data.DbType.Date; ;
                        break;
                    case (int)Constants.DB_INPUT_DATA_TYPE.DATETIME:
                        dbtp = System.Data.DbType.DateTime; ;
                        break;
                    case (int)Constants.DB_INPUT_DATA_TYPE.SHORT:
                        dbtp = System.Data.DbType.Int16; ;
                        break;
                }
                // The parameter is named after its column, so it binds to the ":column"
                // placeholder built above.
                sqlite_cmd.Parameters.Add((string)AddDBName[i], dbtp).Value = AddData[i];
            }
            using (sqlite_cmd)
            { return sqlite_cmd.ExecuteNonQuery(); }
        }

        /// <summary>
        /// The key column UpdateColumnName is left out of SET but still bound from the lists, so
        /// its value from UpdateData selects the rows in WHERE. It must therefore appear in
        /// UpdateDBName too, and this method cannot change the key itself. With names {NAME, LAT}
        /// and key NAME the text is "Update T SET  LAT = :LAT WHERE NAME = :NAME".
        /// </summary>
        public Int32 UpdateDBData(String szTable, ArrayList UpdateDBName, ArrayList UpdateData, ArrayList UpdateDTP, String UpdateColumnName)
        {
            SQLiteCommand sqlite_cmd;
            //UPDATE TBL_CARD SET NAME = :NAME , LONGTITUDE = :LONGTITUDE, LATITUDE = :LATITUDE WHERE NAME = :NAME

            sqlite_cmd = this.sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "Update " + szTable + " SET  ";
            foreach (String item in UpdateDBName)
            {
                if (item != UpdateColumnName)
                {
                    sqlite_cmd.CommandText = sqlite_cmd.CommandText + item + " = :" + item + ", ";
                }
            }
            // Strips the trailing ", " left after the last SET pair.
            sqlite_cmd.CommandText = sqlite_cmd.CommandText.TrimEnd(',', ' ');
            sqlite_cmd.CommandText = sqlite_cmd.CommandText + " WHERE " + UpdateColumnName + " = :" + UpdateColumnName;

            for (int i = 0; i < UpdateDBName.Count; i++)
            {
                DbType dbtp = DbType.String;

                switch ((Int32)UpdateDTP[i])
                {
                    //SQLITE Setting
                    case (int)Constants.DB_INPUT_DATA_TYPE.STRING:
                        dbtp = System.Data.DbType.String;
                        break;
                    case (int)Constants.DB_INPUT_DATA_TYPE.DATE:
                        dbtp = System.Data.DbType.Date; ;
                        break;
                    case (int)Constants.DB_INPUT_DATA_TYPE.DATETIME:
                        dbtp = System.Data.DbType.DateTime; ;
                        break;
                    case (int)Constants.DB_INPUT_DATA_TYPE.SHORT:
                        dbtp = System.Data.DbType.Int16; ;
                        break;
                }
                sqlite_cmd.Parameters.Add((string)UpdateDBName[i], dbtp).Value = UpdateData[i];
            }
            using (sqlite_cmd)
            { return sqlite_cmd.ExecuteNonQuery(); }
        }


        /// <summary>
        /// Deletes every row whose DeleteColumnName equals any of the listed values, with all
        /// values bound as strings. Each value gets its own placeholder named after the column plus
        /// its index, so column NAME with two values gives "DELETE FROM T WHERE NAME = :NAME0 OR
        /// NAME = :NAME1".
        /// </summary>
        public Int32 DeleteDBData(String szTable, ArrayList DeleteData, String DeleteColumnName)
        {
            SQLiteCommand sqlite_cmd;
            String[] tmpStr = new string[DeleteData.Count];
            for (int i = 0; i < DeleteData.Count; i++)
            {
                tmpStr[i] = DeleteColumnName + i.ToString();
            }


            //DELETE FROM TBL_CARD WHERE NAME = :NAME1 OR NAME = :NAME2 OR NAME = : NAME3
            sqlite_cmd = this.sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "DELETE FROM " + szTable + " WHERE ";

            foreach (String i in tmpStr)
            {
                sqlite_cmd.CommandText = sqlite_cmd.CommandText + DeleteColumnName + " = :" + i + " OR ";
            }
            // TrimEnd removes any trailing run of the characters space, O and R, not the word " OR
            // ". It stops at the digit that ends the last placeholder.
            sqlite_cmd.CommandText = sqlite_cmd.CommandText.TrimEnd(' ', 'O', 'R', ' ');

            for (int i = 0; i < DeleteData.Count; i++)
            {
                sqlite_cmd.Parameters.Add(tmpStr[i], DbType.String).Value = DeleteData[i];
            }

            using (sqlite_cmd)
            { return sqlite_cmd.ExecuteNonQuery(); }
        }

        /// <summary>
        /// count(*) yields one row with one column, so cell [0][0] holds the total. The adapter
        /// builds its own command from the text, so mSqlCmd is only used to hold the SQL.
        /// </summary>
        public int GetDataNum(String szTable)
        {
            DataTable dt = new DataTable();
            DbCommand mSqlCmd = this.sqlite_conn.CreateCommand();
            string sql = "Select count(*) From " + szTable + " ;";
            mSqlCmd.CommandText = sql;
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(mSqlCmd.CommandText, sqlite_conn))
            { da.Fill(dt); }
            int cnt = Convert.ToInt32(dt.Rows[0][0]);
            return cnt;
        }

        /// <summary>
        /// The column name is wrapped in double quotes as an SQL identifier. szLike is used as the
        /// LIKE pattern exactly as given, so the caller supplies any % wildcards.
        /// </summary>
        public int GetDataNumSearch(String szTable, String szLike, String ColumnName)
        {
            DataTable dt = new DataTable();
            SQLiteCommand mSqlCmd = this.sqlite_conn.CreateCommand();
            mSqlCmd.CommandText = "Select count(*) From " + szTable + " Where \"" + ColumnName + "\" LIKE :Like ;";
            mSqlCmd.Parameters.AddWithValue("Like", szLike);
            using (mSqlCmd)
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(mSqlCmd))
            { da.Fill(dt); }
            int cnt = Convert.ToInt32(dt.Rows[0][0]);
            return cnt;
        }

        /// <summary>
        /// Returns one page of nLimit rows after skipping nOffset rows. For example, limit 20 and
        /// offset 40 give rows 41 to 60. Without ORDER BY, SQLite does not promise a fixed row
        /// order between pages.
        /// </summary>
        public DataTable DBDataShow(string szTable, Int32 nLimit, Int32 nOffset)
        {
            SQLiteCommand mSqlCmd = this.sqlite_conn.CreateCommand();
            mSqlCmd.CommandText = "Select * From " + szTable;
            mSqlCmd.CommandText = mSqlCmd.CommandText + " Limit " + nLimit.ToString() + " Offset " + nOffset.ToString() + ";";
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(mSqlCmd.CommandText, sqlite_conn))
            using (DataTable dTable = new DataTable())
            {
                da.Fill(dTable);
                return dTable;
            }
        }

        /// <summary>
        /// Reads every row and column of the table in a single query, with no paging.
        /// </summary>
        public DataTable DBDataAll(string szTable)
        {
            DbCommand mSqlCmd = this.sqlite_conn.CreateCommand();
            mSqlCmd.CommandText = "Select * From " + szTable;

            using (SQLiteDataAdapter da = new SQLiteDataAdapter(mSqlCmd.CommandText, sqlite_conn))
            using (DataTable dTable = new DataTable())
            {
                da.Fill(dTable);
                return dTable;
            }
        }


        /// <summary>
        /// Picks one of three queries. If Obj2 is null, it searches ImagePath. If szLike names a
        /// date column, it runs a date-range query. Otherwise it runs a keyword search over the
        /// columns listed in Obj1. In the last two modes a null Obj3 builds a count(*) query, which
        /// comes back as a one-cell table. A non-null Obj3 returns rows, paged by Obj2 as the limit
        /// and Obj3 as the offset.
        /// </summary>
        public DataTable DBDataSearch(string szTable, Object par_szLike, Object Obj1, Object Obj2, Object Obj3, Object Obj4)
        {
            String szLike = "";

            // An array passed as par_szLike leaves szLike empty; its type selects the per-column
            // AND search further down.
            if (par_szLike.GetType() == typeof(String))
            {
                szLike = par_szLike.ToString();
            }

            SQLiteCommand mSqlCmd = this.sqlite_conn.CreateCommand();
            if (Obj2 == null)
            {
                // Obj1 is taken as the sort direction and appended after ORDER BY. The Like
                // parameter is bound to szLike unchanged.
                mSqlCmd.CommandText = "Select * From " + szTable + " where ImagePath LIKE :Like " + "ORDER BY ImagePath " + ((String)Obj1) + " ;";
                mSqlCmd.Parameters.AddWithValue("Like", szLike);
            }
            else
            {

                // Contains matches substrings, so a comma-separated pair such as
                // "IssueDate,ExpireDate" also enters this branch. Here szLike lists the column
                // names and Obj1 holds comma-separated date strings.
                if (szLike.Contains("ExpireDate") || szLike.Contains("ChkinDate") || szLike.Contains("DueDate") || szLike.Contains("IssueDate"))
                {
                    if (Obj3 == null)
                    {
                        mSqlCmd.CommandText = "Select count(*) From " + szTable;
                    }
                    else
                    {
                        mSqlCmd.CommandText = "Select * From " + szTable;
                    }

                    mSqlCmd.CommandText = mSqlCmd.CommandText + " Where ";
                    String[] DateStr = Obj1.ToString().Split(',');
                    String[] ColumnStr = szLike.Split(',');
                    // Two columns need four dates in Obj1: "a,b,c,d" gives first column Between a
                    // AND b, AND second column Between c AND d. BETWEEN includes both ends, and
                    // the values are bound as text.
                    if (ColumnStr.Count() == 2)
                    {
                        mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[0] + " Between :D0 AND :D1 AND ";
                        mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[1] + " Between :D2 AND :D3";
                        mSqlCmd.Parameters.AddWithValue("D0", DateStr[0]);
                        mSqlCmd.Parameters.AddWithValue("D1", DateStr[1]);
                        mSqlCmd.Parameters.AddWithValue("D2", DateStr[2]);
                        mSqlCmd.Parameters.AddWithValue("D3", DateStr[3]);
                    }
                    else
                    {
                        if(ColumnStr[0] == "DueDate")
                        {
                            // A first date of exactly one space means there is no lower bound. So
                            // " ,X" gives "DueDate < :D1" with X, while any other first date gives
                            // "DueDate >= :D0" and the second date is ignored.
                            if(DateStr[0] == " ")
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[0] + " < :D1";
                                mSqlCmd.Parameters.AddWithValue("D1", DateStr[1]);
                            }
                            else
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[0] + " >= :D0";
                                mSqlCmd.Parameters.AddWithValue("D0", DateStr[0]);
                            }
                        }
                        else
                        {
                            // Any other single date column takes an inclusive range from the first
                            // two dates.
                            mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[0] + " Between :D0 AND :D1";
                            mSqlCmd.Parameters.AddWithValue("D0", DateStr[0]);
                            mSqlCmd.Parameters.AddWithValue("D1", DateStr[1]);
                        }
                    }

                    // Paging is added only for row queries; a count query keeps no Limit.
                    if (Obj3 != null)
                    {
                        mSqlCmd.CommandText = mSqlCmd.CommandText + " Limit " + Obj2.ToString() + " Offset " + Obj3.ToString() + ";";
                    }
                }
                else
                {
                    // In keyword mode Obj1 must be a string array of column names, otherwise this
                    // cast throws.
                    String[] ColumnStr = (String[])Obj1;

                    if (Obj3 == null)
                    {
                        mSqlCmd.CommandText = "Select count(*) From " + szTable;
                    }
                    else
                    {
                        mSqlCmd.CommandText = "Select * From " + szTable;
                    }


                    mSqlCmd.CommandText = mSqlCmd.CommandText + " Where ";
                    // A single keyword is tried against every column, and the terms are joined
                    // with OR, so a row matches if any column matches. Obj2 gives the match mode:
                    // CONTAIN wraps the term in %, EQUAL binds it as is, and any other value falls
                    // back to contain. EQUAL still uses LIKE, so wildcards in the term still work.
                    if (par_szLike is String)
                    {
                        for (int i = 0; i < ColumnStr.Count(); i++)
                        {
                            Int32 nComp;
                            nComp = Convert.ToInt32(Obj2);
                            if (nComp == (Int32)Constants.SEARCH_DATA_TYPE.CONTAIN)
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[i] + " LIKE :L" + i.ToString() + " OR ";
                                mSqlCmd.Parameters.AddWithValue("L" + i.ToString(), "%" + szLike + "%");
                            }
                            else if (nComp == (Int32)Constants.SEARCH_DATA_TYPE.EQUAL)
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[i] + " LIKE :L" + i.ToString() + " OR ";
                                mSqlCmd.Parameters.AddWithValue("L" + i.ToString(), szLike);
                            }
                            else
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[i] + " LIKE :L" + i.ToString() + " OR ";
                                mSqlCmd.Parameters.AddWithValue("L" + i.ToString(), "%" + szLike + "%");
                            }
                        }
                        // Same character-set trim as in DeleteDBData; it stops at the digit ending
                        // the last ":L" placeholder.
                        mSqlCmd.CommandText = mSqlCmd.CommandText.TrimEnd(' ', 'O', 'R', ' ');
                    }
                    else
                    {
                        // With an array of keywords, each column gets its own term and its own
                        // match mode from Obj4, and all terms must match (joined by AND).
                        String[] szStr = (String[])par_szLike;
                        // Obj4 and szStr are indexed together with ColumnStr, so each needs at
                        // least as many entries as there are columns.
                        Int32[] nDB_SEARCH_DATA_TYPE = (Int32[])Obj4;

                        for (int i = 0; i < ColumnStr.Count(); i++)
                        {
                            if (nDB_SEARCH_DATA_TYPE[i] == (Int32)Constants.SEARCH_DATA_TYPE.CONTAIN)
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[i] + " LIKE :S" + i.ToString() + " AND ";
                                mSqlCmd.Parameters.AddWithValue("S" + i.ToString(), "%" + szStr[i] + "%");
                            }
                            else if (nDB_SEARCH_DATA_TYPE[i] == (Int32)Constants.SEARCH_DATA_TYPE.EQUAL)
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[i] + " LIKE :S" + i.ToString() + " AND ";
                                mSqlCmd.Parameters.AddWithValue("S" + i.ToString(), szStr[i]);
                            }
                            else
                            {
                                mSqlCmd.CommandText = mSqlCmd.CommandText + ColumnStr[i] + " LIKE :S" + i.ToString() + " AND ";
                                mSqlCmd.Parameters.AddWithValue("S" + i.ToString(), "%" + szStr[i] + "%");
                            }
                        }
                        // Strips the trailing " AND " and stops at the digit ending the last ":S"
                        // placeholder.
                        mSqlCmd.CommandText = mSqlCmd.CommandText.TrimEnd(' ', 'A', 'N', 'D', ' ');

                        if(szTable == "SearchHistory")
                        {
                            // Rows from SearchHistory come newest first. This ORDER BY is added
                            // before any Limit below, because SQL requires that order.
                            mSqlCmd.CommandText = mSqlCmd.CommandText + " ORDER BY SearchDateTime DESC";
                        }

                    }


                    // An Obj3 equal to the "SearchAll" marker still chooses a row query rather
                    // than a count, but this test then skips paging, so every matching row is
                    // returned.
                    if (Obj3 != null && Obj3 != (Object)"SearchAll")
                    {
                        mSqlCmd.CommandText = mSqlCmd.CommandText + " Limit " + Obj2.ToString() + " Offset " + Obj3.ToString();
                    }
                }



            }
            // The command and adapter are disposed once Fill has run.
            using (mSqlCmd)
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(mSqlCmd))
            using (DataTable dTable = new DataTable())
            {
                da.Fill(dTable);
                return dTable;
            }

        }
    }
}
