// Stand-in for the Facebook SDK (Facebook.Unity): never signed in; every call answers a cancelled result at once.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }

        public string TokenString { get; private set; }
    }

    public static class FB
    {
        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Answer(callback);
        }

        public static void LogOut()
        {
        }

        public static void AppRequest(string message, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Answer(callback);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, FacebookDelegate<IShareResult> callback)
        {
            Answer(callback);
        }

        private static void Answer<T>(FacebookDelegate<T> callback) where T : IResult
        {
            if (callback != null)
            {
                // The Facebook SDK calls back only after its dialog closes, with the user's
                // outcome; here the callback runs before the call returns.
                callback((T)(IResult)new CancelledResult());
            }
        }

        private class CancelledResult : ILoginResult, IAppRequestResult, IShareResult
        {
            public string Error { get { return null; } }
            public bool Cancelled { get { return true; } }
            public string RawResult { get { return string.Empty; } }
        }
    }
}
