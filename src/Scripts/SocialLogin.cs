/*
 * Handles Facebook sign-in. FacebookLogin initialises the Facebook SDK if needed and then calls
 * itself again from the Init callback. It asks for public_profile and email, then reads the /me
 * Graph fields. On success it passes an FbUserProfile with the token's user id, the names, the
 * email when present, and a large-picture address. Cancellation, a login error or a Graph error
 * calls onFail with null.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>Signs the player in with Facebook and reads the profile the login needs.</summary>
public class SocialLogin
{
    static SocialLogin instance;
    /// <summary>
    /// Created on first access. The class is not a MonoBehaviour, so it needs no scene object.
    /// </summary>
    public static SocialLogin Instance { get { return instance ?? (instance = new SocialLogin()); } }

    public void FacebookLogin(Action<ModelSocialProfile.FbUserProfile> onSuccess, Action<ModelSocialProfile.FbUserProfile> onFail)
    {
        if (!FB.IsInitialized)
        {
            // Once the SDK is ready, the same call runs again with the same callbacks, so callers
            // need not wait for Init.
            FB.Init(delegate () { FacebookLogin(onSuccess, onFail); });
            return;
        }
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email" }, delegate (ILoginResult login)
        {
            if (login.Cancelled || !string.IsNullOrEmpty(login.Error))
            {
                Debug.Log("Facebook login failed: " + (login.Error ?? "cancelled"));
                onFail(null);
                return;
            }
            FB.API("/me?fields=id,first_name,last_name,email,picture", HttpMethod.GET, delegate (IGraphResult me)
            {
                if (!string.IsNullOrEmpty(me.Error))
                {
                    onFail(null);
                    return;
                }
                IDictionary<string, object> data = me.ResultDictionary;
                onSuccess(new ModelSocialProfile.FbUserProfile
                {
                    UserId = AccessToken.CurrentAccessToken.UserId,
                    FName = Convert.ToString(data["first_name"]),
                    LName = Convert.ToString(data["last_name"]),
                    Email = data.ContainsKey("email") ? Convert.ToString(data["email"]) : null,
                    Pic = "https://graph.facebook.com/" + AccessToken.CurrentAccessToken.UserId + "/picture?type=large"
                });
            });
        });
    }
}

public class ModelSocialProfile
{
    public class FbUserProfile
    {
        public string UserId;
        public string FName;
        public string LName;
        public string Pic;
        public string Email;
    }
}
