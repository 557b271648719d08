using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Common;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Specifies the Dashboard Parameter Structure.
    /// </summary>
    [Serializable]
    public class DashboardParameter
    {
        #region [Private Variables]

        /// <summary>
        /// Backing field for DefaultValue; the property adds no logic, so null and empty strings
        /// are stored as given.
        /// </summary>
        private string defaultValue;

        #endregion

        #region [Public Variables]



        /// <summary>
        /// Parameter ID of type string to denote unique identifier for each dashboard parameter.
        /// </summary>
        public String ParameterID { get; set; }

        /// <summary>
        /// Parameter Name of type string to denote the dashboard parameter name.
        /// </summary>
        public String ParameterName { get; set; }

        /// <summary>
        /// Specify if the parameter is filter applied or not.
        /// </summary>
        public bool IsFilterApplied { get; set; }

        /// <summary>
        /// Specifies the dashboard parameter data type
        /// </summary>
        public DashboardParameterDataType DataType
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the parameter mode.
        /// </summary>
        public ParameterMode Mode { get; set; }

        /// <summary>
        /// Data source name of string to denote the parameter source from table or query
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// String value to display data to user
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// String value to get the data from the database
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// Parameter List values from the user.
        /// </summary>
        public string ParameterListProvided { get; set; }

        /// <summary>
        /// Specifies the Parameter value.
        /// </summary>
        public DashboardParameters.ValueItem Values { get; set; }

        /// <summary>
        /// Parameter from table or query
        /// Check whether the parameter source is table or query
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.DashboardParameters.DataSourceValueItem DisplayAndValueMembers { get; set; }

        /// <summary>
        /// String value to get default value from the Parameter
        /// </summary>
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Specifies the current user type (UserID,GroupID)
        /// </summary>
        public CurrentUserType CurrentUserDetail { get; set; }

        /// <summary>
        /// Prompt the parameter each time when loading the dashboard
        /// </summary>
        public bool IsShowPrompt { get; set; }

        #endregion

        #region [Methods]

        /// <summary>
        /// Clone() based on DashboardParameter
        /// </summary>
        public object Clone()
        {
            // Keep this initializer in step with the public properties; a property added to the
            // class but not here stays at its default in the copy. Values and CurrentUserDetail
            // are assigned directly, unlike DisplayAndValueMembers below.
            DashboardParameter parameter = new DashboardParameter()
            {
                DefaultValue = DefaultValue,
                ParameterID = ParameterID,
                ParameterName = ParameterName,
                IsFilterApplied = IsFilterApplied,
                DataType = DataType,
                DataSource = DataSource,
                Mode = Mode,
                DisplayMember = DisplayMember,
                ValueMember = ValueMember,
                ParameterListProvided = ParameterListProvided,
                Values = Values,
                CurrentUserDetail = CurrentUserDetail,
                IsShowPrompt = IsShowPrompt
            };
            // The display/value list is rebuilt with each member cloned, so edits to the copy's
            // list do not touch the original. If DisplayAndValueMembers or its
            // ValueWithDisplayMember is null, the clone's DisplayAndValueMembers stays null.
            if (DisplayAndValueMembers != null && DisplayAndValueMembers.ValueWithDisplayMember != null)
            {
                parameter.DisplayAndValueMembers = new DashboardParameters.DataSourceValueItem();
                parameter.DisplayAndValueMembers.ValueWithDisplayMember = new Collection<DashboardParameters.DisplayValueMember>();
                // Members are added in their original order.
                foreach (DashboardParameters.DisplayValueMember displayValueMember in DisplayAndValueMembers.ValueWithDisplayMember)
                {
                    parameter.DisplayAndValueMembers.ValueWithDisplayMember.Add(displayValueMember.Clone());
                }
            }
            // Returned as object, so callers cast to DashboardParameter.
            return parameter;
        }
        #endregion

    }

    /// <summary>
    /// Specifies the Dashboard Parameter User Filter Structure.
    /// </summary>
    public class DashboardParameterUserFilter
    {
        /// <summary>
        /// Parameter Name of type string to denote the dashboard parameter name.
        /// </summary>
        public String ParameterName { get; set; }

        /// <summary>
        /// Userfilter Name of type string to denote the Selected Userfilter's name.
        /// </summary>
        public String UserFilterName { get; set; }

        /// <summary>
        /// Specifies the selected UserFilter action type.
        /// like(Blank,No Rows,Custom)
        /// </summary>
        public UserFilterMode UserFilterModeAction { get; set; }

        /// <summary>
        /// Specifies the selected UserFilter mapping type
        /// like(UserID,GroupName)
        /// </summary>
        public UserFilterBasedOn UserFilterMappingBasedOn { get; set; }

        /// <summary>
        /// Specifies the selected UserFilter mapping option
        /// </summary>
        public String UserFilterValueMappings { get; set; }

        /// <summary>
        /// specifies the UserFilter is selected or not
        /// </summary>
        public bool IsSelected { get; set; }
    }


}
