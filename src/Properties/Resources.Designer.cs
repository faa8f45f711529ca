namespace ZaltaTo.Properties
{
    /// <summary>
    /// Acesso tipado aos recursos de Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("ZaltaTo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap preferences_edit1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("preferences_edit1"); }
        }

        internal static global::System.Drawing.Bitmap save_24
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save_24"); }
        }

        internal static global::System.Drawing.Bitmap cancel_24
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel_24"); }
        }
    }
}
