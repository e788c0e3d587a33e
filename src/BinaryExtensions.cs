/*
 * Writes snapshot values as raw 4-byte floats and ints in a fixed order, so each Read call must
 * come in the same sequence as its Write counterpart. Object references are stored as
 * LevelManager's save indexes, not as the objects themselves.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Writes and reads the vectors, transforms and object references of a level snapshot. A reference
/// is LevelManager's index for the GameObject, -1 for none.
/// </summary>
public static class BinaryExtensions
{
	public static void Write(this BinaryWriter writer, Vector2 v)
	{
		writer.Write(v.x);
		writer.Write(v.y);
	}

	public static void Write(this BinaryWriter writer, Vector3 v)
	{
		writer.Write(v.x);
		writer.Write(v.y);
		writer.Write(v.z);
	}

	public static Vector2 ReadVector2(this BinaryReader reader)
	{
		return new Vector2(reader.ReadSingle(), reader.ReadSingle());
	}

	public static Vector3 ReadVector3(this BinaryReader reader)
	{
		return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	}

	/// <summary>
	/// Writes 40 bytes: local position (12), rotation x, y, z, w (16) and local scale (12), all
	/// relative to the parent.
	/// </summary>
	public static void WriteTransform(this BinaryWriter writer, Transform transform)
	{
		Quaternion rotation = transform.localRotation;
		writer.Write(transform.localPosition);
		writer.Write(rotation.x);
		writer.Write(rotation.y);
		writer.Write(rotation.z);
		writer.Write(rotation.w);
		writer.Write(transform.localScale);
	}

	public static void ReadTransform(this BinaryReader reader, Transform transform)
	{
		transform.localPosition = reader.ReadVector3();
		transform.localRotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
		transform.localScale = reader.ReadVector3();
	}

	public static void WriteReference(this BinaryWriter writer, GameObject obj)
	{
		// The UnityEngine.Object bool test is false for null and for destroyed objects, so both
		// are written as -1.
		writer.Write(obj ? LevelManager.Instance().SaveReference(obj) : -1);
	}

	public static void WriteReference<T>(this BinaryWriter writer, T component) where T : Component
	{
		Component c = component;
		writer.WriteReference(c ? c.gameObject : null);
	}

	public static GameObject ReadReference(this BinaryReader reader)
	{
		return LevelManager.Instance().RetrieveReference(reader.ReadInt32());
	}

	public static T ReadReference<T>(this BinaryReader reader) where T : Component
	{
		GameObject obj = reader.ReadReference();
		// Null when the index gives no object or when the object has no T.
		return obj ? obj.GetComponent<T>() : null;
	}
}
