using System.IO;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Keeps data as JSON files under Application.persistentDataPath, one file per key, named after
    /// the key.
    /// </summary>
    public class Storage
    {
        private static Storage instance;

        public static Storage Instance
        {
            get
            {
                if (instance == null)
                    instance = new Storage();
                return instance;
            }
        }

        public void SaveData<T>(string key, T data)
        {
            File.WriteAllText(getPath(key), JsonUtility.ToJson(data));
        }

        /// <summary>
        /// Fills the given object from the saved JSON; fields missing from it keep their values. A
        /// key never saved leaves the object as it is.
        /// </summary>
        public void LoadData<T>(string key, T target)
        {
            if (!DataSaveExists(key))
                return;

            JsonUtility.FromJsonOverwrite(File.ReadAllText(getPath(key)), target);
        }

        public bool DataSaveExists(string key)
        {
            return File.Exists(getPath(key));
        }

        public void DeleteData(string key)
        {
            if (DataSaveExists(key))
                File.Delete(getPath(key));
        }

        private string getPath(string key)
        {
            return Path.Combine(Application.persistentDataPath, key);
        }
    }
}
