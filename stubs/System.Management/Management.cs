// Stand-in for the Windows WMI client library (System.Management). Only the members that the
// project calls, answered from this Linux machine:
//   Win32_LogicalDisk="X"      VolumeSerialNumber: 8 hex digits from statvfs f_fsid of X's file system
//   Win32_Process Where Name   ProcessId of each running process of that name; GetOwner from /proc and /etc/passwd
//   Win32_ComputerSystem       Manufacturer and Model from /sys/class/dmi/id, where present
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, PropertyData> properties_ = new Dictionary<string, PropertyData>();

        /// <summary>
        /// Reads an object path such as Win32_LogicalDisk="/".
        /// </summary>
        public ManagementObject(string path)
        {
            Match m = Regex.Match(path, "^Win32_LogicalDisk=\"(.*)\"$");
            if (!m.Success)
            {
                throw new ArgumentException("Not a known object path: " + path);
            }
            string root = m.Groups[1].Value;
            ulong[] buf = new ulong[32];
            if (statvfs(root == "" ? "/" : root, buf) != 0)
            {
                throw new IOException("statvfs failed for " + root);
            }
            // struct statvfs on 64-bit Linux: f_fsid is the ninth 8-byte field.
            ulong fsid = buf[8];
            Set("VolumeSerialNumber", ((uint)(fsid ^ (fsid >> 32))).ToString("X8"));
        }

        internal ManagementObject()
        {
        }

        public Dictionary<string, PropertyData> Properties
        {
            get { return properties_; }
        }

        public object this[string name]
        {
            get { return properties_[name].Value; }
        }

        internal void Set(string name, object value)
        {
            properties_[name] = new PropertyData { Value = value };
        }

        /// <summary>
        /// GetOwner puts the user name of the process in args[0] and the machine name in args[1].
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            if (methodName != "GetOwner")
            {
                throw new NotSupportedException(methodName);
            }
            string uid = null;
            foreach (string line in File.ReadAllLines("/proc/" + this["ProcessId"] + "/status"))
            {
                if (line.StartsWith("Uid:"))
                {
                    uid = line.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
                }
            }
            foreach (string line in File.ReadAllLines("/etc/passwd"))
            {
                string[] fields = line.Split(':');
                if (fields.Length > 2 && fields[2] == uid)
                {
                    args[0] = fields[0];
                    args[1] = Environment.MachineName;
                    return 0;
                }
            }
            return 2;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int statvfs(string path, ulong[] buf);
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items_;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            items_ = items;
        }

        public int Count
        {
            get { return items_.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items_.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query_;

        public ManagementObjectSearcher(string query)
        {
            query_ = query;
        }

        /// <summary>
        /// Answers SELECT * FROM Win32_Process Where Name = 'N.exe' with the running processes
        /// whose image is named N.exe.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query_, @"^SELECT \* FROM Win32_Process Where Name = '((?:[^'\\]|\\.)*)'$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new NotSupportedException(query_);
            }
            string name = Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1");
            List<ManagementObject> result = new List<ManagementObject>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                uint pid;
                try
                {
                    if (uint.TryParse(Path.GetFileName(dir), out pid) && string.Equals(imageName(dir), name, StringComparison.OrdinalIgnoreCase))
                    {
                        ManagementObject mo = new ManagementObject();
                        mo.Set("ProcessId", pid);
                        result.Add(mo);
                    }
                }
                catch (IOException)
                {
                    // The process ended while the list was read.
                }
            }
            return new ManagementObjectCollection(result);
        }

        /// <summary>
        /// A program that Mono runs is named by its .exe, as Windows names it; any other by its
        /// command name with ".exe" added.
        /// </summary>
        private static string imageName(string dir)
        {
            string[] args = File.ReadAllText(dir + "/cmdline").Split('\0');
            if (Path.GetFileName(args[0]).StartsWith("mono"))
            {
                foreach (string arg in args)
                {
                    if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    {
                        return Path.GetFileName(arg);
                    }
                }
            }
            return File.ReadAllText(dir + "/comm").Trim() + ".exe";
        }
    }

    public class ManagementClass
    {
        private readonly string className_;

        public ManagementClass(string className)
        {
            className_ = className;
        }

        public ManagementObjectCollection GetInstances()
        {
            if (className_ != "Win32_ComputerSystem")
            {
                throw new NotSupportedException(className_);
            }
            ManagementObject mo = new ManagementObject();
            string dir = "/sys/class/dmi/id/";
            if (File.Exists(dir + "sys_vendor"))
            {
                mo.Set("Manufacturer", File.ReadAllText(dir + "sys_vendor").Trim());
            }
            if (File.Exists(dir + "product_name"))
            {
                mo.Set("Model", File.ReadAllText(dir + "product_name").Trim());
            }
            return new ManagementObjectCollection(new List<ManagementObject> { mo });
        }
    }
}
