/*
 * Serializer plugged into the ES2 save system for LineRenderer components. Write emits a fixed
 * sequence of renderer properties, followed by the point positions. The two-argument Read reads
 * them back in the same order into an existing component; the one-argument Read first gets or
 * creates that component. The sequence itself is the saved format, so Write and Read must stay in
 * step entry for entry.
 */
using UnityEngine;

public class ES2UserType_UnityEngineLineRenderer : ES2Type
{
	public override void Write(System.Object obj, ES2Writer writer)
	{
		UnityEngine.LineRenderer data = (UnityEngine.LineRenderer)obj;
		writer.Write(data.startWidth);
		writer.Write(data.endWidth);
		writer.Write(data.widthMultiplier);
		writer.Write(data.startColor);
		writer.Write(data.endColor);
		writer.Write(data.colorGradient);
		// positionCount is saved before the positions, so on reading the line is sized before
		// SetPositions fills it.
		writer.Write(data.positionCount);
		writer.Write(data.useWorldSpace);
		writer.Write(data.loop);
		writer.Write(data.numCornerVertices);
		writer.Write(data.numCapVertices);
		writer.Write(data.textureMode);
		writer.Write(data.alignment);
		writer.Write(data.enabled);
		writer.Write(data.shadowCastingMode);
		writer.Write(data.receiveShadows);
		writer.Write(data.material);
		writer.Write(data.sharedMaterial);
		writer.Write(data.materials);
		writer.Write(data.sharedMaterials);
		writer.Write(data.lightmapIndex);
		writer.Write(data.realtimeLightmapIndex);
		writer.Write(data.lightmapScaleOffset);
		writer.Write(data.motionVectorGenerationMode);
		writer.Write(data.realtimeLightmapScaleOffset);
		writer.Write(data.lightProbeUsage);
		writer.Write(data.lightProbeProxyVolumeOverride);
		writer.Write(data.probeAnchor);
		writer.Write(data.reflectionProbeUsage);
		writer.Write(data.sortingLayerName);
		writer.Write(data.sortingLayerID);
		writer.Write(data.sortingOrder);
		// These four properties appear a second time, and Read repeats them at the same places;
		// dropping a repeat from only one side would shift every later value.
		writer.Write(data.lightmapScaleOffset);
		writer.Write(data.probeAnchor);
		writer.Write(data.shadowCastingMode);
		writer.Write(data.lightProbeUsage);

		// The positions go last, copied out into an array sized by positionCount.
		UnityEngine.Vector3[] _arr = new UnityEngine.Vector3[data.positionCount];
		data.GetPositions(_arr);
		writer.Write(_arr);
	}

	public override System.Object Read(ES2Reader reader)
	{
		// GetOrCreate supplies the component to fill; the two-argument Read does the actual
		// reading.
		UnityEngine.LineRenderer container = ES2Type.GetOrCreate<UnityEngine.LineRenderer>();
		Read(reader, container);
		return container;
	}

	public override void Read(ES2Reader reader, object c)
	{
		// Each read must match the type and position of the corresponding write above.
		UnityEngine.LineRenderer data = (UnityEngine.LineRenderer)c;
		data.startWidth = reader.Read<System.Single>();
		data.endWidth = reader.Read<System.Single>();
		data.widthMultiplier = reader.Read<System.Single>();
		data.startColor = reader.Read<UnityEngine.Color>();
		data.endColor = reader.Read<UnityEngine.Color>();
		data.colorGradient = reader.Read<UnityEngine.Gradient>();
		data.positionCount = reader.Read<System.Int32>();
		data.useWorldSpace = reader.Read<System.Boolean>();
		data.loop = reader.Read<System.Boolean>();
		data.numCornerVertices = reader.Read<System.Int32>();
		data.numCapVertices = reader.Read<System.Int32>();
		data.textureMode = reader.Read<UnityEngine.LineTextureMode>();
		data.alignment = reader.Read<UnityEngine.LineAlignment>();
		data.enabled = reader.Read<System.Boolean>();
		data.shadowCastingMode = reader.Read<UnityEngine.Rendering.ShadowCastingMode>();
		data.receiveShadows = reader.Read<System.Boolean>();
		data.material = reader.Read<UnityEngine.Material>();
		data.sharedMaterial = reader.Read<UnityEngine.Material>();
		data.materials = reader.ReadArray<UnityEngine.Material>();
		data.sharedMaterials = reader.ReadArray<UnityEngine.Material>();
		data.lightmapIndex = reader.Read<System.Int32>();
		data.realtimeLightmapIndex = reader.Read<System.Int32>();
		data.lightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
		data.motionVectorGenerationMode = reader.Read<UnityEngine.MotionVectorGenerationMode>();
		data.realtimeLightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
		data.lightProbeUsage = reader.Read<UnityEngine.Rendering.LightProbeUsage>();
		data.lightProbeProxyVolumeOverride = reader.Read<UnityEngine.GameObject>();
		data.probeAnchor = reader.Read<UnityEngine.Transform>();
		data.reflectionProbeUsage = reader.Read<UnityEngine.Rendering.ReflectionProbeUsage>();
		data.sortingLayerName = reader.Read<System.String>();
		data.sortingLayerID = reader.Read<System.Int32>();
		data.sortingOrder = reader.Read<System.Int32>();
		data.lightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
		data.probeAnchor = reader.Read<UnityEngine.Transform>();
		data.shadowCastingMode = reader.Read<UnityEngine.Rendering.ShadowCastingMode>();
		data.lightProbeUsage = reader.Read<UnityEngine.Rendering.LightProbeUsage>();

		// The array length comes from the saved data, written after the same positionCount
		// restored earlier.
		UnityEngine.Vector3[] _arr = reader.ReadArray<UnityEngine.Vector3>();
		data.SetPositions(_arr);
	}
	/// <summary>
	/// Passing the handled type to the base constructor ties this serializer to LineRenderer.
	/// </summary>
	public ES2UserType_UnityEngineLineRenderer() : base(typeof(UnityEngine.LineRenderer)) { }

}
