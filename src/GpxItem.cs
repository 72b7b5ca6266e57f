/*
 * Base class whose ListItem returns placeholder text unless a subclass overrides it.
 */
namespace GpxEditor
{
    /// <summary>
    /// ウエイポイント、ルート、トラックの共通項
    /// </summary>
    public class GpxItem
    {
        virtual public string ListItem()
        {
            return "No override!";
        }
    }
}
