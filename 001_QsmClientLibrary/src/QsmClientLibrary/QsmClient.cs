/*
 * Drives a client's exchange with the QSM authentication server. Each server call builds a JSON
 * array by hand, with a command code from one of the QSMCMD_ methods as its first element, posts
 * it as application/x-qsm-js, deserializes the reply into QsmJson and copies the returned values
 * into the shared QsmStorage. The status field is the only error channel: every network method
 * clears it to 0 first and replaces it only on failure, turning a server NG into ERR_MAINTENANCE.
 * Values pass between calls through storage: regist fills the entity and session IDs and D1/D2,
 * auth sends the entity ID, D1 and D2 and replaces the session ID and D2, and commit sends the IDs
 * back and stores the returned token. init, which both constructors run, must come first because
 * it creates storage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Management;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace QsmClientLibrary
{
	/// <summary>
	/// QSMサーバと通信を行うためのクラスです。
	/// </summary>
	public class QsmClient
	{
		/// <summary>
		/// UserAgent
		/// </summary>
		public const string USERAGENT = "QsmClient for Windows Library 1.0";

		/// <summary>
		/// Each QSMCMD_ method returns the command code written as the first element of a request
		/// array; this one opens the registration request that regist posts to initUrl.
		/// </summary>
		protected string QSMCMD_INIT()
		{
			return "101";
		}

		protected string QSMCMD_GET_STORAGE_NAME()
		{
			return "110";
		}

		protected string QSMCMD_AUTH()
		{
			return "102";
		}

		/// <summary>
		/// auth uses this code instead of QSMCMD_AUTH when isSharedTerminal is true.
		/// </summary>
		protected string QSMCMD_AUTH_SHARED_TERMINAL()
		{
			return "104";
		}

		protected string QSMCMD_COMMIT()
		{
			return "198";
		}

		/// <summary>
		/// commit uses this code for a shared terminal when afterAUTH is false, and
		/// QSMCMD_COMMIT_SHARED_TERMINAL_AUTH when it is true; a non-shared commit uses
		/// QSMCMD_COMMIT.
		/// </summary>
		protected string QSMCMD_COMMIT_SHARED_TERMINAL()
		{
			return "196";
		}

		protected string QSMCMD_COMMIT_SHARED_TERMINAL_AUTH()
		{
			return "197";
		}

		/// <summary>
		/// Target of getStorageName, auth and commit; regist posts to initUrl instead.
		/// </summary>
		protected string authUrl;

		protected string initUrl;

		/// <summary>
		/// Derived in init from initUrl by replacing its last path segment.
		/// </summary>
		protected string managerUrl;

		/// <summary>
		/// Result code of the last operation, read through Status; a network call that succeeds
		/// leaves it at 0.
		/// </summary>
		protected int status;

		protected QsmClientLibrary.QsmStorage storage;

		protected string deviceId_;

		protected string identifier_;

		protected string applicationName_;

		/// <summary>
		/// Full value list from the last successful commit; stays null until then and is not
		/// cleared by a later failed commit.
		/// </summary>
		List<String> response;

		public List<String> CommitResponse
		{
			get { return response; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="authurl">認証サーバのURL。</param>
		public QsmClient(string applicationName, string authurl)
		{
			// Passes authurl as initurl too, so registration and authentication go to the same
			// server and managerUrl is derived from it.
			init(applicationName, authurl, authurl);
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="applicationName">アプリケーション名。</param>
		/// <param name="authurl">認証サーバのURL。</param>
		/// <param name="initurl">初期化サーバのURL。</param>
		public QsmClient(string applicationName, string authurl, string initurl)
		{
			init(applicationName, authurl, initurl);
		}

		/// <summary>
		/// Can be called again to retarget a client; it also replaces storage with a new
		/// QsmStorage, so values read or received earlier are no longer held by this client.
		/// </summary>
		public void init(string applicationName, string authurl, string initurl)
		{
			//認証サーバのURL
			authUrl = authurl;
			//初期化サーバのURL
			initUrl = initurl;

			//初期化サーバのURIのデフォルトを認証サーバのURIにする
			if (initUrl == "")
			{
				initUrl = authUrl;
			}
			//管理サーバのURLを算出
			managerUrl = initUrl;
			// Keeps everything up to and including the last '/' and appends manager.php:
			// x/y/auth.php gives x/y/manager.php. With no '/', last is -1, Remove(0) empties the
			// string and the result is just manager.php.
			int last = managerUrl.LastIndexOf('/');
			managerUrl = managerUrl.Remove(last + 1);
			managerUrl = managerUrl + "manager.php";

			status = 0;

			applicationName_ = applicationName;

			storage = new QsmClientLibrary.QsmStorage();
		}

		/// <summary>
		/// 認証サーバのストレージ名を取得します。
		/// </summary>
		/// <returns>ストレージ名。</returns>
		public string getStorageName()
		{
			status = 0;

			//サーバと通信
			HttpClient hc = new HttpClient(getUserAgent());
			// A new HttpClient is built for every request with the library user agent; nothing is
			// reused between calls.
			Hashtable headers = new Hashtable();
			headers.Add("Content-Type", "application/x-qsm-js");
			//コマンド文字列
			StringBuilder sb = new StringBuilder();
			// The request is a one-element array holding only the command code.
			sb.Append("[");
			sb.Append(QSMCMD_GET_STORAGE_NAME());
			sb.Append("]");
			hc.post(authUrl, sb.ToString(), headers);

			//JSON解析
			QsmJson obj = JsonConvert.DeserializeObject<QsmClientLibrary.QsmJson>(hc.Response);
			// NG becomes ERR_MAINTENANCE and any other non-OK code is passed through unchanged;
			// null is returned either way, so callers check Status rather than relying on the
			// return value alone.
			if (obj.status != QsmStatus.OK)
			{
				if (obj.status == QsmStatus.NG)
				{
					status = QsmStatus.ERR_MAINTENANCE;
				}
				else
				{
					status = obj.status;
				}
				return null;
			}
			// An OK reply with no values is also treated as maintenance; values after the first
			// are ignored.
			if ((obj.val == null) || (obj.val.Count == 0))
			{
				status = QsmStatus.ERR_MAINTENANCE;
				return null;
			}
			return obj.val[0];
		}

		/// <summary>
		/// 認証サーバに認証情報を登録します。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="password">パスワード。</param>
		public void regist(string loginid, string password)
		{
			//hostname,manufacturer,model,owner,organization取得
			string hostname;
			string manufacturer;
			string model;
			string owner;
			string organization;
			// The five out strings are filled in the order named and are sent in the same order at
			// the end of the request.
			storage.getSystemInfo(out hostname, out manufacturer, out model, out owner, out organization);

			//JSON文字列作成
			loginid = loginid.Replace("\\", "\\\\");
			loginid = loginid.Replace("\"", "\\\"");

			password = password.Replace("\\", "\\\\");
			password = password.Replace("\"", "\\\"");

			status = 0;

			//OSのバージョン情報取得
			Version ver = System.Environment.OSVersion.Version;
			// The OS field is the text Windows followed by a space and the dotted version from
			// Environment.OSVersion.
			String os = "Windows " + ver.ToString();

			//サーバと通信
			HttpClient hc = new HttpClient(getUserAgent());
			Hashtable headers = new Hashtable();
			headers.Add("Content-Type", "application/x-qsm-js");
			//コマンド文字列
			StringBuilder sb = new StringBuilder();
			// The request is a positional array, so field order is what the server reads: code,
			// login, password, computer name, an empty string, volume serial, host name,
			// manufacturer, model, owner, organization, OS version.
			sb.Append("[");
			sb.Append(QSMCMD_INIT());
			sb.Append(",\"");
			sb.Append(loginid);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(password);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(storage.getComputerName());
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append("");
			sb.Append("\"");
			sb.Append(",");
			// The volume serial is written without quotes, so it appears as a bare JSON value
			// rather than a string.
			sb.Append(storage.VolumeSerialNumber);
			sb.Append("");
			sb.Append(",\"");
			sb.Append(hostname);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(manufacturer);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(model);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(owner);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(organization);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(os);
			sb.Append("\"");
			sb.Append("]");
			// Registration is the only call posted to initUrl.
			hc.post(initUrl, sb.ToString(), headers);

			//JSON解析
			QsmJson obj = JsonConvert.DeserializeObject<QsmClientLibrary.QsmJson>(hc.Response);
			if (obj.status != QsmStatus.OK)
			{
				if (obj.status == QsmStatus.NG)
				{
					status = QsmStatus.ERR_MAINTENANCE;
				}else
				{
					status = obj.status;
				}
				return;
			}
			// A successful reply must carry exactly four values; any other count is reported as
			// ERR_MAINTENANCE and storage is left unchanged.
			if ((obj.val == null) || (obj.val.Count != 4))
			{
				status = QsmStatus.ERR_MAINTENANCE;
				return;
			}
			// The first two values are hex strings turned into little-endian UInt32 IDs; the last
			// two are stored as text, the third in D2 and the fourth in D1.
			storage.SessionId = CryptProvider.ByteToUInt32(CryptProvider.HexToByte(obj.val[0]), CryptProvider.Endian.LITTLE_ENDIAN);
			storage.EntityId = CryptProvider.ByteToUInt32(CryptProvider.HexToByte(obj.val[1]), CryptProvider.Endian.LITTLE_ENDIAN);
			storage.D2 = obj.val[2];
			storage.D1 = obj.val[3];
		}

		/// <summary>
		/// 認証サーバと認証を行います。
		/// </summary>
		public void auth()
		{
			// Non-shared authentication without credentials: the login ID and password fields are
			// left out of the request.
			auth(null, null, false);
		}

		/// <summary>
		/// 認証サーバと認証を行います。
		/// </summary>
		/// <param name="loginid">ログインID。</param>
		/// <param name="passwd">パスワード。</param>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		public void auth(string loginid, string passwd, bool isSharedTerminal)
		{
			//hostname,manufacturer,model,owner,organization取得
			string hostname;
			string manufacturer;
			string model;
			string owner;
			string organization;
			storage.getSystemInfo(out hostname, out manufacturer, out model, out owner, out organization);

			status = 0;

			//OSのバージョン情報取得
			Version ver = System.Environment.OSVersion.Version;
			String os = "Windows " + ver.ToString();

			//サーバと通信
			HttpClient hc = new HttpClient(getUserAgent());
			Hashtable headers = new Hashtable();
			headers.Add("Content-Type", "application/x-qsm-js");
			StringBuilder sb = new StringBuilder();
			//コマンド文字列
			string func_eid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId, CryptProvider.Endian.LITTLE_ENDIAN));
			sb.Append("[");
			if (isSharedTerminal)
			{
				sb.Append(QSMCMD_AUTH_SHARED_TERMINAL());
			} else
			{
				sb.Append(QSMCMD_AUTH());
			}
			sb.Append(",\"");
			sb.Append(func_eid);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(storage.D1);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(storage.D2);
			sb.Append("\"");
			// Credentials are added only when both are non-null; otherwise the array goes straight
			// from D2 to the host name, so it is two elements shorter.
			if (loginid != null && passwd != null)
			{
				//JSON文字列作成
				loginid = loginid.Replace("\\", "\\\\");
				loginid = loginid.Replace("\"", "\\\"");

				passwd = passwd.Replace("\\", "\\\\");
				passwd = passwd.Replace("\"", "\\\"");

				sb.Append(",\"");
				sb.Append(loginid);
				sb.Append("\"");
				sb.Append(",\"");
				sb.Append(passwd);
				sb.Append("\"");
			}
			sb.Append(",\"");
			sb.Append(hostname);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(manufacturer);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(model);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(owner);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(organization);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(os);
			sb.Append("\"");
			sb.Append("]");
			hc.post(authUrl, sb.ToString(), headers);

			//JSON解析
			QsmJson obj = JsonConvert.DeserializeObject<QsmClientLibrary.QsmJson>(hc.Response);
			if (obj.status != QsmStatus.OK)
			{
				if (obj.status == QsmStatus.NG)
				{
					status = QsmStatus.ERR_MAINTENANCE;
				} else
				{
					status = obj.status;
				}
				return;
			}
			// The expected count is 2 for a normal terminal and 3 for a shared one; a mismatch
			// leaves storage untouched.
			if ((obj.val == null) || (!isSharedTerminal && obj.val.Count != 2) || (isSharedTerminal && obj.val.Count != 3))
			{
				status = QsmStatus.ERR_MAINTENANCE;
				return;
			}
			// Authentication replaces the session ID and D2 but keeps D1 and the entity ID; the
			// third value, present only for shared terminals, becomes EntityLogin, which commit
			// sends when afterAUTH is true.
			storage.SessionId = CryptProvider.ByteToUInt32(CryptProvider.HexToByte(obj.val[0]), CryptProvider.Endian.LITTLE_ENDIAN);
			storage.D2 = obj.val[1];
			if (isSharedTerminal) {
				storage.EntityLogin = CryptProvider.ByteToUInt32(CryptProvider.HexToByte(obj.val[2]), CryptProvider.Endian.LITTLE_ENDIAN);
			}
		}

		/// <summary>
		/// 認証サーバと認証後の処理を行います。
		/// </summary>
		/// <param name="isSharedTerminal">共有端末かどうか。</param>
		/// <param name="afterAUTH">認証後求められるかどうか。</param>
		public void commit(bool isSharedTerminal, bool afterAUTH=false)
		{
			//hostname,manufacturer,model,owner,organization取得
			string hostname;
			string manufacturer;
			string model;
			string owner;
			string organization;
			storage.getSystemInfo(out hostname, out manufacturer, out model, out owner, out organization);

			status = 0;

			//OSのバージョン情報取得
			Version ver = System.Environment.OSVersion.Version;
			String os = "Windows " + ver.ToString();

			//サーバと通信
			HttpClient hc = new HttpClient(getUserAgent());
			Hashtable headers = new Hashtable();
			headers.Add("Content-Type", "application/x-qsm-js");
			StringBuilder sb = new StringBuilder();
			// Entity, session and login IDs are all rendered as little-endian hex, matching how
			// regist and auth decode them.
			string func_eid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId, CryptProvider.Endian.LITTLE_ENDIAN));
			string func_sid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.SessionId, CryptProvider.Endian.LITTLE_ENDIAN));
			string func_elo = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin, CryptProvider.Endian.LITTLE_ENDIAN));
			//コマンド文字列
			sb.Append("[");
			// Not shared gives QSMCMD_COMMIT; shared with afterAUTH gives the _AUTH code and also
			// inserts EntityLogin after the session ID; shared without afterAUTH gives
			// QSMCMD_COMMIT_SHARED_TERMINAL.
			if (isSharedTerminal)
			{
				if (afterAUTH)
				{
					sb.Append(QSMCMD_COMMIT_SHARED_TERMINAL_AUTH());
				}
				else
				{
					sb.Append(QSMCMD_COMMIT_SHARED_TERMINAL());
				}
			}
			else
			{
				sb.Append(QSMCMD_COMMIT());
			}
			sb.Append(",\"");
			sb.Append(func_eid);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(func_sid);
			sb.Append("\"");
			if (isSharedTerminal)
			{
				if (afterAUTH)
				{
					sb.Append(",\"");
					sb.Append(func_elo);
					sb.Append("\"");
				}
			}
			sb.Append(",\"");
			sb.Append(hostname);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(manufacturer);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(model);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(owner);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(organization);
			sb.Append("\"");
			sb.Append(",\"");
			sb.Append(os);
			sb.Append("\"");
			sb.Append("]");
			hc.post(authUrl, sb.ToString(), headers);

			//JSON解析
			QsmJson obj = JsonConvert.DeserializeObject<QsmClientLibrary.QsmJson>(hc.Response);
			if (obj.status != QsmStatus.OK)
			{
				if (obj.status == QsmStatus.NG)
				{
					status = QsmStatus.ERR_MAINTENANCE;
				}
				else
				{
					status = obj.status;
				}
				return;
			}
			// A null value list counts as maintenance; the number of values is not compared here.
			if (obj.val == null)
			{
				status = QsmStatus.ERR_MAINTENANCE;
				return;
			}

			// The whole list is kept for CommitResponse; the first value becomes the token and,
			// for a non-shared terminal only, the second becomes Account.
			response = obj.val;
			storage.Token = obj.val[0];
			if (!isSharedTerminal)
			{
				storage.Account = obj.val[1];
			}
		}

		/// <summary>
		/// ストレージから鍵の読み込みします。
		/// </summary>
		/// <param name="storageName">ストレージ名</param>
		public void loadKey(string storageName)
		{
			// storage.init is given the storage name and the application name passed to init, and
			// the status returned by storage.load becomes this client's status.
			status = 0;

			//リソース系の初期化
			storage.init(storageName, applicationName_, null);

			//鍵読み込み
			status = storage.load();
		}

		/// <summary>
		/// ストレージに鍵を書き込みます
		/// </summary>
		public void saveKey()
		{
			// Writes without touching status, so Status afterwards still reports whatever the
			// previous call left.
			storage.save();
		}

		/// <summary>
		/// ステータスコードを返します。
		/// </summary>
		public int Status
		{
			get { return status; }
		}

		/// <summary>
		/// ライブラリのバージョン情報を取得します。
		/// </summary>
		/// <returns>バージョン情報</returns>
		public string getUserAgent()
		{
			return USERAGENT;
		}

		/// <summary>
		/// QSMのローカルファイルが保存されているディレクトリを取得します。
		/// </summary>
		/// <returns>ディレクトリ</returns>
		public string getDataDirectory()
		{
			// Passes the call straight to storage.getDataDirecroty.
			return storage.getDataDirecroty();
		}
	}
}
