// Stand-in of the Unity engine's components, assets and services (not Unity): cameras, renderers,
// textures (through StbImageSharp and StbImageWriteSharp), sound, WWW, PlayerPrefs, and the Android
// device behind AndroidJavaClass/AndroidJavaObject. There is no renderer: the screen is the main
// camera's background colour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f);
        public static Camera main => Host.All().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A perspective projection: the camera looks along its local +z, fieldOfView is vertical.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = System.Numerics.Vector3.Transform(position.N, transform.worldToLocal);
            float focal = Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(v.X * focal / v.Z + Screen.width / 2f, v.Y * focal / v.Z + Screen.height / 2f, v.Z);
        }
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        Material instance;
        public Material sharedMaterial;
        public Rendering.ShadowCastingMode shadowCastingMode;
        public bool receiveShadows;

        /// <summary>The renderer's own material: a shared one is copied on first read.</summary>
        public Material material
        {
            get
            {
                if (instance == null || instance != sharedMaterial) instance = sharedMaterial = Instantiate(sharedMaterial);
                return instance;
            }
            set => instance = sharedMaterial = value;
        }
    }
    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Font : Object { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture has out of range width / height");
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        /// <summary>
        /// Empty here because there is no GPU copy, so set pixels read back at once; Unity's Apply
        /// uploads the changes to the graphics card.
        /// </summary>
        public void Apply() { }

        /// <summary>Reads the screen, which holds the main camera's background colour, into the texture.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color screen = Camera.main.backgroundColor;
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                    pixels[y * width + x] = screen;
        }

        /// <summary>Rows top first, as image files hold them; Unity's row 0 is the bottom.</summary>
        byte[] Bytes()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    data[i] = (byte)Math.Round(Mathf.Clamp01(c.r) * 255);
                    data[i + 1] = (byte)Math.Round(Mathf.Clamp01(c.g) * 255);
                    data[i + 2] = (byte)Math.Round(Mathf.Clamp01(c.b) * 255);
                    data[i + 3] = (byte)Math.Round(Mathf.Clamp01(c.a) * 255);
                }
            return data;
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(Bytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            var stream = new MemoryStream();
            new ImageWriter().WriteJpg(Bytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
            return stream.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// This stub ignores rect and pivot and gives the sprite the texture's name, whereas
        /// Unity's sprite keeps its rect and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        /// <summary>
        /// Empty here: no particles are emitted, unlike Unity's Play.
        /// </summary>
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        bool muted;
        public bool mute
        {
            get => muted;
            set
            {
                if (muted != value && gameObject.live) Host.Print("sound: " + name + (value ? " muted" : " unmuted"));
                muted = value;
            }
        }
        public void Play()
        {
            // This stub prints instead of playing a clip, and a muted source prints nothing.
            if (!muted) Host.Print("sound: " + name + " played");
        }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public class Canvas : Behaviour { public RenderMode renderMode; }
    public class CanvasGroup : Component { public float alpha = 1; }

    /// <summary>Reads a file:// address from disk; the text is empty when the file is missing.</summary>
    public class WWW
    {
        readonly string path;
        public byte[] bytes { get; }
        public WWW(string url)
        {
            path = url.StartsWith("file://") ? url.Substring(7) : url;
            // This stub reads from disk at once, whereas Unity's WWW downloads in the background
            // and sets error for a missing file; here a missing file just gives empty bytes.
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes the screen as PNG under persistentDataPath at the end of the frame.</summary>
        public static void CaptureScreenshot(string filename) => Host.endOfFrame.Add(() =>
        {
            var screen = new Texture2D(Screen.width, Screen.height);
            screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            string path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, screen.EncodeToPNG());
            Host.Print("file written: " + path);
        });
    }

    /// <summary>Kept in PlayerPrefs.txt under persistentDataPath, one "type key=value" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string file;

        static Dictionary<string, object> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (prefs != null && path == file) return prefs;
                file = path;
                prefs = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int space = line.IndexOf(' '), equals = line.IndexOf('=');
                        string type = line.Substring(0, space), key = line.Substring(space + 1, equals - space - 1), value = line.Substring(equals + 1);
                        prefs[key] = type == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
                            : type == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                    }
                return prefs;
            }
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            // This stub writes the whole file on each set, whereas Unity writes to disk on
            // PlayerPrefs.Save or on quit.
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int " : p.Value is float ? "float " : "string ") + p.Key + "="
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key)) Save();
        }
    }

    /// <summary>
    /// The Android device: the current activity, its package manager (the installed packages are the
    /// comma-separated ANDROID_PACKAGES, none when unset) and the share sheet, which it prints.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>
        /// This stub ignores className and args and creates no Java object.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }

        public T Get<T>(string fieldName) => (T)fields[fieldName];
        /// <summary>
        /// ACTION_SEND gives android.intent.action.SEND and EXTRA_TEXT gives
        /// android.intent.extra.TEXT. Any other name except currentActivity loses its first six
        /// characters and gets the extra prefix.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)(fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity")
            : fieldName.StartsWith("ACTION_") ? "android.intent.action." + fieldName.Substring(7)
            : (object)("android.intent.extra." + fieldName.Substring(6)));
        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
        // The stand-in holds no Java reference, so there is nothing to release.
        public void Dispose() { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            // Every static call except parse is treated as making an Intent, such as a chooser,
            // that holds its first argument as its value.
            var result = new AndroidJavaObject(methodName == "parse" ? "android.net.Uri" : "android.content.Intent");
            result.fields["value"] = args[0];
            return (T)(object)result;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "getInstalledPackages":
                    var list = new AndroidJavaObject("java.util.List");
                    // ANDROID_PACKAGES set to "a, b" lists two packages, a and b, after trimming;
                    // unset or empty lists none.
                    list.fields["value"] = (Environment.GetEnvironmentVariable("ANDROID_PACKAGES") ?? "")
                        .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p =>
                        {
                            var info = new AndroidJavaObject("android.content.pm.PackageInfo");
                            info.fields["packageName"] = p.Trim();
                            return info;
                        }).ToList();
                    return (T)(object)list;
                case "size":
                    return (T)(object)((List<AndroidJavaObject>)fields["value"]).Count;
                case "get":
                    return (T)(object)((List<AndroidJavaObject>)fields["value"])[(int)args[0]];
                case "startActivity":
                    // The argument must be a wrapper from CallStatic that holds the intent; the
                    // intent's fields print as key=value, with a Uri shown by its parsed string.
                    var intent = (AndroidJavaObject)((AndroidJavaObject)args[0]).fields["value"];
                    Host.Print("share: " + string.Join(" ", intent.fields.Select(f => f.Key + "=" + (f.Value is AndroidJavaObject o ? o.fields["value"] : f.Value))));
                    return default;
                default:
                    // setAction, setType and putExtra set a field of the intent and return it.
                    fields[args.Length == 1 ? methodName.Substring(3).ToLowerInvariant() : (string)args[0]] = args[args.Length - 1];
                    return (T)(object)this;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
