/*
 * Holds license state in static fields shared by every instance. The static constructor loads it
 * from an embedded resource found in the loaded assemblies. SetLicenseKey replaces it from a
 * string, and RevokeLicense marks it revoked. The instance properties only read this shared state,
 * so revoking through one instance affects all of them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Quasalia.Licensing.Core;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal abstract class LicenseManagerBase
    {
        
        /// <summary>
        /// Once RevokeLicense sets this, no code here clears it.
        /// </summary>
        private static bool isLicenseRevoked;
        
        
        /// <summary>
        /// Stays the default-constructed AddinFactory when neither a resource nor a key supplies
        /// license text.
        /// </summary>
        private static AddinFactory license;
        
        
        static LicenseManagerBase()
        {
            Stream licenseStream = null;
            license = new AddinFactory();
            try
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                // Dynamic assemblies are filtered out because GetManifestResourceNames throws
                // NotSupportedException for them.
                foreach (Assembly assembly in assemblies.Where(IsNotDynamic))
                {
                    if ((assembly.IsDynamic == false))
                    {
                        // An assembly whose full name starts with any of these five prefixes is
                        // never searched.
                        if ((assembly.FullName.StartsWith(PageScope.CopyBuilder(6639)) == false))
                        {
                            if ((assembly.FullName.StartsWith(PageScope.CopyBuilder(6652)) == false))
                            {
                                if ((assembly.FullName.StartsWith(PageScope.CopyBuilder(6671)) == false))
                                {
                                    if ((assembly.FullName.StartsWith(PageScope.CopyBuilder(6706)) == false))
                                    {
                                        if ((assembly.FullName.StartsWith(PageScope.CopyBuilder(6751)) == false))
                                        {
                                            string resourceName = null;
                                            try
                                            {
                                                string[] resourceNames = assembly.GetManifestResourceNames();
                                                // SingleOrDefault throws when more than one resource
                                                // name matches. The empty catch then leaves
                                                // resourceName null, so that assembly counts as
                                                // having no license resource.
                                                resourceName = resourceNames.SingleOrDefault(IsLicenseResource);
                                            }
                                            catch
                                            {
                                            }

                                            if ((resourceName != null))
                                            {
                                                // Each matching assembly reassigns licenseStream, so
                                                // the stream from the last match in enumeration
                                                // order is the one loaded.
                                                licenseStream = assembly.GetManifestResourceStream(resourceName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // When no resource was found, the default license from above stays in place.
                if ((licenseStream != null))
                {
                    license = LicenseManagerBase.LoadLicense(licenseStream);
                }
            }
            catch (Exception ex)
            {
                // Because this runs in a static constructor, the exception surfaces as a
                // TypeInitializationException on first use of the type.
                throw new Exception(PageScope.CopyBuilder(6523), ex);
            }
            finally
            {
                if ((licenseStream != null))
                {
                    licenseStream.Close();
                    licenseStream.Dispose();
                }
            }
        }
        
       
        protected LicenseManagerBase()
        {}
        
        
        internal static void SetLicenseKey(string licenseKey)
        {
            // The license is reset before parsing. A null, empty or failing key therefore leaves
            // the default license, not the previous one.
            license = new AddinFactory();
            if (string.IsNullOrEmpty(licenseKey))
            {
                return;
            }

            try
            {
                license = new AddinFactory(licenseKey);
            }
            catch (Exception ex)
            {
                throw new Exception(PageScope.CopyBuilder(6523), ex);
            }
        }
        
        
        internal bool IsLicenseValid
        {
            get
            {
                // Always false after RevokeLicense, whatever license was loaded.
                return (LicenseManagerBase.license.CopyBuilder == true && LicenseManagerBase.isLicenseRevoked == false);
            }
        }
        
        
        internal bool LicenseFlag
        {
            get
            {
                return LicenseManagerBase.license.JoinControl;
            }
        }
        
        
        internal int LicenseNumber
        {
            get
            {
                return LicenseManagerBase.license.JoinControl;
            }
        }

        public LicenseType CurrentLicenseType
        {
            get
            {
                // Revocation takes precedence over the loaded license's own type.
                if ((LicenseManagerBase.isLicenseRevoked == true))
                {
                    return LicenseType.InvalidLicense;
                }

                return LicenseManagerBase.license.CopyBuilder;
            }
        }
        
        
        private static AddinFactory LoadLicense(Stream stream)
        {
            // Reads the whole resource as text and builds the license from it. Disposing the
            // reader also disposes the stream.
            using (StreamReader reader = new StreamReader(stream))
            {
                string licenseText = reader.ReadToEnd();
                return new AddinFactory(licenseText);
            }
        }
        
        
        internal void RevokeLicense()
        {
            LicenseManagerBase.isLicenseRevoked = true;
        }
        
       
        private static bool IsNotDynamic(Assembly assembly)
        {
            return (assembly.IsDynamic == false);
        }
    
        private static bool IsLicenseResource(string resourceName)
        {
            // The name is upper-cased with the invariant culture, so the match ignores case as
            // long as the marker string is upper-case.
            return (resourceName.ToUpper(CultureInfo.InvariantCulture).Contains(PageScope.CopyBuilder(6600)) == true);
        }
    }
}
