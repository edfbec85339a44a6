/*
 * Defines an awaitable command interface plus helpers that turn byte counts into readable sizes
 * and compute hex file hashes, used by the downloader for its progress text and MD5 check.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Input;
using Jalrator.Profit.Office.Client;
using Jalrator.Profit.Office.Addin.Client;
namespace Jalrator.Profit.Office.Update
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
    }
    internal class Util
    {
        internal static string FormatBytes(long bytes, int decimalPlaces, bool showByteType)
        {
            double newBytes = bytes;
            var formatString = "{0";
            string byteType = "B";
            // Get custom format
            if (newBytes > 1073741824)
            {
                newBytes /= 1073741824;
                byteType = "GB";
            }
            else if (newBytes > 1048576)
            {
                newBytes /= 1048576;
                byteType = "MB";
            }
            else if (newBytes > 1024)
            {
                newBytes /= 1024;
                byteType = "KB";
            }
            else
            {
                byteType = "B";
            }
            // Append decimal option
            if (decimalPlaces > 0)
            {
                formatString += ":0.";
            }
            else
            {
                formatString += ":0";
            }
            for (int i = 0; i < decimalPlaces; i++)
            {
                formatString += "0";
            }
            formatString += "}";
            if (showByteType)
            {
                formatString += byteType;
            }
        
            // String.Format uses the current culture, so the decimal separator follows it.
            return String.Format(formatString, newBytes);
        }
        internal static string HashFile(string filePath, HashType algo)
        {
            // The file is opened with FileMode.Open, so a missing file throws, and the using block
            // closes it.
            using (var stream = new FileStream(filePath, FileMode.Open))
            {
                switch (algo)
                {
                    case HashType.MD5:
                        // Each hash byte becomes two lower-case hex digits, so MD5 yields a
                        // 32-character string.
                        return string.Concat(MD5.Create().ComputeHash(stream).Select(x => x.ToString("X2").ToLower()));
                    case HashType.SHA1:
                        return string.Concat(SHA1.Create().ComputeHash(stream).Select(x => x.ToString("X2").ToLower()));
                    case HashType.SHA512:
                        return string.Concat(SHA512.Create().ComputeHash(stream).Select(x => x.ToString("X2").ToLower()));
                    default:
                        return "";
                }
            }
        }
    }
    internal enum HashType
    {
        MD5,
        SHA1,
        SHA512
    }
}
