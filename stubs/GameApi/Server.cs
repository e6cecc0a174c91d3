// Stand-in for the game's web server: a plain stand-in serving the paths the client calls, with in-memory state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameApi
{
    public static class Server
    {
        class User
        {
            public string username;
            public long money = 100000;
            public long xu;
            public int level = 1;
            public int vip;
            public string confirmedCode;
        }

        class Letter
        {
            public int id;
            public string from;
            public string to;
            public string subject;
            public string body;
            public DateTime time;
            public bool isRead;
        }

        // Keeps ASP.NET away from Ctrl+C and the console.
        class QuietLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken token)
            {
                return Task.CompletedTask;
            }

            public Task StopAsync(CancellationToken token)
            {
                return Task.CompletedTask;
            }
        }

        static readonly object sync = new object();
        static readonly object state = new object();
        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly CultureInfo vietnam = new CultureInfo("vi-VN");
        static WebApplication app;
        static string baseUrl;
        static Dictionary<string, User> users;
        static List<Letter> letters;
        static int lastLetterId;
        // A 1x1 transparent RGBA picture.
        static readonly byte[] blankPng =
        {
            137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0, 31, 21, 196, 137, 0, 0, 0, 11, 73,
            68, 65, 84, 120, 218, 99, 96, 0, 2, 0, 0, 5, 0, 1, 233, 250, 220, 216, 0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130
        };

        public static string Start()
        {
            lock (sync)
            {
                if (baseUrl != null)
                {
                    return baseUrl;
                }
                users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
                letters = new List<Letter>();
                lastLetterId = 0;

                X509Certificate2 cert = MakeCertificate();
                WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
                builder.Logging.ClearProviders();
                builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
                builder.WebHost.UseKestrelHttpsConfiguration();
                builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 0, l => l.UseHttps(cert)));
                app = builder.Build();
                MapPaths(app);
                app.StartAsync().GetAwaiter().GetResult();
                baseUrl = "https://127.0.0.1:" + new Uri(app.Urls.First()).Port;
                return baseUrl;
            }
        }

        public static void Stop()
        {
            lock (sync)
            {
                if (app == null)
                {
                    return;
                }
                app.StopAsync().GetAwaiter().GetResult();
                app.DisposeAsync().AsTask().GetAwaiter().GetResult();
                app = null;
                baseUrl = null;
            }
        }

        static void MapPaths(WebApplication web)
        {
            On(web, "GET", "/gamecore/v1/account/msg/{id?}", GetLetters);
            On(web, "POST", "/gamecore/v1/account/msg", SendLetter);
            On(web, "POST", "/gc/v1/ip/feedback", p => Reply(1, "Cảm ơn bạn đã góp ý!", null));
            On(web, "GET", "/gamecore/v1/payment/methodlist", p => Reply(1, string.Empty, PaymentMethods()));
            On(web, "GET", "/gamecore/v1/payment/sctype", CardTypes);
            On(web, "POST", "/gamecore/v1/payment/scratch_card_charging", ChargeCard);
            On(web, "POST", "/gamecore/v1/payment/google_billing_verify", p => Reply(0, "Giao dịch không hợp lệ!", null));
            On(web, "GET", "/gamecore/v1/payment/iap/products", p => Reply(1, string.Empty, Products()));
            On(web, "GET", "/gamecore/v1/account/basic", p => Reply(1, string.Empty, UserData(UserOf(Param(p, "username")))));
            On(web, "GET", "/gamecore/v1/friend/invitecode", GetInviteCode);
            On(web, "POST", "/gamecore/v1/friend/invitecode", ConfirmInviteCode);
            On(web, "GET", "/gamecore/v1/friend/invite_content", GetInviteContent);
            web.MapGet("/img/{**path}", (HttpContext c) => Results.Bytes(blankPng, "image/png"));
        }

        // Query string, form and path values all land in one table for the job.
        static void On(WebApplication web, string method, string path, Func<Dictionary<string, string>, Dictionary<string, object>> job)
        {
            web.MapMethods(path, new[] { method }, async (HttpContext c) =>
            {
                var p = new Dictionary<string, string>();
                foreach (var q in c.Request.Query)
                {
                    p[q.Key] = q.Value.ToString();
                }
                if (c.Request.HasFormContentType)
                {
                    foreach (var f in await c.Request.ReadFormAsync())
                    {
                        p[f.Key] = f.Value.ToString();
                    }
                }
                foreach (var r in c.Request.RouteValues)
                {
                    if (r.Value != null)
                    {
                        p[r.Key] = r.Value.ToString();
                    }
                }
                Dictionary<string, object> reply;
                lock (state)
                {
                    reply = job(p);
                }
                c.Response.ContentType = "application/json; charset=utf-8";
                await c.Response.WriteAsync(JsonSerializer.Serialize(reply, jsonOptions));
            });
        }

        static Dictionary<string, object> Reply(int status, string msg, object data)
        {
            return new Dictionary<string, object> { { "status", status }, { "msg", msg }, { "data", data } };
        }

        static string Param(Dictionary<string, string> p, string key)
        {
            string value;
            return p.TryGetValue(key, out value) ? value : string.Empty;
        }

        static User UserOf(string username)
        {
            User user;
            if (!users.TryGetValue(username, out user))
            {
                user = new User { username = username };
                users[username] = user;
            }
            return user;
        }

        static Dictionary<string, object> UserData(User user)
        {
            return new Dictionary<string, object>
            {
                { "username", user.username },
                { "displayName", user.username },
                { "fullName", user.username },
                { "money", user.money },
                { "xu", user.xu },
                { "level", user.level },
                { "vip", user.vip },
                { "avatar", baseUrl + "/img/avatar.png" }
            };
        }

        #region Letters

        static bool SameName(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static Dictionary<string, object> LetterData(Letter letter, bool withFrom, bool withTo)
        {
            var data = new Dictionary<string, object>
            {
                { "msgid", letter.id.ToString() },
                { "subject", letter.subject },
                { "created_time", letter.time.ToString("dd/MM/yyyy HH:mm:ss", vietnam) },
                { "isRead", letter.isRead }
            };
            if (withFrom)
            {
                data["from"] = letter.from;
            }
            if (withTo)
            {
                data["to"] = letter.to;
            }
            return data;
        }

        // A list by type (ongoing: received, outgoing: sent), or one letter by the id in the path or message_id.
        static Dictionary<string, object> GetLetters(Dictionary<string, string> p)
        {
            string username = Param(p, "username");
            UserOf(username);
            string id = p.ContainsKey("id") ? p["id"] : Param(p, "message_id");
            if (!string.IsNullOrEmpty(id))
            {
                Letter letter = letters.Find(l => l.id.ToString() == id);
                if (letter == null || !(SameName(letter.to, username) || SameName(letter.from, username)))
                {
                    return Reply(0, "Thư không tồn tại!", null);
                }
                if (SameName(letter.to, username))
                {
                    letter.isRead = true;
                }
                Dictionary<string, object> data = LetterData(letter, true, true);
                data["body"] = letter.body;
                return Reply(1, string.Empty, data);
            }
            bool outgoing = Param(p, "type") == "outgoing";
            var list = letters.Where(l => SameName(outgoing ? l.from : l.to, username))
                .OrderByDescending(l => l.id)
                .Select(l => LetterData(l, !outgoing, outgoing))
                .ToList();
            return Reply(1, string.Empty, list);
        }

        static Dictionary<string, object> SendLetter(Dictionary<string, string> p)
        {
            string to = Param(p, "to_user").Trim();
            if (to.Length == 0)
            {
                return Reply(0, "Bạn chưa nhập người nhận!", null);
            }
            var letter = new Letter
            {
                id = ++lastLetterId,
                from = UserOf(Param(p, "from_user")).username,
                to = UserOf(to).username,
                subject = Param(p, "subject"),
                body = Param(p, "body"),
                time = DateTime.Now
            };
            letters.Add(letter);
            return Reply(1, "Gửi thư thành công!", null);
        }

        #endregion

        #region Payments

        // Each method names the window it opens, as RechargeTypeItem holds them.
        static List<Dictionary<string, object>> PaymentMethods()
        {
            return new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "rechargeId", "card" }, { "name", "Thẻ cào" }, { "rechargeView", "ui_recharge_card" } },
                new Dictionary<string, object> { { "rechargeId", "giftcode" }, { "name", "Giftcode" }, { "rechargeView", "ui_recharge_giftcode" } },
                new Dictionary<string, object> { { "rechargeId", "inapp" }, { "name", "In-app" }, { "rechargeView", "ui_recharge_inapp" } }
            };
        }

        static Dictionary<string, object> CardTypes(Dictionary<string, string> p)
        {
            var list = new List<Dictionary<string, object>>();
            foreach (string name in new[] { "VIETTEL", "MOBIFONE", "VINAPHONE", "IP" })
            {
                list.Add(new Dictionary<string, object> { { "name", name }, { "img", baseUrl + "/img/card/" + name.ToLowerInvariant() + ".png" } });
            }
            Dictionary<string, object> reply = Reply(1, string.Empty, list);
            reply["card_default"] = "VIETTEL";
            return reply;
        }

        // Nothing is ever credited: every card and gift code is refused.
        static Dictionary<string, object> ChargeCard(Dictionary<string, string> p)
        {
            if (Param(p, "card_type") == "IP")
            {
                return Reply(0, "Mã giftcode không hợp lệ!", null);
            }
            return Reply(0, "Mã thẻ hoặc số serial không hợp lệ!", null);
        }

        static List<Dictionary<string, object>> Products()
        {
            var list = new List<Dictionary<string, object>>();
            foreach (long price in new long[] { 20000, 50000, 100000 })
            {
                list.Add(new Dictionary<string, object>
                {
                    { "product_id", "cardgame.pack" + price / 1000 + "k" },
                    { "product_type", "consumer" },
                    { "price", price },
                    { "receive_value", price * 10 }
                });
            }
            return list;
        }

        #endregion

        #region Invite

        static string InviteCode(string username)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(username.ToLowerInvariant()));
            return "IV" + Convert.ToHexString(hash, 0, 3);
        }

        static Dictionary<string, object> GetInviteCode(Dictionary<string, string> p)
        {
            User user = UserOf(Param(p, "username"));
            return Reply(1, string.Empty, new Dictionary<string, object> { { "code", InviteCode(user.username) } });
        }

        static Dictionary<string, object> ConfirmInviteCode(Dictionary<string, string> p)
        {
            User user = UserOf(Param(p, "username"));
            string code = Param(p, "code").Trim().ToUpperInvariant();
            if (user.confirmedCode != null)
            {
                return Reply(0, "Bạn đã nhập mã mời rồi!", null);
            }
            if (code == InviteCode(user.username))
            {
                return Reply(0, "Bạn không thể nhập mã mời của chính mình!", null);
            }
            User owner = users.Values.FirstOrDefault(u => InviteCode(u.username) == code);
            if (owner == null)
            {
                return Reply(0, "Mã mời không tồn tại!", null);
            }
            user.confirmedCode = code;
            return Reply(1, "Cảm ơn bạn đã nhập mã mời của " + owner.username + "!", null);
        }

        static Dictionary<string, object> GetInviteContent(Dictionary<string, string> p)
        {
            string code = InviteCode(UserOf(Param(p, "username")).username);
            return Reply(1, string.Empty, new Dictionary<string, object>
            {
                { "content", "Chơi bài cùng mình nhé! Nhập mã mời " + code + " khi vào game." },
                { "link", "https://cardgame.example/invite?code=" + code }
            });
        }

        #endregion

        #region Certificate

        // Made at start; exported and re-imported as PFX so that Kestrel can use the private key.
        static X509Certificate2 MakeCertificate()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddIpAddress(IPAddress.Loopback);
                request.CertificateExtensions.Add(names.Build());
                using (X509Certificate2 cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                {
                    return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null);
                }
            }
        }

        #endregion
    }
}
