using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Reads a <see cref="FiscalYearFormat"/> from a name ("Apr"), a month name ("April") or a number;
    /// null gives <see cref="FiscalYearFormat.Jan"/>. Writes the name.
    /// </summary>
    public class JsonExtensionFiscalYearFormat : StringEnumConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return FiscalYearFormat.Jan;
                case JsonToken.Integer:
                    return (FiscalYearFormat)Convert.ToInt32(reader.Value);
                case JsonToken.String:
                    var text = ((string)reader.Value).Trim();
                    if (Enum.TryParse(text.Length > 3 && !char.IsDigit(text[0]) ? text.Substring(0, 3) : text, true, out FiscalYearFormat value))
                    {
                        return value;
                    }
                    break;
            }
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
    }
}
