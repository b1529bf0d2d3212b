using System;

namespace MisaZa.Models
{
    /// <summary>
    /// The end of a download: whether the file was saved.
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved { get; set; }
    }
}
