/*
 * Two identical patterns that accept only ASCII letters, digits and underscore, plus a control
 * character constant.
 */
namespace Syncfusion.Dashboard.Core.DataSources.Expression
{
    public static class ExpressionConstants
    {
        public const string PatterForSsasColumnCategorization = "^[a-zA-Z0-9_]+$";

        public const string PatternForColumnCategorization = "^[a-zA-Z0-9_]+$";

        public const char UniqueKey = '\x7F';
    }
}
