using System.Collections;
using System.Collections.Generic;
using System.Text;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays Unity's part for the game scripts: the web server, the prefabs, the frames, the taps
    /// and the server pushes. Program and the tests drive it the same way.
    /// </summary>
    public static class Game
    {
        static string url;
        static int printed;

        /// <summary>
        /// Starts the web server stand-in, points ServerWeb at it, registers the prefabs and makes
        /// GameManager; a second call only returns the URL.
        /// </summary>
        public static string Start()
        {
            if (url != null)
            {
                return url;
            }
            url = GameApi.Server.Start();
            ServerWeb.setUrlBase(url);
            Prefabs.RegisterAll();
            GameManager manager = Singleton<GameManager>.Instance;
            Engine.RunFrames(1);
            return url;
        }

        /// <summary>
        /// Does what a login screen would: sets the user name and token, lets the account reply
        /// fill the rest of the session, then loads the Hall.
        /// </summary>
        public static void Login(string user)
        {
            Start();
            UserInfo info = new UserInfo();
            info.username = user;
            Singleton<GameManager>.Instance.userInfo = info;
            string token = "token-" + user;
            info.accessToken = token;

            Hashtable query = new Hashtable();
            query.Add("username", user);
            query.Add("current_username", user);
            query.Add("accesstoken", token);
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_ACCOUNT_INFO, null, (isDone, response, json) =>
            {
                Hashtable data = isDone && json != null ? json[ServerWeb.DATA] as Hashtable : null;
                if (data != null && Singleton<GameManager>.Instance.userInfo == info)
                {
                    UserInfo full = new UserInfo(data);
                    full.accessToken = token;
                    Singleton<GameManager>.Instance.userInfo = full;
                }
            }, query);
            Settle();
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
            Settle();
        }

        public static void Open(string window)
        {
            Start();
            UIManager.Instance.openWindow(window);
            Settle();
        }

        public static void Close(string window)
        {
            UIManager.Instance.closeWindow(window);
            Settle();
        }

        /// <summary>
        /// Loads the Xoc Dia table scene.
        /// </summary>
        public static void LoadTable()
        {
            Start();
            SceneManager.LoadScene("XocDia");
            Settle();
        }

        public static bool Click(string name)
        {
            GameObject go = Find(name);
            Button button = go != null ? go.GetComponent<Button>() : null;
            if (button == null)
            {
                return false;
            }
            button.onClick.Invoke();
            Settle();
            return true;
        }

        public static bool Type(string name, string text)
        {
            GameObject go = Find(name);
            InputField input = go != null ? go.GetComponent<InputField>() : null;
            if (input == null)
            {
                return false;
            }
            input.text = text;
            return true;
        }

        /// <summary>
        /// Hands in a game-play push, e.g. {"command":20,"action":1,...}.
        /// </summary>
        public static void Push(string json)
        {
            Start();
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("cmd", "gameplay");
            args.Add("params", SFSObject.NewFromJsonData(json));
            NetworkEngine.sfs.DispatchEvent(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, args));
            Settle();
        }

        public static void Join(int id, string name, string groupId)
        {
            Start();
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("room", new SFSRoom(id, name, groupId));
            NetworkEngine.sfs.DispatchEvent(new SFSEvent(SFSEvent.ROOM_JOIN, args));
            Settle();
        }

        /// <summary>
        /// Runs frames until nothing waits, then one more for views that poll in Update (the card
        /// popup selects its default card so); the table's queue never ends, so the bound is small.
        /// </summary>
        public static void Settle()
        {
            if (Engine.RunUntilIdle(30))
            {
                Engine.RunFrames(1);
                Engine.RunUntilIdle(30);
            }
        }

        public static void Run(int frames)
        {
            Engine.RunFrames(frames);
        }

        /// <summary>
        /// The requests sent to the game server since the last call, one line each.
        /// </summary>
        public static List<string> Sent()
        {
            List<string> lines = new List<string>();
            List<IRequest> sent = NetworkEngine.sfs.SentRequests;
            if (printed > sent.Count)
            {
                printed = 0;
            }
            for (; printed < sent.Count; printed++)
            {
                IRequest request = sent[printed];
                if (request is ExtensionRequest)
                {
                    ExtensionRequest ext = (ExtensionRequest)request;
                    lines.Add(ext.ExtensionCmd + " " + (ext.Parameters != null ? ext.Parameters.ToJson() : "{}"));
                }
                else if (request is LeaveRoomRequest)
                {
                    lines.Add("LeaveRoom");
                }
                else
                {
                    lines.Add(request.GetType().Name);
                }
            }
            return lines;
        }

        /// <summary>
        /// The active scene as an indented tree: texts in quotes, inputs and buttons marked.
        /// </summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Engine.Roots)
            {
                Write(sb, root.transform, 0);
            }
            return sb.ToString();
        }

        static bool Write(StringBuilder sb, Transform t, int depth)
        {
            GameObject go = t.gameObject;
            if (!go.activeSelf)
            {
                return false;
            }
            Button button = go.GetComponent<Button>();
            Text text = go.GetComponent<Text>();
            InputField input = go.GetComponent<InputField>();
            Transform caption = button != null ? t.FindChild("Text") : null;
            if (text == null && caption != null && caption.GetComponent<Text>() != null)
            {
                text = caption.GetComponent<Text>();
            }
            else
            {
                caption = null;
            }

            string line = new string(' ', depth * 2) + go.name;
            if (text != null)
            {
                line += " \"" + text.text.Replace("\n", "\\n") + "\"";
            }
            if (input != null)
            {
                line += " [input: " + input.text + "]";
            }
            if (button != null)
            {
                line += " (button)";
            }
            int mark = sb.Length;
            sb.AppendLine(line);
            bool shown = false;
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i) != caption && Write(sb, t.GetChild(i), depth + 1))
                {
                    shown = true;
                }
            }
            if (!shown && depth > 0 && button == null && input == null && (text == null || text.text == string.Empty))
            {
                sb.Length = mark;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first active scene object, depth-first, with this name ("name(Clone)" too), a
        /// "parent/child" path, or else a button whose caption is this text. The last opened
        /// window is searched first, as it lies on top.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            List<GameObject> roots = Engine.Roots;
            roots.Reverse();
            foreach (GameObject root in roots)
            {
                GameObject found = Find(root.transform, path);
                if (found != null)
                {
                    return found;
                }
            }
            foreach (GameObject root in roots)
            {
                GameObject found = FindCaption(root.transform, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static bool Named(Transform t, string name)
        {
            return t.name == name || t.name == name + "(Clone)";
        }

        static GameObject Find(Transform t, string[] path)
        {
            if (!t.gameObject.activeSelf)
            {
                return null;
            }
            if (Named(t, path[path.Length - 1]))
            {
                Transform p = t;
                int i = path.Length - 2;
                for (; i >= 0 && p.parent != null && Named(p.parent, path[i]); i--)
                {
                    p = p.parent;
                }
                if (i < 0)
                {
                    return t.gameObject;
                }
            }
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = Find(t.GetChild(i), path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject FindCaption(Transform t, string caption)
        {
            if (!t.gameObject.activeSelf)
            {
                return null;
            }
            if (t.GetComponent<Button>() != null)
            {
                foreach (Text text in t.GetComponentsInChildren<Text>())
                {
                    if (text.text == caption)
                    {
                        return t.gameObject;
                    }
                }
            }
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = FindCaption(t.GetChild(i), caption);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
