namespace QsmClientDLL.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        public Settings()
        {
        }
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("システムエラーです")]
        public string QSMLIB_ERROR_SYSTEM {
            get {
                return ((string)(this["QSMLIB_ERROR_SYSTEM"]));
            }
            set {
                this["QSMLIB_ERROR_SYSTEM"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントが存在しません")]
        public string QSMLIB_ERROR_1 {
            get {
                return ((string)(this["QSMLIB_ERROR_1"]));
            }
            set {
                this["QSMLIB_ERROR_1"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("初期登録期限が切れています")]
        public string QSMLIB_ERROR_2 {
            get {
                return ((string)(this["QSMLIB_ERROR_2"]));
            }
            set {
                this["QSMLIB_ERROR_2"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントが既に利用されています")]
        public string QSMLIB_ERROR_3 {
            get {
                return ((string)(this["QSMLIB_ERROR_3"]));
            }
            set {
                this["QSMLIB_ERROR_3"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("パスワードが間違っています")]
        public string QSMLIB_ERROR_4 {
            get {
                return ((string)(this["QSMLIB_ERROR_4"]));
            }
            set {
                this["QSMLIB_ERROR_4"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("初期登録エラー回数を超過しました")]
        public string QSMLIB_ERROR_5 {
            get {
                return ((string)(this["QSMLIB_ERROR_5"]));
            }
            set {
                this["QSMLIB_ERROR_5"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("無効なアカウントです")]
        public string QSMLIB_ERROR_6 {
            get {
                return ((string)(this["QSMLIB_ERROR_6"]));
            }
            set {
                this["QSMLIB_ERROR_6"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントがリセットされました")]
        public string QSMLIB_ERROR_7 {
            get {
                return ((string)(this["QSMLIB_ERROR_7"]));
            }
            set {
                this["QSMLIB_ERROR_7"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ログインアカウントが間違っています")]
        public string QSMLIB_ERROR_8 {
            get {
                return ((string)(this["QSMLIB_ERROR_8"]));
            }
            set {
                this["QSMLIB_ERROR_8"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("割符が一致しません")]
        public string QSMLIB_ERROR_11 {
            get {
                return ((string)(this["QSMLIB_ERROR_11"]));
            }
            set {
                this["QSMLIB_ERROR_11"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントが停止されています")]
        public string QSMLIB_ERROR_12 {
            get {
                return ((string)(this["QSMLIB_ERROR_12"]));
            }
            set {
                this["QSMLIB_ERROR_12"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントの有効期限が切れています")]
        public string QSMLIB_ERROR_13 {
            get {
                return ((string)(this["QSMLIB_ERROR_13"]));
            }
            set {
                this["QSMLIB_ERROR_13"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントがリセットされました")]
        public string QSMLIB_ERROR_14 {
            get {
                return ((string)(this["QSMLIB_ERROR_14"]));
            }
            set {
                this["QSMLIB_ERROR_14"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("もう一度認証してください")]
        public string QSMLIB_ERROR_15 {
            get {
                return ((string)(this["QSMLIB_ERROR_15"]));
            }
            set {
                this["QSMLIB_ERROR_15"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("セッションIDが一致しません")]
        public string QSMLIB_ERROR_21 {
            get {
                return ((string)(this["QSMLIB_ERROR_21"]));
            }
            set {
                this["QSMLIB_ERROR_21"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントが停止されています")]
        public string QSMLIB_ERROR_22 {
            get {
                return ((string)(this["QSMLIB_ERROR_22"]));
            }
            set {
                this["QSMLIB_ERROR_22"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントの有効期限が切れています")]
        public string QSMLIB_ERROR_23 {
            get {
                return ((string)(this["QSMLIB_ERROR_23"]));
            }
            set {
                this["QSMLIB_ERROR_23"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("タイムアウト")]
        public string QSMLIB_ERROR_24 {
            get {
                return ((string)(this["QSMLIB_ERROR_24"]));
            }
            set {
                this["QSMLIB_ERROR_24"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントが一時利用停止されました")]
        public string QSMLIB_ERROR_25 {
            get {
                return ((string)(this["QSMLIB_ERROR_25"]));
            }
            set {
                this["QSMLIB_ERROR_25"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントが一時利用停止されました")]
        public string QSMLIB_ERROR_26 {
            get {
                return ((string)(this["QSMLIB_ERROR_26"]));
            }
            set {
                this["QSMLIB_ERROR_26"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("アカウントがリセットされました")]
        public string QSMLIB_ERROR_27 {
            get {
                return ((string)(this["QSMLIB_ERROR_27"]));
            }
            set {
                this["QSMLIB_ERROR_27"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("認証リクエストが重複して送信されました")]
        public string QSMLIB_ERROR_28 {
            get {
                return ((string)(this["QSMLIB_ERROR_28"]));
            }
            set {
                this["QSMLIB_ERROR_28"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("コンピュータ名が既に利用されています")]
        public string QSMLIB_ERROR_51 {
            get {
                return ((string)(this["QSMLIB_ERROR_51"]));
            }
            set {
                this["QSMLIB_ERROR_51"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("利用可能なアカウントがありません")]
        public string QSMLIB_ERROR_55 {
            get {
                return ((string)(this["QSMLIB_ERROR_55"]));
            }
            set {
                this["QSMLIB_ERROR_55"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("利用可能なアプリケーションがありません")]
        public string QSMLIB_ERROR_56 {
            get {
                return ((string)(this["QSMLIB_ERROR_56"]));
            }
            set {
                this["QSMLIB_ERROR_56"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("顧客IDが設定されていません")]
        public string QSMLIB_ERROR_57 {
            get {
                return ((string)(this["QSMLIB_ERROR_57"]));
            }
            set {
                this["QSMLIB_ERROR_57"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("データベースにエラーが発生しました")]
        public string QSMLIB_ERROR_91 {
            get {
                return ((string)(this["QSMLIB_ERROR_91"]));
            }
            set {
                this["QSMLIB_ERROR_91"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("設定ファイルにエラーがあります")]
        public string QSMLIB_ERROR_92 {
            get {
                return ((string)(this["QSMLIB_ERROR_92"]));
            }
            set {
                this["QSMLIB_ERROR_92"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("システムエラー")]
        public string QSMLIB_ERROR_93 {
            get {
                return ((string)(this["QSMLIB_ERROR_93"]));
            }
            set {
                this["QSMLIB_ERROR_93"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("無効なアクセスです")]
        public string QSMLIB_ERROR_94 {
            get {
                return ((string)(this["QSMLIB_ERROR_94"]));
            }
            set {
                this["QSMLIB_ERROR_94"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office365へのアクセスに失敗しました")]
        public string QSMLIB_ERROR_95 {
            get {
                return ((string)(this["QSMLIB_ERROR_95"]));
            }
            set {
                this["QSMLIB_ERROR_95"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("パスワード変更時にエラーが発生しました")]
        public string QSMLIB_ERROR_96 {
            get {
                return ((string)(this["QSMLIB_ERROR_96"]));
            }
            set {
                this["QSMLIB_ERROR_96"] = value;
            }
        }
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QSMLIB_GET_SYSTEM_INFO {
            get {
                return ((bool)(this["QSMLIB_GET_SYSTEM_INFO"]));
            }
        }
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QSMLIB_COMMON_SHARE {
            get {
                return ((bool)(this["QSMLIB_COMMON_SHARE"]));
            }
        }
	}
}
