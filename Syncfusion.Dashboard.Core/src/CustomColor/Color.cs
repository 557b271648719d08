/*
 * Enumerations used for custom colouring: comparison conditions on measures, including range
 * forms; the column kinds involved; image source kinds; and the widget properties that can be
 * styled, such as fill, border, font and image.
 */
namespace Syncfusion.Dashboard.Core.CustomColor
{
    public enum CMeasureConditionType
    {
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqalTo,
        Equals,
        NotEquals,
        Between,
        NotBetween
    }

    public enum ColorColumnType
    {
        Measure,
        Dimension,
        DateTime,
        Expression
    }

    public enum ImageType
    {
        URL,
        Default,
        Embedded,
        Icon
    }

    public enum WidgetProperty
    {
        FillColor,
        BackgroundColor,
        PrimaryValueColor,
        BorderColor,
        TitleColor,
        Icon,
        Font,
        BorderType,
        BorderWidth,
        Image
    }
    
}
