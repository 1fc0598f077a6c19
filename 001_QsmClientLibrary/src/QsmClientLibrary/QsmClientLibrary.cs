/*
 * Keeps the client's server connection settings and turns numeric result codes into user-facing
 * text. QsmServerSettings stores the server, customer code, account and application name, and
 * writes or reads them as an XML file whose folder depends on the application name and the
 * QSMLIB_COMMON_SHARE setting. QsmMessage is one shared table from code strings to messages,
 * filled in English or Japanese when first set up and replaceable through SetMessage.
 * QsmCallbackMessage pairs a status number with an untyped value and is what a QsmDelegate
 * receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Management;

namespace QsmClientLibrary
{
    /// <summary>
    /// 設定情報
    /// </summary>
    [Serializable]
    public class QsmServerSettings
    {
        /// <summary>
        /// XmlSerializer writes public properties, so the application name still reaches the file
        /// through AppName; load() does not copy it back, so the name set on this instance keeps
        /// deciding the path.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private string _appname;

        /// <summary>
        /// 認証サーバ
        /// </summary>
        private string _server;
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// お客様コード
        /// </summary>
        private string _cid;
        public string Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }

        /// <summary>
        /// アカウント
        /// </summary>
        private string _account;
        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }
        /// <summary>
        /// アプリケーション名
        /// </summary>
        public string AppName
        {
            get { return _appname; }
            set { _appname = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QsmServerSettings()
        {
            // XmlSerializer builds objects through this parameterless constructor, so every field
            // starts as an empty string before the file's values are set.
            this._appname = "";
            this._server = "";
            this._cid = "";
            this._account = "";
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appname">アプリケーション名</param>
        public QsmServerSettings(string appname)
        {
            // A null appname is kept as given and becomes an empty folder segment in
            // getDataDirectory, since String.Format writes null arguments as empty text.
            this._appname = appname;
            this._server = "";
            this._cid = "";
            this._account = "";
        }
        /// <summary>
        /// 設定データ格納ディレクトリを取得する
        /// </summary>
        /// <returns>設定データ格納ディレクトリ</returns>
        public string getDataDirectory()
        {
            // Joins the per-user local application-data folder and the application name with a
            // forward slash, e.g. "<LocalAppData>/MyApp"; the folder is not created here.
            string dir = String.Format("{0}/{1}",
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _appname);
            // When the application-scoped QSMLIB_COMMON_SHARE setting is true, the machine-wide
            // common application-data folder replaces the per-user one, so every user of the
            // machine gets the same settings file.
            if (QsmClientDLL.Properties.Settings.Default.QSMLIB_COMMON_SHARE == true)
            {
                dir = String.Format("{0}/{1}",
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _appname);
            }
            return dir;
        }
        /// <summary>
        /// 設定ファイル格納フルパスを取得する
        /// </summary>
        /// <returns>設定ファイル格納フルパス</returns>
        public string getPath()
        {
            // The file name is fixed, so only the application name tells the settings of different
            // programs apart.
            return String.Format("{0}/{1}", getDataDirectory(), "qsmserver.config");
        }
        /// <summary>
        /// 設定情報をファイルに保存する
        /// </summary>
        /// <returns>
        /// true：成功
        /// false：失敗
        /// </returns>
        public bool save()
        {
            string path = getPath();
            try
            {
                // The serializer covers the public read-write properties Server, Cid, Account and
                // AppName.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(QsmServerSettings));
                // FileMode.Create replaces any existing file; if the folder from getDataDirectory
                // does not exist, the constructor throws and save returns false.
                using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    serializer.Serialize(fs, this);
                }
            }
            catch (Exception e)
            {
                // Failures only go to the console as a stack trace; callers see just false.
                System.Console.Write(e.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 設定情報をファイルから取得する
        /// </summary>
        /// <returns>
        /// true：成功
        /// false：失敗
        /// </returns>
        public bool load()
        {
            // load reads from the same path that save writes, so both depend on the application
            // name and QSMLIB_COMMON_SHARE staying the same between the calls.
            string path = getPath();
            try
            {
                QsmServerSettings config;
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(QsmServerSettings));
                // FileMode.Open requires an existing file, so a first run with no saved settings
                // ends in the catch and returns false.
                using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open))
                {
                    config = (QsmServerSettings)serializer.Deserialize(fs);
                }

                // Fields are copied only after the whole file was read, so a failed load leaves
                // this instance's values as they were.
                this._server = config.Server;
                this._cid = config.Cid;
                this._account = config.Account;
            }
            catch (Exception)
            {
                // Any error, a missing file or malformed XML alike, gives false without detail.
                return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Numbering starts at 1, so default(QsmOwnershipClassification), which is 0, matches no named
    /// member; the same holds for the next two enums.
    /// </summary>
    public enum QsmOwnershipClassification
    {
        COMPANY = 1,
        PERSONAL = 2,
    };
    public enum QsmDeviceType
    {
        DESKTOP = 1,
        NOTEPC = 2,
        SMARTDEVICE = 3,
    };
    public enum QsmUserMode
    {
        SINGLE = 1,
        MULTI = 2,
    };
    /// <summary>
    /// Handlers get the status and its value together in one QsmCallbackMessage.
    /// </summary>
    public delegate void QsmDelegate(QsmCallbackMessage msg);
    /// <summary>
    /// QSMサーバからのレスポンスを格納するクラス
    /// </summary>
    public class QsmCallbackMessage
    {
        /// <summary>
        /// サーバからのレスポンスを格納する
        /// </summary>
        private int status;
        /// <summary>
        /// Untyped, so a reader must know which type goes with each status and cast it.
        /// </summary>
        private Object value;

        public int Status
        {
            set { this.status = value; }
            get { return this.status; }
        }
        public Object Value
        {
            set { this.value = value; }
            get { return this.value; }
        }

    }
    public class QsmMessage
    {
        public QsmMessage GetInstance()
        {
            return singleton;
        }
        /// <summary>
        /// Replaces the whole table with the caller's dictionary rather than merging, and keeps a
        /// reference to it, so later changes the caller makes to that dictionary show up in Get;
        /// with null, every later Get throws NullReferenceException.
        /// </summary>
        public static void SetMessage(Dictionary<string, string> msg)
        {
            singleton.messages = msg;
        }
        public static string Get(uint key)
        {
            // Numbers become keys through ToString, so 21 looks up "21".
            return Get(key.ToString());
        }
        public static string Get(int key)
        {
            // A negative code such as -1 becomes "-1", which is not in the built-in table, so it
            // gives an empty string.
            return Get(key.ToString());
        }
        public static string Get(string key)
        {
            String value;
            // A missing code yields an empty string; for example, 94 and 96 have no built-in
            // entry. A null key makes the dictionary throw ArgumentNullException.
            if (!singleton.messages.TryGetValue(key, out value))
            {
                value = "";
            }
            return value;
        }
        #region private
        private Dictionary<string, string> messages;
        /// <summary>
        /// Created during type initialization, so the culture check in init runs once on the thread
        /// that triggers it; changing CurrentUICulture afterwards does not alter the table, and
        /// only SetMessage does.
        /// </summary>
        private static QsmMessage singleton = new QsmMessage();
        private QsmMessage()
        {
            messages = new Dictionary<string, string>();
            init();
        }
        private void init()
        {
            // Culture names starting with "ja", such as "ja-JP", select Japanese; any other
            // culture selects English.
            if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja"))
            {
                // Dictionary.Add throws on a repeated key, so each code may appear only once per
                // branch; both branches add the same set of codes.
                messages.Add("1", "Account or password is incorrect.");
                messages.Add("2", "Initial registration has expired.");
                messages.Add("3", "The account is in use.");
                messages.Add("4", "Account or password is incorrect.");
                messages.Add("5", "Number of failed login attempts has exceeded.");
                messages.Add("6", "This account has been disabled.");
                messages.Add("7", "This account has been reset.");
                messages.Add("8", "There is an error in the account.");
                messages.Add("11", "Authentication information is inconsistent.");
                messages.Add("12", "This account has been stopped.");
                messages.Add("13", "Validity period of the account has expired.");
                messages.Add("14", "Please authenticate the client application.");
                messages.Add("21", "Session ID does not match. Please retry.");
                messages.Add("22", "This account has been stopped.");
                messages.Add("23", "Validity period of the account has expired.");
                messages.Add("24", "Please authenticate the client application.");
                messages.Add("25", "This account is temporarily unavailable.");
                messages.Add("26", "This account is temporarily unavailable.");
                messages.Add("27", "This account has been reset.");
                messages.Add("28", "Authentication request was duplicated. Please retry.");
                messages.Add("51", "The specified computer name is already registered.");
                messages.Add("55", "There is no available account.");
                messages.Add("56", "There is no available application.");
                messages.Add("57", "Please correctly enter customer code.");
                messages.Add("61", "You can not use the recently used passwords.");
                messages.Add("62", "It does not match the password policy.");
                messages.Add("65", "Password expiration is approaching. Please change your password.");
                messages.Add("66", "Your password has expired. Please change your password.");
                messages.Add("67", "Please generate a secret key.");
                messages.Add("68", "Please register the other terminal earlier.");
                messages.Add("69", "Terminal specific information is already registered in the other account.");
                messages.Add("70", "Secret key is not available. Please direct access from the browser.");
                messages.Add("81", "Please enter the account correctly.");
                messages.Add("82", "Please enter the password correctly.");
                messages.Add("83", "Authentication data is corrupted.");
                messages.Add("84", "Authentication data is corrupted.");
                messages.Add("85", "No response from Switch.");
                messages.Add("86", "Please enter the computer name.");
                messages.Add("87", "A communication error occurred.");
                messages.Add("88", "Response of the authentication server is abnormal.");
                messages.Add("89", "System error has occurred in the client.");
                messages.Add("91", "There was a problem with the authentication server. Please try again in a few minutes.");
                messages.Add("92", "There was a problem with the authentication server. Please try again in a few minutes.");
                messages.Add("93", "There was a problem with the authentication server. Please try again in a few minutes.");
                messages.Add("95", "It was not possible to access to Office365. Please contact your administrator.");
            }
            else
            {
                messages.Add("1", "アカウント又はパスワードが違います。");
                messages.Add("2", "初期登録期限がきれました。");
                messages.Add("3", "利用中のアカウントです。");
                messages.Add("4", "アカウント又はパスワードが違います。");
                messages.Add("5", "ログイン失敗回数が規定を超えました。");
                messages.Add("6", "アカウントが無効になりました。");
                messages.Add("7", "アカウントがリセットされました。");
                messages.Add("8", "アカウントが間違いです。");
                messages.Add("11", "認証情報が不整合です。");
                messages.Add("12", "アカウントが停止されました。");
                messages.Add("13", "アカウントの有効期間がきれました。");
                messages.Add("14", "クライアントアプリケーションで認証してください。");
                messages.Add("21", "セッションIDが不一致です。\n再度実行してください。");
                messages.Add("22", "アカウントが停止されました。");
                messages.Add("23", "アカウントの有効期間がきれました。");
                messages.Add("24", "クライアントアプリケーションで認証してください。");
                messages.Add("25", "アカウントが一時利用停止中です。");
                messages.Add("26", "アカウントが一時利用停止中です。");
                messages.Add("27", "アカウントがリセットされました。");
                messages.Add("28", "認証リクエストが重複しました。\n再度実行してください。");
                messages.Add("51", "指定されたコンピュータ名は既に登録されています。");
                messages.Add("55", "利用可能なアカウントがありません。");
                messages.Add("56", "利用可能なアプリケーションがありません。");
                messages.Add("57", "お客様コードを正しく入力してください。");
                messages.Add("61", "最近使用されたパスワードは使えません。");
                messages.Add("62", "パスワードポリシーに合致していません。");
                messages.Add("65", "パスワードの有効期限が近づいています。パスワードを変更してください。");
                messages.Add("66", "パスワードの有効期限が切れました。パスワードを変更してください。");
                messages.Add("67", "シークレットキーを生成してください。");
                messages.Add("68", "先に他の端末を初回登録してください。");
                messages.Add("69", "既に他のアカウントで端末固有情報が登録されています。");
                messages.Add("70", "シークレットキーは利用できません。ブラウザから直接アクセスしてください。");
                messages.Add("81", "アカウントを正しく入力してください。");
                messages.Add("82", "パスワードを正しく入力してください。");
                messages.Add("83", "認証データが破損しています。");
                messages.Add("84", "認証データが破損しています。");
                messages.Add("85", "Switchの応答がありません。");
                messages.Add("86", "コンピュータ名を入力してください。");
                messages.Add("87", "通信エラーです。");
                messages.Add("88", "認証サーバの応答が異常です。");
                messages.Add("89", "クライアントでシステムエラーが発生しました。");
                messages.Add("91", "認証サーバで問題が発生しました。数分後にやり直してください。");
                messages.Add("92", "認証サーバで問題が発生しました。数分後にやり直してください。");
                messages.Add("93", "認証サーバで問題が発生しました。数分後にやり直してください。");
                messages.Add("95", "Office365にアクセスできませんでした。管理者にお問い合わせください。");
            }
        }
        #endregion
    }
}
