// Stand-in for the outside library's GenericResult: the outcome of an operation, a success or a
// failure with its message.
namespace RyzStudio
{
    public class GenericResult
    {
        public bool IsSuccess { get; private set; }
        public string Message { get; private set; }

        public static GenericResult Create() => new GenericResult { IsSuccess = true };

        public static GenericResult Fault(string message) => new GenericResult { IsSuccess = false, Message = message };
    }
}
