/*
 * Lists the value types a folder label field can hold, Text first.
 */
using System;

namespace FenleNix.Platform.Enums
{
    public enum FolderLabelFieldType
    {
        Text,
        NumberNumeric,
        NumberInt,
        DateTime,
        AutoNumber,
    }
}
