using System;

namespace Nordatro
{
    /// <summary>
    /// What the completion callback of IRequest.Send gets: the outcome of the last attempt.
    /// </summary>
    public interface IResponse
    {
        string url { get; }

        string file { get; }

        bool isError { get; }

        Exception error { get; }

        int code { get; }

        BestHTTP.HTTPResponse response { get; }
    }
}
