/*
 * Gives typed access to the project's .resx strings. Each static property asks one lazily created
 * ResourceManager for a fixed key, using resourceCulture when set and otherwise the thread's
 * CurrentUICulture, which Program.Main limits to Japanese or English. A key missing in the chosen
 * culture falls back to parent and then neutral resources, and GetString returns null if no
 * resource has it.
 */
namespace IxdaRex.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Created on the first ResourceManager read and reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until set; passing null to GetString means the current UI culture decides the
        /// language.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name in this assembly, or
                    // every lookup throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IxdaRex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべてのリソース検索に対する現在のスレッドの
        ///   CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting this overrides the UI culture for every property below, including the
            // messages DiagnosticForm shows.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   アカウントが見つかりません。QuasaLin@pathをご利用ください。のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_account_not_found {
            get {
                // Looks up the "msg_account_not_found" key in the culture chosen above.
                return ResourceManager.GetString("msg_account_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認可用URLにアクセスしようとしています。よろしいですか？ のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_confirm_execute {
            get {
                // Looks up "msg_confirm_execute" the same way as the other properties.
                return ResourceManager.GetString("msg_confirm_execute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アカウントを入力してください。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_enter_account {
            get {
                // Looks up "msg_enter_account" the same way as the other properties.
                return ResourceManager.GetString("msg_enter_account", resourceCulture);
            }
        }
        
        /// <summary>
        ///   この端末情報を取得するには最初に登録作業が必要です。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_generate_terminal_information {
            get {
                // DiagnosticForm shows this text when no account file has been saved and then
                // closes.
                return ResourceManager.GetString("msg_generate_terminal_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   パスワードはクリップボードに保存されました のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_password_copied {
            get {
                // Looks up "msg_password_copied" the same way as the other properties.
                return ResourceManager.GetString("msg_password_copied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認可用URLを取得できませんでした。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_password_past {
            get {
                // The key name and its documented text differ in meaning; the key, not the text,
                // decides what is returned.
                return ResourceManager.GetString("msg_password_past", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在のドライブ内に、他のQuiX@pathは登録されています。
        ///QuasaLin@pathをアンインストールして、他のドライブに再インストールしてください。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_qsfarc_another_folder {
            get {
                // Looks up "msg_qsfarc_another_folder", a two-line text as documented above.
                return ResourceManager.GetString("msg_qsfarc_another_folder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   qsfarc.exeが見つかりません。QuasaLin@pathのインストールを再度行ってください。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_qsfarc_install {
            get {
                // This key and msg_qsfarc_not_found are documented with the same text but are
                // separate resources, so each must be edited on its own.
                return ResourceManager.GetString("msg_qsfarc_install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   qsfarc.exeが見つかりません。QuasaLin@pathのインストールを再度行ってください。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_qsfarc_not_found {
            get {
                // Separate resource from msg_qsfarc_install even though both carry the same
                // documented text.
                return ResourceManager.GetString("msg_qsfarc_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証済 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_registered {
            get {
                // DiagnosticForm follows this text with the registration date in parentheses.
                return ResourceManager.GetString("msg_registered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要求がタイムアウトしました。時間をおいて再度実行してください。 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_request_timed_out_error {
            get {
                // Looks up "msg_request_timed_out_error" the same way as the other properties.
                return ResourceManager.GetString("msg_request_timed_out_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   想定外のエラーが発生しました のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_unexpected_error {
            get {
                // getErrorMessage places this before the error code in brackets when the library
                // has no text for the code.
                return ResourceManager.GetString("msg_unexpected_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   未認証 のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string msg_unregistered {
            get {
                // DiagnosticForm shows this when the registration date field is still empty.
                return ResourceManager.GetString("msg_unregistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &lt;head&gt;
        ///&lt; base target=&quot;_blank&quot; /&gt;
        ///&lt;/head&gt;のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string Resource_ja {
            get {
                // Despite "ja" in the key, the lookup still follows resourceCulture or the UI
                // culture like every other key.
                return ResourceManager.GetString("Resource_ja", resourceCulture);
            }
        }
    }
}
