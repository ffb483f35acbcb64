namespace RenroDex.Licensing.Providers.Certificate.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Text
    {
        private static readonly global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("RenroDex.Licensing.Providers.Certificate.Resources.Text", typeof(Text).Assembly);

        internal static string BrowseDialogTitle { get { return resourceMan.GetString(@"BrowseDialogTitle"); } }
        internal static string BrowseDialogFilter { get { return resourceMan.GetString(@"BrowseDialogFilter"); } }
        internal static string UniqueID { get { return resourceMan.GetString(@"UniqueID"); } }
        internal static string ActiveFile { get { return resourceMan.GetString(@"ActiveFile"); } }
        internal static string LicenseFiles { get { return resourceMan.GetString(@"LicenseFiles"); } }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages
    {
        private static readonly global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("RenroDex.Licensing.Providers.Certificate.Resources.Messages", typeof(Messages).Assembly);

        internal static string MessageApplLMFLibraryCorrupted { get { return resourceMan.GetString(@"MessageApplLMFLibraryCorrupted"); } }
        internal static string MessageSCXLMFLibraryCorrupted { get { return resourceMan.GetString(@"MessageSCXLMFLibraryCorrupted"); } }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Keys
    {
        private static readonly global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("RenroDex.Licensing.Providers.Certificate.Resources.Keys", typeof(Keys).Assembly);

        internal static string Permanent { get { return resourceMan.GetString(@"Permanent"); } }
    }
}
