/*
 * Runs QSM client operations in the background and reports each outcome through a callback. Each
 * public method wraps a matching task method in a delegate and starts it with BeginInvoke,
 * returning at once. The task then runs on a thread-pool thread and calls the shared QsmClient2 in
 * a fixed order. After most steps it reads qsmclient_.Status and stops at the first non-OK value,
 * handing that status to cbfunc in a QsmCallbackMessage. Exceptions inside a task are caught and
 * reported as NG with the exception as the value. Several tasks also keep results in fields
 * exposed through AvailableApplications and Options, so those properties reflect the last task
 * that wrote them, and cbfunc always runs on the worker thread rather than the caller's.
 */
using System;
using System.Collections.Generic;

namespace QsmClientLibrary
{
	/// <summary>
	/// QSM Clientライブラリと通信し、アプリケーションに情報を返す機能を持つクラスです。
	/// </summary>
	public class QsmOperation2 : QsmOperation
	{
		/// <summary>
		/// QsmOperation.InitDelegateのデリゲートクラスです。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="passwd">パスワード。</param>
		/// <param name="name">名前。</param>
		/// <param name="classification">所有区分。</param>
		/// <param name="type">端末の種別。</param>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void InitDelegate(string loginid, string passwd, string name, QsmOwnershipClassification classification, QsmDeviceType type, bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// QsmOperation.AuthDelegateのデリゲートクラスです。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="passwd">パスワード。</param>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void AuthDelegate(string loginid, string passwd, bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// QsmOperation.RegistVolDelegateのデリゲートクラスです。
		/// </summary>
		/// <param name="loginid">QSMアカウントのログインID。</param>
		/// <param name="vol">QSMアカウントのボリュームシリアルNo。空文字もしくはNullの可能性があるので、空文字もしくはNullだった場合は、QSM認証クライアントより取得してください。</param>
		/// <param name="windowsAccount">Windowsアカウント名。空文字もしくはNullの可能性があるので、空文字もしくはNullだった場合は、QSM認証クライアントより取得してください。</param>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void RegistVolDelegate(string loginid, string vol, string windowsAccount, QsmDelegate cbfunc);

		/// <summary>
		/// QsmOperation.StartApplicationDelegateのデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		protected delegate void StartApplicationDelegate(string applicationName, bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// 引数なしのデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void NoParamDelegate(bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// オプション情報を取得するデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		protected delegate void GetOptionsDelegate(string applicationName, bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// アプリケーション起動を通知するデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		protected delegate void NoticeStartApplicationDelegate(string applicationName, bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// パスワードリセットを行うデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void ResetPasswdDelegate(bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// パスワードの変更を行うデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void ChangePasswdDelegate(bool isSharedTerminal, string currentPassword, string newPassword, QsmDelegate cbfunc);

		/// <summary>
		/// パスワード有効期限チェックを行うデリゲートクラスです。
		/// </summary>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		protected delegate void CheckPasswdExpireDelegate(bool isSharedTerminal, QsmDelegate cbfunc);

		/// <summary>
		/// デバイス契約情報を取得する関数（比較用）のデリゲートクラスです。
		/// まだバックエンドのPHP実装が完全ではないため、利用することは推奨されません。
		/// </summary>
		/// <param name="loginid">	QSMアカウントのログインID。</param>
		/// <param name="vol">QSMアカウントのボリュームシリアルNo。
		/// 空文字もしくはNullの可能性があるので、空文字もしくはNullだった場合は、QSM認証クライアントより取得してください。</param>
		/// <param name="windowsAccount">Windowsアカウント名。
		/// 空文字もしくはNullの可能性があるので、空文字もしくはNullだった場合は、QSM認証クライアントより取得してください。</param>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		protected delegate void GetCurrentStatusDelegate(string loginid, string vol, string windowsAccount, QsmDelegate cbfunc);

		/// <summary>
		/// The client given to the constructor; every task calls it and then reads its Status, so
		/// the status field of this one instance carries each step's result.
		/// </summary>
		private QsmClient2 qsmclient_;

		/// <summary>
		/// Set by startApplicationTask and getAvailableApplicationTask from the server's list; null
		/// until one of them runs.
		/// </summary>
		private string[] availableApplications_;

		/// <summary>
		/// Written by startApplicationTask, getOptionsTask and getCurrentStatusTask; the notice and
		/// password tasks return it as their Value, so it carries over from whichever of those
		/// writers ran last.
		/// </summary>
		private Dictionary<string, string> options_;

