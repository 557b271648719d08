#region NameSpaces
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.CustomColor;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using FilterColumnAction = Syncfusion.Dashboard.Base.Filter.FilterColumnAction;
using ConditionalFormatType = Syncfusion.Dashboard.Base.Serialization.ConditionalFormatType;
using ColorType = Syncfusion.Dashboard.Base.Serialization.ColorType;
using NumberFilterOption = Syncfusion.Dashboard.Base.Filter.NumberFilterOption;
using RelativeDateFilter = Syncfusion.Dashboard.Base.Filter.RelativeDateFilter;
using DateInstance = Syncfusion.Dashboard.Base.Serialization.DateInstance;
using RelativeDateFormat = Syncfusion.Dashboard.Base.Data.RelativeDateFormat;
using NegativeValueFormat = Syncfusion.Dashboard.Base.Data.NegativeValueFormat;
using DataValueFormat = Syncfusion.Dashboard.Base.Data.DataValueFormat;
#endregion
namespace Syncfusion.Dashboard.Web.Serialization
{
    /// <summary>
    /// Serialization class for Widget
    /// </summary>
    public class WidgetSerializer
    {
        /// <summary>
        /// Gets or sets the Dashboard Object
        /// </summary>

        private DashboardContainer DashboardObject { get; set; }

        /// <summary>
        /// List to store widget reports and datasource model for Dashboard DOM
        /// </summary>
        public List<Report> WidgetReportCollection = new List<Report>();

        /// <summary>
        /// Constructor for widget serializer class
        /// </summary>
        public WidgetSerializer(DashboardContainer dashboardContainer, string widgetJson)
        {
            DashboardObject = dashboardContainer;
            SerializeWidgets(widgetJson);
        }
        /// <summary>
        /// Method for deserialize the widgets and separate dashboard datasource
        /// </summary>
        /// <param name="widgetJson">The parameter will return the particular widgets in dashbaord</param>
        private void SerializeWidgets(string widgetJson)
        {
            // A null or empty string yields no reports. Any other value must parse as a JSON
            // array, or JArray.Parse throws.
            if (!string.IsNullOrEmpty(widgetJson))
            {
                var jsonArray = JArray.Parse(widgetJson);

                foreach (var jsonContent in jsonArray)
                {
                    // To get the deserialized object for cpecific controls
                    var deserializedObject = JsonConverter.DeSerializeDOM(jsonContent.ToString());
                    // Passing -1 as the starting id.
                    WrapWidgets(deserializedObject, -1);
                }
            }
        }
        private void WrapWidgets(object deserializedObject, int uniqueid)
        {
            // The cast throws if the deserialized object is not a WidgetProperties.
            var Widget = (WidgetProperties)deserializedObject;
            Report report = new Report();
            report.DashboardItem = new DashboardItem();

            //To check the specific control
            if (deserializedObject is GridProperties)
            {
                report = SerializeGrid(Widget, (GridProperties)deserializedObject, report);
            }
            else if (deserializedObject is HeatMapProperties)
            {
                report = SerializeHeatMap(Widget, (HeatMapProperties)deserializedObject, report);
            }
            else if (deserializedObject is ChartProperties)
            {
                report = SerializedChart(Widget, (ChartProperties)deserializedObject, report);
            }
            else if (deserializedObject is CardProperties)
            {
                report = SerializeCard(Widget, (CardProperties)deserializedObject, report);
            }
            else if (deserializedObject is ComboBoxProperties)
            {
                report = SerializeComboBox(Widget, (ComboBoxProperties)deserializedObject, report);
            }
            else if (deserializedObject is DatePickerProperties)
            {
                report = SerializeDatePicker(Widget, (DatePickerProperties)deserializedObject, report);
            }
            else if (deserializedObject is GaugeProperties)
            {
                report = SerializeGauge(Widget, (GaugeProperties)deserializedObject, report);
            }
            else if (deserializedObject is ListBoxProperties)
            {
                report = SerializeListBox(Widget, (ListBoxProperties)deserializedObject, report);
            }
            else if (deserializedObject is RangeSliderProperties)
            {
                report = SerializeRangeSlider(Widget, (RangeSliderProperties)deserializedObject, report);
            }
            else if (deserializedObject is BubbleMapProperties)
            {
                report = SerializeBubbleMap(Widget, (BubbleMapProperties)deserializedObject, report);
            }
            else if (deserializedObject is ChoroplethMapProperties)
            {
                report = SerializeChoroplethMap(Widget, (ChoroplethMapProperties)deserializedObject, report);
            }
            else if (deserializedObject is TreeMapProperties)
            {
                report = SerializeTreeMap(Widget, (TreeMapProperties)deserializedObject, report);
            }
            else if (deserializedObject is LabelProperties)
            {
                report = SerializeLabel(Widget, (LabelProperties)deserializedObject, report);
            }
            else if (deserializedObject is ImageProperties)
            {
                report = SerializedImage(Widget, (ImageProperties)deserializedObject, report);
            }
            else if (deserializedObject is RTEProperties)
            {
                report = SerializedRTE(Widget, (RTEProperties)deserializedObject, report);
            }
            // This runs after the widget-specific step, because it reads DashboardItem.Type to
            // place fields. A widget of none of the listed types keeps a plain DashboardItem.
            report = ReportSerialization(Widget, report, ref uniqueid);

            WidgetReportCollection.Add(report);
        }

        private Report SerializeHeatMap(WidgetProperties widgetProperties, HeatMapProperties heatMap, Report report)
        {
            var cellSettings = new CellSettings
            {
                BubbleType = heatMap.CellSettings.BubbleType,
                CellBorder = heatMap.CellSettings.CellBorder,
                ShowDataLabel = heatMap.CellSettings.ShowDataLabel,
                CellRadius = heatMap.CellSettings.CellRadius,
                TileType = heatMap.CellSettings.TileType
            };
            var legendSettings = new LegendSettings
            {
                Position = heatMap.LegendSettings.Position,
                ShowLegend = heatMap.LegendSettings.ShowLegend
            };

            var xAxisSettings = new AxisSettings
            {
                AxisTitle = heatMap.XAxisSettings.AxisTitle,
                InversedAxis = heatMap.XAxisSettings.InversedAxis,
                LabelRotation = heatMap.XAxisSettings.LabelRotation,
                OpposedAxis = heatMap.XAxisSettings.OpposedAxis,
                ShowAxisLabel = heatMap.XAxisSettings.ShowAxisLabel,
                ShowAxisTitle = heatMap.XAxisSettings.ShowAxisTitle,
                LabelIntersectAction = heatMap.XAxisSettings.LabelIntersectAction
            };
            var yAxisSettings = new AxisSettings
            {
                AxisTitle = heatMap.YAxisSettings.AxisTitle,
                InversedAxis = heatMap.YAxisSettings.InversedAxis,
                LabelRotation = heatMap.YAxisSettings.LabelRotation,
                OpposedAxis = heatMap.YAxisSettings.OpposedAxis,
                ShowAxisLabel = heatMap.YAxisSettings.ShowAxisLabel,
                ShowAxisTitle = heatMap.YAxisSettings.ShowAxisTitle,
                LabelIntersectAction = heatMap.YAxisSettings.LabelIntersectAction
            };

            var colorSettings = new ColorSettings { MinColor = heatMap.ColorSettings.MinColor, MaxColor = heatMap.ColorSettings.MaxColor };
            var heatMapItemSettings = new HeatMapItemSettings
            {
                CellSettings = cellSettings,
                LegendSettings = legendSettings,
                XAxisSettings = xAxisSettings,
                YAxisSettings = yAxisSettings,
                ColorSettings = colorSettings
            };
            // Port dom to associate properties with specific datasource
            var heatMapitem = new HeatMapItem
            {
                Type = ItemType.HeatMap,
                WidgetType = ItemType.HeatMap,
                Properties = heatMapItemSettings,
                Version = ConfigFileResolver.ConfigInfo.Version,
            };
            report.DashboardItem = heatMapitem;
            report.DashboardItem.IsLinked = heatMap.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(heatMap.UrlLink);
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }
        /// <summary>
        /// Method for Port GridProperties into report
        /// </summary>
        /// <param name="grid">Return the GridProperties Type data</param>
        /// <param name="widgetProperties">Return the WidgetProperties Type data</param>
        /// <param name="report">Return the report Type data</param>
        public Report SerializeGrid(WidgetProperties widgetProperties, GridProperties grid, Report report)
        {
            var GridItemSettings = new GridItemSettings
            {
                AllowFiltering = grid.AllowFilter,
                AllowPaging = grid.AllowPaging,
                AllowSorting = grid.AllowSorting,
                IsFitToWidth = grid.FitContent,
                SortType = "Asc",
                ShowVerticalLine = grid.VerticalGridLine,
                ShowHorizontalLine = grid.HorizontalGridLine,
                DisplayNames = grid.DisplayNames.Select(x =>
                {
                    return new ColumnDisplayName()
                    {
                        Caption = x.CaptionName,
                        IsEdited = x.IsEdited,
                        DisplayName = x.DisplayName,
                        UniqueColumnName = x.UniqueColumnName
                    };
                }).ToList(),
                ConditionalFormatValues = GetConditionalFormatsettings(grid.GridTemplate),
                HeaderSettings = GetGridHeaderSettings(grid.HeaderSettings),
                ColumnAlignments = grid.ColumnPositioning.Select(x =>
                {
                    return new ColumnAlignment()
                    {
                        Caption = x.HeaderText,
                        UniqueColumnName = x.UniqueColumnName,
                        TextAlign = x.TextAlign,
                        HeaderAlign = x.HeaderAlign
                    };
                }).ToList(),
            };
            var gridItem = new GridItem
            {
                Type = ItemType.Grid,
                WidgetType = ItemType.Grid,
                Properties = GridItemSettings,
                Version = ConfigFileResolver.ConfigInfo.Version,
            };
            report.DashboardItem = gridItem;
            report.DashboardItem.IsLinked = grid.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(grid.UrlLink);
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;

        }

