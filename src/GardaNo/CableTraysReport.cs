/*
 * Calls a native report routine in cabletraysrep.dll through P/Invoke, with no arguments or return
 * value.
 */
using System.Runtime.InteropServices;

namespace gardano
{
    public static class CableTraysReport
    {
        [DllImport("cabletraysrep.dll")]
        public static extern void ShowReport();
    }
}