		/// <summary>
		/// Only registVolTask writes it, with the string registVol returns.
		/// </summary>
		private string qsmPassword_;

		/// <summary>
		/// 利用可能なアプリケーション一覧
		/// </summary>
		public string[] AvailableApplications
		{
			get { return availableApplications_; }
		}

		/// <summary>
		///　オプションリスト
		/// </summary>
		public Dictionary<string, string> Options
		{
			get { return options_; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="qsmclient">操作対象となるQsmClient2</param>
		public QsmOperation2(QsmClient2 qsmclient)
			: base(qsmclient)
		{
			qsmclient_ = qsmclient;
		}

		/// <summary>
		/// QSMサーバへ認証情報の登録要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="passwd">パスワード。</param>
		/// <param name="name">名前。</param>
		/// <param name="classification">権利の所有区分。</param>
		/// <param name="type">端末の種別。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		public void init(string loginid, string passwd, string name, QsmOwnershipClassification classification, QsmDeviceType type, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			InitDelegate ds = new InitDelegate(this.initTask);
			// Delegate BeginInvoke queues initTask on the thread pool, a feature of .NET Framework
			// that throws PlatformNotSupportedException on .NET Core; both trailing arguments are
			// null, so there is no completion callback or EndInvoke and the result arrives only
			// through cbfunc.
			ds.BeginInvoke(loginid, passwd, name, classification, type, isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// QSMサーバへ認証要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		public void auth(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			AuthDelegate ds = new AuthDelegate(this.authTask);
			// Null login ID and password reach authTask, which passes the login ID to loadKey and
			// both values to qsmclient_.auth.
			ds.BeginInvoke(null, null, isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// QSMサーバへ認証要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="passwd">パスワード。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		public void auth(string loginid, string passwd, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			AuthDelegate ds = new AuthDelegate(this.authTask);
			// Same background task as the overload above, here with explicit credentials.
			ds.BeginInvoke(loginid, passwd, isSharedTerminal, cbfunc, null, null);
		}
		

		/// <summary>
		/// QSMサーバへアプリケーション起動開始の要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void startApplication(QsmDelegate cbfunc, string applicationName, bool isSharedTerminal)
		{
			StartApplicationDelegate ds = new StartApplicationDelegate(this.startApplicationTask);
			// The public order puts the callback first, while the delegate takes it last, so the
			// arguments are reordered here.
			ds.BeginInvoke(applicationName, isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// QSMサーバへ利用可能なアプリケーションの一覧の取得を要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		public void getAvailableApplication(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			NoParamDelegate ds = new NoParamDelegate(this.getAvailableApplicationTask);
			ds.BeginInvoke(isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// QSMサーバからオプション情報の取得を要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void getOptions(QsmDelegate cbfunc, string applicationName, bool isSharedTerminal)
		{
			GetOptionsDelegate ds = new GetOptionsDelegate(this.getOptionsTask);
			ds.BeginInvoke(applicationName, isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// QSMサーバからオプション情報を取得します。
		/// </summary>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void getConnectServiceInfo(QsmDelegate cbfunc, string applicationName, bool isSharedTerminal)
		{
			// Runs the same getOptionsTask, so the result also lands in the Options property.
			getOptions(cbfunc, applicationName, isSharedTerminal);
		}

		/// <summary>
		/// QSMサーバへアプリケーション起動を通知する要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void noticeStartApplication(QsmDelegate cbfunc, string applicationName, bool isSharedTerminal)
		{
			NoticeStartApplicationDelegate ds = new NoticeStartApplicationDelegate(this.noticeStartApplicationTask);
			// The task sets Value to the stored options_, not to anything the notice call returns.
			ds.BeginInvoke(applicationName, isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// QSMサーバにパスワードリセットの要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void resetPasswd(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			ResetPasswdDelegate ds = new ResetPasswdDelegate(this.resetPasswdTask);
			ds.BeginInvoke(isSharedTerminal, cbfunc, null, null);
		}

		/// <summary>
		/// ユーザパスワードの変更要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="cbfunc">	処理結果通知を受け取るコールバック関数。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		/// <param name="currentPassword">現在のパスワード。</param>
		/// <param name="newPassword">新規のパスワード。</param>
		public void changePasswd(bool isSharedTerminal, string currentPassword, string newPassword, QsmDelegate cbfunc)
		{
			ChangePasswdDelegate ds = new ChangePasswdDelegate(this.changePasswdTask);
			// Both passwords are passed on as given; nothing here compares them or checks for
			// empty values.
			ds.BeginInvoke(isSharedTerminal, currentPassword, newPassword, cbfunc, null, null);
		}


		/// <summary>
		/// パスワードの有効期限をチェックする要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void checkPasswdExpire(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			CheckPasswdExpireDelegate ds = new CheckPasswdExpireDelegate(this.checkPasswdExpireTask);
			ds.BeginInvoke(isSharedTerminal, cbfunc, null, null);

		}


		/// <summary>
		/// QSMサーバへ認証情報の登録要求を行います。
		/// 結果はコールバック関数へ通知されます。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="vol">ボリュームシリアルNo。</param>
		/// <param name="windowsAccount">Windowsアカウント。</param>
		/// <param name="cbfunc">処理結果通知を受け取るコールバック関数。</param>
		public void registVol(string loginid, string vol, string windowsAccount, QsmDelegate cbfunc)
		{
			RegistVolDelegate ds = new RegistVolDelegate(this.registVolTask);
			// The string registVol returns is kept in qsmPassword_ and becomes the callback value
			// on success.
			ds.BeginInvoke(loginid, vol, windowsAccount, cbfunc, null, null);
		}

		/// <summary>
		/// デバイス契約情報を取得する関数（比較用）です。
		/// まだバックエンドのPHP実装が完全ではないため、利用することは推奨されません。
		/// </summary>
		/// <param name="loginid">	QSMアカウントのログインID。</param>
		/// <param name="vol">QSMアカウントのボリュームシリアルNo。
		/// 空文字もしくはNullの可能性があるので、空文字もしくはNullだった場合は、QSM認証クライアントより取得してください。</param>
		/// <param name="windowsAccount">Windowsアカウント名。
		/// 空文字もしくはNullの可能性があるので、空文字もしくはNullだった場合は、QSM認証クライアントより取得してください。</param>
		/// <param name="cbfunc">QsmOperationのコールバック関数。</param>
		public void getCurrentStatus(string loginid, string vol, string windowsAccount, QsmDelegate cbfunc)
		{
			GetCurrentStatusDelegate ds = new GetCurrentStatusDelegate(this.getCurrentStatusTask);
			// The task stores the result in options_, replacing any options fetched for an
			// application.
			ds.BeginInvoke(loginid, vol, windowsAccount, cbfunc, null, null);
		}


		/// <summary>
		/// Registration flow: storage name, key load, regist, key save, then commit, each step
		/// feeding the next through the client's state; on success the callback value is the commit
		/// response.
		/// </summary>
		private void initTask(string loginid, string passwd, string name, QsmOwnershipClassification classification, QsmDeviceType type, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			try
			{
				msg.Status = QsmStatus.OK;

				//認証サーバのストレージ名を取得
				String sname = qsmclient_.getStorageName();
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}
				
				//ストレージ名を利用して鍵読み込みを行う
				qsmclient_.loadKey(sname, loginid);

				//認証サーバへの認証情報の登録を行う
				qsmclient_.regist(loginid, passwd, name, classification, type, isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;

				}

				//登録された認証情報を利用して鍵の書き込みを行う
				qsmclient_.saveKey();
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// commit receives only isSharedTerminal here, while authTask passes true as a
				// second argument.
				qsmclient_.commit(isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				//処理結果を通知する
				msg.Value = qsmclient_.CommitResponse;
			}
			catch (Exception e)
			{
				// An exception thrown by cbfunc inside the try also lands here, and cbfunc is then
				// called again with NG.
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		/// <summary>
		/// Authentication flow: loads the key for the server's storage name, refreshes client
		/// messages for a non-shared terminal, authenticates, saves the key and commits with true
		/// as the second argument, then returns the commit response.
		/// </summary>
		protected void authTask(string loginid, string passwd, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			try
			{
				//認証サーバのストレージ名を取得
				String sname = qsmclient_.getStorageName();
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				//ストレージ名を利用して鍵読み込みを行う
				qsmclient_.loadKey(sname, loginid);
				// A failed key load stops the flow here, before any authentication request is
				// sent.
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}


				// Messages are fetched only for a non-shared terminal, always under the fixed
				// application name qsmclient.
				if (!isSharedTerminal) {
					//認証サーバメッセージ通信
					Dictionary<String, String> messages = qsmclient_.getOptions("qsmclient", isSharedTerminal);
					// Status is tested before messages.Count, so the count is read only after a
					// successful lookup; a failed or empty lookup is skipped and the flow
					// continues to auth.
					if ((qsmclient_.Status == QsmStatus.OK) && (messages.Count > 0)) {
						QsmMessage.SetMessage(messages);
					}
				}
				// Null loginid and passwd from the overload without credentials are passed through
				// unchanged.
				qsmclient_.auth(loginid, passwd, isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				//登録された認証情報を利用して鍵の書き込みを行う
				qsmclient_.saveKey();
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				qsmclient_.commit(isSharedTerminal, true);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				//処理結果を通知する
				msg.Value = qsmclient_.CommitResponse;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		/// <summary>
		/// As in initTask, an exception thrown in these tasks is reported to cbfunc as NG with the
		/// exception as the value.
		/// </summary>
		private void startApplicationTask(string applicationName, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//利用可能なアプリケーションの取得
				availableApplications_ = qsmclient_.getAvailableApplication(isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				//利用可能なアプリケーションの確認
				if (Array.IndexOf(availableApplications_, applicationName) < 0)
				{
					// An unlisted application ends the task with ERR_NOT_LICENSED before any
					// options are fetched or a start is announced.
					msg.Status = QsmStatus.ERR_NOT_LICENSED;
					cbfunc(msg);
					return;
				}

				//オプションの取得
				options_ = qsmclient_.getConnectServiceInfo(applicationName, isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				//アプリケーション開始の通知
				qsmclient_.noticeStartApplication(applicationName, isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			//最終コールバック
			cbfunc(msg);
		}

		private void getAvailableApplicationTask(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//利用可能なアプリケーションの取得
				availableApplications_ = qsmclient_.getAvailableApplication(isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// The same array is both stored and returned, so Value and AvailableApplications
				// refer to one instance.
				msg.Value = availableApplications_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void getOptionsTask(string applicationName, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//オプションの取得
				options_ = qsmclient_.getConnectServiceInfo(applicationName, isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// As above, Value and the Options property share one dictionary instance.
				msg.Value = options_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void noticeStartApplicationTask(string applicationName, bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//アプリケーション開始の通知
				qsmclient_.noticeStartApplication(applicationName, isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// Value is options_ as left by the last options, start or current-status task, or
				// null if none has run; the notice call does not change it.
				msg.Value = options_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void resetPasswdTask(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//パスワードリセット通知
				qsmclient_.resetPasswd(isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// Value is the current options_ dictionary, carried over from an earlier task; the
				// reset itself adds nothing to it.
				msg.Value = options_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void changePasswdTask(bool isSharedTerminal, string currentPassword, string newPassword, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//パスワード変更通知
				qsmclient_.changePasswd(isSharedTerminal, currentPassword, newPassword);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// As in resetPasswdTask, Value is the stored options_ dictionary.
				msg.Value = options_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void checkPasswdExpireTask(bool isSharedTerminal, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//パスワード有効期限チェック
				qsmclient_.checkPasswdExpire(isSharedTerminal);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				// As in resetPasswdTask, Value is the stored options_ dictionary, whatever the
				// expiry check found.
				msg.Value = options_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void registVolTask(string loginid, string vol, string windowsAccount, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			try
			{
				msg.Status = QsmStatus.OK;

				// The field is assigned before the status check, so qsmPassword_ holds the
				// returned string even when the call fails.
				qsmPassword_ = qsmclient_.registVol(loginid, vol, windowsAccount);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;

				}

				//処理結果を通知する
				msg.Value = qsmPassword_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}

		private void getCurrentStatusTask(string loginid, string vol, string windowsAccount, QsmDelegate cbfunc)
		{
			QsmCallbackMessage msg = new QsmCallbackMessage();
			msg.Status = QsmStatus.OK;

			try
			{
				//デバイス契約情報の参照
				options_ = qsmclient_.getCurrentStatus(loginid, vol, windowsAccount);
				if (qsmclient_.Status != QsmStatus.OK)
				{
					msg.Status = qsmclient_.Status;
					cbfunc(msg);
					return;
				}

				msg.Value = options_;
			}
			catch (Exception e)
			{
				msg.Status = QsmStatus.NG;
				msg.Value = e;
			}
			cbfunc(msg);
		}
	}
}
