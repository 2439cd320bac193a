/*
 * Reads a string resource by numeric id from the system's User32.dll, so captions come in the
 * language Windows provides. Any exception yields an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace DevexpressGenericDialogs.Helper;

public static class ResourceHelper
{
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int LoadString(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);

    [DllImport("kernel32")]
    private static extern IntPtr LoadLibrary(string lpFileName);

    [DllImport("kernel32")]
    private static extern bool FreeLibrary(IntPtr hModule);

    public static string GetLocalizedCaption(LocalizedCaption captionId, bool removeSpecialChars = false)
    {
        try
        {
            IntPtr hModule = LoadLibrary(Environment.SystemDirectory + @"\User32.dll");
            StringBuilder sb = new(255);
            // The LocalizedCaption value itself is passed as the resource id.
            LoadString(hModule, (uint)captionId, sb, sb.Capacity + 1);
            FreeLibrary(hModule);
            string returnString = sb.ToString();
            if (removeSpecialChars)
            {
                // Keeps only ASCII letters, digits, underscore and dot, so "&Yes" would become
                // "Yes" and accented letters are dropped as well.
                returnString = Regex.Replace(returnString, "[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
            }

            return returnString;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
