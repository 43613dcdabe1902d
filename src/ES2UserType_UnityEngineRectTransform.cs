/*
 * ES2 serializer for RectTransform that saves and restores only hideFlags; position, size and
 * anchors are not written.
 */
using UnityEngine;

public class ES2UserType_UnityEngineRectTransform : ES2Type
{
	public override void Write(System.Object obj, ES2Writer writer)
	{
		UnityEngine.RectTransform data = (UnityEngine.RectTransform)obj;
		writer.Write(data.hideFlags);
	}

	public override System.Object Read(ES2Reader reader)
	{
		// The component to fill comes from GetOrCreate, then the two-argument Read sets it.
		UnityEngine.RectTransform container = ES2Type.GetOrCreate<UnityEngine.RectTransform>();
		Read(reader, container);
		return container;
	}

	public override void Read(ES2Reader reader, object c)
	{
		UnityEngine.RectTransform data = (UnityEngine.RectTransform)c;
		data.hideFlags = reader.Read<UnityEngine.HideFlags>();
	}
	public ES2UserType_UnityEngineRectTransform() : base(typeof(UnityEngine.RectTransform)) { }

}
