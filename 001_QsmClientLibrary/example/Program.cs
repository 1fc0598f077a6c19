using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QsmClientLibrary;
using QsmClientLibrary.Forms;

namespace QsmClientExample
{
    /// <summary>
    /// Example of a program that uses the library. Its first start registers this terminal through
    /// InitForm and saves the server settings; every later start authenticates through AuthForm
    /// with the stored key.
    /// </summary>
    static class Program
    {
        public const string APP_NAME = "QsmClientExample";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            QsmServerSettings settings = new QsmServerSettings(APP_NAME);
            if (settings.load())
            {
                Application.Run(new ExampleAuthForm(settings));
            }
            else
            {
                Application.Run(new ExampleInitForm(APP_NAME));
            }
        }

        public static void Report(string text)
        {
            Console.WriteLine(text);
            MessageBox.Show(text, APP_NAME);
        }

        public static void ReportError(int status)
        {
            Report(QsmMessage.Get(status) + " [" + status + "]");
        }
    }

    /// <summary>
    /// Saves the server, customer code and account once the registration has succeeded.
    /// </summary>
    class ExampleInitForm : InitForm
    {
        public ExampleInitForm(string appname) : base(appname)
        {
        }

        public override void OnInitFinished(QsmCallbackMessage msg)
        {
            base.OnInitFinished(msg);
            this.Invoke(new MethodInvoker(() =>
            {
                if (msg.Status != QsmStatus.OK)
                {
                    Program.ReportError(msg.Status);
                    return;
                }
                QsmServerSettings settings = new QsmServerSettings(_appname);
                settings.Server = serverText.Text;
                settings.Cid = cidText.Text;
                settings.Account = accountText.Text;
                settings.save();
                Program.Report("Registered: " + settings.Account);
                Close();
            }));
        }
    }

    /// <summary>
    /// Reports the account from the commit's reply, or the message for the status.
    /// </summary>
    class ExampleAuthForm : AuthForm
    {
        public ExampleAuthForm(QsmServerSettings settings) : base(settings)
        {
        }

        public override void OnAuthFinished(QsmCallbackMessage msg)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (msg.Status == QsmStatus.OK)
                {
                    Program.Report("Authenticated: " + ((List<string>)msg.Value)[1]);
                }
                else
                {
                    Program.ReportError(msg.Status);
                }
                Close();
            }));
        }
    }
}
