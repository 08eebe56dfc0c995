using System;

namespace Nordatro
{
    /// <summary>
    /// A request made by HTTP.Get or HTTP.Download, sent once it is set up.
    /// </summary>
    public interface IRequest
    {
        IRequest SetRetry(int count);

        void Send(Action<IResponse> onComplete, Action<float> onProgress = null);
    }
}
