/*
 * An empty marker interface; it declares no members.
 */
namespace Assets.Scripts.Gui
{
    public interface IGui
    {
    }
}
