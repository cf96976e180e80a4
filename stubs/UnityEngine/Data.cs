// Stand-in for the Unity engine (not Unity's code): JsonUtility, assets and Resources, the screenshot
// writer, the Android bridge (with the store's answer to a purchase), Canvas, Material, Animator
// and audio. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine;

// System.Text.Json with fields: public fields and [SerializeField] ones; no properties.
public static class JsonUtility
{
    static readonly JsonSerializerOptions plain = new JsonSerializerOptions
    {
        IncludeFields = true, AllowTrailingCommas = true, ReadCommentHandling = JsonCommentHandling.Skip,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
    };
    static readonly JsonSerializerOptions pretty = new JsonSerializerOptions(plain) { WriteIndented = true, IndentSize = 4 };

    static void FieldsOnly(JsonTypeInfo ti)
    {
        if (ti.Kind != JsonTypeInfoKind.Object) return;
        for (int i = ti.Properties.Count - 1; i >= 0; i--)
            if (ti.Properties[i].AttributeProvider is PropertyInfo || ti.Properties[i].AttributeProvider is FieldInfo nf && nf.IsDefined(typeof(NonSerializedAttribute)))
                ti.Properties.RemoveAt(i);
        foreach (var f in ti.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (f.IsDefined(typeof(SerializeField)) && !f.IsDefined(typeof(NonSerializedAttribute)))
            {
                var p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue; p.Set = f.SetValue;
                ti.Properties.Add(p);
            }
    }

    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, plain);
    public static string ToJson(object obj) => ToJson(obj, false);
    public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
    public override string ToString() => text;
}

public class Sprite : Object
{
    public Rect rect { get; internal set; }
}

// Loads from the "Resources" folder beside the program: <path>.json/.txt/.bytes as a TextAsset,
// <path>.png as a Sprite with the image's size. Missing: null. Loaded assets are cached.
public static class Resources
{
    internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (cache.TryGetValue((path, systemTypeInstance), out var hit)) return hit;
        string b = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        Object r = null;
        if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                if (File.Exists(b + ext)) { r = new TextAsset(File.ReadAllText(b + ext)); break; }
        if (r == null && systemTypeInstance.IsAssignableFrom(typeof(Sprite)) && File.Exists(b + ".png"))
        {
            var h = new byte[24];
            using (var f = File.OpenRead(b + ".png")) f.ReadExactly(h, 0, 24);
            r = new Sprite { rect = new Rect(0, 0, BigEndian(h, 16), BigEndian(h, 20)) };
        }
        if (r != null) { r.name = Path.GetFileName(path); cache[(path, systemTypeInstance)] = r; }
        return r;
    }
    static int BigEndian(byte[] h, int i) => h[i] << 24 | h[i + 1] << 16 | h[i + 2] << 8 | h[i + 3];
}

// Renders nothing: writes a black PNG of the screen's size.
public static class ScreenCapture
{
    /// <summary>
    /// The file is written at once during this call, whereas Unity writes the captured frame after
    /// rendering completes.
    /// </summary>
    public static void CaptureScreenshot(string filename)
    {
        int w = Screen.width, h = Screen.height;
        var dir = Path.GetDirectoryName(Path.GetFullPath(filename));
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        var idat = new MemoryStream();
        using (var z = new ZLibStream(idat, CompressionLevel.Fastest, true))
        {
            var row = new byte[1 + w * 3];
            for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
        }
        var ihdr = new byte[13];
        Put(ihdr, 0, w); Put(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 2; // 8-bit RGB
        using var o = File.Create(filename);
        o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", idat.ToArray()); Chunk(o, "IEND", new byte[0]);
    }
    static void Put(byte[] a, int i, int v) { a[i] = (byte)(v >> 24); a[i + 1] = (byte)(v >> 16); a[i + 2] = (byte)(v >> 8); a[i + 3] = (byte)v; }
    static void Chunk(Stream o, string type, byte[] data)
    {
        var d = new byte[data.Length + 12];
        Put(d, 0, data.Length);
        for (int i = 0; i < 4; i++) d[4 + i] = (byte)type[i];
        data.CopyTo(d, 8);
        uint crc = 0xFFFFFFFF; // CRC-32 of type and data
        for (int i = 4; i < d.Length - 4; i++) { crc ^= d[i]; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1)); }
        Put(d, d.Length - 4, (int)~crc);
        o.Write(d);
    }
}

// The stand-in activity logs each call to Host.AndroidCalls as "method(arg1,arg2)".
public class AndroidJavaObject : IDisposable
{
    readonly string className;
    public AndroidJavaObject(string className, params object[] args) { this.className = className; }
    public void Call(string methodName, params object[] args)
    {
        args ??= new object[0];
        var entry = methodName + "(" + string.Join(",", args) + ")";
        Host.AndroidCalls.Add(entry);
        Debug.Log("[Android] " + className + "." + entry);
        if (methodName == "AndroidPurchase")
        {
            // The store answers at once: unpaid unless Host.StorePaid.
            var shop = GameObject.Find("PlatformShop");
            if (shop == null) return;
            if (Host.StorePaid) shop.SendMessage("AndroidBuyStuffSuccess", args.Length > 0 ? args[0] : null);
            else shop.SendMessage("IAPFailed", "Purchase failed: not paid");
        }
    }
    /// <summary>
    /// A field other than currentActivity gives default in this stub, while Unity reads the named
    /// Java static field.
    /// </summary>
    public T GetStatic<T>(string fieldName) =>
        fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(AndroidJavaObject))
            ? (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") : default;
    /// <summary>
    /// Does nothing here, while Unity releases the Java object's reference.
    /// </summary>
    public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className) { }
}

public sealed class Canvas : Behaviour
{
    // Rebuilds the mesh of every active, enabled Graphic of the scene into Graphic.populatedMesh.
    public static void ForceUpdateCanvases()
    {
        foreach (var g in Host.SceneRoots().SelectMany(Host.Tree).Where(o => o.activeInHierarchy).ToList())
            foreach (var c in g.components.OfType<UI.Graphic>().ToArray()) if (c.enabled && !c.destroyed) c.Rebuild();
    }
}

public class Material : Object
{
    public Material() { }
    public Material(string name) { this.name = name; }
}

public class Animator : Behaviour
{
    public List<string> triggers = new List<string>();
    public string lastTrigger => triggers.Count > 0 ? triggers[triggers.Count - 1] : null;
    /// <summary>
    /// Only records trigger names; unlike Unity, it drives no animator parameter or state machine.
    /// </summary>
    public void SetTrigger(string name) => triggers.Add(name);
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public bool mute;
    public AudioClip lastPlayed;
    public int playCount; // PlayOneShot calls
    public void PlayOneShot(AudioClip clip) { playCount++; lastPlayed = clip; }
}
