/*
 * Declares an empty public class with no members or behavior.
 */
namespace Dashboard.Core.Base.XmlRepository
{
    public class Class1
    {
    }
}
