using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

/// <summary>
/// Reads a story file from Resources: each child of the root is a row, each attribute fills the
/// public field of the same name.
/// </summary>
public static class XmlParser
{
	public static List<T> Read<T>(string path) where T : new()
	{
		return Read<T>(path, true);
	}

	public static List<T> Read<T>(string path, bool log) where T : new()
	{
		List<T> rows = new List<T>();
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null) {
			if (log) {
				Debug.LogError("XmlParser: no " + path);
			}
			return rows;
		}
		XmlDocument document = new XmlDocument();
		document.LoadXml(asset.text);
		foreach (XmlNode node in document.DocumentElement.ChildNodes) {
			if (node.NodeType != XmlNodeType.Element) {
				continue;
			}
			T row = new T();
			foreach (XmlAttribute attribute in node.Attributes) {
				FieldInfo field = typeof(T).GetField(attribute.Name);
				if (field != null) {
					field.SetValue(row, Convert.ChangeType(attribute.Value, field.FieldType));
				}
			}
			rows.Add(row);
		}
		return rows;
	}
}
