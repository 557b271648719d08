/*
 * Identified, named item; Clone can optionally assign a fresh Id.
 */
namespace Syncfusion.Dashboard.Core
{
    public interface IItem
    {
        string Id { get; set; }

        string Name { get; set; }

        IItem Clone(bool newId = false);
    }
}
