/*
 * Drives the registration and authentication forms end to end against the test server. The
 * subclasses here only catch the callback message. The test fills the controls and calls the OK
 * handler directly. It then pumps the message loop until a result arrives, because the test thread
 * is the forms' UI thread and nothing else runs its loop.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using QsmClientLibrary;
using QsmClientLibrary.Forms;
using Xunit;

public class DialogTests : ServerTest
{
    class Init : InitForm
    {
        public QsmCallbackMessage Result;
        public Init(string appname) : base(appname) { }
        /// <summary>
        /// Calling base keeps the form's own completion handling, which the test checks through
        /// buttonOK.Enabled.
        /// </summary>
        public override void OnInitFinished(QsmCallbackMessage msg) { base.OnInitFinished(msg); Result = msg; }
    }

    class Auth : AuthForm
    {
        public QsmCallbackMessage Result;
        public Auth(QsmServerSettings settings) : base(settings) { }
        public override void OnAuthFinished(QsmCallbackMessage msg) { Result = msg; }
    }

    /// <summary>
    /// Stops after 30 seconds even if done never holds, and the lines after it then fail on the
    /// null Result.
    /// </summary>
    private static void Pump(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 30000) Application.DoEvents();
    }

    [Fact]
    public void InitFormRegistersAndAuthFormAuthenticatesWithTheKey()
    {
        using (Init init = new Init(App))
        {
            init.Show();
            init.serverText.Text = Url;
            init.cidText.Text = Cid;
            init.accountText.Text = "user1";
            init.passwordText.Text = "pass1";
            init.buttonOK_Click(null, EventArgs.Empty);
            Pump(() => init.Result != null);
            Assert.Equal(0, init.Result.Status);
            Assert.True(init.buttonOK.Enabled);
        }
        // Only server and customer code are given here. The form authenticates with the key that
        // the registration above stored under the same application name.
        using (Auth auth = new Auth(new QsmServerSettings(App) { Server = Url, Cid = Cid }))
        {
            auth.Show();
            Pump(() => auth.Result != null);
            Assert.Equal(0, auth.Result.Status);
        }
    }
}
