using System;
using System.Collections;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// Sorts ListView items by the text of column SortColumn in SortOrder. Texts that are both
    /// numbers (sizes such as "1,234") or both dates compare as such, others as text.
    /// </summary>
    public class mySorter : IComparer
    {
        public int SortColumn = 0;
        public SortOrder SortOrder = SortOrder.None;

        public int Compare(object x, object y)
        {
            string szX = ((ListViewItem)x).SubItems[SortColumn].Text;
            string szY = ((ListViewItem)y).SubItems[SortColumn].Text;
            decimal dX, dY;
            DateTime dtX, dtY;
            int nResult;

            if (decimal.TryParse(szX, out dX) && decimal.TryParse(szY, out dY))
            {
                nResult = dX.CompareTo(dY);
            }
            else if (DateTime.TryParse(szX, out dtX) && DateTime.TryParse(szY, out dtY))
            {
                nResult = dtX.CompareTo(dtY);
            }
            else
            {
                nResult = string.Compare(szX, szY, StringComparison.CurrentCultureIgnoreCase);
            }

            if (SortOrder == SortOrder.Ascending)
            {
                return nResult;
            }
            else if (SortOrder == SortOrder.Descending)
            {
                return -nResult;
            }
            return 0;
        }
    }
}
