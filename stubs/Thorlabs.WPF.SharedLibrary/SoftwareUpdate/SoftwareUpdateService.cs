// Stand-in for the shared library's software update (Thorlabs.WPF.SharedLibrary.SoftwareUpdate).
// The app setting SoftwareUpdateUri names a text document (a file or a server on this machine):
// its first line is the latest version, its second the installer's address, relative to the
// document. With no setting there is no update.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace Thorlabs.WPF.SharedLibrary.SoftwareUpdate
{
    public class SoftwareUpdateService
    {
        private Uri downloadUri;

        public string CurVersion
        {
            get { return ThorlabsProduct.RunningVersion; }
        }

        public string LatestVersion { get; private set; }

        public bool IsUpdateAvailable()
        {
            var source = ThorlabsProduct.GetAppSetting("SoftwareUpdateUri");
            if (source == null)
                return false;
            string[] lines;
            using (var client = new WebClient())
                lines = client.DownloadString(source).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            LatestVersion = lines[0].Trim();
            downloadUri = lines.Length > 1 ? new Uri(new Uri(source), lines[1].Trim()) : null;
            return new Version(LatestVersion) > new Version(CurVersion);
        }

        /// <summary>Downloads the installer to the temp folder and starts it.</summary>
        public void DownloadUpdate()
        {
            if (downloadUri == null)
                IsUpdateAvailable();
            if (downloadUri == null)
                return;
            var file = Path.Combine(Path.GetTempPath(), Path.GetFileName(downloadUri.LocalPath));
            using (var client = new WebClient())
                client.DownloadFile(downloadUri, file);
            Process.Start(file);
        }
    }
}
