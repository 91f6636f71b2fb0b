// Stand-in for the shared library's common types (Thorlabs.WPF.SharedLibrary.Common) that the
// plug-ins use: a collection with range edits, the laser state, and a zip reader.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Thorlabs.WPF.SharedLibrary.Common
{
    /// <summary>Range edits raise one Reset notification.</summary>
    public class MyObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            InsertRange(Count, items);
        }

        public void InsertRange(int index, IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in items.ToList())
                Items.Insert(index++, item);
            RaiseReset();
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in items.ToList())
                Items.Remove(item);
            RaiseReset();
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public enum DeviceStatus
    {
        Disabled,
        Enabling,
        Enabled
    }

    /// <summary>A zip file's entries, read through System.IO.Compression.</summary>
    public class ZipArchive : System.IDisposable
    {
        private readonly System.IO.Compression.ZipArchive archive;

        private ZipArchive(System.IO.Compression.ZipArchive archive)
        {
            this.archive = archive;
        }

        public static ZipArchive OpenOnFile(string path, FileMode mode, FileAccess access, FileShare share, bool streaming)
        {
            var stream = new FileStream(path, mode, access, share);
            var zipMode = access == FileAccess.Read ? System.IO.Compression.ZipArchiveMode.Read : System.IO.Compression.ZipArchiveMode.Update;
            return new ZipArchive(new System.IO.Compression.ZipArchive(stream, zipMode));
        }

        public void Dispose()
        {
            archive.Dispose();
        }

        /// <summary>The entry with this path, or with this name in any folder.</summary>
        public ZipFileInfo GetFile(string name)
        {
            var entry = archive.GetEntry(name) ?? archive.Entries.FirstOrDefault(e => string.Equals(e.Name, name, System.StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                throw new FileNotFoundException(name);
            return new ZipFileInfo(entry);
        }

        public class ZipFileInfo
        {
            private readonly System.IO.Compression.ZipArchiveEntry entry;

            internal ZipFileInfo(System.IO.Compression.ZipArchiveEntry entry)
            {
                this.entry = entry;
            }

            public bool FolderFlag
            {
                get { return entry.FullName.EndsWith("/"); }
            }

            public Stream GetStream(FileMode mode, FileAccess access)
            {
                return entry.Open();
            }
        }
    }
}
