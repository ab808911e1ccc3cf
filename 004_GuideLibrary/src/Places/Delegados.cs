/*
 * Parameterless callbacks signalling that a place details download or a search download finished.
 */
namespace GuideLibrary.Places
{
    public delegate void DetailsDownloadComplete();
    public delegate void SearchDownloadComplete();
}
