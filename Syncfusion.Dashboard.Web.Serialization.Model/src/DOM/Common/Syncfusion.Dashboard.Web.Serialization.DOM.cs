#pragma warning disable
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common
{




    public class ContainerSettings
    {
        public  System.String Title
        	{
        		get;
        		set;
        	}
        public  System.String Description
        	{
        		get;
        		set;
        	}
        public  System.Boolean EnableComment
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DOM.Common.TextAlignment TextAlignment
        	{
        		get;
        		set;
        	}
        public  System.Boolean ShowMaximize
        	{
        		get;
        		set;
        	}
        public  System.Boolean EnableCsvExport
        	{
        		get;
        		set;
        	}
        public  System.Boolean EnableExcelExport
        	{
        		get;
        		set;
        	}
        public  System.Boolean EnableImageExport
        	{
        		get;
        		set;
        	}
        public  System.Boolean EnablePdfExport
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DOM.Common.Bounds Bounds
        	{
        		get;
        		set;
        	}
        public  System.Boolean ShowHeader
        	{
        		get;
        		set;
        	}
        public  System.String TextColor
        	{
        		get;
        		set;
        	}
        public  System.Boolean ShowBorder
        	{
        		get;
        		set;
        	}
        public  System.Int32 CornerRadius
        	{
        		get;
        		set;
        	}
        public  System.Boolean ShowLinkIcon
        	{
        		get;
        		set;
        	}
        public  System.String SubTitle
        	{
        		get;
        		set;
        	}



    }

    public class FilterSettings
    {
        public  System.Boolean ActAsMasterWidget
        	{
        		get;
        		set;
        	}
        public  System.Boolean IgnoreFilterActions
        	{
        		get;
        		set;
        	}
        public  System.Boolean HierarchicalFilter
        	{
        		get;
        		set;
        	}



    }

    public class LinkProperties
    {
        public  System.Boolean EnableLinking
        	{
        		get;
        		set;
        	}
        public  System.String URL
        	{
        		get;
        		set;
        	}
        public  System.String ColumnName
        	{
        		get;
        		set;
        	}
        public  System.String URLPreview
        	{
        		get;
        		set;
        	}



    }

    public class UrlLink
    {
        public  System.Boolean EnableLink
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DOM.Common.UrlLinkType GridUrlType
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DOM.Common.LinkType LinkType
        	{
        		get;
        		set;
        	}
        public  System.Collections.Generic.List<System.String> PassingParameters
        	{
        		get;
        		set;
        	}
        public  System.String UrlPath
        	{
        		get;
        		set;
        	}
        public  System.Collections.Generic.List<Serialization.Model.DOM.Common.ColumnUrl> ColumnUrlDetails
        	{
        		get;
        		set;
        	}



    }

    public class WidgetInfo
    {
        /// <summary>
        /// The private constructor blocks new WidgetInfo() from outside this class; instances must
        /// come from a serializer that can call private constructors.
        /// </summary>
        private WidgetInfo()
        {
        }

        public  System.String Id { get; set; }

        public  System.String Name { get; set; }

        public  System.String ControlType { get; set; }

        public  System.Collections.Generic.List<Serialization.Model.DataSources.Common.FieldContainer> DataGroupInfo
        	{
        		get;
        		set;
        	}
        public  System.String ChartType
        	{
        		get;
        		set;
        	}
        public  System.Collections.Generic.List<Serialization.Model.DOM.Grid.GridTemplate> GridTemplate
        	{
        		get;
        		set;
        	}



    }

    public class WidgetProperties
    {
        public  Serialization.Model.DOM.Common.ContainerSettings ContainerSettings
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DOM.Common.FilterSettings FilterSettings
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsMaster
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsIgnoreFilter
        	{
        		get;
        		set;
        	}
        public  System.String UniqueName
        	{
        		get;
        		set;
        	}
        public  System.String UniqueId
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DataSources.Common.DataConfiguration Data
        	{
        		get;
        		set;
        	}
        public  System.Collections.Generic.List<Serialization.Model.DOM.SelectedFilterValue> SelectedFilterValues
        	{
        		get;
        		set;
        	}



    }
}
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Chart
{
    /// <summary>
    /// This class defines Axis settings of chart control
    /// </summary>

    public class Axis
    {
        /// <summary>
        /// Gets or sets CategoryAxis setting
        /// </summary>
        public Serialization.Model.DOM.Chart.CategoryAxis CategoryAxis
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets PrimaryValueAxis setting
        /// </summary>
        public Serialization.Model.DOM.Chart.PrimaryValueAxis PrimaryValueAxis
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets SecondaryValueAxis setting
        /// </summary>
        public Serialization.Model.DOM.Chart.SecondaryValueAxis SecondaryValueAxis
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines CategoryAxis settings of chart control
    /// </summary>

    public class CategoryAxis
    {
        /// <summary>
        /// Gets or sets IsEnabled setting
        /// </summary>
        public  System.Boolean IsEnabled
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets LabelOverflowMode setting
        /// </summary>
        public  System.String LabelOverflowMode
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets LabelRotation setting
        /// </summary>
        public  System.String LabelRotation
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets ShowTitle setting
        /// </summary>
        public  System.Boolean ShowTitle
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Title setting
        /// </summary>
        public  System.String Title
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines ChartColumnSetting settings of chart control
    /// </summary>

    public class ChartColumnSetting
    {
        /// <summary>
        /// Gets or sets DisplayName setting
        /// </summary>
        public  System.String DisplayName { get; set; }

        /// <summary>
        /// Gets or sets UniqueName setting
        /// </summary>
        public  System.String UniqueName
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets IsEdited setting
        /// </summary>
        public  System.Boolean IsEdited
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines ColorPaletteModel settings of chart control
    /// </summary>

    public class ColorPaletteModelSetting
    {
        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public  System.String Name
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Value setting
        /// </summary>
        public  System.String Value { get; set; }

        /// <summary>
        /// Gets or sets IsModified setting
        /// </summary>
        public  System.Boolean IsModified
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Id setting
        /// </summary>
        public  System.String Id
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines CustomLegendSettings settings of chart control
    /// </summary>

    public class CustomLegendSettings
    {
        /// <summary>
        /// Gets or sets Type setting
        /// </summary>
        public  System.String Type { get; set; }

        /// <summary>
        /// Gets or sets Format setting
        /// </summary>
        public  System.String Format
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets SingleValues setting
        /// </summary>
        public  System.Collections.Generic.List<Serialization.Model.DOM.Chart.CustomLegendsForIndividual> SingleValues
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets GroupValues setting
        /// </summary>
        public  Serialization.Model.DOM.Chart.CustomLegendsForGroup GroupValues
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines CustomLegendsForGroup settings of chart control
    /// </summary>

    public class CustomLegendsForGroup
    {
        /// <summary>
        /// Gets or sets Values setting
        /// </summary>
        public  System.Collections.Generic.List<Serialization.Model.DOM.Chart.CustomLegendsForIndividual> Values
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Series setting
        /// </summary>
        public  System.Collections.Generic.List<Serialization.Model.DOM.Chart.CustomLegendsForIndividual> Series
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines CustomLegendsForIndividual settings of chart control
    /// </summary>

    public class CustomLegendsForIndividual
    {
        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public  System.String Name { get; set; }

        /// <summary>
        /// Gets or sets Value setting
        /// </summary>
        public  System.String Value
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets IsModified setting
        /// </summary>
        public  System.Boolean IsModified
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Id setting
        /// </summary>
        public  System.String Id
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines PrimaryValueAxis settings of chart control
    /// </summary>

    public class PrimaryValueAxis
    {
        /// <summary>
        /// Gets or sets ShowTitle setting
        /// </summary>
        public  System.Boolean ShowTitle
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Title setting
        /// </summary>
        public  System.String Title
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets IsEnabled setting
        /// </summary>
        public  System.Boolean IsEnabled
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines SecondaryValueAxis settings of chart control
    /// </summary>

    public class SecondaryValueAxis
    {
        /// <summary>
        /// Gets or sets ShowTitle setting
        /// </summary>
        public  System.Boolean ShowTitle
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Title setting
        /// </summary>
        public  System.String Title
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets IsEnabled setting
        /// </summary>
        public  System.Boolean IsEnabled
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines TrendLineSettings settings  
    /// </summary>

    public class TrendLineSettings
    {
        /// <summary>
        /// Gets or sets CustomName setting
        /// </summary>
        public  System.String CustomName
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets LineColor setting
        /// </summary>
        public  System.String LineColor { get; set; }

        /// <summary>
        /// Gets or sets LineStyle setting
        /// </summary>
        public  System.String LineStyle
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets LineType setting
        /// </summary>
        public  System.String LineType { get; set; }

        /// <summary>
        /// Gets or sets LineVisible setting
        /// </summary>
        public  System.Boolean LineVisible
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Order setting
        /// </summary>
        public  System.Int32 Order
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public  System.String Name { get; set; }

        /// <summary>
        /// Gets or sets UniqueName setting
        /// </summary>
        public  System.String UniqueName
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Id setting
        /// </summary>
        public  System.String Id
        	{
        		get;
        		set;
        	}



    }
}
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card
{
    /// <summary>
    /// This class defines CardCustomRange settings of card control
    /// </summary>

    public class CardCustomRange
    {
        /// <summary>
        /// Gets or sets Start setting
        /// </summary>
        public  System.String Start
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets End setting
        /// </summary>
        public  System.String End
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public  System.String Name
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines CardCustomRangeSetting settings of card control
    /// </summary>

    public class CardCustomRangeSetting
    {
        /// <summary>
        /// Gets or sets Enabled setting
        /// </summary>
        public  System.Boolean Enabled
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Type setting
        /// </summary>
        public  Serialization.Model.DOM.Card.CustomRangeType Type
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets Ranges setting
        /// </summary>
        public  System.Collections.Generic.IList<Serialization.Model.DOM.Card.CardCustomRange> Ranges
        	{
        		get;
        		set;
        	}



    }
    /// <summary>
    /// This class defines SparkLineSettings settings of card control
    /// </summary>

    public class SparkLineSettings
    {
        /// <summary>
        /// Gets or sets LowValueColor setting
        /// </summary>
        private System.String lowValueColor = "#1F497D";
        /// <summary>
        /// Defaults to "#1F497D" until assigned.
        /// </summary>
        public  System.String LowValueColor
        	{
        		get
        		{
        			return lowValueColor;
        		}
        		set
        		{
        			lowValueColor=value; 
        		}
        	}

        /// <summary>
        /// Gets or sets HighValueColor setting
        /// </summary>
        private System.String highValueColor = "#FFC000";
        /// <summary>
        /// Defaults to "#FFC000" until assigned.
        /// </summary>
        public  System.String HighValueColor
        	{
        		get
        		{
        			return highValueColor;
        		}
        		set
        		{
        			highValueColor=value; 
        		}
        	}

        /// <summary>
        /// Gets or sets Type setting
        /// </summary>
        public  Serialization.Model.DOM.Card.SparkLineType Type
        	{
        		get;
        		set;
        	}

        /// <summary>
        /// Gets or sets ShowMarker setting
        /// </summary>
        private System.Boolean showMarker = true;
        /// <summary>
        /// Defaults to true, so markers show unless turned off.
        /// </summary>
        public  System.Boolean ShowMarker
        	{
        		get
        		{
        			return showMarker;
        		}
        		set
        		{
        			showMarker=value; 
        		}
        	}

        /// <summary>
        /// Gets or sets Opacity setting
        /// </summary>
        private System.Double opacity = 1;
        /// <summary>
        /// Defaults to 1 until assigned; the setter applies no range check.
        /// </summary>
        public  System.Double Opacity
        	{
        		get
        		{
        			return opacity;
        		}
        		set
        		{
        			opacity=value; 
        		}
        	}



    }
    /// <summary>
    /// This class defines SubTitleSetting settings of card control
    /// </summary>

    public class SubTitleSetting
    {
        /// <summary>
        /// Gets or sets Text setting
        /// </summary>
        public  System.String Text { get; set; }

        /// <summary>
        /// Gets or sets Color setting
        /// </summary>
        public  System.String Color { get; set; }

        /// <summary>
        /// Gets or sets Visibility setting
        /// </summary>
        public  System.Boolean Visibility { get; set; }



    }
    /// <summary>
    /// This class defines TitleSetting settings of card control
    /// </summary>

    public class TitleSetting
    {
        /// <summary>
        /// Gets or sets Text setting
        /// </summary>
        public  System.String Text { get; set; }

        /// <summary>
        /// Gets or sets Alignment setting
        /// </summary>
        public  Serialization.Model.DOM.Common.TextAlignment Alignment { get; set; }

        /// <summary>
        /// Gets or sets Color setting
        /// </summary>
        public  System.String Color { get; set; }

        /// <summary>
        /// Gets or sets Visibility setting
        /// </summary>
        public  System.Boolean Visibility { get; set; }



    }
}
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data
{

    public class Column
    {
        public  System.String Name
        	{
        		get;
        		set;
        	}
        public  System.String AliasName
        	{
        		get;
        		set;
        	}
        /// <summary>
        /// The name is spelled AggregateTye; the spelling is also the serialized key, so renaming
        /// it changes the stored format.
        /// </summary>
        public  System.String AggregateTye
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsDuplicate
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsSelected
        	{
        		get;
        		set;
        	}
        public  System.String TypeCast
        	{
        		get;
        		set;
        	}



    }

    public class CustomSort
    {
        public  System.String CustomSortType
        	{
        		get;
        		set;
        	}
        public  System.String CustomSortOrder
        	{
        		get;
        		set;
        	}
        /// <summary>
        /// Hidden from JavaScriptSerializer output; only FieldId identifies the field in the
        /// serialized form.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public  System.String FieldName { get; set; }

        public  System.String FieldId
        	{
        		get;
        		set;
        	}
        /// <summary>
        /// Hidden from JavaScriptSerializer; the string property SummaryType carries the value
        /// instead.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public Serialization.Model.DataSources.Common.SummaryType SummaryTypeEnum { get; set; }

        public System.String SummaryType
        {
            // The enum value is the source of truth; this string is its name, and FieldName and
            // SummaryTypeEnum are marked ScriptIgnore so JavaScriptSerializer writes only FieldId
            // and this text form.
            get { return SummaryTypeEnum.ToString(); }
            // The incoming text is parsed case-insensitively against the enum member names; a
            // null value throws ArgumentNullException and an unknown name throws ArgumentException.
            set { SummaryTypeEnum = (Serialization.Model.DataSources.Common.SummaryType)Enum.Parse(typeof(Serialization.Model.DataSources.Common.SummaryType), value, true); }
        }
    }

    public class DashboardInfo
    {

        public DashboardInfo()
        {
            // Collections start empty so callers can add without null checks; Widgets,
            // UnSupportedElements, MasterFilterInfo and RefreshSettingInfo are not initialised and
            // stay null until assigned.
            DataSets = new List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.DataSet>();
            DataSources = new List<Serialization.Model.DataSources.DataSource>();
            DashboardProperties = new List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.DashboardProperties>();
        }

        /// <summary>
        /// Gets or sets DataSets setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.DataSet> DataSets
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Widgets setting
        /// </summary>
        public System.Collections.Generic.List<System.Object> Widgets
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets DataSources setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DataSources.DataSource> DataSources
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets MasterFilterInfo setting
        /// </summary>
        public Serialization.Model.DataSources.MasterSlaveFilter.Settings MasterFilterInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets UnSupportedElements setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.UnSupportedElements> UnSupportedElements
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets RefreshSettingInfo setting
        /// </summary>
        public Serialization.Model.DataSources.Common.AutoRefreshSetting RefreshSettingInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets DashboardProperties setting
        /// </summary>
        public System.Collections.Generic.List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.DashboardProperties> DashboardProperties
        {
            get;
            set;
        }



    }

    public class UnSupportedElements
    {
        public  System.String Type
        	{
        		get;
        		set;
        	}
        public  System.String Element
        	{
        		get;
        		set;
        	}



    }

    public class DataSet
    {



        /// <summary>
        /// Fields, Tables and InitialFilterInfo start empty; Expressions and Join stay null until
        /// assigned, so check them before iterating.
        /// </summary>
        public DataSet()
        {
            Fields = new List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.Field>();
            Tables = new List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.Table>();
            InitialFilterInfo = new List<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.InitialFilterSchemaInfo>();
        }

        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public System.String Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Id setting
        /// </summary>
        public System.String Id { get; set; }

        /// <summary>
        /// Gets or sets PublishId setting
        /// </summary>
        public System.String PublishId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ScheduleId setting
        /// </summary>
        public string ScheduleId { get; set; }

        /// <summary>
        /// Gets or sets Fields setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.Field> Fields
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Tables setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.Table> Tables
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Expressions setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.Expression> Expressions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Join setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.JoinInfo> Join
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IsCodeView setting
        /// </summary>
        public System.Boolean IsCodeView { get; set; }

        /// <summary>
        /// Gets or sets QueryText setting
        /// </summary>
        public System.String QueryText { get; set; }

        /// <summary>
        /// Gets or sets InitialFilterInfo setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DataSources.FilterInfos.InitialFilterSchemaInfo> InitialFilterInfo
        {
            get;
            set;
        }
    }

    public class Expression
    {
        public  System.String Name
        	{
        		get;
        		set;
        	}
        public  System.String QueryExp
        	{
        		get;
        		set;
        	}



    }

    public class Field
    {
        public  System.String DataField
        	{
        		get;
        		set;
        	}
        public  System.String Id
        	{
        		get;
        		set;
        	}
        public  System.String Name
        	{
        		get;
        		set;
        	}
        public  System.String TypeName
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsExpression
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsAggregatedExpression
        	{
        		get;
        		set;
        	}



    }

    public class JoinInfo
    {
        public  System.Collections.Generic.List<Serialization.Model.DOM.Data.JoinField> JoinFields
        	{
        		get;
        		set;
        	}
        public  System.String JoinType
        	{
        		get;
        		set;
        	}
        public  System.String LeftTable
        	{
        		get;
        		set;
        	}
        public  System.String RightTable
        	{
        		get;
        		set;
        	}



    }

    public class JoinField
    {
        public  System.String Condition
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsValueChecked
        	{
        		get;
        		set;
        	}
        public  System.String LeftField
        	{
        		get;
        		set;
        	}
        public  System.String OperatorType
        	{
        		get;
        		set;
        	}
        public  System.String RightField
        	{
        		get;
        		set;
        	}
        public  System.String Value
        	{
        		get;
        		set;
        	}



    }

    public class Parameter
    {
        public  System.String Name
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsNull
        	{
        		get;
        		set;
        	}
        public  System.String DataType
        	{
        		get;
        		set;
        	}
        public  System.String Value
        	{
        		get;
        		set;
        	}



    }

    public class Table
    {


        /// <summary>
        /// Only Columns starts empty; Parameters and NestedColumnInfo stay null until assigned.
        /// </summary>
        public Table()
        {

            Columns = new List<Serialization.Model.DOM.Data.Column>();


        }

        /// <summary>
        /// Gets or sets DisplayName setting
        /// </summary>
        public System.String DisplayName { get; set; }

        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public System.String Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Id setting
        /// </summary>
        public System.String Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Schema setting
        /// </summary>
        public System.String Schema
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Columns setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.Column> Columns
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IsView setting
        /// </summary>
        public System.Boolean IsView { get; set; }

        /// <summary>
        /// Gets or sets Parameters setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.Parameter> Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IsShared setting
        /// </summary>
        public System.Boolean IsShared
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets SourceId setting
        /// </summary>
        public System.String SourceId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets NestedColumnInfo setting
        /// </summary>
        public System.Collections.Generic.List<Serialization.Model.DOM.Data.Column> NestedColumnInfo
        {
            get;
            set;
        }
    }
}
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources
{

    public class DataSource : ICloneable
    {


        /// <summary>
        /// Gets or sets Name setting
        /// </summary>
        public System.String Name
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Id setting
        /// </summary>
        public System.String Id { get; set; }
        /// <summary>
        /// Gets or sets Transaction setting
        /// </summary>
        public System.Boolean Transaction
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets SecurityType setting
        /// </summary>
        public System.String SecurityType
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets ConnectionProperties setting
        /// </summary>
        public Serialization.Model.Connection.ConnectionProperties ConnectionProperties
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets ConnectionString setting
        /// </summary>
        public System.String ConnectionString
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets SalesForceConnection setting
        /// </summary>
        public SalesForceModel SalesForceConnection
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Provider setting
        /// </summary>
        public System.String Provider
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets IsIntegrated setting
        /// </summary>
        public System.Boolean IsIntegrated
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Username setting
        /// </summary>
        public System.String Username
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets SelectedTableInfo setting
        /// </summary>
        public System.Collections.Generic.List<System.String> SelectedTableInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets SelectedTableSchema setting
        /// </summary>
        public System.Collections.Generic.List<Syncfusion.Dashboard.Core.Connection.TableSchemaInfo> SelectedTableSchema
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Password setting
        /// </summary>
        public System.String Password
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets DSNName setting
        /// </summary>
        public System.String DSNName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets MethodType setting
        /// </summary>
        public Serialization.Model.DataSources.Common.MethodType MethodTypeEnum { get; set; }

        /// <summary>
        /// String view of MethodTypeEnum; both are public, so a serializer that writes both and
        /// reads them back applies whichever comes last.
        /// </summary>
        public System.String MethodType
        {
            get { return MethodTypeEnum.ToString(); }
            // Enum.Parse is case-sensitive here, unlike CustomSort.SummaryType, so the text must
            // match the member name exactly; null throws ArgumentNullException and an unknown name
            // throws ArgumentException.
            set { MethodTypeEnum = (Serialization.Model.DataSources.Common.MethodType)Enum.Parse(typeof(Serialization.Model.DataSources.Common.MethodType), value); }
        }
        /// <summary>
        /// Gets or sets WebUrl setting
        /// </summary>
        public System.String WebUrl { get; set; }
        /// <summary>
        /// Gets or sets Tables setting
        /// </summary>
        public System.String Tables { get; set; }

        /// <summary>
        /// Gets or sets Parameters setting
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.String, System.String>> Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Headers setting
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.String, System.String>> Headers
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets RefreshInterval setting
        /// </summary>
        Serialization.Model.DataSources.Common.RefreshInterval refreshIntervalEnum;
        /// <summary>
        /// Holds the text exactly as given, even when it is not a valid RefreshInterval name.
        /// </summary>
        private string refreshInterval;
        public string RefreshInterval
        {
            get { return refreshInterval; }
            // A name that fails to parse leaves refreshIntervalEnum at its previous value while
            // the raw text is still stored, so RefreshInterval and RefreshIntervalEnum can
            // disagree.
            set
            {
                // TryParse never throws; its return value is ignored, and on failure it sets the
                // out field to the enum's default, so a bad name resets RefreshIntervalEnum to
                // default rather than keeping the prior value.
                Enum.TryParse<Serialization.Model.DataSources.Common.RefreshInterval>(value,
                    out refreshIntervalEnum);
                refreshInterval = value;
            }
        }
        /// <summary>
        /// Gets or sets Mode setting
        /// </summary>
        public System.String Mode { get; set; }
        /// <summary>
        /// Gets RefreshIntervalEnum setting
        /// </summary>
        public Serialization.Model.DataSources.Common.RefreshInterval RefreshIntervalEnum
        {
            // Read-only; only the RefreshInterval setter changes it, and a DataSource that never
            // has RefreshInterval set keeps the enum default.
            get { return refreshIntervalEnum; }
        }

        /// <summary>
        /// Gets or sets DataFormat setting
        /// </summary>
        public Serialization.Model.DataSources.Common.DataFormat DataFormatEnum { get; set; }

        public System.String DataFormat
        {
            get { return DataFormatEnum.ToString(); }
            set
            {
                // Throws on null or an unknown name, so a malformed DataFormat fails the whole
                // deserialization instead of falling back to a default.
                DataFormatEnum = (Serialization.Model.DataSources.Common.DataFormat)Enum.Parse(typeof(Serialization.Model.DataSources.Common.DataFormat), value);
            }
        }
        /// <summary>
        /// Gets or sets Service setting
        /// </summary>
        public System.String Service
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Driver setting
        /// </summary>
        public System.String Driver
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Port setting
        /// </summary>
        public System.String Port
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets ServerName setting
        /// </summary>
        public System.String ServerName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Database setting
        /// </summary>
        public System.String Database
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets FilePath setting
        /// </summary>
        public System.String FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets FileName setting
        /// </summary>
        public System.String FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets OriginalFileName setting
        /// </summary>
        public System.String OriginalFileName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets FileType setting
        /// </summary>
        public Serialization.Model.DataSources.Common.FileType FileType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets SeparatorType setting
        /// </summary>
        public Serialization.Model.DataSources.Common.SeparatorType SeparatorType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IsCSVFirstRowHeader setting
        /// </summary>
        public bool IsCSVFirstRowHeader { get; set; }

        /// <summary>
        /// Gets or sets OAuthConnection setting
        /// </summary>
        public OAuthConnectionData OAuthConnection
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets BodyType setting
        /// </summary>
        public Serialization.Model.DataSources.Common.WebRequestBodyType BodyTypeEnum { get; set; }

        public System.String BodyType
        {
            get { return BodyTypeEnum.ToString(); }
            // Same strict parse as MethodType: exact member name required, null or unknown text
            // throws.
            set { BodyTypeEnum = (Serialization.Model.DataSources.Common.WebRequestBodyType)Enum.Parse(typeof(Serialization.Model.DataSources.Common.WebRequestBodyType), value); }
        }
        /// <summary>
        /// Gets or sets RawData setting
        /// </summary>
        public System.String RawData { get; set; }
        /// <summary>
        /// Gets or sets PublishId setting
        /// </summary>
        public System.String PublishId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Pages setting
        /// </summary>
        public int Pages { get { return _pages; } set { _pages = value; } }

        /// <summary>
        /// Gets or sets Rows setting
        /// </summary>
        public int Rows
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ProviderType setting
        /// </summary>
        public System.String ProviderType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets IsJQL setting
        /// </summary>
        public bool IsJQL { get; set; }

        /// <summary>
        /// Gets or sets JQLQuery setting
        /// </summary>
        public System.String JQLQuery { get; set; }

        /// <summary>
        /// Gets or sets DomainURL setting
        /// </summary>
        public System.String DomainURL { get; set; }


        /// <summary>
        /// Gets or sets IsCustomField setting
        /// </summary>
        public bool IsCustomField { get; set; }
        /// <summary>
        /// Gets or sets CustomField setting
        /// </summary>
        public System.String CustomField { get; set; }

        /// <summary>
        /// Gets or sets SiteId setting
        /// </summary>
        public string SiteId { get; set; }
        /// <summary>
        /// Initial value of Pages; declared here but applies to every new instance.
        /// </summary>
        private int _pages = 1;

        /// <summary>
        /// Gets or sets ExtractionParams setting
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.ConnectionPrametersForExtraction ExtractionParams { get; set; }
        /// <summary>
        /// Permission is not copied by Clone, so a clone starts with no permission set.
        /// </summary>
        public PermissionEntity Permission { get; set; }

        /// <summary>
        /// Shallow copy. Parameters, Headers and SelectedTableInfo get new lists, so adding to or
        /// removing from them on the copy leaves the source untouched; every other reference,
        /// including ConnectionProperties, SalesForceConnection, OAuthConnection,
        /// SelectedTableSchema and ExtractionParams, is shared with the source.
        /// </summary>
        public object Clone()
        {

            // Initializers run in the order written. MethodType re-parses the text just produced
            // from MethodTypeEnum and DataFormat re-parses DataFormatEnum's name, so both
            // round-trip to the same value; BodyType is copied only through its string, which
            // rebuilds BodyTypeEnum.
            return new DataSource()

            {
                Name = Name,
                Id = Id,
                Transaction = Transaction,
                SecurityType = SecurityType,
                ConnectionProperties = ConnectionProperties,
                ConnectionString = ConnectionString,
                SalesForceConnection = SalesForceConnection,
                Provider = Provider,
                ProviderType = ProviderType,
                IsIntegrated = IsIntegrated,
                Username = Username,
                Password = Password,
                DSNName = DSNName,
                MethodTypeEnum = MethodTypeEnum,
                MethodType = MethodType,
                WebUrl = WebUrl,
                Tables = Tables,
                Mode = Mode,
                Parameters = Parameters != null ? new List<KeyValuePair<string, string>>(Parameters) : null,
                Headers = Headers != null ? new List<KeyValuePair<string, string>>(Headers) : null,
                RefreshInterval = RefreshInterval,
                DataFormatEnum = DataFormatEnum,
                Service = Service,
                Driver = Driver,
                Port = Port,
                ServerName = ServerName,
                Database = Database,
                FilePath = FilePath,
                FileName = FileName,
                OriginalFileName = OriginalFileName,
                FileType = FileType,
                SeparatorType = SeparatorType,
                OAuthConnection = OAuthConnection,
                BodyType = BodyType,
                RawData = RawData,
                PublishId = PublishId,
                Pages = Pages,
                Rows = Rows,
                IsJQL = IsJQL,
                JQLQuery = JQLQuery,
                DomainURL = DomainURL,
                IsCustomField = IsCustomField,
                CustomField = CustomField,
                DataFormat = DataFormat,
                SelectedTableInfo = this.SelectedTableInfo != null ? new List<string>(this.SelectedTableInfo) : null,
                SelectedTableSchema = this.SelectedTableSchema,
                ExtractionParams = ExtractionParams,
                IsCSVFirstRowHeader = this.IsCSVFirstRowHeader,
                SiteId = this.SiteId,
                AuthenticationDatabase = this.AuthenticationDatabase,
                CommandTimeout = this.CommandTimeout


            };


        }
        /// <summary>
        /// Gets or sets AuthenticationDatabase setting
        /// </summary>
        public System.String AuthenticationDatabase { get; set; }

        /// <summary>
        /// Gets or sets CommandTimeout setting
        /// </summary>
        public int CommandTimeout { get; set; }
    }
    /// <summary>
    /// This class defines OAuthConnectionData settings  
    /// </summary>

    public class OAuthConnectionData
    {
        /// <summary>
        /// Gets or sets Provider setting
        /// </summary>
        public Syncfusion.Dashboard.Web.OAuth.Model.OAuthProviderType ProviderEnum { get; set; }
        /// <summary>
        /// String form of ProviderEnum; the setter needs an exact OAuthProviderType member name and
        /// throws on null or unknown text.
        /// </summary>
        public System.String Provider
        {
            get { return ProviderEnum.ToString(); }
            set { ProviderEnum = (Syncfusion.Dashboard.Web.OAuth.Model.OAuthProviderType)Enum.Parse(typeof(Syncfusion.Dashboard.Web.OAuth.Model.OAuthProviderType), value); }
        }

        /// <summary>
        /// Gets or sets Service setting
        /// </summary>
        public System.String Service
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ServiceId setting
        /// </summary>
        public System.String ServiceId
        {
            get;
            set;
        }
    }
    /// <summary>
    /// This class defines SalesForceModel settings  
    /// </summary>

    public class SalesForceModel
    {
        /// <summary>
        /// Gets or sets QueryMode setting
        /// </summary>
        public QueryMode QueryMode
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Object setting
        /// </summary>
        public SalesForceObjects Object
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Fields setting
        /// </summary>
        public List<SalesForceFields> Fields
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets SoqlQuery setting
        /// </summary>
        public string SoqlQuery { get; set; }
        /// <summary>
        /// Gets or sets WebUrl setting
        /// </summary>
        public string WebUrl { get; set; }
        /// <summary>
        /// Gets or sets IncrementalRefresh setting
        /// </summary>
        public Boolean IncrementalRefresh { get; set; }
        /// <summary>
        /// Gets or sets RefreshInterval setting
        /// </summary>
        Serialization.Model.DataSources.Common.RefreshInterval refreshIntervalEnum;
        /// <summary>
        /// Reads back the enum name, not the text last assigned, so an invalid value reads as the
        /// name of the default member.
        /// </summary>
        public string RefreshInterval
        {
            get { return refreshIntervalEnum.ToString(); }
            set
            {
                // Null is skipped and keeps the current value; any other text that fails to parse
                // resets the value to the enum default, because TryParse writes default to its out
                // field on failure.
                if (value != null) Enum.TryParse<Serialization.Model.DataSources.Common.RefreshInterval>(value,
                    out refreshIntervalEnum);
            }
        }
    }
    /// <summary>
    /// This class defines SalesForceObjects settings  
    /// </summary>

    public class SalesForceObjects
    {
        /// <summary>
        /// Gets or sets Label setting
        /// </summary>
        public System.String Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ObjectName setting
        /// </summary>
        public System.String ObjectName
        {
            get;
            set;
        }
    }
    /// <summary>
    /// This class defines SalesForceFields settings  
    /// </summary>

    public class SalesForceFields
    {
        /// <summary>
        /// Gets or sets Label setting
        /// </summary>
        public System.String Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets FieldName setting
        /// </summary>
        public System.String FieldName
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Lower-case and underscore-prefixed member names are kept as written because they are the
    /// serialized keys.
    /// </summary>
    public class JalritiaEntitySchemaModel
    {
        public Dictionary<String, List<JalritiaEntityReference>> _links { get; set; }
        public string description { get; set; }
    }
    public class JalritiaEntityReference
    {
        public string _self { get; set; }
        public string name { get; set; }
        public string href { get; set; }
    }

    public class PermissionEntity
    {
        public bool CanRead { get; set; }
        public bool CanWrite { get; set; }
        public bool CanDelete { get; set; }
    }
}
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter
{

    public class ColumnAliasPair
    {
        public  System.String Caption
        	{
        		get;
        		set;
        	}



    }

    public class FilterAction
    {







        public  System.String FilterActionName
        	{
        		get;
        		set;
        	}
        public  System.Collections.Generic.List<Serialization.Model.DataSources.MasterSlaveFilter.FilterShell> FilterCases
        	{
        		get;
        		set;
        	}
        /// <summary>
        /// Each entry names a slave widget that receives this action's filters.
        /// </summary>
        public  System.Collections.Generic.List<System.String> Slaves
        	{
        		get;
        		set;
        	}
        public  System.Boolean IsFilterCasesCustomized
        	{
        		get;
        		set;
        	}



    }

    public class FilterShell
    {
        public  Serialization.Model.DataSources.MasterSlaveFilter.ColumnAliasPair SourceColumn
        	{
        		get;
        		set;
        	}
        public  Serialization.Model.DataSources.MasterSlaveFilter.ColumnAliasPair TargetColumn
        	{
        		get;
        		set;
        	}
        public  System.String TargetDataSource
        	{
        		get;
        		set;
        	}
        public  System.String TargetDataSourceName
        	{
        		get;
        		set;
        	}



    }

    public class MasterSlaveFilterAction
    {
        public  System.Collections.Generic.List<Serialization.Model.DataSources.MasterSlaveFilter.FilterAction> FilterActions
        	{
        		get;
        		set;
        	}
        public  System.String MasterControlName
        	{
        		get;
        		set;
        	}



    }

    /// <summary>
    /// Root of the master/slave filter data stored in DashboardInfo.MasterFilterInfo.
    /// </summary>
    public class Settings
    {
        public  System.Collections.Generic.List<Serialization.Model.DataSources.MasterSlaveFilter.MasterSlaveFilterAction> MasterSlaveFilterActions
        	{
        		get;
        		set;
        	}



    }
}
