/*
 * Contract that maps an animation progress value to an eased value.
 */
namespace Rennevio.Mobile.UI.Easings
{
    public interface IEasingFunction
    {
        float EasedValue(float actualValue);
    }
}
