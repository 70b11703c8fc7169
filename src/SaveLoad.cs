/*
 * Saves the sound and music flags to a binary file and restores them into GameV. Save writes the
 * two booleans in the order sound, music with a BinaryWriter, and Load reads them back in the same
 * order, so the two orders must match. SaveData copies GameV through field initializers and also
 * implements ISerializable with matching keys. VersionDeserializationBinder resolves serialized
 * type names against the executing assembly.
 */
using System.IO;
using System;
using System.Runtime.Serialization;
using System.Reflection;



[Serializable()]
public class SaveData : ISerializable
{
	
	//value that will be stored
    public bool sound = GameV.sound;
	public bool music = GameV.music;
	// Save
    public SaveData()
    {
        //default value
    }

    // Load
    public SaveData (SerializationInfo info, StreamingContext ctxt)
    {
        // Keys must match those written in GetObjectData.
        sound = info.GetBoolean("sound");
        music = info.GetBoolean("music");
    }
	
	public void GetObjectData (SerializationInfo info, StreamingContext ctxt)
    {
        info.AddValue("sound", sound);
		info.AddValue("music", music);
    }
}

public class SaveLoad
{

    /// <summary>
    /// A relative path, so it resolves against the process working directory.
    /// </summary>
    public static string currentFilePath = "ScoreList.cjc";

    // save settings
    public static void Save()
    {
        Save (currentFilePath);
    }

    public static void Save(string filePath)
    {
        SaveData data = new SaveData();
        // FileMode.Create truncates any existing file.
        Stream stream = File.Open(filePath, FileMode.Create);

        BinaryWriter writer = new BinaryWriter (stream);
        writer.Write(data.sound);
        writer.Write(data.music);
        writer.Close();
    }

    // load settings
    public static void Load()
    {
        Load (currentFilePath);
    }

    public static void Load(string filePath)
    {
        SaveData data = new SaveData ();

        // FileMode.Open throws if the file does not exist; there is no catch here, so the
        // exception reaches the caller and GameV is left unchanged.
        Stream stream = File.Open(filePath, FileMode.Open);

        BinaryReader reader = new BinaryReader (stream);
        data.sound = reader.ReadBoolean();
        data.music = reader.ReadBoolean();

        reader.Close();
		GameV.music = data.music;
		GameV.sound = data.sound;
    }
}


public sealed class VersionDeserializationBinder : SerializationBinder {
	public override Type BindToType( string assemblyName, string typeName ){
		if ( !string.IsNullOrEmpty( assemblyName ) && !string.IsNullOrEmpty( typeName ) ) {
			Type typeToDeserialize = null;
			// Replaces the assembly name from the stream with the current one, so data written
			// under a different assembly name still binds by type name.
			assemblyName = Assembly.GetExecutingAssembly().FullName;
			typeToDeserialize = Type.GetType( String.Format( "{0}, {1}", typeName, assemblyName ) );
			return typeToDeserialize;
		}
		return null;
	}
}
