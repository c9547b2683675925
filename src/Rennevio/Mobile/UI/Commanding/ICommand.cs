/*
 * Contract for an action with no arguments, run by calling Execute.
 */
namespace Rennevio.Mobile.UI.Commanding
{
    public interface ICommand
    {
        void Execute();
    }
}
