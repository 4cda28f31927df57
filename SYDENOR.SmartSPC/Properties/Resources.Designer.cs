//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx, written by hand in the shape
// ResXFileCodeGenerator produces (the generator does not run in this build).
//------------------------------------------------------------------------------

namespace SYDENOR.SmartSPC.Properties
{
    using System;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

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

        internal static System.Drawing.Bitmap folder_closed
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder_closed"); }
        }

        internal static System.Drawing.Bitmap ico_data
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico_data"); }
        }

        internal static System.Drawing.Bitmap ico_setting
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico_setting"); }
        }
    }
}
