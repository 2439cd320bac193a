/*
 * Tests two archive builders, ArchiveHelper from the Model namespace and the one in the Helper
 * namespace, by writing crash-report zips and reading them back with Ionic.Zip. Each test builds
 * an archive for its own application name, adds text and files, calls CloseAndSaveArchive, then
 * checks the saved zip's entries, comment and encryption. Archives are saved in a folder under the
 * temp path named after that application name, and Dispose deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using DevexpressGenericDialogs.Model;
using Ionic.Zip;
using Xunit;
using HelperArchiveHelper = DevexpressGenericDialogs.Helper.ArchiveHelper;

namespace DevexpressGenericDialogs.Tests;

public class ArchiveHelperTests : IDisposable
{
    /// <summary>
    /// A new GUID for each instance gives every test its own output folder, since xUnit creates a
    /// new instance for each test.
    /// </summary>
    private readonly string applicationName = "ArchiveHelperTests_" + Guid.NewGuid().ToString("N");
    private readonly string folder;

    public ArchiveHelperTests()
    {
        folder = Path.Combine(Path.GetTempPath(), applicationName);
    }

    public void Dispose()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Extracts an entry into memory and decodes it as UTF-8; when a password is given it uses
    /// ExtractWithPassword, which the encrypted entries need.
    /// </summary>
    private static string Read(ZipEntry entry, string password = null)
    {
        using MemoryStream stream = new();
        if (password == null)
        {
            entry.Extract(stream);
        }
        else
        {
            entry.ExtractWithPassword(stream, password);
        }
        return System.Text.Encoding.UTF8.GetString(stream.ToArray());
    }

    [Fact]
    public void CrashReportHoldsTextFilesAndNotesUnreadableFilesInLog()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        File.WriteAllText(file, "log file");
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".missing");
        string path;
        // The archive's using declaration is scoped to the try block, so the archive is disposed
        // before the finally deletes the source log file.
        try
        {
            using ArchiveHelper archive = new(applicationName);
            archive.PutTextfileInArchive("boom", "Exception");
            // Content that is only whitespace is skipped, so no Blank.txt appears in the zip.
            archive.PutTextfileInArchive("  ", "Blank");
            // The third argument puts the entry in that subfolder, which is read back as
            // Data/Extra.txt.
            archive.PutTextfileInArchive("nested", "Extra", "Data");
            archive.PutFileInArchive(file);
            // Adding a file that does not exist must not throw; the failure is written to a
            // Log.txt entry instead.
            archive.PutFileInArchive(missing);
            path = archive.CloseAndSaveArchive(false, "report.zip");
        }
        finally
        {
            File.Delete(file);
        }

        Assert.Equal(Path.Combine(folder, "report.zip"), path);
        using ZipFile zip = ZipFile.Read(path);
        Assert.Equal("Application Error Report", zip.Comment);
        Assert.Equal("boom", Read(zip["Exception.txt"]));
        Assert.Equal("nested", Read(zip["Data/Extra.txt"]));
        Assert.Equal("log file", Read(zip[Path.GetFileName(file)]));
        Assert.Null(zip["Blank.txt"]);
        Assert.StartsWith("Error adding file " + missing + " :", Read(zip["Log.txt"]));
    }

    [Fact]
    public void ArchivePasswordEncryptsTheEntries()
    {
        string path;
        using (ArchiveHelper archive = new(applicationName) { ArchivePassword = "secret" })
        {
            archive.PutTextfileInArchive("boom", "Exception");
            path = archive.CloseAndSaveArchive(false);
        }

        // With no file name given, the archive is named CrashReport_ followed by the save time as
        // year-month-day_hour-minute-second.
        Assert.Matches(@"CrashReport_\d{4}-\d{2}-\d{2}_\d{2}-\d{2}-\d{2}\.zip$", path);
        using ZipFile zip = ZipFile.Read(path);
        // Single asserts that there is exactly one entry, so no Log.txt is added when nothing
        // fails.
        ZipEntry entry = zip.Single();
        Assert.Equal(EncryptionAlgorithm.WinZipAes256, entry.Encryption);
        Assert.ThrowsAny<ZipException>(() => Read(entry));
        Assert.Equal("boom", Read(entry, "secret"));
    }

    [Fact]
    public void HelperArchiveEncryptsOnceAPasswordIsSetAndNamesItsNoteLogTxt()
    {
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".missing");
        string path;
        using (HelperArchiveHelper archive = new(applicationName) { ArchivePassword = "s3cret" })
        {
            archive.PutTextfileInArchive("boom", "Exception");
            archive.PutFileInArchive(missing);
            path = archive.CloseAndSaveArchive(false, "r.zip");
        }

        using ZipFile zip = ZipFile.Read(path);
        Assert.Equal(EncryptionAlgorithm.WinZipAes256, zip["Exception.txt"].Encryption);
        Assert.ThrowsAny<ZipException>(() => Read(zip["Exception.txt"]));
        Assert.Equal("boom", Read(zip["Exception.txt"], "s3cret"));
        // Log.txt also needs the password, so it is encrypted along with the other entries.
        Assert.StartsWith("Error adding file " + missing + " :", Read(zip["Log.txt"], "s3cret"));
    }
}
