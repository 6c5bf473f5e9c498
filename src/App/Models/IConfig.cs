/*
 * Holds settable plugin settings: a logging switch, machine id, and API address and token.
 */
using System;

namespace Plugin.App.Models {
    public interface IConfig {

        bool EnableAdvancedLogging { get; set; }
        Guid MachineId { get; set; }
        string SchoolApiBaseUrl { get; set; }
        string ApiToken { get; set; }
    }
}
