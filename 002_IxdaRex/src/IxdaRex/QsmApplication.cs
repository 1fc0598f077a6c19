/*
 * Turns asynchronous QsmOperation2 calls into blocking ones and keeps the account file. Each
 * operation resets _qsmStatus to -99, starts the library call with a callback that stores its
 * result and then sets the status, and polls in waitCallback while pumping window messages. A
 * successful status reply fills the public QSM_* fields that DiagnosticForm reads. Account data
 * lives in LocalAppData\QuasaLin-Apl\account and is protected with that drive's volume serial as
 * entropy, so saving and reading depend on the same drive.
 */
namespace IxdaRex {
  using System;
  using System.IO;
  using System.Text;
  using System.Threading;
  using QsmClientLibrary;
  using System.Management;
  using System.Windows.Forms;
  using System.Security.Principal;
  using System.Security.AccessControl;
  using System.Collections.Generic;

  public class QsmApplication {

    /// <summary>
    /// -99 means no callback yet; waitCallback returns it unchanged when the wait runs out.
    /// </summary>
    public const int OPERATION_STATUS_INIT = -99;
    const int OPERATION_STATUS_EXEPTION = -1;
    const int OPERATION_STATUS_SUCCESS = 0;

    /// <summary>
    /// waitCallback turns this into 3000 polls of 100 ms.
    /// </summary>
    public int QSM_WAIT_SEC = 300;
    public String QSM_APLNAME = "QuasaLin-Apl";

    /// <summary>
    /// These start empty and keep their last value when a later reply lacks the key.
    /// </summary>
    public String QSM_REGISTERD_DATE = "";
    public String QSM_LAST_AUTH_DATE = "";
    public String QSM_BROWSER_YOU_USE = "";

    private int _qsmStatus;
    private QsmClient2 _qsmClient;
    private QsmOperation2 _qsmOperation;
    private QsmDelegate _qsmCbRegVolFunc;
    private QsmDelegate _qsmCbGetCurrentStatusFunc;

    /// <summary>
    /// Counts the operations started, so that a callback arriving after its wait timed out is
    /// dropped instead of ending the wait of a later operation.
    /// </summary>
    private int _qsmOperationNo;
    private String _qsmPassword;
    private Dictionary<String, String> _qsmCurrentStatus;

    public QsmApplication()
    {
      Console.WriteLine(DateTime.Now + " CID = {0}", IxdaRex.Properties.Settings.Default.CID);
      Console.WriteLine(DateTime.Now + " AUTHCGI_URL = {0}", IxdaRex.Properties.Settings.Default.QSM_AUTHCGI_URL);

      _qsmClient = new QsmClient2(QSM_APLNAME,
                                  IxdaRex.Properties.Settings.Default.QSM_AUTHCGI_URL,
                                  IxdaRex.Properties.Settings.Default.CID,
                                  QsmUserMode.SINGLE);
      _qsmOperation = new QsmOperation2(_qsmClient);
      // Built once and invoked through the filtering lambdas in registVol and getCurrentStatus.
      _qsmCbRegVolFunc = new QsmDelegate(registVolCallback);
      _qsmCbGetCurrentStatusFunc = new QsmDelegate(getCurrentStatusCallback);
    }

    private void registVolCallback(QsmCallbackMessage msg)
    {
      Console.WriteLine(DateTime.Now + " registVolCallback called. status = {0}", msg.Status);
      // Status -1 carries an Exception in Value and status 0 the password string; any other status
      // is only recorded.
      if (msg.Status == OPERATION_STATUS_EXEPTION)
      {
        Exception ex = (Exception)msg.Value;
        Console.WriteLine(DateTime.Now + " ex.Message = {0}", ex.Message);
        Console.WriteLine(DateTime.Now + " ex.StackTrace = {0}", ex.StackTrace);
      }
      if (msg.Status == OPERATION_STATUS_SUCCESS)
      {
        _qsmPassword = (String)msg.Value;
      }

      // Set last, after _qsmPassword, because waitCallback stops as soon as this leaves -99.
      _qsmStatus = msg.Status;
    }

