/*
 * Gathers fixed plugin values: license module id, names, a user PIN, a payment type key, error and
 * log endpoints, and release details. C# const values are copied into callers at compile time, so
 * changing one requires rebuilding every assembly that uses it.
 */
namespace Plugin {
    public static class Consts {
        public const int PluginLicenseModuleId = 21016318;
        public const string ProjectName = "iiko-school";
        public const string PluginName = "SchoolPlugin";
        public const string SourceName = "iiko-school-plugin";
        public const string IikoUserPin = "<iiko-user-pin>";
        public const string IikoPayTypeKey = "72384";
        public const string SentryDsn = "https://<sentry-public-key>@sentry.vendor.example/87";
        public const string ElkUrl = "https://logs.vendor.example";
        public const string ReleaseVersion = "0.0.1";
        public const string ReleaseType = "prod";
    }
}
