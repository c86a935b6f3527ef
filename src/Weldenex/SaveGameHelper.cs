using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Weldenex {
    [Serializable]
    public abstract class SaveGame {
        public ulong SaveGameId;
    }

    public class SaveGameHelper {

        public static bool SaveGame(SaveGame saveGame, string fullName) {

            try {
                BinaryFormatter bf = new BinaryFormatter();
                // FileMode.Create truncates an existing file, so a failed Serialize leaves it
                // partial or empty.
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
        /// Returns null when the file is missing, cannot be opened, or does not deserialize to a
        /// SaveGame.
        /// </summary>
        public static SaveGame LoadGame(string fullName) {
            if (!DoesSaveGameExist(fullName)) {
                return null;
            }
            SaveGame saveGame = null;
            BinaryFormatter bf = new BinaryFormatter();
            try {

                FileStream fs = new FileStream(fullName, FileMode.Open);
                if (fs != null) {
                    try {
                        // A failed cast is caught with the other errors and gives null.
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

        /// <summary>
        /// No file is not an error here, so a missing file still returns true.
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
        /// Returns an empty string when the file is missing or unreadable, so callers cannot tell
        /// that from an empty file.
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

        public static void SaveGameWithString(string fullNamePath, string fileContents) {

            try
            {

                string createText = "Hello and Welcome" + Environment.NewLine;

                // Replaces the whole file. Errors are only logged, and the caller gets no result.
                File.WriteAllText(fullNamePath, fileContents);
            }
            catch (Exception ex)
            {
                Debug.Log("<>==### Save game with String Exception Error: " + ex);
            }
        }
    }
}
