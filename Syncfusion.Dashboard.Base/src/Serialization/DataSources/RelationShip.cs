using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// Class that holds the table relationship conditions
    /// </summary>
    public class RelationshipCondtion
    {
        #region Fields

        private string condition;
        private string conditionRelationship;
        private string leftUniqueColumnName;
        private string rightUniqueColumnName;
        private bool isValueChecked;
        private string selectedRightColumnValue; 

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the condition for the join
        /// </summary>
        public string Condition
        {
            get
            {
                return this.condition;
            }

            set
            {
                this.condition = value;
            }
        }

        /// <summary>
        /// Gets or sets the relationship among the tables
        /// </summary>
        public string ConditionRelationShip
        {
            get
            {
                return this.conditionRelationship;
            }

            set
            {
                this.conditionRelationship = value;
            }
        }

        /// <summary>
        /// Gets or sets the left table column name for relationship
        /// </summary>
        public string LeftUniqueColumnName
        {
            get
            {
                return this.leftUniqueColumnName;
            }

            set
            {
                this.leftUniqueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets the right table column name for relationship
        /// </summary>
        public string RightUniqueColumnName
        {
            get
            {
                return this.rightUniqueColumnName;
            }

            set
            {
                this.rightUniqueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value in SQLParameter checkbox should be checked or not
        /// </summary>
        public bool IsValueChecked
        {
            get
            {
                return this.isValueChecked;
            }

            set
            {
                this.isValueChecked = value;
            }
        }


        /// <summary>
        /// Gets or sets the selected value from right column.
        /// </summary>
        public string SelectedRightColumnValue
        {
            get
            {
                return this.selectedRightColumnValue;
            }

            set
            {
                this.selectedRightColumnValue = value;
            }
        } 
        #endregion

        /// <summary>
        /// Method to calculate clone object
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // Every member is a string or bool, so this copy shares no changeable state with the
            // original.
            return new RelationshipCondtion
                   {
                       RightUniqueColumnName = this.RightUniqueColumnName,
                       LeftUniqueColumnName = this.LeftUniqueColumnName,
                       Condition = this.Condition,
                       ConditionRelationShip = this.ConditionRelationShip,
                       IsValueChecked = this.IsValueChecked,
                       SelectedRightColumnValue = this.SelectedRightColumnValue
                   };
        }
    }

    /// <summary>
    /// Holds the properties of table relation
    /// </summary>
    public class TableRelation
    {
        private string leftTableUniqueColumnName;
        private string joinRelation;
        private string rightTableUniqueColumnName;
        private List<RelationshipCondtion> relationshipConditions;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableRelation"/> class.
        /// </summary>
        public TableRelation()
        {
            // Starts empty; Clone below relies on the new instance having this list to add copied
            // conditions to.
            this.RelationshipConditions = new List<RelationshipCondtion>();
        }

        /// <summary>
        /// Gets or sets the unique column name of left table
        /// </summary>
        public string LeftTableUniqueColumnName
        {
            get
            {
                return this.leftTableUniqueColumnName;
            }

            set
            {
                this.leftTableUniqueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets the relation between two tables
        /// </summary>
        public string JoinRelation
        {
            get
            {
                return this.joinRelation;
            }

            set
            {
                this.joinRelation = value;
            }
        }

        /// <summary>
        /// Gets or sets the unique column name of right table
        /// </summary>
        public string RightTableUniqueColumnName
        {
            get
            {
                return this.rightTableUniqueColumnName;
            }

            set
            {
                this.rightTableUniqueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets the table's relationshi settings
        /// </summary>
        public List<RelationshipCondtion> RelationshipConditions
        {
            get
            {
                return this.relationshipConditions;
            }

            set
            {
                this.relationshipConditions = value;
            }
        }

        /// <summary>
        /// Method to calculate clone object
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            TableRelation tableRelation = new TableRelation
            { 
                LeftTableUniqueColumnName = this.LeftTableUniqueColumnName, 
                RightTableUniqueColumnName = this.RightTableUniqueColumnName, 
                JoinRelation = this.JoinRelation,
            };

            // A null list on the source leaves the clone with the empty list from its constructor,
            // so the clone never has a null list.
            if (this.RelationshipConditions != null)
            {
                foreach (RelationshipCondtion condition in this.RelationshipConditions)
                {
                    // Each condition is copied, so editing the clone's conditions does not change
                    // the original.
                    tableRelation.RelationshipConditions.Add(condition.Clone() as RelationshipCondtion);
                }
            }
            
            return tableRelation;
        }
    }
}
