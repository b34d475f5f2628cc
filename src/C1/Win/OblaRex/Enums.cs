namespace C1.Win.OblaRex
{
    /// <summary>
    /// Specifies the type of message encountered while importing an OpenFlex, RPT, or report to a C1PrintDocument.
    /// </summary>
    public enum ImportMessageType
    {
        /// <summary>
        /// Message relays a fact to the user, e.g. page size unsupported.
        /// </summary>
        Information = 0,
        /// <summary>
        /// Message contains a warning to the user of potentially unexpected output.
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Message contains an error encountered while importing OpenFlex.
        /// </summary>
        Error = 2,
    }

    /// <summary>
    /// Specifies an error encountered while importing OpenFlex to C1PrintDocument.
    /// </summary>
    public enum ImportErrorCode : int
    {
        /// <summary>
        /// No such error. Invalid use of this member.
        /// </summary>
        NoSuchError = (-1),
        /// <summary>
        /// Success.
        /// </summary>
        Success = 0,
        /// <summary>
        /// The required arguments to process OpenFlex were invalid. 
        /// </summary>
        BadArguments = 1,
        /// <summary>
        /// An general error occurred. Check Filter messages.
        /// </summary>
        GeneralError = 2,
        /// <summary>
        /// An error occurred while saving the messages file.        
        /// </summary>
        ErrorSavingMessages = 3,
        /// <summary>
        /// You are attempting to import a Crystal Report, but Crystal Report Server is not installed.
        /// </summary>
        CrystalNotInstalled = 4,
        /// <summary>
        /// The Crystal Report Server version used to create an rpt is incompatible with OblaRex.
        /// </summary>
        RASNotAvailable = 101,

    }
}
