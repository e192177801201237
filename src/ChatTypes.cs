/*
 * Chat kinds, each Description holding the lowercase name; SOLO is the default value 0.
 */
using System.ComponentModel;

namespace Obsalin
{
    public enum ChatTypes
    {
        [Description("solo")]
        SOLO,

        [Description("group")]
        GROUP,

        [Description("unknown")]
        UNKNOWN
    }
}
