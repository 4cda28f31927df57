//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx, written by hand in the shape
// ResXFileCodeGenerator produces (the generator does not run in this build).
//------------------------------------------------------------------------------

namespace SYDENOR.SmartSPC.Properties
{
    using System;
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("SYDENOR.SmartSPC.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups
        /// using this strongly typed resource class.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap folder_closed
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder_closed", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico_data
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico_data", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico_setting
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico_setting", resourceCulture); }
        }
    }
}
