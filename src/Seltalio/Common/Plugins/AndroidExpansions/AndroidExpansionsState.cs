/*
 * Three states for Android expansion files: storage unavailable, download required, or all files
 * downloaded.
 */
namespace Seltalio.Common.Plugins.AndroidExpansions {
    using UnityEngine;

    using JetBrains.Annotations;

    public enum AndroidExpansionsState {
        ExternalStorageNotAvailable,
        DownloadRequired,
        AllFilesDownloaded,
    }
}
