/*
 * Builds and sends signed HTTP calls to the game backend and downloads images, all as coroutines
 * run on the GameManager singleton. Callers pass a path constant to HttpSimpleAuthentication,
 * which prefixes URL_BASE and hands off to HTTPRequest: it forces https, adds a Basic
 * Authorization header, and signs the parameters with an MD5 token over their values in sorted key
 * order plus the secret key. Parameters travel either in a Hashtable, as a GET query string, or in
 * a WWWForm, as a POST body. WaitForRequest then decodes the reply as JSON and calls the
 * CallBackResponse with success, the WWW and the decoded dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utility;
using System;
using System.Net;
using System.Text;
using System.Linq;
using Utility.Json.Extension;

public class ServerWeb
{
    #region CONST VAL
    private const string API_USERNAME = "YOUR_API_USERNAME";
    private const string API_PASSWORD = "YOUR_API_PASSWORD";
    /// <summary>
    /// Appended to the joined parameter values before hashing; only the resulting MD5 is sent,
    /// never this key itself.
    /// </summary>
    private const string SECRET_KEY = "YOUR_SECRET_KEY";

    /// <summary>
    /// A URL starting with the http scheme is rewritten to https before any request is built.
    /// </summary>
    private const string PROTOCOL_FIRST_REQUEST = "http://";
    private const string PROTOCOL_RETRY_REQUEST = "https://";
    #endregion

    #region Example api calls

    /// <summary>
    /// Prefix for every path below; setUrlBase replaces it at runtime.
    /// </summary>
    public static string URL_BASE = "https://api.cardgame.example";


    public static string URL_LOGIN = "/user/v1/login";

    public static string URL_REGISTER = "/user/v1/register";

    public static string URl_QUICK_REGISTER = "/user/v1/quickreg";

    public static string URL_GET_ALL_PARTNER = string.Empty;

    public static string URL_GET_ACCOUNT_INFO = "/gamecore/v1/account/basic";

    public static string URL_ADD_FRIEND = "/gamecore/v1/friend/add";

    public static string URL_PUSH_REGISTRATION_ID = "/device/v1/update_push_reg_id";

    public static string URL_GET_PB = "/gamecore/v1/check_ver";

    public static string URL_GET_PAYMENT_METHOD_LIST = "/gamecore/v1/payment/methodlist";

    public static string URL_GET_CARD_TYPE = "/gamecore/v1/payment/sctype";

    public static string URL_CARD_CHARGING = "/gamecore/v1/payment/scratch_card_charging";

    public static string URL_GET_SMS_TYPE = "/gamecore/v1/payment/sms_type";

    public static string URL_MESSAGE = "/gamecore/v1/account/msg";
    public static string URL_MESSAGE_DETAIL = "/gamecore/v1/account/msg/";

    public static string URL_GOOGLE_VERIFY_BILLING = "/gamecore/v1/payment/google_billing_verify";
    public static string URL_APPLE_VERIFY_BILLING = "/gamecore/v1/payment/apple_billing_verify";
    public static string URL_WINPHONE_VERIFY_BILLING = "/gamecore/v1/payment/winphone_billing_verify";

    public static string URL_CHICKEN_FUND = "/gamecore/v1/chicken_fund/jar";
    public static string URL_CHICKEN_CODE = "/gamecore/v1/chicken_fund/codelist";

    public static string URL_GET_IAP_PRODUCT = "/gamecore/v1/payment/iap/products";


    public static string URL_CHANGE_PASSWORD = "/user/v1/change_pass";

    public static string URL_GET_STATS_USER = "/gamecore/v1/account/stats";

    public static string URL_UPDATE_INFO = "/user/v1/update_info";

    public static string URL_EVENT = "/gamecore/v1/event_list";

    public static string URL_INVITE_FACEBOOK = "/gamecore/v1/friend/invitefb";

    public static string URL_GET_INVITECODE = "/gamecore/v1/friend/invitecode";

    /// <summary>
    /// Same path as URL_GET_INVITECODE; the call is a GET when no form is passed and a POST when
    /// one is.
    /// </summary>
    public static string URL_CONFIRM_INVITE_CODE = "/gamecore/v1/friend/invitecode";

    public static string URL_UPLOAD_AVATAR = "/user/v1/upload_avatar";

    public static string URL_REQUEST_FRIEND_LIST = "/gamecore/v1/friend/requests";

    public static string URL_FRIEND_LIST = "/gamecore/v1/friend/list";

    public static string URL_CONFIRM_REQUEST_FRIEND = "/gamecore/v1/friend/confirm";

    public static string URL_HELP = "/gc/v1/ip/help";

    public static string URL_HELP_GAME = "/gc/v1/ip/help_game";

    public static string URL_GET_SERVER_LIST = "/gamecore/v1/game_rt_server_ip";

    public static string URL_SEND_FIELDBACK = "/gc/v1/ip/feedback";

    public static string URL_GET_INVITE_CONTENT = "/gamecore/v1/friend/invite_content";

    public static string URL_GET_TOP_TYPE = "/gamecore/v1/top/types";

    public static string URL_GET_TOP_WIN_GAME = "/gamecore/v1/top/win_game";

    public static string URL_FORGET_PASS = "/user/v1/forget_password";

    public static string URL_LIST_MOBILE_CARD = "/gamecore/v1/topup/cards_info";

    public static string URL_MOBILE_CARD = "/gamecore/v1/topup/get_card";

    public static string URL_LIST_ITEM_INFO = "/gamecore/v1/topup/items_info";

    public static string URL_EXCHANGE_HISTORY = "/gamecore/v1/topup/user_bill_list";

    public static string URL_GET_LIST_BANNER = "/gc/v1/ip/banner";

    public static string URL_GET_ROOMCONFIG = "/gamecore/v1/roomcfg";

    public static string URL_GET_LOCAL_PUSH = "/gc/v1/ip/push_local/list";

    public static string URL_GET_CONFIG_EXCHANGE = "/gamecore/v1/topup/exchange_status";

    public static string URL_GET_CODE_ACTIVE_EMAIL = "/user/v1/active_email";

    public static string URL_GET_TEMPLE_SMS = "/user/v1/active_mobile_syntax";

    public static string URL_GET_CONTACT_INFO = "/gc/v1/ip/contact_info";

    public static string URL_GET_MINIPOKER_JAR = "/gamecore/v1/mini_poker/jar";
    public static string URL_GET_MINIPOKER_TOP = "/gamecore/v1/mini_poker/top";

    public static string URL_GET_TAIXIU_DAILYTOP = "/gamecore/v1/tai_xiu/daily_top";

    public static string URL_GET_XOSO_TYPE = "/gamecore/v1/xoso/types";
    public static string URL_BET_XOSO = "/gamecore/v1/xoso/bet";
    public static string URL_GET_BET_LIST_XOSO = "/gamecore/v1/xoso/bet_list";
    public static string URL_GET_HISTORY_XOSO = "/gamecore/v1/xoso/user_bet_list";
    public static string URL_GET_RESULT_XOSO = "/gamecore/v1/xoso/result";


// ----- Money exchange
    public static string URL_GET_MONEY_EXCHANGE_RATE = "/gamecore/v1/money/exchange";
    /// <summary>
    /// Same path as URL_GET_MONEY_EXCHANGE_RATE, told apart the same way by GET versus POST.
    /// </summary>
    public static string URL_MONEY_EXCHANGE = "/gamecore/v1/money/exchange";

    public static string URL_TRANSFER = "/gamecore/v1/transfer";

// New event
    public static string URL_GET_NEW_EVENT = "/gamecore/v1/show_event_list";


// Webgl

    public static string URL_FACEBOOK_SHARE = "/gamecore/v1/facebook/share";

    public static string URL_WEBGL_GET_ACCOUNT_INFO = "/gamecore/v1/account";

    public static string URL_GET_DS_DAILY = "/gamecore/v1/transfer_partner/list";

    public static string URL_GET_TRANFER_LOG = "/gamecore/v1/transfer_log";

    public static string STATUS = "status";

    public static string MSG = "msg";

    public static string DATA = "data";

    #endregion

    #region UTILS
 
    /// <summary>
    /// Entry point for API calls: takes a path such as URL_LOGIN, since URL_BASE is prepended with
    /// no separator. The optional first extra argument must be a Hashtable of query parameters, and
    /// it is used only when forms is null.
    /// </summary>
    public static void HttpSimpleAuthentication(string url, WWWForm forms, CallBackResponse response,
        params object[] arrayParams)
    {
        HTTPRequest(URL_BASE + url, forms, response, arrayParams);
    }

    /// <summary>
    /// Affects every later call; the base should not end in a slash, because every path already
    /// begins with one.
    /// </summary>
    public static void setUrlBase(string address)
    {
        URL_BASE = address;
    }

	private static IEnumerator _HttpWithSimpleAuthentication(string url, WWWForm forms, CallBackResponse response,
		params object[] arrayParams)
	{
		if (url.StartsWith(PROTOCOL_FIRST_REQUEST, StringComparison.OrdinalIgnoreCase))
		{
			url = PROTOCOL_RETRY_REQUEST + url.Substring(PROTOCOL_FIRST_REQUEST.Length);
		}
		var headers = new Dictionary<string, string>
		{
			{"Authorization", "Basic " + System.Convert.ToBase64String(Utility.Convert.StringToAscii(string.Format("{0}:{1}", API_USERNAME,API_PASSWORD)))}
		};
		var headerParams = new Hashtable();
		if (arrayParams != null && arrayParams.Length > 0)
		{
			headerParams = arrayParams[0] as Hashtable;
		}
		var keys = new List<string>();
		var md5Hash = string.Empty;
		if (forms == null)
		{
			foreach (var key in headerParams.Keys)
			{
                string keyStr = WWW.EscapeURL(headerParams[key].ToString());
                Utility.Utility.ShowDebugLog(key.ToString());
				if (url.Contains("?"))
					url += "&" + key + "=" + keyStr;
				else
					url += "?" + key + "=" + keyStr;
				keys.Add(key.ToString());
			}
			keys.Sort();
			foreach (var key in keys)
			{
				md5Hash += headerParams[key];
			}

			if (url.Contains("?"))
				url += "&token=" + Utility.Convert.Md5Sum(md5Hash + SECRET_KEY);
			else
				url += "?token=" + Utility.Convert.Md5Sum(md5Hash + SECRET_KEY);
		}
		else
		{
			var urlParse = System.Text.Encoding.UTF8.GetString(forms.data);
			Utility.Utility.ShowDebugLog("Url Parse:" + url);
			if (!string.IsNullOrEmpty(urlParse))
			{
				var query = Utility.Convert.ParseQueryString(urlParse);
				foreach (var key in query)
				{
					keys.Add(key.ToString());
				}
				keys.Sort();
				foreach (var key in keys)
				{
					md5Hash += WWW.UnEscapeURL(query[key]);
				}
				forms.AddField("token", Utility.Convert.Md5Sum(md5Hash+SECRET_KEY));
			}
		}
		var www = forms == null
			? new WWW(url, null, headers)
			: new WWW(url, forms.data, headers);

		yield return www;
        if(!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            Utility.Utility.ShowDebugLog(String.Format(url + " - Fail Whale!\n{0}", www.error));

            if (url.StartsWith(PROTOCOL_FIRST_REQUEST))
            {
                url = url.Replace(PROTOCOL_FIRST_REQUEST, PROTOCOL_RETRY_REQUEST);
                Utility.Utility.ShowDebugLog("Retry request by protocal https: " + url);
                HttpSimpleAuthentication(url, forms, response, arrayParams);
            }

            yield break;
        }

		Utility.Utility.ShowDebugLog("ServerPHP Response: - " + url + " - " + Utility.Convert.TimeToStringFull(DateTime.Now) + "\n" + www.text);
		if (response != null)
		{
			var isDone = www.isDone && string.IsNullOrEmpty(www.error);
			var json = !www.isDone || !string.IsNullOrEmpty(www.error)
				? null
				: (IDictionary) JSON.JsonDecode(www.text);
			response(isDone, www, json);
		}
	}
    #endregion

    /// <summary>
    /// Starts the download coroutine and returns at once; callback runs later with the texture.
    /// </summary>
    public static void GetImageFromUrl(string url, string pathResourcesDefaultImage, CallBackDownloadImage callback)
    {
        Singleton<GameManager>.Instance.StartCoroutine(_DownloadImage(url, pathResourcesDefaultImage, callback));
    }
    private static IEnumerator _DownloadImage(string url, string pathResourcesDefaultImage, CallBackDownloadImage callback)
    {
        Texture _texture;
        // An empty or null url skips the network and uses the bundled default texture.
        if (string.IsNullOrEmpty(url))
        {            
            _texture = Resources.Load(pathResourcesDefaultImage,typeof(Texture)) as Texture;
            
        }
        else
        {
            var www = new WWW(url);
            yield return www;
            // A failed download falls back to the same default, so callback is called exactly once
            // either way, though with null if the Resources path holds no Texture.
            if (www.error != null)
            {
                _texture = Resources.Load(pathResourcesDefaultImage, typeof(Texture)) as Texture;
            }
            else
            {
                _texture = www.texture;
            }
        }
        callback(_texture);
    }

    private static void HTTPRequest(string url, WWWForm forms, CallBackResponse response,
        params object[] arrayParams)
    {
		WWW www;
		// The scheme check ignores case, so an upper-case http prefix is replaced by https as
		// well.
		if (url.StartsWith(PROTOCOL_FIRST_REQUEST, StringComparison.OrdinalIgnoreCase))
		{
			url = PROTOCOL_RETRY_REQUEST + url.Substring(PROTOCOL_FIRST_REQUEST.Length);
		}
		// With a form, the form's own headers, such as the content type it computed, are reused
		// and Authorization is added to them.
		var headers = forms != null? forms.headers: new Dictionary<string, string>();
		// Basic auth value: base64 of the ASCII bytes of user and password joined by a colon.
		headers["Authorization"] = "Basic " + System.Convert.ToBase64String(Utility.Convert.StringToAscii(string.Format("{0}:{1}", API_USERNAME, API_PASSWORD)));
		var headerParams = new Hashtable();
		if (arrayParams != null && arrayParams.Length > 0)
		{
			// A first extra argument that is not a Hashtable leaves headerParams null, so the GET
			// branch below needs a Hashtable there.
			headerParams = arrayParams[0] as Hashtable;
		}
		var keys = new List<string>();
		var md5Hash = string.Empty;
		// GET branch: each parameter is URL-escaped into the query string, with ? before the first
		// and & before the rest, and its key is kept for signing.
		if (forms == null)
		{
			var isCheckCp = false;
			foreach (var key in headerParams.Keys)
			{
				var keyStr = WWW.EscapeURL(headerParams[key].ToString());
				if (url.Contains("?"))
					url += "&" + key + "=" + keyStr;
				else
					url += "?" + key + "=" + keyStr;
				keys.Add(key.ToString());
				if ("cp".Equals(key))
				{
					isCheckCp = true;
				}
			}
			// When the caller gave no cp, the value from GameManager.Instance.stt.cp is added both
			// to the URL and to headerParams, so it is signed like any other parameter.
			if (!isCheckCp)
			{
				var keyStr = WWW.EscapeURL(GameManager.Instance.stt.cp);
				var key = "cp";
				if (url.Contains("?"))
					url += "&" + key + "=" + keyStr;
				else
					url += "?" + key + "=" + keyStr;
				headerParams.Add(key, GameManager.Instance.stt.cp);
				keys.Add(key);
			}
			
			// The hash input is the raw, unescaped values joined with no separator in sorted key
			// order; for example {b: 2, a: 1, cp: x} gives 12x, and token is Md5Sum of 12x
			// followed by SECRET_KEY.
			keys.Sort();
			foreach (var key in keys)
			{
				md5Hash += headerParams[key];
			}
			if (url.Contains("?"))
				url += "&token=" + Utility.Convert.Md5Sum(md5Hash + SECRET_KEY);
			else
				url += "?token=" + Utility.Convert.Md5Sum(md5Hash + SECRET_KEY);
		}
		else
		{
			// POST branch: the form body is decoded and trimmed; an empty body gets no token.
			var urlParse = System.Text.Encoding.UTF8.GetString(forms.data).Trim();
			if (!string.IsNullOrEmpty(urlParse))
			{
				Dictionary<string, string> query;
				try
				{
					// A url-encoded body parses into key/value pairs, and every key is signed.
					query = Utility.Convert.ParseQueryStringHelper(urlParse);
					foreach (var key in query.Keys)
					{
						keys.Add(key);
					}
				}
				catch (Exception ex)
				{
					//Nếu là file upload
					md5Hash = string.Empty;
					// When parsing throws, only username and accesstoken are signed, taken from
					// the fifth and tenth lines of the raw body, so an upload body must have those
					// fields at exactly those lines.
					var metaData = urlParse.Split('\n');
					query = new Dictionary<string, string>();
					query["username"] = metaData[4].Trim();
					query["accesstoken"] = metaData[9].Trim();

					keys.Add("username");
					keys.Add("accesstoken");
				}

				keys.Sort();
				foreach (var key in keys)
				{
					// Values are unescaped before joining, so the hash covers the same raw values
					// the GET branch joins.
					md5Hash += WWW.UnEscapeURL(query[key]);
				}
				// Added after the values are read, so the token is not part of its own hash, and
				// before forms.data is read for the request, so it is sent.
				forms.AddField("token", Utility.Convert.Md5Sum(md5Hash + SECRET_KEY));
			}
		}

        // Without a form WWW sends a GET; with one it POSTs the form bytes.
        www = forms == null
			? new WWW(url, null, headers)
			: new WWW(url, forms.data, headers);
        // Returns right away; the reply is handled in WaitForRequest on the GameManager coroutine
        // runner.
        GameManager.Instance.StartCoroutine(WaitForRequest(www, response));
	}

	/// <summary>
	/// Success means the request finished with no error; only then is the body decoded as JSON,
	/// otherwise json is null, and the callback gets the WWW either way so it can read the error.
	/// </summary>
	private static IEnumerator WaitForRequest(WWW www, CallBackResponse response)
	{
        yield return www;
		Utility.Utility.ShowDebugLog("ServerPHP Response: - " + www.url + " - " + Utility.Convert.TimeToStringFull(DateTime.Now) +
		                 "\n" + www.text);
		if (response != null)
		{
			var isDone = www.isDone && string.IsNullOrEmpty(www.error);
			var json = !www.isDone || !string.IsNullOrEmpty(www.error)
				? null
				: (IDictionary) JSON.JsonDecode(www.text);
			response(isDone, www, json);
		}
	}
}
