namespace HtmlExport
{
    /// <summary>
    ///     Состояние лицензии. The enum sits in HtmlExport because both PresentationConverter (which
    ///     imports HtmlExport) and HtmlSlideExporter (which lives there) name it unqualified.
    /// </summary>
    internal enum LicenseStatus
    {
        NotActivated,
        FreeTrial,
        Invalid,
        Expired,
        Trial,
        Professional
    }
}