        /// <summary>
        /// Method for Port URL Linking
        /// </summary>
        /// <param name="urlLink">The parameter will return the Url Link value</param>
        /// <returns>The return value will be type of Dashboard Optimized URi link</returns>
        public DashboardLink PortUrlLinking(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.UrlLink urlLink)
        {
            var dashboardLink = new DashboardLink
            {
                ReportUrlPath = urlLink.UrlPath,
                LinkType = this.LinkTypeEnumPorting(urlLink.LinkType),
                GridUrlType = this.UrlLinkTypeEnumPorting(urlLink.GridUrlType),
                PassingParameters = urlLink.PassingParameters,
                ColumnUrlDetailsList = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.Dashboard.Base.Serialization.GridColumnUrlDetails>(urlLink.ColumnUrlDetails.Select(x =>
                    {
                        return new Syncfusion.Dashboard.Base.Serialization.GridColumnUrlDetails
                        {
                            CaptionName = x.CaptionName,
                            UrlLink = x.UrlLink,
                            UniqueColumnName = x.UniqueColumnName
                        };
                    }).ToList())
            };
            return dashboardLink;

        }
        public Syncfusion.Dashboard.Base.Serialization.LinkType LinkTypeEnumPorting(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.LinkType linkType)
        {
            switch (linkType)
            {
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.LinkType.Status:
                    return Syncfusion.Dashboard.Base.Serialization.LinkType.Status;

                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.LinkType.Url:
                    return Syncfusion.Dashboard.Base.Serialization.LinkType.Url;
                default:
                    return Dashboard.Base.Serialization.LinkType.None;
            }

        }
        public Syncfusion.Dashboard.Base.Serialization.UrlLinkType UrlLinkTypeEnumPorting(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.UrlLinkType urlLinkType)
        {
            switch (urlLinkType)
            {
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.UrlLinkType.Split:

                    return Syncfusion.Dashboard.Base.Serialization.UrlLinkType.Split;
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.UrlLinkType.Combined:

                    return Syncfusion.Dashboard.Base.Serialization.UrlLinkType.Combined;
                default:

                    return Dashboard.Base.Serialization.UrlLinkType.Split;
            }

        }
        private Syncfusion.Dashboard.Base.Serialization.Widgets.Grid.HeaderSettings GetGridHeaderSettings(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.HeaderSettings domHeaderSettings)
        {
            return new Syncfusion.Dashboard.Base.Serialization.Widgets.Grid.HeaderSettings
            {
                Foreground = domHeaderSettings.Foreground,
                Background = domHeaderSettings.Background,
            };
        }
        private List<ConditionalFormatSettings> GetConditionalFormatsettings(List<GridTemplate> gridTemplate)
        {
            var conditionalFormatSettings = new List<ConditionalFormatSettings>();

            foreach (var item in gridTemplate)
            {
                if (item.DisplayTypeEnum == Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.DisplayType.Bar)
                {
                    conditionalFormatSettings.Add(new ConditionalFormatSettings
                    {
                        GridBar = GetGridBar(item),
                        MappingColumnDetails = new ColumnDetails
                        {
                            ColumnType = item.Columns.ColumnType == Model.DataSources.Common.FieldType.Dimensions.ToString() ? Base.Data.FieldType.Dimension.ToString() : Base.Data.FieldType.Measure.ToString(),
                            UniqueColumnName = item.Columns.UniqueColumnName
                        }
                    });
                }
                if (item.DisplayTypeEnum == Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.DisplayType.Template)
                {
                    conditionalFormatSettings.Add(new ConditionalFormatSettings
                    {
                        ConditionalFormats = GetConditionalFormat(item),
                        MappingColumnDetails = new ColumnDetails
                        {
                            ColumnType = item.Columns.ColumnType == Model.DataSources.Common.FieldType.Dimensions.ToString() ? Base.Data.FieldType.Dimension.ToString() : Base.Data.FieldType.Measure.ToString(),
                            UniqueColumnName = item.Columns.UniqueColumnName
                        }
                    });
                }
            }
            return conditionalFormatSettings;
        }
        private BarColumnSettings GetGridBar(GridTemplate gridTemplate)
        {
            return new BarColumnSettings
            {
                BarColumnDetails = new ColumnDetails
                {
                    ColumnType = gridTemplate.Columns.ColumnType == Model.DataSources.Common.FieldType.Dimensions.ToString() ? Base.Data.FieldType.Dimension.ToString() : Base.Data.FieldType.Measure.ToString(),
                    UniqueColumnName = gridTemplate.Columns.UniqueColumnName
                }
            };
        }
        private ConditionalFormat GetConditionalFormat(GridTemplate gridTemplate)
        {
            var conditionalFormat = new ConditionalFormat();

            foreach (var conditionalformatting in gridTemplate.ConditionalFormatting)
            {
                conditionalFormat.ColumnConditionalFormats.Add(new ColumnConditionalFormat
                {
                    GradDarkColor = (!string.IsNullOrEmpty(conditionalformatting.GradDarkColor)) ? "#FF" + conditionalformatting.GradDarkColor.Substring(1) : string.Empty,
                    TargetMeasureColumnDetails = new ColumnDetails
                    {
                        ColumnType = conditionalformatting.TargetMeasureColumn.ColumnType == Model.DataSources.Common.FieldType.Dimensions.ToString() ? Base.Data.FieldType.Dimension.ToString() : Base.Data.FieldType.Measure.ToString(),
                        UniqueColumnName = conditionalformatting.TargetMeasureColumn.UniqueColumnName
                    },
                    SummaryType = conditionalformatting.TargetMeasureColumn.ColumnType == Model.DataSources.Common.FieldType.Measures.ToString() ? GetMeasureConditionType(conditionalformatting.MeasureConditionTypeEnum) :
                    GetDimensionConditionType(conditionalformatting.DimensionConditionTypeEnum),
                    Name = conditionalformatting.Name,
                    MappingColor = conditionalformatting.MappingColor,
                    IsUnderline = conditionalformatting.Styles.FontFormats.IsUnderline,
                    IsStrikethrough = conditionalformatting.Styles.FontFormats.IsStrikethrough,
                    IsItalic = conditionalformatting.Styles.FontFormats.IsItalic,
                    IsCaseSensitive = conditionalformatting.IsCaseSensitive,
                    IsBold = conditionalformatting.Styles.FontFormats.IsBold,
                    GradLightColor = (!string.IsNullOrEmpty(conditionalformatting.GradLightColor)) ? "#FF" + conditionalformatting.GradLightColor.Substring(1) : string.Empty,
                    Value = conditionalformatting.Value,
                    FormatType = GetFormatType(conditionalformatting.FormatTypeEnum),
                    EndValue = conditionalformatting.EndValue,
                    DisplayExpression = conditionalformatting.DisplayExpression,
                    ColumnName = conditionalformatting.ColumnName,
                    ColorStyle = GetColorStyle(conditionalformatting.ColorStyleEnum),
                    TextColor = "#FF" + conditionalformatting.Styles.FontFormats.TextColor.Substring(1),
                    BackgroundColor = "#FF" + conditionalformatting.Styles.BackgroundColor.Substring(1),
                    Text = conditionalformatting.Text
                });
            }
            return conditionalFormat;
        }
        private ConditionalFormatType GetFormatType(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ConditionalFormatType type)
        {
            switch (type)
            {
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ConditionalFormatType.Cell:
                    return ConditionalFormatType.Cell;
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ConditionalFormatType.Row:
                    return ConditionalFormatType.Row;
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ConditionalFormatType.Column:
                    return ConditionalFormatType.Column;
                default:
                    return ConditionalFormatType.Cell;
            }
        }
        private ColorType GetColorStyle(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ColorType type)
        {
            switch (type)
            {
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ColorType.Text:
                    return ColorType.Text;
                case Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.ColorType.Background:
                    return ColorType.Background;
                default:
                    return ColorType.Text;
            }
        }
        /// <summary>
        /// method for get the measureconditiontype with mapping from DOM
        /// </summary>
        /// <param name="type">type from dom side</param>
        /// <returns>return the conditional summary type</returns>
        public static ConditionalSummaryType GetMeasureConditionType(MeasureConditionType type)
        {
            switch (type)
            {
                case MeasureConditionType.None:
                    return ConditionalSummaryType.None;
                case MeasureConditionType.Average:
                    return ConditionalSummaryType.Average;
                case MeasureConditionType.Count:
                    return ConditionalSummaryType.Count;
                case MeasureConditionType.Max:
                    return ConditionalSummaryType.Max;
                case MeasureConditionType.Min:
                    return ConditionalSummaryType.Min;
                case MeasureConditionType.Sum:
                    return ConditionalSummaryType.Sum;
                case MeasureConditionType.DistinctCount:
                    return ConditionalSummaryType.DistinctCount;
                default:
                    return ConditionalSummaryType.None;
            }
        }
        /// <summary>
        /// method for get the DimensionConditionType with mapping from DOM 
        /// </summary>
        /// <param name="type">type from DOM side</param>
        /// <returns>return the Dimension condition summary type</returns>
        public static ConditionalSummaryType GetDimensionConditionType(DimensionConditionType type)
        {
            switch (type)
            {
                case DimensionConditionType.None:
                    return ConditionalSummaryType.None;
                case DimensionConditionType.Last:
                    return ConditionalSummaryType.Last;
                case DimensionConditionType.First:
                    return ConditionalSummaryType.First;
                case DimensionConditionType.Recent:
                    return ConditionalSummaryType.Recent;
                case DimensionConditionType.Earliest:
                    return ConditionalSummaryType.Earliest;
                case DimensionConditionType.Equals:
                    return ConditionalSummaryType.Equals;
                default:
                    return ConditionalSummaryType.None;
            }

        }
        /// <summary>
        /// Method for set the chart items into the APP DOM
        /// </summary>
        /// <param name="widgetProperties">The parameter will return the WidgetProperties type value</param>
        /// <param name="chart">The parameter will return the ChartProperties type value</param>
        /// <param name="report">The parameter will return the Report type value</param>
        public Report SerializedChart(WidgetProperties widgetProperties, ChartProperties chart, Report report)
        {
            //Chart will be sorted in the order of Value
            string type = "None";
            List<CustomLegend> seriesCustomLegendInfo = null;
            List<CustomLegend> groupCustomLegendInfo = null;
            List<CustomLegend> customLegendInfo = null;
            // Only the last field in the "YValue" container decides the sort type. If no container
            // has that Id, FirstOrDefault returns null and the loop throws.
            if (widgetProperties.Data.Containers.Count > 0)
            {
                foreach (var fieldInfo in widgetProperties.Data.Containers
               .Where(i => i.Id == "YValue").FirstOrDefault().FieldInfos)
                {
                    // Without custom sorting, the sort type falls back to
                    // "BasedOnSortFieldCondition".
                    type = fieldInfo.CustomSorting != null ? fieldInfo.CustomSorting.CustomSortOrder : Dashboard.Base.Data.SortDirection.BasedOnSortFieldCondition.ToString();
                }
            }
            var GroupCustomLegendInfo = chart.CustomLegendInfo.GroupValues;
            // Group legends need series values. Without them, only the group values are mapped, as
            // general legends.
            if (GroupCustomLegendInfo?.Series?.Count > 0)
            {
                seriesCustomLegendInfo = GetCustomLegendsInfo(widgetProperties, chart.CustomLegendInfo.GroupValues.Series, chart.Data.Containers, false);
                groupCustomLegendInfo = GetCustomLegendsInfo(widgetProperties, chart.CustomLegendInfo.GroupValues.Values, chart.Data.Containers, false);
                customLegendInfo = GetCustomLegendsInfo(widgetProperties, chart.CustomLegendInfo.SingleValues, chart.Data.Containers, true);
            }
            else
            {
                customLegendInfo = GetCustomLegendsInfo(widgetProperties, chart.CustomLegendInfo.GroupValues.Values, chart.Data.Containers, false);
            }
            var ChartItem = new ChartItem
            {
                Type = ItemType.Chart,
                WidgetType = ItemType.Chart,
                Version = ConfigFileResolver.ConfigInfo.Version,
            };
            var ChartItemSettings = new ChartItemSettings
            {
                LabelOverflowMode = chart.Axis.CategoryAxis.LabelOverflowMode,
                EnableAnimation = chart.EnableAnimation,
                ChartType = getChartTable(chart.ChartType),
                ChartDataLabel = chart.DataLabel == "Value And Percentage" ? "ValueAndPercentage" : chart.DataLabel,
                LegendPosition = chart.LegendPosition,
                ShowLegends = chart.ShowLegend,

                ShowMarker = chart.ShowMarker,
                ShowHorizontalLine = chart.CategoryGridLines,
                ShowVerticalLine = chart.PrimaryValueGridLines,
                ValueLabelAngle = getLabelRoationValue(chart.ValueLabelRotation),

                ShowPrimaryXAxis = chart.Axis.CategoryAxis.IsEnabled,
                ShowPrimaryXAxisTitle = chart.Axis.CategoryAxis.ShowTitle,
                XCustomText = chart.Axis.CategoryAxis.Title,
                ShowPrimaryYAxis = chart.Axis.PrimaryValueAxis.IsEnabled,
                ShowPrimaryYAxisTitle = chart.Axis.PrimaryValueAxis.ShowTitle,
                YCustomText = chart.Axis.PrimaryValueAxis.Title,
                AdornmentCustomText = chart.ValueLabelSuffix,
                HasAdornmentInfo = chart.ShowValueLabels,
                ShowAdornmentInfo = chart.ShowValueLabels,
                ShowAngleValues = chart.ShowValueLabels,
                IsAdornmentCustomText = chart.ShowValueLabelSuffix,
                PieDoughnutCoefficient = 0.8,
                AngleValue = getLabelRoationValue(chart.Axis.CategoryAxis.LabelRotation),
                PrimaryAxisFormatProperties = new MeasureFormat(),
                PrimaryAxisFormat = DataValueFormat.Default,
                SecondaryAxisFormat = DataValueFormat.Default,
                SecondaryAxisFormatProperties = new MeasureFormat(),
                AllowDrilldown = chart.IsEnableDrillDown,
                IsBasicChartType = chart.IsBasicChartType,
                SortType = type,
                SortedMeasure = new HeaderAliasPair(),
                UseDefaultPalette = chart.IsDefaultColorPalette,
                IsCustomLegend = chart.IsCustomLegend,
                IsGroupCustomLegend = chart.CustomLegendInfo.Type == "Group" ? true : false,
                IsGeneralCustomLegend = chart.CustomLegendInfo.Type == "Group" ? false : true,
                CustomLegendSeriesFormat = chart.CustomLegendInfo.Format,
                CustomLegends = customLegendInfo,
                SeriesCustomLegends = seriesCustomLegendInfo,
                GroupCustomLegends = groupCustomLegendInfo,
                TrendLines = GetTrendLines(chart.TrendLineSettings),
                SeriesColorPalette = getseriescolorPalette(widgetProperties, chart.ColorPaletteModel, chart.Data.Containers,
                chart.CustomLegendInfo.GroupValues?.Series?.Count > 0),
                ColorSets = chart.ColorSets == null ? new ColorSets() : GetCustomColorSettings(chart.ColorSets)
            };


            ChartItem.Properties = ChartItemSettings;
            report.DashboardItem = ChartItem;
            report.DashboardItem.IsLinked = chart.UrlLink != null ? chart.UrlLink.EnableLink : false;
            // The chart is the only widget here that tolerates a missing URL link; it gets an
            // empty link and is marked not linked.
            report.DashboardItem.DashboardLinks = chart.UrlLink != null ? PortUrlLinking(chart?.UrlLink) : new Syncfusion.Dashboard.Base.Serialization.DashboardLink();

            GetDashboardItem(widgetProperties, report.DashboardItem);

            return report;
        }
        private List<Dashboard.Base.Serialization.TrendLine> GetTrendLines(IList<Model.DOM.Chart.TrendLineSettings> trendLines)
        {
            var trendLineList = new List<Dashboard.Base.Serialization.TrendLine>();
            if (trendLines != null)
            {
                foreach (var trendline in trendLines)
                {
                    var trendlineProperty = new Dashboard.Base.Serialization.TrendLine
                    {
                        CustomName = trendline.CustomName,
                        LineColor = "#FF" + trendline.LineColor.Substring(1),
                        LineStyle = trendline.LineStyle,
                        LineType = trendline.LineType,
                        LineVisible = trendline.LineVisible,
                        Order = trendline.Order,
                        UniqueName = trendline.UniqueName,
                        Name = trendline.Name,
                    };
                    trendLineList.Add(trendlineProperty);
                }
            }
            return trendLineList;
        }
        private List<SeriesColor> getseriescolorPalette(
            WidgetProperties widgetProperties,
            IList<Model.DOM.Chart.ColorPaletteModelSetting> colorPaletteItems,
            IList<Model.DataSources.Common.FieldContainer> containers,
            bool hasRowField)
        {
            var seriesColor = new List<SeriesColor>();
            foreach (var item in colorPaletteItems)
            {
                var seriesColorProperty = new SeriesColor()
                {
                    CustomColor = item.Value.Insert(1, "FF"),
                    DisplayName = item.Name,
                    IsEdited = item.IsModified
                };
                if (!string.IsNullOrEmpty(item.Id))
                {
                    seriesColorProperty.Name = replaceUniqueColumnId(widgetProperties, containers,
                        item.Id, item.Name,
                        hasRowField);
                }
                seriesColor.Add(seriesColorProperty);
            }
            return seriesColor;
        }
        private List<CustomLegend> GetCustomLegendsInfo(
            WidgetProperties widgetProperties,
            IList<Model.DOM.Chart.CustomLegendsForIndividual> customLegendItems,
            IList<Model.DataSources.Common.FieldContainer> containers,
            bool isFromIndividual)
        {
            var customLegendInfo = new List<CustomLegend>();
            foreach (var item in customLegendItems)
            {
                var customLegend = new CustomLegend
                {
                    CustomName = item.Value,
                    DisplayName = item.Name,
                    IsEdited = item.IsModified,
                    Name = ((item.Id == "None") ? item.Name : replaceUniqueColumnId(widgetProperties, containers, item.Id, item.Name, isFromIndividual))
                };
                customLegendInfo.Add(customLegend);
            }
            return customLegendInfo;
        }

