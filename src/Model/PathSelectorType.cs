/*
 * Path selection modes: single file, multiple files, folder, or save file.
 */
namespace DevexpressGenericDialogs.Model
{
    public enum PathSelectorType { File, MultipleFiles, Folder, SaveFile}
}
