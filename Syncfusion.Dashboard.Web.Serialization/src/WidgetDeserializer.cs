/*
 * Converts stored dashboard widget reports into web widget property models, with one public
 * DeSerialize method per widget kind. Each of those methods casts the report's DashboardItem to
 * its concrete item type and builds the shared parts through DeserializeContainerSettings,
 * DeserializeDataConfiguration, UrlLinkPorting and GetSelectedFilterValues. The rest is mapped
 * field by field through small enum and string translators. DeserializeDataConfiguration groups
 * report fields into FieldContainers whose Ids depend on the widget type, and the chart methods
 * later look those containers up by Id. The injected DashboardContainer supplies data sources for
 * field ids and relative date ranges.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Globalization;

namespace Syncfusion.Dashboard.Web.Serialization
{
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.CustomColor;
    using Syncfusion.Dashboard.Core.DataSources;
    using Syncfusion.Dashboard.Core.JsonRepository;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.HeatMap;
    using Syncfusion.Dashboard.Web.Serialization.Helpers;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.DatePicker;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Chart;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Gauge;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
    using FilterInfo = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.FilterInfo;
    using GaugeRangeSettings = Syncfusion.Dashboard.Web.Serialization.Model.DOM.Gauge.GaugeRangeSettings;
    using NumberFilterOption = Syncfusion.Dashboard.Base.Filter.NumberFilterOption;
    using Column = Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid.Column;
    using FilterRange = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.FilterRange;
    using RelativeDateFilter = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.RelativeDateFilter;

    /// <summary>
    /// Holds one dashboard container for the lifetime of the instance. Field conversion and
    /// relative date resolution read its DataSources, so an instance converts widgets belonging to
    /// that container only.
    /// </summary>
    public class WidgetDeserializer
    {
        /// <summary>
        /// Dashboard container
        /// </summary>
        private DashboardContainer Container;
        /// <summary>
        /// Read only inside FilterInfo. While false, which is the default for a new instance,
        /// relative date filters are resolved into concrete start and end dates. When true, they
        /// are left out of the filter info. Set it before calling any DeSerialize method whose
        /// fields may carry relative date filters.
        /// </summary>
        public bool isdesktopDashboard;
        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetDeserializer"/> class.
        /// </summary>
        /// <param name="container">The dashboard container.</param>
        public WidgetDeserializer(DashboardContainer container)
        {
            this.Container = container;
        }

        /// <summary>
        /// Deserializes the Grid.
        /// </summary>
        /// <param name="gridReport">The grid report.</param>
        /// <returns></returns>
        public Serialization.Model.DOM.Common.WidgetProperties DeSerializeGrid(global::Syncfusion.Dashboard.Base.Serialization.Report gridReport)
        {
            // The as cast yields null when the report holds a different item type, and Properties
            // is read right below. Pass only reports whose DashboardItem is a GridItem.
            GridItem gridItem = gridReport.DashboardItem as GridItem;
            // Starts empty, so DisplayNames on the result is an empty list rather than null when
            // the grid stores no display names.
            List<GridColumnSetting> gridColumnList = new List<GridColumnSetting>();
            if (gridItem.Properties.DisplayNames != null)
            {
                // Adds one setting per stored display name, in stored order. The stored Caption
                // becomes CaptionName, and the edited flag is carried across unchanged alongside
                // the display name.
                gridItem.Properties.DisplayNames.ForEach(x => gridColumnList.Add(new GridColumnSetting
                {
                    UniqueColumnName = x.UniqueColumnName,
                    CaptionName = x.Caption,
                    DisplayName = x.DisplayName,
                    IsEdited = x.IsEdited,

                }));
            }
            // HierarchicalFilter is read from the relational report, not the item, so
            // RelationalReport must be non-null. Conditional formats, header colors and column
            // alignment are translated by the private helpers further down, and the link settings
            // come from UrlLinkPorting.
            return new GridProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(gridReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(gridReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = gridItem.IsMasterFilter,
                    IgnoreFilterActions = (gridItem).IgnoreMasterFilter,
                    HierarchicalFilter = gridReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = gridReport.DashboardItem.Id.ToString(),
                UniqueName = gridReport.DashboardItem.Name,
                AllowPaging = gridItem.Properties.AllowPaging,
                AllowFilter = gridItem.Properties.AllowFiltering,
                AllowSorting = gridItem.Properties.AllowSorting,
                VerticalGridLine = gridItem.Properties.ShowVerticalLine,
                HorizontalGridLine = gridItem.Properties.ShowHorizontalLine,
                DisplayNames = gridColumnList,
                FitContent = gridItem.Properties.IsFitToWidth,
                UrlLink = this.UrlLinkPorting(gridReport.DashboardItem),
                GridTemplate = this.GetGridTemplate(gridItem.Properties.ConditionalFormatValues),
                HeaderSettings = GetGridHeaderSettings(gridItem.Properties.HeaderSettings),
                ColumnPositioning = GetGridColumnAlignSettings(gridItem.Properties.ColumnAlignments),
            };
        }

        /// <summary>
        /// Copies heat map cell, legend, axis and color settings one to one into the web model. The
        /// X and Y axes are mapped identically, each from its own settings object. Every nested
        /// settings object on the item must be non-null, because each is dereferenced without a
        /// check.
        /// </summary>
        internal Model.DOM.Common.WidgetProperties DeSerializeHeatMap(Report heatMapReport)
        {
            // The as cast gives null for any other item type, and Properties is read on the next
            // line, so only heat map reports may be passed in.
            var heatMapItem = heatMapReport.DashboardItem as HeatMapItem;
            var HeatMapSettings = heatMapItem.Properties;
            // A heat map's data goes through the default branch of DeserializeDataConfiguration.
            // There, its column position gets the Id Column, and GetFieldContainerType turns that
            // into an Axis container.
            return new HeatMapProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(heatMapReport.DashboardItem),
                UrlLink = this.UrlLinkPorting(heatMapReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(heatMapReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = heatMapItem.IsMasterFilter,
                    IgnoreFilterActions = (heatMapItem).IgnoreMasterFilter,
                    HierarchicalFilter = heatMapReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = heatMapReport.DashboardItem.Id.ToString(),
                UniqueName = heatMapReport.DashboardItem.Name,
                CellSettings = new Model.DOM.HeatMap.CellSettings
                {
                    BubbleType = HeatMapSettings.CellSettings.BubbleType,
                    CellBorder = HeatMapSettings.CellSettings.CellBorder,
                    ShowDataLabel = HeatMapSettings.CellSettings.ShowDataLabel,
                    CellRadius = HeatMapSettings.CellSettings.CellRadius,
                    TileType = HeatMapSettings.CellSettings.TileType,

                },
                LegendSettings = new Model.DOM.HeatMap.LegendSettings
                {
                    Position = HeatMapSettings.LegendSettings.Position,
                    ShowLegend = HeatMapSettings.LegendSettings.ShowLegend
                },
                XAxisSettings = new Model.DOM.HeatMap.AxisSettings
                {
                    AxisTitle = HeatMapSettings.XAxisSettings.AxisTitle,
                    InversedAxis = HeatMapSettings.XAxisSettings.InversedAxis,
                    LabelRotation = HeatMapSettings.XAxisSettings.LabelRotation,
                    OpposedAxis = HeatMapSettings.XAxisSettings.OpposedAxis,
                    ShowAxisLabel = HeatMapSettings.XAxisSettings.ShowAxisLabel,
                    ShowAxisTitle = HeatMapSettings.XAxisSettings.ShowAxisTitle,
                    LabelIntersectAction = HeatMapSettings.XAxisSettings.LabelIntersectAction
                },
                YAxisSettings = new Model.DOM.HeatMap.AxisSettings
                {
                    AxisTitle = HeatMapSettings.YAxisSettings.AxisTitle,
                    InversedAxis = HeatMapSettings.YAxisSettings.InversedAxis,
                    LabelRotation = HeatMapSettings.YAxisSettings.LabelRotation,
                    OpposedAxis = HeatMapSettings.YAxisSettings.OpposedAxis,
                    ShowAxisLabel = HeatMapSettings.YAxisSettings.ShowAxisLabel,
                    ShowAxisTitle = HeatMapSettings.YAxisSettings.ShowAxisTitle,
                    LabelIntersectAction = HeatMapSettings.YAxisSettings.LabelIntersectAction
                },
                ColorSettings = new Model.DOM.HeatMap.ColorSettings
                {
                    MinColor = HeatMapSettings.ColorSettings.MinColor,
                    MaxColor = HeatMapSettings.ColorSettings.MaxColor
                }
            };
        }

        /// <summary>
        /// Converting the Widgets Url Link 
        /// </summary>
        /// <param name="dashboardDetails"></param>
        /// <returns></returns>
        public Model.DOM.Common.UrlLink UrlLinkPorting(Base.Serialization.DashboardItem dashboardDetails)
        {
            // Both enum values are translated through the two porting helpers.
            // ColumnUrlDetailsList is projected into one ColumnUrl per entry, keeping caption,
            // unique name and link. It must not be null, because LINQ Select throws on a null
            // source. The passing parameters and report path are copied as stored.
            Model.DOM.Common.UrlLink urlLink = new UrlLink
            {
                EnableLink = dashboardDetails.IsLinked,
                GridUrlType = this.UrlLinkTypeEnumPorting(dashboardDetails.DashboardLinks.GridUrlType),
                LinkType = this.LinkTypeEnumPorting(dashboardDetails.DashboardLinks.LinkType),
                UrlPath = dashboardDetails.DashboardLinks.ReportUrlPath,
                PassingParameters = dashboardDetails.DashboardLinks.PassingParameters,
                ColumnUrlDetails = dashboardDetails.DashboardLinks.ColumnUrlDetailsList.Select(x => new Model.DOM.Common.ColumnUrl()
                {
                    CaptionName = x.CaptionName,
                    UniqueColumnName = x.UniqueColumnName,
                    UrlLink = x.UrlLink,
                }).ToList()
            };
            return urlLink;
        }
        /// <summary>
        /// Converting the Link Type
        /// </summary>
        /// <param name="linkType"></param>
        /// <returns></returns>
        public Model.DOM.Common.LinkType LinkTypeEnumPorting(Base.Serialization.LinkType linkType)
        {
            // Maps each link kind to the web value of the same name. Any value outside Cell, Row
            // and Url falls back to Url.
            switch (linkType)
            {
                case (Base.Serialization.LinkType.Cell): return Model.DOM.Common.LinkType.Cell;
                case (Base.Serialization.LinkType.Row): return Model.DOM.Common.LinkType.Row;
                case (Base.Serialization.LinkType.Url): return Model.DOM.Common.LinkType.Url;
                default: return Model.DOM.Common.LinkType.Url;
            }
        }
        /// <summary>
        /// Converting the Type Of URL Link
        /// </summary>
        /// <param name="urlLinkType"></param>
        /// <returns></returns>
        public Model.DOM.Common.UrlLinkType UrlLinkTypeEnumPorting(Base.Serialization.UrlLinkType urlLinkType)
        {
            // Report and Url map across by name. Any other value falls back to Report, which is
            // the opposite default from LinkTypeEnumPorting.
            switch (urlLinkType)
            {
                case (Base.Serialization.UrlLinkType.Report): return Model.DOM.Common.UrlLinkType.Report;
                case (Base.Serialization.UrlLinkType.Url): return Model.DOM.Common.UrlLinkType.Url;
                default: return Model.DOM.Common.UrlLinkType.Report;
            }
        }
        /// <summary>
        /// Get the Grid Template from the conditional format settings including Grid Bar.
        /// </summary>
        /// <param name="conditionalFormats"></param>
        /// <returns></returns>
        private List<GridTemplate> GetGridTemplate(List<ConditionalFormatSettings> conditionalFormats)
        {
            // Produces one template per conditional format entry, in input order. The input list
            // must be non-null, because foreach runs on it directly; an empty list gives an empty
            // result.
            List<GridTemplate> gridTemplates = new List<GridTemplate>();

            // The mapping column's ColumnType is compared as text against the base Measure name.
            // An exact match becomes Measures, and any other text, including another case, becomes
            // Dimensions.
            foreach (var conditionalFormat in conditionalFormats)
            {
                // DisplayType is None when the entry has neither a grid bar nor conditional
                // formats. It is Bar when only a grid bar exists, and ConditionalFormatting
                // otherwise. For example, an entry with a grid bar plus rules gives
                // ConditionalFormatting, not Bar. The rules themselves come from
                // GetConditionalFormatting, which returns an empty collection in the None and Bar
                // cases.
                gridTemplates.Add(new GridTemplate()
                {
                    DisplayType = conditionalFormat.GridBar == null && conditionalFormat.ConditionalFormats == null ? Model.DataSources.KpiInfo.DisplayType.None.ToString()
                    : conditionalFormat.GridBar != null && conditionalFormat.ConditionalFormats == null ? Model.DataSources.KpiInfo.DisplayType.Bar.ToString()
                    : Model.DataSources.KpiInfo.DisplayType.ConditionalFormatting.ToString(),
                    Columns = new Column()
                    {
                        ColumnType = conditionalFormat.MappingColumnDetails.ColumnType == Base.Data.FieldType.Measure.ToString() ? Model.DataSources.Common.FieldType.Measures.ToString()
                            : Model.DataSources.Common.FieldType.Dimensions.ToString(),
                        UniqueColumnName = conditionalFormat.MappingColumnDetails.UniqueColumnName
                    },
                    ConditionalFormatting = this.GetConditionalFormatting(conditionalFormat)
                });
            }
            return gridTemplates;
        }
        /// <summary>
        /// Get the Grid Header Setting from backend
        /// </summary>
        /// <param name="domHeaderSettings"></param>
        /// <returns></returns>
        private HeaderSettings GetGridHeaderSettings(Base.Serialization.Widgets.Grid.HeaderSettings domHeaderSettings)
        {
            // Only the foreground and background are carried across. The incoming settings object
            // must be non-null, because both properties are read without a check.
            HeaderSettings headerSetting = new HeaderSettings()
            {
                Foreground = domHeaderSettings.Foreground,
                Background = domHeaderSettings.Background
            };

            return headerSetting;
        }
        /// <summary>
        /// Get the Grid Column Align Settings from backend
        /// </summary>
        /// <param name="domColSetting"></param>
        /// <returns></returns>
        private List<ColumnPositioning> GetGridColumnAlignSettings(List<Base.Serialization.Widgets.Grid.ColumnAlignment> domColSetting)
        {
            List<ColumnPositioning> columnSettingsList = new List<ColumnPositioning>();
            // A null alignment list yields an empty list rather than null, so ColumnPositioning on
            // the grid model is always a list.
            if (domColSetting != null)
            {
                // The stored Caption is published as HeaderText. Header alignment and cell text
                // alignment are copied unchanged, per column.
                domColSetting.ForEach(x => columnSettingsList.Add(new ColumnPositioning
                {
                    UniqueColumnName = x.UniqueColumnName,
                    HeaderText = x.Caption,
                    HeaderAlign = x.HeaderAlign,
                    TextAlign = x.TextAlign
                }));
            }
            return columnSettingsList;
        }

        /// <summary>
        /// Get the Conditional Formatting from the conditionalformatsettings.
        /// </summary>
        /// <param name="conditionalFormatValues"></param>
        /// <returns></returns>
        private ObservableCollection<ConditionalFormatting> GetConditionalFormatting(ConditionalFormatSettings conditionalFormatValues)
        {
            // Returns an empty collection when the entry has no conditional formats. This matches
            // the cases where GetGridTemplate reports DisplayType None or Bar.
            ObservableCollection<ConditionalFormatting> conditionalFormattings = new ObservableCollection<ConditionalFormatting>();

            if (conditionalFormatValues.ConditionalFormats != null)
            {
                // Adds one formatting per column rule, in stored order. ColumnConditionalFormats
                // must be non-null whenever ConditionalFormats is present.
                foreach (var conditionalFormat in conditionalFormatValues.ConditionalFormats.ColumnConditionalFormats)
                {
                    // Colors drop their first three characters and get a # prefix, so an
                    // eight-digit value such as #FF336699 becomes #336699. Gradient colors become
                    // empty when unset, while BackgroundColor and TextColor are converted
                    // unconditionally and must be non-null. MeasureConditionType is Value for
                    // measure targets and the rule's summary type otherwise.
                    // DimensionConditionType is Text for dimension targets and the summary type
                    // otherwise.
                    conditionalFormattings.Add(new ConditionalFormatting()
                    {
                        GradDarkColor = !string.IsNullOrEmpty(conditionalFormat.GradDarkColor) ? "#" + conditionalFormat.GradDarkColor.Substring(3) : string.Empty,
                        TargetMeasureColumn = new Column()
                        {
                            ColumnType = conditionalFormat.TargetMeasureColumnDetails.ColumnType == Base.Data.FieldType.Measure.ToString() ? Model.DataSources.Common.FieldType.Measures.ToString()
                        : Model.DataSources.Common.FieldType.Dimensions.ToString(),
                            UniqueColumnName = conditionalFormat.TargetMeasureColumnDetails.UniqueColumnName,
                            DisplayName = conditionalFormat.ColumnName
                        },
                        MeasureConditionType = conditionalFormat.TargetMeasureColumnDetails.ColumnType == Base.Data.FieldType.Measure.ToString() ? MeasureConditionType.Value.ToString() : conditionalFormat.SummaryType.ToString(),
                        DimensionConditionType = conditionalFormat.TargetMeasureColumnDetails.ColumnType == Base.Data.FieldType.Dimension.ToString() ? DimensionConditionType.Text.ToString() : conditionalFormat.SummaryType.ToString(),
                        Name = conditionalFormat.Name,
                        MappingColor = conditionalFormat.MappingColor,
                        IsCaseSensitive = conditionalFormat.IsCaseSensitive,
                        GradLightColor = !string.IsNullOrEmpty(conditionalFormat.GradLightColor) ? "#" + conditionalFormat.GradLightColor.Substring(3) : string.Empty,
                        Value = conditionalFormat.Value,
                        FormatType = conditionalFormat.FormatType.ToString(),
                        EndValue = conditionalFormat.EndValue,
                        DisplayExpression = conditionalFormat.DisplayExpression,
                        ColumnName = conditionalFormat.ColumnName,
                        ColorStyle = conditionalFormat.ColorStyle.ToString(),
                        Styles = new Styles()
                        {
                            BackgroundColor = "#" + conditionalFormat.BackgroundColor.Substring(3),
                            FontFormats = new FontFormats()
                            {
                                IsBold = conditionalFormat.IsBold,
                                IsItalic = conditionalFormat.IsItalic,
                                IsStrikethrough = conditionalFormat.IsStrikethrough,
                                IsUnderline = conditionalFormat.IsUnderline,
                                TextColor = "#" + conditionalFormat.TextColor.Substring(3),
                            }
                        },
                        Text = conditionalFormat.Text,
                    });
                }
            }
            return conditionalFormattings;
        }

        /// <summary>
        /// Deserializes the chart.
        /// </summary>
        /// <param name="chartReport">The chart report.</param>
        /// <returns></returns>
        public Serialization.Model.DOM.Common.WidgetProperties DeSerializeChart(global::Syncfusion.Dashboard.Base.Serialization.Report chartReport)
        {
            // The item must be a ChartItem. Chart type names pass through getChartTable and label
            // angles through getLabelRoationValue before reaching the model, so the model holds
            // display labels rather than stored names.
            ChartItem chartItem = chartReport.DashboardItem as ChartItem;
            // Data is built inside the initializer, before the statements below. The legend, color
            // set and palette steps all search chart.Data.Containers by container Id or by unique
            // column name.
            var chart = new ChartProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(chartReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(chartReport),

                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = chartItem.IsMasterFilter,
                    IgnoreFilterActions = (chartItem).IgnoreMasterFilter,
                    HierarchicalFilter = chartReport.RelationalReport.EnableTreeViewFilter,
                }
                ,
                UniqueId = chartReport.DashboardItem.Id.ToString(),
                UniqueName = chartReport.DashboardItem.Name,
                ChartType = getChartTable(chartItem.Properties.ChartType),
                EnableAnimation = chartItem.Properties.EnableAnimation,
                ShowLegend = chartItem.Properties.ShowLegends,
                LegendPosition = chartItem.Properties.LegendPosition,
                ShowMarker = chartItem.Properties.ShowMarker,
                CategoryGridLines = chartItem.Properties.ShowHorizontalLine,
                PrimaryValueGridLines = chartItem.Properties.ShowVerticalLine,
                ValueLabelRotation = getLabelRoationValue(chartItem.Properties.ValueLabelAngle),
                ValueLabelSuffix = chartItem.Properties.AdornmentCustomText,
                ShowValueLabels = chartItem.Properties.HasAdornmentInfo,
                ShowValueLabelSuffix = chartItem.Properties.IsAdornmentCustomText,
                IsBasicChartType = chartItem.Properties.IsBasicChartType,
                IsDefaultColorPalette = chartItem.Properties.UseDefaultPalette,
                DataLabel = (chartItem.Properties.ChartDataLabel == "ValueAndPercentage") ? "Value And Percentage" : chartItem.Properties.ChartDataLabel,
                Axis = new Model.DOM.Chart.Axis
                {
                    PrimaryValueAxis = new PrimaryValueAxis
                    {
                        IsEnabled = chartItem.Properties.ShowPrimaryYAxis,
                        ShowTitle = chartItem.Properties.ShowPrimaryYAxisTitle ?? false,
                        Title = chartItem.Properties.YCustomText,
                    },
                    SecondaryValueAxis = new SecondaryValueAxis
                    {
                        IsEnabled = chartItem.Properties.ShowSecondaryYAxis,
                    },
                    CategoryAxis = new CategoryAxis
                    {
                        IsEnabled = chartItem.Properties.ShowPrimaryXAxis,
                        ShowTitle = chartItem.Properties.ShowPrimaryXAxisTitle ?? false,
                        Title = chartItem.Properties.XCustomText,
                        LabelOverflowMode = chartItem.Properties.LabelOverflowMode,
                        LabelRotation = this.getLabelRoationValue(chartItem.Properties.AngleValue),
                    }
                },
                IsCustomLegend = chartItem.Properties.IsCustomLegend,
                UrlLink = this.UrlLinkPorting(chartReport.DashboardItem),
            };

            // Type is Group or Individual, decided by one flag. Series legends are used only when
            // the first entry has a non-empty DisplayName. Values takes the group legends under
            // the same test and otherwise falls back to the plain CustomLegends. SingleValues gets
            // the plain legends only when group legends were used, so plain legends never land in
            // both places. Count is checked first, so index 0 is only read from a non-empty list.
            chart.CustomLegendInfo = new CustomLegendSettings
            {
                Type = chartItem.Properties.IsGroupCustomLegend ? "Group" : "Individual",
                Format = chartItem.Properties.CustomLegendSeriesFormat,
                GroupValues = new CustomLegendsForGroup
                {
                    Series = chartItem.Properties.SeriesCustomLegends.Count > 0 && chartItem.Properties.SeriesCustomLegends[0].DisplayName != string.Empty ? this.GetCustomLegendnfo(chartItem.Properties.SeriesCustomLegends, chart.Data.Containers) : new List<CustomLegendsForIndividual>(),
                    Values = chartItem.Properties.GroupCustomLegends.Count > 0 && chartItem.Properties.GroupCustomLegends[0].DisplayName != string.Empty ? this.GetCustomLegendnfo(chartItem.Properties.GroupCustomLegends, chart.Data.Containers) : this.GetCustomLegendnfo(chartItem.Properties.CustomLegends, chart.Data.Containers),
                },
                SingleValues = chartItem.Properties.GroupCustomLegends.Count > 0 && chartItem.Properties.GroupCustomLegends[0].DisplayName != string.Empty ? this.GetCustomLegendnfo(chartItem.Properties.CustomLegends, chart.Data.Containers) : new List<CustomLegendsForIndividual>(),
            };

            // A stored ColorSets object wins and is copied property by property. Color settings
            // are synthesized from the series palette only when no ColorSets is stored.
            if (chartItem.Properties.ColorSets != null)
            {
                chart.ColorSets = new ColorSets
                {
                    ColorSettingsList = chartItem.Properties.ColorSets.ColorSettingsList,
                    IsMeasure = chartItem.Properties.ColorSets.IsMeasure,
                    SelectedDatasource = chartItem.Properties.ColorSets.SelectedDatasource
                };
            }
            else
            {
                // The Row container exists for column, pyramid and box-whisker charts, where
                // GetFieldContainerID gives that Id to the calculation fields. It counts as
                // present only when it holds at least one field.
                FieldContainer field = chart.Data.Containers.Find(i => i.Id == "Row");
                var hasRowContainer = field != null && field.FieldInfos.Count > 0;
                // Custom color sets are built only when three conditions hold: the chart type is
                // not pie, doughnut, funnel or pyramid; the Row container holds no fields; and a
                // custom palette is in use. For example, a column chart with two value fields, no
                // calculation fields and a custom palette gets one color setting per palette entry
                // matched in YValue.
                if (isSupportColorSettings(chart.ChartType) && !hasRowContainer && !chartItem.Properties.UseDefaultPalette)
                {
                    // IsMeasure is fixed to true. The data source name is taken from the
                    // relational report rather than from the item.
                    chart.ColorSets = new ColorSets
                    {
                        ColorSettingsList = GetCustomColorSettings(chartItem.Properties.SeriesColorPalette, chart.Data.Containers),
                        IsMeasure = true,
                        SelectedDatasource = chartReport.RelationalReport.DatasourceName
                    };
                }
                else
                {
                    // Clears color settings for the excluded chart types, for charts whose Row
                    // container has fields, and when the default palette is used.
                    chart.ColorSets = null;
                }
            }

            // The palette model and trend lines are filled for every chart, whichever color set
            // branch ran above.
            chart.ColorPaletteModel = GetColorPalette(chartItem.Properties.SeriesColorPalette, chart.Data.Containers);
            chart.TrendLineSettings = GetTrendLineSettings(chartItem.Properties.TrendLines);
            chart.IsDefaultColorPalette = chartItem.Properties.UseDefaultPalette;
            return chart;
        }

        /// <summary>
        /// Turns series palette entries into per-column color settings for the chart's YValue
        /// container. Palette entries with no matching field produce nothing.
        /// </summary>
        private List<CustomColorSettings> GetCustomColorSettings(List<Base.Serialization.SeriesColor> seriesPalette, IList<FieldContainer> containers)
        {
            var customColorList = new List<CustomColorSettings>();

            // Only the YValue container is searched. DeserializeDataConfiguration creates it only
            // for column, pyramid and box-whisker charts; for other types it is absent and the
            // result is an empty list.
            var valueContainer = containers.ToList().Find(j => j.Id == "YValue");

            foreach (Base.Serialization.SeriesColor item in seriesPalette)
            {
                // A palette entry's Name must equal a field's UniqueColumnName exactly. The
                // null-conditional operator turns a missing container into no match, so nothing is
                // thrown.
                var formattedColumn = valueContainer?.FieldInfos.Find(i => i.UniqueColumnName == item.Name);

                if (formattedColumn != null)
                {
                    DefaultColorSet color = new DefaultColorSet()
                    {
                        Color = "#" + item.CustomColor.Substring(3),
                        IsEdited = true,
                        Name = formattedColumn.Name,
                    };

                    var colorSettings = new CustomColorSettings
                    {
                        SelectedColumn = new ColumnType
                        {
                            Key = formattedColumn.Id,
                            UniqueColumnName = formattedColumn.UniqueColumnName,
                            SelectedColumnType = GetColumnType(formattedColumn.FieldType),

                        },
                        DefaultSettings = new Core.CustomColor.DefaultColorSettings
                        {
                            DefaultColors = new List<DefaultColorSet>()
                        },
                        AdvancedColorSettings = null,
                    };

                    // Each setting carries exactly one default color, the one belonging to its own
                    // column.
                    colorSettings.DefaultSettings.DefaultColors.Add(color);

                    customColorList.Add(colorSettings);
                }
            }
            return customColorList;
        }

        /// <summary>
        /// Maps the three model field kinds onto color column kinds. Any other value is treated as
        /// a dimension.
        /// </summary>
        private ColorColumnType GetColumnType(Model.DataSources.Common.FieldType fieldType)
        {
            switch (fieldType)
            {
                case Model.DataSources.Common.FieldType.Dimensions:
                    return ColorColumnType.Dimension;
                case Model.DataSources.Common.FieldType.Measures:
                    return ColorColumnType.Measure;
                case Model.DataSources.Common.FieldType.Expression:
                    return ColorColumnType.Expression;
                default: return ColorColumnType.Dimension;
            }
        }
        /// <summary>
        /// Compares against the names produced by getChartTable. The four excluded types are not
        /// renamed by that method, so comparing after conversion matches the stored names. The
        /// comparison is exact and case-sensitive.
        /// </summary>
        private bool isSupportColorSettings(string chartType)
        {
            return chartType != "Funnel" && chartType != "Pyramid" && chartType != "Doughnut" && chartType != "Pie";
        }

        /// <summary>
        /// Converts each trend line, copying name, style, type, visibility and order. LineColor
        /// loses its first three characters and gains a #, so it must be non-null. An empty input
        /// list gives an empty result.
        /// </summary>
        private List<TrendLineSettings> GetTrendLineSettings(List<TrendLine> trendLines)
        {
            List<TrendLineSettings> trendLineSettings = new List<TrendLineSettings>();
            foreach (var trendLine in trendLines)
            {
                TrendLineSettings settings = new TrendLineSettings
                {
                    CustomName = trendLine.CustomName,
                    LineColor = "#" + trendLine.LineColor.Substring(3),
                    LineStyle = trendLine.LineStyle,
                    LineType = trendLine.LineType,
                    LineVisible = trendLine.LineVisible,
                    Order = trendLine.Order,
                    UniqueName = trendLine.UniqueName,
                    Name = trendLine.Name,
                };

                trendLineSettings.Add(settings);
            }

            return trendLineSettings;
        }

        /// <summary>
        /// Produces one palette entry per stored series color, in order. The color loses its first
        /// three characters and gains a #. Id is resolved by replaceUniqueColumnId when the entry
        /// has a Name, and stays null when Name is empty or null.
        /// </summary>
        private List<ColorPaletteModelSetting> GetColorPalette(List<Base.Serialization.SeriesColor> colorPaletteItems, IList<FieldContainer> containers)
        {
            List<ColorPaletteModelSetting> ColorPaletteModel = new List<ColorPaletteModelSetting>();
            foreach (var item in colorPaletteItems)
            {
                var model = new ColorPaletteModelSetting
                {
                    Name = item.DisplayName,
                    Value = "#" + item.CustomColor.Substring(3),
                    IsModified = item.IsEdited,
                    Id = (!string.IsNullOrEmpty(item.Name) ? replaceUniqueColumnId(item.Name, containers) : null)
                };
                ColorPaletteModel.Add(model);
            }

            return ColorPaletteModel;
        }

        /// <summary>
        /// Value is the custom name, or the display name when no custom name was stored. IsEdited
        /// is nullable and read through Value, so every legend entry must have it set. Id is the
        /// text None when the entry has no Name or its Name equals its DisplayName. Otherwise the
        /// matching unique column name is looked up, which may be an empty string.
        /// </summary>
        private List<CustomLegendsForIndividual> GetCustomLegendnfo(List<CustomLegend> customLegendItems, IList<FieldContainer> containers)
        {
            var customlegends = new List<CustomLegendsForIndividual>();
            foreach (var item in customLegendItems)
            {
                var customLegend = new CustomLegendsForIndividual
                {
                    Name = item.DisplayName,
                    Value = item.CustomName == null ? item.DisplayName : item.CustomName,
                    IsModified = item.IsEdited.Value,
                    Id = string.IsNullOrEmpty(item.Name) || item.DisplayName == item.Name ? "None" : replaceUniqueColumnId(item.Name, containers)
                };
                customlegends.Add(customLegend);
            }

            return customlegends;
        }

        /// <summary>
        /// Scans every field of every container and returns the unique column name of the last
        /// field whose name occurs inside the given name, using ordinal, case-sensitive matching.
        /// For example, with fields Sales then Sales2 and the name Sum of Sales2, both match and
        /// Sales2 wins because it comes later. Returns an empty string, not null, when nothing
        /// matches.
        /// </summary>
        private string replaceUniqueColumnId(string name, IList<FieldContainer> containers)
        {
            string uniqueName = string.Empty;

            foreach (var container in containers)
            {
                foreach (var item in container.FieldInfos)
                {
                    if (name.Contains(item.UniqueColumnName))
                    {
                        uniqueName = item.UniqueColumnName;
                    }
                }
            }


            return uniqueName;
        }

        /// <summary>
        /// Deserializes the proportianal chart.
        /// </summary>
        /// <param name="chartReport">The chart report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeProportianalChart(global::Syncfusion.Dashboard.Base.Serialization.Report chartReport)
        {
            // Follows DeSerializeChart for a ProportionChartItem, without the basic-chart flag,
            // custom-legend flag, color sets or trend lines. Legend lists are chosen by Count
            // alone, without the DisplayName test used for other charts.
            ProportionChartItem proportionChartItem = chartReport.DashboardItem as ProportionChartItem;
            var chart = new ChartProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(chartReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(chartReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = proportionChartItem.IsMasterFilter,
                    IgnoreFilterActions = proportionChartItem.IgnoreMasterFilter,
                    HierarchicalFilter = chartReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = chartReport.DashboardItem.Id.ToString(),
                UniqueName = chartReport.DashboardItem.Name,
                ChartType = getChartTable(proportionChartItem.Properties.ChartType),
                EnableAnimation = proportionChartItem.Properties.EnableAnimation,
                ShowLegend = proportionChartItem.Properties.ShowLegends,
                LegendPosition = proportionChartItem.Properties.LegendPosition,
                ShowMarker = proportionChartItem.Properties.ShowMarker,
                CategoryGridLines = proportionChartItem.Properties.ShowHorizontalLine,
                PrimaryValueGridLines = proportionChartItem.Properties.ShowVerticalLine,
                ValueLabelRotation = this.getLabelRoationValue(proportionChartItem.Properties.ValueLabelAngle),
                ValueLabelSuffix = proportionChartItem.Properties.AdornmentCustomText,
                ShowValueLabels = proportionChartItem.Properties.HasAdornmentInfo,
                ShowValueLabelSuffix = proportionChartItem.Properties.IsAdornmentCustomText,
                IsDefaultColorPalette = proportionChartItem.Properties.UseDefaultPalette,
                DataLabel = (proportionChartItem.Properties.ChartDataLabel == "ValueAndPercentage") ? "Value And Percentage" : proportionChartItem.Properties.ChartDataLabel,
                Axis = new Model.DOM.Chart.Axis
                {
                    PrimaryValueAxis = new PrimaryValueAxis
                    {
                        IsEnabled = proportionChartItem.Properties.ShowPrimaryYAxis,
                        ShowTitle = proportionChartItem.Properties.ShowPrimaryYAxisTitle ?? false,
                        Title = proportionChartItem.Properties.YCustomText,
                    },
                    SecondaryValueAxis = new SecondaryValueAxis
                    {
                        IsEnabled = proportionChartItem.Properties.ShowSecondaryYAxis,
                    },
                    CategoryAxis = new CategoryAxis
                    {
                        IsEnabled = proportionChartItem.Properties.ShowPrimaryXAxis,
                        ShowTitle = proportionChartItem.Properties.ShowPrimaryXAxisTitle ?? false,
                        Title = proportionChartItem.Properties.XCustomText,
                        LabelOverflowMode = proportionChartItem.Properties.LabelOverflowMode,
                        LabelRotation = this.getLabelRoationValue(proportionChartItem.Properties.AngleValue),
                    }
                },
                UrlLink = this.UrlLinkPorting(chartReport.DashboardItem),
            };

            // Group legends decide the split. When any exist, they fill Values and the plain
            // legends go to SingleValues. Otherwise the plain legends fill Values and SingleValues
            // is empty. Series legends are used whenever the list is non-empty.
            chart.CustomLegendInfo = new CustomLegendSettings
            {
                Type = proportionChartItem.Properties.IsGroupCustomLegend ? "Group" : "Individual",
                Format = proportionChartItem.Properties.CustomLegendSeriesFormat,
                GroupValues = new CustomLegendsForGroup
                {
                    Series = proportionChartItem.Properties.SeriesCustomLegends.Count > 0 ? this.GetCustomLegendnfo(proportionChartItem.Properties.SeriesCustomLegends, chart.Data.Containers) : new List<CustomLegendsForIndividual>(),
                    Values = proportionChartItem.Properties.GroupCustomLegends.Count > 0 ? this.GetCustomLegendnfo(proportionChartItem.Properties.GroupCustomLegends, chart.Data.Containers) : this.GetCustomLegendnfo(proportionChartItem.Properties.CustomLegends, chart.Data.Containers),
                },
                SingleValues = proportionChartItem.Properties.GroupCustomLegends.Count > 0 ? this.GetCustomLegendnfo(proportionChartItem.Properties.CustomLegends, chart.Data.Containers) : new List<CustomLegendsForIndividual>(),
            };
            // Only the palette and the default-palette flag are set after the initializer.
            // ColorSets is never assigned for proportion charts.
            chart.ColorPaletteModel = GetColorPalette(proportionChartItem.Properties.SeriesColorPalette, chart.Data.Containers);
            chart.IsDefaultColorPalette = proportionChartItem.Properties.UseDefaultPalette;
            return chart;
        }

        /// <summary>
        /// Turns stored chart type names into the spaced labels used by the web model. For example,
        /// StackingColumn100 becomes 100% Stacked Column and SplineArea becomes Spline Area. Any
        /// name not listed, such as Line or Pie, is returned unchanged. Comparison is exact and
        /// case-sensitive.
        /// </summary>
        private String getChartTable(String ChartType)
        {
            if (ChartType == "StackingColumn")
            {
                ChartType = "Stacked Column";
            }
            else if (ChartType == "StackingBar")
            {
                ChartType = "Stacked Bar";
            }
            else if (ChartType == "StackingArea")
            {
                ChartType = "Stacked Area";
            }
            else if (ChartType == "StackingColumn100")
            {
                ChartType = "100% Stacked Column";
            }
            else if (ChartType == "StackingBar100")
            {
                ChartType = "100% Stacked Bar";
            }
            else if (ChartType == "StackingArea100")

            {
                ChartType = "100% Stacked Area";
            }
            else if (ChartType == "SplineArea")
            {
                ChartType = "Spline Area";
            }

            return ChartType;
        }

        /// <summary>
        /// Translates the four fixed angles into signed degree strings, for example Minus45Degree
        /// into -45. Any other rotation value yields the text None.
        /// </summary>
        private String getLabelRoationValue(AxisLabelRotation ValueLabelRotation)
        {
            string labelValue = "None";
            if (ValueLabelRotation == AxisLabelRotation.Minus90Degree)
            {
                labelValue = "-90";
            }
            else if (ValueLabelRotation == AxisLabelRotation.Plus90Degree)
            {
                labelValue = "+90";
            }
            else if (ValueLabelRotation == AxisLabelRotation.Plus45Degree)
            {
                labelValue = "+45";
            }
            else if (ValueLabelRotation == AxisLabelRotation.Minus45Degree)
            {
                labelValue = "-45";
            }

            return labelValue;
        }

        /// <summary>
        /// Deserializes the filter combo box.
        /// </summary>
        /// <param name="comboBoxReport">The ComboBox report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeFilterComboBox(global::Syncfusion.Dashboard.Base.Serialization.Report comboBoxReport)
        {
            // The item must be a ComboBoxItem. Unlike most widgets, its filter settings get no
            // HierarchicalFilter value, and multiple selection is read from the item itself rather
            // than from Properties.
            ComboBoxItem comboBoxItem = comboBoxReport.DashboardItem as ComboBoxItem;
            // When SelectFirstItemByDefault is on and no indices were stored,
            // DefaultSelectedIndices becomes the string 0, the index of the first entry. Otherwise
            // the stored indices pass through, and may be null.
            return new ComboBoxProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(comboBoxReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(comboBoxReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = comboBoxItem.IsMasterFilter,
                    IgnoreFilterActions = (comboBoxItem).IgnoreMasterFilter,
                },
                UniqueId = comboBoxReport.DashboardItem.Id.ToString(),
                UniqueName = comboBoxReport.DashboardItem.Name,
                EnableMultiSelection = comboBoxItem.EnableMultipleSelection,
                SelectedFilterValues = this.GetSelectedFilterValues(comboBoxReport.DashboardItem.SelectedFilterValues),
                SelectFirstItemByDefault = comboBoxReport.DashboardItem.SelectFirstItemByDefault,
                DefaultSelectedIndices = (comboBoxReport.DashboardItem.SelectFirstItemByDefault && comboBoxReport.DashboardItem.DefaultSelectedIndices == null) ? "0" : comboBoxReport.DashboardItem.DefaultSelectedIndices
            };
        }

        public Model.DOM.Common.WidgetProperties DeSerializeCard(global::Syncfusion.Dashboard.Base.Serialization.Report CardReport)
        {
            // The item must be a CardItem. The model is built in one initializer, then color sets
            // and sparkline settings are attached, since both depend on null checks.
            CardItem cardItem = CardReport.DashboardItem as CardItem;
            // SecondaryValueType is variance only when TargetValueType prints exactly as Variance;
            // otherwise it is target. ValueAlignment and ActualValueTextAlignment both come from
            // the same actual-value alignment. HasCustomTitle is true when either HasCustomTitle
            // or ShowCustomHeader is set.
            var cardModel = new CardProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(CardReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(CardReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = cardItem.IsMasterFilter,
                    IgnoreFilterActions = (cardItem).IgnoreMasterFilter,
                },
                UniqueId = CardReport.DashboardItem.Id.ToString(),
                UniqueName = CardReport.DashboardItem.Name,
                SecondaryValueType = cardItem.Properties.TargetValueType.ToString() == "Variance" ? "variance" : "target",
                ActualValueForeground = cardItem.Properties.ActualValueForeground,
                ActualValuePrefix = cardItem.Properties.ActualValuePrefix,
                PrimaryValueType = getVariationType(cardItem.Properties.VariationType),
                TargetValuePrefix = cardItem.Properties.TargetValuePrefix,
                UrlLink = this.UrlLinkPorting(CardReport.DashboardItem),
                EnableCompactView = cardItem.Properties.EnableCompactView,
                UniformSizing = cardItem.Properties.UniformFontSize,
                ValueAlignment = GetValueAlignment(cardItem.Properties.ActualValueTextAlignment),
                ActualValueTextAlignment = GetValueAlignment(cardItem.Properties.ActualValueTextAlignment),
                AdditionalValueAlignment = GetValueAlignment(cardItem.Properties.AdditionalValueAlignment),
                PrimaryValueAlignment = GetValueAlignment(cardItem.Properties.PrimaryValueAlignment),
                SecondaryValueAlignment = GetValueAlignment(cardItem.Properties.SecondaryValueAlignment),
                TitleSettings = new Model.DOM.Card.TitleSetting()
                {
                    Color = cardItem.Properties.HeaderForeground,
                    Text = cardItem.Properties.HeaderText,
                    Visibility = cardItem.Properties.ShowHeader,
                    Alignment = GetValueAlignment(cardItem.Properties.HeaderTextAlignment)
                },
                SubTitleSettings = new Model.DOM.Card.SubTitleSetting()
                {
                    Color = cardItem.Properties.SubtitleForeground,
                    Visibility = cardItem.Properties.ShowSubtitle,
                    Text = cardItem.Properties.SubtitleText
                },
                Direction = cardItem.Properties.HigherValueGood,
                ShowActualValue = cardItem.Properties.ShowActualValue,
                ShowIndicatorOnly = cardItem.Properties.ShowIndicatorOnly,
                ShowPrimaryValue = cardItem.Properties.ShowPrimaryValue,
                ShowIndicator = cardItem.Properties.ShowIndicator,
                ShowSecondaryValue = cardItem.Properties.ShowSecondaryValue,
                HasCustomTitle = cardItem.Properties.HasCustomTitle ? cardItem.Properties.HasCustomTitle : cardItem.Properties.ShowCustomHeader

            };
            // Stored color sets are copied; without them ColorSets is explicitly null. The inner
            // null test always sees a non-null object here, so the list is always taken from the
            // stored sets.
            if (cardItem.Properties.ColorSets != null)
            {
                cardModel.ColorSets = new ColorSets
                {
                    ColorSettingsList = cardItem.Properties.ColorSets != null ? cardItem.Properties.ColorSets.ColorSettingsList : new List<CustomColorSettings>(),
                    IsMeasure = cardItem.Properties.ColorSets.IsMeasure,
                    SelectedDatasource = cardItem.Properties.ColorSets.SelectedDatasource
                };
            }
            else
            {
                cardModel.ColorSets = null;
            }

            // The result's sparkline settings are never null. When none are stored, an empty
            // settings object is used; otherwise colors, opacity and marker are copied and the
            // type goes through GetSparkLineType.
            if (cardItem.Properties.SparklineSettings != null)
            {
                cardModel.SparklineSettings = new Model.DOM.Card.SparkLineSettings()
                {
                    LowValueColor = cardItem.Properties.SparklineSettings.LowValueColor,
                    HighValueColor = cardItem.Properties.SparklineSettings.HighValueColor,
                    Opacity = cardItem.Properties.SparklineSettings.Opacity,
                    ShowMarker = cardItem.Properties.SparklineSettings.ShowMarker,
                    Type = GetSparkLineType(cardItem.Properties.SparklineSettings.Type)
                };
            }
            else
            {
                cardModel.SparklineSettings = new Model.DOM.Card.SparkLineSettings();
            }
            return cardModel;
        }
        /// <summary>
        /// Maps lowercase variation keys to display labels. Matching is exact, so any other key,
        /// including differently cased text or null, becomes Percent of Change.
        /// </summary>
        private string getVariationType(string variationType)
        {
            switch (variationType)
            {
                case "absolute":
                    return "Absolute Difference";
                case "percentofdifference":
                    return "Percent of Difference";
                case "percentoftarget":
                    return "Percent of Target";
                case "actualvalue":
                    return "Actual Value";
                default: return "Percent of Change";
            }
        }
        /// <summary>
        /// Only the lowercase texts left and center are recognized. Anything else, including null
        /// or different casing, becomes Right.
        /// </summary>
        private Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.TextAlignment GetValueAlignment(string value)
        {
            switch (value)
            {
                case "left":
                    return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.TextAlignment.Left;
                case "center":
                    return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.TextAlignment.Center;
                default: return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.TextAlignment.Right;

            }
        }

        /// <summary>
        /// Column, WinLoss and Line map by name. Any other value defaults to Column.
        /// </summary>
        private Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SparkLineType GetSparkLineType(Syncfusion.Dashboard.Base.Serialization.SparkLineType value)
        {
            switch (value)
            {
                case Syncfusion.Dashboard.Base.Serialization.SparkLineType.Column:
                    return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SparkLineType.Column;
                case Syncfusion.Dashboard.Base.Serialization.SparkLineType.WinLoss:
                    return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SparkLineType.WinLoss;
                case Syncfusion.Dashboard.Base.Serialization.SparkLineType.Line:
                    return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SparkLineType.Line;
                default: return Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SparkLineType.Column;
            }
        }
        /// <summary>
        /// Deserializes the date picker.
        /// </summary>
        /// <param name="DatePickerReport">The Date picker report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeDatePicker(global::Syncfusion.Dashboard.Base.Serialization.Report DatePickerReport)
        {
            // Type is Range only when ShowRangeView is true; false or unset both give the plain
            // date time picker. Selected filter values go through GetSelectedFilterValues, which
            // needs a non-null list.
            var datePickerItem = DatePickerReport.DashboardItem as DatePickerItem;
            return new DatePickerProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(DatePickerReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(DatePickerReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = datePickerItem.IsMasterFilter,
                    IgnoreFilterActions = (datePickerItem).IgnoreMasterFilter,
                    HierarchicalFilter = DatePickerReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = DatePickerReport.DashboardItem.Id.ToString(),
                UniqueName = DatePickerReport.DashboardItem.Name,
                LimitDates = datePickerItem.LimitDates,
                HighlightAvailableDates = datePickerItem.HighlightAvailableDates,
                Type = datePickerItem.ShowRangeView == true ? Model.DOM.DatePicker.DatePickerType.Range : Model.DOM.DatePicker.DatePickerType.DateTimePicker,
                SelectedFilterValues = this.GetSelectedFilterValues(DatePickerReport.DashboardItem.SelectedFilterValues)
            };
        }



        /// <summary>
        /// Copies the stored ranges only when there are at least two. With zero or one stored
        /// range, the result is three fixed defaults splitting 0 to 100 at 33 and 66, so a single
        /// stored range is not kept.
        /// </summary>
        public List<GaugeRangeSettings> GetGaugeRangeSettings(GaugeItem gauge)
        {
            List<GaugeRangeSettings> rangeSettingModels = new List<GaugeRangeSettings>();
            if (gauge.Properties.RangeCollection.Count > 1)
            {
                // Copies start, end, color, label and name of each stored range in order, with no
                // validation of overlaps or gaps.
                for (int i = 0, count = gauge.Properties.RangeCollection.Count; i < count; i++)
                {
                    GaugeRangeSettings settings = new GaugeRangeSettings()
                    {
                        Start = gauge.Properties.RangeCollection[i].Start,
                        End = gauge.Properties.RangeCollection[i].End,
                        Color = gauge.Properties.RangeCollection[i].Color,
                        Label = gauge.Properties.RangeCollection[i].Label,
                        Name = gauge.Properties.RangeCollection[i].Name,
                    };

                    rangeSettingModels.Add(settings);
                }
            }
            else
            {
                // Default bands are 0 to 33, 33 to 66 and 66 to 100, named Range-1 to Range-3,
                // with empty labels. Adjacent bands share their boundary value.
                GaugeRangeSettings range1 = new GaugeRangeSettings()
                {
                    Start = 0,
                    End = 33,
                    Color = "#F03E3E",
                    Label = "",
                    Name = "Range-1"
                };
                GaugeRangeSettings range2 = new GaugeRangeSettings()
                {
                    Start = 33,
                    End = 66,
                    Color = "#FFDD00",
                    Label = "",
                    Name = "Range-2"
                };
                GaugeRangeSettings range3 = new GaugeRangeSettings()
                {
                    Start = 66,
                    End = 100,
                    Color = "#30B32D",
                    Label = "",
                    Name = "Range-3"
                };
                rangeSettingModels.Add(range1);
                rangeSettingModels.Add(range2);
                rangeSettingModels.Add(range3);
            }
            return rangeSettingModels;
        }
        /// <summary>
        /// Returns object rather than WidgetProperties, though the value is a GaugeProperties. When
        /// GaugeType is null, ScaleWidth 40, tick sizes 0, shown scale and value labels, a preset
        /// needle color and the type Auto are used. So the stored scale width, tick sizes, label
        /// flags and needle color are read only when GaugeType is set.
        /// </summary>
        public object DeSerializeGauge(global::Syncfusion.Dashboard.Base.Serialization.Report GaugeReport)
        {
            GaugeItem gauge = GaugeReport.DashboardItem as GaugeItem;
            // Colors are upper-cased and #FF is replaced by #, so #ff77a7fb becomes #77A7FB.
            // Position strings are parsed ignoring case, and an unknown name throws.
            // NeedlePointerHeight 0 counts as unset and becomes 60. Direction is HighIsGood for
            // either HigherValuesAreBetter or HighIsGood, and LowIsGood for anything else.
            return new GaugeProperties()
            {
                RangeColor = gauge.Properties.RangeColor != null ? gauge.Properties.RangeColor.ToUpper().Replace("#FF", "#") : "#77A7FB",
                MaxValue = gauge.Properties.CustomRange.Maximum,
                MinValue = gauge.Properties.CustomRange.Minimum,
                ContainerSettings = this.DeserializeContainerSettings(GaugeReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(GaugeReport),
                UniqueName = gauge.Name,
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = gauge.IsMasterFilter,
                    IgnoreFilterActions = (gauge).IgnoreMasterFilter,
                },
                TicksPosition = gauge.Properties.TicksPosition != null ? (TicksPosition)Enum.Parse(typeof(TicksPosition), gauge.Properties.TicksPosition, true) : Model.DOM.TicksPosition.Outside,
                ScaleLabelPosition = gauge.Properties.ScaleLabelPosition != null ? (ScaleLabelPosition)Enum.Parse(typeof(ScaleLabelPosition), gauge.Properties.ScaleLabelPosition, true) : Model.DOM.ScaleLabelPosition.Outside,
                ValueLabelPosition = gauge.Properties.ValueLabelPosition != null ? (ValueLabelPosition)Enum.Parse(typeof(ValueLabelPosition), gauge.Properties.ValueLabelPosition, true) : Model.DOM.ValueLabelPosition.Cover,
                ValuePointer = gauge.Properties.ValuePointer != null ? gauge.Properties.ValuePointer : "Range Pointer",
                TargetPointer = gauge.Properties.TargetPointer != null ? gauge.Properties.TargetPointer : "Line",
                TargetPointerColor = gauge.Properties.TargetPointerColor != null ? gauge.Properties.TargetPointerColor.ToUpper().Replace("#FF", "#") : "#424242",
                NeedlePointerHeight = gauge.Properties.NeedlePointerHeight != 0 ? gauge.Properties.NeedlePointerHeight : 60,
                RangeCollection = this.GetGaugeRangeSettings(gauge),
                ScaleWidth = gauge.Properties.GaugeType != null ? gauge.Properties.ScaleWidth : 40,
                GaugeType = gauge.Properties.GaugeType != null ? gauge.Properties.GaugeType : "Auto",
                EnableAnimation = gauge.Properties.EnableAnimation,
                ShowScaleLabel = gauge.Properties.GaugeType != null ? gauge.Properties.ShowScaleLabel : true,
                TicksHeight = gauge.Properties.GaugeType != null ? gauge.Properties.TicksHeight : 0,
                TicksWidth = gauge.Properties.GaugeType != null ? gauge.Properties.TicksWidth : 0,
                NeedlePointerColor = gauge.Properties.GaugeType != null ? gauge.Properties.NeedlePointerColor.ToUpper().Replace("#FF", "#") : "#424242",
                ShowRange = gauge.Properties.ShowRange,
                ShowTicks = gauge.Properties.ShowTicks,
                ShowValueLabel = gauge.Properties.GaugeType != null ? gauge.Properties.ShowValueLabel : true,
                UniqueId = GaugeReport.DashboardItem.Id.ToString(),
                SelectedFilterValues = this.GetSelectedFilterValues(GaugeReport.DashboardItem.SelectedFilterValues),
                UrlLink = this.UrlLinkPorting(GaugeReport.DashboardItem),
                Direction = gauge.Properties.ValueDirection == "HigherValuesAreBetter" || gauge.Properties.ValueDirection == "HighIsGood" ? Model.DOM.Gauge.Direction.HighIsGood : Model.DOM.Gauge.Direction.LowIsGood,
            };
        }

        /// <summary>
        /// Deserializes the list box.
        /// </summary>
        /// <param name="ListBoxReport">The list box report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeListBox(global::Syncfusion.Dashboard.Base.Serialization.Report ListBoxReport)
        {
            // Follows the combo box model, but multiple selection comes from Properties and
            // HierarchicalFilter is set from the relational report.
            ListBoxItem listBoxItem = ListBoxReport.DashboardItem as ListBoxItem;
            return new ListBoxProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(ListBoxReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(ListBoxReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = listBoxItem.IsMasterFilter,
                    IgnoreFilterActions = (listBoxItem).IgnoreMasterFilter,
                    HierarchicalFilter = ListBoxReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = ListBoxReport.DashboardItem.Id.ToString(),
                UniqueName = ListBoxReport.DashboardItem.Name,
                EnableMultiSelection = listBoxItem.Properties.EnableMultipleSelection,
                SelectedFilterValues = this.GetSelectedFilterValues(ListBoxReport.DashboardItem.SelectedFilterValues)
            };
        }

        /// <summary>
        /// Deserializes the rangeslider.
        /// </summary>
        /// <param name="RangeSliderReport">The rangeslider report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeRangeSlider(global::Syncfusion.Dashboard.Base.Serialization.Report RangeSliderReport)
        {
            // Orientation and RangeType strings are parsed ignoring case into the nested enums. A
            // null or unknown name throws, so both must be stored. HierarchicalFilter is read from
            // the item rather than the relational report.
            RangeSliderItem rangeSliderItem = RangeSliderReport.DashboardItem as RangeSliderItem;
            return new RangeSliderProperties
            {
                Orientation = (RangeSliderProperties.RangeSliderOrientation)Enum.Parse(typeof(RangeSliderProperties.RangeSliderOrientation), rangeSliderItem.Properties.Orientation, true),
                Type = (RangeSliderProperties.RangeSliderType)Enum.Parse(typeof(RangeSliderProperties.RangeSliderType), rangeSliderItem.Properties.RangeType, true),
                ContainerSettings = this.DeserializeContainerSettings(RangeSliderReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(RangeSliderReport),
                UniqueId = RangeSliderReport.DashboardItem.Id.ToString(),
                UniqueName = rangeSliderItem.Name,
                SelectedFilterValues = this.GetSelectedFilterValues(RangeSliderReport.DashboardItem.SelectedFilterValues),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = rangeSliderItem.IsMasterFilter,
                    IgnoreFilterActions = (rangeSliderItem).IgnoreMasterFilter,
                    HierarchicalFilter = rangeSliderItem.EnableTreeViewFilter,
                },
            };
        }

        /// <summary>
        /// Deserializes the Bubble Map.
        /// </summary>
        /// <param name="BubbleMapReport">The Bubble Map report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeBubbleMap(global::Syncfusion.Dashboard.Base.Serialization.Report BubbleMapReport)
        {
            // The shape name is normalized before use. ShapePropertyPath falls back to name when
            // no field is stored or the stored field is empty.
            BubbleMapItem bubbleMapItem = BubbleMapReport.DashboardItem as BubbleMapItem;
            var shapeData = this.getDeserializedShapeName(bubbleMapItem.Properties.Shape);
            return new BubbleMapProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(BubbleMapReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(BubbleMapReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = bubbleMapItem.IsMasterFilter,
                    IgnoreFilterActions = bubbleMapItem.IgnoreMasterFilter,
                    HierarchicalFilter = BubbleMapReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = BubbleMapReport.DashboardItem.Id.ToString(),
                UniqueName = BubbleMapReport.DashboardItem.Name,
                BubbleColor = bubbleMapItem.Properties.BubbleColor,
                ShapePropertyPath = string.IsNullOrEmpty(bubbleMapItem.Properties.Field) ? "name" : bubbleMapItem.Properties.Field,
                ShapeData = shapeData,
                UrlLink = this.UrlLinkPorting(BubbleMapReport.DashboardItem)
            };
        }

        /// <summary>
        /// Removes the space from three multi-word region names, so North America becomes
        /// NorthAmerica. Every other shape name, null included, passes through unchanged.
        /// </summary>
        private string getDeserializedShapeName(string shape)
        {
            switch (shape)
            {
                case "United Kingdom": return "UnitedKingdom";
                case "North America": return "NorthAmerica";
                case "South America": return "SouthAmerica";
                default: return shape;
            }
        }
        /// <summary>
        /// Deserializes the Choropleth Map.
        /// </summary>
        /// <param name="ChoroplethMapReport">The Choropleth Map report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeChoroplethMap(global::Syncfusion.Dashboard.Base.Serialization.Report ChoroplethMapReport)
        {
            // Empty or missing min and max colors get fixed eight-digit defaults, kept in stored
            // form without stripping. IsPaletteColor is nullable and read through Value, so it
            // must be set.
            ChoroplethMapItem mapItem = ChoroplethMapReport.DashboardItem as ChoroplethMapItem;
            var shapeData = getDeserializedShapeName(mapItem.Properties.Shape);
            return new ChoroplethMapProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(ChoroplethMapReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(ChoroplethMapReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = mapItem.IsMasterFilter,
                    IgnoreFilterActions = (mapItem).IgnoreMasterFilter,
                    HierarchicalFilter = ChoroplethMapReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = ChoroplethMapReport.DashboardItem.Id.ToString(),
                UniqueName = ChoroplethMapReport.DashboardItem.Name,
                ShowLegend = mapItem.Properties.ShowLegend,
                ShapePropertyPath = string.IsNullOrEmpty(mapItem.Properties.Field) ? "name" : mapItem.Properties.Field,
                ShapeData = shapeData,
                MinColor = string.IsNullOrEmpty(mapItem.Properties.MinColor) ? "#FFA8E1F4" : mapItem.Properties.MinColor,
                MaxColor = string.IsNullOrEmpty(mapItem.Properties.MaxColor) ? "#FF77A7FB" : mapItem.Properties.MaxColor,
                IsPaletteColor = mapItem.Properties.IsPaletteColor.Value,
                UrlLink = this.UrlLinkPorting(ChoroplethMapReport.DashboardItem)
            };
        }

        /// <summary>
        /// Deserializes the Treemap.
        /// </summary>
        /// <param name="TreeMapReport">The Treemap report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeTreeMap(global::Syncfusion.Dashboard.Base.Serialization.Report TreeMapReport)
        {
            // Drilldown is enabled when either of the two stored drilldown flags is set. Legend
            // flag, custom range flag and all four colors are copied without conversion.
            TreeMapItem treeMapItem = TreeMapReport.DashboardItem as TreeMapItem;
            var mapSettings = new TreeMapProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(TreeMapReport.DashboardItem),
                Data = this.DeserializeDataConfiguration(TreeMapReport),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = treeMapItem.IsMasterFilter,
                    IgnoreFilterActions = (treeMapItem).IgnoreMasterFilter,
                    HierarchicalFilter = TreeMapReport.RelationalReport.EnableTreeViewFilter,
                },
                UniqueId = TreeMapReport.DashboardItem.Id.ToString(),
                UniqueName = TreeMapReport.DashboardItem.Name,
                ShowLegend = treeMapItem.Properties.ShowLegend,
                IsCustomRange = treeMapItem.Properties.IsCustomRange,
                SaturatedColor = treeMapItem.Properties.SaturatedColor,
                MinColor = treeMapItem.Properties.MinColor,
                MidColor = treeMapItem.Properties.MidColor,
                MaxColor = treeMapItem.Properties.MaxColor,
                EnableDrilldown = treeMapItem.Properties.EnableDrillDown || treeMapItem.Properties.AllowDrilldown,
                UrlLink = this.UrlLinkPorting(TreeMapReport.DashboardItem)
            };

            return mapSettings;
        }


        /// <summary>
        /// Deserializes the Image.
        /// </summary>
        /// <param name="ImageReport">The Image report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeImage(global::Syncfusion.Dashboard.Base.Serialization.Report ImageReport)
        {
            // Image widgets never act as master filters. FilterSettings.IgnoreFilterActions comes
            // from IgnoreFilter, while the top-level IgnoreFilterActions comes from
            // IgnoreMasterFilter. Stretch None is published as Default. ImageSource becomes Local
            // only when none was stored and binding is not enabled. The export flags read Label
            // directly, so Label must be non-null.
            ImageItem imageItem = ImageReport.DashboardItem as ImageItem;
            var imageSettings = new ImageProperties
            {
                ContainerSettings = this.DeserializeContainerSettings(ImageReport.DashboardItem),
                FilterSettings = new FilterSettings
                {
                    ActAsMasterWidget = false,
                    IgnoreFilterActions = (imageItem).IgnoreFilter,
                    HierarchicalFilter = ImageReport.RelationalReport.EnableTreeViewFilter,
                },
                Data = this.DeserializeDataConfiguration(ImageReport),
                UniqueId = ImageReport.DashboardItem.Id.ToString(),
                UniqueName = ImageReport.DashboardItem.Name,
                Stretch = (imageItem.Stretch == "None") ? "Default" : imageItem.Stretch,
                ImagePath = imageItem.ImagePath,
                IsInPackage = imageItem.IsInPackage,
                IsURL = imageItem.IsURL,
                IsImageExist = imageItem.IsImageExist,
                URLPattern = imageItem.URLPattern,
                ImageUrl = imageItem.ImageUrl,
                ImageSource = (imageItem.ImageSource == null && imageItem.BindDataIsChecked != true) ? "Local" : imageItem.ImageSource,
                BindDataIsChecked = imageItem.BindDataIsChecked,
                ImageName = imageItem.ImageName,
                EnableImageExport = ImageReport.DashboardItem.Label.EnableImageExport,
                EnablePdfExport = ImageReport.DashboardItem.Label.EnablePdfExport ?? false,
                IgnoreFilterActions = (imageItem).IgnoreMasterFilter,
            };

            return imageSettings;
        }

        /// <summary>
        /// Deserializes the Label.
        /// </summary>
        /// <param name="LabelReport">The Label report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeLabel(global::Syncfusion.Dashboard.Base.Serialization.Report LabelReport)
        {
            // The item must be a LabelItem. Its rich text paragraphs become LineCollection.
            // HighlightedColor loses its first three characters and gains a #, or defaults to
            // #FFFFFF when unset.
            LabelItem labelItem = LabelReport.DashboardItem as LabelItem;
            // With no Label, DeserializeContainerSettings would return default bounds. So the row,
            // column and spans are copied explicitly here to keep the label's grid position.
            var labelSetting = new LabelProperties
            {
                ContainerSettings = LabelReport?.DashboardItem.Label != null ? this.DeserializeContainerSettings(LabelReport.DashboardItem) : new Model.DOM.Common.ContainerSettings
                {
                    Bounds = new Model.DOM.Common.Bounds()
                    {
                        Row = LabelReport.DashboardItem.Row,
                        RowSpan = LabelReport.DashboardItem.RowSpan,
                        Column = LabelReport.DashboardItem.Column,
                        ColumnSpan = LabelReport.DashboardItem.ColumnSpan,
                    }
                },
                Data = this.DeserializeDataConfiguration(LabelReport),
                UniqueId = LabelReport.DashboardItem.Id.ToString(),
                UniqueName = LabelReport.DashboardItem.Name,
                Name = labelItem.Name,
                LineCollection = this.GetLabelLine(labelItem.FormatText.RichTextParagraphs),
                LabelBackgroundColor = labelItem.HighlightedColor != null ? "#" + labelItem.HighlightedColor.Substring(3) : "#FFFFFF",
            };

            return labelSetting;
        }

        /// <summary>
        /// Deserializes the rich text editor.
        /// </summary>
        /// <param name="RTEReport">The rich text editor report.</param>
        /// <returns></returns>
        public Model.DOM.Common.WidgetProperties DeSerializeRTE(global::Syncfusion.Dashboard.Base.Serialization.Report RTEReport)
        {
            // Mirrors DeSerializeLabel: with no Label, only the grid position is kept. The editor
            // content and vertical positioning are copied as stored, without conversion.
            RTEItem RTEItem = RTEReport.DashboardItem as RTEItem;
            var RTESettings = new RTEProperties
            {
                ContainerSettings = RTEReport?.DashboardItem.Label != null ? this.DeserializeContainerSettings(RTEReport.DashboardItem) :  new Model.DOM.Common.ContainerSettings
                {
                    Bounds = new Model.DOM.Common.Bounds()
                    {
                        Row = RTEReport.DashboardItem.Row,
                        RowSpan = RTEReport.DashboardItem.RowSpan,
                        Column = RTEReport.DashboardItem.Column,
                        ColumnSpan = RTEReport.DashboardItem.ColumnSpan,    
                    }
                },
                Data = this.DeserializeDataConfiguration(RTEReport),
                UniqueId = RTEReport.DashboardItem.Id.ToString(),
                UniqueName = RTEReport.DashboardItem.Name,
                Value = RTEItem.Data,
                VerticalAlign = RTEItem.VerticalPositioning
            };

            return RTESettings;
        }

        /// <summary>
        /// Produces one LineProperties per paragraph, in order. Each line gets its runs as text and
        /// the paragraph's alignment as style.
        /// </summary>
        private List<LineProperties> GetLabelLine(List<Paragraph> Paragraph)
        {
            List<LineProperties> LineCollection = new List<LineProperties>();

            foreach (var item in Paragraph)
            {
                var LineItem = new LineProperties
                {
                    TextCollections = this.GetLabelTextCollection(item),
                    LineStyleProperties = this.GetLineStyleProperties(item)
                };
                LineCollection.Add(LineItem);
            }

            return LineCollection;
        }

        /// <summary>
        /// Only the paragraph's text alignment is carried into the line style.
        /// </summary>
        private LineStyleProperties GetLineStyleProperties(Paragraph Paragraph)
        {
            LineStyleProperties LineStyle = new LineStyleProperties
            {
                LineTextAlignment = Paragraph.TextAlignment
            };
            return LineStyle;
        }

        /// <summary>
        /// Always returns a one-element list: every run of the paragraph goes into a single text
        /// collection.
        /// </summary>
        private List<TextCollectionProperties> GetLabelTextCollection(Paragraph Paragraph)
        {
            List<TextCollectionProperties> TextCollection = new List<TextCollectionProperties>();
            TextCollectionProperties singleTextCollection = new TextCollectionProperties
            {
                Text = this.GetLabelText(Paragraph.Runs),
            };
            TextCollection.Add(singleTextCollection);
            return TextCollection;
        }

        /// <summary>
        /// Each run becomes one styled text piece. Font size gets a px suffix, so 14 becomes 14px.
        /// Bold, italic and underline choose between two enum names each. Foreground and highlight
        /// colors lose their first three characters and gain a #, defaulting to #000000 and #ffffff
        /// when unset.
        /// </summary>
        private List<TextProperties> GetLabelText(List<RichTextRun> Runs)
        {
            List<TextProperties> Text = new List<TextProperties>();
            foreach (var item in Runs)
            {
                var singleText = new TextProperties
                {
                    Content = item.Text,
                    TextStyle = new TextStyleProperties()
                    {
                        FontFamily = item.FontFamily,
                        FontColor = item.ForegroundColor != null ? "#" + item.ForegroundColor.Substring(3) : "#000000",
                        FontSize = item.FontSize.ToString() + "px",
                        FontWeight = item.Bold ? FontWeight.Bold.ToString() : FontWeight.Normal.ToString(),
                        FontStyle = item.Italic ? FontStyle.Italic.ToString() : FontStyle.Normal.ToString(),
                        TextDecoration = item.Underline ? TextDecoration.Underline.ToString() : TextDecoration.None.ToString(),
                        TextHighlightColor = item.BackgroundColor != null ? "#" + item.BackgroundColor.Substring(3) : "#ffffff",
                    }
                };
                Text.Add(singleText);
            }
            return Text;
        }

        /// <summary>
        /// Get the supported date time format
        /// </summary>
        /// <param name="format">Date Time Format</param>
        private DateTimeFormat GetSupportedDateTimeFormat(Base.Data.DateTimeFormat format, string actualDataType)
        {
            // The base format is first parsed by name, ignoring case, into the web enum. Every
            // base value reaching here therefore needs a same-named web value, or Enum.Parse
            // throws before the switch runs. The switch then overrides specific cases.
            DateTimeFormat dateTimeFormat = (DateTimeFormat)Enum.Parse(typeof(DateTimeFormat), format.ToString(), true);
            switch (format)
            {
                // MonthYear becomes MonthAndYear, and Year maps to Year.
                case Base.Data.DateTimeFormat.MonthYear:
                    dateTimeFormat = DateTimeFormat.MonthAndYear;
                    break;
                case Base.Data.DateTimeFormat.Year:
                    dateTimeFormat = DateTimeFormat.Year;
                    break;
                case Base.Data.DateTimeFormat.FullDateTime:
                    // A full date-time on a column whose actual data type is time, time without
                    // time zone or time with time zone becomes Time. actualDataType is read only
                    // in this case, so it may be null for other formats.
                    if (actualDataType.ToLower() == "time" || actualDataType.ToLower() == "time without time zone" || actualDataType.ToLower() == "time with time zone")
                    {
                        dateTimeFormat = DateTimeFormat.Time;
                    }

                    break;
            }

            return dateTimeFormat;
        }

        /// <summary>
        /// Get the supported Field type
        /// </summary>
        /// <param name="type"></param>
        private Model.DataSources.Common.FieldType GetSupportedFieldType(Base.Data.FieldType type)
        {
            // Measures and KPIs become Measures. Dimension, DateTime and every other type become
            // Dimensions, so Expression is never produced here.
            switch (type)
            {
                case Base.Data.FieldType.Measure:
                case Base.Data.FieldType.KPI:
                    return Model.DataSources.Common.FieldType.Measures;
                case Base.Data.FieldType.Dimension:
                case Base.Data.FieldType.DateTime:
                    return Model.DataSources.Common.FieldType.Dimensions;
                default:
                    return Model.DataSources.Common.FieldType.Dimensions;
            }
        }

        /// <summary>
        /// Deserializes the data configuration.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <returns></returns>
        public DataConfiguration DeserializeDataConfiguration(Report report)
        {
            // Builds the field containers for a widget. Containers are filled only when the item
            // exists, is marked configured and names a data source present in the container.
            // Otherwise the result has an empty container list and no Id.
            DataConfiguration data = new DataConfiguration();
            List<FieldContainer> fieldContainers = new List<FieldContainer>();
            // Read before the item checks, so every report passed in needs a RelationalReport. The
            // flag is passed to each field's filter conversion as the hierarchical top-N setting.
            bool isNestedFilter = report.RelationalReport.EnableTreeViewFilter;

            #region Data Configuration Backward Compatibility

            if (report.DashboardItem != null && report.DashboardItem.IsControlConfigured == true)
            {
                data.DataSetName = report.DashboardItem.DataSource;
                if (Container.DataSources.Any(i => i.Name == data.DataSetName))
                {
                    data.Id = Container?.DataSources.FirstOrDefault(i => i.Name == data.DataSetName).Id;
                    var controlType = report.DashboardItem.WidgetType;
                    // Three layouts exist. Column-type widgets get Column, HiddenColumn and
                    // KPIColumn; scatter charts get Value, Size, X-Axis and Y-Axis; every other
                    // type uses position-based Ids from GetFieldContainerID.
                    switch (controlType)
                    {
                        case global::Syncfusion.Dashboard.Base.Serialization.ItemType.Column:
                            {
                                List<Model.DataSources.Common.FieldInfo> columnFields = new List<Model.DataSources.Common.FieldInfo>();
                                // Column elements go to the visible Column container in stored
                                // order.
                                foreach (var item in report?.RelationalReport?.ColumnElements)
                                {
                                    columnFields.Add(this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter));
                                }

                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "Column",
                                    Name = "Column",
                                    FieldInfos = columnFields,
                                    ContainerType = FieldContainerType.Column
                                });

                                List<Model.DataSources.Common.FieldInfo> rowFields = new List<Model.DataSources.Common.FieldInfo>();
                                // Row elements of a Column-type widget are published as the
                                // HiddenColumn container.
                                foreach (var item in report?.RelationalReport?.RowElements)
                                {
                                    rowFields.Add(this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter));
                                }

                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "HiddenColumn",
                                    Name = "Hidden Column",
                                    FieldInfos = rowFields,
                                    ContainerType = FieldContainerType.Column
                                });

                                List<Model.DataSources.Common.FieldInfo> kpiFields = new List<Model.DataSources.Common.FieldInfo>();
                                // KPI captions are resolved against visible and hidden columns
                                // together.
                                var fields = columnFields.Concat(rowFields).ToList();

                                foreach (var item in report?.RelationalReport?.KpiElements)
                                {
                                    Model.DataSources.Common.FieldInfo domField = this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter);

                                    domField.IsKPIColumn = item.IsKpiSchema;
                                    domField.KPIColumnInfo = ToDOMKpiInfo(item.KpiInfo);

                                    // The actual and target columns are looked up by unique column
                                    // name among the Column and HiddenColumn fields, and the first
                                    // match's Name becomes the caption. FirstOrDefault is
                                    // dereferenced directly, so both columns must be present
                                    // there.
                                    domField.KPIColumnInfo.ActualColumn.CaptionName = fields.FirstOrDefault(i => i.UniqueColumnName == domField.KPIColumnInfo.ActualColumn.UniqueColumnName).Name;
                                    domField.KPIColumnInfo.TargetColumn.CaptionName = fields.FirstOrDefault(i => i.UniqueColumnName == domField.KPIColumnInfo.TargetColumn.UniqueColumnName).Name;

                                    kpiFields.Add(domField);
                                }

                                // The KPI container is added even when empty, so a Column-type
                                // widget always gets exactly three containers in this order.
                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "KPIColumn",
                                    Name = "KPIColumn",
                                    FieldInfos = kpiFields,
                                    ContainerType = FieldContainerType.Column
                                });
                                break;
                            }

                        case global::Syncfusion.Dashboard.Base.Serialization.ItemType.ScatterChart:
                            {
                                List<Model.DataSources.Common.FieldInfo> valueFields = new List<Model.DataSources.Common.FieldInfo>();
                                List<Model.DataSources.Common.FieldInfo> sizeFields = new List<Model.DataSources.Common.FieldInfo>();

                                foreach (var item in report?.RelationalReport?.ColumnElements)
                                {
                                    // Elements with the Size axis type go to Size, and all others
                                    // go to Value. Both containers are added even when empty.
                                    if (item.AxisType == Base.Data.AxisType.Size)
                                    {
                                        sizeFields.Add(this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter));
                                    }
                                    else
                                    {
                                        valueFields.Add(this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter));
                                    }
                                }

                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "Value",
                                    Name = "Value",
                                    FieldInfos = valueFields,
                                    ContainerType = FieldContainerType.Value
                                });

                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "Size",
                                    Name = "Size",
                                    FieldInfos = sizeFields,
                                    ContainerType = FieldContainerType.Value
                                });

                                List<Model.DataSources.Common.FieldInfo> xAxisFields = new List<Model.DataSources.Common.FieldInfo>();

                                // Row elements form the X-Axis container.
                                foreach (var item in report?.RelationalReport?.RowElements)
                                {
                                    xAxisFields.Add(this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter));
                                }

                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "X-Axis",
                                    Name = "X-Axis",
                                    FieldInfos = xAxisFields,
                                    ContainerType = FieldContainerType.Axis
                                });

                                List<Model.DataSources.Common.FieldInfo> yAxisFields = new List<Model.DataSources.Common.FieldInfo>();

                                // Calculations form the Y-Axis container. A scatter chart
                                // therefore always yields four containers: Value, Size, X-Axis,
                                // Y-Axis.
                                foreach (var item in report?.RelationalReport?.Calculations)
                                {
                                    yAxisFields.Add(this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter));
                                }

                                fieldContainers.Add(new FieldContainer()
                                {
                                    Id = "Y-Axis",
                                    Name = "Y-Axis",
                                    FieldInfos = yAxisFields,
                                    ContainerType = FieldContainerType.Axis
                                });
                                break;
                            }

                        default:
                            {
                                List<Model.DataSources.Common.FieldInfo> columnFields = null, rowFields = null;
                                // Minimum and maximum lists exist only for range charts. Leaving
                                // them null for other types is what skips the StartValue and
                                // EndValue containers further down.
                                if (report.DashboardItem.WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.RangeChart)
                                {
                                    columnFields = new List<Model.DataSources.Common.FieldInfo>();
                                    rowFields = new List<Model.DataSources.Common.FieldInfo>();
                                }
                                else
                                {
                                    columnFields = null;
                                    rowFields = null;
                                }

                                List<Model.DataSources.Common.FieldInfo> calculationFields = new List<Model.DataSources.Common.FieldInfo>();
                                // These two lists are always created, so a bullet graph always
                                // gets its CustomValue and Sparkline containers, even empty ones.
                                List<Model.DataSources.Common.FieldInfo> additionalFields = new List<Model.DataSources.Common.FieldInfo>();
                                if (report.RelationalReport != null)
                                {
                                    List<Model.DataSources.Common.FieldInfo> columnContainerFields = new List<Model.DataSources.Common.FieldInfo>();
                                    if (report.RelationalReport.ColumnElements.Count > 0)
                                    {
                                        // Each column element is converted once and then routed.
                                        // Row-axis elements go to the main column container; for
                                        // bullet graphs and range charts, certain other axis types
                                        // go to the extra lists. Each element lands in at most one
                                        // list, and elements with any other axis type are not
                                        // placed in a container.
                                        foreach (var item in report.RelationalReport.ColumnElements)
                                        {
                                            ChartItem chartItem = report.DashboardItem as ChartItem;
                                            ProportionChartItem proportionalChartItem = report.DashboardItem as ProportionChartItem;
                                            var tempField = this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter);
                                            if (item.AxisType == Base.Data.AxisType.Row)
                                            {
                                                columnContainerFields.Add(tempField);
                                            }

                                            if (chartItem != null && chartItem != null && (chartItem).WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.ColumnChart && tempField.CustomSorting == null)
                                            {
                                                if (chartItem?.Properties?.SortType == "Ascending" || chartItem?.Properties?.SortType == "Descending")
                                                {
                                                    if (chartItem?.Properties?.SortedMeasure?.UniqueColumnName == tempField?.UniqueColumnName)
                                                    {
                                                        tempField.CustomSorting = new CustomSort()
                                                        {
                                                            CustomSortOrder = chartItem?.Properties?.SortType,
                                                            CustomSortType = "Alphabetic"
                                                        };
                                                    }
                                                }
                                            }

                                            // Relative date options replace any earlier list on
                                            // the field's filter info, which FilterInfo always
                                            // returns non-null. Instance and format are stored as
                                            // enum names, and the other filter values are copied
                                            // as stored.
                                            if (item?.RelativeDateItems.Count > 0)
                                            {
                                                tempField.FilterInfo.RelativeDateOptions = new List<RelativeDateOption>();
                                                item?.RelativeDateItems?.ForEach(dateInfo =>
                                                {
                                                    tempField?.FilterInfo?.RelativeDateOptions.Add(new RelativeDateOption()
                                                    {
                                                        DisplayText = dateInfo.DisplayText,
                                                        Filter = new RelativeDateFilter()
                                                        {
                                                            DateInstance = dateInfo.Filter.Instance.ToString(),
                                                            Range = dateInfo.Filter.Range,
                                                            RelativeDateFormat = dateInfo.Filter.RelativeDateFormatType.ToString(),
                                                            UseAnchorDate = dateInfo.Filter.UseAnchorDate,
                                                            StartDate = dateInfo.Filter.StartDate,
                                                            EndDate = dateInfo.Filter.EndDate,
                                                            AnchorDate = dateInfo.Filter.AnchorDate,
                                                        },
                                                        IsCustomRange = dateInfo.IsCustomRange,
                                                    });
                                                });
                                            }

                                            // The same sort rule as for column charts, applied to
                                            // pyramid charts through the proportion chart item.
                                            if (proportionalChartItem != null && proportionalChartItem != null && (proportionalChartItem).WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.Pyramid && tempField.CustomSorting == null)
                                            {
                                                if (proportionalChartItem?.Properties?.SortType == "Ascending" || proportionalChartItem?.Properties?.SortType == "Descending")
                                                {
                                                    if (proportionalChartItem?.Properties?.SortedMeasure?.UniqueColumnName == tempField?.UniqueColumnName)
                                                    {
                                                        tempField.CustomSorting = new CustomSort()
                                                        {
                                                            CustomSortOrder = proportionalChartItem?.Properties?.SortType,
                                                            CustomSortType = "Alphabetic"
                                                        };
                                                    }
                                                }
                                            }

                                            // Bullet graph routing: Custom axis fields become the
                                            // CustomValue list, and SparklineColumn fields become
                                            // the Sparkline list.
                                            if (report.DashboardItem.WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.BulletGraph)
                                            {
                                                if (item.AxisType == Base.Data.AxisType.Custom)
                                                {
                                                    calculationFields.Add(tempField);
                                                }
                                                else if (item.AxisType == Base.Data.AxisType.SparklineColumn)
                                                {
                                                    additionalFields.Add(tempField);
                                                }
                                            }
                                            else if (report.DashboardItem.WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.RangeChart)
                                            {
                                                // Range chart routing: Minimum fields go to the
                                                // StartValue container and Maximum fields to
                                                // EndValue.
                                                if (item.AxisType == Base.Data.AxisType.Minimum)
                                                {
                                                    columnFields.Add(tempField);
                                                }
                                                else if (item.AxisType == Base.Data.AxisType.Maximum)
                                                {
                                                    rowFields.Add(tempField);
                                                }
                                            }
                                        }
                                    }

                                    // Id and container type depend on the widget type. For a
                                    // column chart this position gets Id YValue and type Value;
                                    // for a bullet graph, ActualValue and Value; for a heat map,
                                    // Column and Axis. Types not listed in GetFieldContainerID get
                                    // an empty Id.
                                    string columnType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "Column");
                                    fieldContainers.Add(new FieldContainer()
                                    {
                                        Id = columnType,
                                        Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "Column"),
                                        FieldInfos = columnContainerFields,
                                        ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "Column", columnType)
                                    });

                                    // Added only for range charts with at least one Minimum field.
                                    if (columnFields != null && columnFields.Count > 0)
                                    {
                                        string minType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "Minimum");
                                        fieldContainers.Add(new FieldContainer()
                                        {
                                            Id = minType,
                                            Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "Minimum"),
                                            FieldInfos = columnFields,
                                            ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "Minimum", minType)
                                        });
                                    }

                                    // Added only for range charts with at least one Maximum field.
                                    if (rowFields != null && rowFields.Count > 0)
                                    {
                                        string maxType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "Maximum");
                                        fieldContainers.Add(new FieldContainer()
                                        {
                                            Id = maxType,
                                            Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "Maximum"),
                                            FieldInfos = rowFields,
                                            ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "Maximum", maxType)
                                        });
                                    }

                                    List<Model.DataSources.Common.FieldInfo> rowfields = new List<Model.DataSources.Common.FieldInfo>();
                                    // All row elements are converted without routing. For a column
                                    // chart this container gets Id Column and type Axis; for a
                                    // bullet graph, TargetValue and Value.
                                    if (report.RelationalReport.RowElements.Count > 0)
                                    {
                                        foreach (var item in report.RelationalReport.RowElements)
                                        {
                                            Model.DataSources.Common.FieldInfo domField = this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter);
                                            rowfields.Add(domField);
                                        }
                                    }

                                    string rowType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "row");
                                    fieldContainers.Add(new FieldContainer()
                                    {
                                        Id = rowType,
                                        Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "row"),
                                        FieldInfos = rowfields,
                                        ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "row", rowType)
                                    });

                                    List<Model.DataSources.Common.FieldInfo> calculationfields = new List<Model.DataSources.Common.FieldInfo>();
                                    // Calculations are converted in order. For a column chart this
                                    // container gets Id Row and type Axis, which is the container
                                    // DeSerializeChart inspects to decide on custom color sets.
                                    if (report.RelationalReport.Calculations.Count > 0)
                                    {
                                        foreach (var item in report.RelationalReport.Calculations)
                                        {
                                            Model.DataSources.Common.FieldInfo domField = this.ToDOMFieldInfo(item, data.Id, report.DashboardItem.WidgetType, isNestedFilter);
                                            calculationfields.Add(domField);
                                        }
                                    }

                                    string calculationType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "Calculation");
                                    fieldContainers.Add(new FieldContainer()
                                    {
                                        Id = calculationType,
                                        Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "Calculation"),
                                        FieldInfos = calculationfields,
                                        ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "Calculation", calculationType)
                                    });

                                    // Bullet graph extra containers: CustomValue of type Value
                                    // holding the Custom fields, then Sparkline of type Axis.
                                    if (calculationFields != null && report.DashboardItem.WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.BulletGraph)
                                    {
                                        string calculationFieldType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "AdditionalColumn");
                                        fieldContainers.Add(new FieldContainer()
                                        {
                                            Id = calculationFieldType,
                                            Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "AdditionalColumn"),
                                            FieldInfos = calculationFields,
                                            ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "AdditionalColumn", calculationFieldType)
                                        });
                                    }

                                    if (additionalFields != null && report.DashboardItem.WidgetType == global::Syncfusion.Dashboard.Base.Serialization.ItemType.BulletGraph)
                                    {
                                        string additionalColumnType = this.GetFieldContainerID(report.DashboardItem.WidgetType, "SparklineColumn");
                                        fieldContainers.Add(new FieldContainer()
                                        {
                                            Id = additionalColumnType,
                                            Name = this.GetFieldContainerName(report.DashboardItem.WidgetType, "SparklineColumn"),
                                            FieldInfos = additionalFields,
                                            ContainerType = this.GetFieldContainerType(report.DashboardItem.WidgetType, "SparklineColumn", additionalColumnType)
                                        });
                                    }
                                }

                                break;
                            }
                    }
                }
            }
            #endregion Data Configuration Backward Compatibility
            // Containers is assigned even when no branch ran, so it is an empty list rather than
            // null.
            data.Containers = fieldContainers;
            return data;
        }

        /// <summary>
        /// Display, calculation and indication types are parsed by enum name, case-sensitively, so
        /// every base value must exist by the same name in the web enums. Only the unique names of
        /// the actual and target columns are set here; their captions are filled in by
        /// DeserializeDataConfiguration.
        /// </summary>
        private KpiInformation ToDOMKpiInfo(Base.Data.KpiInformation kpiInfo)
        {
            return new Model.DataSources.KpiInfo.KpiInformation
            {
                KpiDisplayTypeEnum = (DisplayType)Enum.Parse(typeof(DisplayType), kpiInfo.ColumnType.ToString()),
                KpiCalculationTypeEnum = (KpiCalculationType)Enum.Parse(typeof(KpiCalculationType), kpiInfo.KpiCalculationType.ToString()),
                IndicationEnum = (IndicationType)Enum.Parse(typeof(IndicationType), kpiInfo.Indication.ToString()),
                DisplayExpression = kpiInfo.DisplayExpression,
                DisplayColumnName = kpiInfo.DisplayName,
                SetBackground = kpiInfo.SetBackground,
                ActualColumn = new KpiColumnInfo
                {
                    UniqueColumnName = kpiInfo.ActualColumn.UniqueColumName
                },
                TargetColumn = new KpiColumnInfo
                {
                    UniqueColumnName = kpiInfo.TargetColumn.UniqueColumName
                }
            };
        }

        private Model.DataSources.Common.FieldInfo ToDOMFieldInfo(Base.Serialization.FieldInfo field, string dataSetID, Base.Serialization.ItemType widgetType, bool isNestedFilter)
        {
            // The data source is found by the Id set in DeserializeDataConfiguration. The source
            // column is matched by caption among source fields and expressions, and its Id stays
            // null when no column has that caption.
            var ds = Container.DataSources.FirstOrDefault(i => i.Id == dataSetID);
            var column = ds.GetAllSourceFields(false).Union(ds.Expressions).FirstOrDefault(i => i.Name == field.Caption);
            // Measures and KPIs always get summary type NONE; other fields map their stored
            // summary name through GetSummaryType. Custom sorting uses the plain direction as an
            // alphabetic sort when a direction is set and no sort field info exists. It uses the
            // sort field info when present, and is null otherwise.
            Model.DataSources.Common.FieldInfo modelInfo = new Model.DataSources.Common.FieldInfo()
            {
                Id = column?.Id,
                Name = field.Caption,
                FieldType = this.GetSupportedFieldType(field.CustomColumnType),
                SummaryTypeEnum = field.CustomColumnType == Base.Data.FieldType.Measure || field.CustomColumnType == Base.Data.FieldType.KPI ? Model.DataSources.Common.SummaryType.NONE : this.GetSummaryType(field.SummaryType),
                MeasureFormatting = this.MeasureFormattingInfo(field),
                DateTimeFormat = this.GetSupportedDateTimeFormat(field.DateTimeFormat, field.ActualDataType),
                FilterInfo = this.FilterInfo(field, dataSetID, isNestedFilter),
                CustomSorting = field.SortDirection != Base.Data.SortDirection.None && field.SortFieldInfo == null ? this.SortFiledInfoBasedonSortDirection(field.SortDirection) : field?.SortFieldInfo != null ? this.SortFiledInfo(field?.SortFieldInfo) : null,
                UniqueColumnName = field.UniqueColumnName,
                IsExpression = field.IsExpression,
                IsAggregatedExpression = field.IsAggregation,
            };
            // Timeline sliders always use FullDateTime, replacing the format mapped just above.
            if (widgetType == Base.Serialization.ItemType.TimeLineSlider)
            {
                modelInfo.DateTimeFormat = DateTimeFormat.FullDateTime;
            }
            return modelInfo;
        }

        /// <summary>
        /// Copies a stored sort definition. The order name IsAlphabetic is published as Alphabetic,
        /// and other order names pass through as written. The field measure name is also used as
        /// FieldId.
        /// </summary>
        public CustomSort SortFiledInfo(Base.Serialization.SortColumnSettings sortInfo)
        {
            CustomSort sortSolution = new CustomSort
            {
                CustomSortOrder = sortInfo.SortDirection.ToString(),
                CustomSortType = (sortInfo.CustomSortOrder.ToString() == "IsAlphabetic") ? "Alphabetic" : sortInfo.CustomSortOrder.ToString(),
                FieldId = sortInfo.FieldMeasureName,
                SummaryTypeEnum = sortInfo.FieldSummaryType.ToDOMSummaryType()
            };
            return sortSolution;
        }

        /// <summary>
        /// Builds a plain direction sort: the direction's enum name, always alphabetic, with no
        /// field or summary set.
        /// </summary>
        public CustomSort SortFiledInfoBasedonSortDirection(Base.Data.SortDirection sortInfo)
        {
            CustomSort sortSolution = new CustomSort
            {
                CustomSortOrder = sortInfo.ToString(),
                CustomSortType = "Alphabetic",
            };
            return sortSolution;
        }
        /// <summary>
        /// Get the Summary Type
        /// </summary>
        /// <param name="oldSummaryType">Summary Type of the field</param>
        public Model.DataSources.Common.SummaryType GetSummaryType(string oldSummaryType)
        {
            // Exact, case-sensitive names map to the web summary codes, for example
            // StandardDeviation to STDEV. Anything unrecognized, including null, stays NONE.
            Model.DataSources.Common.SummaryType summaryType = Model.DataSources.Common.SummaryType.NONE;
            switch (oldSummaryType)
            {
                case "Sum":
                    summaryType = Model.DataSources.Common.SummaryType.SUM;
                    break;
                case "Average":
                    summaryType = Model.DataSources.Common.SummaryType.AVG;
                    break;
                case "Maximum":
                    summaryType = Model.DataSources.Common.SummaryType.MAX;
                    break;
                case "Minimum":
                    summaryType = Model.DataSources.Common.SummaryType.MIN;
                    break;
                case "StandardDeviation":
                    summaryType = Model.DataSources.Common.SummaryType.STDEV;
                    break;
                case "Variance":
                    summaryType = Model.DataSources.Common.SummaryType.VAR;
                    break;
                case "Count":
                    summaryType = Model.DataSources.Common.SummaryType.COUNT;
                    break;
                case "DistinctCount":
                    summaryType = Model.DataSources.Common.SummaryType.DistinctCount;
                    break;
                case "Custom":
                    summaryType = Model.DataSources.Common.SummaryType.CUSTOM;
                    break;
            }

            return summaryType;
        }


        /// <summary>
        /// Get the FieldContainerType
        /// </summary>
        /// <param name="controlType">Widget Type</param>
        /// <param name="position">Position of the container</param>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public FieldContainerType GetFieldContainerType(Base.Serialization.ItemType controlType, string position, string id)
        {
            // Starts from Column and switches to Value or Axis only for specific position, widget
            // and Id combinations. The id argument is expected to come from GetFieldContainerID
            // for the same widget and position. For example, a bullet graph row with Id
            // TargetValue becomes Value, and a sparkline position with Id Sparkline becomes Axis.
            var containerType = FieldContainerType.Column;
            if (position == "Column")
            {
                switch (controlType)
                {
                    case Base.Serialization.ItemType.ColumnChart:
                    case Base.Serialization.ItemType.Chart:
                    case Base.Serialization.ItemType.Area:
                    case Base.Serialization.ItemType.CircularGauge:
                    case Base.Serialization.ItemType.BulletGraph:
                    case Base.Serialization.ItemType.BoxWhiskerChart:
                    case Base.Serialization.ItemType.Pyramid:
                        {
                            // Column-position value Ids for charts, gauges and bullet graphs are
                            // Value containers; any other Id keeps Column.
                            if (id == "Value" || id == "ActualValue" || id == "YValue")
                            {
                                containerType = FieldContainerType.Value;
                            }

                            break;
                        }

                    case Base.Serialization.ItemType.ListBox:
                    case Base.Serialization.ItemType.FilterComboBox:
                    case Base.Serialization.ItemType.TimeLineSlider:
                    case Base.Serialization.ItemType.RangeSlider:
                    case Base.Serialization.ItemType.HeatMap:
                        {
                            // For filter widgets and heat maps, a column position with Id Column
                            // becomes an Axis container.
                            if (id == "Column")
                            {
                                containerType = FieldContainerType.Axis;
                            }

                            break;
                        }

                    case Base.Serialization.ItemType.Column:
                        {
                            if (id == "Column")
                            {
                                containerType = FieldContainerType.Column;
                            }

                            break;
                        }
                }
            }
            else if (position == "row")
            {
                switch (controlType)
                {
                    case Base.Serialization.ItemType.ColumnChart:
                    case Base.Serialization.ItemType.Chart:
                    case Base.Serialization.ItemType.Area:
                    case Base.Serialization.ItemType.CircularGauge:
                    case Base.Serialization.ItemType.BoxWhiskerChart:
                    case Base.Serialization.ItemType.Pyramid:
                        // Chart row positions carrying Shape or Column Ids become Axis containers.
                        if (id == "Shape" || id == "Column")
                        {
                            containerType = FieldContainerType.Axis;
                        }

                        break;
                    case Base.Serialization.ItemType.BulletGraph:
                        if (id == "TargetValue")
                        {
                            containerType = FieldContainerType.Value;
                        }
                        break;
                }
            }
            else if (position == "Calculation")
            {
                switch (controlType)
                {
                    case Base.Serialization.ItemType.ColumnChart:
                    case Base.Serialization.ItemType.Area:
                    case Base.Serialization.ItemType.BulletGraph:
                    case Base.Serialization.ItemType.BoxWhiskerChart:
                    case Base.Serialization.ItemType.Pyramid:
                        // Calculation positions with Ids Calculations, Row or Series become Axis
                        // containers for the listed chart types. Chart is not listed, but
                        // GetFieldContainerID gives Chart no calculation Id anyway.
                        if (id == "Calculations" || id == "Row" || id == "Series")
                        {
                            containerType = FieldContainerType.Axis;
                        }

                        break;
                }
            }
            else if (position == "SparklineColumn")
            {
                if (id == "Sparkline")
                {
                    containerType = FieldContainerType.Axis;
                }
            }
            else if (position == "AdditionalColumn")
            {
                if (id == "CustomValue")
                {
                    containerType = FieldContainerType.Value;
                }
            }

            return containerType;
        }

        /// <summary>
        /// Get the Field Container ID
        /// </summary>
        /// <param name="controlType">Widget Type</param>
        /// <param name="position">position of the container</param>
        /// <returns>Id of the field</returns>
        public string GetFieldContainerID(Base.Serialization.ItemType controlType, string position)
        {
            // Returns the container Id for a widget type and position name. Position names are
            // case-sensitive, and the row position is lowercase row. Combinations not listed give
            // an empty string. For example, a column chart maps Column, row and Calculation to
            // YValue, Column and Row.
            string id = string.Empty;
            if (position == "Column")
            {
                switch (controlType)
                {
                    case Base.Serialization.ItemType.Chart:
                        id = "Value";
                        break;
                    case Base.Serialization.ItemType.Area:
                        id = "Value";
                        break;
                    case Base.Serialization.ItemType.BulletGraph:
                        id = "ActualValue";
                        break;
                    case Base.Serialization.ItemType.ColumnChart:
                    case Base.Serialization.ItemType.Pyramid:
                    case Base.Serialization.ItemType.BoxWhiskerChart:
                        id = "YValue";
                        break;
                    case Base.Serialization.ItemType.CircularGauge:
                        id = "Value";
                        break;
                    case Base.Serialization.ItemType.RangeChart:
                        id = "ActualValue";
                        break;
                    case Base.Serialization.ItemType.Column:
                    case Base.Serialization.ItemType.ListBox:
                    case Base.Serialization.ItemType.FilterComboBox:
                    case Base.Serialization.ItemType.TimeLineSlider:
                    case Base.Serialization.ItemType.RangeSlider:
                    case Base.Serialization.ItemType.RangeColumn:
                    case Base.Serialization.ItemType.HeatMap:
                        id = "Column";
                        break;
                }
            }
            else if (position == "row")
            {
                switch (controlType)
                {
                    case Base.Serialization.ItemType.Chart:
                        id = "Shape";
                        break;
                    case Base.Serialization.ItemType.Area:
                        id = "Shape";
                        break;
                    case Base.Serialization.ItemType.BulletGraph:
                        id = "TargetValue";
                        break;
                    case Base.Serialization.ItemType.ColumnChart:
                    case Base.Serialization.ItemType.Pyramid:
                    case Base.Serialization.ItemType.BoxWhiskerChart:
                        id = "Column";
                        break;
                    case Base.Serialization.ItemType.CircularGauge:
                        id = "Column";
                        break;
                    case Base.Serialization.ItemType.RangeChart:
                        id = "TargetValue";
                        break;
                }
            }

            // Minimum and Maximum positions apply only to range charts, AdditionalColumn and
            // SparklineColumn only to bullet graphs.
            if (position == "Calculation")
            {
                switch (controlType)
                {
                    case Base.Serialization.ItemType.Area:
                        id = "Calculations";
                        break;
                    case Base.Serialization.ItemType.RangeChart:
                    case Base.Serialization.ItemType.BulletGraph:
                        id = "Series";
                        break;
                    case Base.Serialization.ItemType.ColumnChart:
                    case Base.Serialization.ItemType.Pyramid:
                    case Base.Serialization.ItemType.BoxWhiskerChart:
                        id = "Row";
                        break;
                }
            }
            else if (position == "AdditionalColumn")
            {
                if (controlType == Base.Serialization.ItemType.BulletGraph)
                {
                    id = "CustomValue";
                }
            }
            else if (position == "SparklineColumn")
            {
                if (controlType == Base.Serialization.ItemType.BulletGraph)
                {
                    id = "Sparkline";
                }
            }
            else if (position == "Minimum")
            {
                if (controlType == Base.Serialization.ItemType.RangeChart)
                {
                    id = "StartValue";
                }
            }
            else if (position == "Maximum")
            {
                if (controlType == Base.Serialization.ItemType.RangeChart)
                {
                    id = "EndValue";
                }
            }

            return id;
        }

        /// <summary>
        /// Get the Field container name
        /// </summary>
        /// <param name="controlType">Widget Type</param>
        /// <param name="position">position of the container</param>
        /// <returns></returns>
        public string GetFieldContainerName(Base.Serialization.ItemType controlType, string position)
        {
            return string.Empty;
        }


        /// <summary>
        /// Deserializes the container settings.
        /// </summary>
        /// <param name="dashboardItem">The dashboard item.</param>
        /// <returns></returns>
        public ContainerSettings DeserializeContainerSettings(Base.Serialization.DashboardItem dashboardItem)
        {
            // Bounds is always created, but it and every other setting are filled only when the
            // item has a Label. Otherwise the result keeps default bounds, which is why
            // DeSerializeLabel and DeSerializeRTE copy the grid position themselves.
            ContainerSettings containerSettings = new ContainerSettings();
            containerSettings.Bounds = new Bounds();
            if (dashboardItem.Label != null)
            {
                containerSettings.CornerRadius = (int)dashboardItem.Label.CornerRadius;
                containerSettings.ShowHeader = dashboardItem.Label.ShowHeader;
                // Label alignment is parsed by name ignoring case. Null gives Left, and an unknown
                // name throws.
                containerSettings.TextAlignment = dashboardItem.Label.LabelAlignment == null ? TextAlignment.Left : (TextAlignment)Enum.Parse(typeof(Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common.TextAlignment), dashboardItem.Label.LabelAlignment, true);
                containerSettings.ShowMaximize = dashboardItem.Label.ShowMaximize;
                containerSettings.ShowBorder = dashboardItem.Label.ShowBorder;
                containerSettings.EnableCsvExport = dashboardItem.Label.EnableCsvExport;
                containerSettings.EnableImageExport = dashboardItem.Label.EnableImageExport;
                // Nullable export flags default to false when unset.
                containerSettings.EnableExcelExport = dashboardItem.Label.EnableExcelExport.HasValue ? dashboardItem.Label.EnableExcelExport.Value : false;
                containerSettings.EnablePdfExport = dashboardItem.Label.EnablePdfExport.HasValue ? dashboardItem.Label.EnablePdfExport.Value : false;
                containerSettings.EnableComment = dashboardItem.Label.EnableComment;
                containerSettings.Title = dashboardItem.Label.HeaderText;
                containerSettings.Description = dashboardItem.Label.Description;
                // HeaderLabelForeground keeps everything after its first two characters and must
                // be non-null.
                containerSettings.TextColor = dashboardItem.Label.HeaderLabelForeground.Substring(2);
                containerSettings.Bounds.Row = dashboardItem.Row;
                containerSettings.Bounds.RowSpan = dashboardItem.RowSpan;
                containerSettings.Bounds.Column = dashboardItem.Column;
                containerSettings.Bounds.ColumnSpan = dashboardItem.ColumnSpan;
                containerSettings.ShowLinkIcon = dashboardItem.Label.ShowLinkIcon;
                containerSettings.SubTitle = dashboardItem.Label.SubTitle;
            }

            return containerSettings;
        }

        /// <summary>
        /// Get Equals Operator for measure filter condition
        /// </summary>
        /// <param name="filterOption"></param>
        /// <returns></returns>
        private string GeMeasureFormatConditionString(global::Syncfusion.Dashboard.Base.Filter.NumberFilterOption filterOption)
        {
            // Turns a number filter option into the web model's condition label. Equals and any
            // unlisted option both give Equals.
            switch (filterOption)
            {
                case NumberFilterOption.GreaterThan: return "Greater Than";
                case NumberFilterOption.GreaterThanOrEquals: return "Greater Than Or Equal To";
                case NumberFilterOption.IsBetween: return "Between";
                case NumberFilterOption.IsNotBetween: return "Not Between";
                case NumberFilterOption.LessThan: return "Less Than";
                case NumberFilterOption.LessThanOrEquals: return "Less Than or Equal To";
                case NumberFilterOption.NotEquals: return "Does Not Equal";

                case NumberFilterOption.Equals:
                default: return "Equals";
            }
        }

        /// <summary>
        /// This method is used to get the Table name from Field key
        /// </summary>
        /// <param name="Key">Unique name of fields</param>
        private string getTableNameFromKey(string Key)
        {
            return Key.Split(new string[] { ".[" }, StringSplitOptions.None)[0];
        }

        /// <summary>
        /// Builds the filter info for one field. DimensionFilterInfo is always created, so the
        /// result and its dimension part are never null. The measure, allow-list, date, top-N,
        /// condition and relative-date parts are added only when their source data is present.
        /// Later sections overwrite earlier ones: a date filter replaces any allow-list built from
        /// text values.
        /// </summary>
        public FilterInfo FilterInfo(global::Syncfusion.Dashboard.Base.Serialization.FieldInfo fields, string dataSetId, bool isNestedFilter)
        {
            var filterInfo = new Model.DataSources.FilterInfos.FilterInfo
            {
                DimensionFilterInfo = new Model.DataSources.FilterInfos.DimensionFilterInfo()
            };
            // MeasureFilterInfo is null unless both FilterFieldInfo and its measure filter exist.
            // The condition becomes a label through GeMeasureFormatConditionString, and the values
            // list is carried over as is.
            filterInfo.MeasureFilterInfo = fields.FilterFieldInfo == null ? null : fields.FilterFieldInfo?.MeasureFilterInfo == null ? null : new Model.DataSources.FilterInfos.MeasureCondition
            {
                ColumnName = fields.ColumnName,
                Conditions = this.GeMeasureFormatConditionString(fields.FilterFieldInfo.MeasureFilterInfo.Conditions),
                Values = fields.FilterFieldInfo?.MeasureFilterInfo.Values,
            };
            if (fields.FilterFieldInfo != null && fields.FilterFieldInfo.DimensionFilterInfo != null)
            {
                if (fields.FilterFieldInfo.HasEmpty || (!fields.FilterFieldInfo.HasEmpty && fields.FilterFieldInfo.DimensionFilterInfo.Conditions == Base.Filter.TextFilterOption.EndsWith))
                {
                    // The (Blanks) and (Null) markers are appended to the stored text list itself.
                    // The input object therefore changes, and a second call on the same field
                    // appends them again.
                    fields.FilterFieldInfo.DimensionFilterInfo.Text.Add("(Blanks)");
                }

                if (fields.FilterFieldInfo.HasNull || (!fields.FilterFieldInfo.HasNull && fields.FilterFieldInfo.DimensionFilterInfo.Conditions == Base.Filter.TextFilterOption.EndsWith))
                {
                    fields.FilterFieldInfo.DimensionFilterInfo.Text.Add("(Null)");
                }

                // IsAllowFilteringApplied follows whether the text list exists. FilterValues
                // reuses that same list object, including any markers just appended, and
                // IsCheckAll follows the stored clear-all flag.
                filterInfo.DimensionFilterInfo.IsAllowFilteringApplied = fields.FilterFieldInfo.DimensionFilterInfo.Text == null ? false : true;
                filterInfo.DimensionFilterInfo.AllowFilterInfo = fields.FilterFieldInfo.DimensionFilterInfo.Text == null ? null : new Model.DataSources.FilterInfos.AllowFilteringInfo()
                {
                    IsInclude = fields == null || fields.FilterFieldInfo.DimensionFilterInfo.Conditions != Base.Filter.TextFilterOption.NotEndsWith ? false : true,
                    FilterValues = fields.FilterFieldInfo?.DimensionFilterInfo.Text,
                    IsCheckAll = fields.FilterFieldInfo.DimensionFilterInfo.ClearAllSelection
                };
            }

            if (fields.FilterFieldInfo != null && fields.FilterFieldInfo.DateFilterInfo != null)
            {
                // Runs after the text block and replaces its allow-filter info. IsInclude follows
                // the Include action, the stored date list becomes the filter values, and
                // IsCheckAll is always false.
                filterInfo.DimensionFilterInfo.IsAllowFilteringApplied = true;
                filterInfo.DimensionFilterInfo.AllowFilterInfo = new AllowFilteringInfo
                {
                    IsInclude = fields.FilterFieldInfo.DateFilterInfo.Action == Base.Filter.FilterColumnAction.Include ? true : false,
                    FilterValues = fields.FilterFieldInfo.DateFilterInfo.DateFilterList,
                    IsCheckAll = false,
                };
                // Exact date bounds are converted only for the FullDateTime and Date formats.
                // Stored dates must match yyyy-MM-dd HH:mm:ss exactly, or ParseExact throws. They
                // are rewritten month-first with a 12-hour clock and an AM/PM marker in the
                // invariant culture.
                if (fields.FilterFieldInfo.DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.FullDateTime || fields.FilterFieldInfo.DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Date)
                {
                    var dateFormatInfoModel = new DateFormatInfo();
                    string oldFormat = "M/d/yyyy h:mm tt";
                    string newFormat = "yyyy-MM-dd HH:mm:ss";
                    // AtLeast fills only StartDate, AtMost only EndDate, and Range both. Other
                    // filter types leave the date model empty, but it is still attached and date
                    // filtering is still marked as applied.
                    switch (fields.FilterFieldInfo.DateFilterInfo.ExactDateFilterType)
                    {
                        case Syncfusion.Dashboard.Base.Filter.DateFilterType.AtLeast:
                            dateFormatInfoModel.DateFormatCondition = DateFormatOption.StartDate.ToString();
                            dateFormatInfoModel.DateFormatConditionEnum = DateFormatOption.StartDate;
                            dateFormatInfoModel.StartDate = DateTime.ParseExact(fields.FilterFieldInfo.DateFilterInfo.StartDate, newFormat, CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                            break;
                        case Syncfusion.Dashboard.Base.Filter.DateFilterType.AtMost:
                            dateFormatInfoModel.DateFormatCondition = DateFormatOption.EndDate.ToString();
                            dateFormatInfoModel.DateFormatConditionEnum = DateFormatOption.EndDate;
                            dateFormatInfoModel.EndDate = DateTime.ParseExact(fields.FilterFieldInfo.DateFilterInfo.EndDate, newFormat, CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                            break;
                        case Syncfusion.Dashboard.Base.Filter.DateFilterType.Range:
                            dateFormatInfoModel.DateFormatCondition = DateFormatOption.Range.ToString();
                            dateFormatInfoModel.DateFormatConditionEnum = DateFormatOption.Range;
                            dateFormatInfoModel.StartDate = DateTime.ParseExact(fields.FilterFieldInfo.DateFilterInfo.StartDate, newFormat, CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                            dateFormatInfoModel.EndDate = DateTime.ParseExact(fields.FilterFieldInfo.DateFilterInfo.EndDate, newFormat, CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                            break;
                    }

                    filterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo = dateFormatInfoModel;
                    filterInfo.DimensionFilterInfo.AllowFilterInfo.IsDateFormatFilteringApplied = true;
                }
            }

            // Top-N needs both the flag and a measure name. SortingOrder is parsed by enum name,
            // case-sensitively. The measure name fills both ColumnName and ColumnId, and the
            // hierarchical flag comes from the caller.
            if (fields.IsTop && fields.TopMeasureName != null)
            {
                filterInfo.DimensionFilterInfo.IsTopNFilteringApplied = true;
                filterInfo.DimensionFilterInfo.TopNFilterInfo = new Model.DataSources.FilterInfos.TopNFilteringInfo()
                {
                    ModeEnum = (FilterRange)Enum.Parse(typeof(FilterRange), fields.SortingOrder),
                    ColumnName = fields.TopMeasureName,
                    NoOfRecords = fields.TopCount,
                    SummaryTypeEnum = fields.TopNSummaryType.ToDOMSummaryType(),
                    IsBasedOnDateAndTimeField = fields.IsTopNDateFormat,
                    DateFormatEnum = fields.TopNDateFormat.ToDOMDateTimeFilterFormat(),
                    ColumnId = fields.TopMeasureName,
                    IsHierarchicalFilter = isNestedFilter,
                };
            }

            // The measure condition is cast numerically into the web NumberFilterOption, so the
            // two enums must share underlying values. Condition values are turned into strings
            // with ToString, and the measure name fills both ColumnName and ColumnId.
            if (fields.HasCondition && fields.ConditionMeasureName != null)
            {
                filterInfo.DimensionFilterInfo.IsConditionFilteringApplied = true;
                filterInfo.DimensionFilterInfo.ConditionFilterInfo = new Model.DataSources.FilterInfos.ConditionFilteringInfo()
                {
                    ColumnName = fields.ConditionMeasureName,
                    ConditionSummaryTypeEnum = (Model.DataSources.FilterInfos.NumberFilterOption)fields.MeasureConditions,
                    SummaryTypeEnum = fields.ConditionSummaryType.ToDOMSummaryType(),
                    Values = fields.Values.Select(item => item.ToString()).ToList(),
                    ColumnId = fields.ConditionMeasureName,
                };
            }

            // Relative dates are resolved only for non-desktop dashboards, when the field's flag
            // is set and at least one item exists.
            if (this.isdesktopDashboard == false && fields.IsRelativeDateFilterApplied && fields.RelativeDateItems.Count > 0)
            {
                string oldFormat = "M/d/yyyy h:mm tt";
                filterInfo.RelativeDateFilterInfo = new Model.DataSources.FilterInfos.RelativeDateFilter();

                foreach (var item in fields.RelativeDateItems)
                {
                    // The data source recomputes the concrete range from the item's anchor, range
                    // and instance. The enum names are upper-cased and parsed ignoring case into
                    // FunctionType. If the data source is missing, the null-conditional call
                    // yields null and the stored start and end are kept.
                    var dateRange = this.Container.DataSources.Get(dataSetId)?.getRelativeDateRange(new RelativeDateFilterInfo()
                    {
                        AnchorDate = item.Filter.AnchorDate,
                        StartDate = item.Filter.StartDate,
                        EndDate = item.Filter.EndDate,
                        UseAnchorDate = item.Filter.UseAnchorDate,
                        Range = item.Filter.Range,
                        DateInstance = (FunctionType)Enum.Parse(typeof(FunctionType), item.Filter.Instance.ToString().ToUpper(), true),
                        FilterType = (FunctionType)Enum.Parse(typeof(FunctionType), item.Filter.Type.ToString().ToUpper(), true),
                        RelativeDateFormat = (FunctionType)Enum.Parse(typeof(FunctionType), item.Filter.RelativeDateFormatType.ToString().ToUpper(), true),
                    });

                    // The computed dates are written back into the input item, so the source field
                    // is changed by this call.
                    item.Filter.StartDate = dateRange != null ? dateRange.StartDateTime : item.Filter.StartDate;
                    item.Filter.EndDate = dateRange != null ? dateRange.EndDateTime : item.Filter.EndDate;

                    // All three dates must be in the helper's standard format, and each is
                    // rewritten month-first with a 12-hour clock. With several items, one
                    // RelativeDateFilterInfo is overwritten on each pass, so the last item's
                    // values are kept.
                    filterInfo.RelativeDateFilterInfo.AnchorDate = DateTime.ParseExact(item.Filter.AnchorDate, JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                    filterInfo.RelativeDateFilterInfo.StartDate = DateTime.ParseExact(item.Filter.StartDate, JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                    filterInfo.RelativeDateFilterInfo.EndDate = DateTime.ParseExact(item.Filter.EndDate, JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture).ToString(oldFormat, CultureInfo.InvariantCulture);
                    filterInfo.RelativeDateFilterInfo.Range = item.Filter.Range;
                    filterInfo.RelativeDateFilterInfo.UseAnchorDate = item.Filter.UseAnchorDate;
                    filterInfo.RelativeDateFilterInfo.DateInstanceEnum = item.Filter.Instance.ToDOMDateInstance();
                    filterInfo.RelativeDateFilterInfo.RelativeDateFormatEnum = item.Filter.RelativeDateFormatType.ToDOMRelativeDateFormat();
                }
            }

            return filterInfo;
        }

        /// <summary>
        /// Get the Number Formatting
        /// </summary>
        /// <param name="fields"></param>
        public Model.DataSources.Common.MeasureFormatting MeasureFormattingInfo(global::Syncfusion.Dashboard.Base.Serialization.FieldInfo fields)
        {
            // FormatType Default becomes None. Other formats and the unit are parsed by identical
            // enum name, case-sensitively. DecimalSeparator and GroupSeparator use nested
            // initializers without new, which set properties on objects the MeasureFormatting
            // constructor must already have created.
            var measureFormatting = new Model.DataSources.Common.MeasureFormatting
            {
                Culture = fields.FormatProperties.Culture,
                DecimalPoints = fields.FormatProperties.DecimalPoints,
                FormatType = fields.FormatProperties.FormatType == Base.Data.DataValueFormat.Default ? Model.DataSources.Common.MeasureFormatting.DataValueFormat.None : (Model.DataSources.Common.MeasureFormatting.DataValueFormat)Enum.Parse(typeof(Model.DataSources.Common.MeasureFormatting.DataValueFormat), fields.FormatProperties.FormatType.ToString()),
                Prefix = fields.FormatProperties.Prefix,
                Suffix = fields.FormatProperties.Suffix,
                DecimalSeparator =
                {
                    AliasValue = fields.FormatProperties.DecimalSeparator.AliasValue,
                    CurrentValue = fields.FormatProperties.DecimalSeparator.CurrentValue,
                },
                GroupSeparator =
                {
                    AliasValue = fields.FormatProperties.GroupSeparator.AliasValue,
                    CurrentValue = fields.FormatProperties.GroupSeparator.CurrentValue,
                },
                Unit = (Model.DataSources.Common.MeasureFormatting.NumberFormat)Enum.Parse(typeof(Model.DataSources.Common.MeasureFormatting.NumberFormat), fields.FormatProperties.Unit.ToString())
            };

            return measureFormatting;
        }

        private string GetNameFromTableKey(string key)
        {
            var splitValue = key.Split(new string[] { "_" }, StringSplitOptions.None);
            if (splitValue.Count() == 3)
            {
                return splitValue[2].TrimEnd();
            }
            else
            {
                return key;
            }
        }

        /// <summary>
        /// Converts each stored initial selection into the web form, and the list must be non-null.
        /// Every entry gets dimension, measure and date filter objects, left at their defaults when
        /// the stored filter is absent or empty.
        /// </summary>
        public List<Model.DOM.SelectedFilterValue> GetSelectedFilterValues(List<Base.Serialization.SelectedFilterValue> widgetInitialSelection)
        {
            List<Model.DOM.SelectedFilterValue> initialSelectionScheme = new List<Model.DOM.SelectedFilterValue>();
            foreach (var item in widgetInitialSelection)
            {
                Model.DOM.SelectedFilterValue selectedFiltervalue = new Model.DOM.SelectedFilterValue();
                selectedFiltervalue.UniqueColumnName = item.UniqueColumnName;
                selectedFiltervalue.ReportName = item.ReportName;
                selectedFiltervalue.IsStdDateTime = item.IsStdDateTime;
                InitialDimensionFilter initialDimensionFilter = new InitialDimensionFilter();
                InitialMeasureFilter initialMeasureFilter = new InitialMeasureFilter();
                InitialDateFilter initialDateFilter = new InitialDateFilter();
                // A dimension filter is copied only when it has at least one text value. Its
                // condition is parsed by identical enum name, and the text list is shared rather
                // than copied.
                if (item.DimensionFilterInfo != null && item.DimensionFilterInfo.Text.Count > 0)
                {
                    initialDimensionFilter.DimesnionFilterCondition = (DimesnionFilterCondition)Enum.Parse(typeof(DimesnionFilterCondition), item.DimensionFilterInfo.Conditions.ToString());
                    initialDimensionFilter.Text = item.DimensionFilterInfo.Text;
                }

                // A measure filter is copied only when it has at least one value, with its
                // condition parsed by identical enum name.
                if (item.MeasureFilterInfo != null && item.MeasureFilterInfo.Values.Count > 0)
                {
                    initialMeasureFilter.MeasureFilterCondition = (MeasureFilterCondition)Enum.Parse(typeof(MeasureFilterCondition), item.MeasureFilterInfo.Conditions.ToString());
                    initialMeasureFilter.Values = item.MeasureFilterInfo.Values;
                }

                // A date filter needs at least one date. Action, filter type and format are each
                // parsed by identical enum name, so a base value with no same-named web value
                // throws.
                if (item.DateFilterInfo != null && item.DateFilterInfo.DateFilterList.Count > 0)
                {
                    initialDateFilter.DateFilterCondition = (DateFilterCondition)Enum.Parse(typeof(DateFilterCondition), item.DateFilterInfo.Action.ToString());
                    initialDateFilter.DateFilterList = item.DateFilterInfo.DateFilterList;
                    initialDateFilter.DisplayDateFilterList = item.DateFilterInfo.DisplayDateFilterList;
                    initialDateFilter.DateFilterType = (InitialDateFilterType)Enum.Parse(typeof(InitialDateFilterType), item.DateFilterInfo.DateFilterType.ToString());
                    initialDateFilter.DateFormat = (DateTimeFormat)Enum.Parse(typeof(DateTimeFormat), item.DateFilterInfo.DateFormat.ToString());
                }

                selectedFiltervalue.InitialDimensionFilter = initialDimensionFilter;
                selectedFiltervalue.InitialMeasureFilter = initialMeasureFilter;
                selectedFiltervalue.InitialDateFilter = initialDateFilter;
                initialSelectionScheme.Add(selectedFiltervalue);
            }

            return initialSelectionScheme;
        }
    }
}
