/*
 * A dialog that collects a server, customer code, account and password, then starts terminal
 * registration off the UI thread. Clicking OK disables the button, builds a QsmClient2 from the
 * application name, the server and customer code fields and the user mode, wraps it in a
 * QsmOperation2 and calls init with the account and password. OnInitFinished re-enables the button
 * through Invoke. UserMode and Appname are read only at click time, so they must be set before the
 * user presses OK.
 */
using System;
using System.Windows.Forms;

namespace QsmClientLibrary.Forms
{
    /// <summary>
    /// 初期化用フォームは各独自システムのスタイルに合わせて作り変えてください
    /// クライアント登録処理などを独自システムバックグラウンドに処理する場合は不要
    /// </summary>
    public partial class InitForm : Form
    {
        public QsmClient2 QsmClient 
        {
            get { return _qsmclient; }
        }

        public QsmUserMode UserMode
        {
            get { return _usermode; }
            set { _usermode = value; }
        }

        public string Appname
        {
            get { return _appname; }
            set { _appname = value; }
        }

        /// <summary>
        /// This constructor leaves _appname null, so callers must set Appname before OK is clicked.
        /// </summary>
        public InitForm()
        {
			_usermode = QsmUserMode.SINGLE;
 
           InitializeComponent();
        }

        public InitForm(string appname)
        {
            _usermode = QsmUserMode.SINGLE;
            _appname = appname;

            InitializeComponent();
        }

        public void SetDescription(string s)
        {
            description.Text = s;
        }

        /// <summary>
        /// Each click replaces the client and operation, so QsmClient returns the one built by the
        /// latest click. The button stays disabled until OnInitFinished runs.
        /// </summary>
        public void buttonOK_Click(object sender, EventArgs e)
        {
            buttonOK.Enabled = false;

            _qsmclient = new QsmClient2(_appname, serverText.Text, cidText.Text, _usermode);
            _operation = new QsmOperation2(_qsmclient);

            QsmDelegate cbfunc = new QsmDelegate(OnInitFinished);
            _operation.init(accountText.Text, passwordText.Text, false, cbfunc);
        }

        /// <summary>
        /// Invoke moves the update onto the thread that owns the form, because the callback can
        /// arrive from another thread. Overrides can read msg.Status and msg.Value; they must call
        /// this base method to re-enable the button.
        /// </summary>
        public virtual void OnInitFinished(QsmCallbackMessage msg)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                buttonOK.Enabled = true;
            }));
        }

        protected QsmClient2 _qsmclient;
        protected QsmOperation2 _operation;
        protected QsmUserMode _usermode;
        protected String _appname;

	}
}
