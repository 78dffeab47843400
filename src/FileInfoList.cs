using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// The files of a folder listing with each file's associated icon, in a large (32x32) and a
    /// small (16x16) image list for a ListView. The icon of file i is image i.
    /// </summary>
    public class FileInfoList
    {
        public List<FileInfoWithIcon> list = new List<FileInfoWithIcon>();
        public ImageList imageListLargeIcon = new ImageList();
        public ImageList imageListSmallIcon = new ImageList();

        public FileInfoList(string[] files)
        {
            imageListLargeIcon.ImageSize = new Size(32, 32);
            imageListLargeIcon.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmallIcon.ImageSize = new Size(16, 16);
            imageListSmallIcon.ColorDepth = ColorDepth.Depth32Bit;

            for (int i = 0; i < files.Length; i++)
            {
                Icon icoFile = Icon.ExtractAssociatedIcon(files[i]);
                imageListLargeIcon.Images.Add(icoFile);
                imageListSmallIcon.Images.Add(icoFile);
                list.Add(new FileInfoWithIcon(files[i], i));
            }
        }
    }
}
