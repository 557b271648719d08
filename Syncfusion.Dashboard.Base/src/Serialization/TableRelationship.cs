namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.ComponentModel;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// Definition of TableRelationship
    /// </summary>
    public class TableRelationship : INotifyPropertyChanged
    {
        /// <summary>
        /// Defines condition
        /// </summary>
        private string condition;

        /// <summary>
        /// Defines connectionType
        /// </summary>
        private ConnectionProviderType connectionType;

        /// <summary>
        /// Defines customJoin
        /// </summary>
        private bool customJoin;

        /// <summary>
        /// Defines leftTable
        /// </summary>
        private string leftTable;

        /// <summary>
        /// Defines leftTableCondition
        /// </summary>
        private string leftTableCondition;

        /// <summary>
        /// Defines odbcDbmsServerType
        /// </summary>
        private OdbcDbmsType odbcDbmsServerType;

        /// <summary>
        /// Defines relationship
        /// </summary>
        private string relationship;

        /// <summary>
        /// Defines rightTable
        /// </summary>
        private string rightTable;

        /// <summary>
        /// Defines rightTableCondition
        /// </summary>
        private string rightTableCondition;

        /// <summary>
        /// Defines tableKey
        /// </summary>
        private string tableKey;

        /// <summary>
        /// Defines event PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the Condition
        /// </summary>
        public string Condition
        {
            get
            {
                return this.condition;
            }

            // Every setter in this class stores the value first and then raises PropertyChanged
            // with the property's name, even when the new value equals the old one.
            set
            {
                this.condition = value;
                this.OnPropertyChanged("Condition");
            }
        }

        /// <summary>
        /// Gets or sets the ConnectionType
        /// </summary>
        public ConnectionProviderType ConnectionType
        {
            get
            {
                return this.connectionType;
            }

            // The value is stored and four alternate spellings are mapped to one member each
            // (SQLite to Sqlite, Salesforce to SalesForce, SSAS to Ssas, PostgreSQL to
            // PostgreSql). PropertyChanged is raised only after that, so handlers read the mapped
            // value. LiveConnectionSettings.LiveConnectionType uses the same map.
            set
            {
                this.connectionType = value;
                switch (this.connectionType)
                {
                    case ConnectionProviderType.SQLite:
                        this.connectionType = ConnectionProviderType.Sqlite;
                        break;
                    case ConnectionProviderType.Salesforce:
                        this.connectionType = ConnectionProviderType.SalesForce;
                        break;
                    case ConnectionProviderType.SSAS:
                        this.connectionType = ConnectionProviderType.Ssas;
                        break;
                    case ConnectionProviderType.PostgreSQL:
                        this.connectionType = ConnectionProviderType.PostgreSql;
                        break;
                    default:
                        break;
                }

                this.OnPropertyChanged("ConnectionType");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether CustomJoin
        /// </summary>
        public bool CustomJoin
        {
            get
            {
                return this.customJoin;
            }

            set
            {
                this.customJoin = value;
                this.OnPropertyChanged("CustomJoin");
            }
        }

        /// <summary>
        /// Gets or sets the LeftTable
        /// </summary>
        public string LeftTable
        {
            get
            {
                return this.leftTable;
            }

            set
            {
                this.leftTable = value;
                this.OnPropertyChanged("LeftTable");
            }
        }

        /// <summary>
        /// Gets or sets the LeftTableCondition
        /// </summary>
        public string LeftTableCondition
        {
            get
            {
                return this.leftTableCondition;
            }

            set
            {
                this.leftTableCondition = value;
                this.OnPropertyChanged("LeftTableCondition");
            }
        }

        /// <summary>
        /// Gets or sets the OdbcDbmsServerType
        /// </summary>
        public OdbcDbmsType OdbcDbmsServerType
        {
            get
            {
                return this.odbcDbmsServerType;
            }

            set
            {
                this.odbcDbmsServerType = value;
                this.OnPropertyChanged("OdbcDbmsServerType");
            }
        }

        /// <summary>
        /// Gets or sets the Relationship
        /// </summary>
        public string Relationship
        {
            get
            {
                return this.relationship;
            }

            set
            {
                this.relationship = value;
                this.OnPropertyChanged("Relationship");
            }
        }

        /// <summary>
        /// Gets or sets the RightTable
        /// </summary>
        public string RightTable
        {
            get
            {
                return this.rightTable;
            }

            set
            {
                this.rightTable = value;
                this.OnPropertyChanged("RightTable");
            }
        }

        /// <summary>
        /// Gets or sets the RightTableCondition
        /// </summary>
        public string RightTableCondition
        {
            get
            {
                return this.rightTableCondition;
            }

            set
            {
                this.rightTableCondition = value;
                this.OnPropertyChanged("RightTableCondition");
            }
        }

        /// <summary>
        /// Gets or sets the TableKey
        /// </summary>
        public string TableKey
        {
            get
            {
                return this.tableKey;
            }

            set
            {
                this.tableKey = value;
                this.OnPropertyChanged("TableKey");
            }
        }

        /// <summary>
        /// The Clone
        /// </summary>
        /// <returns>The <see cref="object"/></returns>
        public object Clone()
        {
            // Builds a new instance through the public setters. ConnectionType passes through the
            // spelling map again, which leaves an already mapped value unchanged. Each setter
            // raises PropertyChanged on the new object, which has no handlers yet. Handlers
            // attached to this instance are not carried over.
            return new TableRelationship()
            {
                LeftTable = this.LeftTable,
                LeftTableCondition = this.LeftTableCondition,
                RightTable = this.RightTable,
                RightTableCondition = this.RightTableCondition,
                Condition = this.Condition,
                Relationship = this.Relationship,
                TableKey = this.TableKey,
                ConnectionType = this.ConnectionType,
                OdbcDbmsServerType = this.OdbcDbmsServerType,
                CustomJoin = this.CustomJoin
            };
        }

        /// <summary>
        /// The OnPropertyChanged
        /// </summary>
        /// <param name="propertyName">The propertyName<see cref="string"/></param>
        private void OnPropertyChanged(string propertyName)
        {
            // No event is raised when nothing is subscribed. Each setter passes its name as a
            // string literal, so renaming a property needs the matching string changed too.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
