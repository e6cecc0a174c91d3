// Stand-in for the Unity engine: WWW and WWWForm over HttpClient (a self-signed certificate is trusted only from a loopback host).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine;

public class WWW
{
    static readonly HttpClient client = new HttpClient(new HttpClientHandler
    {
        ServerCertificateCustomValidationCallback = (request, cert, chain, errors) => errors == SslPolicyErrors.None || IsLoopback(request.RequestUri)
    }) { Timeout = TimeSpan.FromSeconds(30) };

    internal static int inFlight;
    readonly Task task;
    byte[] data;
    string failure;
    Texture2D tex;

    public WWW(string url) : this(url, (byte[])null, null) { }

    // No post data makes a GET, any post data a POST.
    public WWW(string url, byte[] postData, Dictionary<string, string> headers)
    {
        this.url = url;
        Interlocked.Increment(ref inFlight);
        task = Task.Run(() => Fetch(postData, headers == null ? null : new Dictionary<string, string>(headers)));
    }

    public string url { get; private set; }
    public bool isDone => task.IsCompleted;
    public string error => isDone ? failure : null;
    public byte[] bytes => isDone && data != null ? data : new byte[0];
    public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');

    public Texture2D texture
    {
        get
        {
            if (tex != null || !isDone)
                return tex ?? new Texture2D(0, 0);
            tex = new Texture2D(0, 0);
            tex.LoadImage(bytes);
            return tex;
        }
    }

    async Task Fetch(byte[] postData, Dictionary<string, string> headers)
    {
        try
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
                request.Content = new ByteArrayContent(postData);
            if (headers != null)
            {
                foreach (var h in headers)
                {
                    if (!h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    else if (request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            using (HttpResponseMessage response = await client.SendAsync(request))
            {
                data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }
        catch (Exception e)
        {
            while (e.InnerException != null)
                e = e.InnerException;
            failure = e.Message;
        }
        finally
        {
            Interlocked.Decrement(ref inFlight);
        }
    }

    static bool IsLoopback(Uri uri)
    {
        IPAddress ip;
        return uri.Host == "localhost" || (IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip));
    }

    public static string EscapeURL(string s) => HttpUtility.UrlEncode(s);
    public static string UnEscapeURL(string s) => HttpUtility.UrlDecode(s);
}

public class WWWForm
{
    readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

    public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

    // The url-encoded body: name=value pairs joined by '&'.
    public byte[] data
    {
        get
        {
            var body = new StringBuilder();
            foreach (var f in fields)
                body.Append(body.Length > 0 ? "&" : "").Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
            return Encoding.UTF8.GetBytes(body.ToString());
        }
    }

    public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
}
