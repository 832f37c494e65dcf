/*
 * Wraps a handler's answer as a success flag and a list of messages, plus a data value in the
 * generic form. The factories build ready-made successes and failures, and their Async forms
 * return already completed tasks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Processcostv3.Shared.Wrapper
{
    public interface IResult
    {
        List<string> Messages { get; set; }

        bool Succeeded { get; set; }
    }

    public interface IResult<out T> : IResult
    {
        T Data { get; }
    }

    public class Result : IResult
    {
        public List<string> Messages { get; set; } = new List<string>();

        public bool Succeeded { get; set; }
    }

    public class Result<T> : Result, IResult<T>
    {
        public T Data { get; set; }

        public static Result<T> Success(T data, string message = null)
        {
            var result = new Result<T> { Succeeded = true, Data = data };
            // A null message adds nothing, so Success(data) leaves Messages empty rather than
            // holding a null.
            if (message != null)
            {
                result.Messages.Add(message);
            }
            return result;
        }

        public static Task<Result<T>> SuccessAsync(T data, string message = null)
        {
            return Task.FromResult(Success(data, message));
        }

        public static Result<T> Fail(string message)
        {
            // Fail replaces the default list with one holding only the message; Data keeps its
            // default.
            return new Result<T> { Succeeded = false, Messages = new List<string> { message } };
        }

        public static Task<Result<T>> FailAsync(string message)
        {
            return Task.FromResult(Fail(message));
        }
    }
}
