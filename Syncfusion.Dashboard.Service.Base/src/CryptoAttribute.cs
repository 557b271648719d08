using System;

namespace Syncfusion.Dashboard.Service.Base
{
	/// <summary>
	/// Represents CryptoAttribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class CryptoAttribute : Attribute
	{
		/// <summary>
		/// Gets or sets the type of the crypto.
		/// </summary>
		/// <value>
		/// The type of the crypto.
		/// </value>
		public CryptoMode CryptoType { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CryptoAttribute"/> class.
		/// </summary>
		/// <param name="cryptoType">Type of the crypto.</param>
		public CryptoAttribute(CryptoMode cryptoType)
		{
			// The mode is fixed when the attribute is applied to a method, and this attribute can
			// be applied only to methods.
			CryptoType = cryptoType;
		}
	}
}
