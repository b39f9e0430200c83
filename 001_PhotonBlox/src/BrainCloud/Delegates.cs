/*
 * Defines callback shapes for brainCloud events, failures, file upload results and log lines.
 * FailureCallback passes cbObject back along with the status and reason codes.
 */
namespace BrainCloud
{
    public delegate void EventCallback(string jsonResponse);

    public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);

    public delegate void FileUploadFailedCallback(string fileUploadId, int statusCode, int reasonCode, string jsonResponse);

    public delegate void FileUploadSuccessCallback(string fileUploadId, string jsonResponse);

    public delegate void LogCallback(string log);
}
