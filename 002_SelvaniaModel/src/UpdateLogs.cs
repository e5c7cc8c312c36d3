/*
 * Holds one release's System.Version, its timestamp and a list of change-log lines.
 */
using System;
using System.Collections.Generic;

namespace Selvania.Model
{
    public class UpdateLogs
    {
        public Version Version { get; set; }

        public DateTime Time { get; set; }

        public List<string> Logs { get; set; }
    }
}
