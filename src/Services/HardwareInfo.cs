using System;
using System.Security.Cryptography;
using System.Text;

namespace ZplMasterApp.Services
{
    /// <summary>
    /// The identifier of this computer that the licence is bound to.
    /// </summary>
    public static class HardwareInfo
    {
        // Upper-case hex SHA-256 of the machine name, the processor count and, where the system
        // gives one, the processor identifier: 64 characters, the same on every call.
        public static string GetHardwareId()
        {
            string valores = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(valores)));
        }
    }
}
