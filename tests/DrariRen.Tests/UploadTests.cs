/*
 * Drives the upload connector that the main form made at load, on the form's thread through
 * App.Run: start the upload manager, sign in when the account status is false, add a file and mark
 * it last. The test then polls the folder named by DRARIREN_UPLOAD_DIR for the copy, and polls
 * FindWindow until the manager's window is gone after CloseUpload. A last test checks that a
 * receiver made after a disposed and collected one of the same class name still gets messages.
 */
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
        // The connector FormMain_Load made (one a process: a second one's window class would
        // keep the first one's procedure); a missing user32 would have thrown there.
        UploadConnector conn = App.Form.m_UploadConnector;
        // A zero handle here would mean the receiver made no window.
        Assert.NotEqual(IntPtr.Zero, App.Get<IntPtr>(App.Get<MessageReceiver>(conn, "m_MsgRecv"), "m_hwnd"));

        // A fresh GUID keeps an earlier run's upload from passing this check.
        string szName = "exam-" + Guid.NewGuid().ToString("N") + ".pdf";
        string szPdf = Path.Combine(App.Root, szName);
        File.WriteAllText(szPdf, "%PDF-1.4");

        // As ExportDoc uses it, on the window's thread.
        Assert.True(App.Run(f =>
        {
            conn.startUploadProcess();
            bool acctstatus = conn.GetAccountStatus("GoogleDrive");
            if (!acctstatus)
            {
                acctstatus = conn.LogIn("GoogleDrive");
            }
            if (acctstatus)
            {
                conn.addFile(szPdf, "GoogleDrive", "Default");
                conn.itsLast("GoogleDrive");
            }
            return acctstatus;
        }));

        string szUploaded = Path.Combine(Environment.GetEnvironmentVariable("DRARIREN_UPLOAD_DIR"), szName);
        // The upload finishes after the calls return, so this waits up to 50 times 100 ms;
        // ReadAllText throws if the file never came.
        for (int i = 0; i < 50 && !File.Exists(szUploaded); i++)
        {
            Thread.Sleep(100);
        }
        Assert.Equal("%PDF-1.4", File.ReadAllText(szUploaded));

        App.Run(f => conn.CloseUpload());
        for (int i = 0; i < 50 && MessageReceiver.FindWindow("Belmeza Upload Manager", null) != IntPtr.Zero; i++)
        {
            Thread.Sleep(100);
        }
        Assert.Equal(IntPtr.Zero, MessageReceiver.FindWindow("Belmeza Upload Manager", null));
    }

    [Fact]
    public void ChangeAccountSignsInAndTheTokenStatusThenSaysSo()
    {
        UploadConnector conn = App.Form.m_UploadConnector;
        // The manager answers each request while the connector's SendMessage is still running.
        Assert.Equal(new[] { true, true }, App.Run(f => new[] { conn.ChangeAccount("GoogleDrive"), conn.GetAccountStatus("GoogleDrive") }));

        App.Run(f => conn.CloseUpload());
        // Only waits, so the next test does not find this manager's window still open.
        for (int i = 0; i < 50 && MessageReceiver.FindWindow("Belmeza Upload Manager", null) != IntPtr.Zero; i++)
        {
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Kept in its own method so no local in the test holds the first receiver while the collector
    /// runs.
    /// </summary>
    static void MakeAndDispose(string szClass)
    {
        new MessageReceiver(szClass).Dispose();
    }

    [Fact]
    public void AReceiverMadeAfterACollectedOneOfTheSameNameGetsItsMessages()
    {
        // Short, as the stand-in's window is a socket named after its class.
        string szClass = "DrariRen test " + Guid.NewGuid().ToString("N").Substring(0, 8);
        MakeAndDispose(szClass);
        // Collecting, running finalizers and collecting again clears the first receiver before the
        // second is made.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();

        using (MessageReceiver recv = new MessageReceiver(szClass))
        {
            int nMsg = 0;
            recv.m_wnd_custom_delegate = (hWnd, msg, wParam, lParam) => { nMsg = (int)msg; return IntPtr.Zero; };
            // SendMessage returns only after the delegate has run, so nMsg is already set for the
            // assert.
            MessageReceiver.SendMessage(MessageReceiver.FindWindow(szClass, null), MessageReceiver.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            Assert.Equal(MessageReceiver.WM_CLOSE, nMsg);
        }
    }
}
