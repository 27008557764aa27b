// Stand-in for the Facebook SDK for Unity (Facebook.Unity). There is no Facebook here: the account
// the phone is signed in with is a setting (FB.SignedInAccount, or the FACEBOOK_ACCOUNT environment
// variable as "id,first name,last name,email"); without one the login is cancelled.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// The real SDK's HttpMethod also has POST and DELETE; this stub has only GET.
    /// </summary>
    public enum HttpMethod { GET }
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
    }

    public static class FB
    {
        /// <summary>The account signed in on the phone: id, first_name, last_name, email; null cancels.</summary>
        public static Dictionary<string, object> SignedInAccount = FromEnvironment();
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        static Dictionary<string, object> FromEnvironment()
        {
            var parts = (Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT") ?? "").Split(',');
            if (parts.Length < 4) return null;
            return new Dictionary<string, object> { { "id", parts[0] }, { "first_name", parts[1] }, { "last_name", parts[2] }, { "email", parts[3] } };
        }

        public static void Init(InitDelegate onInitComplete = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var result = new Result();
            if (SignedInAccount == null) result.Cancelled = true;
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = Convert.ToString(SignedInAccount["id"]) };
                result.AccessToken = AccessToken.CurrentAccessToken;
            }
            callback?.Invoke(result);
        }
        /// <summary>
        /// Query, method and formData are ignored: when logged in, any query is answered with every
        /// field of SignedInAccount, whereas the Graph API answers each query with the fields it
        /// asks for.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            if (!IsLoggedIn || SignedInAccount == null) result.Error = "Not logged in";
            else result.ResultDictionary = new Dictionary<string, object>(SignedInAccount);
            callback?.Invoke(result);
        }
    }
}
