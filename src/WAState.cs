/*
 * Connection states, each Description repeating the member name as the state string; values run in
 * list order from CONFLICT at 0 to UNDEFINED at 12.
 */
using System.ComponentModel;

namespace Obsalin
{
    public enum WAState
    {
        [Description("CONFLICT")]
        CONFLICT,

        [Description("CONNECTED")]
        CONNECTED,

        [Description("DEPRECATED_VERSION")]
        DEPRECATED_VERSION,

        [Description("OPENING")]
        OPENING,

        [Description("PAIRING")]
        PAIRING,

        [Description("PROXYBLOCK")]
        PROXYBLOCK,

        [Description("SMB_TOS_BLOCK")]
        SMB_TOS_BLOCK,

        [Description("TIMEOUT")]
        TIMEOUT,

        [Description("TOS_BLOCK")]
        TOS_BLOCK,

        [Description("UNLAUNCHED")]
        UNLAUNCHED,

        [Description("UNPAIRED")]
        UNPAIRED,

        [Description("UNPAIRED_IDLE")]
        UNPAIRED_IDLE,
        [Description("UNDEFINED")]
        UNDEFINED,
    }
}
