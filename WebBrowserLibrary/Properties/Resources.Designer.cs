namespace WebBrowserLibrary.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("WebBrowserLibrary.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string STR_APPNAME
        {
            get { return ResourceManager.GetString("STR_APPNAME"); }
        }
    }
}
