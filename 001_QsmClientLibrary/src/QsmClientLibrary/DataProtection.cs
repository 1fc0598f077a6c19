using System.IO;
using System.Security.Cryptography;

namespace QsmClientLibrary
{
    /// <summary>
    /// Protects data for the current user or the machine. The output holds the key type, the
    /// protected blob's length, the blob and the description, so that Decrypt reads the blob alone
    /// even when it is handed back with zero padding after it.
    /// </summary>
    class DataProtection
    {
        public enum KeyType
        {
            UserKey,
            MachineKey,
        }

        public static byte[] Encrypt(KeyType keyType, byte[] data, byte[] entropy, string description)
        {
            byte[] blob = ProtectedData.Protect(data, entropy, getScope(keyType));
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((int)keyType);
            w.Write(blob.Length);
            w.Write(blob);
            w.Write(description ?? "");
            w.Close();
            return ms.ToArray();
        }

        public static byte[] Decrypt(byte[] data, byte[] entropy, out string description)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(data));
            KeyType keyType = (KeyType)r.ReadInt32();
            byte[] blob = r.ReadBytes(r.ReadInt32());
            description = r.ReadString();
            r.Close();
            return ProtectedData.Unprotect(blob, entropy, getScope(keyType));
        }

        private static DataProtectionScope getScope(KeyType keyType)
        {
            return keyType == KeyType.MachineKey ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
        }
    }
}
