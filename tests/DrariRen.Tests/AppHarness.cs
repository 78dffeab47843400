using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DrariRen;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program once per test run as Program.Main does, on a UI thread of its own, with the
/// per-user folders moved under a temp folder and the all-users data folder emptied first. Tests
/// run their steps on that thread with Run and never close the window (its FormClosing ends the
/// process).
/// </summary>
public static class App
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "drariren-tests-" + Guid.NewGuid().ToString("N"));
    private static FormMain s_form;

    public static FormMain Form
    {
        get
        {
            lock (Root)
            {
                if (s_form == null)
                    Start();
            }
            return s_form;
        }
    }

    private static void Start()
    {
        Directory.CreateDirectory(Path.Combine(Root, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
        File.WriteAllText(Path.Combine(Root, "config", "user-dirs.dirs"), "XDG_PICTURES_DIR=\"" + Path.Combine(Root, "Pictures") + "\"\n");
        Environment.SetEnvironmentVariable("DRARIREN_UPLOAD_DIR", Path.Combine(Root, "uploaded"));
        // The user32 stand-in keeps its windows under TMPDIR: this run's windows are its own.
        Directory.CreateDirectory(Path.Combine(Root, "tmp"));
        Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(Root, "tmp"));
        Environment.SetEnvironmentVariable("DRARIREN_SCAN_PAGES", Path.Combine(Root, "pages"));
        Directory.CreateDirectory(Path.Combine(Root, "pages"));
        string szShared = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Belmeza", "DrariRen");
        if (Directory.Exists(szShared))
            Directory.Delete(szShared, true);

        Thread ui = new Thread(() => typeof(FormMain).Assembly.GetType("DrariRen.Program")
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null));
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        DateTime until = DateTime.Now.AddSeconds(60);
        while (s_form == null && DateTime.Now < until)
        {
            Thread.Sleep(200);
            foreach (System.Windows.Forms.Form f in Application.OpenForms)
                if (f is FormMain && f.Visible)
                    s_form = (FormMain)f;
        }
        if (s_form == null)
            throw new TimeoutException("FormMain did not start");
        Run(f => Application.DoEvents());
    }

    public static void Run(Action<FormMain> action)
    {
        Form.Invoke(new MethodInvoker(() => action(s_form)));
    }

    public static T Run<T>(Func<FormMain, T> func)
    {
        T result = default(T);
        Form.Invoke(new MethodInvoker(() => result = func(s_form)));
        return result;
    }

    /// <summary>Waits on the test thread until cond holds on the UI thread, or fails after 30 s.</summary>
    public static void WaitFor(Func<FormMain, bool> cond)
    {
        DateTime until = DateTime.Now.AddSeconds(30);
        while (!Run(cond))
        {
            if (DateTime.Now > until)
                throw new TimeoutException("condition not met");
            Thread.Sleep(100);
        }
    }

    public static T Get<T>(object obj, string name)
    {
        FieldInfo fi = Field(obj, name);
        return (T)fi.GetValue(fi.IsStatic ? null : obj);
    }

    public static void Set(object obj, string name, object value)
    {
        FieldInfo fi = Field(obj, name);
        fi.SetValue(fi.IsStatic ? null : obj, value);
    }

    public static object Call(object obj, string name, params object[] args)
    {
        for (Type t = obj.GetType(); t != null; t = t.BaseType)
            foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (mi.Name == name && mi.GetParameters().Length == args.Length)
                    return mi.Invoke(mi.IsStatic ? null : obj, args);
        throw new MissingMethodException(obj.GetType().Name, name);
    }

    /// <summary>Raises a left-button mouse event (OnMouseDown, OnMouseMove, OnMouseUp, ...) on c.</summary>
    public static void Mouse(Control c, string szEvent, int nClicks, int x, int y)
    {
        typeof(Control).GetMethod(szEvent, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, nClicks, x, y, 0) });
    }

    /// <summary>The first column of the first row of szSql, with values bound to @p0, @p1, ...</summary>
    public static long Scalar(FormMain m, string szSql, params object[] values)
    {
        SQLiteCommand cmd = m.sqlite_conn.CreateCommand();
        cmd.CommandText = szSql;
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        return Convert.ToInt64(cmd.ExecuteScalar());
    }

    /// <summary>Reads a picture without keeping its file open.</summary>
    public static Bitmap Read(string szPath)
    {
        using (FileStream fs = new FileStream(szPath, FileMode.Open, FileAccess.Read))
            return new Bitmap(fs);
    }

    private static FieldInfo Field(object obj, string name)
    {
        for (Type t = obj.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (fi != null)
                return fi;
        }
        throw new MissingFieldException(obj.GetType().Name, name);
    }
}
