/*
 * Stores and restores game state as files, either as a binary-serialized object deriving from
 * SaveGame or as plain text. Saving writes the object with BinaryFormatter, and loading reads it
 * back through SaveGameBinder, which limits which types the stream may create. Failures are logged
 * through Unity's Debug and reported as false, null or an empty string rather than thrown, so
 * callers must check the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Weldenex {
    /// <summary>
    /// Concrete saves derive from this class, and each one needs its own [Serializable] attribute
    /// because the attribute is not inherited.
    /// </summary>
    [Serializable]
    public abstract class SaveGame {
        public ulong SaveGameId;
    }

    public class SaveGameHelper {

        /// <summary>
        /// FileMode.Create truncates an existing file, so a shorter save leaves no trailing bytes
        /// from an older one. Returns true only once Serialize has finished and the stream is
        /// closed.
        /// </summary>
        public static bool SaveGame(SaveGame saveGame, string fullName) {

            try {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream fs = new FileStream(fullName, FileMode.Create);
                if (fs != null) {
                    try {
                        bf.Serialize(fs, saveGame);
                    } catch (Exception ex) {
                        Debug.LogError("### Save ERROR ==> filename: " + fullName + " Error: " + ex);
                        if (fs != null) fs.Close();
                        return false;
                    }
                    fs.Close();
                } else {
                    return false;
                }
            } catch (Exception ex) {
                Debug.LogError("<>==### Save ERROR ==> FileStream error: " + fullName + " Error: " + ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null in three cases: the file is missing, the stream cannot be opened, or
        /// deserialization fails. A type rejected by the binder or a root object that is not a
        /// SaveGame both throw inside the inner try, so they also end in null.
        /// </summary>
        public static SaveGame LoadGame(string fullName) {
            if (!DoesSaveGameExist(fullName)) {
                return null;
            }
            SaveGame saveGame = null;
            BinaryFormatter bf = new BinaryFormatter();
            // Set before Deserialize so that every type name read from the stream goes through
            // BindToType.
            bf.Binder = new SaveGameBinder();
            try {

                FileStream fs = new FileStream(fullName, FileMode.Open);
                if (fs != null) {
                    try {
                        saveGame = (SaveGame)bf.Deserialize(fs);
                    } catch (Exception ex) {
                        Debug.LogError("### Load ERROR ==> fullName: " + fullName + " exception: " + ex);
                        if (fs != null) fs.Close();
                        return null;
                    }

                    fs.Close();
                } else {
                    return null;
                }
            } catch (Exception ex) {
                Debug.LogError("<>==### Load ERROR ==> FileStream error: " + fullName + " Error: " + ex);
            }

            return saveGame;
        }

        // Binds only the types a save holds (the game's own classes, their lists and arrays, and
        // primitives), so that a save file replaced on disk or in the backup builds no other object.
        class SaveGameBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsSaveType(type)) {
                    throw new SerializationException("Not a save type: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Recurses through arrays and List&lt;T&gt; arguments. For example, List&lt;int&gt;[]
            /// goes to List&lt;int&gt;, then to int, which is primitive, so it passes.
            /// Dictionary&lt;string,int&gt; is generic but not List&lt;&gt;, so it fails.
            /// </summary>
            static bool IsSaveType(Type type) {
                if (type.IsArray) return IsSaveType(type.GetElementType());
                if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) && IsSaveType(type.GetGenericArguments()[0]);
                return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type.Assembly == typeof(SaveGame).Assembly;
            }
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so this also returns true when nothing
        /// was deleted.
        /// </summary>
        public static bool DeleteSaveGame(string fullName) {
            try {
                File.Delete(fullName);
            } catch (Exception ex) {
                Debug.LogError("### Delete Save ERROR ==>: " + ex);
                return false;
            }

            return true;
        }

        public static bool DoesSaveGameExist(string fullName) {
            return File.Exists(fullName);
        }

        /// <summary>
        /// An empty result can mean an empty file, a missing file or a failed read. The last two
        /// are logged.
        /// </summary>
        public static string LoadGameWithString( string fullNamePath ){

            string dataString	= string.Empty;
            try
            {

                if (File.Exists(fullNamePath)){

                    dataString = File.ReadAllText(fullNamePath);	
                }
                else{
                    Debug.LogError("<>==## Load Game With String FILE DONT EXIST");
                }
            }
            catch (Exception ex)
            {
                Debug.Log("<>==### Load game with String Exception Error: " + ex);
            }

            return dataString;
        }

        /// <summary>
        /// Replaces the whole file with fileContents. Errors are only logged, so the caller gets no
        /// signal that the write failed.
        /// </summary>
        public static void SaveGameWithString(string fullNamePath, string fileContents) {

            try
            {

                string createText = "Hello and Welcome" + Environment.NewLine;

                File.WriteAllText(fullNamePath, fileContents);
            }
            catch (Exception ex)
            {
                Debug.Log("<>==### Save game with String Exception Error: " + ex);
            }
        }
    }
}
