/*
 * Starts the application. It forces the UI culture to English unless it is Japanese or English,
 * and exits if the same user already runs another process with this name. It then prepares a
 * per-user log folder, deletes earlier .log and .zip files and redirects Console output into a new
 * time-stamped log file, so every later Console.WriteLine, including the QSM traces, lands there.
 * Unhandled exceptions are logged and end the process, and the menu form then runs the message
 * loop.
 */
using System.Security.AccessControl;
using System.Security.Principal;

namespace IxdaRex {
  using System;
  using System.Threading;
  using System.Windows.Forms;
  using System.IO;
  using System.Reflection;
  using System.Collections.Generic;
  using System.Collections;
  using System.Globalization;

  using System.Management;

  static class Program {
    public static string logDir;
    public static string logFile;
    public static TextWriter tw;

    public static QsmApplication qsmApplication;

    [STAThread]
    static void Main()
    {
      // A culture such as "fr-FR" becomes neutral "en", so resource lookups and the help URL
      // choice only ever see ja* or en*.
      if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja") &&
        !System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en")) {
        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en", false);
      }
      // Created before logging is redirected, so its constructor's trace lines go to standard
      // output, not the log file.
      qsmApplication = new QsmApplication();
      bool running = false;
      string processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
      // Backslashes and single quotes are escaped so the name can sit inside the quoted WQL string
      // literal.
      string escapedProcessName = processName.Replace("\\", "\\\\").Replace("'", "\\'");
      string wmiQuery = "SELECT * FROM Win32_Process Where Name = '" + escapedProcessName + ".exe'";
      ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(wmiQuery);
      ManagementObjectCollection wmiCollection = wmiSearcher.Get();

      foreach (ManagementObject wmiProcess in wmiCollection) {
        int pid = int.Parse(wmiProcess["ProcessId"].ToString());
        object[] process_owner = new object[2];
        // GetOwner fills index 0 with the owner's user name and index 1 with the domain.
        wmiProcess.InvokeMethod("GetOwner", process_owner);

        // Only the user name is compared, so a same-named process under another account does not
        // count; this process is skipped by its id.
        if (System.Diagnostics.Process.GetCurrentProcess().Id != pid && Environment.UserName.Equals((string)process_owner[0])) {
          running = true;
        }
      }
      if (running) {
        exit();
      }

      logDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+"/quasalin-pass";

      DirectoryInfo dirInfo = new DirectoryInfo(logDir);

      if (!dirInfo.Exists)
      {
        // A new folder gets a full-control rule for Users that is inherited by subfolders and
        // files; a failure is only traced, and Console still writes to standard output here.
        dirInfo.Create();
        FileSystemAccessRule accRule = new FileSystemAccessRule(
          new NTAccount("Users"),
          FileSystemRights.FullControl,
          InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
          PropagationFlags.None,
          AccessControlType.Allow);

        try
        {
          DirectorySecurity dirSec = Directory.GetAccessControl(logDir);
          dirSec.AddAccessRule(accRule);
          Directory.SetAccessControl(logDir, dirSec);
        }
        catch (Exception e)
        {
          Console.WriteLine(DateTime.Now + " Main {0} Exception:{1}",logDir,e.Message);
        }
      }

      // Earlier logs and zips are removed so the folder holds this run's log; DeleteFile silently
      // leaves files it cannot delete.
      ArrayList files = new ArrayList();
      GetAllFiles(logDir, "*.log", ref files);
      foreach (string file in files)
        DeleteFile(file);

      ArrayList files2 = new ArrayList();
      GetAllFiles(logDir, "*.zip", ref files2);
      foreach (string file in files2)
        DeleteFile(file);

      // Seventeen digits from year to milliseconds, so each start gets its own
      // ixdarex_<postfix>.log.
      string fileNamePostfix = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");

      logFile = logDir + "/ixdarex_" + fileNamePostfix + ".log";

      Console.WriteLine(DateTime.Now + " " + logFile);

      StreamWriter sw = new StreamWriter(logFile);
      // Each line is written at once, so the log stays complete even though exit() ends the
      // process without closing the writer.
      sw.AutoFlush = true;
      tw = TextWriter.Synchronized(sw);                   // Using TextWriter to avoid exception
      Console.SetOut(tw);

      string version= Assembly.GetExecutingAssembly().GetName().Version.ToString();
      WriteLine("Version:" + version);

      System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
      System.Threading.Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

      System.Windows.Forms.Application.EnableVisualStyles();
      System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

      var menuForm = new MenuForm();
      menuForm.StartPosition = FormStartPosition.CenterScreen;
      Application.Run(menuForm);
    }

    public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
      ShowErrorMessage(e.Exception, "ThreadException");
      exit();
    }

    /// <summary>
    /// When ExceptionObject is not an Exception, nothing is logged, but the process still exits.
    /// </summary>
    public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      Exception ex = e.ExceptionObject as Exception;
      if (ex != null)
      {
        ShowErrorMessage(ex, "UnhandledException");
      }

      exit();
    }

    /// <summary>
    /// Writes through Console, which after Main's redirection is the log file; nothing is shown to
    /// the user.
    /// </summary>
    public static void ShowErrorMessage(Exception ex, String extraMessage)
    {
      Console.WriteLine(DateTime.Now + " " + extraMessage);
      Console.WriteLine(DateTime.Now + " ――――――――");
      Console.WriteLine(DateTime.Now + " " + ex.Message);
      Console.WriteLine(DateTime.Now + " " + ex.StackTrace);
    }

    /// <summary>
    /// 指定したフォルダ内のファイルを取得する
    /// </summary>
    /// <param name="folder">対象フォルダ</param>
    /// <param name="searchPattern">ファイル検索パターン</param>
    /// <param name="files">フルパス格納用配列</param>
    public static void GetAllFiles(string folder, string searchPattern, ref ArrayList files)
    {
      // Only the given folder is searched; this Directory.GetFiles overload does not enter
      // subfolders.
      var childFiles = System.IO.Directory.GetFiles(folder, searchPattern);
      files.AddRange(childFiles);
    }

    /// <summary>
    /// 指定したファイルを削除する
    /// </summary>
    /// <param name="stFilePath">削除対象のファイルパス</param>
    ///
    public static void DeleteFile(string stFilePath)
    {
      try
      {
        //指定したファイルの情報を取得する
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(stFilePath);

        //削除対象のファイルが存在していたら
        if (fileInfo.Exists == true)
        {
          fileInfo.Delete();
        }
      }
      catch (Exception)
      {
        //例外時処理
      }
    }

    public static void WriteLine(string data)
    {
      Console.WriteLine(DateTime.Now + " " + data);
    }

    public static void exit()
    {
      // Environment.Exit ends the process immediately with exit code 0, even when called from the
      // exception handlers.
      Application.Exit();
      Environment.Exit(0);
    }
  }
}
