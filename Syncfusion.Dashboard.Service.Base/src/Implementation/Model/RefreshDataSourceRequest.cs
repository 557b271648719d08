/*
 * A request to refresh a data source. Each member sets EmitDefaultValue to true, so a null string,
 * a null ItemContent or a zero RowCount or PublishedUserId is still written out when serialized,
 * not omitted.
 */
using Syncfusion.Dashboard.Core;
using System.Runtime.Serialization;




namespace Syncfusion.Dashboard.Service.Base.Implementation.Model
{
    [DataContractAttribute]
    public class RefreshDataSourceRequest
    {
        [DataMember(EmitDefaultValue = true)]
        public string EncryptedString { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public byte[] ItemContent { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public int PublishedUserId { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public int RowCount { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public string ConnectionString { get; set; }
    }
}
