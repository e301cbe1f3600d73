/*
 * Lets a fragment take over back presses, so ShareActivity skips its own handling.
 */
namespace NordeRo.GlobalBooker.Interfaces
{
    public interface IBackButton
    {
        void OnBackButtonClick();
    }
}