        private string replaceUniqueColumnId(
            WidgetProperties widgetProperties,
            IList<Model.DataSources.Common.FieldContainer> containers,
            string uniqueColumnName, string name,
            bool isFromIndividual)
        {
            var serializedString = string.Empty;
            // The data source is looked up by the widget's data Id, so it can be null when no data
            // source has that Id.
            var dataSource = DashboardObject.DataSources
                .FirstOrDefault(i => i.Id == widgetProperties.Data.Id);
            foreach (var item in containers)
            {
                var fields = new DataFetchHelper(DashboardObject)
                    .PortFieldInfo(item.FieldInfos, dataSource);
                var columnMap = new ColumnBindingHelper().GetColumnBindings(fields);

                foreach (var field in item.FieldInfos)
                {
                    if (field.UniqueColumnName == uniqueColumnName && columnMap != null && columnMap.ContainsKey(uniqueColumnName))
                    {
                        // The 0x7F character followed by "(uniqueColumnName)" marks where the
                        // column name was. Individual legends swap "(boundName)" for this marker;
                        // group legends swap the bare bound name for the unique column name.
                        var query = '\x007f' + "(" + uniqueColumnName + ")";
                        serializedString = isFromIndividual ? name.Replace("(" + columnMap[uniqueColumnName] + ")", query)
                            : name.Replace(columnMap[uniqueColumnName], uniqueColumnName);
                    }
                }
            }
            // This returns an empty string when no container holds a field with this unique name
            // that is also in the column map. When several fields match, the last match wins.
            return serializedString;
        }

        private string getChartTable(string chartType)
        {
            if (chartType == "Stacked Column")
            {
                chartType = "StackingColumn";
            }
            else if (chartType == "Stacked Bar")
            {
                chartType = "StackingBar";
            }
            else if (chartType == "Stacked Area")
            {
                chartType = "StackingArea";
            }
            else if (chartType == "100% Stacked Column")
            {
                chartType = "StackingColumn100";
            }
            else if (chartType == "100% Stacked Bar")
            {
                chartType = "StackingBar100";
            }
            else if (chartType == "100% Stacked Area")
            {
                chartType = "StackingArea100";
            }
            else if (chartType == "Spline Area")
            {
                chartType = "SplineArea";
            }
            return chartType;
        }

        private AxisLabelRotation getLabelRoationValue(string ValueLabelRotation)
        {
            AxisLabelRotation labelRotation = AxisLabelRotation.Default;
            if (ValueLabelRotation == "-90")
            {
                labelRotation = AxisLabelRotation.Minus90Degree;
            }
            else if (ValueLabelRotation == "+90")
            {
                labelRotation = AxisLabelRotation.Plus90Degree;
            }
            else if (ValueLabelRotation == "+45")
            {
                labelRotation = AxisLabelRotation.Plus45Degree;
            }
            else if (ValueLabelRotation == "-45")
            {
                labelRotation = AxisLabelRotation.Minus45Degree;
            }
            return labelRotation;
        }

        /// <summary>
        /// Method for port the Card Wigdet in to DOM
        /// </summary>
        /// <param name="widgetProperties">The widget porperties Type which is(WidgetProperties)</param>
        /// <param name="card">The card object which is(CardProperties)</param>
        /// <param name="report">The Repord Data object which is(Report)</param>
        public Report SerializeCard(WidgetProperties widgetProperties, CardProperties card, Report report)
        {
            // Spaces are removed and the text is lowercased, e.g. "Absolute Difference" becomes
            // "absolutedifference", which is then shortened to "absolute".
            string type = card.PrimaryValueType.Replace(" ", "");

            type = type.ToLowerInvariant();
            if (type == "absolutedifference")
            {
                type = "absolute";
            }
            var CardItem = new CardItem
            {

                Type = ItemType.Card,
                WidgetType = ItemType.Card,
                Version = ConfigFileResolver.ConfigInfo.Version,
                Properties = new CardItemSettings
                {
                    ActualValueForeground = card.ActualValueForeground,
                    ActualValuePrefix = card.ActualValuePrefix,
                    TargetValuePrefix = card.TargetValuePrefix,
                    ActualValueTextAlignment = card.ValueAlignment.ToString().ToLower(),
                    CardArrangementCount = 3,
                    ArrangementType = "AutoArrange",
                    HeaderForeground = card.TitleSettings.Color,
                    HeaderText = card.TitleSettings.Text,
                    HeaderTextAlignment = card.TitleSettings.Alignment.ToString().ToLower(),
                    HigherValueGood = card.Direction,
                    ShowCustomHeader = card.HasCustomTitle,
                    ShowHeader = card.TitleSettings.Visibility,
                    ShowIndicatorOnly = card.ShowIndicatorOnly,
                    ShowSubtitle = card.SubTitleSettings.Visibility,
                    SubtitleText = card.SubTitleSettings.Visibility ? (!string.IsNullOrEmpty(card.SubTitleSettings.Text)) ? card.SubTitleSettings.Text : " " : string.Empty,
                    SubtitleTextFontSize = string.Empty,
                    SubtitleForeground = card.SubTitleSettings.Color,
                    TargetValueType = card.SecondaryValueType == "Variation" || card.SecondaryValueType == "variance" ? TargetValueType.Variance : TargetValueType.TargetValue,
                    VariationType = type,
                    HasCustomTitle = card.HasCustomTitle,
                    AdditionalValueAlignment = card.AdditionalValueAlignment.ToString().ToLower(),
                    PrimaryValueAlignment = card.PrimaryValueAlignment.ToString().ToLower(),
                    SecondaryValueAlignment = card.SecondaryValueAlignment.ToString().ToLower(),
                    EnableCompactView = card.EnableCompactView,
                    UniformFontSize = card.UniformSizing,
                    ShowActualValue = card.ShowActualValue,
                    ShowSecondaryValue = card.ShowSecondaryValue,
                    ShowPrimaryValue = card.ShowPrimaryValue,
                    ShowIndicator = card.ShowIndicator,
                    SparklineSettings = new SparkLineSettings
                    {
                        HighValueColor = card.SparklineSettings.HighValueColor,
                        LowValueColor = card.SparklineSettings.LowValueColor,
                        ShowMarker = card.SparklineSettings.ShowMarker,
                        Opacity = card.SparklineSettings.Opacity,
                        Type = GetSparkLineType(card.SparklineSettings.Type.ToString().ToLower())
                    },
                    ColorSets = card.ColorSets == null ? new ColorSets() : GetCustomColorSettings(card.ColorSets)
                },
            };
            report.DashboardItem = CardItem;
            report.DashboardItem.IsLinked = card.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(card.UrlLink);
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }

