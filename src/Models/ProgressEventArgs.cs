using System;

namespace MisaZa.Models
{
    /// <summary>
    /// The progress of a download, a 0..1 fraction.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public double ProgressP { get; set; }
    }
}