    public String registVol(String loginid, String vol, String windowsAccount)
    {
      Console.WriteLine(DateTime.Now + " regvol({0},{1},{2})", loginid, vol, windowsAccount);

      _qsmStatus = OPERATION_STATUS_INIT;
      // Each call captures its own number: if call 1 times out and call 2 raises the counter to 2,
      // a late reply for call 1 sees 1 != 2 and is ignored.
      int operationNo = ++_qsmOperationNo;
      _qsmOperation.registVol(loginid, vol, windowsAccount,
        msg => { if (operationNo == _qsmOperationNo) _qsmCbRegVolFunc(msg); });

      // Any non-zero result, including -99 on timeout, returns null; the code is then available
      // through getStatus.
      int result = waitCallback();

      if (result == OPERATION_STATUS_SUCCESS)
      {
        return _qsmPassword;
      }
      else
      {
        return null;
      }
    }

    public int getCurrentStatus(String loginid, String vol, String windowsAccount)
    {
      Console.WriteLine(DateTime.Now + " getCurrentStatus({0},{1},{2})", loginid, vol, windowsAccount);

      _qsmStatus = OPERATION_STATUS_INIT;
      int operationNo = ++_qsmOperationNo;
      _qsmOperation.getCurrentStatus(loginid, vol, windowsAccount,
        msg => { if (operationNo == _qsmOperationNo) _qsmCbGetCurrentStatusFunc(msg); });

      int result = waitCallback();

      if (result == OPERATION_STATUS_SUCCESS)
      {
        // Only a successful reply copies values into the public fields; other results leave them
        // as they were.
        retrieveCurrentStatus();
      }

      return result;
    }

    private void getCurrentStatusCallback(QsmCallbackMessage msg)
    {
      Console.WriteLine(DateTime.Now + " getCurrentStatusCallback called. status = {0}", msg.Status);
      if (msg.Status == OPERATION_STATUS_EXEPTION)
      {
        Exception ex = (Exception)msg.Value;
        Console.WriteLine(DateTime.Now + " ex.Message = {0}", ex.Message);
        Console.WriteLine(DateTime.Now + " ex.StackTrace = {0}", ex.StackTrace);
      }
      if (msg.Status == OPERATION_STATUS_SUCCESS)
      {
        _qsmCurrentStatus = (Dictionary<String, String>)msg.Value;
      }
      _qsmStatus = msg.Status;
    }

    private void retrieveCurrentStatus()
    {
      Console.WriteLine(DateTime.Now + " retrieveCurrentStatus");

      // Keys other than the three handled below are only logged.
      foreach (String key in _qsmCurrentStatus.Keys)
      {
        Console.WriteLine(DateTime.Now + " currentstatus[{0}] = {1}", key, _qsmCurrentStatus[key]);

        switch (key)
        {
        case "qsm_registerd_date":
          QSM_REGISTERD_DATE = _qsmCurrentStatus[key];
          break;

        case "qsm_last_auth_date":
          QSM_LAST_AUTH_DATE = _qsmCurrentStatus[key];
          break;

        case "qsm_browser_you_use":
          QSM_BROWSER_YOU_USE = _qsmCurrentStatus[key];
          break;
        }
      }

    }

    private int waitCallback()
    {
      // The status is checked before each sleep, so a callback that already ran ends the wait at
      // once; otherwise it takes up to about 300 s.
      for (int i = 0; i < QSM_WAIT_SEC * 10; i++)
      {
        if (_qsmStatus != OPERATION_STATUS_INIT)
        {
          break;
        }
        Console.Write("(wait)");
        Thread.Sleep(100);
        // Keeps the window responsive while the caller blocks, and lets other queued UI events run
        // during the wait.
        Application.DoEvents();
      }

      Console.WriteLine(DateTime.Now + " done");
      return _qsmStatus;
    }

    public int getStatus()
    {
      return _qsmStatus;
    }

    public String getErrorMessage(int errorCode)
    {
      String message = QsmMessage.Get(errorCode);
      // For example, code 7 with no library text becomes the unexpected-error text followed by "
      // [7]".
      if (message == "")
      {
        message = Properties.Resources.msg_unexpected_error + " [" + errorCode.ToString() + "]";
      }
      return message;
    }

    private String getDataDirectory()
    {
      String appdataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

      // This account folder, LocalAppData\QuasaLin-Apl, is separate from the quasalin-pass log
      // folder.
      appdataDirectory = appdataDirectory + "\\" + QSM_APLNAME;

      Console.WriteLine(DateTime.Now + " getDataDirectory {0}", appdataDirectory);

      return appdataDirectory;
    }

