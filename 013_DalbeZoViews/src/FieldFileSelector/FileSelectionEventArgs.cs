/*
 * Event data that carries a list of string and unsigned integer pairs; the constructor keeps the
 * caller's list reference as it is.
 */
using System;
using System.Collections.Generic;

namespace DalbeZo.Views.FieldFileSelector
{
    #region FileSelectionEventArgs class

    public class FileSelectionEventArgs : EventArgs
    {
        public List<(string, uint)> SelectedFiles;

        public FileSelectionEventArgs(List<(string, uint)> selectedFiles) => SelectedFiles = selectedFiles;

    }
    #endregion
}
