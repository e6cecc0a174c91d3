// Stand-in for the Unity engine: Resources loading and the asset types (text, textures, sprites, fonts, clips, ScriptableObject).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class Resources
{
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

    // Makes asset the answer to Load(path); a scene object handed in leaves the scene and becomes an asset.
    public static void Register(string path, Object asset)
    {
        assets[path] = asset;
        var go = asset as GameObject;
        if (go != null && go.inScene)
            Engine.Leave(go);
    }

    public static Object Load(string path) => Load(path, typeof(Object));

    // A registered asset first, else a text file under Resources/ beside the build (any extension), else null.
    public static Object Load(string path, Type systemTypeInstance)
    {
        Object asset;
        if (path == null)
            return null;
        if (assets.TryGetValue(path, out asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset))
            return asset;
        if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            return null;
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
        string name = Path.GetFileName(path);
        if (name.Length == 0 || !Directory.Exists(dir))
            return null;
        foreach (string file in Directory.GetFiles(dir))
        {
            if (Path.GetFileNameWithoutExtension(file) == name || Path.GetFileName(file) == name)
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
        }
        return null;
    }
}

public class TextAsset : Object
{
    readonly byte[] data;

    internal TextAsset(byte[] data) { this.data = data; }

    public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        Engine.Call(so, "Awake");
        Engine.Call(so, "OnEnable");
        return so;
    }
}

public class Texture : Object
{
    public int width { get; set; }
    public int height { get; set; }
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    // Reads the size from a PNG header; other data leaves a 0 x 0 texture.
    public bool LoadImage(byte[] data)
    {
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        width = height = 0;
        if (data == null || data.Length < 24)
            return false;
        for (int i = 0; i < png.Length; i++)
            if (data[i] != png[i])
                return false;
        width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
        height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        return true;
    }
}

public class Sprite : Object
{
    public Texture2D texture;
}

public class Font : Object { }

public class AudioClip : Object { }
