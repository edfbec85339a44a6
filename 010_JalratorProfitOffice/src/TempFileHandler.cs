/*
 * Lets a file be produced under a temporary name and moved onto its final path only on Commit.
 * Disposing an uncommitted handler deletes the temporary file and ignores any error.
 */
using System;
using System.IO;

namespace Jalrator.Profit.Office
{
    public class TempFileHandler : DisposableTracker
    {
        private bool _isCommitted;

        private TempFileHandler(string originalFilePath, string tempFilePath, bool overWrite)
        {
            this.OriginalFilePath = originalFilePath;
            this.TempFilePath = tempFilePath;
            this.OverWrite = overWrite;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // If Commit threw before the move, _isCommitted is still false, so the temporary file
            // is removed here.
            if (disposing == true && _isCommitted == false && File.Exists(this.TempFilePath) == true)
            {
                try
                {
                    File.Delete(this.TempFilePath);
                }
                catch
                {
                }
            }
        }

        public void Commit()
        {
            if (_isCommitted == true)
            {
                throw new Exception("Temporary file has already been committed.");
            }

            // With OverWrite false, an existing target stops the commit with an exception and
            // leaves both files in place.
            if (File.Exists(this.OriginalFilePath) == true)
            {
                if (this.OverWrite == true)
                {
                    File.Delete(this.OriginalFilePath);
                }
                else
                {
                    throw new Exception("File already exists: " + this.OriginalFilePath);
                }
            }

            File.Move(this.TempFilePath, this.OriginalFilePath);
            // Set only after the move succeeds, so a second Commit throws.
            _isCommitted = true;
        }

        public static TempFileHandler Create(string originalFilePath, bool overWrite)
        {
            // Example: "C:\out\report.xlsx" uses "C:\out\report.xlsx.tmp", and any existing file
            // of that name is deleted first.
            string tempFilePath = originalFilePath + ".tmp";
            
            if (File.Exists(tempFilePath) == true)
            {
                File.Delete(tempFilePath);
            }

            return new TempFileHandler(originalFilePath, tempFilePath, overWrite);
        }

        public string OriginalFilePath { get; }

        public bool OverWrite { get; set; }

        public string TempFilePath { get; }
    }
}
