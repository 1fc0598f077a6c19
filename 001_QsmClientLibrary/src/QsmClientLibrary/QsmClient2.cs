/*
 * Talks to an authentication server with a small positional JSON-array protocol over HTTP POST.
 * Each public operation resets the inherited status to 0 and builds a body of the form
 * [code,"field",...] with a StringBuilder. It posts that body through HttpClient with content type
 * application/x-qsm-js and deserializes the reply into QsmJson. A non-OK reply sets status to
 * ACCESS_FAILED when the server said NG, and to the server's own code otherwise, so callers read
 * status after each call. regist (or loadKey) fills the shared storage with the ids and D1/D2 that
 * the later calls send back.
 */
namespace QsmClientLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Security;
    using System.Text;
    using System.Security.Cryptography.X509Certificates;

    public class QsmClient2 : QsmClient
    {
        /// <summary>
        /// Sent as the User-Agent of every request, through getUserAgent.
        /// </summary>
        public const string USERAGENT = @"QsmClient for Windows Library 2.0";

        /// <summary>
        /// Used only to extend the URLs in the constructors.
        /// </summary>
        private string cid_;

        /// <summary>
        /// Each command code is written as the first, unquoted element of a request array.
        /// </summary>
        protected string QSMCMD_INIT() { return "122"; }
        protected string QSMCMD_APP_LIST() { return "123"; }
        protected string QSMCMD_CONNECT_SERVICE_INFO() { return "132"; }
        protected string QSMCMD_NOTICE_APP() { return "125"; }
        protected string QSMCMD_RESET_PASSWD() { return "126"; }
        protected string QSMCMD_INIT_SHAREDTERMINAL() { return "127"; }
        protected string QSMCMD_CONNECT_SERVICE_INFO_SHAREDTERMINAL() { return "133"; }
        protected string QSMCMD_RESET_PASSWD_TERMINAL() { return "129"; }
        protected string QSMCMD_CHANGE_PASSWD() { return "140"; }
        protected string QSMCMD_CHANGE_PASSWD_TERMINAL() { return "141"; }
        protected string QSMCMD_CHECK_PASSWD_EXPIRE() { return "142"; }
        protected string QSMCMD_REGIST_VOL() { return "151"; }
        protected string QSMCMD_GET_CURRENT_STATUS() { return "152"; }

        public QsmClient2
        (
            string applicationName,
            string authurl,
            string cid,
            QsmUserMode mode
        ) : base(applicationName, authurl)
        {
            cid_ = cid;
            // Appends the cid to the URL fields exactly as given, e.g. cid "abc" turns ".../auth"
            // into ".../auth?cid=abc".
            authUrl = authUrl + "?cid=" + cid_;
            initUrl = initUrl + "?cid=" + cid_;
            // The user mode is kept in storage, next to the ids that the other calls read.
            storage.UserMode = mode;
        }

        /// <summary>
        /// Same as the other constructor, except that the init URL is passed to the base class
        /// separately.
        /// </summary>
        public QsmClient2
        (
            string applicationName,
            string authurl,
            string initurl,
            string cid,
            QsmUserMode mode
        ) : base(applicationName, authurl, initurl)
        {
            cid_ = cid;
            authUrl = authUrl + "?cid=" + cid_;
            initUrl = initUrl + "?cid=" + cid_;
            storage.UserMode = mode;
        }

        public string ApplicationName
        {
            get { return applicationName_; }
            set { applicationName_ = value; }
        }

        /// <summary>
        /// Registers the client and, on success, stores the session id, entity id, D1 and D2 that
        /// later calls need. loginid, password and name must not be null, because Replace is called
        /// on them directly.
        /// </summary>
        public void regist(string loginid, string password, string name, QsmOwnershipClassification classification, QsmDeviceType deviceType, bool isSharedTerminal)
        {
            // get system info
            string hostname = "";
            string manufacturer = "";
            string model = "";
            string owner = "";
            string organization = "";
            storage.getSystemInfo(out hostname, out manufacturer, out model, out owner, out organization);

            // escape javascript double quote
            loginid = loginid.Replace("\\", "\\\\");
            loginid = loginid.Replace("\"", "\\\"");
            // Backslashes are doubled before quotes are escaped. In the other order, the backslash
            // added in front of a quote would be doubled too. Example: a"b\ becomes a\"b\\.
            password = password.Replace("\\", "\\\\");
            password = password.Replace("\"", "\\\"");
            name = name.Replace("\\", "\\\\");
            name = name.Replace("\"", "\\\"");

            // get OS version
            Version os_ver = System.Environment.OSVersion.Version;
            // "Windows " followed by the dotted version, e.g. "Windows 6.2.9200.0".
            string clientOs = "Windows " + os_ver.ToString();

            // connect
            status = 0;
            // Each call uses a new HttpClient, which keeps the response text of its one post.
            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            // The shared-terminal variant only changes the command code; the fields are the same.
            if (isSharedTerminal) {
                sb.Append(QSMCMD_INIT_SHAREDTERMINAL());
            } else {
                sb.Append(QSMCMD_INIT());
            }
            sb.Append(",\"");
            sb.Append(loginid);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(password);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(name);
            sb.Append("\"");
            sb.Append(",\"");
            // The enum's numeric value is sent as a quoted string, e.g. "2".
            sb.Append((int)deviceType);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append((int)classification);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(clientOs);
            sb.Append("\"");
            sb.Append(",\"");
            // The system fields from storage are inserted without escaping. The server reads
            // every field by position, so the order must not change.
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
            sb.Append("]");
            // Body layout:
            // [code,"loginid","password","name","deviceType","classification","os","hostname","manufacturer","model","owner","organization"].
            httpClient.post(initUrl, sb.ToString(), header);

            // A reply body that is not JSON makes DeserializeObject throw out of this method.
            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                // NG is mapped to the library's ACCESS_FAILED; any other non-OK value is passed
                // through unchanged as the status.
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
                return;
            }

            // A successful registration must return exactly four values. Any other count is
            // treated as ACCESS_FAILED, and storage is left unchanged.
            if (resp.val == null || resp.val.Count != 4)
            {
                status = QsmError.ACCESS_FAILED;
                return;
            }

            // create session id
            storage.SessionId = CryptProvider.ByteToUInt32(CryptProvider.HexToByte(resp.val[0])
                , CryptProvider.Endian.LITTLE_ENDIAN);
            // The first two values are hex strings converted with LITTLE_ENDIAN order. Later calls
            // reverse this with UInt32ToByte and ByteToHex to send the ids back.
            storage.EntityId = CryptProvider.ByteToUInt32(CryptProvider.HexToByte(resp.val[1])
                , CryptProvider.Endian.LITTLE_ENDIAN);
            // Order matters: the third value is stored as D2 and the fourth as D1.
            storage.D2 = resp.val[2];
            storage.D1 = resp.val[3];
        }

        /// <summary>
        /// Returns the applications the server lists for this client, in server order. On a non-OK
        /// reply, or when no values come back, it returns null and sets status.
        /// </summary>
        public string[] getAvailableApplication(bool isSharedTerminal)
        {
            // clear result
            status = 0;

            // Both ids are encoded, but isSharedTerminal picks which one is sent.
            string hex_id = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId
                , CryptProvider.Endian.LITTLE_ENDIAN));
            string hex_loginid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin
                , CryptProvider.Endian.LITTLE_ENDIAN));

            // connect
            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(QSMCMD_APP_LIST());
            sb.Append(",\"");
            if (isSharedTerminal) {
                sb.Append(hex_loginid);
            } else {
                sb.Append(hex_id);
            }
            sb.Append("\"");
            sb.Append("]");

           httpClient.post(authUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
                return null;
            }

            // An empty list is reported as ACCESS_FAILED, so a non-null result always has at least
            // one entry.
            if (resp.val == null || resp.val.Count < 1)
            {
                status = QsmError.ACCESS_FAILED;
                return null;
            }

            string[] result = new string[resp.val.Count];
            for (int i = 0; i < resp.val.Count; ++i)
            {
                result[i] = resp.val[i];
            }

            return result;
        }

        /// <summary>
        /// Just forwards to getOptions.
        /// </summary>
        public Dictionary<string, string> getConnectServiceInfo(string applicationName, bool isSharedTerminal)
        {
            return getOptions(applicationName, isSharedTerminal);
        }
        /// <summary>
        /// Fetches the option map for an application. The body is
        /// [code,"entityId","D1","D2","app"], plus the login id for shared terminals. A null
        /// applicationName falls back to the client's own name. The result can be null even on OK,
        /// if the reply has no option.
        /// </summary>
        public Dictionary<string, string> getOptions(string applicationName, bool isSharedTerminal)
        {
            // clear result
            status = 0;

            string hex_id = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId
                , CryptProvider.Endian.LITTLE_ENDIAN));
            string hex_loginid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin
                , CryptProvider.Endian.LITTLE_ENDIAN));

            // connect
            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            if (isSharedTerminal) {
                sb.Append(QSMCMD_CONNECT_SERVICE_INFO_SHAREDTERMINAL());
            } else {
                sb.Append(QSMCMD_CONNECT_SERVICE_INFO());
            }
            sb.Append(",\"");
            sb.Append(hex_id);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(storage.D1);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(storage.D2);
            sb.Append("\"");
            sb.Append(",\"");
            // Unlike the user fields in regist, the application name is inserted without escaping.
            sb.Append(null == applicationName ? this.applicationName_ : applicationName);
            sb.Append("\"");
            if (isSharedTerminal) {
                sb.Append(",\"");
                sb.Append(hex_loginid);
                sb.Append("\"");
            }
            sb.Append("]");
            httpClient.post(authUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
                return null;
            }

            return resp.option;
        }

        /// <summary>
        /// Notifies the server that an application is starting. There is no return value, so
        /// success shows only as status 0.
        /// </summary>
        public void noticeStartApplication(string applicationName, bool isSharedTerminal)
        {
            // clear result
            status = 0;

            string hex_id = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId
                , CryptProvider.Endian.LITTLE_ENDIAN));
            string hex_loginid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin
                , CryptProvider.Endian.LITTLE_ENDIAN));

            // connect
            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(QSMCMD_NOTICE_APP());
            sb.Append(",\"");
            if (isSharedTerminal) {
                sb.Append(hex_loginid);
            } else {
                sb.Append(hex_id);
            }
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(null == applicationName ? this.applicationName_ : applicationName);
            sb.Append("\"");
            sb.Append("]");

            httpClient.post(authUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
            }
        }

        /// <summary>
        /// Requests a password reset with the entity id and D1/D2. The shared-terminal variant uses
        /// its own code and adds the login id as the last field.
        /// </summary>
        public void resetPasswd(bool isSharedTerminal)
        {
            // clear result
            status = 0;

            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");

            StringBuilder sb = new StringBuilder();
            string hex_id = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId
                , CryptProvider.Endian.LITTLE_ENDIAN));
            string hex_loginid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin
                , CryptProvider.Endian.LITTLE_ENDIAN));
            sb.Append("[");
            if (isSharedTerminal) {
                sb.Append(QSMCMD_RESET_PASSWD_TERMINAL());
            } else {
                sb.Append(QSMCMD_RESET_PASSWD());
            }
            sb.Append(",\"");
            sb.Append(hex_id);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(storage.D1);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(storage.D2);
            sb.Append("\"");
            if (isSharedTerminal) {
                sb.Append(",\"");
                sb.Append(hex_loginid);
                sb.Append("\"");
            }
            sb.Append("]");

            httpClient.post(authUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
            }
        }

        /// <summary>
        /// Checks password expiry; the result is reported only through status.
        /// </summary>
        public void checkPasswdExpire(bool isSharedTerminal) {
            // clear result
            status = 0;

            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");

            StringBuilder sb = new StringBuilder();
            string hex_id = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId
                , CryptProvider.Endian.LITTLE_ENDIAN));
            string hex_loginid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin
                , CryptProvider.Endian.LITTLE_ENDIAN));
            sb.Append("[");
            sb.Append(QSMCMD_CHECK_PASSWD_EXPIRE());
            // Only one id is sent: the login id on a shared terminal, otherwise the entity id.
            if (isSharedTerminal) {
                sb.Append(",\"");
                sb.Append(hex_loginid);
                sb.Append("\"");
            } else {
                sb.Append(",\"");
                sb.Append(hex_id);
                sb.Append("\"");
            }
            sb.Append("]");

            httpClient.post(authUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
            }
        }

        /// <summary>
        /// Changes the password. It sends the session values, both passwords, and the same system
        /// fields and OS string as regist, in a different order.
        /// </summary>
        public void changePasswd(bool isSharedTerminal, string currentPassword, string newPassword)
        {
            // get system info
            string hostname = "";
            string manufacturer = "";
            string model = "";
            string owner = "";
            string organization = "";
            storage.getSystemInfo(out hostname, out manufacturer, out model, out owner, out organization);

            // escape javascript double quote
            if (currentPassword != null)
            {
                currentPassword = currentPassword.Replace("\\", "\\\\");
                currentPassword = currentPassword.Replace("\"", "\\\"");
            }
            if (newPassword != null)
            {
                newPassword = newPassword.Replace("\\", "\\\\");
                newPassword = newPassword.Replace("\"", "\\\"");
            }

            // get OS version
            Version os_ver = System.Environment.OSVersion.Version;
            string clientOs = "Windows " + os_ver.ToString();

            // clear result
            status = 0;

            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");

            StringBuilder sb = new StringBuilder();
            string hex_id = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityId
                , CryptProvider.Endian.LITTLE_ENDIAN));
            string hex_loginid = CryptProvider.ByteToHex(CryptProvider.UInt32ToByte(storage.EntityLogin
                , CryptProvider.Endian.LITTLE_ENDIAN));
            sb.Append("[");
            if (isSharedTerminal) {
                sb.Append(QSMCMD_CHANGE_PASSWD_TERMINAL());
            } else {
                sb.Append(QSMCMD_CHANGE_PASSWD());
            }
            sb.Append(",\"");
            sb.Append(hex_id);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(storage.D1);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(storage.D2);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(currentPassword);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(newPassword);
            sb.Append("\"");
            // The shared terminal login value sits between the passwords and the system fields,
            // shifting every later position by one.
            if (isSharedTerminal) {
                sb.Append(",\"");
                sb.Append(hex_loginid);
                sb.Append("\"");
            }
            // Here the system fields come before the OS string, which is the reverse of regist.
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
            sb.Append(clientOs);
            sb.Append("\"");
            sb.Append("]");
            httpClient.post(authUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
            }
        }

        /// <summary>
        /// Registers a volume for a login id. Like regist, it posts to initUrl rather than authUrl.
        /// loginid and vol must not be null; a null windowsAccount is sent as "".
        /// </summary>
        public string registVol(string loginid, string vol, string windowsAccount)
        {
            // escape javascript double quote
            loginid = loginid.Replace("\\", "\\\\");
            loginid = loginid.Replace("\"", "\\\"");

            // escape javascript double quote
            vol = vol.Replace("\\", "\\\\");
            vol = vol.Replace("\"", "\\\"");
            if (windowsAccount != null)
            {
                windowsAccount = windowsAccount.Replace("\\", "\\\\");
                windowsAccount = windowsAccount.Replace("\"", "\\\"");
            }

            // clear result
            status = 0;

            // connect
            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(QSMCMD_REGIST_VOL());
            sb.Append(",\"");
            sb.Append(loginid);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(vol);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(windowsAccount);
            sb.Append("\"");
            sb.Append("]");
            httpClient.post(initUrl, sb.ToString(), header);

            QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
            if (resp.status != QsmStatus.OK)
            {
                if (resp.status == QsmStatus.NG)
                {
                    status = QsmError.ACCESS_FAILED;
                }
                else
                {
                    status = resp.status;
                }
                return null;
            }

            // A missing val list is a failure. A list with any count other than one returns null
            // while status stays 0.
            if (resp.val == null) {
                status = QsmError.ACCESS_FAILED;
                return null;
            }

            if (resp.val.Count == 1) {
                return resp.val[0];
            }

            return null;
        }

        /// <summary>
        /// Queries the current status for a login, volume and Windows account. Any of the three may
        /// be null and is then sent as "".
        /// </summary>
        public Dictionary<string, string> getCurrentStatus(string loginid, string vol, string windowsAccount)
        {
            // escape javascript double quote
            if (loginid != null)
            {
                loginid = loginid.Replace("\\", "\\\\");
                loginid = loginid.Replace("\"", "\\\"");
            }
            if (vol != null)
            {
                vol = vol.Replace("\\", "\\\\");
                vol = vol.Replace("\"", "\\\"");
            }
            if (windowsAccount != null)
            {
                windowsAccount = windowsAccount.Replace("\\", "\\\\");
                windowsAccount = windowsAccount.Replace("\"", "\\\"");
            }

            // clear result
            status = 0;

            // connect
            HttpClient httpClient = new HttpClient(getUserAgent());
            Hashtable header = new Hashtable();
            header.Add("Content-Type", "application/x-qsm-js");
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(QSMCMD_GET_CURRENT_STATUS());
            sb.Append(",\"");
            sb.Append(loginid);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(vol);
            sb.Append("\"");
            sb.Append(",\"");
            sb.Append(windowsAccount);
            sb.Append("\"");
            sb.Append("]");
            httpClient.post(authUrl, sb.ToString(), header);

            // Only parsing and reading the reply are inside the try. An exception there returns
            // null with status still 0, while exceptions from post itself propagate to the caller.
            try {
                QsmJson resp = Newtonsoft.Json.JsonConvert.DeserializeObject<QsmJson>(httpClient.Response);
                if (resp.status != QsmStatus.OK)
                {
                    if (resp.status == QsmStatus.NG)
                    {
                        status = QsmError.ACCESS_FAILED;
                    }
                    else
                    {
                        status = resp.status;
                    }
                    return null;
                }

                return resp.option;
            } catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Loads stored keys instead of registering. Storage is initialised with the storage name,
        /// this client's application name and loginid, and status becomes the value returned by
        /// storage.load.
        /// </summary>
        public void loadKey(string storageName, string loginid)
        {
            // clear result
            status = 0;

            storage.init(storageName, applicationName_, loginid);
            status = storage.load();
        }

        public string getUserAgent()
        {
            return USERAGENT;
        }
    }


    /// <summary>
    /// Synchronous POST helper that keeps the text of the last response.
    /// </summary>
    public class HttpClient
    {
        private string response_;
        /// <summary>
        /// The constructor always overwrites this, so the initial value is never sent.
        /// </summary>
        private string userAgent_ = @"QsmClient for Windows Library 1.0";


        public HttpClient(string useragent)
        {
            this.userAgent_ = useragent;
        }

        public string Response
        {
            get { return this.response_; }
        }

        /// <summary>
        /// Sends postdata as UTF-8 and reads the whole reply into Response. HTTP error statuses and
        /// timeouts surface as WebException from GetResponse.
        /// </summary>
        public void post(string url, string postdata, Hashtable headers)
        {
            RemoteCertificateValidationCallback cb = 
                new RemoteCertificateValidationCallback(
                    this.OnRemoteCertificateValidationCallback);

            // This callback is process-wide, so setting it here affects every later HTTPS request
            // in the process.
            ServicePointManager.ServerCertificateValidationCallback = cb;

            byte[] postData = Encoding.UTF8.GetBytes(postdata);

            WebRequest request = WebRequest.Create(url);
            request.Method = "POST";
            // Content-Type has to go through the ContentType property. The loop skips it because
            // HttpWebRequest rejects it as a restricted header in Headers.
            request.ContentType = (string)headers["Content-Type"];
            foreach (string key in headers.Keys)
            {
                if (key.Equals("Content-Type")) continue;
                request.Headers.Add(key, (string)headers[key]);
            }
            // The length is the byte count after UTF-8 encoding, e.g. the two-character string
            // "認証" gives 6 bytes.
            request.ContentLength = postData.Length;

            // This cast needs an http or https URL; other schemes produce a different WebRequest
            // type and the cast throws.
            HttpWebRequest httpRequest = (HttpWebRequest)request;
            httpRequest.UserAgent = userAgent_;
            // The timeout is in milliseconds: 300 * 1000 = 300000, i.e. five minutes.
            httpRequest.Timeout = 300*1000;

            System.IO.Stream stream = request.GetRequestStream();
            stream.Write(postData, 0, postData.Length);
            stream.Close();

            WebResponse res = request.GetResponse();
            System.IO.Stream rstream = res.GetResponseStream();
            System.IO.StreamReader reader = new System.IO.StreamReader(rstream);
            // Closing the reader also closes the response stream. If the post throws before this
            // point, Response keeps its previous value.
            this.response_ = reader.ReadToEnd();
            reader.Close();
        }

        /// <summary>
        /// Accepts the server certificate only when standard validation reported no policy errors.
        /// </summary>
        private bool OnRemoteCertificateValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }

    /// <summary>
    /// The reply shape: status is compared with QsmStatus values, val holds positional strings and
    /// option holds a name-to-value map. Lists and maps the reply does not contain stay null.
    /// </summary>
    class QsmJson
    {
        public int status { get; set; }
        public List<string> val { get; set; }
        public Dictionary<string, string> option { get; set; }
    }
}
