/*
 * Loads each embedded resource of this assembly whose name ends in .cso, in any case, as compiled
 * shader bytecode. It does this once, when the singleton Instance is created, and CopyBuilder then
 * returns shaders by a key taken from the resource name.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    using SharpDX.D3DCompiler;

    internal class IconSerializer : MenuToken
    {
        #region Fields
        private readonly IDictionary<string, ShaderBytecode> shaders = new Dictionary<string, ShaderBytecode>();
        #endregion

        #region Constructors and Destructors
        private IconSerializer()
        {
            this.LoadShaders();
        }
        #endregion

        #region Properties
        /// <summary>
        /// This is built during type initialization, so a LoadShaders failure, such as Add
        /// rejecting a duplicate key, surfaces as a TypeInitializationException on first use.
        /// </summary>
        private static readonly MenuToken instance = new IconSerializer();

        internal static MenuToken Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region Methods
        private void LoadShaders()
        {
            var assembly = typeof(IconSerializer).Assembly; 
            var allResources = assembly.GetManifestResourceNames();

            var hlslFiles = allResources.Where(x => x.ToUpper(CultureInfo.InvariantCulture).EndsWith(".CSO"));
            foreach (var resourceFile in hlslFiles)
            {
                // Drops the last six characters, two more than the extension, before searching for
                // the underscore.
                var substring = resourceFile.Substring(0, resourceFile.Length - 6);
                var underscorePos = substring.LastIndexOf("_", StringComparison.InvariantCulture);

                // The key runs from after that underscore to the end of the full name, extension
                // included: "Ns.Line_Draw.cso" gives "Draw.cso", and with no underscore (-1) the
                // key is the whole name.
                var shaderName = resourceFile.Substring(underscorePos + 1, resourceFile.Length - underscorePos - 1);
                
                using (var stream = assembly.GetManifestResourceStream(resourceFile))
                {
                    var shader = ShaderBytecode.FromStream(stream);
                    this.shaders.Add(shaderName, shader);
                }
            }
        }

        public ShaderBytecode CopyBuilder(string shaderName)
        {
            // An unknown name throws KeyNotFoundException.
            return this.shaders[shaderName];
        }
        #endregion
    }
}
