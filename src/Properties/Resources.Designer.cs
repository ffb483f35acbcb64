namespace Renrodex.Licensing.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("RenroDex.Licensing.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string AppActUtil { get { return ResourceManager.GetString(@"AppActUtil"); } }
        internal static string AppActError { get { return ResourceManager.GetString(@"AppActError"); } }
        internal static string ProductField { get { return ResourceManager.GetString(@"ProductField"); } }
        internal static string VersionField { get { return ResourceManager.GetString(@"VersionField"); } }
        internal static string KeyField { get { return ResourceManager.GetString(@"KeyField"); } }
        internal static string ModuleField { get { return ResourceManager.GetString(@"ModuleField"); } }
        internal static string ErrorField { get { return ResourceManager.GetString(@"ErrorField"); } }
        internal static string FileField { get { return ResourceManager.GetString(@"FileField"); } }
        internal static string ShowDetails { get { return ResourceManager.GetString(@"ShowDetails"); } }
        internal static string HideDetails { get { return ResourceManager.GetString(@"HideDetails"); } }
    }
}
