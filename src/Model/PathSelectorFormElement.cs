/*
 * Wraps a DevExpress ButtonEdit whose search button opens a file, multiple-file, folder or save
 * dialog, chosen by PathSelectorType. The constructor creates only the dialog that type needs. It
 * also adds one EditValueChanged handler that keeps Path, or Paths for multiple files, in step
 * with the editor text. Reading FrameworkElement builds a search button whose click fills the
 * dialog from ElementDescription and Path, shows it, and writes the choice into the editor text.
 * It then puts the text, the editability setting and that single button on the editor.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Microsoft.Win32;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;

namespace DevexpressGenericDialogs.Model
{
    public class PathSelectorFormElement : IDialogFormElement
    {
        private FrameworkElement _frameworkElement;
        /// <summary>
        /// Set once to a new Guid in the constructor; it has no setter.
        /// </summary>
        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        public bool IsFlowBreak { get; set; } = false;
        public ButtonEdit ButtonEdit { get; set; }
        /// <summary>
        /// Holds the chosen path. It is also the starting file name or folder when a dialog opens.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Only the MultipleFiles handler fills this, by splitting the editor text on ';'.
        /// </summary>
        public string[] Paths { get; set; }
        public bool? PathIsTextEditable { get; set; }
        public OpenFileDialog OpenFileDialog { get; set; }
        public SaveFileDialog SaveFileDialog { get; set; }
        public FolderBrowserDialog FolderBrowserDialog { get; set; }
        public PathSelectorType PathSelectorType { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                // A new button and click handler are made on each read. The collection assigned
                // below replaces the editor's buttons, so repeated reads leave one search button,
                // not a growing row.
                ButtonInfo buttonInfo = new ButtonInfo { GlyphKind = GlyphKind.Search};
                
                buttonInfo.Click += (sender, args) =>
                {
                    switch (this.PathSelectorType)
                    {
                        case PathSelectorType.File:
                            // Uses the dialog made in the constructor for this type; another
                            // selector type would find it null. Title and file name are taken
                            // from the element at each click, as they are set after construction.
                            OpenFileDialog.Title = ElementDescription;
                            OpenFileDialog.FileName = Path;
                            // The WPF OpenFileDialog returns bool?, so only an explicit true
                            // counts. Cancelling leaves Path and the text unchanged.
                            if (OpenFileDialog.ShowDialog() == true)
                            {
                                ButtonEdit.Text = OpenFileDialog.FileName;
                                this.Path = ButtonEdit.Text;
                            }
                            break;
                        // The selected names are joined with ';' into the editor text; for
                        // example, a.txt and b.txt become "a.txt;b.txt". Unlike File, this case
                        // does not set the title.
                        case PathSelectorType.MultipleFiles:
                            OpenFileDialog.FileName = Path;
                            if (OpenFileDialog.ShowDialog() == true)
                            {
                                string[] selectedFiles = OpenFileDialog.FileNames;
                                ButtonEdit.Text = string.Join(";", selectedFiles);
                                // Path also gets the joined string, while the handler added in the
                                // constructor for this type fills Paths, not Path.
                                this.Path = ButtonEdit.Text;
                            }
                            break;
                        // Folder and SaveFile use Windows Forms dialogs, whose ShowDialog returns
                        // a DialogResult, so success is checked against OK. These cases write only
                        // the editor text and leave Path to the handler added in the constructor.
                        case PathSelectorType.Folder:
                            FolderBrowserDialog.Description = ElementDescription;
                            FolderBrowserDialog.SelectedPath = Path;
                            if (FolderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                ButtonEdit.Text = FolderBrowserDialog.SelectedPath;
                            }
                            break;
                        case PathSelectorType.SaveFile:
                            SaveFileDialog.Title = ElementDescription;
                            SaveFileDialog.FileName = Path;
                            if (SaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                ButtonEdit.Text = SaveFileDialog.FileName;
                            }
                            break;
                        default:
                            // This is reached only for a PathSelectorType value not handled above.
                            // It throws from the click handler, not from the getter.
                            throw new ArgumentOutOfRangeException();
                    }
                };
                ButtonEdit.IsTextEditable = true;
                ButtonEdit.AllowDefaultButton = false;
                ButtonEdit.Text = Path;
                ButtonEdit.IsTextEditable = PathIsTextEditable;
                ButtonEdit.Buttons = new ButtonInfoCollection() {buttonInfo};
                _frameworkElement = ButtonEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            ButtonEdit?.Focus();
        }

        /// <summary>
        /// Each listed type gets one dialog and one EditValueChanged handler. A type not in this
        /// switch gets neither, and clicking its button then throws ArgumentOutOfRangeException.
        /// </summary>
        public PathSelectorFormElement(PathSelectorType selectorType)
        {
            this.PathSelectorType = selectorType;
            ElementId = Guid.NewGuid();

            ButtonEdit = new ButtonEdit();

            switch (this.PathSelectorType)
            {
                case PathSelectorType.File:
                    // ElementDescription and Path are still unset at construction; each click
                    // applies them to the dialog before it opens.
                    OpenFileDialog = new OpenFileDialog() {Title = ElementDescription, FileName = Path};
                    ButtonEdit.EditValueChanged +=
                        (sender, args) => { this.Path = args.NewValue as string; };
                    break;
                case PathSelectorType.Folder:
                    FolderBrowserDialog = new FolderBrowserDialog() {Description = ElementDescription, SelectedPath = Path};
                    ButtonEdit.EditValueChanged +=
                        (sender, args) => { this.Path = args.NewValue as string; };
                    break;
                case PathSelectorType.MultipleFiles:
                    // Multiselect lets the dialog return several names in FileNames.
                    OpenFileDialog = new OpenFileDialog() {Multiselect = true, FileName = Path};
                    ButtonEdit.EditValueChanged +=
                        (sender, args) => { this.Paths = (args.NewValue as string)?.Split(';'); };
                    break;
                case PathSelectorType.SaveFile:
                    SaveFileDialog = new SaveFileDialog() { Title = ElementDescription, FileName = Path };
                    ButtonEdit.EditValueChanged +=
                        (sender, args) => { this.Path = args.NewValue as string; };
                    break;
            }
        }
    }
}
