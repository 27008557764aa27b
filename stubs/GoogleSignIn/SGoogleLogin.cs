// Stand-in for the Google sign-in plugin (namespace com.om). There is no Google account service
// here: the account signed in on the phone is a setting (SGoogleLogin.SignedInAccount, or the
// GOOGLE_ACCOUNT environment variable as "id,display name,email[,photo url]"); without one the sign-in fails.
using System;

namespace com.om
{
    public class User
    {
        public bool status;
        public string id, displayName, email, photoUrl;
        public string toJson() { return Newtonsoft.Json.JsonConvert.SerializeObject(this); }
    }

    public static class SGoogleLogin
    {
        public static User SignedInAccount = FromEnvironment();

        static User FromEnvironment()
        {
            var parts = (Environment.GetEnvironmentVariable("GOOGLE_ACCOUNT") ?? "").Split(',');
            return parts.Length < 3 ? null : new User { status = true, id = parts[0], displayName = parts[1], email = parts[2], photoUrl = parts.Length > 3 ? parts[3] : "" };
        }

        public static void login(Action<User> callback)
        {
            callback(SignedInAccount ?? new User { status = false });
        }
    }
}
