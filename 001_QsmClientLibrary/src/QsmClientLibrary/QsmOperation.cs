/*
 * Runs client registration (init) and re-authentication (auth) against a QsmClient on a background
 * thread and reports the outcome through a QsmDelegate callback. init and auth start initTask or
 * authTask through delegate BeginInvoke and return at once. Each task takes the client through a
 * fixed order: get the storage name, load the key, register or authenticate, save the key, then
 * commit. Between steps it checks the client's Status, and the first status that is not OK is sent
 * back in a QsmCallbackMessage. An exception becomes NG, and on success the commit response is
 * placed in msg.Value.
 */
using System;
using System.Net.Security;
using System.Xml.Serialization;
using System.Security;
using Newtonsoft.Json;

namespace QsmClientLibrary
{
    public class QsmOperation
    {
        public QsmOperation(QsmClient qsmclient)
        {
            qsmclient_ = qsmclient;
        }

        /// <summary>
        /// BeginInvoke runs initTask on a thread-pool thread, so cbfunc is called on that thread
        /// and not on the caller's.
        /// </summary>
        public void init(string loginid, string passwd, bool isSharedTerminal, QsmDelegate cbfunc) 
        {
            InitDelegate d = new InitDelegate(initTask);
            d.BeginInvoke(loginid, passwd, isSharedTerminal, cbfunc, null, null);        
        }

        public void auth(bool isSharedTerminal, QsmDelegate cbfunc)
        {
            AuthDelegate d = new AuthDelegate(authTask);
            d.BeginInvoke(isSharedTerminal, cbfunc, null, null);
        }

        /// <summary>
        /// The order matters. getStorageName supplies the file that loadKey reads, and regist must
        /// succeed before saveKey and commit run. For example, if regist leaves a Status that is
        /// not OK, msg carries that status and neither saveKey nor commit runs.
        /// </summary>
        protected void initTask(string loginid, string passwd, bool isSharedTerminal, QsmDelegate cbfunc)
        {
			QsmCallbackMessage msg = new QsmCallbackMessage();
            try
            {
                // The message starts as OK, so a run in which every step succeeds reports OK
                // together with the commit response.
                msg.Status = QsmStatus.OK;
                string filename;
                filename = qsmclient_.getStorageName();
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                // Unlike authTask, no Status check follows loadKey here, so registration goes
                // ahead whatever the load reported.
                qsmclient_.loadKey(filename);

                qsmclient_.regist(loginid, passwd);
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                qsmclient_.saveKey();
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                // The second argument is false here and true in authTask.
                qsmclient_.commit(isSharedTerminal, false);
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

				msg.Value = qsmclient_.CommitResponse;
            }
            catch (Exception)
            {
                // An exception from any step is reported only as NG, and the callback below still
                // runs.
                msg.Status = QsmStatus.NG;
            }
            cbfunc(msg);
        }

        /// <summary>
        /// This method is virtual, so subclasses can replace the authentication sequence. It runs
        /// on the thread-pool thread started by auth.
        /// </summary>
        protected virtual void authTask(bool isSharedTerminal, QsmDelegate cbfunc)
        {
            QsmCallbackMessage msg = new QsmCallbackMessage();
            msg.Status = QsmStatus.OK;

            try
            {
                string filename;
                filename = qsmclient_.getStorageName();
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                // Here a failed load stops the sequence before auth is attempted.
                qsmclient_.loadKey(filename);
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                qsmclient_.auth();
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                qsmclient_.saveKey();
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                qsmclient_.commit(isSharedTerminal, true);
                if (qsmclient_.Status != QsmStatus.OK)
                {
                    msg.Status = qsmclient_.Status;
                    cbfunc(msg); return;
                }

                msg.Value = qsmclient_.CommitResponse;
            }
            catch (Exception)
            {
                msg.Status = QsmStatus.NG;
            }
            cbfunc(msg);
        }

        private QsmClient qsmclient_;

        /// <summary>
        /// The delegate signatures match the two tasks, so BeginInvoke takes their parameters
        /// followed by an AsyncCallback and a state object, both passed as null.
        /// </summary>
        protected delegate void InitDelegate(string loginid, string passwd, bool isSharedTerminal, QsmDelegate cbfunc);
        protected delegate void AuthDelegate(bool isSharedTerminal, QsmDelegate cbfunc);
    }

}
