/*
 * Builds a zip archive in memory for an error report and writes it to a file under the temp
 * folder. Callers set ArchivePassword first if they want one, add entries with the two Put
 * methods, call CloseAndSaveArchive once, then Dispose. A file that fails to read does not throw.
 * Its error collects in Log, which is stored as a Log.txt entry when the archive is closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Ionic.Zip;
using Ionic.Zlib;

namespace DevexpressGenericDialogs.Helper;

public class ArchiveHelper : IDisposable
{
    private string archivePassword;

    public string ArchivePassword
    {
        get => archivePassword;
        set
        {
            // Entries put after this take the password and AES-256; setting null keeps both.
            archivePassword = value;
            if (value != null)
            {
                Archive.Password = value;
                Archive.Encryption = EncryptionAlgorithm.WinZipAes256;
            }
        }
    }

    private MemoryStream MemoryStream { get; set; }

    private ZipOutputStream Archive { get; set; }

    private string ApplicationName { get; set; }

    private string Log { get; set; }

    static ArchiveHelper()
    {
        // DotNetZip writes entry names in IBM437, which .NET has only once the code-page encodings
        // are registered.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    public ArchiveHelper(string applicationName)
    {
        ApplicationName = applicationName;
        MemoryStream = new();
        Archive = new(MemoryStream)
        {
            CompressionLevel = CompressionLevel.BestCompression, EnableZip64 = Zip64Option.AsNecessary, Comment = "Application Error Report"
        };
    }

    public void PutTextfileInArchive(string text, string filename, string additionalDirectorys = null)
    {
        // Null, empty or whitespace text adds no entry. Otherwise the entry is filename plus
        // ".txt", placed under additionalDirectorys when one is given, so ("x", "Stack", "Logs")
        // gives Logs\Stack.txt on Windows.
        if (!string.IsNullOrWhiteSpace(text))
        {
            Archive.PutNextEntry(!string.IsNullOrWhiteSpace(additionalDirectorys)
                ? Path.Combine(additionalDirectorys, filename + ".txt")
                : (filename + ".txt"));
            MemoryStream tmpMemoryStream = new();
            using (StreamWriter tw = new(tmpMemoryStream))
            {
                tw.Write(text);
                // Flush pushes the writer's buffered characters into the temporary stream before
                // its bytes are copied.
                tw.Flush();
                byte[] data = tmpMemoryStream.ToArray();
                Archive.Write(data, 0, data.Length);
            }
            tmpMemoryStream.Dispose();
        }
    }

    public void PutFileInArchive(string completeFilePath, string divergentFileName=null)
    {
        try
        {
            // The file is read before the entry is opened, so a failed read leaves no empty entry
            // behind.
            byte[] data = File.ReadAllBytes(completeFilePath);
            Archive.PutNextEntry(divergentFileName ?? Path.GetFileName(completeFilePath));
            Archive.Write(data, 0, data.Length);
        }
        catch (Exception e)
        {
            Log += $"Error adding file {completeFilePath} :{e.Message}";
        }
    }

    public string CloseAndSaveArchive(bool openFolderAfter, string customFileName = null)
    {
        if (Log != null)
        {
            PutTextfileInArchive(Log, "Log");
        }
        // Closing writes the zip's closing records into MemoryStream, so it must come before the
        // buffer is copied out.
        Archive.Close();
        string fileName = customFileName ?? $"CrashReport_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.zip";
        // The file goes to a temp subfolder named after the application, or CrashReport when no
        // name was given. Default file names carry a timestamp down to the second.
        string tempPath = Path.Combine(Path.GetTempPath(), ApplicationName ?? "CrashReport");
        if (!Directory.Exists(tempPath))
        {
            Directory.CreateDirectory(tempPath);
        }
        string path = Path.Combine(tempPath, fileName);
        File.WriteAllBytes(path, MemoryStream.ToArray());
        if (openFolderAfter)
        {
            Process.Start(new ProcessStartInfo(tempPath) { UseShellExecute = true });
        }
        return path;
    }

    public void Dispose()
    {
        Archive.Dispose();
        MemoryStream.Dispose();
    }
}
