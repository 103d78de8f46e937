// Replacement for the Easy Save 2 plug-in: values saved under paths "FILE?tag=TAG" are kept in
// one JSON file per FILE under Application.persistentDataPath. Loading a tag that was never saved
// gives the type's default.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	public static void Save<T>(T value, string path)
	{
		string tag;
		JsonObject file = Read(path, out tag);
		file[tag] = JsonSerializer.SerializeToNode(value);
		File.WriteAllText(FilePath(path), file.ToJsonString());
	}

	public static T Load<T>(string path)
	{
		string tag;
		JsonNode node;
		if (!Read(path, out tag).TryGetPropertyValue(tag, out node) || node == null)
		{
			return default(T);
		}
		return node.Deserialize<T>();
	}

	public static T[] LoadArray<T>(string path)
	{
		return Load<T[]>(path);
	}

	/// <summary>With a tag, whether that tag was saved; without one, whether the file exists.</summary>
	public static bool Exists(string path)
	{
		if (!path.Contains("?tag="))
		{
			return File.Exists(FilePath(path));
		}
		string tag;
		return Read(path, out tag).ContainsKey(tag);
	}

	private static string FilePath(string path)
	{
		int query = path.IndexOf('?');
		return Path.Combine(Application.persistentDataPath, query < 0 ? path : path.Substring(0, query));
	}

	private static JsonObject Read(string path, out string tag)
	{
		tag = path.Substring(path.IndexOf("?tag=") + 5);
		string file = FilePath(path);
		return File.Exists(file) ? (JsonObject)JsonNode.Parse(File.ReadAllText(file)) : new JsonObject();
	}
}
