using System.IO;

namespace DrariRen
{
    /// <summary>
    /// One file of FileInfoList: its FileInfo and the index of its icon in the list's image lists.
    /// </summary>
    public class FileInfoWithIcon
    {
        public FileInfo fileInfo;
        public int iconIndex;

        public FileInfoWithIcon(string szPath, int nIconIndex)
        {
            fileInfo = new FileInfo(szPath);
            iconIndex = nIconIndex;
        }
    }
}
