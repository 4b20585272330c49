namespace AudioSpy.Properties
{
    /// <summary>
    /// A strongly typed resource class for looking up the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AudioSpy.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add"); }
        }

        internal static System.Drawing.Bitmap buy
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("buy"); }
        }

        internal static System.Drawing.Bitmap delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete"); }
        }

        internal static System.Drawing.Bitmap down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("down"); }
        }

        internal static System.Drawing.Bitmap refresh
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("refresh"); }
        }

        internal static System.Drawing.Bitmap sound1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("sound1"); }
        }

        internal static System.Drawing.Bitmap up
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("up"); }
        }

        internal static System.Drawing.Bitmap upgrade
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("upgrade"); }
        }

        internal static System.Drawing.Bitmap view
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("view"); }
        }
    }
}
