/*
 * Keeps a registration record for one application in a binary file under the local or common
 * application-data folder. The constructor reads, through WMI, the serial number of the volume
 * that holds the data directory. init sets the names that form the file path, and load and save
 * then read or write a fixed layout: a 4-byte entity id, two 1024-byte blocks holding D1 and D2
 * passed through CryptProvider with that serial, and a 4-byte EntityLogin. In MULTI mode each
 * login id gets its own subdirectory. getSystemInfo separately gathers the host name and, when a
 * setting allows it, hardware and registry owner details.
 */
using System;
using System.Text;
using System.Net;
using System.Management;
using System.IO;
using Microsoft.Win32;

namespace QsmClientLibrary
{
    public class QsmStorage
    {
        public QsmStorage()
        {
			// Only the root of this path is used, so it does not matter that applicationName_ is
			// not set yet. For example, a data directory on C: gives root "C:\", which is trimmed
			// to "C:" to form the WMI key Win32_LogicalDisk="C:".
			string datadir = getDataDirecroty();
			string rootdir = Path.GetPathRoot(datadir);
			rootdir = rootdir.TrimEnd('\\');

            ManagementObject mo = new ManagementObject("Win32_LogicalDisk=\"" + rootdir + "\"");
            string serialstr = (string)mo.Properties["VolumeSerialNumber"].Value;
            // WMI returns the serial as a hex string. For example, "1A2B3C4D" parses to
            // 0x1A2B3C4D.
            volumeSerialNumber_ = Convert.ToUInt32(serialstr, 16);

			mode_ = QsmUserMode.SINGLE;
        }

        /// <summary>
        /// Call this before load or save, because the storage and application names form the file
        /// path. It always returns 0, and loginid matters only in MULTI mode.
        /// </summary>
        public int init(string storage_name, string application_name, string loginid = null)
        {
            storageName_ = storage_name;
            applicationName_ = application_name;
			loginid_ = loginid;
            return 0;
        }

        /// <summary>
        /// The read order must mirror save: uint32, 1024 bytes, 1024 bytes, uint32, which is
        /// 4+1024+1024+4 = 2056 bytes. A missing file returns NOT_REGISTERED, and read errors throw
        /// instead of returning a code.
        /// </summary>
        public int load()
        {
            string datafile = getDataFilePath(getDataDirecroty());
            if (!File.Exists(datafile))
            {
                // NOT_REGISTERED means there is no stored file. Read failures throw instead of
                // returning a code.
                return QsmError.NOT_REGISTERED;
            }

            FileStream fs = File.OpenRead(datafile);
            using (BinaryReader r = new BinaryReader(fs))
            {
                entityId_ = r.ReadUInt32();

                byte[] buffer = r.ReadBytes(1024);
                // The same volume serial that save passed to ProtectData is passed here.
                CryptProvider.UnProtectData(buffer, out D1_, volumeSerialNumber_);
                buffer = r.ReadBytes(1024);
                CryptProvider.UnProtectData(buffer, out D2_, volumeSerialNumber_);

                EntityLogin_ = r.ReadUInt32();
            }

            return 0;
        }

        public UInt32 EntityId
		{
			get
			{
				return entityId_;
			}
			set
			{
				entityId_ = value;
			}
		}

		public UInt32 SessionId
		{
			get
			{
				return sessionId_;
			}
			set
			{
				sessionId_ = value;
			}
		}

		public string StorageName
        {
            get { return storageName_; }
            set { storageName_ = value; }
        }

        /// <summary>
        /// D1_ holds UTF-16 bytes, and the getter decodes them with the same encoding the setter
        /// used.
        /// </summary>
        public string D1
        {
            get
            {
                return Encoding.Unicode.GetString(D1_);
            }
            set
            {
                D1_ = System.Text.Encoding.Unicode.GetBytes(value);
            }
        }


        public string D2
        {
			get
			{
				return Encoding.Unicode.GetString(D2_);
			}
            set
            {
                D2_ = System.Text.Encoding.Unicode.GetBytes(value);
            }
        }

        public UInt32 VolumeSerialNumber
        {
            get { return volumeSerialNumber_; }
            set { volumeSerialNumber_ = value; }
        }

        public string Token
        {
            get { return token_; }
            set { token_ = value; }
        }

		public string Account
		{
			get { return account_; }
			set { account_ = value; }
		}

		public QsmUserMode UserMode
		{
			get { return mode_; }
			set { mode_ = value; }
		}

		public UInt32 EntityLogin
		{
			get
			{
				return EntityLogin_;
			}
			set
			{
				EntityLogin_ = value;
			}
		}

		public String getComputerName()
        {
            return System.Windows.Forms.SystemInformation.ComputerName;
        }

