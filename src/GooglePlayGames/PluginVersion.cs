namespace GooglePlayGames
{
    /// <summary>
    /// Android specific implementation for gpg plugin version controlling.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>The version of this client.</summary>
        public const int VersionInt = 2306;

        /// <summary>Human-readable version string.</summary>
        public const string VersionString = "0.9.02";
        /// <summary>
        /// The min gms core version code. In general this is controlled by the
        /// GPG server side, but when GMS core does breaking changes, we should bump this
        /// to disable users with old versions of GMS core.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000L;


    }
}