    public void saveAccountInfo(string account, string vol)
    {
      String appdataDirectory = getDataDirectory();

      // Creates the folder if missing and does nothing if it exists.
      Directory.CreateDirectory(appdataDirectory);

      DirectoryInfo dirInfo = new DirectoryInfo(appdataDirectory);

      if (!dirInfo.Exists)
      {
        dirInfo.Create();
        FileSystemAccessRule accRule = new FileSystemAccessRule(
          new NTAccount("Users"),
          FileSystemRights.FullControl,
          InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
          PropagationFlags.None,
          AccessControlType.Allow);

        try
        {
          DirectorySecurity dirSec = Directory.GetAccessControl(appdataDirectory);
          dirSec.AddAccessRule(accRule);
          Directory.SetAccessControl(appdataDirectory, dirSec);
        }
        catch (Exception e)
        {
          Console.WriteLine(DateTime.Now + " saveAccountInfo {0} Exception:{1}",
            appdataDirectory,e.Message);
        }
      }

      appdataDirectory += "\\account";
      // FileMode.Create replaces any earlier account file.
      FileStream fs = File.Open(appdataDirectory, FileMode.Create, FileAccess.Write);

      byte[] encodedData;
      byte[] writeData;
      // Each value goes into one zero-padded 1024-byte block, the account first and then the
      // answer URL; protected data longer than 1024 bytes makes Array.Copy throw before that block
      // is written.
      writeData = new byte[1024];

      BinaryWriter bw = new BinaryWriter(fs);
      // The volume serial is a hex string, so for example "1A2B3C4D" becomes the entropy
      // 0x1A2B3C4D.
      CryptProvider.ProtectData(System.Text.Encoding.Unicode.GetBytes(account), out encodedData, Convert.ToUInt32(getVolumeSerial(), 16));
      Array.Clear(writeData, 0, 1024);
      Array.Copy(encodedData, writeData, encodedData.Length);
      bw.Write(writeData);

      String answerUrl = Properties.Settings.Default.QSM_AUTHCGI_URL + "?cid=" + Properties.Settings.Default.CID;
      CryptProvider.ProtectData(System.Text.Encoding.Unicode.GetBytes(answerUrl), out encodedData, Convert.ToUInt32(getVolumeSerial(), 16));
      Array.Clear(writeData, 0, 1024);
      Array.Copy(encodedData, writeData, encodedData.Length);
      bw.Write(writeData);

      bw.Close();
    }

    public String readAccountInfo()
    {
      String result = "";

      String appdataDirectory = getDataDirectory();

      DirectoryInfo elemInfo = new DirectoryInfo(appdataDirectory);

      if (elemInfo.Exists)
      {
        appdataDirectory += "\\account";
        if (!File.Exists(appdataDirectory))
        {
          // A missing folder or file gives "", which DiagnosticForm treats as not yet registered.
          return "";
        }

        FileStream fs = File.OpenRead(appdataDirectory);

        using (BinaryReader br = new BinaryReader(fs))
        {
          byte[] readData;
          // Reads the first block with its zero padding and decrypts it with the same serial-based
          // entropy saveAccountInfo used.
          readData = br.ReadBytes(1024);
          byte[] decodedData;
          CryptProvider.UnProtectData(readData, out decodedData, Convert.ToUInt32(getVolumeSerial(), 16));
          result = System.Text.Encoding.Unicode.GetString(decodedData);
          // The second block, the answer URL, is decrypted but its text is discarded.
          readData = br.ReadBytes(1024);
          CryptProvider.UnProtectData(readData, out decodedData, Convert.ToUInt32(getVolumeSerial(), 16));
          System.Text.Encoding.Unicode.GetString(decodedData);
        }
      }
      return result;
    }

    public String getVolumeSerial()
    {
      String appdataDirectory = getDataDirectory();

      // A data path on drive C gives the root "C:\", trimmed to "C:", the form the
      // Win32_LogicalDisk key uses.
      string driveLetter = Path.GetPathRoot(appdataDirectory);
      driveLetter = driveLetter.TrimEnd('\\');

      ManagementObject disk =
        new ManagementObject("Win32_LogicalDisk=\"" + driveLetter + "\"");
      string serial = (string) disk.Properties["VolumeSerialNumber"].Value;
      return serial;
    }
  }
}
