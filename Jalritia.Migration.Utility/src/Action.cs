/*
 * Declares the enums for the migration's action, its file filter setting and the run mode that
 * Utility.InitMode sets.
 */
using System;

namespace Jalritia.Migration.Utility
{
    public enum Action
    {
        ChangeConnection
    }

    public enum FilterMode
    {
        None,
        Include,
        Exclude
    }

    internal enum Mode
    {
        New,
        Merge,
        ClearError,
        IntermediateConnectionUpdate
    }
}
