/*
 * Reads and writes a single BinaryFormatter file, CSData.dat, in the folder returned by
 * GetDocumentPath. LoadData returns null whenever deserialization fails. SaveData overwrites the
 * file, and DeleteData removes it. Loading goes through SaveDataBinder, which refuses every type
 * except the one requested.
 */
using UnityEngine;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

public class SaveLoad
{
        static string filename = "CSData.dat";

        static bool useXML = false;

        private sealed class SaveDataBinder : SerializationBinder
        {
            private readonly System.Type allowedType;

            public SaveDataBinder(System.Type allowedType)
            {
                // A null type falls back to CSData.
                this.allowedType = allowedType ?? typeof(CSData);
            }

            public override System.Type BindToType(string assemblyName, string typeName)
            {
                // Accepts only an exact match on the full type name and ignores the assembly name.
                // Any other type named in the stream throws, so the load fails.
                if (typeName == allowedType.FullName)
                    return allowedType;
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
        }

        public static string GetDocumentPath()
        {
            string documentPath = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                // Replaces ".apk" with "/Documents/", then removes every occurrence of "app"
                // anywhere in the path.
                return Application.persistentDataPath.Replace(".apk", "/Documents/").Replace("app", string.Empty);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Drops the last five characters and the final path segment, then appends
                // /Documents/. For /a/b/Documents this gives /a/b/Docu, then /a/b, and finally
                // /a/b/Documents/.
                documentPath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
                return documentPath.Substring(0, documentPath.LastIndexOf('/')) + "/Documents/";
            }
            else if (Application.isEditor)
            {
                documentPath = AssetDefine.AssetDataLoadPrefix + "/Datas/";
            }
            // Other non-editor platforms get an empty string, so the file path is relative to the
            // current directory.
            return documentPath;
        }

        public static object LoadData(System.Type iFileType)
        {
            string filePath = GetDocumentPath() + filename;

            Stream openFileStream = Stream.Null;

            if (!File.Exists(filePath))
            {
                // A missing file is created empty and left unopened. Deserialize then reads
                // Stream.Null, throws, and null is returned.
                File.Create(filePath).Close();
            }
            else
            {
                openFileStream = File.Open(filePath, FileMode.Open, FileAccess.Read);
            }

            BinaryFormatter deserializer = new BinaryFormatter();
            deserializer.Binder = new SaveDataBinder(iFileType);
            object returnObj = null;
            try
            {
                returnObj = deserializer.Deserialize(openFileStream);
                LogSystem.Log("GH: Successed to serialize." );
            }
            catch (Exception ex)
            {
                LogSystem.Log("GH:Failed to deserialize. Reason: " + ex.Message);

            }
            finally
            {
                openFileStream.Close();
            }

            return returnObj;
        }

        public static void SaveData(System.Object obj, System.Type iFileType)
        {
            string filePath = GetDocumentPath() + filename;

            // FileMode.Create replaces any existing file. Serialization errors are swallowed, and
            // the finally block still closes the stream.
            FileStream fileStream = new FileStream(filePath, FileMode.Create);

            BinaryFormatter serializer = new BinaryFormatter();
            try
            {
                serializer.Serialize(fileStream, obj);
            }
            catch (SerializationException)
            {
            }
            finally
            {
                fileStream.Close();
            }
        }

        public static void DeleteData()
        {
            string filePath = GetDocumentPath() + filename;
            if (File.Exists(filePath))
                File.Delete(filePath);
        }
}
