/*
 * Builds an error-report ZIP archive in memory and saves it under the temp directory. The
 * constructor wraps a MemoryStream in a ZipOutputStream, and the Put methods add text or file
 * entries to it. File-read failures are collected in Log rather than thrown. CloseAndSaveArchive
 * appends that log, closes the zip stream and writes the buffered bytes to disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Ionic.Zip;

namespace DevexpressGenericDialogs.Model
{
    public class ArchiveHelper : IDisposable
    {
        private string archivePassword;

        public string ArchivePassword
        {
            get { return this.archivePassword; }
            set
            {
                this.archivePassword = value;
                // Only non-null values reach the zip stream, so assigning null later does not
                // switch encryption off again.
                if (value != null) {
                    this.Archive.Password = value;
                    this.Archive.Encryption = EncryptionAlgorithm.WinZipAes256;
                }
            }
        }
        private MemoryStream MemoryStream { get; set; }
        private ZipOutputStream Archive { get; set; }
        private string ApplicationName { get; set; }

        private string Log { get; set; }

        static ArchiveHelper() {
            // DotNetZip writes entry names in the IBM437 code page, which .NET only has once the
            // code-page encodings are registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public ArchiveHelper(string applicationName) {
            this.ApplicationName = applicationName;
            this.MemoryStream = new MemoryStream();
            this.Archive = new ZipOutputStream(this.MemoryStream)
            {
                CompressionLevel = Ionic.Zlib.CompressionLevel.Level9,
                EnableZip64 = Zip64Option.AsNecessary,
                Comment = "Application Error Report"
            };
        }

        public void PutTextfileInArchive(string text,string filename,string additionalDirectorys = null) {
            // Null or blank text adds no entry at all, so no empty file appears in the archive.
            if (!string.IsNullOrWhiteSpace(text)) { 
                // The entry is named filename plus .txt, nested under additionalDirectorys when
                // that is non-blank; "Logs" and "Trace" give Logs/Trace.txt with the platform
                // separator.
                this.Archive.PutNextEntry(!string.IsNullOrWhiteSpace(additionalDirectorys) ? Path.Combine(additionalDirectorys,$"{filename}.txt") : $"{filename}.txt"); 
                var ms = new MemoryStream();
                using (var sw = new StreamWriter(ms))
                {
                    sw.Write(text); //Write File Content
                    // Flush moves the writer's buffered characters into ms before ToArray copies
                    // them; without it the entry could come out empty.
                    sw.Flush();
                    var buffer = ms.ToArray();
                    this.Archive.Write(buffer, 0, buffer.Length);
                }
                ms.Dispose();
            }
        }

        public void PutFileInArchive(string completeFilePath,string divergentFileName = null)
        {
            try
            {
                // The file is read before PutNextEntry, so an unreadable path throws before any
                // entry is opened and leaves no empty entry.
                var buffer = File.ReadAllBytes(completeFilePath);
                this.Archive.PutNextEntry(divergentFileName ?? Path.GetFileName(completeFilePath));
                
                this.Archive.Write(buffer, 0, buffer.Length);
            }
            catch (Exception e) {
                // The error is not rethrown; the message is kept and later stored in the archive
                // as Log.txt.
                this.Log = this.Log + "Error adding file " + completeFilePath + " :" + e.Message;
            }
        }

        public string CloseAndSaveArchive(bool openFolderAfter,string customFileName = null)
        {
            // The log must be added before Close, because the closed zip stream takes no further
            // entries.
            if (this.Log != null) this.PutTextfileInArchive(this.Log, "Log");

            // Closing writes the zip's closing records into MemoryStream; ToArray before this
            // would give an incomplete archive.
            this.Archive.Close();

            string fileName = customFileName ?? $"CrashReport_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.zip";
            string path = Path.Combine(System.IO.Path.GetTempPath(),this.ApplicationName ?? "CrashReport");

            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            var destinationPath = Path.Combine(path, fileName);

            File.WriteAllBytes(destinationPath, this.MemoryStream.ToArray());
            // Opens the folder, not the file; a folder opens only through the shell.
            if(openFolderAfter) Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });

            return destinationPath;
        }

        /// <summary>
        /// Disposing without CloseAndSaveArchive writes nothing to disk.
        /// </summary>
        public void Dispose() { 
            this.Archive.Dispose();
            this.MemoryStream.Dispose();
        }
    }
}
