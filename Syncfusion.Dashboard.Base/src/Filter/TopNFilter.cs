#region NameSpace
using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System.Xml.Serialization;
#endregion

namespace Syncfusion.Dashboard.Base.Filter
{
    #region TopNFilter
    /// <summary>
    /// Specifies the need of TopNFilter
    /// </summary>
    public class TopNFilter
    {
        #region [PublicMember]

        /// <summary>
        /// FilterExpression specifies the FilterExpression Detials
        /// </summary>
        public string FilterExpression
        {
            // TopNFilter has no initializers: FilterExpression and DimensionName stay null until
            // assigned or read from XML.
            get;
            set;
        }

        /// <summary>
        /// FieldInfo DimensionName specifies the DimensionName
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.FieldInfo DimensionName
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region TopNFilterInfo
    /// <summary>
    /// Every list property starts as an empty list, so a new or deserialized instance without those
    /// elements returns empty lists rather than null; only an explicit null assignment makes one
    /// null.
    /// </summary>
    public class TopNFilterInfo
    {
        #region [PrivateMember]
        private List<FilterColumn> conditionFilterInfo = new List<FilterColumn>();
        private List<FilterColumn> filterParameters = new List<FilterColumn>();
        private List<FilterColumn> userFilterInformation = new List<FilterColumn>();
        private List<FilterColumn> filterInformation = new List<FilterColumn>();
        private List<FilterColumn> initialFilterInformation = new List<FilterColumn>();
        private List<FilterColumn> viewerFilterInformation = new List<FilterColumn>();
        private List<Syncfusion.Dashboard.Base.Serialization.FieldInfo> nestedDimensionSchemas = new List<Syncfusion.Dashboard.Base.Serialization.FieldInfo>();
        #endregion
        #region [PublicMembers]

        /// <summary>
        /// ConditionFilterInfo specifies the ConditionFilterInfo Detials
        /// </summary>
        public List<FilterColumn> ConditionFilterInfo
        {
            // The setter replaces the list instance, so a reference kept to the previous list no
            // longer reflects this object.
            get { return conditionFilterInfo; }
            set { conditionFilterInfo = value; }
        }

        /// <summary>
        /// FieldInfo specifies the Table Schema
        /// (name,label,datatype,format)
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.FieldInfo DimensionSchema
        {
            // DimensionSchema and MeasureSchema have no initializer and stay null until assigned
            // or read from XML.
            get;
            set;
        }

        /// <summary>
        /// FilterInformation specifies the FilterInformation Detials
        /// </summary>
        public List<FilterColumn> FilterInformation
        {
            get { return filterInformation; }
            set { filterInformation = value; }
        }

        /// <summary>
        /// HasCondition specifies the HasCondition Detials
        /// </summary>
        public bool HasCondition
        {
            // HasCondition and HasTop are plain flags; nothing here ties them to whether
            // ConditionFilterInfo or the other lists hold entries.
            get;
            set;
        }

        /// <summary>
        /// HasTop specifies the HasTop Detials
        /// </summary>
        public bool HasTop
        {
            get;
            set;
        }

        /// <summary>
        /// FilterParameters specifies the FilterParameters Detials
        /// </summary>
        public List<FilterColumn> FilterParameters
        {
            get { return filterParameters; }
            set { filterParameters = value; }
        }

        /// <summary>
        /// UserFilterInformation specifies the UserFilterInformation Detials
        /// </summary>
        public List<FilterColumn> UserFilterInformation
        {
            get { return userFilterInformation; }
            set { userFilterInformation = value; }
        }

        /// <summary>
        /// InitialFilterInformation specifies the InitialFilterInformation Detials
        /// </summary>
        public List<FilterColumn> InitialFilterInformation
        {
            get { return initialFilterInformation; }
            set { initialFilterInformation = value; }
        }

        /// <summary>
        /// ViewerFilterInformation specifies the ViewerFilterInformation Detials
        /// </summary>
        public List<FilterColumn> ViewerFilterInformation
        {
            get { return viewerFilterInformation; }
            set { viewerFilterInformation = value; }
        }

        /// <summary>
        /// FieldInfo MeasureSchema specifies the Measure Schema
        /// (name,label,datatype,format)
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.FieldInfo MeasureSchema
        {
            get;
            set;
        }

