/*
 * How negative numbers display: default, bracketed without a sign, or with a trailing sign.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    public enum NegativeValueFormat
    {
        Default,

        NoNegativeSignWithBracket,

        NegativeSignInSuffix
    }
}
