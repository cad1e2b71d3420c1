// Stand-in for the product's licence verification, whose key scheme is not in these sources.
// It gives this machine's id, refuses every activation code and issues no licence.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CharMapMe
{
    public static class LicenseManager
    {
        /// <summary>
        /// This machine's id: a hash of the machine's name.
        /// </summary>
        public static string GetLocalHashString()
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// The key scheme is not in these sources: no activation code is accepted.
        /// </summary>
        public static bool CheckMachineId(string activationCode)
        {
            return false;
        }

        /// <summary>
        /// The key scheme is not in these sources: no licence is issued.
        /// </summary>
        public static void GenerateLocalLicense(string machineId)
        {
        }
    }
}
