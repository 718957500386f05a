namespace Amazon.Services.S3
{
    /// <summary>
    /// Specifies the access control mode.
    /// </summary>
    public enum AccessControlModes
    {
        /// <summary>
        /// Private is zero, so it is the default value of this enum.
        /// </summary>
        Private = 0,
        Public = 1,
    }
}
