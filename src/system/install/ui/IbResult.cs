/*
 * Holds the response code and message that IbHelper passes to its listener; success means the code
 * is exactly RESPONSE_RESULT_OK (0).
 */
namespace system.install.ui
{
    public class IbResult
    {
        private int response_;
        private string message_;

        public IbResult(int response, string message)
        {
            response_ = response;
            message_ = message;
        }

        public int GetResponse()
        {
            return response_;
        }

        public string GetMessage()
        {
            return message_;
        }

        public bool IsSuccess()
        {
            return response_ == IbHelper.RESPONSE_RESULT_OK;
        }
    }
}
