using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Quasalia.Controls.ValvoLor.Context.D3D10
{
    /// <summary>
    /// Declared with the loader so the native library can be forced into the process before any
    /// import that depends on it is first called.
    /// </summary>
    internal static class NativeDllLoader
    {
        /// <summary>
        ///     This function MUST be declared somewhere or will get a MissingMethodException when trying to call it
        /// </summary>
        /// <param name="dllToLoad"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        internal static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        ///     Extracts a native DLL from an embedded resource to the destination path and loads it
        /// </summary>
        /// <param name="asm"></param>
        /// <param name="resourceString"></param>
        /// <param name="destinationPath"></param>
        internal static void LoadDllFromResource(Assembly asm, string resourceString, string destinationPath)
        {
            // Every failure, including IO and access errors, is swallowed, so callers get no
            // signal that the library did not load.
            try
            {
                // An existing file at the destination is reused as is and never overwritten, so a
                // stale copy stays in place until it is deleted.
                if (!File.Exists(destinationPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                    // Produce our binary by converting the resource into a byte buffer
                    using (var manifestStream = asm.GetManifestResourceStream(resourceString))
                    {
                        // Nothing is written when the resource name does not resolve; the
                        // exception is swallowed by the catch below.
                        if (manifestStream == null) throw new ArgumentNullException("The manifest resource stream " + resourceString + " was not found");
                        using (var sr = new BinaryReader(manifestStream))
                        {
                            // The whole resource is read into memory in one call, so resources of
                            // 2 GB or more would overflow the int cast.
                            var bytes = sr.ReadBytes((int)manifestStream.Length);
                            File.WriteAllBytes(destinationPath, bytes);
                        }
                    }
                }

                // Force native code to be loaded
                if (File.Exists(destinationPath)) LoadLibrary(destinationPath);
            }
            catch (Exception)
            {
            }
        }
    }
}
