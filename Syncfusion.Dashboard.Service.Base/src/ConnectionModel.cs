using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Syncfusion.Dashboard.Service.Base
{
	/// <summary>
	/// ConnectionModel
	/// </summary>
	[DataContract]
	public class ConnectionModel
	{
		/// <summary>
		///     Data source provider for connection model
		/// </summary>
		[DataMember(Name = "provider")]
		public string Provider { get; set; }

		/// <summary>
		///     Service Name for the connection model
		/// </summary>
		[DataMember(Name = "service")]
		public string Service { get; set; }

		/// <summary>
		///     Service Origin for the connection model
		/// </summary>
		[DataMember(Name = "origin")]
		public string Origin { get; set; }

		/// <summary>
		///     Service Server for the connection model
		/// </summary>
		[DataMember(Name = "server")]
		public string Server { get; set; }

		/// <summary>
		///     Service Token for the connection model
		/// </summary>
		[DataMember(Name = "token")]
		public string Token { get; set; }

		/// <summary>
		///     Service DesignerService for the connection model
		/// </summary>
		[DataMember(Name = "designerService")]
		public string DesignerService { get; set; }

		/// <summary>
		///     Service Credentials for the connection model
		/// </summary>
		[DataMember(Name = "data")]
		public string Data { get; set; }
	}

	/// <summary>
	/// Represents JoinFieldInfo class.
	/// </summary>
	public class JoinFieldInfo
	{
		/// <summary>
		/// Gets or sets the condition.
		/// </summary>
		/// <value>
		/// The condition.
		/// </value>
		public string Condition { get; set; }

		/// <summary>
		/// Gets or sets the left table field identifier.
		/// </summary>
		/// <value>
		/// The left table field identifier.
		/// </value>
		public string LeftTableFieldId { get; set; }

		/// <summary>
		/// Gets or sets the right table field identifier.
		/// </summary>
		/// <value>
		/// The right table field identifier.
		/// </value>
		public string RightTableFieldId { get; set; }

		/// <summary>
		/// Gets or sets the operator.
		/// </summary>
		/// <value>
		/// The operator.
		/// </value>
		public string Operator { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is value checked.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is value checked; otherwise, <c>false</c>.
		/// </value>
		public bool IsValueChecked { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public string Value { get; set; }
	}

	/// <summary>
	/// Represents JoinTableInfo class.
	/// </summary>
	public class JoinTableInfo
	{
		/// <summary>
		/// Gets or sets the type of the join.
		/// </summary>
		/// <value>
		/// The type of the join.
		/// </value>
		public string JoinType { get; set; }

		/// <summary>
		/// Gets or sets the left table identifier.
		/// </summary>
		/// <value>
		/// The left table identifier.
		/// </value>
		public string LeftTableId { get; set; }

		/// <summary>
		/// Gets or sets the right table identifier.
		/// </summary>
		/// <value>
		/// The right table identifier.
		/// </value>
		public string RightTableId { get; set; }

		/// <summary>
		/// Gets or sets the joined fields.
		/// </summary>
		/// <value>
		/// The joined fields.
		/// </value>
		public List<JoinFieldInfo> JoinedFields { get; set; }
	}
}
