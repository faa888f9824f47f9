namespace EvsaTra.Helper
{
    public static class Constants
    {
        /// <summary>Key of the application property that switches on syncing the recordings on load.</summary>
        public const string AutoSyncRecordings = "AutoSyncRecordings";

        public const string MsgConfirmAllDelete = "Delete all recordings?";
    }
}