        /// <summary>
        /// method for convert the sparkline value from the DOM side
        /// </summary>
        /// <param name="value">value from the DOM</param>
        /// <returns>converted value from the dashboard dom</returns>
        private SparkLineType GetSparkLineType(string value)
        {
            switch (value)
            {
                case "line":
                    return SparkLineType.Line;
                case "column":
                    return SparkLineType.Column;
                case "area":
                    return SparkLineType.Area;
                default:
                    return SparkLineType.Line;
            }
        }
        /// <summary>
        /// Method for Port GaugeProperties into report
        /// </summary>
        /// <param name="gauge">The parameter will return the GaugeProperties data</param>
        /// <param name="widgetProperties">The parameter will return the WidgetProperties data</param>
        /// <param name="report">The parameter will return the Report data</param>
        public Report SerializeGauge(WidgetProperties widgetProperties, GaugeProperties gauge, Report report)
        {
            // Port dom to associate properties with specific datasource
            var GaugeItem = new GaugeItem
            {
                Type = ItemType.Gauge,
                WidgetType = ItemType.Gauge,
                Properties = new GaugeItemSettings
                {
                    RangeColor = gauge.RangeColor,
                    ValueDirection = gauge.Direction == Model.DOM.Gauge.Direction.HighIsGood ? "HighIsGood" : "LowIsGood",
                    CustomRange = new GaugeCustomRange
                    {
                        Minimum = gauge.MinValue,
                        Maximum = gauge.MaxValue,
                        IsCustomMax = gauge.IsCustomMax,
                        IsCustomMin = gauge.IsCustomMin,
                        IsColumnBind = gauge.IsColumnBind
                    },
                    HasGoalValue = gauge.Data.Containers.Any(i => i.Id == "TargetValue") ? true : false,
                    HasSeriesField = gauge.Data.Containers.Any(i => i.Id == "Series") ? true : false,
                    ShowRange = gauge.ShowRange,
                    ShowScaleLabel = gauge.ShowScaleLabel,
                    ShowTicks = gauge.ShowTicks,
                    ShowValueLabel = gauge.ShowValueLabel,
                    TicksHeight = gauge.TicksHeight,
                    TicksWidth = gauge.TicksWidth,
                    TicksPosition = gauge.TicksPosition == TicksPosition.Inside ? "Inside" : "Outside",
                    ScaleLabelPosition = gauge.ScaleLabelPosition == ScaleLabelPosition.Inside ? "Inside" : "Outside",
                    ValueLabelPosition = gauge.ValueLabelPosition == ValueLabelPosition.Inside ? "Inside" : "Outside",
                    ValuePointer = gauge.ValuePointer,
                    TargetPointer = gauge.TargetPointer,
                    TargetPointerColor = gauge.TargetPointerColor,
                    NeedlePointerColor = gauge.NeedlePointerColor,
                    NeedlePointerHeight = gauge.NeedlePointerHeight,
                    RangeCollection = this.GetGaugeRangeSettings(gauge),
                    EnableAnimation = gauge.EnableAnimation,
                    GaugeType = gauge.GaugeType,
                    ScaleWidth = gauge.ScaleWidth
                },
            };
            report.DashboardItem = GaugeItem;
            report.DashboardItem.IsLinked = gauge.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(gauge.UrlLink);

            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }
        /// <summary>
        /// Method for Port GaugeRangeSettings
        /// </summary>
        /// <param name="gaugeProperties">The gaugeProperties object which is(GaugeProperties)</param>
        /// <returns>The return value will be type of Gauge Range Collections</returns>
        public List<GaugeRangeSettings> GetGaugeRangeSettings(GaugeProperties gaugeProperties)
        {
            int rangeCount = gaugeProperties.RangeCollection.Count;
            var GaugeRangeSettings = new List<GaugeRangeSettings>();
            for (var i = 0; i < rangeCount; i++)
            {
                var rangeSetting = new GaugeRangeSettings
                {
                    Start = gaugeProperties.RangeCollection[i].Start,
                    End = gaugeProperties.RangeCollection[i].End,
                    Color = gaugeProperties.RangeCollection[i].Color,
                    Label = gaugeProperties.RangeCollection[i].Label,
                    Name = gaugeProperties.RangeCollection[i].Name
                };
                GaugeRangeSettings.Add(rangeSetting);
            }
            return GaugeRangeSettings;
        }
        /// <summary>
        /// Method for Port TreeMapProperties
        /// </summary>
        /// <param name="treeMap">Return the TreeMapProperties Type data</param>
        /// <param name="widgetProperties">Return the WidgetProperties Type data</param>
        /// <param name="report">Return the Report Type data</param>
        public Report SerializeTreeMap(WidgetProperties widgetProperties, TreeMapProperties treeMap, Report report)
        {
            // Port dom to associate properties with specific datasource
            var treeMapitem = new TreeMapItem();

            treeMapitem.Type = ItemType.TreeMap;
            treeMapitem.WidgetType = ItemType.TreeMap;
            treeMapitem.Version = ConfigFileResolver.ConfigInfo.Version;
            treeMapitem.Properties = new TreeMapItemSettings
            {
                ShowLegend = treeMap.ShowLegend,
                IsCustomRange = treeMap.IsCustomRange,
                SaturatedColor = treeMap.SaturatedColor,
                LegendPosition = "Bottom",
                LabelPosition = "TopLeft",
                AllowDrilldown = treeMap.EnableDrilldown,
                MinColor = treeMap.MinColor,
                MidColor = treeMap.MidColor,
                MaxColor = treeMap.MaxColor
            };

            report.DashboardItem = treeMapitem;
            report.DashboardItem.IsLinked = treeMap.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(treeMap.UrlLink);
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }
        /// <summary>
        /// Method for get the shape name value from the DOM
        /// </summary>
        /// <param name="shape">result of each type of maps</param>
        /// <returns>return the value based on the map type</returns>
        private string getSerializedShapeName(string shape)
        {
            // Only these three names get spaces added; every other shape name passes through
            // unchanged.
            switch (shape)
            {
                case "UnitedKingdom":
                    return "United Kingdom";
                case "NorthAmerica":
                    return "North America";
                case "SouthAmerica":
                    return "South America";
                default:
                    return shape;
            }
        }

        /// <summary>
        /// Method for Port BubbleMap
        /// </summary>
        /// <param name="widgetProperties">Return the WidgetProperties Data</param>
        /// <param name="bubbleMap">Return the BubbleMapProperties Data</param>
        /// <param name="report">Return the Report Data</param>
        public Report SerializeBubbleMap(WidgetProperties widgetProperties, BubbleMapProperties bubbleMap, Report report)
        {
            // Port dom to associate properties with specific datasource
            string shape = getSerializedShapeName(bubbleMap.ShapeData);
            var bubbleMapitem = new BubbleMapItem
            {
                Type = ItemType.BubbleMap,
                WidgetType = ItemType.BubbleMap,
                Version = ConfigFileResolver.ConfigInfo.Version,
                Properties = new BubbleMapItemSettings()
                {
                    BubbleColor = bubbleMap.BubbleColor,
                    Shape = shape,
                    Field = bubbleMap.ShapePropertyPath,
                    ShapeFillColor = "#E5E5E5",
                    SelectionMode = "Default",
                    ShapeFillStroke = "#FFF7F7F7",
                    Orientation = "Horizontal"
                }
            };

            report.DashboardItem = bubbleMapitem;
            report.DashboardItem.IsLinked = bubbleMap.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(bubbleMap.UrlLink);
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }

        /// <summary>
        /// Method for Port ChoroplethMap
        /// </summary>
        /// <param name="widgetProperties">Return the WidgetProperties Type data</param>
        /// <param name="choroplethMap">Return the ChoroplethMapProperties Type data</param>
        /// <param name="report">Return the Report Type data</param>
        public Report SerializeChoroplethMap(WidgetProperties widgetProperties, ChoroplethMapProperties choroplethMap, Report report)
        {
            // Port dom to associate properties with specific datasource
            string shape = getSerializedShapeName(choroplethMap.ShapeData);
            var choroplethMapitem = new ChoroplethMapItem
            {
                Type = ItemType.ChoroplethMap,
                Version = ConfigFileResolver.ConfigInfo.Version,
                WidgetType = ItemType.ChoroplethMap,
                Properties = new ChoroplethMapItemSettings()
                {
                    ShowLegend = choroplethMap.ShowLegend,
                    Shape = shape,
                    Field = choroplethMap.ShapePropertyPath,
                    SelectionMode = "Default",
                    ShapeFillStroke = "#FFF7F7F7",
                    ShapeFillColor = "#FFE0E0E0",
                    Orientation = "horizontal",
                    LabelPosition = "Top",
                    LegendPosition = "topleft",
                    LegendMode = "interactive",
                    ShowToolTip = true,
                    ColorScale = "ThreeScaleColor",
                    CustomRangeColors = { "#77A7FB", "#E57368", "#FBCB43", "#34B67A", "#F1AB68", "#6CC2D9", "#195962", "#E18878", "#1AA27D" },
                    IsPaletteColor = choroplethMap.IsPaletteColor,
                    MaxColor = choroplethMap.MaxColor,
                    MinColor = choroplethMap.MinColor
                }
            };
            report.DashboardItem = choroplethMapitem;
            report.DashboardItem.IsLinked = choroplethMap.UrlLink.EnableLink;
            report.DashboardItem.DashboardLinks = PortUrlLinking(choroplethMap.UrlLink);
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }
        /// <summary>
        /// Method for porting the ComboBox Properties into report
        /// </summary>
        /// <param name="widgetProperties">Return the WidgetProperties data</param>
        /// <param name="comboBox">Return the ComboBoxProperties data</param>
        /// <param name="report">Return the report data</param>
        public Report SerializeComboBox(WidgetProperties widgetProperties, ComboBoxProperties comboBox, Report report)
        {
            var ComboBoxItem = new ComboBoxItem
            {
                Type = ItemType.FilterComboBox,
                WidgetType = ItemType.FilterComboBox,
                Version = ConfigFileResolver.ConfigInfo.Version,
                EnableMultipleSelection = comboBox.EnableMultiSelection,
                EnableMultiSelection = comboBox.EnableMultiSelection,
                SelectFirstItemByDefault = comboBox.SelectFirstItemByDefault,
                DefaultSelectedIndices = comboBox.DefaultSelectedIndices
            };
            report.DashboardItem = ComboBoxItem;
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }
        /// <summary>
        /// Method for porting the DatePicker Properties into report
        /// </summary>
        /// <param name="widgetProperties">Return the WidgetProperties data</param>
        /// <param name="datePicker">Return the DatePickerProperties data</param>
        /// <param name="report">Return the report data</param>
        public Report SerializeDatePicker(WidgetProperties widgetProperties, DatePickerProperties datePicker, Report report)
        {
            var DatePickerItem = new DatePickerItem
            {

                Type = ItemType.DatePicker,
                WidgetType = ItemType.DatePicker,
                Version = ConfigFileResolver.ConfigInfo.Version,

                HighlightAvailableDates = datePicker.HighlightAvailableDates,
                LimitDates = datePicker.LimitDates,
                ShowRangeView = datePicker.Type == Syncfusion.Dashboard.Web.Serialization.Model.DOM.DatePicker.DatePickerType.Range,
                ShowCustomDatePicker = true
            };
            report.DashboardItem = DatePickerItem;
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }


        /// <summary>
        /// Method for porting the ListBox Properties in to report
        /// </summary>
        /// <param name="widgetProperties">The parameter will return the WidgetProperties Type</param>
        /// <param name="listBox">The parameter will return the ListBoxProperties Type</param>
        /// <param name="report">The parameter will return the report Type</param>
        public Report SerializeListBox(WidgetProperties widgetProperties, ListBoxProperties listBox, Report report)
        {
            var listBoxItem = new ListBoxItem
            {
                Type = ItemType.ListBox,
                WidgetType = ItemType.ListBox,
                Version = ConfigFileResolver.ConfigInfo.Version,
                Properties = new ListBoxItemProperties
                {
                    EnableMultipleSelection = listBox.EnableMultiSelection,
                    EnableMultiSelection = listBox.EnableMultiSelection
                }
            };
            report.DashboardItem = listBoxItem;
            GetDashboardItem(widgetProperties, report.DashboardItem);
            return report;
        }