        /// <summary>
        /// The QSMLIB_COMMON_SHARE setting switches from the per-user folder to the machine-wide
        /// one. For example, application "App" gives "&lt;LocalApplicationData&gt;/App/qsmdata".
        /// </summary>
        public string getDataDirecroty()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (QsmClientDLL.Properties.Settings.Default.QSMLIB_COMMON_SHARE)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            path = path + "/" + applicationName_ + "/qsmdata";
            return path;
        }

		/// <summary>
		/// For example, in MULTI mode login id "ab" becomes the UTF-8 bytes 61 62 and the directory
		/// "6162". CreateDirectory does nothing when the directory exists, so load also creates it
		/// even when no file is there yet.
		/// </summary>
		protected string getDataFilePath(string datadir)
		{
			string storagepath = datadir;

			if (mode_ == QsmUserMode.MULTI && loginid_ != null && !loginid_.Equals(""))
			{
				storagepath = storagepath + "/" + BitConverter.ToString(Encoding.UTF8.GetBytes(loginid_)).Replace("-", "");
			}

			Directory.CreateDirectory(storagepath);

			storagepath = storagepath + "/" + storageName_;
			return storagepath;
		}

		/// <summary>
		/// FileMode.Create truncates any existing file. Each protected result is copied into a
		/// zeroed 1024-byte block, so a result longer than 1024 bytes makes Array.Copy throw.
		/// </summary>
		public void save()
        {
            string datafile = getDataFilePath(getDataDirecroty());

            FileStream fs = File.Open(datafile, FileMode.Create, FileAccess.Write);
            using (BinaryWriter w = new BinaryWriter(fs))
            {
                w.Write(entityId_);

                byte[] tmp;
                byte[] storage = new byte[1024];
                CryptProvider.ProtectData(D1_, out tmp, volumeSerialNumber_);
                Array.Clear(storage, 0, 1024);
                Array.Copy(tmp, storage, tmp.Length);
                w.Write(storage);

                CryptProvider.ProtectData(D2_, out tmp, volumeSerialNumber_);
                // The buffer is cleared again so the D2 block keeps no trailing bytes from D1.
                Array.Clear(storage, 0, 1024);
                Array.Copy(tmp, storage, tmp.Length);
                w.Write(storage);

                w.Write(EntityLogin_);
            }
        }

        /// <summary>
        /// Every output starts as "", so a failure leaves blank values instead of unassigned ones.
        /// When several Win32_ComputerSystem instances exist, the last one wins. The registry read
        /// has its own catch, so the host name and WMI values survive a registry failure, and a
        /// missing registry value yields null.
        /// </summary>
        public void getSystemInfo(out string hostname, out string manufacturer, out string model, out string owner, out string organization)
        {
			hostname = "";
			manufacturer = "";
			model = "";
			owner = "";
			organization = "";

			try
			{
                hostname = Dns.GetHostName();

                if (QsmClientDLL.Properties.Settings.Default.QSMLIB_GET_SYSTEM_INFO)
                {
                    //製造元/メーカー:Manufacturer
                    //コンピュータの種類:Model

                    ManagementClass system = new ManagementClass("Win32_ComputerSystem");
                    ManagementObjectCollection info = system.GetInstances();
                    if (info.Count != 0)
                    {
                        foreach (ManagementObject oMo in system.GetInstances())
                        {
                            manufacturer = oMo["Manufacturer"].ToString();
                            model = oMo["Model"].ToString();
                        }
                    }

                    //登録者名:RegisteredOwner
                    //登録者の会社:RegisteredOrganization
                    string keyPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
                    try
                    {
                        using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(keyPath))
                        {
                            owner = (string)regkey.GetValue("RegisteredOwner");
                            organization = (string)regkey.GetValue("RegisteredOrganization");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        System.Console.WriteLine("ex.Message:" + ex.Message);
                        System.Console.WriteLine("ex.StackTrace:" + ex.StackTrace);
                    }
                }

			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine("ex.Message:" + ex.Message);
				System.Console.WriteLine("ex.StackTrace:" + ex.StackTrace);
			}
        }

        public const int NOT_REGISTERED = 1;
        public const int INVALID_DATA = 2;
        public const int WRITE_FAIL = 3;
        public const int READ_FAIL = 4;


        private string storageName_;
        private String applicationName_;
        private string token_;
        private string account_;
		/// <summary>
		/// This serial is the value passed to CryptProvider in both load and save.
		/// </summary>
		private UInt32 volumeSerialNumber_;
		private UInt32 entityId_;
        private UInt32 sessionId_;

		/// <summary>
		/// It is stored after the two protected blocks.
		/// </summary>
		private UInt32 EntityLogin_;

        /// <summary>
        /// These hold plain UTF-16 bytes in memory and are protected only when written to the file.
        /// </summary>
        private byte[] D1_;
        private byte[] D2_;

		/// <summary>
		/// Used only to choose the MULTI-mode subdirectory.
		/// </summary>
		private String loginid_;
		private QsmUserMode mode_;
	};
}
