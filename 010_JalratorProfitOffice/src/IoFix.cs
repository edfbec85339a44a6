/*
 * Wraps file operations so that, for paths that start with two backslashes, an IOException or a
 * failed check is retried every half second for up to three minutes. Before the retries start, an
 * empty file is created and deleted in the target folder. Execute holds this loop, and the public
 * methods pass it a path and the operation. Callers that run their own loop take a token from
 * GetRetryToken, which touches the folder first, then call Retry after each failure until it
 * returns false. Other paths run once, with no retry.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Provides workaround for Windows IO problems (VPN, network file system).
    /// Hits UNC network paths to overcome a queuing problem with pending exists (ConnectNamedPipe).
    /// Retries IO operations for 3 minutes as network and VPN connections frequently drop out but then reestablished quickly.
    /// </summary>
    public static class IoFix
    {
        /// <summary>
        /// Tells HitPath whether to use the path itself as the folder or to cut the file name off
        /// it.
        /// </summary>
        private class IoName
        {
            private IoName(string path, bool isFolder)
            {
                Path = path;
                IsFolder = isFolder;
            }

            public bool IsFolder { get; }
            public string Path { get; }

            public static IoName File(string filePath) => new IoName(filePath, false);
            public static IoName Folder(string folderPath) => new IoName(folderPath, true);
        }

        private class RetryIoToken : IRetryIoToken
        {
            public DateTime Start { get; set; }
        }

        private static readonly TimeSpan _retryTimeout = TimeSpan.FromMinutes(3);
        private const string _hitPathFileExtension = ".1NV4L1D47E";

        private const int _retryPauseMilliseconds = 500;

        public static void DeleteFile(string filePath)
        {
            Execute(IoName.File(filePath), () => File.Delete(filePath));
        }

        public static bool FileExist(string filePath)
        {
            // A false result counts as a failure, so a missing file on a UNC path is checked again
            // until three minutes pass, then answered by one last call.
            return Execute(IoName.File(filePath), () => File.Exists(filePath), i => i);
        }

        public static IRetryIoToken GetRetryToken(string folderPath)
        {
            if (NeedsFix(folderPath)) HitPath(IoName.Folder(folderPath));
            return new RetryIoToken { Start = DateTime.Now };
        }

        public static FileStream OpenStream(string filePath, FileMode mode, FileAccess access, FileShare share)
        {
            return Execute(IoName.File(filePath), () => new FileStream(filePath, mode, access, share));
        }

        /// <summary>
        /// Returns false once more than three minutes have passed since the token was made.
        /// Otherwise it sleeps half a second and returns true, so a caller keeps looping while it
        /// returns true.
        /// </summary>
        public static bool Retry(IRetryIoToken ioToken)
        {
            if (DateTime.Now - ioToken.Start > _retryTimeout) return false;
            PauseBeforeRetry();
            return true;
        }

        public static bool TryDeleteFile(string filePath)
        {
            // kernel32 is Windows only; elsewhere (Mono) the managed delete does the same.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return File.Exists(filePath) && ExceptionHandler.Try(() => File.Delete(filePath));

            // DeleteFile reports failure by returning false instead of throwing, and SetLastError
            // lets the caller read the error code afterwards.
            return WinApi.DeleteFileApi(filePath);
        }

        private static void Execute(IoName ioPath, Action action)
        {
            Execute(ioPath, () =>
            {
                action();
                // No validator is passed, so any run that does not throw counts as success.
                return null as object;
            }, null);
        }

        private static T Execute<T>(IoName ioPath, Func<T> func, Func<T, bool> isValid = null)
        {
            if (NeedsFix(ioPath.Path))
            {
                if (TryExecuteIgnoreIoException(func, out var result))
                    if (isValid is null || isValid(result))
                        return result;

                // After the first failure the folder is touched once, before the timed loop
                // starts.
                HitPath(ioPath);

                var start = DateTime.Now;
                do
                {
                    if (TryExecuteIgnoreIoException(func, out result))
                        if (isValid is null || isValid(result))
                            return result;

                    PauseBeforeRetry();
                } while (DateTime.Now - start < _retryTimeout);
            }

            // Reached for local paths, or after the timeout, when this last call lets any
            // exception reach the caller.
            return func();
        }

        private static void HitPath(IoName name)
        {
            string baseDir;
            if (name.IsFolder) baseDir = name.Path;
            else
            {
                // For example, \\srv\share\a.txt gives baseDir \\srv\share.
                var i = name.Path.LastIndexOf(Path.DirectorySeparatorChar);
                if (i > 1) baseDir = name.Path.Substring(0, i);
                else if (i == 2 && name.Path[1] == ':') baseDir = name.Path.Substring(0, i);
                else throw new Exception("Invalid path: " + name.Path);
            }

            // Create an empty file in the same network path to force Windows initialize the network queue
            var hitPath = baseDir + Path.DirectorySeparatorChar + Guid.NewGuid().ToString("N") + _hitPathFileExtension;
            // CreateNew with a fresh GUID name keeps an existing file from being overwritten.
            // Errors here are not caught and reach the caller.
            using (new FileStream(hitPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite)) { }
            File.Delete(hitPath);
        }

        /// <summary>
        /// True only for paths that begin with two backslashes, such as \\srv\share. Strings
        /// shorter than two characters are false.
        /// </summary>
        private static bool NeedsFix(string anyPath) => anyPath.Length >= 2 && anyPath[0] == '\\' && anyPath[1] == '\\';
        private static void PauseBeforeRetry() => Thread.Sleep(_retryPauseMilliseconds);

        /// <summary>
        /// Only IOException is caught, so any other exception propagates at once and stops the
        /// retry.
        /// </summary>
        private static bool TryExecuteIgnoreIoException<T>(Func<T> func, out T result)
        {
            try
            {
                result = func();
                return true;
            }
            catch (IOException) { result = default(T); return false; }
        }

        private static class WinApi
        {
            [DllImport("kernel32.dll", EntryPoint = "DeleteFile", CharSet = CharSet.Auto, SetLastError = true, BestFitMapping = false)]
            public static extern bool DeleteFileApi(string path);
        }
    }
}
