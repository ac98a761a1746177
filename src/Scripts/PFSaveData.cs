using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

// The game's save store: key -> value, kept in memory and written to one JSON file
// ({"key": {"type": "int", "value": 5}, ...}) so every value comes back with its type.
public class PFSaveData {

	private static PFSaveData loadedInstance;

	// the types the game saves, by their tag in the file
	private static readonly Dictionary<string, Type> valueTypes = new Dictionary<string, Type> () {
		{ "bool", typeof(bool) },
		{ "int", typeof(int) },
		{ "long", typeof(long) },
		{ "float", typeof(float) },
		{ "string", typeof(string) },
		{ "intList", typeof(List<int>) },
		{ "floatArray", typeof(float[]) }
	};

	private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions () {
		NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
		WriteIndented = true
	};

	private Dictionary<string, object> data = new Dictionary<string, object> ();

	// loaded from the save file on first use
	public static PFSaveData instance {
		get {
			if (loadedInstance == null) {
				loadedInstance = new PFSaveData ();
				loadedInstance.loadDataFromDisk ();
			}
			return loadedInstance;
		}
	}

	public static string filePath {
		get { return Path.Combine (Application.persistentDataPath, "pfsavedata.json"); }
	}

	// drops the data in memory; the next use of instance loads the file again (after a cloud load)
	public static void reload(){
		loadedInstance = null;
	}

	public T getValue<T>(string key){
		object value;
		// A missing key, or a value stored as another type, gives default(T). For example, an int
		// saved as 5 and read as long gives 0.
		if (data.TryGetValue (key, out value) && value is T) {
			return (T)value;
		}
		return default(T);
	}

	public void saveValue<T>(string key, T value){
		// The check uses the static type T, so saveValue<object> always throws. A null value is
		// accepted, but it is not written to disk.
		if (getTypeTag (typeof(T)) == null) {
			throw new ArgumentException ("PFSaveData cannot save values of type " + typeof(T));
		}
		data [key] = value;
	}

	public void writeDataToDisk(){
		JsonObject file = new JsonObject ();
		foreach (KeyValuePair<string, object> pair in data) {
			// Skipped, so a null value reads back as missing after a reload.
			if (pair.Value == null)
				continue;
			JsonObject entry = new JsonObject ();
			entry ["type"] = getTypeTag (pair.Value.GetType ());
			entry ["value"] = JsonSerializer.SerializeToNode (pair.Value, pair.Value.GetType (), jsonOptions);
			file [pair.Key] = entry;
		}
		Directory.CreateDirectory (Path.GetDirectoryName (filePath));
		// written beside it and then moved over it, so a cut-off write leaves the last whole file
		File.WriteAllText (filePath + ".tmp", file.ToJsonString (jsonOptions));
		File.Move (filePath + ".tmp", filePath, true);
	}

	private void loadDataFromDisk(){
		if (!File.Exists (filePath))
			return;
		// An unreadable file leaves the store empty. A bad single entry, such as an unknown type
		// tag, is logged and skipped while the rest load.
		try {
			JsonObject file = JsonNode.Parse (File.ReadAllText (filePath)).AsObject ();
			foreach (KeyValuePair<string, JsonNode> pair in file) {
				try {
					Type type = valueTypes [(string)pair.Value ["type"]];
					data [pair.Key] = pair.Value ["value"].Deserialize (type, jsonOptions);
				} catch (Exception e) {
					Debug.LogError ("Could not load the saved value " + pair.Key + ": " + e.Message);
				}
			}
		} catch (Exception e) {
			Debug.LogError ("Could not load save data from " + filePath + ": " + e.Message);
			data.Clear ();
		}
	}

	private static string getTypeTag(Type type){
		// The types must match exactly, so a derived type has no tag.
		foreach (KeyValuePair<string, Type> pair in valueTypes) {
			if (pair.Value == type)
				return pair.Key;
		}
		return null;
	}
}
