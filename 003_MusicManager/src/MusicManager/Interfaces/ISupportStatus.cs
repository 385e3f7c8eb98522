/*
 * Contract for objects exposing a status text and progress measured against a maximum.
 */
namespace MusicManager.Interfaces
{
    public interface ISupportStatus
    {
        string StatusText { get; set; }
        double MaximumProgress { get; set; }
        double CurrentProgress { get; set; }
    }
}
