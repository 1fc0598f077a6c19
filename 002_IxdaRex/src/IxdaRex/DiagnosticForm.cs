/*
 * Fills a small status window when it loads. It reads the saved account, asks QsmApplication for
 * the current status keyed by account, volume serial and Windows user, and shows the registration
 * date, last authentication time and browser in the designer's labels. The help button opens a
 * page from the settings, picked by UI language.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxdaRex {
  public partial class DiagnosticForm : Form {

    public DiagnosticForm()
    {
      InitializeComponent();
    }

    private void DiagnosticForm_Load(object sender, EventArgs e)
    {
      String volumeSerial = Program.qsmApplication.getVolumeSerial();
      Console.WriteLine(DateTime.Now + " vol:{0}", volumeSerial);

      // Domain stays null if reading UserDomainName throws, and the account sent is then just
      // "user" instead of "user@DOMAIN".
      String domain = null;
      try
      {
        domain = System.Environment.UserDomainName;
      }
      catch (Exception)
      {
      }

      String username = System.Environment.UserName;
      if (domain != null)
      {
        username += "@";
        username += domain;
      }

      String account = Program.qsmApplication.readAccountInfo();

      // readAccountInfo returns "" when no account file has been saved, so the form asks for
      // registration first and closes before any server call.
      if (account.Equals(""))
      {
        MessageBox.Show(Properties.Resources.msg_generate_terminal_information, "",
          MessageBoxButtons.OK, MessageBoxIcon.Information);
        this.Close();
        return;
      }

      int result = Program.qsmApplication.getCurrentStatus(account, volumeSerial, username);
      // Reads the status of the last operation; -99 means no callback arrived within the wait.
      result = Program.qsmApplication.getStatus();
      Console.WriteLine(DateTime.Now + " getCurrentStatus errorCode = {0}", result);

      if (result != 0)
      {
        String message = Program.qsmApplication.getErrorMessage(result);
        MessageBox.Show(message + "\n\n[" + result + "]", "",
          MessageBoxButtons.OK, MessageBoxIcon.Information);
        this.Close();
      }

      // An empty date, the field's initial value, is shown as unregistered with dashes in the
      // other labels.
      if (Program.qsmApplication.QSM_REGISTERD_DATE.Equals(""))
      {
        lbl_TerminalRegistration_data.Text = Properties.Resources.msg_unregistered;
        lbl_LastAuthenticationTime_Data.Text = "-";
        lbl_BrowserYouUse_Data.Text = "-";
      }
      else
      {
        lbl_TerminalRegistration_data.Text = Properties.Resources.msg_registered
          + " (" + Program.qsmApplication.QSM_REGISTERD_DATE + ")";
        lbl_LastAuthenticationTime_Data.Text = Program.qsmApplication.QSM_LAST_AUTH_DATE;
        lbl_BrowserYouUse_Data.Text = Program.qsmApplication.QSM_BROWSER_YOU_USE;
      }

    }

    private void DiagnosticForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
      Console.WriteLine(DateTime.Now + " DiagnosticForm_HelpButtonClicked.");
      String url = IxdaRex.Properties.Settings.Default.URL_QUIXPATH_DIAG_HELP;
      if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja"))
      {
        url = IxdaRex.Properties.Settings.Default.URL_QUIXPATH_DIAG_HELP_JA;
      }
      System.Diagnostics.Process.Start(url);
      // Cancelling keeps the form from switching to the context-help pointer.
      e.Cancel = true;
      Console.WriteLine(DateTime.Now + " DiagnosticForm_HelpButtonClicked finished.");
    }
  }
}
