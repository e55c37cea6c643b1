// Stand-in for Microsoft-WindowsAPICodePack (Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog): the folder
// picker that the views open; the stand-in shows nothing and answers as if the user cancelled, so FileName stays empty.
using System;
using System.Windows;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog : IDisposable
    {
        public string Title { get; set; }

        public bool IsFolderPicker { get; set; }

        public string FileName { get; private set; } = string.Empty;

        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            return CommonFileDialogResult.Cancel;
        }

        public void Dispose()
        {
        }
    }
}
