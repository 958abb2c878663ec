/*
 * Serializable enum in which Custom is 0, so Custom is the default.
 */
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    [Serializable]
    public enum BackupTimeStandard
    {
        Custom,
        Standard
    }
}
