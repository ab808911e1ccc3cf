/*
 * Parameterless callback raised when a weather download has finished.
 */
namespace GuideLibrary.Weather
{
    public delegate void DownloadComplete();
}
