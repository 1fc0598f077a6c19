/*
 * Numeric error codes that a client's status can hold, plus a lookup that turns a code into a
 * message from the application settings. ACCESS_FAILED is the code QsmClient2 sets when the server
 * answers NG or a reply lacks the expected values.
 */
namespace QsmClientLibrary
{
    using System;
    using QsmClientDLL.Properties;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    public class QsmError
    {
        public const int UNREGISTERED_ID          = 1;
        public const int INITIAL_TIMEOUT          = 2;
        public const int REGISTERD_ID             = 3;
        public const int PASSWORD_MISMATCH        = 4;
        public const int TOOMANY_FAILURE          = 5;
        public const int DISABLED_ID              = 6;
        public const int RESET_ID                 = 7;
        public const int ID_MISMATCH              = 8;
        public const int SHARE_MISMATCH           = 11;
        public const int ENTITY_DISABLED          = 12;
        public const int ENTITY_INVALID           = 13;
        public const int ENTITY_RESET             = 14;
        public const int REQUIRED_REAUTH          = 15;
        public const int INVALID_SESSIONID        = 21;
        public const int COMMIT_ENTITY_DISABLED   = 22;
        public const int COMMIT_ENTITY_INVALID    = 23;
        public const int TIMEOUT                  = 24;
        public const int ENTITY_STOP_TEMPORARY    = 25;
        public const int COMMIT_ENTITY_STOP_TEMPORARY = 26;
        public const int OMMIT_RESET_ID           = 27;
        public const int DUPLICATE_REQUEST        = 28;
        public const int PCNAME_REGISTERED        = 51;
        public const int NO_AVAILABLE_ACCOUNTS    = 55;
        public const int NO_USABLE_APL            = 56;
        public const int DB_ERROR                 = 91;
        public const int CONFIGURATION            = 92;
        public const int SYSTEM_ERROR             = 93;
        public const int ACCESS_FAILED            = 94;
        public const int NOT_REGISTERED           = 201;

        /// <summary>
        /// Looks up the setting named QSMLIB_ERROR_ plus the code, e.g. 94 gives QSMLIB_ERROR_94.
        /// An unknown name or a null value throws and falls back to QSMLIB_ERROR_SYSTEM; if that
        /// setting is also missing, this method throws.
        /// </summary>
        public static string getMessage(int code) {
            try
            {
                return Settings.Default[string.Format("QSMLIB_ERROR_{0}", code)].ToString();
            } catch (Exception) {
                return Settings.Default["QSMLIB_ERROR_SYSTEM"].ToString();
            }
        }
    }

}
