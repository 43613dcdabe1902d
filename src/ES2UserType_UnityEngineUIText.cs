/*
 * ES2 serializer for UI Text components. It stores five settings (alignment, both overflow modes,
 * font style and hideFlags) and reads them back in the same order. The text string, font and
 * colour are not saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ES2UserType_UnityEngineUIText : ES2Type
{
	public override void Write(System.Object obj, ES2Writer writer)
	{
		UnityEngine.UI.Text data = (UnityEngine.UI.Text)obj;
		// Read expects exactly this order; adding a value to only one method would misread every
		// later one.
		writer.Write(data.alignment);
		writer.Write(data.horizontalOverflow);
		writer.Write(data.verticalOverflow);
		writer.Write(data.fontStyle);
		writer.Write(data.hideFlags);
	}

	public override System.Object Read(ES2Reader reader)
	{
		// The component to fill comes from GetOrCreate, then the two-argument Read sets it.
		UnityEngine.UI.Text container = ES2Type.GetOrCreate<UnityEngine.UI.Text>();
		Read(reader, container);
		return container;
	}

	public override void Read(ES2Reader reader, object c)
	{
		UnityEngine.UI.Text data = (UnityEngine.UI.Text)c;
		data.alignment = reader.Read<UnityEngine.TextAnchor>();
		data.horizontalOverflow = reader.Read<UnityEngine.HorizontalWrapMode>();
		data.verticalOverflow = reader.Read<UnityEngine.VerticalWrapMode>();
		data.fontStyle = reader.Read<UnityEngine.FontStyle>();
		data.hideFlags = reader.Read<UnityEngine.HideFlags>();
	}
	public ES2UserType_UnityEngineUIText() : base(typeof(UnityEngine.UI.Text)) { }

}
