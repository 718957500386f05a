using System;

namespace Amazon.Services.S3.Controls
{
    /// <summary>
    /// Handles S3Explorer.AccountNodeSelected.
    /// </summary>
    public delegate void AccountSelectedHandler(object sender, AccountEventArgs args);

    /// <summary>
    /// Handles S3Explorer.DriveNodeSelected.
    /// </summary>
    public delegate void DriveSelectedHandler(object sender, DriveEventArgs args);

    /// <summary>
    /// Handles S3Explorer.DirectoryNodeSelected.
    /// </summary>
    public delegate void DirectorySelectedHandler(object sender, DirectoryEventArgs args);
}
