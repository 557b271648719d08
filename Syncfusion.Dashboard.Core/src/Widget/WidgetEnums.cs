/*
 * Enumerations for widget link kinds, URL link modes, title alignment, widget categories and the
 * data item kinds a widget accepts.
 */
using System;

namespace Syncfusion.Dashboard.Core.Widget
{
	public enum LinkType
	{
		Dashboard,
		Url,
		Internal
	}

	public enum UrlLinkMode
	{
		Row,
		Column
	}

    /// <summary>
    /// Each base value is one bit, so kinds combine with |: AllButDate is 1|2|4|16 = 23 and All is
    /// 31.
    /// </summary>
    [Flags()]
    public enum WidgetSupportedDataItemType
    {
        Hidden = 1 << 0,
        Measures = 1 << 1,
        Dimensions = 1 << 2,
        Date = 1 << 3,
        Expressions = 1 << 4,
        AllButDate = Hidden | Measures | Dimensions | Expressions,
        All = Hidden | Measures | Dimensions | Date | Expressions
    }

    public enum WidgetTitleAlignment 
    { 
        Left, 
        Right, 
        Center 
    }

    public enum WidgetCategory 
    { 
        Filter, 
        Proportion, 
        Distribution, 
        Composition, 
        Deviation, 
        Relationship, 
        Comparison, 
        Other 
    }
}