        /// <summary>
        /// List of FieldInfo specifies the Nsted Dimension Schemas
        /// (name,label,datatype,format)
        /// </summary>
        public List<Syncfusion.Dashboard.Base.Serialization.FieldInfo> NestedDimensionSchemas
        {
            get { return nestedDimensionSchemas; }
            set { nestedDimensionSchemas = value; }
        }


        /// <summary>
        /// TableName specifies the table Name
        /// </summary>
        public string TableName
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
    #region TopNFilterProperties

    public class TopNFilterProperties : ICloneable
    {
        #region [PublicMember]

        /// <summary>
        /// Mode specifies the FieldFilterMode Detials
        /// </summary>
        public FilterRange Mode
        {
            get;
            set;
        }

        /// <summary>
        /// NoOfRecords specifies the NoOfRecords Detials
        /// </summary>
        public int NoOfRecords
        {
            // No range check: zero or negative counts are stored and cloned as given.
            get;
            set;
        }

        /// <summary>
        /// SummaryType specifies the DimensionSummaryType Detials
        /// </summary>
        public SummaryType SummaryType
        {
            get;
            set;
        }

        /// <summary>
        /// TopNDateFormat specifies the DateTimeFormat
        /// </summary>
        public DateTimeFormat TopNDateFormat
        {
            get;
            set;
        }

        /// <summary>
        ///IsTopNDateFormat specifies for topN date format
        /// </summary>
        public bool IsTopNDateFormat
        {
            // IsTopNDateFormat is a separate flag; TopNDateFormat keeps its value whether or not
            // the flag is set, and Clone copies both.
            get;
            set;
        }

        /// <summary>
        /// TopMeasureIndex specifies the TopMeasureIndex Detials
        /// </summary>
        public int TopMeasureIndex
        {
            // Defaults to 0 and is not checked against any list here, nor is TopModeIndex or
            // TopSummaryIndex.
            get;
            set;
        }

        /// <summary>
        /// TopMeasureName specifies the TopMeasureName Detials
        /// </summary>
        public string TopMeasureName
        {
            get;
            set;
        }

        /// <summary>
        /// TopModeIndex specifies the TopModeIndex Detials
        /// </summary>
        public int TopModeIndex
        {
            get;
            set;
        }

        /// <summary>
        /// TopSummaryIndex specifies the TopSummaryIndex Detials
        /// </summary>
        public int TopSummaryIndex
        {
            get;
            set;
        }
        #endregion

        #region [Methods]

        /// <summary>
        /// Clone() based on TopNFilterProperties
        /// </summary>
        ///  <example>
        /// This example, shows how to create the Syncfusion.Dashboard.Base.Filter.TopNFilterProperties object.
        /// <code>
        /// Syncfusion.Dashboard.Base.Filter.TopNFilterProperties topNFilterProperties = new Syncfusion.Dashboard.Base.Filter.TopNFilterProperties();
        /// topNFilterProperties.Mode = Syncfusion.Dashboard.Base.Data.FilterRange.Top;
        /// topNFilterProperties.NoOfRecords = 10;
        /// topNFilterProperties.SummaryType = Syncfusion.Dashboard.Base.Data.SummaryType.Sum;
        /// topNFilterProperties.TopMeasureIndex = 0;
        /// topNFilterProperties.TopModeIndex = 0;
        /// topNFilterProperties.TopSummaryIndex = 0;
        /// topNFilterProperties.TopMeasureName = "Sales";
        /// </code>
        /// </example>
        public object Clone()
        {
            // Clone copies all nine properties one by one; a property added to this class must
            // also be added here, or the copy keeps that property's default.
            TopNFilterProperties properties = new TopNFilterProperties()
            {
                Mode = this.Mode,
                NoOfRecords = this.NoOfRecords,
                TopMeasureName = this.TopMeasureName,
                SummaryType = this.SummaryType,
                TopModeIndex = this.TopModeIndex,
                TopMeasureIndex = this.TopMeasureIndex,
                TopSummaryIndex = this.TopSummaryIndex,
                IsTopNDateFormat = this.IsTopNDateFormat,
                TopNDateFormat = this.TopNDateFormat
            };
            // Returned as object to satisfy ICloneable; callers cast back to TopNFilterProperties.
            return properties;
        }
        #endregion
    }
    #endregion

}
