// Stand-in for the Unity engine: PlayerPrefs in a file, Social handing on to Social.Active, and the Android bridge (no JVM).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievement, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine {
    // Keys live in a small file in the working folder, so a later launch reads them back.
    public static class PlayerPrefs {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() {
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static bool HasKey(string key) {
            return Load().ContainsKey(key);
        }

        public static int GetInt(string key) {
            int value;
            return Load().TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) {
            Dictionary<string, int> keys = Load();
            keys[key] = value;
            File.WriteAllLines(path, keys.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() {
            File.Delete(path);
        }
    }

    public static class Social {
        public static ISocialPlatform Active;

        public static ILocalUser localUser {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback) {
            Active.ReportProgress(achievement, progress, callback);
        }

        public static void ShowLeaderboardUI() {
            Active.ShowLeaderboardUI();
        }
    }

    // Records the calls made on it; Call without a result prints what the device would be asked to do.
    public class AndroidJavaObject {
        protected string name;
        List<string> calls = new List<string>();

        public AndroidJavaObject(string className) {
            name = className;
        }

        public T Call<T>(string method, params object[] args) {
            calls.Add(method + "(" + string.Join(", ", args) + ")");
            // No Java method runs: the object returns itself cast to T, unlike Unity, which
            // returns the Java method's result.
            return (T)(object)this;
        }

        public void Call(string method, params object[] args) {
            Console.WriteLine("[android] " + name + "." + method + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString() {
            return name + (calls.Count > 0 ? "[" + string.Join(", ", calls) + "]" : "");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string field) {
            string value = name + "." + field;
            // A string T gives the field's dotted name rather than its Java value, and any other T
            // gives a new object named after the field.
            return typeof(T) == typeof(string) ? (T)(object)value : (T)(object)new AndroidJavaObject(value);
        }
    }
}
