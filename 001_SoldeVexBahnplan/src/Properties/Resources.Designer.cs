namespace SoldeVex.Bahnplan.Properties;


/// <summary>
///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
/// </summary>
// Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
// -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
// Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
// mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources
{
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    /// <summary>
    ///   Gibt die vom System.Resources.ResourceManager in dieser Klasse zwischengespeicherte, Instanz zurück.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager
        ResourceManager
    {
        get
        {
            if (ReferenceEquals(resourceMan, null))
            {
                var temp = new global::System.Resources.ResourceManager("SoldeVex.Bahnplan.Properties.Resources",
                    typeof(Resources).Assembly);
                resourceMan = temp;
            }

            return resourceMan;
        }
    }

    /// <summary>
    ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
    ///   Ressourcenlookups, die diese stark typisierte Ressourcenklasse verwenden.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz =>
        (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz100cm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz100cm", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz10cm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz10cm", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz18cm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz18cm", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz1cm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz1cm", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz25cm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz25cm", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplAnsichtGitternetz50cm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplAnsichtGitternetz50cm", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplFileOpen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplFileOpen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplGleisAnschliessen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplGleisAnschliessen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplGleisAustauschen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplGleisAustauschen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplGleiseAnzeigen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplGleiseAnzeigen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplGleisEinfuegen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplGleisEinfuegen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplGleisErsetzen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplGleisErsetzen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplGleisnummernVerschieben => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplGleisnummernVerschieben", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplNeuBerechnen => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplNeuBerechnen", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap BplPrintSetup => (global::System.Drawing.Bitmap)ResourceManager.GetObject("BplPrintSetup", resourceCulture);

    /// <summary>
    ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap EditDelete => (global::System.Drawing.Bitmap)ResourceManager.GetObject("EditDelete", resourceCulture);
}
