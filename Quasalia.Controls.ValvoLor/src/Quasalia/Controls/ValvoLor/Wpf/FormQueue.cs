using System;
using System.Reflection;
using SharpDX.D3DCompiler;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;


namespace Quasalia.Controls.ValvoLor.Wpf
{
    // <summary>    
    // Loads the compiled shaders embedded in the assembly as resources and caches them into a library. Pass
    // the name of the shader to extract a compiled .cso object in-memory
    // </summary>
    internal class FormQueue : NodeTable
    {
        /// <summary>
        /// A single shared instance created with the type. All shader bytecode is loaded once per
        /// process.
        /// </summary>
        private static readonly NodeTable uriInstance = new FormQueue();
        internal static NodeTable b_
        {
            get { return uriInstance; }
        }

        /// <summary>
        /// Keyed by the resource file name without its namespace prefix. Two resources with the
        /// same file name make Add throw while loading.
        /// </summary>
        private readonly IDictionary<string, ShaderBytecode> fd = new Dictionary<string, ShaderBytecode>();

        private FormQueue()
        {
            // Finds the resources in the assembly which end in CSO. These are the compiled shader data
            // and creates a map between the resource-name and the shader bytestream.
            SelectClient();
        }

        private void SelectClient()
        {
            Assembly assembly = typeof(FormQueue).Assembly;

            string[] resourceNames = assembly.GetManifestResourceNames();
            IEnumerable<string> shaders = resourceNames.Where(SelectClient);

            foreach (string text in shaders)
            {
                // The last dot before the extension is found by ignoring the last six characters.
                // Everything after that dot is the key.
                int lasttemp0 = text.Substring(0, text.Length - 6).LastIndexOf(".", StringComparison.InvariantCulture);
                string shaderName = text.Substring(lasttemp0 + 1, text.Length - lasttemp0 - 1);
                
                using (Stream stream = assembly.GetManifestResourceStream(text))
                {
                    ShaderBytecode shaderBytecode = ShaderBytecode.FromStream(stream);
                    fd.Add(shaderName, shaderBytecode);
                }
            }
        }

        public ShaderBytecode ViewReference(string uriInstance)
        {
            // The indexer throws KeyNotFoundException for a name that was not loaded. It never
            // returns null.
            return fd[uriInstance];
        }

        private static bool SelectClient(string uriInstance)
        {
            return uriInstance.ToUpper(CultureInfo.InvariantCulture).EndsWith(".CSO", StringComparison.Ordinal);
        }
    }
}
