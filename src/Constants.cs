namespace DrariRen
{
    /// <summary>
    /// Data and search types that DBConnecter's callers pass beside each column.
    /// </summary>
    public static class Constants
    {
        public enum DB_INPUT_DATA_TYPE { STRING, DATE, DATETIME, SHORT }

        public enum SEARCH_DATA_TYPE { CONTAIN, EQUAL }
    }
}
