/*
 * Pairs a current value with an alias; both strings start null.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public class Separators
    {
        public string AliasValue { get; set; }

        public string CurrentValue { get; set; }
    }
}
