/*
 * Keeps one PlayerData in playerData and stores it as a binary file under
 * Application.persistentDataPath. Save and Load share the path set in the constructor. Load
 * replaces playerData only when the file exists, so on a false result the caller has to supply
 * playerData in some other way before saving.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class UserDataManager
{
    //////////////////////////////////////////////////////////////////////////////////////////////////
    //	                                   Public                                                    //
    //////////////////////////////////////////////////////////////////////////////////////////////////	
    public PlayerData playerData;

    //////////////////////////////////////////////////////////////////////////////////////////////////
    //	                                    Private                                                  //
    //////////////////////////////////////////////////////////////////////////////////////////////////	
    string pathFile;

    //////////////////////////////////////////////////////////////////////////////////////////////////
    //	                                      Methods                                               //
    //////////////////////////////////////////////////////////////////////////////////////////////////	
    public UserDataManager()
    {
        pathFile = Application.persistentDataPath + "/playerInfo.dat";
    }
	
	//Сохранение
    public void Save()
    {
        BinaryFormatter converter = new BinaryFormatter();
        // File.Create truncates an existing file, so each save replaces the previous contents
        // completely.
        FileStream fs = File.Create(pathFile);
        converter.Serialize(fs, playerData);
        fs.Close();
    }

	//загрузка
    public bool Load()
    {
        if (File.Exists(pathFile))
        {
            BinaryFormatter converter = new BinaryFormatter();
            using (FileStream fs = File.Open(pathFile, FileMode.Open))
            {
                playerData = (PlayerData)converter.Deserialize(fs);
            }

            // True is returned only after the stored object has been read and cast. A damaged or
            // incompatible file makes Deserialize throw instead of returning false.
            return true;
        }
        // When there is no saved file, playerData is left as it was.
        return false;
    }
}
