// Working replacement for Easy Save 2's user-type API (ES2Type, ES2Writer, ES2Reader), as the
// generated src/ES2UserType_*.cs files use it: a writer appends values in order, a reader built
// from that writer hands them back in the same order.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ES2Type
{
	public readonly Type type;

	protected ES2Type(Type type) { this.type = type; }

	public abstract void Write(object obj, ES2Writer writer);
	public abstract object Read(ES2Reader reader);
	public virtual void Read(ES2Reader reader, object c) { }

	public static T GetOrCreate<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}

public class ES2Writer
{
	public readonly List<object> values = new List<object>();

	public void Write<T>(T value) { values.Add(value); }
}

public class ES2Reader
{
	readonly List<object> values;
	int position;

	public ES2Reader(ES2Writer writer) { values = writer.values; }

	public T Read<T>() { return (T)values[position++]; }
	public T[] ReadArray<T>() { return Read<T[]>(); }
}
