/*
 * Stores string settings for the current user in a single AES-GCM encrypted file, keyed by root
 * and name joined with a backslash. Every read decrypts the whole file into a case-insensitive
 * dictionary. Every write loads, changes one entry, reserializes all entries as XML and
 * re-encrypts them under a fresh nonce. One static lock guards singleton creation and all file
 * access, within this process only. The key file is created on the first write, so reads before
 * then find nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Ixvatro.Utility
{
    /// <summary>
    /// Per-user settings kept encrypted in a file under the user's application-data folder
    /// (in place of the Windows registry). Values are addressed by a root, e.g.
    /// HKCU\Software\Ixvatro\BimlStudio\5.0, and a name. The AES key is made once per user and
    /// kept beside the file, readable by that user only.
    /// </summary>
    public class EncryptedUserSettingsManager
    {
        private static readonly object SyncRoot = new object();
        private static EncryptedUserSettingsManager _instance;

        private EncryptedUserSettingsManager(string directory)
        {
            SettingsFilePath = Path.Combine(directory, "UserSettings.dat");
            KeyFilePath = Path.Combine(directory, "UserSettings.key");
        }

        public string SettingsFilePath { get; private set; }

        public string KeyFilePath { get; private set; }

        /// <summary>The one store of the current user; the owner argument is not used.</summary>
        public static EncryptedUserSettingsManager GetInstance(object owner)
        {
            lock (SyncRoot)
            {
                if (_instance == null)
                {
                    var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
                    _instance = new EncryptedUserSettingsManager(Path.Combine(appData, "Ixvatro"));
                }

                return _instance;
            }
        }

        public string GetValue(string root, string name)
        {
            lock (SyncRoot)
            {
                string value;
                // Lookups ignore case: "A\B" matches "a\b". A missing entry returns null.
                return Load().TryGetValue(root + "\\" + name, out value) ? value : null;
            }
        }

        public void SetValue(string root, string name, string value)
        {
            lock (SyncRoot)
            {
                var settings = Load();
                settings[root + "\\" + name] = value;
                // A null value is written as an empty string, so reading it back returns "" rather
                // than null.
                var xml = new XElement("Settings", settings.Select(s => new XElement("Setting", new XAttribute("Key", s.Key), new XAttribute("Value", s.Value ?? string.Empty))));
                var plain = Encoding.UTF8.GetBytes(xml.ToString(SaveOptions.DisableFormatting));
                // Each write gets a new random nonce, because reusing a nonce with the same GCM
                // key would expose the plaintext.
                var nonce = RandomNumberGenerator.GetBytes(AesGcm.NonceByteSizes.MaxSize);
                var cipher = new byte[plain.Length];
                var tag = new byte[AesGcm.TagByteSizes.MaxSize];
                using (var aes = new AesGcm(GetKey(true), tag.Length))
                {
                    aes.Encrypt(nonce, plain, cipher, tag);
                }

                // The file layout is nonce (12 bytes), then tag (16), then ciphertext, and
                // WriteAllBytes replaces the whole file.
                File.WriteAllBytes(SettingsFilePath, nonce.Concat(tag).Concat(cipher).ToArray());
            }
        }

        private Dictionary<string, string> Load()
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var key = GetKey(false);
            if (key == null || !File.Exists(SettingsFilePath))
            {
                return settings;
            }

            try
            {
                var data = File.ReadAllBytes(SettingsFilePath);
                int nonceSize = AesGcm.NonceByteSizes.MaxSize, tagSize = AesGcm.TagByteSizes.MaxSize;
                // A file shorter than 28 bytes gives a negative length, and that OverflowException
                // is caught below as a damaged file.
                var plain = new byte[data.Length - nonceSize - tagSize];
                using (var aes = new AesGcm(key, tagSize))
                {
                    // Decrypt checks the tag and throws CryptographicException if the file was
                    // altered or the key differs.
                    aes.Decrypt(data.AsSpan(0, nonceSize), data.AsSpan(nonceSize + tagSize), data.AsSpan(nonceSize, tagSize), plain);
                }

                foreach (var setting in XElement.Parse(Encoding.UTF8.GetString(plain)).Elements("Setting"))
                {
                    // A Setting element without a Key attribute yields a null key, which throws an
                    // ArgumentException, so the whole file reads as empty.
                    settings[(string)setting.Attribute("Key")] = (string)setting.Attribute("Value");
                }
            }
            catch (Exception e) when (e is CryptographicException || e is ArgumentException || e is OverflowException || e is System.Xml.XmlException)
            {
                // A damaged or foreign file reads as empty; the next write replaces it.
            }

            return settings;
        }

        private byte[] GetKey(bool create)
        {
            if (File.Exists(KeyFilePath))
            {
                return File.ReadAllBytes(KeyFilePath);
            }

            if (!create)
            {
                return null;
            }

            // The folder may not exist yet, because the path was resolved with DoNotVerify.
            Directory.CreateDirectory(Path.GetDirectoryName(KeyFilePath));
            var key = RandomNumberGenerator.GetBytes(32);
            // CreateNew throws if the file already exists, so an existing key is never
            // overwritten.
            var options = new FileStreamOptions { Mode = FileMode.CreateNew, Access = FileAccess.Write };
            if (!OperatingSystem.IsWindows())
            {
                // On Unix the key file is created with owner read and write permission only; on
                // Windows no permissions are set here.
                options.UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite;
            }

            using (var stream = new FileStream(KeyFilePath, options))
            {
                stream.Write(key, 0, key.Length);
            }

            return key;
        }
    }
}
