/*
 * Shows a small centered waiting window and, once it is visible, builds a QsmClient2 and a
 * QsmOperation2 from server settings and starts authentication with a callback. Settings come from
 * the second constructor, or, if none were given, the Shown handler loads them using Appname.
 * Appname and UserMode must therefore be set before the form is shown. The result arrives in
 * OnAuthFinished, which reports a failed status on the form's UI thread.
 */
namespace QsmClientLibrary.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Waiting window that starts authentication once it is shown. Without settings from the
    /// second constructor, Shown loads the ones saved under Appname.
    /// </summary>
    public class AuthForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;

        protected QsmClient2 _qsmclient;
        protected QsmOperation2 _operation;
        protected QsmUserMode _usermode;
        protected string _appname;
        protected QsmServerSettings _settings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(54, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "認証しています．．．";
            // 
            // AuthForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(263, 112);
            this.Controls.Add(this.label1);
            this.Name = "AuthForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "認証";
            this.Shown += new System.EventHandler(this.AuthForm_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null until the Shown handler has run.
        /// </summary>
        public QsmClient2 QsmClient
        {
            get { return _qsmclient; }
        }

        public QsmUserMode UserMode
        {
            get { return _usermode; }
            set { _usermode = value; }
        }

        public string Appname {
            get { return _appname; }
            set { _appname = value; }
        }

        public AuthForm()
        {
            _usermode = QsmUserMode.SINGLE; // default
            InitializeComponent();
        }
        public AuthForm(QsmServerSettings settings)
        {
            _usermode = QsmUserMode.SINGLE; // default
            _settings = settings;
            _appname = settings.AppName;
            InitializeComponent();
        }

        /// <summary>
        /// Loading the settings and sending the auth request wait until the window is on screen, so
        /// the waiting message is visible while they run.
        /// </summary>
        private void AuthForm_Shown(object sender, EventArgs e)
        {
            if (_settings == null)
            {
                _settings = new QsmServerSettings(_appname);
                _settings.load();
            }
            // The client takes Server and Cid from the settings and uses the user mode set at this
            // moment.
            _qsmclient = new QsmClient2(_appname, _settings.Server, _settings.Cid, _usermode);
            _operation = new QsmOperation2(_qsmclient);
            QsmDelegate callback = new QsmDelegate(OnAuthFinished);
            _operation.auth(false, callback);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        public virtual void OnAuthFinished(QsmCallbackMessage msg)
        {
            Console.WriteLine("QsmClientLibrary.Forms::OnAuthFinished status = {0}", msg.Status);
            // Invoke runs the check on the thread that owns the form, so the message box is shown
            // from there. The form is not closed here.
            this.Invoke(new MethodInvoker(() =>
                {
                    if (msg.Status != QsmStatus.OK)
                    {
                        MessageBox.Show("auth error");
                    }
                })
            );
        }
    }
}
