/*
 * Wraps social sign-in behind one Login call that reports success and a token through a callback.
 * Facebook login completes inside the SDK callback, while Google login is split: Login stores the
 * callback and starts sign-in, and OnLoginGPResult must be called later with the token to finish
 * it. currentSocial, set at the start of each Login, decides what the accessToken property
 * returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Facebook.Unity;

public class SocialManager : Singleton<SocialManager>
{
    private SocialType currentSocial;

    private Action<bool, string> callBackLoginGP;

    /// <summary>
    /// Reads the live Facebook token rather than storing one, so it is empty until Facebook login
    /// has succeeded and again after logout.
    /// </summary>
    public string accessToken
    {
        get
        {
            switch (currentSocial)
            {
                case SocialType.None:
                    return string.Empty;

                case SocialType.Facebook:
                    if (FB.IsLoggedIn & AccessToken.CurrentAccessToken != null)
                    {
                       return AccessToken.CurrentAccessToken.TokenString;
                    }
                    else
                    {
                        return string.Empty;
                    }
                default:
                    return string.Empty;
            }
        }
    }

    public void Login(SocialType type, Action<bool, string> callBack)
    {
        currentSocial = type;
        if (type == SocialType.Facebook)
        {
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, delegate (ILoginResult result) {

                if (result == null)
                {
                    callBack(false,string.Empty);
                    return;
                }

                if (!String.IsNullOrEmpty(result.Error))
                {
                    callBack(false, string.Empty);
                    return;
                }

                if (result.Cancelled)
                {
                    callBack(false, string.Empty);
                }
                else if(!String.IsNullOrEmpty(result.RawResult))
                {
                    callBack(true, accessToken);
                }
                else
                {
                    callBack(false, string.Empty);
                }
            }); 
        }
        else if(type == SocialType.Google)
        {
            // Only one Google callback is kept; a second Login before the result arrives replaces
            // the first.
            this.callBackLoginGP = callBack;
            SA_Singleton<UM_Composer>.Instance.GPLogin();
        }
        else
        {
            callBack(false, string.Empty);
        }
    }

    public void OnLoginGPResult(string token)
    {
        Utility.Utility.ShowDebugLog("OnLogin GP Result:" + (string.IsNullOrEmpty(token) ? "empty" : "received"));
        // Success is judged only by the token being non-empty; this needs a prior Google Login,
        // because that is the only place the callback field is set.
        this.callBackLoginGP(!string.IsNullOrEmpty(token), token);
    }

    
    /// <summary>
    /// Signs out of Facebook only; currentSocial keeps its value.
    /// </summary>
    public void Logout()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();            
        }        
    }
}
