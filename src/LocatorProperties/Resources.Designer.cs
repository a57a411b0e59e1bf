namespace solrilin.locators.LocatorProperties {
    
    
    /// <summary>
    /// Typed access to the non-string entries of Resources.resx.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan =
            new global::System.Resources.ResourceManager("solrilin.locators.LocatorProperties.Resources", typeof(Resources).Assembly);
        
        internal static global::System.Drawing.Bitmap SolriLinLogo240x42 {
            get {
                return ((global::System.Drawing.Bitmap)(resourceMan.GetObject("SolriLinLogo240x42")));
            }
        }
    }
}
