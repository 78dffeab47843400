using System;
using System.IO;
using System.Threading;
using DrariRen;
using Xunit;

public class UploadTests
{
    [Fact]
    public void ExportUploadPutsThePdfInTheManagersFolderAndCloseEndsIt()
    {
        string szDir = Environment.GetEnvironmentVariable("DRARIREN_UPLOAD_DIR");
        if (string.IsNullOrEmpty(szDir))
        {
            szDir = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DRARIREN_UPLOAD_DIR", szDir);
        }
        string szName = "exam-" + Guid.NewGuid().ToString("N") + ".pdf";
        string szPdf = Path.Combine(Path.GetTempPath(), szName);
        File.WriteAllText(szPdf, "%PDF-1.4");

        // As FormMain_Load makes it: this is where a missing user32 would throw DllNotFoundException.
        UploadConnector conn = new UploadConnector(null);
        conn.currPath = Path.Combine(Path.GetDirectoryName(typeof(UploadConnector).Assembly.Location), "UploadMgr") + Path.DirectorySeparatorChar;

        // As ExportDoc uses it.
        conn.startUploadProcess();
        bool acctstatus = conn.GetAccountStatus("GoogleDrive");
        if (!acctstatus)
        {
            acctstatus = conn.LogIn("GoogleDrive");
        }
        Assert.True(acctstatus);
        conn.addFile(szPdf, "GoogleDrive", "Default");
        conn.itsLast("GoogleDrive");

        string szUploaded = Path.Combine(szDir, szName);
        for (int i = 0; i < 50 && !File.Exists(szUploaded); i++)
        {
            Thread.Sleep(100);
        }
        Assert.Equal("%PDF-1.4", File.ReadAllText(szUploaded));

        conn.CloseUpload();
        for (int i = 0; i < 50 && MessageReceiver.FindWindow("Belmeza Upload Manager", null) != IntPtr.Zero; i++)
        {
            Thread.Sleep(100);
        }
        Assert.Equal(IntPtr.Zero, MessageReceiver.FindWindow("Belmeza Upload Manager", null));
    }
}
