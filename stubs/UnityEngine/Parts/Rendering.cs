// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, SpriteRenderer, LineRenderer, Material, Shader, Texture):
// draws nothing; renderers and materials keep the values set on them so they can be read back.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume, CustomProvided = 4 }
	public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}

namespace UnityEngine
{
	public enum LineTextureMode { Stretch, Tile, DistributePerSegment, RepeatPerSegment }
	public enum LineAlignment { View, TransformZ, Local = 1 }
	public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new, distinct Shader here, while Unity's Shader.Find returns null when
		/// no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public int width { get; set; } = 64;
		public int height { get; set; } = 64;
	}

	public class Material : Object
	{
		// a list, not a dictionary, so Instantiate gives the copy its own values
		readonly List<(string key, object value)> props = new List<(string, object)>();
		internal Renderer owner;
		Shader _shader;
		public Material(Shader shader) { _shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { _shader = source._shader; renderQueue = source.renderQueue; name = source.name; props.AddRange(source.props); }
		Material() { }

		public Shader shader { get => _shader ??= Shader.Find("Standard"); set => _shader = value; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

		T Get<T>(string key, T fallback) { int i = props.FindIndex(x => x.key == key); return i >= 0 && props[i].value is T t ? t : fallback; }
		void Set(string key, object v) { props.RemoveAll(x => x.key == key); props.Add((key, v)); }
		public void SetFloat(string key, float value) => Set(key, value);
		public float GetFloat(string key) => Get(key, 0f);
		public void SetColor(string key, Color value) => Set(key, value);
		public Color GetColor(string key) => Get(key, key == "_Color" ? Color.white : Color.clear);
		public void SetVector(string key, Vector4 value) => Set(key, value);
		public Vector4 GetVector(string key) => Get(key, Vector4.zero);
		public void SetTexture(string key, Texture value) => Set(key, value);
		public Texture GetTexture(string key) => Get<Texture>(key, null);
	}

	public class Renderer : Component
	{
		Material[] mats;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Here this reflects only the enabled and active state. In Unity it is true when some
		/// camera, the scene view included, renders the object.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		// the first access to .material makes this renderer's own copy, as Unity does
		public Material material
		{
			get
			{
				if (mats == null || mats.Length == 0) mats = new Material[1];
				if (mats[0] == null || mats[0].owner != this) mats[0] = mats[0] == null ? new Material(Shader.Find("Standard")) : new Material(mats[0]) { name = mats[0].name + " (Instance)" };
				mats[0].owner = this;
				return mats[0];
			}
			set { mats = new[] { value }; if (value != null) value.owner = this; }
		}
		public Material sharedMaterial { get => mats != null && mats.Length > 0 ? mats[0] : null; set => mats = new[] { value }; }
		/// <summary>
		/// This returns the stored array itself, and it makes a per-renderer copy only of the first
		/// material, and only when none were set. Unity's materials gives a new array with every
		/// material instanced for this renderer.
		/// </summary>
		public Material[] materials { get { if (mats == null) _ = material; return mats; } set => mats = value; }
		public Material[] sharedMaterials { get => mats ?? new Material[0]; set => mats = value; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public int realtimeLightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
		public Vector4 realtimeLightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
		public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
		public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
		public GameObject lightProbeProxyVolumeOverride { get; set; }
		public Transform probeAnchor { get; set; }
		public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = { Vector3.zero, new Vector3(0, 0, 1) };
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public Gradient colorGradient { get; set; } = new Gradient();
		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }
		public int numCornerVertices { get; set; }
		public int numCapVertices { get; set; }
		public LineTextureMode textureMode { get; set; }
		public LineAlignment alignment { get; set; }
		public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
		public void SetPosition(int index, Vector3 p) => points[index] = p;
		public Vector3 GetPosition(int index) => points[index];
		public void SetPositions(Vector3[] ps) { for (int i = 0; i < ps.Length && i < points.Length; i++) points[i] = ps[i]; }
		public int GetPositions(Vector3[] ps) { int n = System.Math.Min(ps.Length, points.Length); System.Array.Copy(points, ps, n); return n; }
	}
}
