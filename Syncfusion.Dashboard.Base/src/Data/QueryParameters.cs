/*
 * Holds one query parameter's settings as bindable properties. Each setter stores its value and
 * then raises PropertyChanged with the property's name. Two setters do more than that. Setting
 * IsOutPutParameter to true also sets the output flag, and setting ParameterValue maps the
 * current-user tokens to a CurrentUserType through the CurrentUserValue setter, so one
 * ParameterValue change raises two events. The two collections start empty, and
 * ShouldSerializeIsOutPutParameter keeps IsOutPutParameter out of serializers that follow the
 * ShouldSerialize naming pattern, such as Json.NET.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Syncfusion.Dashboard.Base.Data
{
    public class QueryParameters : INotifyPropertyChanged
    {
        /// <summary>
        /// Both collections start empty, so their getters return a collection until a setter
        /// replaces it, possibly with null.
        /// </summary>
        ObservableCollection<string> dynamicQueryParameters = new ObservableCollection<string>();
        ObservableCollection<string> values = new ObservableCollection<string>();
        string dataType;
        string dateTime;
        bool hasOutputParameter;
        bool isOutPutParameter;
        /// <summary>
        /// Kept as a short, so MaxLength holds -32768 to 32767; it is 0 when never set.
        /// </summary>
        short maxLength;
        string name;
        /// <summary>
        /// Backs Value. The setter writes this.value because inside a setter the bare name value
        /// means the incoming argument.
        /// </summary>
        string value;
        string parameterValue;
        bool isDashboardParameter;
        string selectedParameter;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts as CurrentUserType.None (0). ParameterValue rewrites it on every assignment, even
        /// though its own setter is public.
        /// </summary>
        CurrentUserType currentUserValue;
        string dashboardParameter;
        public string DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
                OnPropertyChanged("DataType");
            }
        }
        /// <summary>
        /// Inside this class the simple name DateTime resolves to this string property, so code
        /// here must write System.DateTime to reach the type.
        /// </summary>
        public string DateTime
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
                OnPropertyChanged("DateTime");
            }
        }
        public bool HasOutputParameter
        {
            get
            {
                return hasOutputParameter;
            }
            set
            {
                hasOutputParameter = value;
                OnPropertyChanged("HasOutputParameter");
            }
        }
        public ObservableCollection<string> Values
        {
            get
            {
                return values;
            }
            set
            {
                values = value;
                OnPropertyChanged("Values");
            }
        }
        public bool IsOutPutParameter
        {
            get
            {
                return isOutPutParameter;
            }
            set
            {
                isOutPutParameter = value;
                // Only true is carried over. Setting false leaves HasOutputParameter as it was, so
                // once it is set it stays set until HasOutputParameter itself is assigned.
                if (isOutPutParameter)
                {
                    // Writes the field rather than the property, so no HasOutputParameter change
                    // event is raised for this update.
                    hasOutputParameter = isOutPutParameter;
                }
                OnPropertyChanged("IsOutPutParameter");
            }
        }
        public bool IsDashboardParameter
        {
            get
            {
                return isDashboardParameter;
            }
            set
            {
                isDashboardParameter = value;
                OnPropertyChanged("IsDashboardParameter");
            }
        }
        public string DashboardParameter
        {
            get
            {
                return dashboardParameter;
            }
            set
            {
                dashboardParameter = value;
                OnPropertyChanged("DashboardParameter");
            }
        }
        public short MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
                OnPropertyChanged("MaxLength");
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// Stored apart from ParameterValue; only ParameterValue drives CurrentUserValue.
        /// </summary>
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
                OnPropertyChanged("Value");
            }
        }
        public CurrentUserType CurrentUserValue
        {
            get
            {
                return currentUserValue;
            }
            set
            {
                currentUserValue = value;
                OnPropertyChanged("CurrentUserValue");
            }
        }
        public string ParameterValue
        {
            get
            {
                return parameterValue;
            }
            set
            {
                parameterValue = value;
                // This event fires before CurrentUserValue is updated, so a handler that reads
                // CurrentUserValue here still sees the previous mapping.
                OnPropertyChanged("ParameterValue");
                // Matches are exact and case-sensitive: "@CurrentUserEmail" maps to Email,
                // "@CurrentUserFullName" to FullName and "@CurrentUserName" to UserName. The
                // IsNullOrEmpty test keeps Equals from being called on null. For example,
                // "@currentusername", null or "" all fall through to None.
                if (!string.IsNullOrEmpty(parameterValue) && parameterValue.Equals("@CurrentUserEmail"))
                {
                    // Goes through the property setter, so CurrentUserValue raises its own change
                    // event after the ParameterValue one.
                    CurrentUserValue = CurrentUserType.Email;
                }
                else if (!string.IsNullOrEmpty(parameterValue) && parameterValue.Equals("@CurrentUserFullName"))
                {
                    CurrentUserValue = CurrentUserType.FullName;
                }
                else if (!string.IsNullOrEmpty(parameterValue) && parameterValue.Equals("@CurrentUserName"))
                {
                    CurrentUserValue = CurrentUserType.UserName;
                }
                else
                {
                    // Any other value resets the mapping, so a CurrentUserValue assigned directly
                    // is overwritten by the next ParameterValue assignment.
                    CurrentUserValue = CurrentUserType.None;
                }
            }
        }
        public ObservableCollection<string> DynamicQueryParameters
        {
            get
            {
                return dynamicQueryParameters;
            }
            set
            {
                dynamicQueryParameters = value;
                OnPropertyChanged("DynamicQueryParameters");
            }
        }

        public string SelectedParameter
        {
            get
            {
                return selectedParameter;
            }
            set
            {
                selectedParameter = value;
                OnPropertyChanged("SelectedParameter");
            }
        }
        /// <summary>
        /// Hidden from IntelliSense. Because it always returns false, such serializers never write
        /// IsOutPutParameter, and an object rebuilt from their output keeps the default false for
        /// it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeIsOutPutParameter()
        {
            return false;
        }
        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached; every setter
        /// in this class calls it after storing the new value.
        /// </summary>
        void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
    }
}
