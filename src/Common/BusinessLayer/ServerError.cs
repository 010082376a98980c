namespace Cyrovio.Common.BusinessLayer.Exceptions
{
    /// <summary>
    /// An error that a Commit reports; the context is not saved when one is reported.
    /// </summary>
    public class ServerError
    {
        public string Message { get; set; }
    }
}