        /// <summary>
        /// Method to port the rangeSlider widget 
        /// </summary>
        /// <param name="widgetProperties">widget properties</param>
        /// <param name="rangeSliderProperties">range slider properties</param>
        /// <param name="report">dashboard dom object</param>
        /// <returns>return the port the range slider</returns>
        public Report SerializeRangeSlider(WidgetProperties widgetProperties,
            RangeSliderProperties rangeSliderProperties, Report report)
        {
            var rangeSliderItem = new RangeSliderItem
            {
                Type = ItemType.RangeSlider,
                WidgetType = ItemType.RangeSlider,
                Version = ConfigFileResolver.ConfigInfo.Version,
                Properties = new RangeSliderItemSettings()
                {
                    Orientation = rangeSliderProperties.Orientation == RangeSliderProperties.RangeSliderOrientation.Horizontal ? "Horizontal" : "Vertical",
                    RangeType = rangeSliderProperties.Type == RangeSliderProperties.RangeSliderType.SingleThumb ? "MinRange" : "Range"
                }
            };

            report.DashboardItem = rangeSliderItem;
            GetDashboardItem(widgetProperties, report.DashboardItem);
            // This runs after GetDashboardItem because SelectedFilterValues is only filled there.
            // Only single-thumb sliders get the padded lower bound.
            if ((widgetProperties as RangeSliderProperties).Type == RangeSliderProperties.RangeSliderType.SingleThumb
                && report?.DashboardItem?.SelectedFilterValues?.Count != 0)
            {
                // The inserts below assume the first selected filter exists once the count is
                // non-zero.
                if (report?.DashboardItem?.SelectedFilterValues[0]?.MeasureFilterInfo?.Values.Count == 1)
                {
                    // A single-thumb slider stores only one measure value, so 0 is put in front to
                    // form a start/end pair. For example, [50] becomes [0, 50].
                    report?.DashboardItem.SelectedFilterValues[0].MeasureFilterInfo.Values.Insert(0, 0);
                }
                if (report?.DashboardItem?.SelectedFilterValues[0]?.DateFilterInfo?.DateFilterList.Count == 1)
                {
                    var standardDateTimeFormat = report?.DashboardItem.SelectedFilterValues[0].DateFilterInfo.DateFormat
                        ?? DateTimeFormat.yyyy_MM_dd_HH_mm_ss;
                    // A default DateTime is year 1 at midnight. With a Year format the inserted
                    // lower bound is "1"; otherwise it is DateTime.MinValue written in the current
                    // culture.
                    var date = new DateTime();
                    report?.DashboardItem.SelectedFilterValues[0].DateFilterInfo.DateFilterList.Insert(
                        0,
                        standardDateTimeFormat == DateTimeFormat.Year ?
                        date.Year.ToString() : System.DateTime.MinValue.ToString());
                }
            }
            return report;
        }
        /// <summary>
        /// Method to Serialize the Label Properties
        /// </summary>
        /// <param name="widgetProperties">The parameter will return the WidgetProperties data</param>
        /// <param name="labelProperties">The parameter will return the label wiget properties data</param>
        /// <param name="report">The parameter will return the report data</param>
        public Report SerializeLabel(WidgetProperties widgetProperties, LabelProperties labelProperties, Report report)
        {


            List<Paragraph> list = null;

            list = GetParagraph(labelProperties.LineCollection);

            // Port dom to associate properties with specific datasource
            var labelItem = new LabelItem
            {

                Type = ItemType.Label,
                WidgetType = ItemType.Label,
                Version = ConfigFileResolver.ConfigInfo.Version,
                FormatText = new FormattedText { RichTextParagraphs = list },
                HighlightedColor = labelProperties.LabelBackgroundColor != null ? "#FF" + labelProperties.LabelBackgroundColor.Substring(1) : "#FFFFFFFF"
            };
            report.DashboardItem = labelItem;
            GetDashboardItem(widgetProperties, report.DashboardItem);


            return report;
        }
        private Report SerializedRTE(WidgetProperties widgetProperties, RTEProperties rtEditor, Report report)
        {
            // Port dom to associate properties with specific datasource
            var Item = new RTEItem
            {
                Type = ItemType.RichTextEditor,
                WidgetType = ItemType.RichTextEditor,
                Version = ConfigFileResolver.ConfigInfo.Version,
                Data = rtEditor.Value,
                VerticalPositioning = rtEditor.VerticalAlign
            };
            report.DashboardItem = Item;
            GetDashboardItem(widgetProperties, report.DashboardItem);


            return report;
        }
        /// <summary>
        /// Method to port the ImageElement Properties
        /// </summary>
        /// <param name="widgetProperties">The parameter will return the WidgetProperties data</param>
        /// <param name="imageProperties">The parameter will return the ImageProperties data</param>
        /// <param name="report">The parameter will return the report data</param>
        public Report SerializedImage(WidgetProperties widgetProperties, ImageProperties imageProperties, Report report)
        {
            // Port dom to associate properties with specific datasource
            var Item = new ImageItem
            {
                Type = ItemType.Image,
                WidgetType = ItemType.Image,
                Version = ConfigFileResolver.ConfigInfo.Version,
                Stretch = SetImageMode(imageProperties.Stretch),
                IsInPackage = imageProperties.IsInPackage,
                IsURL = imageProperties.IsURL,
                IsImageExist = imageProperties.IsImageExist,
                URLPattern = imageProperties.URLPattern,
                ImageUrl = imageProperties.ImageUrl,
                ImageSource = SetImageSource(imageProperties.ImageSource),
                BindDataIsChecked = imageProperties.BindDataIsChecked,
                ImageName = imageProperties.ImageName,
                ImagePath = imageProperties.ImagePath
            };

            report.DashboardItem = Item;
            GetDashboardItem(widgetProperties, report.DashboardItem);
            // These are set after GetDashboardItem so they replace the generic values: the image's
            // own configuration rule and its own filter flag.
            report.DashboardItem.IsControlConfigured = ImageControlConfigure(imageProperties, widgetProperties);
            report.DashboardItem.IgnoreMasterFilter = imageProperties.IgnoreFilterActions;
            // Label is created inside GetDashboardItem, so these export flags must be set after
            // that call.
            report.DashboardItem.Label.EnablePdfExport = imageProperties.EnablePdfExport;
            report.DashboardItem.Label.EnableImageExport = imageProperties.EnableImageExport;

            return report;
        }
        /// <summary>
        /// Method to check the Image Control configuration
        /// </summary>
        /// <param name="imageProperties">Return the ImageProperties data</param>
        /// <param name="widgetproperties">Return the WidgetProperties data</param>
        public bool ImageControlConfigure(ImageProperties imageProperties, WidgetProperties widgetproperties)
        {
            // There are three ways an image counts as configured: bound data with URL and at least
            // one container; an unbound URL with no image name and a pattern that is neither blank
            // nor a bare "{0}"; or a named image that is neither URL nor bound.
            if (imageProperties.BindDataIsChecked && imageProperties.IsURL && widgetproperties.Data.Containers.Count > 0)
            {
                return true;
            }
            else if (imageProperties.IsURL && !imageProperties.BindDataIsChecked && string.IsNullOrEmpty(imageProperties.ImageName) &&
                imageProperties.URLPattern != "{0}" && !string.IsNullOrWhiteSpace(imageProperties.URLPattern))
            {
                return true;
            }
            else if (imageProperties.ImageName != null && !imageProperties.IsURL && !imageProperties.BindDataIsChecked)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Method to set the ImageSource From the DOM side
        /// </summary>
        /// <param name="imgSource">Return the ImageSource Properties</param>
        public string SetImageSource(string imgSource)
        {
            string imageSource = null;
            if (imgSource == "Parameterized URL")
            {
                imageSource = "ParameterizedURL";
            }
            else
            {
                imageSource = imgSource;
            }
            return imageSource;
        }
        /// <summary>
        /// Method to set the ImageMode From the DOM Side
        /// </summary>
        /// <param name="imgMode">Return the img stretch mode</param>
        public string SetImageMode(string imgMode)
        {
            string imageSource = null;
            if (imgMode == "Default")
            {
                imageSource = "None";
            }
            else if (imgMode == "Uniform To Fill")
            {
                imageSource = "UniformToFill";
            }
            else
            {
                imageSource = imgMode;
            }
            return imageSource;
        }

        private List<Paragraph> GetParagraph(List<LineProperties> Line)
        {
            var richTextParagarph = new List<Paragraph>();

            foreach (var line in Line)
            {
                var paragraph = new Paragraph
                {
                    Runs = getTextProperty(line.TextCollections[0].Text),
                    TextAlignment = line.LineStyleProperties.LineTextAlignment
                };

                richTextParagarph.Add(paragraph);
            }
            return richTextParagarph;
        }
        private List<RichTextRun> getTextProperty(List<TextProperties> text)
        {
            var textProperty = new List<RichTextRun>();

            foreach (var Text in text)
            {

                var columnHeaderRun = new RichTextRun
                {
                    Text = Text.Content,
                    FontFamily = Text.TextStyle.FontFamily,
                    ForegroundColor = "#FF" + Text.TextStyle.FontColor.Substring(1),
                    FontSize = Convert.ToDouble(Text.TextStyle.FontSize.Replace("px", "")),
                    Bold = Text.TextStyle.FontWeight == FontWeight.Bold.ToString() ? true : false,
                    Italic = Text.TextStyle.FontStyle == FontStyle.Italic.ToString() ? true : false,
                    Underline = Text.TextStyle.TextDecoration == TextDecoration.Underline.ToString() ? true : false,
                    BackgroundColor = "#FF" + Text.TextStyle.TextHighlightColor.Substring(1),
                };
                textProperty.Add(columnHeaderRun);
            }
            return textProperty;
        }

        /// <summary>
        /// Method for set the configuration from the dashboard DOM
        /// </summary>
        /// <param name="widgetProperties">The parameter will return the WidgetProperties contains the data</param>
        /// <param name="dashboardItem">The parameter will return the DashboardItem Info</param>
        public void GetDashboardItem(WidgetProperties widgetProperties, DashboardItem dashboardItem)
        {
            dashboardItem.Name = widgetProperties.UniqueName;
            dashboardItem.ReportName = widgetProperties.UniqueName;
            // A missing or blank UniqueId gets a new Guid on every call, so the item Id is not
            // stable across runs. A non-Guid value makes Guid.Parse throw.
            dashboardItem.Id = string.IsNullOrEmpty(widgetProperties.UniqueId)
                || string.IsNullOrWhiteSpace(widgetProperties.UniqueId) ? Guid.NewGuid() : Guid.Parse(widgetProperties.UniqueId);
            dashboardItem.DataSource = widgetProperties.Data.DataSetName;
            dashboardItem.UniqueDataSourceName = widgetProperties.Data.Id;
            // This combines the widget type and the Id, e.g. "Chart_" followed by the Guid.
            dashboardItem.UniqueReportName = dashboardItem.WidgetType + "_" + dashboardItem.Id.ToString();
            dashboardItem.Row = widgetProperties.ContainerSettings.Bounds.Row;
            dashboardItem.RowSpan = widgetProperties.ContainerSettings.Bounds.RowSpan;
            dashboardItem.Column = widgetProperties.ContainerSettings.Bounds.Column;
            dashboardItem.ColumnSpan = widgetProperties.ContainerSettings.Bounds.ColumnSpan;
            dashboardItem.DisplayName = widgetProperties.ContainerSettings.Title;
            if (widgetProperties.FilterSettings != null)
            {
                dashboardItem.IgnoreMasterFilter = widgetProperties.FilterSettings.IgnoreFilterActions;
                dashboardItem.IsMasterFilter = widgetProperties.FilterSettings.ActAsMasterWidget;
            }
            // An item counts as configured only when at least one container holds a field. Image
            // widgets overwrite this afterwards.
            dashboardItem.IsControlConfigured = widgetProperties.Data.Containers.Count > 0 && widgetProperties.Data.Containers.Any(i => i.FieldInfos.Count > 0) ? true : false;
            dashboardItem.Label = GetLabelSettings(widgetProperties.ContainerSettings);
            if (widgetProperties.SelectedFilterValues != null)
            {
                dashboardItem.SelectedFilterValues = GetSelectedFilterValues(widgetProperties.SelectedFilterValues);
            }
        }
        /// <summary>
        /// Method for get the label settings
        /// </summary>
        /// <param name="containerSettings">The parameter will return the ContainerSettings Info</param>
        public LabelSettings GetLabelSettings(ContainerSettings containerSettings)
        {
            var label = new LabelSettings()
            {
                EnableComment = containerSettings.EnableComment,
                EnableCsvExport = containerSettings.EnableCsvExport,
                EnableExcelExport = containerSettings.EnableExcelExport,
                EnableImageExport = containerSettings.EnableImageExport,
                EnablePdfExport = containerSettings.EnablePdfExport,
                HeaderHeight = 20,
                HeaderLabelBackground = "#FFFFFF",
                HeaderText = containerSettings.Title,
                HeaderLabelForeground = "FF" + containerSettings.TextColor,
                ShowHeader = containerSettings.ShowHeader,
                ShowMaximize = containerSettings.ShowMaximize,
                ShowBorder = containerSettings.ShowBorder,
                LabelAlignment = containerSettings.TextAlignment.ToString(),
                CornerRadius = containerSettings.CornerRadius,
                Description = containerSettings.Description,
                ShowDescription = (!string.IsNullOrEmpty(containerSettings.Description))
                && containerSettings.Description.Trim().Length > 0,
                ShowLinkIcon = containerSettings.ShowLinkIcon,
                SubTitle = containerSettings.SubTitle
            };
            return label;
        }
        /// <summary>
        /// Method to get the custom color settings
        /// </summary>
        /// <param name="colorSettings">The parameter will return the ColorSets</param>
        public ColorSets GetCustomColorSettings(ColorSets colorSettings)
        {
            return new ColorSets
            {
                ColorSettingsList = colorSettings.ColorSettingsList,
                IsMeasure = colorSettings.IsMeasure,
                SelectedDatasource = colorSettings.SelectedDatasource,
            };
        }

        /// <summary>
        /// Method for port the selected filter values
        /// </summary>
        /// <param name="widgetInitialSelectionValues">widget initial values</param>
        /// <returns>return the list of selected filter values</returns>

        public List<Base.Serialization.SelectedFilterValue> GetSelectedFilterValues(List<Web.Serialization.Model.DOM.SelectedFilterValue> widgetInitialSelectionValues)
        {
            var selectedFilterValues = new List<Base.Serialization.SelectedFilterValue>();
            foreach (var filterValue in widgetInitialSelectionValues)
            {
                var selectedFilterValue = new Base.Serialization.SelectedFilterValue();

                selectedFilterValue.UniqueColumnName = filterValue.UniqueColumnName;

                selectedFilterValue.ReportName = filterValue.ReportName;

                selectedFilterValue.IsStdDateTime = filterValue.IsStdDateTime;

                DimensionFilter dimensionValue = null;

                MeasureFilters measureValue = null;

                DateFilter dateValue = null;

                if (filterValue.InitialDimensionFilter?.Text?.Count > 0)
                {
                    dimensionValue = new DimensionFilter();
                    dimensionValue.Text = filterValue.InitialDimensionFilter.Text;
                    // The condition enum's name must also exist in TextFilterOption, since it is
                    // converted through its name.
                    dimensionValue.Conditions = (TextFilterOption)Enum.Parse(
                        typeof(TextFilterOption),
                        filterValue.InitialDimensionFilter.DimesnionFilterCondition.ToString());
                }

                if (filterValue.InitialMeasureFilter?.Values?.Count > 0)
                {
                    measureValue = new MeasureFilters();
                    measureValue.Values = filterValue.InitialMeasureFilter.Values;
                    measureValue.Conditions = (NumberFilterOption)Enum.Parse(
                       typeof(NumberFilterOption),
                       filterValue.InitialMeasureFilter.MeasureFilterCondition.ToString());
                }
                if (filterValue.InitialDateFilter?.DateFilterList?.Count > 0)
                {
                    dateValue = new DateFilter();
                    // Each DOM enum is converted to its base enum by name, so the names must match
                    // on both sides, or Enum.Parse throws.
                    dateValue.Action = (FilterColumnAction)Enum.Parse(
                        typeof(FilterColumnAction),
                        filterValue.InitialDateFilter.DateFilterCondition.ToString());
                    dateValue.DateFilterList = filterValue.InitialDateFilter.DateFilterList;
                    dateValue.DisplayDateFilterList = filterValue.InitialDateFilter.DisplayDateFilterList;
                    dateValue.DateFormat = (DateTimeFormat)Enum.Parse(
                        typeof(DateTimeFormat),
                        filterValue.InitialDateFilter.DateFormat.ToString());
                    dateValue.DateFilterType = (InitialDateType)Enum.Parse(
                        typeof(InitialDateType),
                        filterValue.InitialDateFilter.DateFilterType.ToString());
                }

                selectedFilterValue.DimensionFilterInfo = dimensionValue;
                selectedFilterValue.MeasureFilterInfo = measureValue;
                selectedFilterValue.DateFilterInfo = dateValue;
                selectedFilterValues.Add(selectedFilterValue);
            }
            return selectedFilterValues;
        }

        /// <summary>
        /// method for Port the Dashbaord DataSource
        /// </summary>
        /// <param name="widget">The parameter will return the widget datasource Info</param>
        /// <param name="report">The parameter will return the report Info</param>
        /// <param name="uniqueId">The parameter will return the id num</param>
        /// <returns>Returns the report Info</returns>
        public Report ReportSerialization(WidgetProperties widget, Report report, ref int uniqueId)
        {
            var ds = DashboardObject.DataSources.ToList()
                .Where(i => i.Id == widget.Data.Id).FirstOrDefault();
            // When no data source matches the widget's data Id, the report keeps only its
            // dashboard item and gets no relational fields.
            if (ds != null)
            {
                // Expression fields are added to the source fields so that FieldInfoSerialization
                // can resolve calculated columns by Id.
                var allFields = ds.GetAllSourceFields(false);

                if (ds.Expressions != null && ds.Expressions.Count > 0)
                {
                    foreach (DataSourceExpressionField field in ds.Expressions)
                    {
                        allFields.Add(field);
                    }
                }

                report.RelationalReport.ReportName = widget.UniqueName;
                report.RelationalReport.IsRawData = false;
                report.RelationalReport.DatasourceName = widget.Data.DataSetName;
                report.RelationalReport.EnableTreeViewFilter = true;

                // The tree view filter starts as true, and each field with a top-N filter
                // overrides it, so the last such field decides.
                widget.Data.Containers
                  .ForEach(container => container.FieldInfos
                      .ForEach(fields =>
                      {
                          if (fields.FilterInfo != null &&
                              fields.FilterInfo.DimensionFilterInfo != null &&
                              fields.FilterInfo.DimensionFilterInfo.TopNFilterInfo != null)
                          {
                              report.RelationalReport.EnableTreeViewFilter =
                              fields.FilterInfo.DimensionFilterInfo.TopNFilterInfo.IsHierarchicalFilter;
                          }
                      }));

                // The column elements are emptied before they are rebuilt from the containers.
                // Row, calculation and KPI lists are added to without clearing.
                report.RelationalReport.ColumnElements.Clear();
                foreach (var container in widget.Data.Containers)
                {


                    foreach (var field in container.FieldInfos)
                    {
                        var fieldInfo = field.IsKPIColumn && field.KPIColumnInfo != null
                              ? field.ToBaseKpiFieldInfo() : this.FieldInfoSerialization(field, allFields, ds, report.DashboardItem.Type);

                        if (field.IsKPIColumn && field.KPIColumnInfo != null)
                        {
                            var fieldInfos = report.RelationalReport.ColumnElements
                                .Concat(report.RelationalReport.RowElements);

                            // The KPI's actual and target columns are looked up among the column
                            // and row elements already added. They must come from containers
                            // processed earlier in this loop; when no match is found,
                            // FirstOrDefault returns null and reading Key throws.
                            fieldInfo.KpiInfo.ActualColumn.Key = fieldInfos.FirstOrDefault(
                                i => i.UniqueColumnName == fieldInfo.KpiInfo.ActualColumn.UniqueColumName).Key;
                            // The summary type text must parse as a SummaryType name, or
                            // Enum.Parse throws.
                            fieldInfo.KpiInfo.ActualColumn.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), fieldInfos.FirstOrDefault(
                                i => i.UniqueColumnName == fieldInfo.KpiInfo.ActualColumn.UniqueColumName).SummaryType);

                            fieldInfo.KpiInfo.TargetColumn.Key = fieldInfos.FirstOrDefault(
                                i => i.UniqueColumnName == fieldInfo.KpiInfo.TargetColumn.UniqueColumName).Key;
                            fieldInfo.KpiInfo.TargetColumn.SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), fieldInfos.FirstOrDefault(
                                i => i.UniqueColumnName == fieldInfo.KpiInfo.TargetColumn.UniqueColumName).SummaryType);

                            report.RelationalReport.KpiElements.Add(fieldInfo);
                        }
                        else if (fieldInfo != null)
                        {
                            // The position depends on both the container Id and the item type. An
                            // empty position adds the field nowhere, so containers not listed in
                            // GetSchemaPosition are dropped.
                            string schemaPosition = this.GetSchemaPosition(container.Id, report.DashboardItem.Type);
                            if (schemaPosition == "Column")
                            {
                                if (container.Id == "StartValue")
                                {
                                    fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.Start;
                                }
                                else if (container.Id == "EndValue")
                                {
                                    fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.End;
                                }
                                else if (container.Id == "Size")
                                {
                                    fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.Size;
                                }
                                else
                                {
                                    fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.Column;
                                }
                                report.RelationalReport.ColumnElements.Add(fieldInfo);
                            }
                            else if (schemaPosition == "Row")
                            {
                                fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.Row;
                                report.RelationalReport.RowElements.Add(fieldInfo);
                            }
                            else if (schemaPosition == "Calculation")
                            {
                                fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.Calculation;
                                report.RelationalReport.Calculations.Add(fieldInfo);
                            }
                            else if (schemaPosition == "AdditionalColumn")
                            {
                                fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.AdditionalColumn;
                                report.RelationalReport.ColumnElements.Add(fieldInfo);
                            }
                            else if (schemaPosition == "SparklineColumn")
                            {
                                fieldInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.SparklineColumn;
                                report.RelationalReport.ColumnElements.Add(fieldInfo);
                            }
                        }
                    }
                }
            }
            return report;
        }

        /// <summary>
        /// Method to get the schema position
        /// </summary>
        /// <param name="id">Return the Alias Name</param>
        /// <param name="controlType">Return the Dashboard Item Type</param>
        public string GetSchemaPosition(string id, ItemType controlType)
        {
            // An empty position is returned for any container Id not named under its item type.
            // ReportSerialization then adds no field for it.
            string position = string.Empty;
            switch (controlType)
            {
                case ItemType.Chart:
                    if (id == "YValue")
                    {
                        position = "Column";
                    }
                    else if (id == "Column")
                    {
                        position = "Row";
                    }
                    else if (id == "Row")
                    {
                        position = "Calculation";
                    }
                    break;
                case ItemType.Grid:
                    // Grid hidden columns are placed in rows; every other grid container is a
                    // column.
                    if (id == "HiddenColumn")
                    {
                        position = "Row";
                    }
                    else
                    {
                        position = "Column";
                    }
                    break;
                case ItemType.FilterComboBox:
                case ItemType.ListBox:
                case ItemType.RangeSlider:
                case ItemType.DatePicker:
                    position = "Column";
                    break;
                case ItemType.BubbleMap:
                    if (id == "Value")
                    {
                        position = "Column";
                    }
                    else if (id == "Shape")
                    {
                        position = "Row";
                    }
                    break;
                case ItemType.ChoroplethMap:
                    if (id == "Calculations")
                    {
                        position = "Calculation";
                    }
                    else if (id == "Value")
                    {
                        position = "Column";
                    }
                    else if (id == "Shape")
                    {
                        position = "Row";
                    }
                    break;
                case ItemType.TreeMap:
                    if (id == "Value")
                    {
                        position = "Column";
                    }
                    else if (id == "Column")
                    {
                        position = "Row";
                    }
                    break;
                case ItemType.Card:
                    if (id == "Series")
                    {
                        position = "Calculation";
                    }
                    else if (id == "ActualValue")
                    {
                        position = "Column";
                    }
                    else if (id == "TargetValue")
                    {
                        position = "Row";
                    }
                    else if (id == "CustomValue")
                    {
                        position = "AdditionalColumn";
                    }
                    else if (id == "Sparkline")
                    {
                        position = "SparklineColumn";
                    }
                    break;
                case ItemType.HeatMap:
                    if (id == "Value" || id == "Size")
                    {
                        position = "Column";
                    }
                    else if (id == "X-Axis")
                    {
                        position = "Row";
                    }
                    else if (id == "Y-Axis")
                    {
                        position = "Calculation";
                    }
                    break;
                case ItemType.Gauge:
                    if (id == "Series") { position = "Calculation"; }
                    else if (id == "ActualValue" || id == "StartValue" || id == "EndValue") { position = "Column"; }
                    else if (id == "TargetValue") { position = "Row"; }
                    break;
                default:
                    position = "Column";
                    break;
            }
            return position;
        }
        /// <summary>
        /// method for port the field info from the field to dashboards
        /// </summary>
        /// <param name="field">field info</param>
        /// <param name="allFields">data source fields</param>
        /// <param name="dataSource">data source</param>
        /// <param name="controlType">control type</param>
        /// <returns>porting field info</returns>
        public Dashboard.Base.Serialization.FieldInfo FieldInfoSerialization(Model.DataSources.Common.FieldInfo field, List<DataSourceField> allFields, DataSource dataSource, ItemType controlType)
        {
            // The first connection of the data source decides the provider type. First() throws
            // when the data source has no connection ids.
            var connType = DashboardSerializer.GetConnectionType(DashboardObject.Connections.Get(dataSource.ConnectionIds.First()).GetType().Name);
            var providerType = DashboardSerializer.GetConnectionProviderType(connType);
            GetOdbcDbmsType(connType);
            var schemaInfo = allFields
                .FirstOrDefault(i => i.Id == field.Id);
            // The table is resolved from the schema field's table Id and may be null. Only the
            // non-expression branch below reads table.Id.
            var table = dataSource.Tables.FirstOrDefault(i => i.Id == schemaInfo?.SourceQueryField?.TableId);

            if (schemaInfo != null)
            {

                schemaInfo = field.ToDataSourceFieldDOM(schemaInfo);
                schemaInfo.SourceQueryField.Order = field.Sorting.ToQueryOrderDOM();
                // Measures and custom-sorted fields take the custom order, which is null for a
                // measure without custom sorting. Other dimensions default to alphabetical
                // ascending.
                schemaInfo.SourceQueryField.Sorting = field.CustomSorting != null || field.FieldType == Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldType.Measures
                    ? field?.CustomSorting?.ToQueryCustomOrderDOM()
                    : new AlphabeticOrder() { Order = QueryOrder.Asc };

                Base.Serialization.FieldInfo fieldInfo = schemaInfo is DataSourceExpressionField ?
                    (schemaInfo as DataSourceExpressionField).ToExpressionFieldInfo(
                    dataSource,
                    providerType)
                    : schemaInfo.ToFieldInfo(
                    table.Id,
                    dataSource.Name,
                    providerType,
                    dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable,
                    table is DataSourceProgrammabilityTable ? ConnectionOption.StoredProcedure : ConnectionOption.TablesAndViews);

                fieldInfo.UniqueColumnName = field.UniqueColumnName;

                fieldInfo.DateTimeFormat = field.DateTimeFormat.ToDateTimeFormatDOM();

                fieldInfo.IsExpression = field.IsExpression;

                fieldInfo.IsAggregation = field.IsAggregatedExpression;

                // Range sliders keep whatever column type ToFieldInfo gave; every other type is
                // forced to Measure or Dimension from the incoming field type.
                if (controlType != ItemType.RangeSlider)
                {
                    fieldInfo.CustomColumnType = field.FieldType == Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldType.Measures
                    ? Base.Data.FieldType.Measure
                    : Base.Data.FieldType.Dimension;
                }

                if (controlType == ItemType.DatePicker)
                {
                    var filterInfos = field?.FilterInfo?.RelativeDateOptions;
                    // A date picker uses RelativeDate format only when relative date options
                    // exist. Otherwise it uses the full standard date-time format and ignores the
                    // field's own format.
                    fieldInfo.DateTimeFormat = filterInfos  != null ? 
                        DateTimeFormat.RelativeDate : DateTimeFormat.yyyy_MM_dd_HH_mm_ss;
                    if (field?.FilterInfo?.RelativeDateOptions != null)
                    {
                        filterInfos.ForEach(dateInfo =>
                        {
                            fieldInfo.RelativeDateItems.Add(new RelativeDateInfo
                            {
                                DisplayText = dateInfo.DisplayText,
                                Filter = new RelativeDateFilter
                                {
                                    Instance = (DateInstance)Enum.Parse(typeof(DateInstance), dateInfo.Filter.DateInstance),
                                    Range = dateInfo.Filter.Range,
                                    RelativeDateFormatType = (RelativeDateFormat)Enum.Parse(typeof(RelativeDateFormat), dateInfo.Filter.RelativeDateFormat),
                                    UniqueColumnName = fieldInfo.UniqueColumnName,
                                    UseAnchorDate = dateInfo.Filter.UseAnchorDate,
                                    AnchorDate = dateInfo.Filter.AnchorDate,
                                    StartDate = dateInfo.Filter.StartDate,
                                    EndDate = dateInfo.Filter.EndDate,
                                },
                                IsCustomRange = dateInfo.IsCustomRange
                            });
                        });
                    }
                }

                // Time-only columns would show a date under StandardDate, so they switch to
                // StandardTime. Other formats are left as set.
                if (fieldInfo.ActualDataType.ToLower() == "time" || fieldInfo.ActualDataType.ToLower() == "time without time zone" || fieldInfo.ActualDataType.ToLower() == "time with time zone")
                {
                    if (fieldInfo.DateTimeFormat == DateTimeFormat.StandardDate)
                    {
                        fieldInfo.DateTimeFormat = DateTimeFormat.StandardTime;
                    }
                }

                if (field.MeasureFormatting != null)
                {
                    fieldInfo.Format = field.MeasureFormatting.FormatType.ConvertToXmlFormat();
                    fieldInfo.FormatProperties = new MeasureFormat
                    {
                        Culture = field.MeasureFormatting.Culture,
                        DecimalPoints = field.MeasureFormatting.DecimalPoints,
                        FormatType = field.MeasureFormatting.FormatType.ConvertToXmlFormat(),
                        NegativeValueFormat = NegativeValueFormat.Default,
                        Prefix = string.IsNullOrEmpty(field.MeasureFormatting.Prefix) ? string.Empty : field.MeasureFormatting.Prefix,
                        Suffix = string.IsNullOrEmpty(field.MeasureFormatting.Suffix) ? string.Empty : field.MeasureFormatting.Suffix,
                        DecimalSeparator = new Separators
                        {
                            AliasValue = field.MeasureFormatting.DecimalSeparator.AliasValue,
                            CurrentValue = field.MeasureFormatting.DecimalSeparator.CurrentValue
                        },
                        GroupSeparator = new Separators
                        {
                            AliasValue = field.MeasureFormatting.GroupSeparator.AliasValue,
                            CurrentValue = field.MeasureFormatting.GroupSeparator.CurrentValue
                        },
                        Unit = (Base.Data.NumberFormat)field.MeasureFormatting.Unit
                    };
                }
                else
                {
                    // Fields without measure formatting still get an empty format object.
                    fieldInfo.FormatProperties = new MeasureFormat();
                }

                if (field.CustomSorting != null)
                {
                    fieldInfo.SortFieldInfo = new SortColumnSettings()
                    {
                        MaxReorderedIndex = 0,
                        FieldMeasureName = field.CustomSorting.FieldId,
                        FieldSummaryType = field.CustomSorting.SummaryTypeEnum.ToSummaryTypeDOM(),
                        CustomSortOrder = this.CustomSortOrderType(field.CustomSorting.CustomSortType),
                        SortDirection = this.ConvertCustomSortOrder(field.CustomSorting.CustomSortOrder),
                        ReorderedListItems = new System.Collections.ObjectModel.ObservableCollection<string>()

                    };
                }

                // Dimensions with no custom sort get alphabetical ascending. Measures without one
                // keep SortFieldInfo unset.
                if (field.CustomSorting == null && field.FieldType == Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldType.Dimensions)
                {
                    fieldInfo.SortFieldInfo = new SortColumnSettings
                    {
                        CustomSortOrder = Dashboard.Base.Data.Common.CustomSortOrder.IsAlphabetic,
                        SortDirection = Dashboard.Base.Data.SortDirection.Ascending
                    };
                }

                if (field.FilterInfo != null)
                {
                    if (field.FilterInfo.MeasureFilterInfo != null)
                    {
                        fieldInfo.FilterFieldInfo = new FilterColumnSettings();
                        fieldInfo.IsMeasureFilter = true;
                        fieldInfo.FilterFieldInfo.MeasureFilterInfo = new MeasureFilters()
                        {
                            ColumnFullName = fieldInfo.Caption,
                            Conditions = field.FilterInfo.MeasureFilterInfo.Conditions.ConvertConditionForMeasureFilter(),
                            Values = field.FilterInfo.MeasureFilterInfo.Values
                        };

                    }

                    if (field.FilterInfo.DimensionFilterInfo != null)
                    {
                        if (field.FilterInfo.DimensionFilterInfo.IsAllowFilteringApplied
                            && field.FilterInfo.DimensionFilterInfo.AllowFilterInfo != null)
                        {
                            // Date-typed columns get a date filter; all other dimensions get a
                            // text filter.
                            if (schemaInfo.SourceQueryField.DesiredType.IsDate())
                            {
                                if (field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo != null)
                                {
                                    if (fieldInfo.FilterFieldInfo == null)
                                    {
                                        fieldInfo.FilterFieldInfo = new FilterColumnSettings();
                                    }
                                    fieldInfo.FilterFieldInfo.DateFilterInfo = new DateFilter();
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.Action = FilterColumnAction.Include;
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.DateFilterType = InitialDateType.Exact;
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.DateFilterList = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues;
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.DateFormat = field.DateTimeFormat.ToDateTimeFormatDOM();
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.IsExactDate = true;
                                    // Dates arrive as month/day/year with a 12-hour clock and
                                    // AM/PM, and are rewritten as "yyyy-MM-dd HH:mm:ss".
                                    // ParseExact throws if a value does not match exactly.
                                    var oldFormat = "M/d/yyyy h:mm tt";
                                    var standardFormat = "yyyy-MM-dd HH:mm:ss";
                                    switch (field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.DateFormatConditionEnum)
                                    {
                                        case DateFormatOption.Range:
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.ExactDateFilterType = DateFilterType.Range;
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.StartDate = DateTime
                                                .ParseExact(field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.StartDate, oldFormat, CultureInfo.InvariantCulture)
                                                .ToString(standardFormat, CultureInfo.InvariantCulture);
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.EndDate = DateTime
                                                .ParseExact(field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.EndDate, oldFormat, CultureInfo.InvariantCulture)
                                                .ToString(standardFormat, CultureInfo.InvariantCulture);
                                            break;
                                        case DateFormatOption.StartDate:
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.ExactDateFilterType = DateFilterType.AtLeast;
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.StartDate = DateTime
                                                .ParseExact(field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.StartDate, oldFormat, CultureInfo.InvariantCulture)
                                                .ToString(standardFormat, CultureInfo.InvariantCulture);
                                            break;
                                        case DateFormatOption.EndDate:
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.ExactDateFilterType = DateFilterType.AtMost;
                                            fieldInfo.FilterFieldInfo.DateFilterInfo.EndDate = DateTime
                                            .ParseExact(field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.EndDate, oldFormat, CultureInfo.InvariantCulture)
                                            .ToString(standardFormat, CultureInfo.InvariantCulture);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    if (fieldInfo.FilterFieldInfo == null)
                                    {
                                        fieldInfo.FilterFieldInfo = new FilterColumnSettings();
                                    }
                                    fieldInfo.FilterFieldInfo.DateFilterInfo = new DateFilter();
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.Action
                                            = this.ConvertDateFilterAction(field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.IsInclude);

                                    fieldInfo.FilterFieldInfo.HasEmpty = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Contains("(Blanks)");
                                    fieldInfo.FilterFieldInfo.HasNull = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Contains("(Null)");

                                    // The "(Blanks)" and "(Null)" markers are checked before they
                                    // are removed from the incoming field's own list. The same
                                    // list is then used as the date filter values, so they must
                                    // not stay in it.
                                    field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Remove("(Blanks)");
                                    field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Remove("(Null)");

                                    fieldInfo.IsInclude = fieldInfo.FilterFieldInfo.DateFilterInfo.Action == FilterColumnAction.Include;
                                    // For Exclude, the blank and null flags are inverted. When a
                                    // value is not listed under Exclude, it is kept, so the flag
                                    // now means the value is included.
                                    if (fieldInfo.FilterFieldInfo.DateFilterInfo.Action == FilterColumnAction.Exclude)
                                    {
                                        fieldInfo.FilterFieldInfo.HasEmpty = !fieldInfo.FilterFieldInfo.HasEmpty;
                                    }
                                    if (fieldInfo.FilterFieldInfo.DateFilterInfo.Action == FilterColumnAction.Exclude)
                                    {
                                        fieldInfo.FilterFieldInfo.HasNull = !fieldInfo.FilterFieldInfo.HasNull;
                                    }

                                    fieldInfo.FilterFieldInfo.DateFilterInfo.DateFilterList = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues;
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.DateFormat = field.DateTimeFormat.ToDateTimeFormatDOM();
                                    fieldInfo.FilterFieldInfo.DateFilterInfo.ExactDateFilterType = DateFilterType.Range;
                                }
                            }
                            else
                            {

                                if (fieldInfo.FilterFieldInfo == null)
                                {
                                    fieldInfo.FilterFieldInfo = new FilterColumnSettings();
                                }
                                fieldInfo.FilterFieldInfo.DimensionFilterInfo = new DimensionFilter();
                                fieldInfo.FilterFieldInfo.DimensionFilterInfo.Conditions
                                    = this.ConvertFilterCondition(field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.IsInclude);

                                fieldInfo.FilterFieldInfo.HasEmpty = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Contains("(Blanks)");
                                fieldInfo.FilterFieldInfo.HasNull = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Contains("(Null)");

                                // Both markers are recorded as HasNull/HasEmpty and then removed
                                // from the field's list, which becomes the dimension filter text.
                                // Removal must come after the Contains checks.
                                field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Remove("(Null)");
                                field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Remove("(Blanks)");

                                fieldInfo.IsInclude = fieldInfo.FilterFieldInfo.DimensionFilterInfo.Conditions == TextFilterOption.Equals;

                                // With NotEqual, the markers name values to leave out, so the
                                // flags are inverted to say whether blanks and nulls stay in.
                                if (fieldInfo.FilterFieldInfo.DimensionFilterInfo.Conditions == TextFilterOption.DoesNotEquals)
                                {
                                    fieldInfo.FilterFieldInfo.HasEmpty = !fieldInfo.FilterFieldInfo.HasEmpty;
                                }
                                if (fieldInfo.FilterFieldInfo.DimensionFilterInfo.Conditions == TextFilterOption.DoesNotEquals)
                                {
                                    fieldInfo.FilterFieldInfo.HasNull = !fieldInfo.FilterFieldInfo.HasNull;
                                }

                                fieldInfo.FilterFieldInfo.DimensionFilterInfo.Text = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues;
                                fieldInfo.FilterFieldInfo.DimensionFilterInfo.ClearAllSelection = field.FilterInfo.DimensionFilterInfo.AllowFilterInfo.IsCheckAll;
                            }

                        }
                        // Top-N and condition filters are applied in addition to any allow-filter
                        // settings above.
                        if (field.FilterInfo.DimensionFilterInfo.IsTopNFilteringApplied
                            && field.FilterInfo.DimensionFilterInfo.TopNFilterInfo != null)
                        {
                            var column = allFields.FirstOrDefault(i =>
                                                      i.Id == field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.ColumnId);
                            fieldInfo.IsTop = true;
                            fieldInfo.IsTopNDateFormat = field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.IsBasedOnDateAndTimeField;
                            fieldInfo.TopNDateFormat = field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.DateFormatEnum.ToDateTimeFormatDOM();
                            fieldInfo.SortingOrder = field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.ModeEnum.ToString();
                            // Date-based top-N always ranks by Day. Otherwise getTopNSummaryType
                            // limits dimension columns to count-type summaries.
                            fieldInfo.TopNSummaryType = !fieldInfo.IsTopNDateFormat ?
                                this.getTopNSummaryType(column,
                                 field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.SummaryTypeEnum.ToSummaryTypeDOM())
                                 : Dashboard.Base.Data.SummaryType.Day;
                            fieldInfo.TopCount = field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.NoOfRecords;
                            fieldInfo.TopMeasureName = field.FilterInfo.DimensionFilterInfo.TopNFilterInfo.ColumnId;
                        }
                        if (field.FilterInfo.DimensionFilterInfo.IsConditionFilteringApplied
                            && field.FilterInfo.DimensionFilterInfo.ConditionFilterInfo != null)
                        {
                            fieldInfo.HasCondition = true;
                            fieldInfo.ConditionMeasureName = field.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.ColumnId;
                            fieldInfo.ConditionSummaryType = field.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.SummaryTypeEnum.ToSummaryTypeDOM();
                            fieldInfo.MeasureConditions = (NumberFilterOption)field.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.ConditionSummaryTypeEnum;
                            foreach (var item in field.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.Values)
                            {
                                fieldInfo.Values.Add(Convert.ToDouble(item));
                            }
                        }
                    }

                    if (field.FilterInfo.RelativeDateFilterInfo != null)
                    {
                        // Anchor, start and end dates must all be in the month/day/year 12-hour
                        // form. Each is written out in the standard format given by
                        // JsonCustomDateHelper.
                        var oldFormat = "M/d/yyyy h:mm tt";
                        var relativeDateItem = new RelativeDateInfo();
                        relativeDateItem.Filter = new RelativeDateFilter();
                        relativeDateItem.Filter.AnchorDate = DateTime
                        .ParseExact(field.FilterInfo.RelativeDateFilterInfo.AnchorDate, oldFormat, CultureInfo.InvariantCulture)
                        .ToString(JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture);
                        relativeDateItem.Filter.StartDate = DateTime
                        .ParseExact(field.FilterInfo.RelativeDateFilterInfo.StartDate, oldFormat, CultureInfo.InvariantCulture)
                        .ToString(JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture);
                        relativeDateItem.Filter.EndDate = DateTime
                        .ParseExact(field.FilterInfo.RelativeDateFilterInfo.EndDate, oldFormat, CultureInfo.InvariantCulture)
                        .ToString(JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture);
                        relativeDateItem.Filter.Range = field.FilterInfo.RelativeDateFilterInfo.Range;
                        relativeDateItem.Filter.Instance =
                        field.FilterInfo.RelativeDateFilterInfo.DateInstanceEnum.ConvertDateInstancetoXmlFormat();
                        relativeDateItem.Filter.RelativeDateFormatType =
                        field.FilterInfo.RelativeDateFilterInfo.RelativeDateFormatEnum.ConvertDateFormattoXmlFormat();
                        relativeDateItem.Filter.UseAnchorDate = field.FilterInfo.RelativeDateFilterInfo.UseAnchorDate;
                        relativeDateItem.Filter.UniqueColumnName = field.UniqueColumnName;
                        fieldInfo.RelativeDateItems.Add(relativeDateItem);
                        fieldInfo.IsRelativeDateFilterApplied = true;
                    }
                }

                return fieldInfo;
            }
            return null;
        }
        /// <summary>
        /// Method to get the top n summary type
        /// </summary>
        /// <param name="field">Return the Data source Field</param>
        /// <param name="summaryType">Return the Summary Type</param>
        private SummaryType getTopNSummaryType(DataSourceField field, SummaryType summaryType)
        {
            // Measures keep the requested summary. Dimensions keep it only when it is Count or
            // DistinctCount, and otherwise get DistinctCount, e.g. a Sum on a text column becomes
            // DistinctCount.
            return !field.SourceQueryField.DesiredType.IsDimension() || summaryType == SummaryType.DistinctCount || summaryType == SummaryType.Count
                         ? summaryType : SummaryType.DistinctCount;
        }

        /// <summary>
        /// Method to Port the CustomSortOrder
        /// </summary>
        /// <param name="customSortType">Return the customSortType</param>
        private Syncfusion.Dashboard.Base.Data.Common.CustomSortOrder CustomSortOrderType(string customSortType)
        {
            switch (customSortType)
            {
                case "Alphabetic":
                    return Syncfusion.Dashboard.Base.Data.Common.CustomSortOrder.IsAlphabetic;
                case "DataSource":
                    return Syncfusion.Dashboard.Base.Data.Common.CustomSortOrder.DataSource;
                case "Field":
                    return Syncfusion.Dashboard.Base.Data.Common.CustomSortOrder.Field;
                case "Ascending":
                    return Syncfusion.Dashboard.Base.Data.Common.CustomSortOrder.Ascending;
                default:
                    // Any text other than the four listed names, including null, is treated as
                    // Descending.
                    return Syncfusion.Dashboard.Base.Data.Common.CustomSortOrder.Descending;
            }

        }

        /// <summary>
        /// Method hot Port the Sort Direction
        /// </summary>
        /// <param name="sortOrder">Return the sortOrder</param>
        private Base.Data.SortDirection ConvertCustomSortOrder(string sortOrder)
        {
            switch (sortOrder)
            {
                case "Ascending":
                    return SortDirection.Ascending;
                case "Descending":
                    return SortDirection.Descending;
                default:
                    // Text other than "Ascending" or "Descending" defers to the sort field's
                    // condition.
                    return SortDirection.BasedOnSortFieldCondition;
            }
        }

        /// <summary>
        /// Conversion function for converting from row modifier to function type
        /// </summary>
        /// <param name="type">format type of row modifier</param>
        /// <returns>FunctionType</returns>
        private FunctionType ConvertToFunctionType(Model.DataSources.Common.DateTimeFormat type)
        {
            switch (type)
            {
                case Model.DataSources.Common.DateTimeFormat.DayOfWeek:
                    return FunctionType.ToDayString;
                case Model.DataSources.Common.DateTimeFormat.Year:
                    return FunctionType.DateTimeYear;
                case Model.DataSources.Common.DateTimeFormat.Month:
                    return FunctionType.MonthNumberToString;
                case Model.DataSources.Common.DateTimeFormat.Day:
                    return FunctionType.DayDateTime;
                case Model.DataSources.Common.DateTimeFormat.Hour12:
                    return FunctionType.DateTimeHour12;
                case Model.DataSources.Common.DateTimeFormat.Hour24:
                    return FunctionType.Hour24DateTime;
                case Model.DataSources.Common.DateTimeFormat.Minute:
                    return FunctionType.MinutesDateTime;
                case Model.DataSources.Common.DateTimeFormat.Quarter:
                    return FunctionType.QuarterDateTime;
                case Model.DataSources.Common.DateTimeFormat.Second:
                    return FunctionType.SecondsDateTime;
                case Model.DataSources.Common.DateTimeFormat.Week:
                    return FunctionType.WeekDateTime;
                case Model.DataSources.Common.DateTimeFormat.StandardDate:
                    return FunctionType.DateString;
                case Model.DataSources.Common.DateTimeFormat.StandardTime:
                    return FunctionType.TimeString;
                default:
                    return FunctionType.NONE;
            }
        }

        /// <summary>
        /// Method to convert the filter conditions 
        /// </summary>
        /// <param name="allowFilteringConditions">The parameter will return allow filtering condition</param>
        /// <returns>return the filtering conditions from dom to dashbaord</returns>
        public TextFilterOption ConvertFilterCondition(bool allowFilteringConditions)
        {
            bool isTrue = true;

            TextFilterOption filtercondition = TextFilterOption.Equals;
            // true maps to Equal and false maps to NotEqual.
            if (allowFilteringConditions)
            {
                if (allowFilteringConditions == isTrue)
                {
                    filtercondition = TextFilterOption.Equals;
                }
            }
            else
            {
                filtercondition = TextFilterOption.DoesNotEquals;
            }
            return filtercondition;
        }
        /// <summary>
        /// Method to Convert the filter actions
        /// </summary>
        /// <param name="conditions">The parameter will return the boolean values</param>
        public FilterColumnAction ConvertDateFilterAction(bool conditions)
        {
            // true means Include and false means Exclude, matching ConvertFilterCondition.
            if (conditions)
            {
                return FilterColumnAction.Include;
            }
            return FilterColumnAction.Exclude;
        }

        /// <summary>
        /// Method to return the OdbcDbmsType
        /// </summary>
        /// <param name="connectionType">The parameter will return the Connection type</param>
        private OdbcDbmsType GetOdbcDbmsType(string connectionType)
        {
            OdbcDbmsType type = OdbcDbmsType.MsSql;
            switch (connectionType)
            {
                case "MySQL":
                    type = OdbcDbmsType.MySql;
                    break;
                case "SQL":
                    type = OdbcDbmsType.MsSql;
                    break;
                case "Oracle":
                    type = OdbcDbmsType.Oracle;
                    break;
                case "PostgreSQL":
                    type = OdbcDbmsType.MsSql;
                    break;
                default:
                    break;
            }
            return type;
        }
        /// <summary>
        /// Method to get the table schemas
        /// </summary>
        /// <param name="column">Return the Column Name</param>
        /// <param name="ds">Return the datasource Info</param>
        private string GetTableSchemaAndName(string column, DataSource ds)
        {
            foreach (var table in ds.Tables)
            {
                if (table.Fields.FirstOrDefault(i => i.Name == column) != null)
                {
                    // The key is the table's schema and Id joined by an underscore. An empty
                    // string means no table has a field with that name.
                    return table.Schema + "_" + table.Id;
                }
            }
            return "";
        }
    }
}
