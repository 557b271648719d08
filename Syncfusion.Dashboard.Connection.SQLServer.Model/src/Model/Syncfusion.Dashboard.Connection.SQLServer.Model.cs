/*
 * Defines a single enumeration naming SQL Server column data types; the file holds no logic.
 */
using System;

namespace Syncfusion.Dashboard.Connection.SQLServer.Model
{
    /// <summary>
    /// Members get implicit values from 0 in declaration order, so BigInt is 0 and Xml is 32;
    /// inserting or reordering a name renumbers every later member.
    /// </summary>
    public enum SqlDataType
    {
        BigInt,
        Binary,
        Bit,
        Char,
        Date,
        DateTime,
        DateTime2,
        DateTimeOffset,
        Decimal,
        Float,
        Geography,
        Geometry,
        HierarchyId,
        Image,
        Int,
        Money,
        NChar,
        NText,
        Numeric,
        NVarChar,
        Real,
        SmallDateTime,
        SmallInt,
        SmallMoney,
        SqlVariant,
        Text,
        Time,
        TimeStamp,
        TinyInt,
        UniqueIdentifier,
        VarBinary,
        VarChar,
        Xml
    }
}
