/*
 * Same members as UserFilterMode but a separate type; Manual is 0.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum UserFilterSelectionMode
    {
        Manual,
        Auto
    }
}
