// Stand-in for the Firebase Realtime Database (Firebase.Database): the database is one JSON tree in
// the file firebase-database.json in the save folder (Application.persistentDataPath), read on each
// get and written on each set, so it lasts from run to run. The tasks come back already completed.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        private static readonly FirebaseDatabase defaultInstance = new FirebaseDatabase();

        // The game may write from a task's continuation, off the main thread.
        private static readonly object fileLock = new object();

        private FirebaseDatabase()
        {
        }

        public static FirebaseDatabase DefaultInstance
        {
            get { return defaultInstance; }
        }

        public DatabaseReference RootReference
        {
            get { return new DatabaseReference(new string[0]); }
        }

        public DatabaseReference GetReference(string path)
        {
            return RootReference.Child(path);
        }

        private static string FilePath
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "firebase-database.json"); }
        }

        internal static JsonNode Read(string[] path)
        {
            lock (fileLock)
            {
                JsonNode node = LoadRoot();

                foreach (string key in path)
                {
                    JsonObject parent = node as JsonObject;

                    if (parent == null || !parent.TryGetPropertyValue(key, out node))
                    {
                        return null;
                    }
                }

                return node;
            }
        }

        internal static void Write(string[] path, JsonNode value)
        {
            lock (fileLock)
            {
                JsonNode root = value;

                if (path.Length > 0)
                {
                    JsonObject parent = LoadRoot() as JsonObject ?? new JsonObject();
                    root = parent;

                    for (int i = 0; i < path.Length - 1; i++)
                    {
                        JsonObject child = parent[path[i]] as JsonObject;

                        if (child == null)
                        {
                            child = new JsonObject();
                            parent[path[i]] = child;
                        }

                        parent = child;
                    }

                    parent[path[path.Length - 1]] = value;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        private static JsonNode LoadRoot()
        {
            if (!File.Exists(FilePath))
            {
                return null;
            }

            return JsonNode.Parse(File.ReadAllText(FilePath));
        }
    }

    public class DatabaseReference
    {
        private readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        /// <summary>
        /// Any key is accepted here. Firebase rejects path keys that contain '.', '#', '$', '[' or
        /// ']'.
        /// </summary>
        public DatabaseReference Child(string pathString)
        {
            string[] added = pathString.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string[] joined = new string[path.Length + added.Length];

            path.CopyTo(joined, 0);
            added.CopyTo(joined, path.Length);

            return new DatabaseReference(joined);
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            try
            {
                FirebaseDatabase.Write(path, JsonNode.Parse(jsonValue));
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            try
            {
                return Task.FromResult(new DataSnapshot(FirebaseDatabase.Read(path)));
            }
            catch (Exception e)
            {
                return Task.FromException<DataSnapshot>(e);
            }
        }
    }
}
