/*
 * Handles the menu window's two buttons. The Register button registers this terminal for the typed
 * account through the shared Program.qsmApplication, and the Diagnostic button opens the
 * diagnostic window. Registration sends the volume serial and a user@domain name. On success it
 * stores the account with that serial and hands the returned password over through the clipboard.
 */
using System;
using System.Windows.Forms;

namespace IxdaRex {
  /// <summary>
  /// Main window: registers this terminal for an account and opens the diagnostic window.
  /// </summary>
  public partial class MenuForm : Form {

    public MenuForm()
    {
      InitializeComponent();
    }

    private void btn_Register_Click(object sender, EventArgs e)
    {
      // The text is trimmed so that an account of only spaces counts as empty and is refused
      // before any request is sent.
      String account = txt_Account.Text.Trim();
      if (account.Equals(""))
      {
        MessageBox.Show(Properties.Resources.msg_enter_account, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      String vol = Program.qsmApplication.getVolumeSerial();
      String username = System.Environment.UserName;
      // If reading the domain throws, the bare user name is sent with no "@" part.
      try
      {
        username += "@" + System.Environment.UserDomainName;
      }
      catch (Exception)
      {
      }

      // registVol returns the password, or null when it fails, in which case getStatus says why.
      String password = Program.qsmApplication.registVol(account, vol, username);
      if (password == null)
      {
        int status = Program.qsmApplication.getStatus();
        String message;
        // A status still at OPERATION_STATUS_INIT gets the timed-out text, and a 0 status with no
        // password gets its own text. Any other code is turned into text by getErrorMessage.
        if (status == QsmApplication.OPERATION_STATUS_INIT)
        {
          message = Properties.Resources.msg_request_timed_out_error;
        }
        else if (status == 0)
        {
          message = Properties.Resources.msg_password_past;
        }
        else
        {
          message = Program.qsmApplication.getErrorMessage(status);
        }
        MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      // The account and serial are saved only after a password came back, so a failed registration
      // never reaches this save.
      Program.qsmApplication.saveAccountInfo(account, vol);
      Clipboard.SetText(password);
      MessageBox.Show(Properties.Resources.msg_password_copied, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private void btn_Diagnostic_Click(object sender, EventArgs e)
    {
      // The using block disposes the dialog once ShowDialog returns, because WinForms does not
      // dispose a modal form when it closes.
      using (DiagnosticForm form = new DiagnosticForm())
      {
        form.ShowDialog(this);
      }
    }
  }
}
